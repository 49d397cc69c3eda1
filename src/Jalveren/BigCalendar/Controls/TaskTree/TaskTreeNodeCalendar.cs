/*
 * Adds a calendar row whose attached object is a CalendarInfo. The row shows the calendar's name
 * in its color. In the calendar list it also shows a color box marking whether the calendar is
 * active (or a prompt image when the calendar object is unavailable) plus a drop-down button. The
 * text rectangle gives up one ItemHeight at its right end, which BtnRect uses for both the hover
 * add button and the drop-down button, and IsPointInButtonAdd hit-tests that slot. Display paints
 * these extras and then defers to the base for the image, focus border and children.
 */
using DesktopiCalendar.Kernel.Calendars;
using System.Drawing;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls.TaskTree
{
    /// <summary>
    /// 任务树中的日历节点
    /// </summary>
    public class TaskTreeNodeCalendar : TaskTreeNode
    {
        /// <summary>
        /// 新增按钮图标
        /// </summary>
        private Image imgBtn = null;
        /// <summary>
        /// 日历列表中下拉按钮的图标:正常、鼠标在上、按下
        /// </summary>
        private Image btnImgNormal = null;
        /// <summary>
        /// Shown instead of the normal image while the mouse is over the row.
        /// </summary>
        private Image btnImgOver = null;
        /// <summary>
        /// Shown while the row is hovered and the left mouse button is down.
        /// </summary>
        private Image btmImgDown = null;
        /// <summary>
        /// 日历打不开时的提示图标
        /// </summary>
        private Image imgPrompt = null;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="info"></param>
        public TaskTreeNodeCalendar(TaskTreeView treeView, CalendarInfo info) : base(treeView, null, NodeType.NodeTodo,-1)
        {
            // The base constructor receives no parent, so the row is appended to the tree view's
            // top-level list at depth 0. The type is then switched to NodeCalendar. With selection
            // off, SetSelectedNode never marks this row.
            this.Type = NodeType.NodeCalendar;
            this.Attached = info;
            this.Text = info.Name;
            this.EnableImage = true;
            this.EnableSelect = false;
            this.EnableDrag = false;
        }

        /// <summary>
        /// 构造日历列表中分类下的日历节点
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="parent">分类节点</param>
        /// <param name="info"></param>
        public TaskTreeNodeCalendar(TaskTreeView treeView, TaskTreeNode parent, CalendarInfo info) : base(treeView, parent, NodeType.NodeCalendar, -1)
        {
            // The base constructor, through the parent's Add, gave this node depth parent.Deep+1;
            // resetting it to 0 keeps the row unindented.
            this.Attached = info;
            this.Text = info.Name;
            // 与拖入根节点时(TaskTreeNode.Insert)一样,不缩进
            this.Deep = 0;
        }

        /// <summary>
        /// 新增图标
        /// </summary>
        public Image AddBtnImg
        {
            get
            {
                return this.imgBtn;
            }
            set
            {
                this.imgBtn = value;
            }
        }

        /// <summary>
        /// 下拉按钮图标
        /// </summary>
        public Image BtnImgNormal
        {
            get
            {
                return this.btnImgNormal;
            }
            set
            {
                this.btnImgNormal = value;
            }
        }

        /// <summary>
        /// 鼠标在上时的下拉按钮图标
        /// </summary>
        public Image BtnImgOver
        {
            get
            {
                return this.btnImgOver;
            }
            set
            {
                this.btnImgOver = value;
            }
        }

        /// <summary>
        /// 按下时的下拉按钮图标
        /// </summary>
        public Image BtmImgDown
        {
            get
            {
                return this.btmImgDown;
            }
            set
            {
                this.btmImgDown = value;
            }
        }

        /// <summary>
        /// 日历打不开时的提示图标
        /// </summary>
        public Image ImgPrompt
        {
            get
            {
                return this.imgPrompt;
            }
            set
            {
                this.imgPrompt = value;
            }
        }

        /// <summary>
        /// 新增图标的区域
        /// </summary>
        public Rectangle BtnRect
        {
            get
            {
                // Starts at TextRect's right edge, which the override below has already pulled in
                // by one ItemHeight, and is one ItemHeight wide. With TextRect at X 60 and width
                // 120, the button spans X 180 to 200 for ItemHeight 20.
                Rectangle rect = this.TextRect;
                Rectangle btnRect = new Rectangle(rect.X,rect.Y,rect.Width,rect.Height);

                btnRect.Offset(btnRect.Width, 0);
                btnRect.Width = this.treeView.ItemHeight;
                return btnRect;
            }
        }

        /// <summary>
        /// 文字的矩形范围
        /// </summary>
        public override Rectangle TextRect
        {
            get
            {
                Rectangle rect = base.TextRect;
                // Reserves the rightmost ItemHeight of the row for the button slot used by
                // BtnRect.
                rect.Width -= this.treeView.ItemHeight;
                return rect;
            }
        }

        /// <summary>
        /// 显示节点
        /// </summary>
        public override void Display(GdiUtils gUtil)
        {
            // The add button appears only on hover and only if an image is set; smaller images are
            // centered in BtnRect.
            if (this.imgBtn != null)
                if (this.IsMouseEnter)
                {
                    Rectangle rect = this.BtnRect;
                    if (this.imgBtn.Width < rect.Width)
                    {
                        rect.Offset((rect.Width - this.imgBtn.Width)/2, 0);
                        rect.Width = this.imgBtn.Width;
                    }
                    if (this.imgBtn.Height < rect.Height)
                    {
                        rect.Offset(0, (rect.Height - this.imgBtn.Height)/2);
                        rect.Height = this.imgBtn.Height;
                    }
                    gUtil.Canvas.DrawImage(this.imgBtn, rect);
                }

            // 日历列表中:显示是否激活的方框(日历打不开时显示提示图标)和下拉按钮
            if (this.EnableCheckBox)
            {
                CalendarInfo info = (CalendarInfo)this.Attached;
                Rectangle rect = this.CkbRect;
                // Uses a fixed 15x15 box centered in the checkbox slot. A 20x20 slot at (20,0)
                // yields (22,2), since (20-15)/2 is 2 in integer division.
                rect = new Rectangle(rect.X + (rect.Width - 15) / 2, rect.Y + (rect.Height - 15) / 2, 15, 15);
                // The prompt image replaces the box only when one is set and the calendar object
                // is null or reports HasiCalObject false.
                if (this.imgPrompt != null && (info.CalObject == null || !info.CalObject.HasiCalObject))
                    gUtil.Canvas.DrawImage(this.imgPrompt, rect);
                else
                {
                    gUtil.DrawRoundRect(rect, 2, info.Color, false, false, true);
                    // An active calendar gets a white check inset 3 pixels inside the box.
                    if (info.IsActive)
                        gUtil.Canvas.DrawImage(DesktopiCalendar.Properties.Resources.white_check, new Rectangle(rect.X + 3, rect.Y + 3, 10, 10));
                }

                // Control.MouseButtons reads the live button state, so the pressed image shows
                // while the left button is held over the hovered row. The image is drawn at native
                // size, centered in BtnRect.
                Image img = this.btnImgNormal;
                if (this.IsMouseEnter)
                    img = System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left ? this.btmImgDown : this.btnImgOver;
                if (img != null)
                {
                    rect = this.BtnRect;
                    gUtil.Canvas.DrawImage(img, rect.X + (rect.Width - img.Width) / 2, rect.Y + (rect.Height - img.Height) / 2, img.Width, img.Height);
                }
            }

            if (!this.IsDragged)
            {
                // The name is drawn in the calendar's color by setting Color on the RootFont
                // render before each draw; the cast requires that render to be a TextRender.
                Color color = ((CalendarInfo)this.Attached).Color;

                TextRender render = (TextRender)ThemeRender.GetRender("RootFont");
                render.Color = color;
                render.Render(this.Text, this.TextRect, gUtil);
            }

            // Runs after the calendar extras, so the base image, hover border and children paint
            // over them.
            base.Display(gUtil);
        }

        /// <summary>
        /// 测试加入按钮的坐标
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool IsPointInButtonAdd(Point point)
        {
            // Offsets BtnRect by ContentBounds.Location, like the other hit tests; it does not
            // check whether an add image is set.
            Rectangle rect = this.BtnRect;
            rect.Offset(this.treeView.ContentBounds.Location);
            if (rect.Contains(point))
                return true;
            return false;
        }
    }
}
