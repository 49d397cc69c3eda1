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
        /// 构造
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="info"></param>
        public TaskTreeNodeCalendar(TaskTreeView treeView, CalendarInfo info) : base(treeView, null, NodeType.NodeTodo,-1)
        {
            this.Type = NodeType.NodeCalendar;
            this.Attached = info;
            this.Text = info.Name;
            this.EnableImage = true;
            this.EnableSelect = false;
            this.EnableDrag = false;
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
        /// 新增图标的区域
        /// </summary>
        public Rectangle BtnRect
        {
            get
            {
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
                rect.Width -= this.treeView.ItemHeight;
                return rect;
            }
        }

        /// <summary>
        /// 显示节点
        /// </summary>
        public override void Display(GdiUtils gUtil)
        {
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

            if (!this.IsDragged)
            {
                Color color = ((CalendarInfo)this.Attached).Color;

                TextRender render = (TextRender)ThemeRender.GetRender("RootFont");
                render.Color = color;
                render.Render(this.Text, this.TextRect, gUtil);
            }

            base.Display(gUtil);
        }

        /// <summary>
        /// 测试加入按钮的坐标
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool IsPointInButtonAdd(Point point)
        {
            Rectangle rect = this.BtnRect;
            rect.Offset(this.treeView.ContentBounds.Location);
            if (rect.Contains(point))
                return true;
            return false;
        }
    }
}
