/*
 * Shows calendar categories as root nodes of a tree, with each category's calendars as child
 * nodes, all read from the shared CalendarManager instance. ShowCalendarConfig clears the tree and
 * rebuilds it, and it makes a tinted icon for each calendar as it goes. Renaming, removing,
 * recoloring, toggling and drag-moving a node change the manager's objects, usually save them with
 * SaveToFile, rebuild the tree, and raise the public handler fields. A node's Tag holds a
 * CalendarCategory at level 0 and a CalendarInfo at level 1, and the handlers cast the Tag
 * according to the node's Level. The parameterless constructor leaves objCalendarList null, so the
 * tree stays empty until ResetObjCalendarList assigns it and ShowConfig runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Core;
using Jalveren.BigCalendar.Forms;
using DDay.iCal;
using System.Diagnostics;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Properties;



namespace Jalveren.BigCalendar.Controls
{
    public partial class CalendarListView : UserControl
    {
        /// <summary>
        /// Raised with null sender and null args after the set of calendars, their active state or
        /// their colors change.
        /// </summary>
        public EventHandler CalendarsChanged;
        /// <summary>
        /// Raised with the selected TreeNode as the sender. That node may be null when the
        /// SelectedNodeItem setter is given null.
        /// </summary>
        public EventHandler SelectedChanged;
        /// <summary>
        /// Invoked only in printer mode, when a calendar's active icon is toggled.
        /// </summary>
        public EventHandler CheckedChanged;
        /// <summary>
        /// Invoked only in agenda mode, after a rename, remove, toggle, only-show, show-all or
        /// Delete key.
        /// </summary>
        public EventHandler AgendaCheckedChanged;
        /// <summary>
        /// Holds CalendarManager.Instance(). It stays null when the parameterless constructor is
        /// used, and ShowCalendarConfig then returns early.
        /// </summary>
        CalendarManager objCalendarList;
        /// <summary>
        /// Setting this selects the node in the tree, which also raises AfterSelect. It then syncs
        /// the static CalendarManager.SelectedCalendar: the node's CalendarInfo at level 1, or null
        /// at level 0. A null value leaves SelectedCalendar as it was, but SelectedChanged is still
        /// raised.
        /// </summary>
        public TreeNode SelectedNodeItem
        {
            get
            {
                return tvCalendarList.SelectedNode;
            }
            set
            {
                tvCalendarList.SelectedNode = value;
                if (value != null)
                {
                    if (tvCalendarList.SelectedNode.Level == 1)
                    {
                        CalendarManager.SelectedCalendar = (CalendarInfo)tvCalendarList.SelectedNode.Tag;
                    }
                    else
                    {
                        CalendarManager.SelectedCalendar = null;
                    }
                }
                if (SelectedChanged != null)
                {
                    SelectedChanged(tvCalendarList.SelectedNode, null);
                }
            }
        }
        /// <summary>
        /// Holds the text of the root node above the current selection. AfterSelect updates it.
        /// </summary>
        public string SelectedCategory = "Default";
        bool isPrinter = false;
        bool isAgenda = false;
        public CalendarListView()
        {
            InitializeComponent();
        }

        public bool IsFocused
        {
            get
            {
                return tvCalendarList.Focused;
            }
        }

        /// <summary>
        /// Printer mode turns off drag, the context menu, label editing and the header panel.
        /// </summary>
        public CalendarListView(bool isPrinterCurrent)
        {
            isPrinter = isPrinterCurrent;
            InitializeComponent();
            if (isPrinter)
            {
                this.tvCalendarList.AllowDrop = false;
                tvCalendarList.ContextMenuStrip = null;
                // A height of 0 hides the header, together with its title label and add button.
                this.panel1.Height = 0;
                tvCalendarList.LabelEdit = false;
            }
            else
            {
                this.tvCalendarList.AllowDrop = true;
                this.tvCalendarList.ContextMenuStrip = contextMenuStrip1;
                this.panel1.Height = 20;
            }
            objCalendarList = CalendarManager.Instance();

            // Builds the tree right away, because objCalendarList was assigned on the line before.
            ShowCalendarConfig();
        }

        public void IsAgendaView(bool isInAgenda)
        {
            isAgenda = isInAgenda;
        }

        public string Title
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }
        /// <summary>
        /// The tree is rebuilt from scratch, so node objects held from before a call are no longer
        /// in the tree afterwards. The calendar icons are added to imageList1 again on every
        /// rebuild.
        /// </summary>
        void ShowCalendarConfig()
        {
            tvCalendarList.Nodes.Clear();
            if (objCalendarList == null)
                return;
            Stopwatch stopwatch = new Stopwatch();

            stopwatch.Start();
            // A null category list is treated as empty, which leaves the tree with no nodes.
            foreach (CalendarCategory category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                TreeNode node = tvCalendarList.Nodes.Add(category.Name);
                node.Tag = category;
                AddCalendar(category, node);

                // The stopwatch is never reset, so each figure printed is the total time since the
                // rebuild started.
                System.Diagnostics.Debug.Print("add calendar used {0} ms", stopwatch.ElapsedMilliseconds);
            }
            // Runs after every root node exists, because it sets the icon of each node already in
            // the tree.
            PrepareCategoryIcon();
            System.Diagnostics.Debug.Print("PrepareCategoryIcon used {0} ms", stopwatch.ElapsedMilliseconds);
        }



        /// <summary>
        /// Only reassigns the manager. The tree is not redrawn until ShowConfig or another rebuild
        /// runs.
        /// </summary>
        public void ResetObjCalendarList()
        {
            objCalendarList = CalendarManager.Instance();
        }

        /// <summary>
        /// Clears IsSelected on every calendar first. It then selects the first calendar whose
        /// CalendarID equals the calendar's "WISGUID" property value, compared with ==, and stops
        /// at that first match.
        /// </summary>
        public void SelectCalendar(iCalendar calendar)
        {
            bool found = false;
            CleanSelectedStatus();
            foreach (TreeNode node in tvCalendarList.Nodes)
            {
                foreach (TreeNode node2 in node.Nodes)
                {
                    CalendarInfo calInfo = (CalendarInfo)node2.Tag;
                    // Called on every calendar visited, up to and including the match, before the
                    // comparison.
                    calInfo.CalObject.AttachPropertiestoCalendar();
                    if (calendar.Properties["WISGUID"].Value == calInfo.CalendarID)
                    {
                        this.SelectedNodeItem = node2;
                        calInfo.IsSelected = true;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Rebuilds the tree and then tells listeners that the calendars changed.
        /// </summary>
        public void ShowConfig()
        {
            ShowCalendarConfig();
            if (CalendarsChanged != null)
            {
                CalendarsChanged(null, null);
            }
        }

        /// <summary>
        /// Each calendar uses one 16x16 bitmap. The color-tinted ball is drawn and added under the
        /// calendar's name, then the dark check mark is drawn onto the same bitmap and added under
        /// name + "_checked". Active calendars show the name key and inactive ones show the
        /// "_checked" key.
        /// </summary>
        private void AddCalendar(CalendarCategory category, TreeNode parent)
        {
            foreach (CalendarInfo calInfo in category.ListItem)
            {
                TreeNode node = parent.Nodes.Add(calInfo.Name);
                node.Tag = calInfo;
                Bitmap bm = new Bitmap(16, 16);
                GdiUtils g = new GdiUtils(bm);
                g.ColorImg(calInfo.Color, Resources.ball, 0, 0);
                imageList1.Images.Add(calInfo.Name, bm);
                g.ColorImg(Color.FromArgb(50, 50, 50), Resources._checked, 0, 0);
                node.ImageKey = calInfo.IsActive ? calInfo.Name : calInfo.Name + "_checked";
                imageList1.Images.Add(calInfo.Name + "_checked", bm);
                node.SelectedImageIndex = -1;
                g.Dispose();
                // Only runs inside the loop, so a category with no calendars is left collapsed.
                node.Parent.ExpandAll();
                // Restores the selection that was remembered through IsSelected before a rebuild.
                // It sets the tree's SelectedNode directly, so CalendarManager.SelectedCalendar is
                // not changed here.
                if (calInfo.IsSelected)
                {
                    this.tvCalendarList.SelectedNode = node;
                    if (SelectedChanged != null)
                    {
                        SelectedChanged(tvCalendarList.SelectedNode, null);
                    }
                }

            }
        }

        /// <summary>
        /// e.Label is null when the edit ends without a new text, and nothing is saved then.
        /// </summary>
        private void tvCalendarList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {

                if (e.Node.Level == 0)
                {
                    // The new name is assigned before IsCategoryNameExist runs, because the check
                    // takes the category object. On a duplicate, the old name is put back and the
                    // edit is cancelled.
                    CalendarCategory category = (CalendarCategory)e.Node.Tag;
                    string old = category.Name;
                    category.Name = e.Label;
                    if (this.objCalendarList.IsCategoryNameExist(category))
                    {
                        MessageBox.Show("Category name must be unique.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        category.Name = old;
                        e.CancelEdit = true;
                        return;
                    }
                    CalendarCategory cc = (CalendarCategory)e.Node.Tag;
                    cc.Name = e.Label;
                }
                else
                {
                    // Calendar names are changed without any uniqueness check.
                    CalendarInfo ci = (CalendarInfo)e.Node.Tag;
                    ci.Name = e.Label;
                }
                objCalendarList.SaveToFile();

                if (isAgenda)
                    this.AgendaCheckedChanged(sender, e);
            }
        }
        private void tvCalendarList_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {

        }

        /// <summary>
        /// Fills the row in DodgerBlue when the node is selected and draws a triangle for the
        /// expanded or collapsed state. It then draws the name offset by 3,3 from the node's
        /// bounds, with the width grown by 100.
        /// </summary>
        private void DrawCategory(Graphics g, Category c, DrawTreeNodeEventArgs e)
        {
            if (c == null)
                return;
            GdiUtils gu = new GdiUtils(g);
            gu.SetFont("Microsoft YaHei", 9F, FontStyle.Regular);
            StringFormat sf = new StringFormat();

            Font font = new Font("Microsoft YaHei", 9F, FontStyle.Regular);
            if (e.Node.IsSelected)
            {
                gu.FillRect(e.Bounds, Color.DodgerBlue);
            }

            Rectangle rc = e.Node.Bounds;
            Rectangle rc2 = e.Bounds;

            if (e.Node.IsExpanded)
            {
                gu.DrawTriangle(rc2, true, e.Node.IsSelected);
            }
            else
            {
                gu.DrawTriangle(rc2, false, e.Node.IsSelected);
            }

            rc.Width += 100;
            rc.Offset(3, 3);
            g.DrawString(c.Name, font, new SolidBrush(Color.Black), rc.X, rc.Y, sf);
            gu.Dispose();
        }

        /// <summary>
        /// Builds two triangle bitmaps, keyed "*expand" and "*collapse", and gives every root node
        /// the "*expand" key. That includes empty categories that AddCalendar did not expand.
        /// </summary>
        private void PrepareCategoryIcon()
        {
            Bitmap bmpExpand = new Bitmap(16, 16);
            GdiUtils g = new GdiUtils(bmpExpand);
            g.DrawTriangle(new Rectangle(1, 1, 16, 16), true, false);
            imageList1.Images.Add("*expand", bmpExpand);

            Bitmap bm = new Bitmap(16, 16);
            GdiUtils g2 = new GdiUtils(bm);
            g2.DrawTriangle(new Rectangle(1, 1, 16, 16), false, false);
            imageList1.Images.Add("*collapse", bm);

            foreach (TreeNode node in tvCalendarList.Nodes)
            {
                if (node.Level == 0)
                {
                    node.ImageKey = "*expand";
                }
            }
            g.Dispose();
            g2.Dispose();
        }

        /// <summary>
        /// Called after each expand and collapse, so the root node's icon follows its state.
        /// </summary>
        private void SwitchIcon(TreeNode node)
        {
            if (node == null)
                return;
            if (node.IsExpanded)
            {
                node.ImageKey = "*expand";
            }
            else
            {
                node.ImageKey = "*collapse";
            }
        }

        /// <summary>
        /// The clicked node is selected first for every mouse button, so the context menu acts on
        /// the clicked node. A right click stops there.
        /// </summary>
        private void tvCalendarList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            this.SelectedNodeItem = e.Node;
            if (e.Button == MouseButtons.Right)
                return;
            if (node.Level == 0)
            {
                // The toggle hit box is 10x10 pixels, 20 pixels to the left of the text and 5
                // down. For Bounds X=40 and Y=50, clicks at x 20-29 and y 51-60 (rectangle origin
                // 20,55... see below) expand or collapse the node.
                Rectangle rc = new Rectangle(e.Node.Bounds.X - 20, e.Node.Bounds.Y + 5, 10, 10);
                if (rc.Contains(e.Location))
                    if (node.IsExpanded)
                    {
                        e.Node.Collapse();
                    }
                    else
                    {
                        e.Node.Expand();
                    }
            }

            if (node.Level == 1)
            {
                // This is the 16-pixel strip just left of the text, where the icon sits. For
                // Bounds.X=40, x 24-39 counts, and a click there flips IsActive and swaps the icon
                // key.
                Rectangle rc = node.Bounds;
                rc.Offset(-16, 1);
                rc.Width = 16;
                if (rc.Contains(e.Location))
                {
                    CalendarInfo calInfo = (CalendarInfo)node.Tag;
                    calInfo.IsActive = !calInfo.IsActive;
                    if (calInfo.IsActive)
                    {
                        node.ImageKey = calInfo.Name;
                    }
                    else
                    {
                        node.ImageKey = calInfo.Name + "_checked";
                    }

                    if (CalendarsChanged != null)
                    {
                        CalendarsChanged(null, null);
                    }

                    // Printer mode takes precedence, so an agenda listener is not called when the
                    // control is also in printer mode.
                    if (isPrinter)
                    {
                        this.CheckedChanged(sender, e);
                    }
                    else if (isAgenda)
                    {
                        this.AgendaCheckedChanged(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, this returns every calendar with IsActive set, in category order. It
        /// does not return the selected node.
        /// </summary>
        public List<CalendarInfo> GetSelectedCalendar()
        {
            List<CalendarInfo> list = new List<CalendarInfo>();
            foreach (CalendarCategory category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo info in category.ListItem)
                {
                    if (info.IsActive)
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        private void tvCalendarList_AfterExpand(object sender, TreeViewEventArgs e)
        {
            SwitchIcon(e.Node);
        }

        private void tvCalendarList_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            SwitchIcon(e.Node);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Removes a category when a root node is selected, or a calendar otherwise, after a Yes/No
        /// prompt. AgendaCheckedChanged is raised even when the user answers No.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedNodeItem == null)
                return;
            if (SelectedNodeItem.Level == 0)
            {
                if (MessageBox.Show("Would you like to remove the category: \"" + SelectedNodeItem.Text + "\"?",
                    "Remove category", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.objCalendarList.RemoveCategory((CalendarCategory)SelectedNodeItem.Tag);
                    ShowConfig();
                    // Cleared after ShowConfig because the removed calendar may have been the
                    // selected one.
                    CalendarManager.SelectedCalendar = null;
                    this.objCalendarList.SaveToFile();
                }
            }
            else
            {
                if (MessageBox.Show("Would you like to remove the calendar: \"" + SelectedNodeItem.Text + "\"?",
                    "Remove calendar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.objCalendarList.RemoveCalendarInfo((CalendarInfo)SelectedNodeItem.Tag, true);
                    ShowConfig();
                    CalendarManager.SelectedCalendar = null;
                    this.objCalendarList.SaveToFile();
                }
            }

            if (isAgenda) this.AgendaCheckedChanged(sender, e);
        }

        /// <summary>
        /// Needs a calendar node. It activates only the calendar with the same CalendarID and
        /// deactivates every other one. The result is not written with SaveToFile here.
        /// </summary>
        private void onlyShowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedNodeItem == null || SelectedNodeItem.Level < 1)
            {
                return;
            }
            CalendarInfo cal = (CalendarInfo)SelectedNodeItem.Tag;
            foreach (CalendarCategory category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo entry in category.ListItem)
                {
                    if (cal.CalendarID == entry.CalendarID)
                    {
                        entry.IsActive = true;
                    }
                    else
                    {
                        entry.IsActive = false;
                    }
                }
            }
            ShowCalendarConfig();
            if (CalendarsChanged != null)
            {
                CalendarsChanged(null, null);
            }
            if (isAgenda) this.AgendaCheckedChanged(sender, e);
        }

        /// <summary>
        /// Activates every calendar. Like only-show, it rebuilds the tree without calling
        /// SaveToFile.
        /// </summary>
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (CalendarCategory category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo entry in category.ListItem)
                {
                    entry.IsActive = true;
                }
            }
            ShowCalendarConfig();
            if (CalendarsChanged != null)
            {
                CalendarsChanged(null, null);
            }
            if (isAgenda) this.AgendaCheckedChanged(sender, e);
        }

        /// <summary>
        /// Starts an in-place edit. The new name is then handled by tvCalendarList_AfterLabelEdit.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedNodeItem != null)
            {
                SelectedNodeItem.BeginEdit();
            }
        }

        /// <summary>
        /// The new category gets no uniqueness check. If ListCategory is null, nothing is added,
        /// but the tree is still rebuilt and saved.
        /// </summary>
        private void categoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CategoryForm form = new CategoryForm();
            form.ShowDialog();
            if (form.result == DialogResult.OK)
            {
                CalendarCategory category = new CalendarCategory();
                category.Name = form.CategoryName;
                objCalendarList.ListCategory?.Add(category);
                ShowCalendarConfig();
                this.objCalendarList.SaveToFile();
            }
        }

        /// <summary>
        /// Climbs to the root node to find the category name for any level. It then moves the
        /// IsSelected flag to the newly selected calendar, which lets AddCalendar reselect it after
        /// a rebuild.
        /// </summary>
        private void tvCalendarList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = SelectedNodeItem;
            for (; tn.Level != 0; tn = tn.Parent)
            {
            }
            SelectedCategory = tn.Text;
            if (tvCalendarList.SelectedNode != null)
            {
                CleanSelectedStatus();
                if (tvCalendarList.SelectedNode.Level == 1)
                {
                    ((CalendarInfo)tvCalendarList.SelectedNode.Tag).IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Resets IsSelected on every calendar, so that at most one calendar carries the flag.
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
            
        }

        private void tvCalendarList_MouseUp(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// Only works for calendar nodes. The chosen color is written through the calendar's
        /// CalObject and saved, and the tree is rebuilt so the icon is redrawn in the new color.
        /// </summary>
        private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tvCalendarList.SelectedNode != null && tvCalendarList.SelectedNode.Level == 1)
            {
                CalendarInfo cal = (CalendarInfo)tvCalendarList.SelectedNode.Tag;
                ColorDialog dlg = new ColorDialog();
                dlg.CustomColors = new int[] { 16734039, 3394815, 10140759, 10140759, 10123708,
                    16763904, 10066329, 16737792, 13382553 };
                dlg.Color = cal.Color;
                dlg.FullOpen = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    cal.CalObject.SetColorProperty(dlg.Color);
                    this.objCalendarList.SaveToFile();
                    ShowCalendarConfig();
                    if (CalendarsChanged != null)
                    {
                        CalendarsChanged(null, null);
                    }
                }
            }
        }

        private void tvCalendarList_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Delete key removes a category only when it has no child nodes. Calendars are removed
        /// after a confirmation prompt.
        /// </summary>
        private void tvCalendarList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                if(tvCalendarList.SelectedNode == null)
                {
                    return;
                }
                if (tvCalendarList.SelectedNode.Level == 0)
                {
                    if (tvCalendarList.SelectedNode.Nodes.Count == 0)
                    {
                        if (MessageBox.Show("Would you like to remove the category: \"" + SelectedNodeItem.Text + "\"?",
                            "Remove calendar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            this.objCalendarList.RemoveCategory((CalendarCategory)SelectedNodeItem.Tag);
                            ShowConfig();
                            this.objCalendarList.SaveToFile();
                        }
                    }

                }
                else if (tvCalendarList.SelectedNode.Level == 1)
                {
                    if (MessageBox.Show("Would you like to remove the calendar: \"" + SelectedNodeItem.Text + "\"?",
                        "Remove calendar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.objCalendarList.RemoveCalendarInfo((CalendarInfo)SelectedNodeItem.Tag, true);
                        ShowConfig();
                        this.objCalendarList.SaveToFile();
                    }
                }
                // Raised on any Delete press with a node selected, whether or not anything was
                // removed.
                if (isAgenda) this.AgendaCheckedChanged(sender, e);
            }
        }
        /// <summary>
        /// True only while a DoDragDrop started by ItemDrag is running. DragEnter uses it to reject
        /// drags that come from outside the control.
        /// </summary>
        bool isDraging = false;
        /// <summary>
        /// Moves the calendar live while the pointer hovers over a node. Over a category, it moves
        /// the calendar into that category at index 0. Over a calendar, it moves it relative to
        /// that calendar. The tree is rebuilt only when MoveCalendarTo reports a change.
        /// </summary>
        private void tvCalendarList_DragOver(object sender, DragEventArgs e)
        {
            // DragEnter sets the effect to None for drags from outside and for non-calendar nodes.
            if (e.Effect == DragDropEffects.None)
                return; //目标树不允许拖放
            if (e.Data == null)
                return;
            Point pt = this.tvCalendarList.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = tvCalendarList.GetNodeAt(pt);
            if (targetNode == null)
                return;
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (targetNode.Level == 0)
            {
                CalendarCategory targetCategory = (CalendarCategory)targetNode.Tag;
                if (targetCategory == null)
                    return;
                if (this.objCalendarList.MoveCalendarTo((CalendarInfo)draggedNode.Tag, targetCategory, 0))
                {
                    ShowCalendarConfig();
                }
            }
            else if (targetNode.Level == 1)
            {
                if (this.objCalendarList.MoveCalendarTo((CalendarInfo)draggedNode.Tag, (CalendarInfo)targetNode.Tag))
                {
                    ShowCalendarConfig();
                }
            }
        }

        /// <summary>
        /// Only calendar nodes can be dragged, and the selected node is used as the dragged item.
        /// DoDragDrop does not return until the drop finishes or is cancelled.
        /// </summary>
        private void tvCalendarList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (tvCalendarList.SelectedNode == null)
                return;//防止选中节点为空时拖动
            if (tvCalendarList.SelectedNode.Level != 1)
                return;
            isDraging = true;
            this.DoDragDrop(tvCalendarList.SelectedNode, DragDropEffects.Move);
            isDraging = false;
        }

        private void tvCalendarList_DragEnter(object sender, DragEventArgs e)
        {
            if (!isDraging)     //不允许从外部拖动             
                e.Effect = DragDropEffects.None;
            else 
            {
                TreeNode newNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if(newNode.Level == 1)
                {
                    e.Effect = DragDropEffects.Move;//只允许Calendar 拖动
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }

            }
        }

        /// <summary>
        /// Returns the root node's Tag for a category node, or the parent's Tag for a calendar
        /// node. It returns null for any deeper level.
        /// </summary>
        private Category GetCategoryByTreeNode(TreeNode tn)
        {
            if (tn.Level == 0)
            {
                return (Category)tn.Tag;
            }
            else if (tn.Level == 1)
            {
                return (Category)tn.Parent.Tag;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The moves were already made in DragOver, so this only saves them. A cancelled drag
        /// leaves those moves in memory without saving them.
        /// </summary>
        private void tvCalendarList_DragDrop(object sender, DragEventArgs e)
        {
            isDraging = false;
            objCalendarList.SaveToFile();

        }

        public void btn_Add_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Swaps in the hover image. MouseLeave puts the normal one back.
        /// </summary>
        private void btn_Add_MouseEnter(object sender, EventArgs e)
        {
            btn_Add.Image = Resources.add3;
        }

        private void btn_Add_MouseLeave(object sender, EventArgs e)
        {
            btn_Add.Image = Resources.add;
        }

        private void tvCalendarList_MouseDown(object sender, MouseEventArgs e)
        {

        }
    }
}
