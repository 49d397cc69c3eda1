/*
 * Represents one row of a task tree that is itself a TaskTree of child rows, so a whole subtree
 * hangs off each node. The constructor links a new node into its parent or, with no parent, into
 * the tree view's own list, and the overridden Add and Insert keep the parent link and depth of
 * each attached node in step. SetBounds lays rows out top to bottom from each previous sibling's
 * position and descendant count, and Display paints a row and then its children. Hit tests add the
 * view's ContentBounds.Location to layout positions. Hover, drag and selection flags are set by
 * walking a subtree with the chosen node and read back by a pre-order search.
 */
namespace Jalveren.BigCalendar.Controls.TaskTree
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Jalveren.BigCalendar.Core;

    /// <summary>
    /// 任务树节点
    /// </summary>
    public class TaskTreeNode:TaskTree
    {
        /// <summary>
        /// 类型
        /// </summary>
        public enum NodeType
        {
            /// <summary>
            /// 日历
            /// </summary>
            NodeCalendar = 1,
            /// <summary>
            /// 待办
            /// </summary>
            NodeTodo,
            /// <summary>
            /// 日历分类
            /// </summary>
            NodeCategory
        }

        #region 内部变量 

        /// <summary>
        /// 节点类型
        /// </summary>
        private NodeType type;
        /// <summary>
        /// 父级节点
        /// </summary>
        private TaskTreeNode parent;
        /// <summary>
        /// 备份父级节点
        /// </summary>
        private TaskTreeNode parentBackup;
        /// <summary>
        /// 关联树
        /// </summary>
        protected TaskTreeView treeView;
        /// <summary>
        /// 节点深度
        /// </summary>
        private int deep = 0;
        /// <summary>
        /// 节点大小
        /// </summary>
        private Size size = new Size();
        /// <summary>
        /// 位置
        /// </summary>
        private Point location = new Point();
        /// <summary>
        /// 背景颜色
        /// </summary>
        private Color backColor = Color.White;
        /// <summary>
        /// 文字颜色
        /// </summary>
        private Color foreColor = SystemColors.WindowText;
        /// <summary>
        /// 激活焦点
        /// </summary>
        private bool enableFocus = true;
        /// <summary>
        /// 激活选中
        /// </summary>
        private bool enableSelect = true;
        /// <summary>
        /// 激活拖拽
        /// </summary>
        private bool enableDrag = false;
        /// <summary>
        /// 激活选择状态框
        /// </summary>
        private bool enableCheckBox = false;
        /// <summary>
        /// 激活图片
        /// </summary>
        private bool enableImage = false;
        /// <summary>
        /// 是否被选中
        /// </summary>
        private bool isSelected = false;
        /// <summary>
        /// 鼠标是否在上
        /// </summary>
        private bool isMouseEnter = false;
        /// <summary>
        /// 是否被拖动
        /// </summary>
        private bool isDragged = false;
        /// <summary>
        /// 是否可见
        /// </summary>
        private bool isVisible = true;
        /// <summary>
        /// 允许创建孙子任务
        /// </summary>
        private bool canHaveChildren = true;
        /// <summary>
        /// 选择状态
        /// </summary>
        private TaskTree.CheckState checkState = TaskTree.CheckState.Unchecked;
        /// <summary>
        /// 文字
        /// </summary>
        private string text = "";
        /// <summary>
        /// 字体
        /// </summary>
        private Font nodeFont = new Font("Microsoft YaHei", 9f,FontStyle.Regular,GraphicsUnit.Point,134);
        /// <summary>
        /// 图片
        /// </summary>
        private Image image = null;
        /// <summary>
        /// 关联对象
        /// </summary>
        private object objectAttached = null;
        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="treeView">关联树</param>
        /// <param name="parent">上级父类</param>
        /// <param name="type">任务类型</param>
        /// <param name="index">数组索引0</param>
        public TaskTreeNode(TaskTreeView treeView, TaskTreeNode parent, NodeType type,int index = -1)
        {
            // The backup starts equal to the real parent. Add and Insert later change parent but
            // not parentBackup, so the backup keeps the earlier parent until BackupParent is
            // called.
            this.type = type;
            this.treeView = treeView;
            this.parent = parent;
            this.parentBackup = parent;

            if (parent != null)
            {
                // Depth is set here and then set again by the parent's overridden Add or Insert.
                // That second value can differ: Insert under a top-level node gives the child that
                // node's own depth.
                this.deep = parent.Deep + 1;
                // An index in 0..Count-1 inserts before the sibling at that position; the default
                // -1, or any index at or past Count, appends to the end.
                if (index > -1 && index < this.parent.Count)
                    this.parent.Insert(index, this);
                else
                    this.parent.Add(this);
            }
            else
            {
                this.deep = 0;
                // With no parent the node becomes a top-level entry in the tree view's own list,
                // which PrevNode and NextNode later use as the sibling list.
                if (index > -1 && index < this.treeView.Count)
                    this.treeView.Insert(index,this);
                else
                    this.treeView.Add(this);
            }
        }


        #region 成员属性

        /// <summary>
        /// 深度
        /// </summary>
        public int Deep
        {
            get
            {
                return this.deep;
            }
            protected set
            {
                this.deep = value;
            }
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        public NodeType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// 起始位置
        /// </summary>
        public Point Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        /// <summary>
        /// 高
        /// </summary>
        public int Height
        {
            get
            {
                return this.size.Height;
            }
            // SetBounds overwrites the height with the view's ItemHeight on every layout pass.
            set
            {
                this.size.Height = value;
            }
        }

        /// <summary>
        /// 宽
        /// </summary>
        public int Width
        {
            get
            {
                return this.size.Width;
            }
            set
            {
                this.size.Width = value;
            }
        }

        /// <summary>
        /// 矩形位置
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                // Bounds are in layout coordinates; hit tests add ContentBounds.Location before
                // comparing to a point.
                return new Rectangle(this.location,this.size);
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                this.backColor = value;
            }
        }

        /// <summary>
        /// 前景颜色
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                this.foreColor = value;
            }
        }

        /// <summary>
        /// 激活焦点
        /// </summary>
        public bool EnableFocus
        {
            get
            {
                return this.enableFocus;
            }
            set
            {
                this.enableFocus = value;
            }
        }

        /// <summary>
        /// 激活选中
        /// </summary>
        public bool EnableSelect
        {
            get
            {
                return this.enableSelect;
            }
            set
            {
                this.enableSelect = value;
            }
        }

        /// <summary>
        /// 激活拖拽
        /// </summary>
        public bool EnableDrag
        {
            get
            {
                return this.enableDrag;
            }
            set
            {
                this.enableDrag = value;
            }
        }

        /// <summary>
        /// 激活状态框
        /// </summary>
        public bool EnableCheckBox
        {
            get
            {
                return this.enableCheckBox;
            }
            set
            {
                this.enableCheckBox = value;
            }
        }

        /// <summary>
        /// 激活图标
        /// </summary>
        public bool EnableImage
        {
            get
            {
                return this.enableImage;
            }
            set
            {
                this.enableImage = value;
            }
        }

        /// <summary>
        /// 被选中
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
            }
        }

        /// <summary>
        /// 鼠标在上
        /// </summary>
        public bool IsMouseEnter
        {
            get
            {
                return this.isMouseEnter;
            }
        }

        /// <summary>
        /// 拖拽节点
        /// </summary>
        public bool IsDragged
        {
            get
            {
                return this.isDragged;
            }
        }

        /// <summary>
        /// 允许显示
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
        }

        /// <summary>
        /// 允许创建子节点
        /// </summary>
        public bool CanHaveChildren
        {
            get
            {
                return this.canHaveChildren;
            }
            set
            {
                this.canHaveChildren = value;
            }
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        public CheckState CheckState
        {
            get
            {
                return this.checkState;
            }
            protected set
            {
                this.checkState = value;
            }
        }

        /// <summary>
        /// 文字
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// 文字的矩形范围
        /// </summary>
        public virtual Rectangle TextRect
        {
            get
            {
                Point locat = new Point(this.location.X, this.location.Y);
                Size size = new Size(this.size.Width, this.size.Height);

                // Indents by one ItemHeight per depth level, then by one more slot each for the
                // checkbox and the image, and shrinks the width by the same amount so the right
                // edge stays put. With ItemHeight 20, depth 1, and both checkbox and image on, X
                // moves 60 right and the width drops by 60.
                locat.Offset(this.treeView.ItemHeight * this.deep, 0);
                size.Width -= this.treeView.ItemHeight * this.deep;

                if (this.enableCheckBox)
                {
                    locat.Offset(this.treeView.ItemHeight, 0);
                    size.Width -= this.treeView.ItemHeight;
                }
                if (this.enableImage)
                {
                    locat.Offset(this.treeView.ItemHeight, 0);
                    size.Width -= this.treeView.ItemHeight;
                }

                return new Rectangle(locat, size);
            }
        }

        /// <summary>
        /// 状态框的矩形范围
        /// </summary>
        public virtual Rectangle CkbRect
        {
            get
            {
                Point locat = new Point(this.location.X, this.location.Y);
                // The square's side is the row height. It lines up with the ItemHeight-based
                // indentation because SetBounds makes the row height equal to ItemHeight.
                Size size = new Size(this.size.Height, this.size.Height);

                locat.Offset(this.treeView.ItemHeight * this.deep, 0);

                return new Rectangle(locat, size);
            }
        }

        /// <summary>
        /// 图片的矩形范围
        /// </summary>
        public virtual Rectangle ImgRect
        {
            get
            {
                Point locat = new Point(this.location.X, this.location.Y);
                Size size = new Size(this.size.Height, this.size.Height);

                locat.Offset(this.treeView.ItemHeight * this.deep, 0);
                // The image slot sits after the checkbox slot when there is one, in the same order
                // TextRect skips them.
                if (this.enableCheckBox)
                    locat.Offset(this.treeView.ItemHeight, 0);

                return new Rectangle(locat, size);
            }
        }

        /// <summary>
        /// 字体
        /// </summary>
        public Font NodeFont
        {
            get
            {
                return this.nodeFont;
            }
            set
            {
                this.nodeFont = value;
            }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        /// <summary>
        /// 父级节点
        /// </summary>
        public TaskTreeNode Parent
        {
            get
            {
                return this.parent;
            }
        }

        /// <summary>
        /// 备份父级节点
        /// </summary>
        public TaskTreeNode ParentBackup
        {
            get
            {
                return this.parentBackup;
            }
        }

        /// <summary>
        /// 根节点
        /// </summary>
        public TaskTreeNode Root
        {
            get
            {
                // Walks parent links up; a node with no parent is its own root, so a top-level
                // node returns itself.
                if (this.parent != null)
                    return this.parent.Root;
                else
                    return this;
            }
        }

        /// <summary>
        /// 父节点同级节点中上一个节点
        /// </summary>
        public TaskTreeNode PrevNode
        {
            get
            {
                // Siblings come from the parent's list, or from the tree view's list for a
                // top-level node; with neither there is no sibling list and null is returned.
                TaskTree parent;
                if (this.parent != null)
                    parent = this.parent;
                else if (this.treeView != null)
                    parent = this.treeView;
                else return null;
                int index = parent.IndexOf(this);
                // -1 means IndexOf did not find this node in the chosen list, and 0 means it is
                // the first sibling; both give null.
                if (index == -1 || index == 0)
                    return null;
                else
                    return parent[index-1];
            }
        }

        /// <summary>
        /// 父节点同级节点中上一个展示节点
        /// </summary>
        public TaskTreeNode PrevVisibleNode
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 父节点同级节点中下一个节点
        /// </summary>
        public TaskTreeNode NextNode
        {
            get
            {
                TaskTree parent;
                if (this.parent != null)
                    parent = this.parent;
                else if (this.treeView != null)
                    parent = this.treeView;
                else return null;
                int index = parent.IndexOf(this);
                // Returns null both when this node is not found and when it is the last sibling.
                if (index == -1 || index == parent.Count - 1)
                    return null;
                else
                    return parent[index + 1];
            }
        }

        /// <summary>
        /// 父节点同级节点中下一个展示节点
        /// </summary>
        public TaskTreeNode NextVisibleNode
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// 树形菜单
        /// </summary>
        public TaskTreeView TreeView
        {
            get
            {
                return this.treeView;
            }
        }

        /// <summary>
        /// 关联的对象
        /// </summary>
        public object Attached
        {
            get { return this.objectAttached; }
            set { this.objectAttached = value; }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 设置矩形大小
        /// </summary>
        public virtual void SetBounds()
        {
            // This reads the previous sibling's location, so siblings must be laid out in order
            // starting from the first one.
            TaskTreeNode prevNode = this.PrevNode;
            // A first top-level node starts at the origin, and a first child starts one row below
            // its parent. X is copied, not indented; the rect properties apply indentation from
            // Deep.
            if (this.parent == null && prevNode == null)
                this.location = new Point();
            else if (prevNode != null)
            {
                this.location.X = prevNode.Location.X;
                // Skips one row for the previous sibling plus one per counted descendant. With
                // ItemHeight 20, a sibling at Y 40 with two descendants puts this node at 40 +
                // 3*20 = 100.
                this.location.Y = prevNode.location.Y + (prevNode.GetNodeCount(true) + 1) * this.treeView.ItemHeight;
            }
            else if (this.parent != null)
            {
                this.location.X = parent.Location.X;
                this.location.Y = parent.Location.Y + this.treeView.ItemHeight;
            }


            this.size.Height = this.treeView.ItemHeight;
            // Every row spans the full content width, whatever its depth.
            this.size.Width = this.treeView.ContentBounds.Width;

            // A dragged node's children are not laid out. GetNodeCount also reports them as zero,
            // so the following rows close up under the dragged row.
            if (!this.isDragged)
            {
                foreach (TaskTreeNode node in this.nodes)
                {
                    node.SetBounds();
                }
            }
        }

        /// <summary>
        /// 显示节点
        /// </summary>
        public virtual void Display(GdiUtils gUtil)
        {
            Rectangle rect = new Rectangle();

            // 图片
            if (this.enableImage)
            {
                if (this.image != null)
                {
                    // Centers the image in the square slot along any axis where it is smaller;
                    // DrawImage scales it down into the slot where it is larger. A 16-pixel-wide
                    // image in a 20-pixel slot is shifted by (20-16)/2 = 2.
                    rect = this.ImgRect;
                    if (this.image.Width < rect.Width)
                    {
                        rect.Offset((rect.Width - this.image.Width) / 2, 0);
                        rect.Width = this.image.Width;
                    }
                    if (this.image.Height < rect.Height)
                    {
                        rect.Offset(0, (rect.Height - this.image.Height) / 2);
                        rect.Height = this.image.Height;
                    }
                    gUtil.Canvas.DrawImage(this.image,rect,new Rectangle(0,0,image.Width,image.Height),GraphicsUnit.Pixel);
                }
            }

            // 分类名称
            if (this.type == NodeType.NodeCategory)
                ThemeRender.GetRender("CategoryFont").Render(this.text, this.TextRect, gUtil);

            // 激活状态
            if (this.isMouseEnter)
            {
                // 状态按钮
                if (this.enableCheckBox)
                {
                    // The checkbox and focus border are only painted while the mouse is over the
                    // row. The image follows CheckState, and a missing image for that state draws
                    // nothing.
                    Image image = null;
                    rect = this.CkbRect;
                    if (this.checkState == CheckState.Unchecked && this.treeView.ImgCkBoxUnchecked != null)
                        image = this.treeView.ImgCkBoxUnchecked;
                    else if (this.checkState == CheckState.Checked && this.treeView.ImgCkBoxChecked != null)
                        image = this.treeView.ImgCkBoxChecked;
                    if (image != null)
                    {
                        if (image.Width < rect.Width)
                        {
                            rect.Offset((rect.Width - image.Width) / 2, 0);
                            rect.Width = image.Width;
                        }
                        if (image.Height < rect.Height)
                        {
                            rect.Offset(0, (rect.Height - image.Height) / 2);
                            rect.Height = image.Height;
                        }

                        gUtil.Canvas.DrawImage(image, rect, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                    }
                }

                // 焦点
                if (this.enableFocus)
                {
                    Pen pen = new Pen(new SolidBrush(Color.FromArgb(120, this.treeView.LineColor)));
                    rect = this.Bounds;
                    // Shrinking the rectangle by one pixel each way keeps its right and bottom
                    // edges inside Bounds.
                    rect.Width -= 1;
                    rect.Height -= 1;
                    BaseElementRender tr = ThemeRender.GetRender("SelectedBorder");
                    tr.Render(rect, gUtil);
                }
            }

            // 子项
            if (!this.isDragged)
            {
                // Children paint after the row itself; a dragged node does not paint its subtree.
                foreach (TaskTreeNode node in this.nodes)
                {
                    node.Display(gUtil);
                }
            }
        }

        /// <summary>
        /// 获得包含给定位置的节点
        /// </summary>
        /// <param name="point">坐标</param>
        /// <returns>null没找到</returns>
        public TaskTreeNode NodeContainsThPoint(Point point)
        {
            // Tests this row first, then the children in order, returning the first hit in
            // pre-order. The dragged node's children are skipped, as they are for layout and
            // painting.
            Point locat = new Point(this.location.X, this.location.Y);
            locat.Offset(this.treeView.ContentBounds.Location);
            Rectangle rect = new Rectangle(locat, this.size);
            if (rect.Contains(point))
                return this;
            else
            {
                if (!this.isDragged)
                {
                    foreach (TaskTreeNode node in this.nodes)
                    {
                        TaskTreeNode selectedNode = node.NodeContainsThPoint(point);
                        if (selectedNode != null)
                            return selectedNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 设置拖拽的节点
        /// </summary>
        /// <param name="node"></param>
        public void SetDragedNode(TaskTreeNode node)
        {
            // Passing the dragged node to a root flags it and clears the flag on every other node
            // in that subtree; passing null clears all.
            if (node == this)
                this.isDragged = true;
            else
                this.isDragged = false;
            foreach (TaskTreeNode child in this.nodes)
            {
                child.SetDragedNode(node);
            }
        }

        /// <summary>
        /// 设置当前的激活节点
        /// </summary>
        /// <param name="node"></param>
        public void SetMouseEnterNode(TaskTreeNode node)
        {
            // Sets the hover flag the same way: only the given node ends up hovered, and null
            // clears the subtree.
            if (node == this)
                this.isMouseEnter = true;
            else
                this.isMouseEnter = false;
            foreach (TaskTreeNode child in this.nodes)
            {
                child.SetMouseEnterNode(node);
            }
        }

        /// <summary>
        /// 设置当前节点
        /// </summary>
        /// <param name="node"></param>
        public void SetSelectedNode(TaskTreeNode node)
        {
            // A node with EnableSelect off is never marked, so choosing it leaves the subtree with
            // no selection.
            if (node == this && this.enableSelect)
                this.isSelected = true;
            else
                this.isSelected = false;
            foreach (TaskTreeNode child in this.nodes)
            {
                child.SetSelectedNode(node);
            }
        }
        
        /// <summary>
        /// 获得当前的鼠标选中节点
        /// </summary>
        /// <returns></returns>
        public TaskTreeNode GetMouseEnterNode()
        {
            // Returns the first hovered node in pre-order, or null. Unlike hit testing, this
            // search also looks under a dragged node.
            if (this.isMouseEnter)
                return this;
            else
            {
                foreach (TaskTreeNode child in this.nodes)
                {
                    TaskTreeNode node = child.GetMouseEnterNode();
                    if (node != null)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 获得当前选中节点
        /// </summary>
        /// <returns></returns>
        public TaskTreeNode GetSelectedNode()
        {
            if (this.isSelected)
                return this;
            else
            {
                foreach (TaskTreeNode child in this.nodes)
                {
                    TaskTreeNode node = child.GetSelectedNode();
                    if (node != null)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// 备份父节点
        /// </summary>
        public void BackupParent()
        {
            // Records the current parent as parentBackup; Add and Insert change parent without
            // doing this.
            this.parentBackup = this.parent;
        }
        #endregion

        #region 重写父类方法

        /// <summary>
        /// 添加节点时操作  自动更新深度与父节点
        /// </summary>
        public override void Add(TaskTreeNode node)
        {
            // Sets the parent link and renumbers the added node's whole subtree, so each depth is
            // one more than its parent's.
            base.Add(node);
            node.parent = this;
            node.SetDeep(this.deep + 1);
        }

        /// <summary>
        /// 插入节点时操作  自动更新深度与父节点
        /// </summary>
        public override void Insert(int index, TaskTreeNode node)
        {
            base.Insert(index, node);
            node.parent = this;
            // Inserting directly under a top-level node gives the child that node's own depth
            // rather than one more, so such children are not indented. Deeper inserts add one
            // level, as Add does.
            if (this == this.Root)
                node.SetDeep(this.deep);
            else
                node.SetDeep(this.deep + 1);
        }

        /// <summary>
        /// 重构读取子孙节点数量
        /// </summary>
        public override int GetNodeCount(bool includeSubTrees)
        {
            int count = 0;
            // A dragged node reports no descendants, so SetBounds places the next row directly
            // below it; the dragged node itself is still counted by its parent.
            if (!this.isDragged)
            {
                foreach (TaskTreeNode node in nodes)
                {
                    if (includeSubTrees)
                        count += node.GetNodeCount(includeSubTrees);
                    count++;
                }
            }
            return count;
        }

        #endregion
        /// <summary>
        /// 按节点顺序获得子节点数组
        /// <param name="includeSubTrees">是否包括孙子</param>
        /// </summary>
        public void GetChilden(List<TaskTreeNode> list, bool includeSubTrees)
        {
            // Appends in pre-order to the caller's list without clearing it, and does not skip a
            // dragged subtree.
            foreach (TaskTreeNode node in this.nodes)
            {
                list.Add(node);
                if (includeSubTrees)
                    node.GetChilden(list, includeSubTrees);
            }
        }

        /// <summary>
        /// 判断给定位置是否在节点复选框中
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool IsPointInCheckBox(Point point)
        {
            if (this.enableCheckBox)
            {
                // Builds the same square as CkbRect, moved into the point's space by
                // ContentBounds.Location. It uses Height where CkbRect uses ItemHeight; the two
                // agree after SetBounds.
                Point locat = new Point(this.Location.X, this.Location.Y);
                locat.Offset(this.treeView.ContentBounds.Location);
                Rectangle rect = new Rectangle(locat, new Size(this.Height, this.Height));
                rect.Offset(this.Deep * this.Height, 0);
                if (rect.Contains(point))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 添加按钮位置
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public virtual bool IsPointInButtonAdd(Point point)
        {
            // Base rows have no add button; TaskTreeNodeCalendar overrides this.
            return false;
        }

        /// <summary>
        /// 设置层级
        /// </summary>
        /// <param name="value"></param>
        protected void SetDeep(int value)
        {
            // Each descendant ends one level below its parent. The same-depth rule Insert uses for
            // a top-level parent applies only to the inserted node, not to its children.
            this.deep = value;
            foreach (TaskTreeNode node in this.nodes)
            {
                node.SetDeep(this.deep + 1);
            }
        }
    }
}
