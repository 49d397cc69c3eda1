using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using System.Drawing;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls.TaskTree
{
    /// <summary>
    /// 任务树中的日程节点
    /// </summary>
    public class TaskTreeNodeTodo : TaskTreeNode
    {
        /// <summary>
        /// 正常字体
        /// </summary>
        private Font normalFont = new Font("Microsoft YaHei", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
        /// <summary>
        /// 已完成字体
        /// </summary>
        private Font comletedFont = new Font("Microsoft YaHei", 9f, FontStyle.Strikeout, GraphicsUnit.Point, 134);

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="todo"></param>
        public TaskTreeNodeTodo(TaskTreeView treeView, TaskTreeNode parent, Todo todo)
            : base(treeView, parent, NodeType.NodeTodo,-1)
        {
            this.Type = NodeType.NodeTodo;
            this.Attached = todo;
            // An absent Summary gives empty text.
            this.Text = todo.Summary == null ? "" : todo.Summary.Value;
            this.Attached = todo;
            this.EnableCheckBox = true;
            this.EnableSelect = true;
            this.EnableDrag = true;
            // Root is found through the parent chain, so this holds when the parent is a top-level
            // row; such children get depth 0, matching Insert's rule. With no parent, Root is this
            // node itself and the check fails.
            if (parent == this.Root)
                this.Deep = 0;
        }

        /// <summary>
        /// 正常字体
        /// </summary>
        public Font NormalFont
        {
            get
            {
                return this.normalFont;
            }
            set
            {
                this.normalFont = value;
                // Also applies the font at once; Display replaces NodeFont again on the next paint
                // based on status.
                this.NodeFont = value;
            }
        }

        /// <summary>
        /// 已经完成时的字体
        /// </summary>
        public Font ComletedFont
        {
            get
            {
                return this.comletedFont;
            }
            set
            {
                this.comletedFont = value;
            }
        }

        /// <summary>
        /// 显示节点
        /// </summary>
        public override void Display(GdiUtils gUtil)
        {
            Todo todo = (Todo)this.Attached;
            if (todo.Status == TodoStatus.Completed || todo.Status == TodoStatus.Cancelled)
            {
                this.CheckState = CheckState.Checked;
                this.NodeFont = this.comletedFont;
                if (!this.IsDragged)
                {
                    ThemeRender.GetRender("TaskCompletedFont").Render(this.Text, this.TextRect, gUtil);
                }
            }
            else
            {
                this.CheckState = CheckState.Unchecked;
                this.NodeFont = this.normalFont;
                if (!this.IsDragged)
                {
                    if(this.Deep>0)
                        ThemeRender.GetRender("TaskChildFont").Render(this.Text, this.TextRect, gUtil);
                    else
                        ThemeRender.GetRender("TaskFont").Render(this.Text, this.TextRect, gUtil);
                }
            }

            base.Display(gUtil);
        }
    }
}
