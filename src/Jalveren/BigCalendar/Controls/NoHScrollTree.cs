/*
 * Paints every row of a calendar-list tree itself. Top-level nodes are drawn as collapsible
 * category headers; second-level nodes are drawn as calendars with a coloured check box and a
 * name. OnPaint steps down the client area one row height at a time, asks which node is at each
 * step, and either draws it by level or clears that row to the background colour. Category nodes
 * need a CalendarCategory in Tag and calendar nodes a CalendarInfo. Window styles turn off the
 * horizontal scroll bar, and the control styles set in the constructor hand all painting to
 * OnPaint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jalveren.BigCalendar.Core;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;
using DesktopiCalendar;

namespace Jalveren.BigCalendar.Controls
{
    public class NoHScrollTree : System.Windows.Forms.TreeView
    {
        protected override CreateParams CreateParams
        {
            get
            {

                CreateParams cp = base.CreateParams;
                cp.Style |= NativeMethods.TVS_NOHSCROLL;   //禁用 水平滚动条
                cp.Style &= ~0x02000000;                   //去掉 WS_CLIPCHILDREN
                return cp;

            }
        }

        public NoHScrollTree()
        {
            SetStyle(ControlStyles.UserPaint, true);         // 使绘图工作由OnPaint事件来触发
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);     // 禁止擦除背景.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);   // 双缓冲
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // With no nodes at all, the whole client area is filled with the background colour.
            if (Nodes.Count > 0)
            {
                //TreeViewNodes高度固定为 Nodes[0].Bounds.Height，所以自画的节点高度需与其一致
                //绘画自定义界面，每次绘画前都做一次加载，换肤功能需要
                ThemeRender.LoadRenderList("CalendarList");

                // Every row is assumed to be as tall as the first node. For 20-pixel rows and a
                // 100-pixel client height, rows are probed at y = 0, 20, …, 100, which is six
                // probes.
                int nodHeight = Nodes[0].Bounds.Height;     //TreeNode的基础高度
                int i = 0;
                while (i <= ClientRectangle.Height)
                {
                    TreeNode originNode = GetNodeAt(0, i);   //以第一个Node为原点
                    if (originNode != null)
                    {
                        // Nodes deeper than level 1 are neither drawn nor cleared.
                        if (originNode.Level == 0) DrawCategory(originNode, e.Graphics);
                        if (originNode.Level == 1) DrawCalendarNode(originNode, e.Graphics);
                    }
                    else
                        e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, i, ClientRectangle.Width, nodHeight);    //将该TreeNode对应矩形区域擦除为背景色
                    i += nodHeight;                                                                        //查找下一个Node的原点
                }
            }
            else
                e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
        }

        private void DrawCalendarNode(TreeNode node, Graphics gc)
        {
            //CalendarInfo      记事本类型
            CalendarInfo info = (CalendarInfo)node.Tag;
            GdiUtils gdi = new GdiUtils(gc);   //初始化 GDI绘图
            StringFormat oStrFm = new StringFormat();

            gdi.SetFont("Microsoft YaHei", 8, System.Drawing.FontStyle.Bold);
            Font fnt = new Font("Microsoft YaHei", 8, System.Drawing.FontStyle.Regular);

            Setting osetting = Setting.Instance();

            // Antialiasing follows the appearance setting each time a node is painted.
            gdi.Canvas.SmoothingMode = (osetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default);
            gdi.Canvas.TextRenderingHint = (osetting.ObjAppearenceSetting.AntiAlias ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SystemDefault);

            Rectangle rectNode = node.Bounds;
            rectNode.X = 0;
            rectNode.Width = this.Width;

            Rectangle iconRect = rectNode;

            // Unselected rows are filled 6 pixels taller and shifted 2 pixels up to cover the gaps
            // between rows; the selected row keeps its exact bounds.
            if (node.IsSelected)
                gdi.FillRect(rectNode, Color.DodgerBlue);
            else
            {
                //填充行距为2/3
                rectNode.Height += 6;
                rectNode.Offset(0, -2);

                gdi.FillRect(rectNode, this.BackColor);
            }

            // The check box is a 15×15 square placed 26 pixels right and 3 down from the row's
            // left edge. Active calendars also get the check image drawn 10×10, inset 3 pixels.
            iconRect.Offset(26, 3);   //画复选框的位置
            iconRect.Width = iconRect.Height;
            iconRect.Width = 15;
            iconRect.Height = 15;
            if (info.IsActive)
            {
                gdi.DrawRoundRect(iconRect, 2, info.Color, false, false, true);
                iconRect.Height = 10;
                iconRect.Width = 10;
                iconRect.Offset(3, 3);
                gdi.Canvas.DrawImage(DesktopiCalendar.Properties.Resources.white_check, iconRect);
            }
            else
            {
                gdi.DrawRoundRect(iconRect, 2, info.Color, false, false, true);
            }

            Rectangle rectText = rectNode;
            // The name starts 51 pixels from the left and 4 down: white on the selected row, dim
            // grey otherwise.
            rectText.Offset(51, 4);
            if (node.IsSelected)
                gc.DrawString(info.Name, fnt, new SolidBrush(Color.White), rectText.X, rectText.Y, oStrFm);
            else
                gc.DrawString(info.Name, fnt, new SolidBrush(Color.DimGray), rectText.X, rectText.Y, oStrFm);

            gdi.Dispose();
        }

        //绘画当前日历节点标题
        private void DrawCategory(TreeNode node, Graphics g)
        {
            //CalendarCategory  当前日历
            CalendarCategory category = (CalendarCategory)node.Tag;
            // A node without a category draws nothing, and its row is not cleared.
            if (category == null) return;

            GdiUtils gdi = new GdiUtils(g);   //初始化 GDI绘图

            Setting osetting = Setting.Instance();

            g.SmoothingMode = (osetting.ObjAppearenceSetting.AntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.Default);
            g.TextRenderingHint = (osetting.ObjAppearenceSetting.AntiAlias ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SystemDefault);

            gdi.SetFont("Microsoft YaHei", 8, FontStyle.Bold);

            Rectangle rectNode = node.Bounds;
            rectNode.X = 0;
            rectNode.Width = this.Width;

            StringFormat oStrFm = new StringFormat();
            Font fnt = new Font("Microsoft YaHei", 8, FontStyle.Bold);

            if (node.IsSelected)
                gdi.FillRect(rectNode, Color.DodgerBlue);

            Rectangle textRect = node.Bounds;   //节点的矩形对象

            Rectangle trangelRect = node.Bounds;
            // The expand triangle sits 16 pixels left of the node bounds and points according to
            // IsExpanded.
            trangelRect.X -= 16;     //图标向左靠齐
            if (node.IsExpanded)
            {
                gdi.DrawTriangle(trangelRect, true, node.IsSelected);
            }
            else
            {
                gdi.DrawTriangle(trangelRect, false, node.IsSelected);
            }

            textRect.Width += 100;     //数字越大 滚动条越短。加上100为正常大小
            // The header text starts 11 pixels right of and 3 pixels below the node bounds; white
            // when selected, grey otherwise.
            textRect.Offset(11, 3);

            //加粗字体
            if (node.IsSelected)
                g.DrawString(category.Name, fnt, new SolidBrush(Color.White), textRect.X, textRect.Y, oStrFm);
            else
                g.DrawString(category.Name, fnt, new SolidBrush(Color.Gray), textRect.X, textRect.Y, oStrFm);

            gdi.Dispose();
        }

    }
}
