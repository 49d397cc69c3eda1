using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.GUI;
using Jalveren.BigCalendar.Controls.TaskTree;
using Jalveren.BigCalendar.Core;

namespace Jalveren.BigCalendar.Controls
{
    public class TodoPanel : GControl
    {
        protected const int TodoHeight = 25;
        protected Setting objSetting = Setting.Instance();
        private CalendarManager objCalendars = null;
        /// <summary>
        /// Held by reference from SetCalendars; when it is null or empty, AddData leaves the tree
        /// with no nodes.
        /// </summary>
        protected List<CalendarInfo> calendarList;
        protected List<CalendarTodo> todoList;
        protected bool isMouseIn = false;
        /// <summary>
        /// True while the delete confirmation box is open, so the leave timer does not clear the
        /// hover state during that modal dialog.
        /// </summary>
        protected bool isDeleteMenu = false;
        /// <summary>
        /// Counts leave-timer ticks seen with the pointer outside the panel. The first such tick
        /// only increments it and a later one clears the hover state, so at the 600 ms interval the
        /// effect lasts at least one extra tick.
        /// </summary>
        protected int tickCount = 0;
        
        private TaskTreeView treeView = null;
        /// <summary>
        /// Set by TreeView_Click; the Edit and Delete menu items act on selectedTodo, which a click
        /// on a calendar root sets to null.
        /// </summary>
        private CalendarInfo selectedInfo = null;
        private CalendarTodo selectedTodo = null;
        private TodoSort todoSort;

        private IContainer components = null;
        private ImageList imageList;
        private ContextMenuStrip contextMenuStripC;
        private ToolStripMenuItem editToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem sortToolStripMenuItem1;
        protected Timer timerMouseLeave;

        /// <summary>
        /// Raised at the end of each RefreshData, after the nodes have been rebuilt and redrawn.
        /// </summary>
        public EventHandler AutoScrollPositionChange = null;

        public TodoPanel()
        {
            // Must run first, because the tree's check box images are taken from imageList, with
            // index 1 for checked and 0 for unchecked.
            this.InitializeComponent();

            objCalendars = CalendarManager.Instance();
            todoSort = TodoSort.Instance();
            treeView = new TaskTreeView(this);
            treeView.ImgCkBoxChecked = imageList.Images[1];
            treeView.ImgCkBoxUnchecked = imageList.Images[0];
            // Redraw and selection callbacks only repaint through DisplayUpdate; they do not
            // rebuild any nodes.
            treeView.ReDrawEventHandler = new TaskTreeView.ReDrawEvent(DisplayUpdate);
            treeView.ClickEventHandler = new TaskTreeView.ClickEvent(TreeView_Click);
            treeView.DoubleClickEventHandler = new TaskTreeView.DoubleClickEvent(TreeView_DoubleClick);
            treeView.SelectEventHandler = new TaskTreeView.SelectEvent(DisplayUpdate);
            treeView.DragMoveEventHandler = new TaskTreeView.DragMoveEvent(TreeView_DragMove);
            treeView.CheckBoxEventHandler = new TaskTreeView.CheckBoxEvent(TreeView_CheckBoxEvent);
            treeView.AddButtonEventHandler = new TaskTreeView.AddButtonEvent(TreeView_AddButtonEvent);

            // Localized texts replace the designer's default menu captions.
            editToolStripMenuItem1.Text = Languages.GetResString("CCalendarTodoPanelEditNemuItem");
            deleteToolStripMenuItem1.Text = Languages.GetResString("CCalendarTodoPanelDeleteNemuItem");
            sortToolStripMenuItem1.Text = Languages.GetResString("CCalendarTodoPanelSortNemuItem");
        }
        
        /// <summary>
        /// Example: a 300x200 panel with tree content 400 high and scroll bar width w gives a
        /// bitmap and AutoScrollMinSize of (300 - w) x 405, so the panel scrolls vertically.
        /// </summary>
        public override void PrepareBmp()
        {
            ThemeRender.LoadRenderList("TaskList");

            Rectangle currentBound = new Rectangle(0, 0, this.Width, this.Height);
            
            treeView.Location = new Point(10, 5);
            // With the tree at X 10, subtracting 20 leaves a 10 px margin on each side of the
            // tree, left of the scroll bar.
            treeView.Width = this.Width - SystemInformation.VerticalScrollBarWidth - 20;
            treeView.AdjustHeight();

            // The height only grows, so a short tree still gets a bitmap the full panel height and
            // the background covers the whole panel.
            if (currentBound.Height < treeView.ContentBounds.Height + 5)
                currentBound.Height = treeView.ContentBounds.Height + 5;

            currentBound.Width = currentBound.Width - SystemInformation.VerticalScrollBarWidth;

            this.AutoScrollMinSize = currentBound.Size;

            // A new bitmap is allocated only when the size has changed, and the old one is
            // disposed first to release its GDI resources.
            if (this.OffBmp.Width != currentBound.Width || this.OffBmp.Height != currentBound.Height)
            {
                this.OffBmp.Dispose();
                this.OffBmp = new Bitmap(currentBound.Width, currentBound.Height);
            }

            this.DrawBackground();
            this.DrawContent();

            this.PerformLayout();
        }

        /// <summary>
        /// Replaces the calendar list and rebuilds the tree at once.
        /// </summary>
        public void SetCalendars(List<CalendarInfo> list)
        {
            calendarList = list;
            RefreshData();
        }

        public void RefreshData()
        {
            // The nodes must be rebuilt before RefreshView, because PrepareBmp measures the tree's
            // content to size the bitmap.
            AddData();
            RefreshView();
            if (AutoScrollPositionChange != null)
                AutoScrollPositionChange(this, new EventArgs());
        }

        /// <summary>
        /// Repaints without rebuilding the nodes; TreeView_DragMove uses it because the tree has
        /// already placed the moved node.
        /// </summary>
        private void RefreshView()
        {
            PrepareBmp();
            this.Invalidate();
            SelectablePanel.RefreshiCalendar();
        }

        protected void DrawBackground()
        {
            // Fills the whole bitmap with the theme's Background render from the TaskList set
            // loaded in PrepareBmp; DrawContent paints over it afterwards.
            GdiUtils gu = new GdiUtils(this.OffBmp);
            Rectangle rect = new Rectangle(0, 0, this.OffBmp.Width, this.OffBmp.Height);

            ThemeRender.GetRender("Background").Render(rect, gu);

            gu.Dispose();
        }

        protected void DrawContent()
        {
            GdiUtils gu = new GdiUtils(this.OffBmp);
            // The pointer is passed in client coordinates so the tree can draw the node under it
            // in its hover state.
            this.treeView.Display(gu, this.PointToClient(Control.MousePosition));
            gu.Dispose();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            this.PrepareBmp();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Stops a pending leave check, so the hover state is not cleared once the pointer is
            // back inside.
            timerMouseLeave.Enabled = false;
            base.OnMouseEnter(e);
            this.treeView.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            timerMouseLeave.Enabled = true;
            base.OnMouseLeave(e);
            // Opening the context menu takes the pointer off the panel, so the tree's hover state
            // is kept while the menu is visible.
            if (this.contextMenuStripC.Visible)
                return;
            this.treeView.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves are ignored while the context menu is shown, so the hovered node does not
            // change underneath it.
            if (this.contextMenuStripC.Visible)
                return;

            this.treeView.MouseMove(e);

            // While dragging within one item height of the bottom edge, each move event scrolls
            // down one item height. Example: Height 300, ItemHeight 25, pointer at Y 280 gives 305
            // > 300, so the offset grows by 25.
            if (this.treeView.IsDragging)
            {
                if (e.Location.Y + this.treeView.ItemHeight > this.Height)
                {
                    // AutoScrollPosition reads back as a negative offset but is set with a
                    // positive one, hence Math.Abs.
                    this.AutoScrollPosition = new Point(0, Math.Abs(this.AutoScrollPosition.Y) + this.treeView.ItemHeight);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.treeView.MouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.treeView.MouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            this.treeView.MouseClick(e);

        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            this.treeView.MouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        private void AddData()
        {
            treeView.Clear();

            if (calendarList == null || calendarList.Count == 0)
                return;
                
            foreach (CalendarInfo info in calendarList)
            {
                if (info.IsActive && info.CalObject != null && info.CalObject.HasiCalObject && info.CalObject.GetTodos().Count > 0)
                {
                    TaskTreeNodeCalendar nodeCal = new TaskTreeNodeCalendar(treeView, info);
                    nodeCal.EnableFocus = false;
                    // Reading the file into a byte array first means the Image does not keep the
                    // skin file open.
                    nodeCal.AddBtnImg = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\add.png")));
                    AddOtherData(info, nodeCal);
                }
            }
        }

        private void AddOtherData(CalendarInfo info, TaskTreeNodeCalendar nodeCal)
        {
            bool enableDrag = true;
            #region --- 添加标识Image ---
            // If the icon is missing or unreadable, the node is left without an image instead of
            // stopping the rebuild.
            try
            {
                nodeCal.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\local.png")));
            }
            catch
            {
            }
            #endregion

            List<CalendarTodo> taskList = new List<CalendarTodo>();
            foreach (Todo t in info.CalObject.GetTodos())
            {
                CalendarTodo todo = new CalendarTodo(info, t);
                taskList.Add(todo);
            }

            // Sorting is on when any of the first three sort levels is not None. A sorted list no
            // longer shows the stored order, so drag-reordering is turned off for these nodes.
            if ((todoSort.SortStyles[0].SotType != SortType.None || todoSort.SortStyles[1].SotType != SortType.None || todoSort.SortStyles[2].SotType != SortType.None))
            {
                todoSort.Sort(taskList);
                enableDrag = false;
            }

            foreach (CalendarTodo todo in taskList)
            {
                if (this.objSetting.ObjTodoTask.ShowTaskDone || todo.ObjTodo.Status != TodoStatus.Completed)
                {
                    TaskTreeNodeTodo todoNode = new TaskTreeNodeTodo(treeView, nodeCal, todo.ObjTodo);
                    todoNode.EnableDrag = enableDrag;
                    todoNode.CanHaveChildren = false;
                }
            }
        }

        private TaskTreeNode SearchParentNode(TaskTreeNode root, string taskId)
        {
            TaskTreeNode result = null;
            if (root.Count == 0)
                return result;
            for (TaskTreeNode node = root[0]; node != null; node = node.NextNode)
            {
                // Nodes without an attachment are not compared, but their children are still
                // searched.
                if (node.Attached != null)
                {
                    Todo todo = (Todo)node.Attached;
                    if ((todo.Properties.ContainsKey("GTASK-TASKID") && todo.Properties["GTASK-TASKID"].Value == taskId)
                        || todo.UID.Value == taskId)
                        return node;
                }
                result = SearchParentNode(node, taskId);
                if (result != null)
                    break;

            }
            return result;
        }

        /// <summary>
        /// Repaint only, used by the tree's redraw and selection callbacks.
        /// </summary>
        private void DisplayUpdate()
        {
            PrepareBmp();
            Invalidate();
        }

        private void TreeView_Click(MouseEventArgs e, TaskTreeNode node)
        {
            // Acts on the node under the pointer rather than on the node passed in, and only when
            // both share the same calendar root.
            TaskTreeNode tempNode = treeView.MouseEnterNode;
            if (tempNode != null && tempNode.Root == node.Root)
            {
                if(tempNode == node.Root)
                {
                    selectedTodo = null;
                    selectedInfo = (CalendarInfo)node.Root.Attached;
                }
                else
                {
                    Todo objTodo = (Todo)tempNode.Attached;
                    CalendarInfo objCalendarInfo = (CalendarInfo)tempNode.Root.Attached;
                    if (objTodo != null && objCalendarInfo != null)
                    {
                        selectedTodo = new CalendarTodo(objCalendarInfo, objTodo);
                    }
                    selectedInfo = objCalendarInfo;
                    if (e.Button == MouseButtons.Right)
                        contextMenuStripC.Show(this.PointToScreen(e.Location));
                }
            }
        }

        private void TreeView_DoubleClick(MouseEventArgs e, TaskTreeNode node)
        {
            // On a root node the as-cast gives null and nothing opens; the data is rebuilt only
            // when the editor returns OK.
            if (e.Button == MouseButtons.Left)
            {
                Todo objTodo = node.Attached as Todo;
                CalendarInfo objCalendarInfo = (CalendarInfo)node.Root.Attached;
                if (objTodo != null && objCalendarInfo != null)
                {
                    FormTodoEdit frmTodo = new FormTodoEdit(new CalendarTodo(objCalendarInfo, objTodo), true);
                    if (frmTodo.ShowDialog() == DialogResult.OK)
                    {
                        this.RefreshData();
                    }
                }
            }
        }

        private void TreeView_DragMove(TaskTreeNode node, TaskTreeNode parent, TaskTreeNode oldParent)
        {
            CalendarInfo calInfo = (CalendarInfo)node.Root.Attached;
            Todo todo = (Todo)node.Attached;
            #region --- 移动TreeView节点的时候，要考虑将它放到root下好呢，还是作为兄弟节点重新安放顺序 ---
            int position = 0, nextPos = 0, currentPos = 0;
            TaskTreeNode prevNode = node.PrevNode;
            TaskTreeNode nextNode = node.NextNode;
            Todo prevTodo = null, nextTodo = null;
            if (prevNode != null)
                prevTodo = (Todo)prevNode.Attached;
            if (nextNode != null)
                nextTodo = (Todo)nextNode.Attached;
            #endregion

            #region --- 如果节点的父节点变了，则修改todo的PARENTID ---
            if (parent != oldParent)
            {
                // When dropped straight under the calendar node, the parent id is set to an empty
                // string rather than removed.
                if (parent == node.Root)
                {
                    if (todo.Properties.ContainsKey("GTASK-PARENTID"))
                        todo.Properties["GTASK-PARENTID"].Value = "";
                    else
                        todo.AddProperty("GTASK-PARENTID", "");
                }
                else
                {
                    #region --- 获取目标Todo的ID ---
                    // The parent's id uses GTASK-TASKID when present and falls back to UID, the
                    // same pair SearchParentNode matches on.
                    Todo tempTodo = (Todo)parent.Attached;
                    string id = "";
                    if (tempTodo.Properties.ContainsKey("GTASK-TASKID"))
                        id = tempTodo.Properties["GTASK-TASKID"].Value;
                    else
                        id = tempTodo.UID.Value;
                    #endregion
                    if (todo.Properties.ContainsKey("GTASK-PARENTID"))
                        todo.Properties["GTASK-PARENTID"].Value = id;
                    else
                        todo.AddProperty("GTASK-PARENTID", id);
                }
            }
            #endregion

            #region --- 判断位置 ---
            if (prevNode == null)
            {
                if (parent == node.Root)
                {
                    position = 0;
                    currentPos = 1;
                    if (calInfo.CalendarType == "Local" && nextTodo != null)
                    {
                        long pos = long.Parse(nextTodo.Properties["GTODO-POSITION"].Value) - 1000;
                        todo.Properties["GTODO-POSITION"].Value = "" + pos;
                    }
                }
                else
                {
                    Todo tempTodo = (Todo)parent.Attached;
                    List<iCalObject> list = calInfo.CalObject.Children;
                    foreach (iCalObject obj in list)
                    {
                        if (obj.Name == "VTODO")
                        {
                            Todo childTodo = (Todo)obj;
                            if (childTodo.UID.Value == tempTodo.UID.Value)
                                nextPos = list.IndexOf(childTodo);
                            if (childTodo.UID.Value == todo.UID.Value)
                                position = list.IndexOf(childTodo);
                        }
                    }
                    if (nextPos < position)
                    {
                        position = nextPos + 1;
                        currentPos = 1;
                    }
                    else
                    {
                        position = nextPos - node.GetNodeCount(true);
                        currentPos = 0;
                    }
                }
            }
            else
            {
                List<iCalObject> list = calInfo.CalObject.Children;
                foreach (iCalObject obj in list)
                {
                    if (obj.Name == "VTODO")
                    {
                        Todo childTodo = (Todo)obj;
                        if (childTodo.UID.Value == prevTodo.UID.Value)
                            nextPos = list.IndexOf(childTodo);
                        if (childTodo.UID.Value == todo.UID.Value)
                            position = list.IndexOf(childTodo);
                    }
                }
                if (nextPos < position)
                {
                    position = nextPos + prevNode.GetNodeCount(true);
                    position = position + 1;
                    currentPos = 1;
                }
                else
                {
                    position = nextPos + prevNode.GetNodeCount(true);
                    currentPos = 0;
                }

                if (calInfo.CalendarType == "Local")
                {
                    long prePos = long.Parse(prevTodo.Properties["GTODO-POSITION"].Value);
                    if (nextTodo == null)
                    {
                        todo.Properties["GTODO-POSITION"].Value = "" + (prePos + 1000);
                    }
                    else
                    {
                        long nextpos = long.Parse(nextTodo.Properties["GTODO-POSITION"].Value);
                        todo.Properties["GTODO-POSITION"].Value = "" + (prePos + nextpos) / 2;
                    }
                }
            }
            #endregion

            #region --- 标识TODO本地修改过，需要上传 ---
            // When present, GTASK-POSITION is bumped by one on each move, so "5" becomes "6".
            if (todo.Properties["GTASK-POSITION"] != null)
            {
                ulong val = ulong.Parse(todo.Properties["GTASK-POSITION"].Value);
                todo.Properties["GTASK-POSITION"].Value = "" + (++val);
            }
            #endregion
            // The tree already shows the new order, so only a repaint follows rather than a full
            // rebuild.
            calInfo.CalObject.SetPosition(todo, position, currentPos);
            RefreshView();
        }

        private void TreeView_CheckBoxEvent(TaskTreeNode node, List<TaskTreeNode> childen)
        {
            #region --- 修改ToDo状态 ---
            CalendarInfo info = (CalendarInfo)node.Root.Attached;
            Todo todo = (Todo)node.Attached;
            if (todo.Status == TodoStatus.Completed)
            {
                todo.Status = TodoStatus.NeedsAction;
                todo.Percent_Complete = 0;
                todo.Completed = null;
            }
            else
            {
                todo.Status = TodoStatus.Completed;
                todo.Percent_Complete = 100;
                if (todo.Completed == null)
                    todo.Completed = new iCalDateTime();

                // The new time follows the existing value's kind, UTC or local.
                if (todo.Completed.IsUniversalTime == true)
                    todo.Completed.Value = DateTime.UtcNow;
                else
                    todo.Completed.Value = DateTime.Now;
            }

            // Last_Modified is stamped on both paths, with the same UTC-or-local rule.
            if (todo.Last_Modified == null)
                todo.Last_Modified = new iCalDateTime();

            if (todo.Last_Modified.IsUniversalTime == true)
                todo.Last_Modified.Value = DateTime.UtcNow;
            else
                todo.Last_Modified.Value = DateTime.Now;

            info.CalObject.SaveTodo(todo, false);
            #endregion

            RefreshData();
        }

        private void TreeView_AddButtonEvent(TaskTreeNode node)
        {
            if (node == node.Root)
            {
                CalendarInfo objCalendarInfo = (CalendarInfo)node.Attached;
                if (objCalendarInfo != null)
                {
                    FormTodoEdit frmTodo = new FormTodoEdit(objCalendarInfo, true, 0);
                    frmTodo.ShowDialog();
                    this.RefreshData();
                }
            }
        }

        private void editToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.selectedTodo != null)
            {
                FormTodoEdit frmTodo = new FormTodoEdit(this.selectedTodo, true);
                if (frmTodo.ShowDialog() == DialogResult.OK)
                {
                    this.RefreshData();
                }
            }
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.selectedTodo != null)
            {
                // Stays true during the modal confirmation so the leave timer does nothing.
                // Afterwards the timer is started again to clear the hover state if the pointer
                // left in the meantime.
                this.isDeleteMenu = true;
                if (MessageBox.Show(Languages.GetResString("CCalendarPromptMsgRemoveTodo"), Languages.GetResString("CCalendarPromptTitleConfirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.selectedTodo.ObjCalendarInfo.CalObject.DeleteTodo(this.selectedTodo.ObjTodo);
                    RefreshData();
                }
                this.isDeleteMenu = false;
                timerMouseLeave.Enabled = true;
            }
        }

        private void sortToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            FormSortTodo form = new FormSortTodo(todoSort);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                this.RefreshData();
            }
        }

        private void timerMouseLeave_Tick(object sender, EventArgs e)
        {
            #region --- 如果鼠标不在此区域，则消除鼠标进入的效果 ---
            Point p = this.PointToClient(Control.MousePosition);
            // The hover state is kept while the context menu or the delete confirmation is open.
            if (this.contextMenuStripC.Visible || isDeleteMenu)
                return;
            // The point is outside the client rectangle; Width and Height themselves already count
            // as outside.
            if (p.X < 0 || p.X >= this.Width || p.Y < 0 || p.Y >= this.Height)
            {
                if (tickCount > 0)
                {
                    tickCount = 0;
                    isMouseIn = false;
                    treeView.OnMouseLeave(e);
                    timerMouseLeave.Stop();
                    timerMouseLeave.Enabled = false;
                }
                else
                    tickCount++;
            }
            #endregion
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the image list, context menu and timer, which were created inside the
            // components container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TodoPanel));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.sortToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerMouseLeave = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStripC.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "checkbox_uncheck.png");
            this.imageList.Images.SetKeyName(1, "checkbox_check.png");
            this.imageList.Images.SetKeyName(2, "local.png");
            this.imageList.Images.SetKeyName(3, "googlecal.png");
            this.imageList.Images.SetKeyName(4, "googletask.png");
            this.imageList.Images.SetKeyName(5, "add2.png");
            // 
            // contextMenuStripC
            // 
            this.contextMenuStripC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.deleteToolStripMenuItem1,
            this.toolStripSeparator1,
            this.sortToolStripMenuItem1});
            this.contextMenuStripC.Name = "contextMenuStripC";
            this.contextMenuStripC.Size = new System.Drawing.Size(114, 82);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(113, 22);
            this.editToolStripMenuItem1.Text = "Edit";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(110, 6);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(113, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(110, 6);
            // 
            // sortToolStripMenuItem1
            // 
            this.sortToolStripMenuItem1.Name = "sortToolStripMenuItem1";
            this.sortToolStripMenuItem1.Size = new System.Drawing.Size(113, 22);
            this.sortToolStripMenuItem1.Text = "Sort...";
            this.sortToolStripMenuItem1.Click += new System.EventHandler(this.sortToolStripMenuItem1_Click);
            // 
            // timerMouseLeave
            // 
            this.timerMouseLeave.Interval = 600;
            this.timerMouseLeave.Tick += new System.EventHandler(this.timerMouseLeave_Tick);
            this.contextMenuStripC.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
