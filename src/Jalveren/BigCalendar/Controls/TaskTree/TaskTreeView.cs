/*
 * Presents a task tree as a region inside a WinForms Panel: it sizes itself from the counted rows,
 * paints every root node into an offscreen bitmap that it copies into its content area, and turns
 * raw mouse events into node-level actions. Each mouse handler except the wheel handler first
 * shifts the event point by the absolute vertical AutoScrollPosition of the panel, so hit tests
 * run in the same coordinates as Bounds and node bounds. Selection, hover and drag marks are set
 * or queried by walking every root in nodes, while the view itself keeps the press point, the
 * scrolling and dragging flags and the dragged node. A left press records mouseDownPos, a move of
 * more than three pixels on the same draggable node starts a drag that re-parents the node as the
 * pointer moves, and MouseUp ends the drag and recomputes the height. Callers learn of changes
 * only through the public delegate fields, chiefly ReDrawEventHandler, and most handlers return
 * whether the point fell inside Bounds.
 */
using System;
using System.Collections.Generic;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls.TaskTree
{
   /// <summary>
   /// 日历树的视区,封装了日历树的界面逻辑
   /// </summary>
   public class TaskTreeView : TaskTree
   {
      /// <summary>
      /// Minimum row height; AdjustHeight lifts itemHeight back to this value whenever it is below
      /// it.
      /// </summary>
      private const int DefaultItemHeight = 30;

      // 视区所在的Panel
      private System.Windows.Forms.Panel panel = null;
      //结点高度,默认30
      private int itemHeight = DefaultItemHeight;
      // 视区的位置
      private System.Drawing.Point location = new System.Drawing.Point();
      // 视区的大小
      private System.Drawing.Size size = new System.Drawing.Size();
      // 视区的边框大小
      private int borderThin = 2;
      // 视区是否显示边框
      private bool showBorder = false;
      // 视区的背景色
      private System.Drawing.Color backColor =
         System.Drawing.SystemColors.Desktop;
      // 视区的前景色
      private System.Drawing.Color foreColor =
         System.Drawing.SystemColors.WindowText;
      // 视区的边框色
      private System.Drawing.Color borderColor =
         System.Drawing.SystemColors.Highlight;
      //树线的颜色
      private System.Drawing.Color lineColor =
         System.Drawing.Color.Black;
      //结点的拖动结点
      private TaskTreeNode dragedNode = null;
      //滚动条边框的矩形
      private System.Drawing.Rectangle scrollBorderRect =
         new System.Drawing.Rectangle();
      //滚动条滚动标识的矩形
      private System.Drawing.Rectangle scrollMarkRect =
         new System.Drawing.Rectangle();
      //滚动条的位置
      private int scrollPosition = 0;
      //鼠标第一次按下时的坐标
      private System.Drawing.Point mouseDownPos =
         new System.Drawing.Point();
      //是否正在滚动
      private bool scrolling = false;
      //是否正在拖动
      private bool dragging = false;
      // 是否打开定时器自动滚动
      private bool autoScroll = false;
      // 定时器滚动方向
      private bool upStair = false;
      // 复选框选中时的图片
      private System.Drawing.Image imgCkBoxChecked = null;
      // 复选框未选中时的图片
      private System.Drawing.Image imgCkBoxUnchecked = null;

      // 结点的复选框事件委托,childen为结点的所有子孙结点
      public delegate void CheckBoxEvent(TaskTreeNode node, List<TaskTreeNode> childen);
      /// <summary>
      /// Invoked from MouseClick when the left button is pressed and released on the same node's
      /// check box; childen is filled by upNode.GetChilden(childen, true) just before the call, and
      /// a redraw request follows.
      /// </summary>
      public CheckBoxEvent CheckBoxEventHandler = null;

      // 结点的加号按钮事件委托
      public delegate void AddButtonEvent(TaskTreeNode node);
      /// <summary>
      /// Invoked from MouseClick only when press and release both hit the same node's add button,
      /// followed by a redraw request.
      /// </summary>
      public AddButtonEvent AddButtonEventHandler = null;

      // 结点的单击事件委托
      public delegate void ClickEvent(System.Windows.Forms.MouseEventArgs e, TaskTreeNode node);
      /// <summary>
      /// Raised by MouseClick for any button whenever the release point lies on a node in the
      /// content area; it still fires after a check-box or add-button action on that node.
      /// </summary>
      public ClickEvent ClickEventHandler = null;

      // 结点的双击事件委托
      public delegate void DoubleClickEvent(System.Windows.Forms.MouseEventArgs e, TaskTreeNode node);
      /// <summary>
      /// Raised by MouseDoubleClick only if the node under the pointer is also the current
      /// SelectedNode, which MouseDown sets when the node allows selection.
      /// </summary>
      public DoubleClickEvent DoubleClickEventHandler = null;

      // 结点的鼠标进入事件委托
      public delegate void MouseEnterEvent(System.Windows.Forms.MouseEventArgs e, TaskTreeNode node);
      /// <summary>
      /// Raised by MouseMove when hover passes to a different node, after the hover mark is updated
      /// and a redraw is requested; clearing the hover does not raise it.
      /// </summary>
      public MouseEnterEvent MouseEnterEventHandler = null;

      // 视区滚动条区域改变事件委托
      public delegate void ScrollBarEvent();
      /// <summary>
      /// Raised after scrollPosition is recomputed by thumb dragging (only when the value changed),
      /// by the mouse wheel or by the auto-scroll tick; handlers read the new value from
      /// ScrollPosition.
      /// </summary>
      public ScrollBarEvent ScrollBarEventHandler = null;

      //视区选中活动结点事件委托
      public delegate void SelectEvent();
      /// <summary>
      /// Raised from MouseDown after a selectable node under the pointer becomes the selected node;
      /// it carries no arguments, so handlers read SelectedNode.
      /// </summary>
      public SelectEvent SelectEventHandler = null;
      //视区拖动结点事件委托
      public delegate void DragMoveEvent(TaskTreeNode node, TaskTreeNode parent, TaskTreeNode oldParent);
      /// <summary>
      /// Raised by MouseMove after each re-parenting step of a drag with the moved node, its new
      /// parent and the parent it had before that step; an outdent also raises it once for each
      /// following sibling that is moved under the dragged node.
      /// </summary>
      public DragMoveEvent DragMoveEventHandler = null;
      //视区重绘事件
      public delegate void ReDrawEvent();
      /// <summary>
      /// The view's only way to request repainting; it is called after check-box and add-button
      /// clicks, hover changes, drag steps, drag release, and from OnMouseEnter and OnMouseLeave.
      /// </summary>
      public ReDrawEvent ReDrawEventHandler = null;

      #region 构造函数

      /// <summary>
      /// 初始化TaskTreeView类的新实例,继承构造函数
      /// </summary>
      public TaskTreeView(System.Windows.Forms.Panel panel)
      {
         // The panel is read only for its AutoScrollPosition, which converts mouse points to
         // content coordinates and places the dragged-node ghost.
         this.panel = panel;
         dragedNode = null;
      }

      #endregion //构造函数

      #region 属性

      // 视区的位置
      public System.Drawing.Point Location
      {
         get { return location; }
         set { location = value; }
      }

      // 视区的大小
      public System.Drawing.Size Size
      {
         get { return size; }
         set { size = value; }
      }

      // 视区大小的高度
      public int Height
      {
         // Height and Width write into the size field directly, so they change the same value that
         // Size and Bounds return.
         get { return size.Height; }
         set { size.Height = value; }
      }

      // 视区大小的宽度
      public int Width
      {
         get { return size.Width; }
         set { size.Width = value; }
      }

      // 视区所占的区域
      public System.Drawing.Rectangle Bounds
      {
         // Includes the border; the mouse handlers test their shifted points against this
         // rectangle.
         get { return new System.Drawing.Rectangle(location, size); }
      }

      // 视区的内容视图区域
      public System.Drawing.Rectangle ContentBounds
      {
         get
         {
            System.Drawing.Point point =
               new System.Drawing.Point(location.X, location.Y);
            System.Drawing.Size s = new System.Drawing.Size(size.Width,
               size.Height);
            // The border is removed from every side only when it is shown; e.g. location (0,0),
            // size 200x100 and borderThin 2 give the rectangle (2,2,196,96).
            if (showBorder)
            {
               point.Offset(borderThin, borderThin);
               s.Height -= 2 * borderThin;
               s.Width -= 2 * borderThin;
            }
            return new System.Drawing.Rectangle(point, s);
         }
      }

      // 视区中结点的高度
      public int ItemHeight
      {
         // Read-only from outside; only AdjustHeight changes it, and then only to raise it to
         // DefaultItemHeight.
         get { return itemHeight; }
      }

      // 视区是否有边框
      public bool HasBorder
      {
         get { return showBorder; }
         set { showBorder = value; }
      }

      // 视区边框的大小
      public int BorderThin
      {
         get { return borderThin; }
         set { borderThin = value; }
      }

      // 视区的背景色
      public System.Drawing.Color BackColor
      {
         get { return backColor; }
         set { backColor = value; }
      }

      // 视区的前景色
      public System.Drawing.Color ForeColor
      {
         get { return foreColor; }
         set { foreColor = value; }
      }

      // 视区的边框色
      public System.Drawing.Color BorderColor
      {
         get { return borderColor; }
         set { borderColor = value; }
      }

      //视区的树线色
      public System.Drawing.Color LineColor
      {
         get { return lineColor; }
         set { lineColor = value; }
      }

      // 复选框选中时的图片
      public System.Drawing.Image ImgCkBoxChecked
      {
         get { return imgCkBoxChecked; }
         set { imgCkBoxChecked = value; }
      }

      // 复选框未选中时的图片
      public System.Drawing.Image ImgCkBoxUnchecked
      {
         get { return imgCkBoxUnchecked; }
         set { imgCkBoxUnchecked = value; }
      }

      // 视区的滚动条的位置
      public int ScrollPosition
      {
         // Changed only by thumb dragging, the wheel and the auto-scroll tick, and reset to 0 by
         // Clear.
         get { return scrollPosition; }
      }
      // 当前的活动结点
      public TaskTreeNode SelectedNode
      {
         // Computed on every access by searching the roots in order; null when none reports a
         // selection.
         get { return GetSelectedNode(); }
      }
      // 当前鼠标停留的结点
      public virtual TaskTreeNode MouseEnterNode
      {
         // Computed on every access by asking each root in turn; null when no node is hovered.
         get { return GetMouseEnterNode(); }
      }
      // 视区中拖动结点行为
      public bool IsDragging
      {
         get { return dragging; }
      }
      //视区中拖动的结点
      protected TaskTreeNode DragedNode
      {
         get { return dragedNode; }
      }

      #endregion //属性

      #region 方法

      /// <summary>
      /// 清空原有的结点
      /// </summary>
      public override void Clear()
      {
         // Scroll offset, dragged node and press point are reset before the base class clears the
         // nodes, so later mouse handling starts from a fresh state.
         scrollPosition = 0;
         dragedNode = null;
         mouseDownPos = new System.Drawing.Point();
         base.Clear();
      }

      /// <summary>
      /// 调整当前视区的高度
      /// </summary>
      public virtual void AdjustHeight()
      {
         int itemCount = GetNodeCount(true);
         if (itemHeight < DefaultItemHeight)
            itemHeight = DefaultItemHeight;
         // Height covers every counted row plus the border on both edges; e.g. 5 rows at 30 pixels
         // with borderThin 2 give 5*30+2*2 = 154.
         if (showBorder)
            Height = itemHeight * itemCount + 2 * borderThin;
         else
            Height = itemHeight * itemCount;
         foreach (TaskTreeNode node in nodes)
         {
            // SetBounds is called on each root once the new height is in place.
            node.SetBounds();
         }
      }

      /// <summary>
      /// 在指定的画布上绘制视区
      /// </summary>
      public virtual void Display(GdiUtils gUtil, System.Drawing.Point point)
      {
         // The offscreen bitmap is as wide as the content area and as tall as all counted rows, so
         // nodes draw into it starting at zero; e.g. 5 rows of 30 give 150, and the bitmap gets
         // one extra pixel row, 151.
         System.Drawing.Size contentSize = new System.Drawing.Size(
            ContentBounds.Width,
            itemHeight * GetNodeCount(true));
         System.Drawing.Bitmap contentBitmap = new System.Drawing.Bitmap(contentSize.Width, contentSize.Height+1);
         GdiUtils contentUtil = new GdiUtils(contentBitmap);

         // 抗锯齿
         var settings = DesktopiCalendar.Kernel.Setting.Instance();
         // Antialiasing for shapes and text follows the global appearance setting.
         contentUtil.Canvas.SmoothingMode = settings.ObjAppearenceSetting.AntiAlias? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.Default;
         contentUtil.Canvas.TextRenderingHint = settings.ObjAppearenceSetting.AntiAlias ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SystemDefault;

         foreach (TaskTreeNode node in nodes)
         {
            // Every root node is asked to draw onto the offscreen canvas.
            node.Display(contentUtil);
         }

         // With no height nothing is copied to the target canvas; the offscreen canvas and bitmap
         // are released before returning.
         if (Height <= 0)
         {
            contentUtil.Dispose();
            contentBitmap.Dispose();
            return;
         }

         if (showBorder)
         {
            System.Drawing.Pen pen = new System.Drawing.Pen(
               new System.Drawing.SolidBrush(
                  System.Drawing.Color.FromArgb(100, borderColor)));
            System.Drawing.Rectangle rect = Bounds;
            // Width and Height drop by one so the right and bottom edges of the outermost
            // rectangle stay inside Bounds.
            rect.Width -= 1;
            rect.Height -= 1;
            // The border is drawn as nested one-pixel rectangles stepping inward until the
            // rectangle reaches ContentBounds.X; with borderThin 2 the theme renderer runs twice.
            while (rect.X < ContentBounds.X)
            {
               ThemeRender.GetRender("ViewBorder").Render(rect, gUtil);
               rect.Offset(1, 1);
               rect.Width -= 2;
               rect.Height -= 2;
            }
         }

         #region 以下为横竖滚动条
         {
            // 画照片本身
            gUtil.Canvas.DrawImage(contentBitmap, ContentBounds);
            // After the bitmap has been drawn into ContentBounds it is no longer needed, so it and
            // its canvas are released here.
            contentUtil.Dispose();
            contentBitmap.Dispose();

            if (dragging && dragedNode != null)
            {
               // The hover hit test uses point as passed in; only afterwards is point shifted by
               // the panel scroll offset to place the ghost text.
               TaskTreeNode mouseEnterNode = NodeContainsThPoint(point);
               point.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));
               // 画拖放的结点
               if (mouseEnterNode != null)
               {
                  System.Drawing.StringFormat format =
                     new System.Drawing.StringFormat();
                  format.Alignment = System.Drawing.StringAlignment.Near;
                  format.LineAlignment =
                     System.Drawing.StringAlignment.Center;
                  format.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                  format.Trimming =
                     System.Drawing.StringTrimming.EllipsisCharacter;
                  System.Drawing.Point p = new System.Drawing.Point(
                     ContentBounds.X, point.Y);
                  System.Drawing.Size s = new System.Drawing.Size(
                     dragedNode.Width, dragedNode.Height);
                  // The ghost text starts at the content left edge and is indented by one
                  // itemHeight per Deep level plus one more when the node has a check box; e.g.
                  // Deep 2 with a check box at itemHeight 30 moves it 90 pixels right and makes it
                  // 90 narrower.
                  p.Offset(itemHeight * dragedNode.Deep, 0);
                  s.Width -= itemHeight * dragedNode.Deep;
                  if (dragedNode.EnableCheckBox)
                  {
                     p.Offset(itemHeight, 0);
                     s.Width -= itemHeight;
                  }
                  ThemeRender.GetRender("CalendarDraggedFont").Render(dragedNode.Text, new System.Drawing.Rectangle(p, s), gUtil);
               }
            }
         }
         #endregion
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标单击事件
      /// </summary>
      public virtual bool MouseClick(System.Windows.Forms.MouseEventArgs e)
      {
         // 在Panel中的坐标
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(e.Location.X, e.Location.Y);
         // Shift by the absolute vertical scroll offset so the point matches the coordinates of
         // Bounds, node bounds and mouseDownPos.
         panelPoint.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));
         //是否响应复选框的单击
         if (e.Button == System.Windows.Forms.MouseButtons.Left
            && Bounds.Contains(panelPoint) && Bounds.Contains(mouseDownPos))
         {
            // An action needs both the press point stored by MouseDown and this release inside the
            // content area and on the same node, so pressing on one node and releasing on another
            // does nothing; MouseUp resets mouseDownPos to (0,0), so the test depends on the press
            // point still being stored.
            if (ContentBounds.Contains(panelPoint) && ContentBounds.Contains(mouseDownPos))
            {
               TaskTreeNode downNode = NodeContainsThPoint(mouseDownPos);
               TaskTreeNode upNode = NodeContainsThPoint(panelPoint);
               if (downNode != null && downNode == upNode)
               {
                  // The check box is tested before the add button, so a point inside both only
                  // toggles the check box.
                  if (downNode.IsPointInCheckBox(mouseDownPos)
                     && upNode.IsPointInCheckBox(panelPoint))
                  {
                     List<TaskTreeNode> childen = new List<TaskTreeNode>();
                     upNode.GetChilden(childen, true);
                     if (CheckBoxEventHandler != null)
                        CheckBoxEventHandler(upNode, childen);
                     if (ReDrawEventHandler != null)
                        ReDrawEventHandler();
                  }
                  else if (downNode.IsPointInButtonAdd(mouseDownPos)
                     && upNode.IsPointInButtonAdd(panelPoint))
                  {
                     if (AddButtonEventHandler != null)
                        AddButtonEventHandler(upNode);
                     if (ReDrawEventHandler != null)
                        ReDrawEventHandler();
                  }
               }
            }
         }

         // Independent of the actions above, any release inside Bounds is reported as handled and
         // raised as a plain click on the node under it.
         if (Bounds.Contains(panelPoint))
         {
            if (ContentBounds.Contains(panelPoint))
            {
               TaskTreeNode node = NodeContainsThPoint(panelPoint);
               if (node != null && ClickEventHandler != null)
                  ClickEventHandler(e, node);
            }
            return true;
         }
         return false;
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标的双击事件
      /// </summary>
      public virtual bool MouseDoubleClick(
         System.Windows.Forms.MouseEventArgs e)
      {
         // 在Panel中的坐标
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(e.Location.X, e.Location.Y);
         panelPoint.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));

         if (Bounds.Contains(panelPoint))
         {
            if (ContentBounds.Contains(panelPoint))
            {
               TaskTreeNode node = NodeContainsThPoint(panelPoint);
               // A double click on a node that is not selected is still consumed (true is
               // returned) but not reported.
               if (node != null && node == SelectedNode &&
                  DoubleClickEventHandler != null)
                  DoubleClickEventHandler(e, node);
            }
            return true;
         }
         return false;
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标的按下事件
      /// </summary>
      public virtual bool MouseDown(System.Windows.Forms.MouseEventArgs e)
      {
         //进入滚动或选择状态
         // 在Panel中的坐标
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(e.Location.X, e.Location.Y);
         panelPoint.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));

         // Inside Bounds a left press on the scroll thumb rectangle wins over node selection;
         // otherwise a press in the content area selects the node under it.
         if (Bounds.Contains(panelPoint))
         {
            // 进入滚动状态
            if (e.Button == System.Windows.Forms.MouseButtons.Left &&
               scrollMarkRect.Contains(panelPoint))
            {
               // Thumb-drag mode: MouseMove now turns vertical movement away from this recorded
               // point into scrollPosition changes.
               scrolling = true;
               mouseDownPos.X = panelPoint.X;
               mouseDownPos.Y = panelPoint.Y;
            }
            else if (ContentBounds.Contains(panelPoint))
            {
               // 响应选择结点事件
               TaskTreeNode node = NodeContainsThPoint(panelPoint);
               if (node != null && node.EnableSelect)
               {
                  SetSelectedNode(node);
                  if (SelectEventHandler != null)
                     SelectEventHandler();
               }
               // Selection happens for any button, but only a left press records mouseDownPos,
               // which later enables click actions and drag start.
               if (e.Button == System.Windows.Forms.MouseButtons.Left)
               {
                  mouseDownPos.X = panelPoint.X;
                  mouseDownPos.Y = panelPoint.Y;
               }
            }
            // Presses on the border or on empty space inside Bounds are still reported as handled.
            return true;
         }
         return false;
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标的抬起事件
      /// </summary>
      public virtual bool MouseUp(System.Windows.Forms.MouseEventArgs e)
      {
         // 在Panel中的坐标
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(e.Location.X, e.Location.Y);
         panelPoint.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));

         //退出滚动与拖动状态
         scrolling = false;
         // Resetting the press point to (0,0), which Point.IsEmpty reports as empty, keeps
         // MouseMove from treating later movement as a drag start.
         mouseDownPos.X = 0;
         mouseDownPos.Y = 0;
         if (dragging)
         {
            if (autoScroll)
            {
               autoScroll = false;
            }
            if (dragedNode != null)
               dragedNode.BackupParent();
            dragging = false;
            dragedNode = null;
            // The now null dragedNode is passed down to every root through SetDragedNode.
            SetDragedNode(dragedNode);
            if (ReDrawEventHandler != null)
               ReDrawEventHandler();
            // Height and node bounds are recomputed from the tree as the drag left it, after the
            // redraw request.
            AdjustHeight();
         }

         if (Bounds.Contains(panelPoint))
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标的移动事件
      /// </summary>
      public virtual bool MouseMove(System.Windows.Forms.MouseEventArgs e)
      {
         //移动滚动条或拖动结点
         // 在Panel中的坐标
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(e.Location.X, e.Location.Y);
         panelPoint.Offset(0, Math.Abs(panel.AutoScrollPosition.Y));

         if (scrolling)
         {
            // 正在拖动滚动条
            int treeHeight = GetNodeCount(true) * itemHeight;
            int offset = panelPoint.Y - mouseDownPos.Y;
            // Thumb movement is scaled by tree height over track height; e.g. a 300 pixel tree
            // with a 100 pixel track turns a 10 pixel move into 30 pixels of scroll, clamped to
            // the range 0 to 200.
            int newOffset = scrollPosition + offset * treeHeight / scrollBorderRect.Height;
            if (newOffset <= 0)
               newOffset = 0;
            else if (newOffset > treeHeight - scrollBorderRect.Height)
               newOffset = treeHeight - scrollBorderRect.Height;
            if (newOffset != scrollPosition)
            {
               // The reference point moves only when the offset changes, so small moves that round
               // to no change add up until they produce one.
               mouseDownPos.Y = panelPoint.Y;
               scrollPosition = newOffset;
               if (ScrollBarEventHandler != null)
                  ScrollBarEventHandler();
            }
            // While the thumb is held, every move is consumed, even outside the view.
            return true;
         }
         else if (ContentBounds.Contains(panelPoint))
         {
            // 在视区内移动
            TaskTreeNode mouseEnterNode =
               NodeContainsThPoint(panelPoint);
            if (mouseEnterNode != null)
            {
               if (dragging && dragedNode != null)
               {
                  // 拖动结点的行为
                  TaskTreeNode oldParent = dragedNode.Parent;
                  // Over a node other than the dragged one, the dragged node is detached from its
                  // parent and reinserted relative to the hovered node.
                  if (dragedNode != mouseEnterNode)
                  {
                     dragedNode.Parent.Remove(dragedNode);
                     // A hovered node whose GetNodeCount(false) is zero, that is not the dragged
                     // node's ParentBackup and that has a parent receives the dragged node as its
                     // next sibling; otherwise the dragged node is inserted as the hovered node's
                     // first child.
                     if (mouseEnterNode.GetNodeCount(false) <= 0 &&
                           dragedNode.ParentBackup != mouseEnterNode &&
                           mouseEnterNode.Parent != null)
                     {//将当前结点加到上面结点的下一个位置
                        mouseEnterNode.Parent.Insert(
                              mouseEnterNode.Parent.IndexOf(mouseEnterNode) + 1,
                              dragedNode);
                     }
                     else
                     {//将当前结点加入到上面结点里
                        mouseEnterNode.Insert(0, dragedNode);
                     }
                     // Re-anchoring the press point after each move makes the horizontal indent
                     // and outdent tests below measure from the latest position.
                     mouseDownPos.X = panelPoint.X;
                     mouseDownPos.Y = panelPoint.Y;
                     if (DragMoveEventHandler != null)
                        DragMoveEventHandler(dragedNode, dragedNode.Parent, oldParent);
                  }
                  else
                  {
                     // Over its own row, a rightward move of more than two thirds of itemHeight
                     // (20 pixels at 30) that also exceeds the vertical change adds the node to
                     // its previous sibling, if that sibling can have children.
                     if (panelPoint.X > mouseDownPos.X + itemHeight * 2 / 3 && panelPoint.X - mouseDownPos.X > panelPoint.Y - mouseDownPos.Y)
                     {   //拖动到下一层结点里
                        TaskTreeNode prevNode = dragedNode.PrevNode;
                        if (prevNode != null && prevNode.CanHaveChildren)
                        {//允许成为下一结点的子结点
                           dragedNode.Parent.Remove(dragedNode);
                           prevNode.Add(dragedNode);
                           mouseDownPos.X = panelPoint.X;
                           mouseDownPos.Y = panelPoint.Y;
                           if (DragMoveEventHandler != null)
                              DragMoveEventHandler(dragedNode, dragedNode.Parent, oldParent);
                        }
                     }
                     else if (mouseDownPos.X > panelPoint.X + itemHeight * 2 / 3 && mouseDownPos.X - panelPoint.X > mouseDownPos.Y - panelPoint.Y)
                     {   //拖动到上一层结点里
                        // A leftward move by the same margin outdents, unless the parent is the
                        // root: the node is inserted at parentIndex + 1, the index just after its
                        // old parent, and each sibling that followed it is moved under it.
                        if (dragedNode.Parent != dragedNode.Root)
                        {
                           TaskTreeNode nextNode = dragedNode.NextNode;
                           // parentIndex and nextNode are read before the node is detached from
                           // its parent.
                           int parentIndex = dragedNode.Parent.Parent.IndexOf(dragedNode.Parent);
                           dragedNode.Parent.Remove(dragedNode);
                           dragedNode.Parent.Parent.Insert(parentIndex + 1, dragedNode);
                           if (DragMoveEventHandler != null)
                              DragMoveEventHandler(dragedNode, dragedNode.Parent, oldParent);

                           while (nextNode != null)
                           {
                              // The following sibling is read before the current one is detached
                              // and moved.
                              TaskTreeNode temNextNode = nextNode.NextNode;
                              oldParent = nextNode.Parent;
                              nextNode.Parent.Remove(nextNode);
                              dragedNode.Add(nextNode);
                              if (DragMoveEventHandler != null)
                                 DragMoveEventHandler(nextNode, nextNode.Parent, oldParent);
                              nextNode = temNextNode;
                           }
                           mouseDownPos.X = panelPoint.X;
                           mouseDownPos.Y = panelPoint.Y;
                        }
                     }
                  }
                  // Every drag move over a node requests a redraw, even when no re-parenting
                  // happened.
                  if (ReDrawEventHandler != null)
                     ReDrawEventHandler();
               }
               else if (!mouseDownPos.IsEmpty && mouseEnterNode == NodeContainsThPoint(mouseDownPos))
               {
                  //判断从mouseDownPos到panelPoint的起始位置是否满足拖动
                  int len = (mouseDownPos.X - panelPoint.X) * (mouseDownPos.X - panelPoint.X) +
                     (mouseDownPos.Y - panelPoint.Y) * (mouseDownPos.Y - panelPoint.Y);
                  //确定其可以拖动,那么进入拖动状态
                  if (mouseEnterNode.EnableDrag && len > 9)
                  {
                     // A drag starts only when the press point is on the same node as the pointer,
                     // that node allows dragging and the squared distance exceeds 9; e.g. a move
                     // of (2,2) gives 8 and does not start one, while (3,1) gives 10 and does.
                     dragging = true;
                     dragedNode = mouseEnterNode;
                     SetDragedNode(dragedNode);
                     dragedNode.BackupParent();
                  }
               }
               else if (mouseEnterNode != GetMouseEnterNode())
               {
                  // 改变鼠标停留的结点
                  SetMouseEnterNode(mouseEnterNode);
                  if (ReDrawEventHandler != null)
                     ReDrawEventHandler();
                  if (MouseEnterEventHandler != null)
                     MouseEnterEventHandler(e, mouseEnterNode);
               }
               // Any move over a node switches auto scroll off.
               autoScroll = false;
            }
            return true;
         }
         else
         {
            if (dragging)
            {
               // While dragging outside the content area, a point at or above the top edge or at
               // or below the bottom edge turns on auto scroll in that direction for timerTick; a
               // point beside the area changes nothing.
               if (panelPoint.Y <= ContentBounds.Y)
               {
                  //打开定时器
                  autoScroll = true;
                  upStair = true;
               }
               else if (panelPoint.Y >= ContentBounds.Y + ContentBounds.Height)
               {
                  //打开定时器
                  autoScroll = true;
                  upStair = false;
               }

            }
            else if (GetMouseEnterNode() != null)
            {
               // 去掉鼠标停留的结点
               SetMouseEnterNode(null);
               // Leaving the content area without a drag clears the hover mark once; later moves
               // find no hover node and skip the redraw.
               if (ReDrawEventHandler != null)
                  ReDrawEventHandler();
            }
            // Moves outside the content area are never reported as handled.
            return false;
         }
      }

      public virtual void OnMouseEnter(System.EventArgs e)
      {
         if (ReDrawEventHandler != null)
            ReDrawEventHandler();
      }

      public virtual void OnMouseLeave(System.EventArgs e)
      {
         // Leaving the control clears the hover mark on every root before the redraw request.
         SetMouseEnterNode(null);
         if (ReDrawEventHandler != null)
            ReDrawEventHandler();
      }

      /// <summary>
      /// 判断视区是否响应了当前鼠标滚动事件
      /// </summary>
      public virtual bool OnMouseWheel(
         System.Windows.Forms.MouseEventArgs e)
      {
         // Unlike the other handlers, this test uses e.Location without adding the panel scroll
         // offset.
         if (Bounds.Contains(e.Location))
         {
            // Wheel scrolling is ignored during a node drag, but the event is still consumed.
            if (!dragging)
            {
               int itemPosition; // 滚动条新的位置
               int treeHeight = GetNodeCount(true) * itemHeight;
               // Each wheel event moves one row whatever the size of Delta; e.g. at itemHeight 30
               // and scrollPosition 45, wheel up gives 15 and then 0.
               if (e.Delta > 0)
               {
                  // 向上滚动
                  itemPosition = scrollPosition - itemHeight;
                  if (itemPosition < 0)
                     itemPosition = 0;
               }
               else
               {
                  //向下滚动
                  itemPosition = scrollPosition + itemHeight;
                  if (itemPosition > treeHeight - scrollBorderRect.Height)
                     itemPosition = treeHeight - scrollBorderRect.Height;
               }
               // ScrollBarEventHandler fires even when the clamped position equals the old one.
               scrollPosition = itemPosition;
               if (ScrollBarEventHandler != null)
                  ScrollBarEventHandler();
            }
            return true;
         }
         return false;
      }

      /// <summary>
      /// 设置视区中的活动结点
      /// </summary>
      public void SetSelectedNode(TaskTreeNode node)
      {
         foreach (TaskTreeNode n in nodes)
         {
            // The same node is passed to each root, so a node from any root can be selected with
            // one call.
            n.SetSelectedNode(node);
         }
      }

      /// <summary>
      /// 由结点矩形区域中一点转换成Panel矩形区域中一点
      /// </summary>
      public System.Drawing.Point NodeToPanelPoint(System.Drawing.Point point)
      {
         System.Drawing.Point panelPoint =
            new System.Drawing.Point(point.X, point.Y);
         // Reverses the shift made in the mouse handlers; e.g. with AutoScrollPosition.Y at -120,
         // a node point at y 300 maps to 180.
         panelPoint.Offset(0, -Math.Abs(panel.AutoScrollPosition.Y));
         return panelPoint;
      }

      protected TaskTreeNode NodeContainsThPoint(
         System.Drawing.Point point)
      {
         // Roots are searched in order and the first non-null hit wins; null means the point is
         // over no node.
         foreach (TaskTreeNode node in nodes)
         {
            TaskTreeNode temp = node.NodeContainsThPoint(point);
            if (temp != null)
               return temp;
         }
         return null;
      }

      /// <summary>
      /// 设置结点树中拖动的结点
      /// </summary>
      private void SetDragedNode(TaskTreeNode node)
      {
         foreach (TaskTreeNode n in nodes)
         {
            n.SetDragedNode(node);
         }
      }

      /// <summary>
      /// 设置结点树中鼠标停留的结点
      /// </summary>
      private void SetMouseEnterNode(TaskTreeNode node)
      {
         foreach (TaskTreeNode n in nodes)
         {
            n.SetMouseEnterNode(node);
         }
      }

      /// <summary>
      /// 获得结点树中鼠标停留的结点
      /// </summary>
      private TaskTreeNode GetMouseEnterNode()
      {
         foreach (TaskTreeNode n in nodes)
         {
            // The first root that reports a hover node wins; MouseMove compares against this
            // result to avoid repeated redraws.
            TaskTreeNode treeNode = n.GetMouseEnterNode();
            if (treeNode != null)
               return treeNode;
         }
         return null;
      }

      /// <summary>
      /// 获得结点树中当前的活动结点
      /// </summary>
      private TaskTreeNode GetSelectedNode()
      {
         foreach (TaskTreeNode n in nodes)
         {
            TaskTreeNode selectedNode = n.GetSelectedNode();
            if (selectedNode != null)
               return selectedNode;
         }
         return null;
      }

      /// <summary>
      /// 设置定时器的响应函数
      /// </summary>
      private void timerTick(object sender, EventArgs e)
      {
         // Auto scroll moves one row per tick in the direction chosen by MouseMove, clamps like
         // the wheel and notifies on every tick while enabled.
         if (autoScroll)
         {
            if (upStair)
            {
               scrollPosition -= itemHeight;
               if (scrollPosition <= 0)
                  scrollPosition = 0;
            }
            else
            {
               TaskTreeNode nextNode = dragedNode.Root.NextNode;
               int treeHeight = GetNodeCount(true) * itemHeight;
               scrollPosition += itemHeight;
               if (scrollPosition >= treeHeight - scrollBorderRect.Height)
                  scrollPosition = treeHeight - scrollBorderRect.Height;
            }
            if (ScrollBarEventHandler != null)
               ScrollBarEventHandler();
         }
      }
      #endregion //方法
   }
}
