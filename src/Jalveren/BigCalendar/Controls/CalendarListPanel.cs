/*
 * Shows the calendar categories and calendars held by the CalendarManager singleton as a two-level
 * TaskTreeView, painted into an off-screen bitmap. AddData rebuilds the tree nodes from the cached
 * manager's ListCategory. DisplayUpdate then calls PrepareBmp, which sizes the bitmap and scroll
 * area and paints the background and the tree, and then invalidates the control. Mouse input is
 * forwarded to the tree, and the tree reports back through the delegates wired in the constructor.
 * Those handlers change CalendarInfo state (selection, active flag, name, colour), raise the
 * public EventHandler fields and refresh SelectablePanel. Selection lives in three places that the
 * handlers keep in step: the tree's selected node, each CalendarInfo.IsSelected, and the static
 * CalendarManager.SelectedCalendar.
 */
using DDay.iCal;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalveren.BigCalendar.Controls.TaskTree;
using Jalveren.BigCalendar.Core;
using Jalveren.BigCalendar.Forms;

namespace Jalveren.BigCalendar.Controls
{
    public partial class CalendarListPanel : GControl
    {
        /// <summary>
        /// calendar tree
        /// </summary>
        public TaskTreeView treeView = null;
        /// <summary>
        /// calendars changed event
        /// </summary>
        public EventHandler CalendarsChanged = null;
        /// <summary>
        /// selected event
        /// </summary>
        public EventHandler SelectedChanged = null;
        /// <summary>
        /// Raised with null sender and arguments after a calendar's active flag is toggled through
        /// its checkbox, right after CalendarsChanged.
        /// </summary>
        public EventHandler CheckedChanged = null;
        /// <summary>
        /// rename calendar event
        /// </summary>
        public EventHandler RenameCalenar = null;
        /// <summary>
        /// Raised at the end of RefreshData, after the tree has been rebuilt and repainted.
        /// </summary>
        public EventHandler AutoScrollPositionChange = null;

        /// <summary>
        /// The manager the tree is built from and that moves, removals and saves go through. It is
        /// set in the constructor and in ResetObjCalendarList, and stays null in design mode.
        /// </summary>
        private CalendarManager objCalendarList;

        public CalendarListPanel()
        {
            InitializeComponent();

            // In design mode the constructor stops here, so treeView and objCalendarList stay null
            // and nothing is painted.
            if (DesignMode)
                return;

            objCalendarList = CalendarManager.Instance();

            // The tree is given this panel. Both the redraw and the select callbacks map to
            // DisplayUpdate, so any redraw request or selection change rebuilds and repaints the
            // whole bitmap.
            treeView = new TaskTreeView(this);
            treeView.ReDrawEventHandler = new TaskTreeView.ReDrawEvent(DisplayUpdate);
            treeView.ClickEventHandler = new TaskTreeView.ClickEvent(TreeView_Click);
            treeView.DoubleClickEventHandler = new TaskTreeView.DoubleClickEvent(TreeView_DoubleClick);
            treeView.SelectEventHandler = new TaskTreeView.SelectEvent(DisplayUpdate);
            treeView.DragMoveEventHandler = new TaskTreeView.DragMoveEvent(TreeView_DragMove);
            treeView.CheckBoxEventHandler = new TaskTreeView.CheckBoxEvent(TreeView_CheckBoxEvent);
            treeView.AddButtonEventHandler = new TaskTreeView.AddButtonEvent(TreeView_ButtonEvent);
            treeView.MouseEnterEventHandler = new TaskTreeView.MouseEnterEvent(TreeView_MouseEnter);

            // Replaces the designer's fixed English menu texts with localized resource strings.
            addToolStripMenuItem.Text = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarListAddMenuItem");
            calendarToolStripMenuItem.Text = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarListCalendarMenuItem");
            removeToolStripMenuItem.Text = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarListRemoveMenuItem");
            propertyToolStripMenuItem.Text = DesktopiCalendar.Kernel.Languages.GetResString("CCalendarCalendarListPropertyMenuItem");

            // AddData has to run before PrepareBmp, because PrepareBmp sizes the bitmap from the
            // tree's content bounds.
            AddData();
            PrepareBmp();
        }

        /// <summary>
        /// Throws away every node and rebuilds them from the manager, so node objects held
        /// elsewhere go stale. It then repaints and notifies scroll listeners. Callers use this
        /// after any change to the manager's contents.
        /// </summary>
        public void RefreshData()
        {
            AddData();
            DisplayUpdate();
            if (AutoScrollPositionChange != null)
                AutoScrollPositionChange(this, new EventArgs());
        }

        /// <summary>
        /// Reads CalendarManager.Instance() into the cached field again and rebuilds, so the tree
        /// follows whatever instance that call now returns.
        /// </summary>
        public void ResetObjCalendarList()
        {
            objCalendarList = CalendarManager.Instance();
            this.RefreshData();
        }

        /// <summary>
        /// Walks every child of every root node and compares the calendar's "WISGUID" property
        /// value with each child's CalendarID. AttachPropertiestoCalendar is called on each visited
        /// child before the comparison. The first match that is not already selected becomes the
        /// only selected calendar, and the method returns. If the match is already selected, or
        /// nothing matches, no state changes and no event fires.
        /// </summary>
        public void SelectCalendar(iCalendar calendar)
        {
            for (int i = 0; i < treeView.Count; i++)
            {
                TaskTreeNode rootnode = treeView[i];
                for (int k = 0; k < rootnode.Count; k++)
                {
                    TaskTreeNode childnode = rootnode[k];
                    CalendarInfo childinfo = (CalendarInfo)childnode.Attached;
                    childinfo.CalObject.AttachPropertiestoCalendar();
                    if (calendar.Properties["WISGUID"].Value == childinfo.CalendarID)
                    {
                        if (childnode != treeView.SelectedNode)
                        {
                            // Clears IsSelected on every calendar first, so only the newly
                            // selected one ends up flagged.
                            CleanSelectedStatus();
                            treeView.SetSelectedNode(childnode);
                            childinfo.IsSelected = true;
                            CalendarManager.SelectedCalendar = childinfo;
                            if (SelectedChanged != null)
                                SelectedChanged(null, null);
                            DisplayUpdate();
                            return;
                        }
                    }
                }
            }
        }


        #region override

        /// <summary>
        /// Positions the tree at y=5 and makes it the panel width minus the scrollbar width. The
        /// bitmap height is the larger of the panel height and the content height plus 5. For
        /// example, a 200x300 panel with a 17-pixel scrollbar and content 400 high gives a 183x405
        /// bitmap. Setting AutoScrollMinSize to that size makes the panel scroll.
        /// </summary>
        public override void PrepareBmp()
        {
            ThemeRender.LoadRenderList("CalendarList");

            Rectangle rt = new Rectangle(0, 0, this.Width, this.Height);
            treeView.Location = new Point(0, 5);
            treeView.Width = this.Width - SystemInformation.VerticalScrollBarWidth;
            treeView.AdjustHeight();

            if (rt.Height < treeView.ContentBounds.Height + 5)
                rt.Height = treeView.ContentBounds.Height + 5;


           rt.Width = rt.Width - SystemInformation.VerticalScrollBarWidth;
            // When the panel is no wider than a scrollbar, the method stops before touching the
            // scroll size or the bitmap, so nothing is redrawn.
            if (rt.Width < 1) return;
            this.AutoScrollMinSize = rt.Size;

            // The bitmap is reallocated only when its size changes, and the old one is disposed
            // first.
            if ((OffBmp.Width != rt.Width) || (OffBmp.Height != rt.Height))
            {
                OffBmp.Dispose();
                OffBmp = new Bitmap(rt.Width, rt.Height);
            }

            DrawBackground();
            DrawContent();
            this.PerformLayout();
        }

        /// <summary>
        /// rename the selected calendar
        /// </summary>
        /// <param name="name"></param>
        public void RenameCalendar(String name)
        {
            // Acts only when a calendar node is selected; a selected category is ignored. After
            // the rename, the tree is rebuilt, listeners and SelectablePanel are refreshed, and
            // the manager is saved.
            if (treeView.SelectedNode != null && treeView.SelectedNode.Type == TaskTreeNode.NodeType.NodeCalendar)
            {
                CalendarInfo childinfo = (CalendarInfo)treeView.SelectedNode.Attached;
                childinfo.Name = name;

                this.RefreshData();
                if (CalendarsChanged != null)
                {
                    CalendarsChanged(null, null);
                }
                SelectablePanel.RefreshiCalendar();
                CalendarManager.Instance().SaveToFile();
            }
        }

        /// <summary>
        /// Fills the whole bitmap with the "Background" renderer from the "CalendarList" render
        /// list that PrepareBmp loads.
        /// </summary>
        protected void DrawBackground()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);

            Rectangle rt = new Rectangle(0, 0, OffBmp.Width, OffBmp.Height);

            BaseElementRender render = ThemeRender.GetRender("Background");
            render.Render(rt, gdi);

            gdi.Dispose();
        }

        /// <summary>
        /// Draws the tree over the background. The current mouse position, in client coordinates,
        /// is passed so the tree can draw hover state.
        /// </summary>
        protected void DrawContent()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            treeView.Display(gdi, this.PointToClient(MousePosition));
            gdi.Dispose();
        }

        /// <summary>
        /// Any resize rebuilds the bitmap and the scroll size through PrepareBmp.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            DisplayUpdate();
        }

        /// <summary>
        /// The mouse overrides call the base handler first and then hand the event to the tree,
        /// which does the hit-testing and raises the callbacks.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            treeView.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            treeView.OnMouseLeave(e);
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            treeView.MouseMove(e);
            // While dragging, a pointer within one item height of the bottom edge scrolls down by
            // one item. AutoScrollPosition reads back negative, hence Math.Abs. For example, with
            // ItemHeight 20 and a current Y of -40, the position is set to 60. Only downward
            // auto-scroll exists.
            if (treeView.IsDragging)
            {
                if ((e.Location.Y + treeView.ItemHeight) > this.Height)
                {
                    Point p = new Point(0, Math.Abs(this.AutoScrollPosition.Y) + treeView.ItemHeight);
                    this.AutoScrollPosition = p;
                }
                
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            treeView.MouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            treeView.MouseUp(e);
        }

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);
            treeView.MouseClick(e);
        }

        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            treeView.MouseDoubleClick(e);
        }

        /// <summary>
        /// Only the base handler runs, so wheel scrolling is the panel's own autoscroll and the
        /// tree is not told.
        /// </summary>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        #endregion

        #region private

        /// <summary>
        /// Clears the tree first, so repeated calls never duplicate nodes. With no manager or no
        /// categories, the tree is left empty. Each category becomes a NodeCategory node with no
        /// parent, and each of its CalendarInfo items becomes a TaskTreeNodeCalendar created with
        /// that category node as its parent.
        /// </summary>
        private void AddData()
        {
            treeView.Clear();

            if (objCalendarList == null || objCalendarList.ListCategory == null || objCalendarList.ListCategory.Count == 0)
                return;

            foreach (CalendarCategory objCategory in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                TaskTreeNode categoryNode = new TaskTreeNode(treeView, null, TaskTreeNode.NodeType.NodeCategory);
                categoryNode.Attached = objCategory;
                categoryNode.Text = objCategory.Name;
                foreach (CalendarInfo objInfo in objCategory.ListItem)
                {
                    TaskTreeNodeCalendar childnode = new TaskTreeNodeCalendar(treeView, categoryNode, objInfo);

                    // Skin images are optional and are loaded only when the file exists. Reading
                    // the bytes into a MemoryStream keeps the Image from holding the file open.
                    // Each calendar node gets its own copy, and the hover and pressed images come
                    // from the same file.
                    if (File.Exists(Setting.Instance().AppSkinRootPath + "\\dropdown.png"))
                    {
                        childnode.BtnImgNormal = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\dropdown.png")));
                    }
                    if (File.Exists(Setting.Instance().AppSkinRootPath + "\\dropdownH.png"))
                    {
                        childnode.BtnImgOver = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\dropdownH.png")));
                        childnode.BtmImgDown = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\dropdownH.png")));
                    }

                    if (File.Exists(Setting.Instance().AppSkinRootPath + "\\excalmatory.png"))
                    {
                        childnode.ImgPrompt = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + "\\excalmatory.png")));
                    }

                    // Calendar nodes can be checked, dragged and selected, but cannot hold
                    // children. Their selected look is restored from the stored IsSelected flag.
                    childnode.EnableCheckBox = true;
                    childnode.EnableDrag = true;
                    childnode.EnableSelect = true;
                    childnode.IsSelected = objInfo.IsSelected;
                    childnode.CanHaveChildren = false;
                }
            }
        }

        private void DisplayUpdate()
        {
            PrepareBmp();
            this.Invalidate();

        }

        /// <summary>
        /// Works on the tree's SelectedNode rather than the node argument. A calendar node becomes
        /// CalendarManager.SelectedCalendar, while a category node clears it. SelectedChanged fires
        /// in either case. A right click also opens the context menu at the click point. Nothing
        /// happens when no node is selected.
        /// </summary>
        private void TreeView_Click(MouseEventArgs e, TaskTreeNode node)
        {
            TaskTreeNode selectedNode = treeView.SelectedNode;

            if (selectedNode != null)
            {
                CleanSelectedStatus();

                if (selectedNode.Type == TaskTreeNode.NodeType.NodeCalendar)
                {
                    CalendarInfo selectedInfo = (CalendarInfo)selectedNode.Attached;
                    selectedInfo.IsSelected = true;
                    CalendarManager.SelectedCalendar = selectedInfo;
                }
                else
                {
                    CalendarManager.SelectedCalendar = null;
                }

                if (SelectedChanged != null)
                {
                    SelectedChanged(null, null);
                }

                if (e.Button == MouseButtons.Right)
                {
                    contextMenuStrip1.Show(this.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// The left-button branch is empty, so a double click has no effect here.
        /// </summary>
        private void TreeView_DoubleClick(MouseEventArgs e, TaskTreeNode node)
        {
            if (e.Button == MouseButtons.Left)
            {

            }
        }

        /// <summary>
        /// Moves the dragged calendar into the category of its new parent, at the index the node
        /// now has there, and saves at once. The casts assume the node holds a CalendarInfo and the
        /// parent a CalendarCategory.
        /// </summary>
        private void TreeView_DragMove(TaskTreeNode node, TaskTreeNode parent, TaskTreeNode oldParent)
        {
            CalendarInfo info = (CalendarInfo)node.Attached;
            CalendarCategory category = (CalendarCategory)parent.Attached;
            objCalendarList.MoveCalendarTo(info, category, parent.IndexOf(node));
            objCalendarList.SaveToFile();
        }

        private void TreeView_CheckBoxEvent(TaskTreeNode node, List<TaskTreeNode> childen)
        {

            // Only calendar nodes react. A calendar with no loaded iCal object shows a warning and
            // keeps its active flag. Otherwise the flag flips, the panel repaints,
            // CalendarsChanged and then CheckedChanged fire, and SelectablePanel refreshes. No
            // save happens here.
            if (node.Type == TaskTreeNode.NodeType.NodeCalendar)
            {
                CalendarInfo info = (CalendarInfo)node.Attached;
                if (info != null)
                {
                    if (!info.CalObject.HasiCalObject)
                    {
                        MessageBox.Show("Open this calendar failed. Please try to remove it from the calendar list and add it again.", Languages.FmtResString("StringWarning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    info.IsActive = !info.IsActive;
                    DisplayUpdate();

                    if (CalendarsChanged != null)
                    {
                        CalendarsChanged(null, null);
                    }
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(null, null);
                    }
                    //checkbox check change to refresh
                    SelectablePanel.RefreshiCalendar();
                }
            }
        }

        private void TreeView_ButtonEvent(TaskTreeNode node)
        {
            if (node.Type == TaskTreeNode.NodeType.NodeCalendar)
            {
                CalendarInfo info = (CalendarInfo)node.Attached;
                if (info != null)
                {
                    // Opens the context menu centred under the node's button. For example, a 16x16
                    // button at (150,10) in node coordinates, once converted to panel coordinates,
                    // is offset by (8,16) before being turned into a screen point.
                    TaskTreeNodeCalendar rnode = (TaskTreeNodeCalendar)node;
                    Rectangle r = rnode.BtnRect;

                    Point p = treeView.NodeToPanelPoint(r.Location);
                    p.Offset(r.Width / 2, r.Height);

                    contextMenuStrip1.Show(this.PointToScreen(p));
                }
            }
        }

        private void TreeView_MouseEnter(MouseEventArgs e, TaskTreeNode node)
        {
            // Old tooltips are removed first. Category nodes give null from the CalendarInfo cast,
            // so SetTooltip returns and they get no tooltip.
            toolTip.RemoveAll();
            if (node != null)
            {
                CalendarInfo info = node.Attached as CalendarInfo;
                this.SetTooltip(info);
            }
        }


        /// <summary>
        /// Walks every category's items and clears IsSelected, so the caller can then flag exactly
        /// one calendar.
        /// </summary>
        private void CleanSelectedStatus()
        {
            foreach (CalendarCategory category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo info in category.ListItem)
                {
                    info.IsSelected = false;
                }
            }
        }

        private void calendarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs only when some node is selected. The dialog is kept in a static field. On OK, a
            // Collection with a fresh GUID as ID and the chosen name and colour is handed to
            // CreateNewCalendar, and the tree is rebuilt. The form is disposed whatever the
            // result.
            TaskTreeNode objSelectedItem = treeView.SelectedNode;
            if (objSelectedItem != null)
            {
                CalendarManager objManager = CalendarManager.Instance();

                FormAddCalendar.staticForm = new FormAddCalendar();
                FormAddCalendar.staticForm.ShowDialog();

                if (FormAddCalendar.staticForm.DialogResult == DialogResult.OK)
                {
                    Collection c = new Collection();
                    c.ID = System.Guid.NewGuid().ToString();
                    c.Name = FormAddCalendar.staticForm.CalendarName;
                    c.Color = FormAddCalendar.staticForm.CColor;
                    objManager.CreateNewCalendar(c);
                    RefreshData();
                }
                FormAddCalendar.staticForm.Dispose();
            }
        }

        private void categoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On OK, adds a category with the entered name to the end of the list, when the list
            // exists, then rebuilds the tree and saves.
            CategoryForm frmName = new CategoryForm();
            frmName.ShowDialog();

            if (frmName.result == DialogResult.OK)
            {
                CalendarCategory objNewCategory = new CalendarCategory();
                objNewCategory.Name = frmName.CategoryName;

                objCalendarList.ListCategory?.Add(objNewCategory);
                RefreshData();
                objCalendarList.SaveToFile();
            }
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The node type chooses what is removed: a category node removes the whole category,
            // any other node removes its calendar. Both paths ask a localized Yes/No question
            // naming the node. After a Yes, they rebuild, notify listeners, clear
            // CalendarManager.SelectedCalendar, save and refresh SelectablePanel.
            TaskTreeNode selectedCalendarList = treeView.SelectedNode;

            if (selectedCalendarList != null)
            {
                if (selectedCalendarList.Type == TaskTreeNode.NodeType.NodeCategory)
                {
                    if (MessageBox.Show(Languages.FmtResString("CCalendarPromptMsgRemveCategory", selectedCalendarList.Text), Languages.GetResString("CCalendarPromptTitleRemveCategory"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        objCalendarList.RemoveCategory((CalendarCategory)selectedCalendarList.Attached);
                        RefreshData();
                        if (CalendarsChanged != null)
                        {
                            CalendarsChanged(null, null);
                        }
                        CalendarManager.SelectedCalendar = null;
                        objCalendarList.SaveToFile();
                        SelectablePanel.RefreshiCalendar();
                    }
                }
                else
                {
                    if (MessageBox.Show(Languages.FmtResString("CCalendarPromptMsgRemveCalendar", selectedCalendarList.Text), Languages.GetResString("CCalendarPromptTitleRemveCalendar"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        objCalendarList.RemoveCalendarInfo((CalendarInfo)selectedCalendarList.Attached, true);
                        RefreshData();
                        if (CalendarsChanged != null)
                        {
                            CalendarsChanged(null, null);
                        }
                        CalendarManager.SelectedCalendar = null;
                        objCalendarList.SaveToFile();
                        SelectablePanel.RefreshiCalendar();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the menu click, with the menu item as sender, to whoever handles RenameCalenar.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RenameCalenar != null)
                RenameCalenar(sender, e);
        }

        private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Preset entries for the dialog's custom colour slots.
            int[] intCustomColors = { 0xFF5757, 0x33CCFF, 0x9ABC57, 0x9ABC57, 0x9A79BC, 0xFFCC00, 0x999999, 0xFF6600, 0xCC3399 };

            TaskTreeNode selectedCalendarList = treeView.SelectedNode;

            // Only a selected calendar node opens the dialog. The dialog starts on the calendar's
            // current colour with the custom colour area expanded. On OK, the colour is written
            // through CalObject, then the tree is rebuilt, listeners are notified, the manager is
            // saved and SelectablePanel refreshes. Cancel changes nothing.
            if (selectedCalendarList != null && selectedCalendarList.Type == TaskTreeNode.NodeType.NodeCalendar)
            {
                CalendarInfo info = (CalendarInfo)selectedCalendarList.Attached;

                ColorDialog objColorDialog = new ColorDialog();
                objColorDialog.CustomColors = intCustomColors;
                objColorDialog.Color = info.Color;
                objColorDialog.FullOpen = true;
                if (objColorDialog.ShowDialog() == DialogResult.OK)
                {
                    info.CalObject.SetColorProperty(objColorDialog.Color);
                    RefreshData();
                    if (CalendarsChanged != null)
                    {
                        CalendarsChanged(null, null);
                    }
                    objCalendarList.SaveToFile();
                    SelectablePanel.RefreshiCalendar();
                }
            }
        }

        
        /// <summary>
        /// Sets one tooltip on the whole panel rather than on a node, showing the category name
        /// with trailing newlines trimmed and a 1500 ms automatic delay.
        /// </summary>
        private void SetTooltip(CalendarCategory category)
        {
            if (category == null)
                return;

            String tipStr = category.Name;
            if (tipStr != null)
            {
                toolTip.AutomaticDelay = 1500;
                toolTip.SetToolTip(this, tipStr.TrimEnd('\n'));
            }
        }

        /// <summary>
        /// A calendar whose iCal object is missing or not loaded shows the open-failure message
        /// instead of its name.
        /// </summary>
        private void SetTooltip(CalendarInfo info)
        {
            if (info == null)
                return;
            string tipStr = info.Name;
            if (info.CalObject == null || !info.CalObject.HasiCalObject)
                tipStr = "Open this calendar failed. Please try to remove it from the calendar list and add it again.";
            if (tipStr != null)
            {
                toolTip.AutomaticDelay = 1500;
                toolTip.SetToolTip(this, tipStr.TrimEnd('\n'));
            }
        }
        #endregion
    }
}
