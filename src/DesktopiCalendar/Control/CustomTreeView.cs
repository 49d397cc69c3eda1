/*
 * Models an ordered tree of owner-drawn rows for a GDI+ tree control. CustomTree holds an ordered
 * child list. CustomTreeView is the top container and carries the row height, image flag, line
 * colour, content area and scroll offset. Each CustomTreeNode is both a row and a container of
 * child rows, and it registers itself with its parent or view when constructed. SetBounds places
 * each node from its previous sibling or its parent, so siblings must be laid out in order;
 * drawing, hit testing and the state setters then walk the same subtrees, and most of them skip
 * the descendants of a dragged node.
 */
using System;
using System.Collections.Generic;
using Drawing = System.Drawing;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// Ordered collection of child nodes; both the view and every node derive from it, so the same
    /// list and index operations work at each level.
    /// </summary>
    public class CustomTree
    {
        /// <summary>
        /// Children in display order; the list index is the sibling order that PrevNode, NextNode
        /// and SetBounds rely on.
        /// </summary>
        protected List<CustomTreeNode> nodes = new List<CustomTreeNode>();

        public CustomTree()
        {

        }

        public int Count {
            get { return nodes.Count; }
        }

        public CustomTreeNode this[int index] {
            get { return nodes[index]; }
        }

        public virtual void Add(CustomTreeNode node)
        {
            nodes.Add(node);
        }

        public virtual void Clear()
        {
            nodes.Clear();
        }

        public virtual void Insert(int index, CustomTreeNode node)
        {
            nodes.Insert(index, node);
        }

        public virtual int IndexOf(CustomTreeNode node)
        {
            return nodes.IndexOf(node);
        }

        public virtual bool Remove(CustomTreeNode node)
        {
            return nodes.Remove(node);
        }

        public virtual void RemoveAt(int index)
        {
            nodes.RemoveAt(index);
        }

        /// <summary>
        /// Counts direct children, plus all their descendants when includeSubTrees is true. The
        /// recursive call dispatches to CustomTreeNode's override, so the subtree under a dragged
        /// node is left out of the total.
        /// </summary>
        public virtual int GetNodeCount(bool includeSubTrees)
        {
            int count = 0;
            foreach (var item in nodes)
            {
                if (includeSubTrees)
                    count += item.GetNodeCount(includeSubTrees);
                count++;
            }
            return count;
        }
    }

    /// <summary>
    /// 树的视区：结点布局和绘制用到的属性
    /// </summary>
    public class CustomTreeView : CustomTree
    {
        //结点高度
        public int ItemHeight { get; set; } = 30;
        //结点是否显示图片
        public bool ShowImage { get; set; }
        //树线的颜色
        public Drawing.Color LineColor { get; set; } = Drawing.Color.Black;
        //视区的内容视图区域
        public System.Drawing.Rectangle ContentBounds { get; set; }
        //滚动条的位置
        public int ScrollPosition { get; set; }
    }

    /// <summary>
    /// A single row that can also hold child rows; it keeps its own geometry, colours, font,
    /// interaction flags and an attached object, and it reaches the shared layout settings through
    /// treeView.
    /// </summary>
    public class CustomTreeNode : CustomTree
    {
        /// <summary>
        /// Nesting level: 0 for nodes placed directly in the view, parent depth + 1 otherwise; it
        /// sets the horizontal indent in TextRect and ImgRect.
        /// </summary>
        int deep = 0;
        System.Drawing.Size size = new System.Drawing.Size();
        System.Drawing.Point location = new System.Drawing.Point();
        Drawing.Color backColor = Drawing.Color.White;
        Drawing.Color foreColor = Drawing.SystemColors.WindowText;
        string text;
        bool enableFocus = true;
        bool enableSelect = true;
        bool enableDrag = false;
        bool isSelected = false;
        bool isMouseEnter = false;
        bool isDragged = false;
        bool isVisible = true;
        bool checkBox = true;
        Drawing.Font nodeFont = new Drawing.Font("Microsoft YaHei", 9F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Point, ((byte)(134)));
        Drawing.Image image = null;
        CustomTreeNode parent;
        /// <summary>
        /// Copy of the parent taken at construction or by BackupParent; the Add and Insert
        /// overrides update parent but leave this unchanged.
        /// </summary>
        CustomTreeNode parentBackup;
        protected CustomTreeView treeView;
        object objectAttached = null;

        /// <summary>
        /// Creates a node at the top level of the view. Selection, dragging and the check box are
        /// turned off for such nodes. An index outside 0..Count-1, including the default -1,
        /// appends the node at the end.
        /// </summary>
        public CustomTreeNode(CustomTreeView treeView, string text = "", int index = -1)
        {
            this.treeView = treeView;
            this.parent = null;
            this.parentBackup = null;
            this.text = text;
            this.enableSelect = false;
            this.enableDrag = false;
            this.checkBox = false;

            this.deep = 0;
            if (index > -1 && index < this.treeView.Count)
                this.treeView.Insert(index, this);
            else
                this.treeView.Add(this);
        }

        /// <summary>
        /// With a non-null parent, the node is enabled for selection, dragging and the check box
        /// and is added through the parent's Add or Insert override, which also sets parent and
        /// depth. With a null parent it behaves like the top-level constructor.
        /// </summary>
        public CustomTreeNode(CustomTreeView treeView, CustomTreeNode parent, string text = "", int index = -1)
        {
            this.treeView = treeView;
            this.parent = parent;
            this.parentBackup = parent;
            this.text = text;
            if (parent != null)
            {
                this.enableSelect = true;
                this.enableDrag = true;
                this.checkBox = true;
                this.deep = parent.Deep + 1;
                // Insert is used only for an index in 0..Count-1; any other value appends.
                if (index > -1 && index < this.parent.Count)
                    this.parent.Insert(index, this);
                else
                    this.parent.Add(this);
            }
            else
            {
                this.enableSelect = false;
                this.enableDrag = false;
                this.checkBox = false;
                this.deep = 0;
                if (index > -1 && index < this.treeView.Count)
                    this.treeView.Insert(index, this);
                else
                    this.treeView.Add(this);
            }
        }

        public int Deep {
            get { return deep; }
            protected set { deep = value; }
        }

        public System.Drawing.Point Location {
            get { return location; }
            set { location = value; }
        }

        public int Height {
            get { return size.Height; }
            set { size.Height = value; }
        }

        public int Width {
            get { return size.Width; }
            set { size.Width = value; }
        }

        public System.Drawing.Rectangle Bounds {
            get { return new System.Drawing.Rectangle(location, size); }
        }

        public Drawing.Color BackColor {
            get { return backColor; }
            set { backColor = value; }
        }

        public Drawing.Color ForeColor {
            get { return foreColor; }
            set { foreColor = value; }
        }

        public bool EnableFocus {
            get { return enableFocus; }
            set { enableFocus = value; }
        }

        public bool EnableSelect {
            get { return enableSelect; }
            set { enableSelect = value; }
        }

        public bool EnableDrag {
            get { return enableDrag; }
            set { enableDrag = value; }
        }

        public bool IsSelected {
            get { return isSelected; }
        }

        public bool IsMouseEnter {
            get { return isMouseEnter; }
        }

        public bool IsDragged {
            get { return isDragged; }
        }

        public bool IsVisible {
            get { return isVisible; }
        }

        public bool CheckBox {
            get { return checkBox; }
            set { checkBox = value; }
        }

        public string Text {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Text area after indenting by one row height per depth level, plus one more row height
        /// when images are shown. Example: ItemHeight 30, deep 2, width 300 with ShowImage gives an
        /// X offset of 90 and a width of 210.
        /// </summary>
        public virtual System.Drawing.Rectangle TextRect {
            get {
                var p = new System.Drawing.Point(location.X, location.Y);
                var s = new System.Drawing.Size(size.Width, size.Height);
                p.Offset(treeView.ItemHeight * deep, 0);
                s.Width -= treeView.ItemHeight * deep;
                if (treeView.ShowImage)
                {
                    p.Offset(treeView.ItemHeight, 0);
                    s.Width -= treeView.ItemHeight;
                }
                return new System.Drawing.Rectangle(p, s);
            }
        }

        /// <summary>
        /// Square image slot as tall as the row, placed at the same depth indent as the text, just
        /// left of TextRect when ShowImage is set.
        /// </summary>
        public virtual System.Drawing.Rectangle ImgRect {
            get {
                var p = new System.Drawing.Point(location.X, location.Y);
                var s = new System.Drawing.Size(size.Height, size.Height);
                p.Offset(treeView.ItemHeight * deep, 0);
                return new System.Drawing.Rectangle(p, s);
            }
        }

        public Drawing.Font NodeFont {
            get { return nodeFont; }
            set { nodeFont = value; }
        }

        public Drawing.Image Image {
            get { return image; }
            set { image = value; }
        }

        public CustomTreeNode Parent {
            get { return parent; }
        }

        public CustomTreeNode ParentBackup {
            get { return parentBackup; }
        }

        /// <summary>
        /// Follows parent links up to the node that has no parent, which is a top-level node of the
        /// view.
        /// </summary>
        public CustomTreeNode Root {
            get {
                if (parent != null)
                    return parent.Root;
                else
                    return this;
            }
        }

        /// <summary>
        /// Siblings are taken from the parent, or from the view for top-level nodes. Returns null
        /// when the node is first or is not found in that list.
        /// </summary>
        public CustomTreeNode PrevNode {
            get {
                CustomTree tree;
                if (parent != null)
                    tree = parent;
                else if (treeView != null)
                    tree = treeView;
                else
                    return null;
                int index = tree.IndexOf(this);
                if (index == -1 || index == 0)
                    return null;
                else
                    return tree[index - 1];
            }
        }

        public CustomTreeNode PrevVisibleNode {
            get {
                return null;
            }
        }

        /// <summary>
        /// Mirror of PrevNode: null when the node is last among its siblings or is not found in the
        /// list.
        /// </summary>
        public CustomTreeNode NextNode {
            get {
                CustomTree tree;
                if (parent != null)
                    tree = parent;
                else if (treeView != null)
                    tree = treeView;
                else
                    return null;
                int index = tree.IndexOf(this);
                if (index == -1 || index == tree.Count - 1)
                    return null;
                else
                    return tree[index + 1];
            }
        }

        public CustomTreeNode NextVisibleNode {
            get {
                return null;
            }
        }

        public CustomTreeView TreeView {
            get { return treeView; }
        }

        public object Attached {
            get { return objectAttached; }
            set { objectAttached = value; }
        }

        /// <summary>
        /// Measures a single space in this node's font through a Graphics created from the window
        /// handle and disposed after use. Adding 0.9 and truncating rounds up only fractions above
        /// 0.1: 16.2 gives 17, and 16.05 gives 16. The result is the largest such height in the
        /// whole subtree.
        /// </summary>
        public int MaxFontHeight(IntPtr handle)
        {
            int height;
            using (Drawing.Graphics graphics = Drawing.Graphics.FromHwnd(handle))
                height = (int)(graphics.MeasureString(" ", nodeFont).Height + 0.9);
            foreach (var item in nodes)
            {
                int nodeHeight = item.MaxFontHeight(handle);
                if (nodeHeight > height)
                    height = nodeHeight;
            }
            return height;
        }

        /// <summary>
        /// Places this node, then its children. A node reads the location of its previous sibling,
        /// so siblings must be positioned in order before the next one.
        /// </summary>
        public virtual void SetBounds()
        {
            var prev = PrevNode;
            // The first node at the top level sits at the origin of the content area.
            if (parent == null && prev == null)
            {
                location = new System.Drawing.Point();
            }
            else if (prev != null)
            {
                location.X = prev.Location.X;
                // Skips the previous sibling's row and all rows under it. Example: ItemHeight 30,
                // prev at Y 60 with 2 counted descendants gives 60 + 3 * 30 = 150. A dragged
                // sibling counts no descendants, so its children take up no space.
                location.Y = prev.location.Y + (prev.GetNodeCount(true) + 1) * treeView.ItemHeight;
            }
            else if (parent != null)
            {
                // The first child sits one row below its parent, at the parent's X; the indent
                // comes from depth in TextRect, not from Location.
                location.X = parent.Location.X;
                location.Y = parent.Location.Y + treeView.ItemHeight;
            }
            size.Height = treeView.ItemHeight;
            // Every row spans the full content width; indentation is applied only inside TextRect
            // and ImgRect.
            size.Width = treeView.ContentBounds.Width;

            // A dragged node's children are not repositioned, which matches GetNodeCount reporting
            // no descendants for it.
            if (!isDragged)
            {
                foreach (var item in nodes)
                {
                    item.SetBounds();
                }
            }
        }

        public virtual void Display(Drawing.Graphics graphics)
        {
            // Single-line text, vertically centred and cut with an ellipsis when it is wider than
            // TextRect.
            var sf = new Drawing.StringFormat();
            sf.Alignment = Drawing.StringAlignment.Near;
            sf.LineAlignment = Drawing.StringAlignment.Center;
            sf.FormatFlags = Drawing.StringFormatFlags.NoWrap;
            sf.Trimming = Drawing.StringTrimming.EllipsisCharacter;

            if (treeView.ShowImage)
            {
                if (image != null)
                {
                    var rect = ImgRect;
                    // An image smaller than the slot is centred in it at its natural size; a
                    // larger one is scaled down by DrawImage to fill the slot.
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
                    graphics.DrawImage(image, rect, new Drawing.Rectangle(0, 0, image.Width, image.Height), Drawing.GraphicsUnit.Pixel);
                }
            }

            // Selection takes priority over hover; both use a faint fill from backColor (alpha 25)
            // and a border from LineColor, at alpha 120 when selected and 80 when hovered.
            if (isSelected)
            {
                var pen = new Drawing.Pen(new Drawing.SolidBrush(Drawing.Color.FromArgb(120, treeView.LineColor)));
                var rc = Bounds;
                // Shrinking by one pixel keeps the right and bottom border lines inside Bounds.
                rc.Width -= 1;
                rc.Height -= 1;
                graphics.FillRectangle(new Drawing.SolidBrush(Drawing.Color.FromArgb(25, backColor)), rc);
                graphics.DrawRectangle(pen, rc);
            }
            else if (isMouseEnter && enableFocus)
            {
                var pen = new Drawing.Pen(new Drawing.SolidBrush(Drawing.Color.FromArgb(80, treeView.LineColor)));
                var rc = Bounds;
                rc.Width -= 1;
                rc.Height -= 1;
                graphics.FillRectangle(new Drawing.SolidBrush(Drawing.Color.FromArgb(25, backColor)), rc);
                graphics.DrawRectangle(pen, rc);
            }

            // A dragged node still draws its highlight but not its text or its children.
            if (!isDragged)
            {
                graphics.DrawString(text, nodeFont, new Drawing.SolidBrush(foreColor), TextRect, sf);
                foreach (var item in nodes)
                {
                    item.Display(graphics);
                }
            }
        }

        /// <summary>
        /// Converts the stored layout position into control coordinates by adding the content
        /// area's origin and subtracting the scroll offset. The node itself is tested before its
        /// children, so the first hit in pre-order wins. Children of a dragged node are never hit.
        /// </summary>
        public CustomTreeNode NodeContainsThPoint(System.Drawing.Point point)
        {
            var p = new System.Drawing.Point(location.X, location.Y);
            p.Offset(treeView.ContentBounds.Location);
            p.Y -= treeView.ScrollPosition;
            var rc = new System.Drawing.Rectangle(p, size);
            if (rc.Contains(point))
                return this;
            else
            {
                if (!isDragged)
                {
                    foreach (var item in nodes)
                    {
                        var node = item.NodeContainsThPoint(point);
                        if (node != null) return node;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Flags only the given node as dragged and clears the flag on every other node in this
        /// subtree; passing null clears the flag everywhere. It covers only this node's subtree, so
        /// each top-level node needs its own call.
        /// </summary>
        public void SetDragedNode(CustomTreeNode node)
        {
            if (node == this)
                isDragged = true;
            else
                isDragged = false;
            foreach (var item in nodes)
            {
                item.SetDragedNode(node);
            }
        }

        /// <summary>
        /// Same walk as SetDragedNode, for the hover flag; EnableFocus is not checked here, only
        /// when drawing.
        /// </summary>
        public void SetMouseEnterNode(CustomTreeNode node)
        {
            if (node == this)
                isMouseEnter = true;
            else
                isMouseEnter = false;
            foreach (var item in nodes)
            {
                item.SetMouseEnterNode(node);
            }
        }

        /// <summary>
        /// Like the other setters, but a node whose EnableSelect is false is never marked. Passing
        /// such a node therefore clears the selection across the subtree.
        /// </summary>
        public void SetSelectedNode(CustomTreeNode node)
        {
            if (node == this && enableSelect)
                isSelected = true;
            else
                isSelected = false;
            foreach (var item in nodes)
            {
                item.SetSelectedNode(node);
            }
        }

        /// <summary>
        /// Returns the first hovered node in pre-order within this subtree, or null.
        /// </summary>
        public CustomTreeNode GetMouseEnterNode()
        {
            if (isMouseEnter)
                return this;
            else
            {
                foreach (var item in nodes)
                {
                    var node = item.GetMouseEnterNode();
                    if (node != null) return node;
                }
                return null;
            }
        }

        public CustomTreeNode GetSelectedNode()
        {
            if (isSelected)
                return this;
            else
            {
                foreach (var item in nodes)
                {
                    var node = item.GetSelectedNode();
                    if (node != null) return node;
                }
                return null;
            }
        }

        /// <summary>
        /// Copies the current parent into ParentBackup.
        /// </summary>
        public void BackupParent()
        {
            parentBackup = parent;
        }

        /// <summary>
        /// Appending through a node also re-parents the child and recomputes depth for its whole
        /// subtree via SetDeep.
        /// </summary>
        public override void Add(CustomTreeNode node)
        {
            base.Add(node);
            node.parent = this;
            node.SetDeep(deep + 1);
        }

        public override void Insert(int index, CustomTreeNode node)
        {
            base.Insert(index, node);
            node.parent = this;
            node.SetDeep(deep + 1);
        }

        /// <summary>
        /// Same counting as the base class, but a dragged node reports 0 descendants; this keeps
        /// layout in SetBounds consistent with what Display draws.
        /// </summary>
        public override int GetNodeCount(bool includeSubTrees)
        {
            int count = 0;
            if (!isDragged)
            {
                foreach (var item in nodes)
                {
                    if (includeSubTrees)
                        count += item.GetNodeCount(includeSubTrees);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Appends the children to list in pre-order. Unlike GetNodeCount, it does not skip the
        /// subtree of a dragged node.
        /// </summary>
        public void GetChilden(List<CustomTreeNode> list, bool includeSubTrees)
        {
            foreach (var item in nodes)
            {
                list.Add(item);
                if (includeSubTrees)
                    item.GetChilden(list, includeSubTrees);
            }
        }

        /// <summary>
        /// Sets this node's depth and pushes depth + 1 down to every child, so a moved subtree is
        /// re-indented in one call.
        /// </summary>
        private void SetDeep(int value)
        {
            deep = value;
            foreach (var item in nodes)
            {
                item.SetDeep(deep + 1);
            }
        }
    }
}
