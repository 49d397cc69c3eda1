/*
 * A WinForms user control that shows a titled list of calendars from the CalendarManager
 * singleton, using a split container with the list panel on the left and a custom scrollbar on the
 * right. It passes the inner list panel's calendar, check and selection changes on through its own
 * public handlers. It also adds calendars through a modal dialog and overlays a text box over a
 * tree node for inline renaming. The scrollbar's content length, display length and value are
 * recalculated from the panel's AutoScrollMinSize, Height and AutoScrollPosition when the control
 * is built, when it is resized and when the panel reports a scroll change. The scrollbar pane
 * collapses when the content fits, and moving the scrollbar writes back to the panel's
 * AutoScrollPosition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;

namespace Jalveren.BigCalendar.Controls
{
    public class CalendarListBox : UserControl
    {
        /// <summary>
        /// These are public delegate fields, not events, and each one is invoked through a null
        /// check, so outside code may leave any of them unset.
        /// </summary>
        public EventHandler CalendarsChanged;
        public EventHandler SelectedChanged;
        public EventHandler CheckedChanged;
        public EventHandler AgendaCheckedChanged;
        /// <summary>
        /// This caches the CalendarManager singleton. ResetObjCalendarList fetches it again, and
        /// GetSelectedCalendar reads its categories.
        /// </summary>
        private CalendarManager objCalendarList;
        private Panel panel1;
        private ImageList imageList1;
        private ImageList imageList2;
        private OpenFileDialog openFileDialog1;
        private PictureBox btn_Add;
        private Label label1;
        private SplitContainer splitContainer1;
        private CustomScrollbar customScrollbar1;
        private CalendarListPanel calendarListPanel1;
        private TextBox editSummaryBox;
        public string SelectedCategory = "Default";
        private IContainer components = null;

        public CalendarListBox()
        {
            InitializeComponent();
            if (DesignMode)
                return;

            objCalendarList = CalendarManager.Instance();

            customScrollbar1.ThemeName = "CalendarListScrollbar";
            customScrollbar1.ContentLenth = calendarListPanel1.AutoScrollMinSize.Height;
            customScrollbar1.DisplayLength = calendarListPanel1.Height;
            // When content is scrolled down, WinForms reports AutoScrollPosition.Y as negative, so
            // Math.Abs turns -120 into a scrollbar value of 120.
            customScrollbar1.Value = Math.Abs(calendarListPanel1.AutoScrollPosition.Y);
            // With the designer sizes, AutoScrollMinSize height 370 is not greater than the panel
            // height 370, so the scrollbar pane starts collapsed.
            if (calendarListPanel1.AutoScrollMinSize.Height <= calendarListPanel1.Height)
            {
                splitContainer1.Panel2Collapsed = true;
            }
            calendarListPanel1.CalendarsChanged += calendarListPanel1_CalendarsChanged;
            calendarListPanel1.CheckedChanged += calendarListPanel1_CheckedChanged;
            calendarListPanel1.SelectedChanged += calendarListPanel1_SelectedChanged;
            calendarListPanel1.AutoScrollPositionChange += calendarListPanel1_AutoScrollPositionChange;
            calendarListPanel1.RenameCalenar += calendarListPanel1_RenameCalenar;
        }

        public string Title
        {
            get => label1.Text;
            set
            {
                label1.Text = value;
                // Setting a title also replaces the designer font with 11-point bold Segoe UI.
                label1.Font = new Font("Segoe UI", 11, FontStyle.Bold);
            }
        }

        public bool IsFocused => calendarListPanel1.Focused;

        /// <summary>
        /// This fetches the singleton both here and in the list panel, so after a reset both read
        /// the instance that CalendarManager.Instance() now returns.
        /// </summary>
        public void ResetObjCalendarList()
        {
            objCalendarList = CalendarManager.Instance();
            calendarListPanel1.ResetObjCalendarList();
        }

        public void SelectCalendar(DDay.iCal.iCalendar calendar)
        {
            calendarListPanel1.SelectCalendar(calendar);
        }

        public void ShowConfig()
        {
            calendarListPanel1.RefreshData();
            // Listeners receive a null sender and null event arguments from this call.
            CalendarsChanged?.Invoke(null, null);
        }

        /// <summary>
        /// The method walks every category in order and collects the items whose IsActive equals
        /// true. If ListCategory is null, the result is an empty list.
        /// </summary>
        public List<CalendarInfo> GetSelectedCalendar()
        {
            List<CalendarInfo> list = new List<CalendarInfo>();
            foreach (var category in objCalendarList.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (var info in category.ListItem)
                {
                    if (info.IsActive == true)
                        list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// The dialog is held in a static field on FormAddCalendar. A new Collection gets a fresh
        /// GUID as its ID and takes its name and color from the dialog. The panel is refreshed and
        /// CalendarsChanged is raised even when the dialog is cancelled.
        /// </summary>
        public void btn_Add_Click(object sender, EventArgs e)
        {
            DesktopiCalendar.GUI.FormAddCalendar.staticForm = new DesktopiCalendar.GUI.FormAddCalendar();
            DesktopiCalendar.GUI.FormAddCalendar.staticForm.ShowDialog();
            if (DesktopiCalendar.GUI.FormAddCalendar.staticForm.DialogResult == DialogResult.OK)
            {
                Collection c = new Collection();
                c.ID = System.Guid.NewGuid().ToString();
                c.Name = DesktopiCalendar.GUI.FormAddCalendar.staticForm.CalendarName;
                c.Color = DesktopiCalendar.GUI.FormAddCalendar.staticForm.CColor;
                CalendarManager.Instance().CreateNewCalendar(c);
            }
            // The dialog is disposed only after its DialogResult, CalendarName and CColor have
            // been read.
            DesktopiCalendar.GUI.FormAddCalendar.staticForm.Dispose();
            calendarListPanel1.RefreshData();//刷新数据源
            CalendarsChanged?.Invoke(null, null);
        }


        /// <summary>
        /// The hover, press and release handlers swap the button image to show its state.
        /// </summary>
        private void btn_Add_MouseEnter(object sender, EventArgs e)
        {
            btn_Add.Image = DesktopiCalendar.Properties.Resources.new_addH;
        }

        private void btn_Add_MouseLeave(object sender, EventArgs e)
        {
            btn_Add.Image = DesktopiCalendar.Properties.Resources.new_add;
        }

        private void btn_Add_MouseDown(object sender, MouseEventArgs e)
        {
            btn_Add.Image = DesktopiCalendar.Properties.Resources.new_addD;
        }

        private void btn_Add_MouseUp(object sender, MouseEventArgs e)
        {
            btn_Add.Image = DesktopiCalendar.Properties.Resources.new_add;
        }

        private void CalendarListBox_Resize(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            // The panel is made wider than Panel1 by one system scrollbar width. The panel's own
            // vertical scrollbar then lies outside Panel1 and is clipped, so only the custom
            // scrollbar shows.
            calendarListPanel1.Width = splitContainer1.Panel1.Size.Width + SystemInformation.VerticalScrollBarWidth;
            calendarListPanel1.Height = splitContainer1.Panel1.Size.Height;
            customScrollbar1.ContentLenth = calendarListPanel1.AutoScrollMinSize.Height;
            customScrollbar1.DisplayLength = calendarListPanel1.Height;
            customScrollbar1.Value = Math.Abs(calendarListPanel1.AutoScrollPosition.Y);
            // When the content is no taller than the visible panel, the scrollbar pane is hidden.
            // Otherwise it is shown, and the width is set again against the new Panel1 size.
            if (calendarListPanel1.AutoScrollMinSize.Height <= calendarListPanel1.Height)
            {
                splitContainer1.Panel2Collapsed = true;
                calendarListPanel1.Width = splitContainer1.Panel1.Size.Width + SystemInformation.VerticalScrollBarWidth;
            }
            else
            {
                splitContainer1.Panel2Collapsed = false;
                calendarListPanel1.Width = splitContainer1.Panel1.Width + SystemInformation.VerticalScrollBarWidth;
            }
        }

        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            // The AutoScrollPosition setter takes a positive offset, so the scrollbar value is
            // passed without changing its sign.
            calendarListPanel1.AutoScrollPosition = new Point(0, customScrollbar1.Value);
        }

        private void calendarListPanel1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scrolling with the mouse wheel changes the panel directly, so the scrollbar value is
            // read back to keep the two in step.
            customScrollbar1.Value = Math.Abs(calendarListPanel1.AutoScrollPosition.Y);
        }

        private void calendarListPanel1_CalendarsChanged(object sender, EventArgs e)
        {
            CalendarsChanged?.Invoke(sender, e);
        }

        private void calendarListPanel1_SelectedChanged(object sender, EventArgs e)
        {
            SelectedChanged?.Invoke(sender, e);
        }

        private void calendarListPanel1_CheckedChanged(object sender, EventArgs e)
        {
            CheckedChanged?.Invoke(sender, e);
        }

        private void calendarListPanel1_RenameCalenar(object sender, EventArgs e)
        {
            // The rename editor opens only for calendar nodes. Nothing happens when no node is
            // selected or the node is of another type.
            if (calendarListPanel1.treeView.SelectedNode != null &&
                calendarListPanel1.treeView.SelectedNode.Type == TaskTree.TaskTreeNode.NodeType.NodeCalendar)
            {
                // For example, a text rectangle at (20,40) sized 100x26, in a tree located at
                // (0,0), places the box at (20,44) with a width of 100 and a height of 18, so the
                // box sits inside the node's text area.
                Rectangle rc = calendarListPanel1.treeView.SelectedNode.TextRect;
                Point pt = new Point(calendarListPanel1.treeView.Location.X, calendarListPanel1.treeView.Location.Y + 4);
                pt.Offset(rc.Location);
                editSummaryBox.Location = pt;
                editSummaryBox.Width = rc.Width;
                editSummaryBox.Height = rc.Height - 8;
                editSummaryBox.Text = calendarListPanel1.treeView.SelectedNode.Text;
                editSummaryBox.Visible = true;
                // Focus and SelectAll let the user type over the old name at once. Losing focus
                // later triggers editSummaryBox_Leave, which commits the change.
                editSummaryBox.Focus();
                editSummaryBox.SelectAll();
            }
        }

        private void calendarListPanel1_AutoScrollPositionChange(object sender, EventArgs e)
        {
            customScrollbar1.ContentLenth = calendarListPanel1.AutoScrollMinSize.Height;
            customScrollbar1.DisplayLength = calendarListPanel1.Height;
            customScrollbar1.Value = Math.Abs(calendarListPanel1.AutoScrollPosition.Y);
            if (calendarListPanel1.AutoScrollMinSize.Height <= calendarListPanel1.Height)
            {
                splitContainer1.Panel2Collapsed = true;
                calendarListPanel1.Width = splitContainer1.Panel1.Size.Width + SystemInformation.VerticalScrollBarWidth;
            }
            else
            {
                splitContainer1.Panel2Collapsed = false;
                calendarListPanel1.Width = splitContainer1.Panel1.Width + SystemInformation.VerticalScrollBarWidth;
            }
        }

        private void editSummaryBox_Leave(object sender, EventArgs e)
        {
            editSummaryBox.Visible = false;
            // The trimmed text is sent to RenameCalendar only when it is not blank and differs
            // from the node's current text. In all other cases the edit is simply discarded.
            if (editSummaryBox.Text.Trim() != "" &&
                editSummaryBox.Text.Trim() != calendarListPanel1.treeView.SelectedNode.Text)
            {
                calendarListPanel1.RenameCalendar(editSummaryBox.Text.Trim());
            }
        }

        private void editSummaryBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // Pressing Enter moves focus away from the box, which raises Leave and so commits
                // the rename through the same path as clicking elsewhere.
                splitContainer1.Panel1.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text editor is added as a child of calendarListPanel1, so the positions set in
        /// calendarListPanel1_RenameCalenar are in panel coordinates. The panel's AutoScrollMinSize
        /// starts at 157x370.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            imageList1 = new ImageList(components);
            imageList2 = new ImageList(components);
            openFileDialog1 = new OpenFileDialog();
            panel1 = new Panel();
            btn_Add = new PictureBox();
            label1 = new Label();
            splitContainer1 = new SplitContainer();
            editSummaryBox = new TextBox();
            calendarListPanel1 = new CalendarListPanel();
            customScrollbar1 = new CustomScrollbar();
            panel1.SuspendLayout();
            ((ISupportInitialize)btn_Add).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            calendarListPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // imageList1
            // 
            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.ImageSize = new Size(16, 16);
            imageList1.TransparentColor = Color.Transparent;
            // 
            // imageList2
            // 
            imageList2.ColorDepth = ColorDepth.Depth32Bit;
            imageList2.ImageSize = new Size(16, 16);
            imageList2.TransparentColor = Color.Transparent;
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "*.ics";
            openFileDialog1.FileName = "openFileDialog1";
            openFileDialog1.Filter = "Calendar File|*.ics";
            // 
            // panel1
            // 
            panel1.BackColor = SystemColors.ControlDarkDark;
            panel1.Controls.Add(btn_Add);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(175, 20);
            panel1.TabIndex = 2;
            // 
            // btn_Add
            // 
            btn_Add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Add.BackColor = Color.Transparent;
            btn_Add.Image = DesktopiCalendar.Properties.Resources.new_add;
            btn_Add.Location = new Point(155, 5);
            btn_Add.Name = "btn_Add";
            btn_Add.Size = new Size(13, 13);
            btn_Add.TabIndex = 1;
            btn_Add.TabStop = false;
            btn_Add.Click += btn_Add_Click;
            btn_Add.MouseDown += btn_Add_MouseDown;
            btn_Add.MouseEnter += btn_Add_MouseEnter;
            btn_Add.MouseLeave += btn_Add_MouseLeave;
            btn_Add.MouseUp += btn_Add_MouseUp;
            // 
            // label1
            // 
            label1.BackColor = Color.Transparent;
            label1.Dock = DockStyle.Top;
            label1.Font = new Font("Maven Pro", 14F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = SystemColors.Window;
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Size = new Size(175, 20);
            label1.TabIndex = 0;
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.Location = new Point(0, 20);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(calendarListPanel1);
            splitContainer1.Panel2.Controls.Add(customScrollbar1);
            splitContainer1.Panel2MinSize = 17;
            splitContainer1.Size = new Size(175, 370);
            splitContainer1.SplitterDistance = 157;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 3;
            // 
            // editSummaryBox
            // 
            editSummaryBox.BorderStyle = BorderStyle.None;
            editSummaryBox.Location = new Point(36, 70);
            editSummaryBox.Multiline = true;
            editSummaryBox.Name = "editSummaryBox";
            editSummaryBox.Size = new Size(96, 18);
            editSummaryBox.TabIndex = 4;
            editSummaryBox.Text = "";
            editSummaryBox.Visible = false;
            editSummaryBox.KeyDown += editSummaryBox_KeyDown;
            editSummaryBox.Leave += editSummaryBox_Leave;
            // 
            // calendarListPanel1
            // 
            calendarListPanel1.AutoScroll = true;
            calendarListPanel1.AutoScrollMinSize = new Size(157, 370);
            calendarListPanel1.Controls.Add(editSummaryBox);
            calendarListPanel1.Location = new Point(0, 0);
            calendarListPanel1.Name = "calendarListPanel1";
            calendarListPanel1.Size = new Size(174, 370);
            calendarListPanel1.TabIndex = 0;
            calendarListPanel1.TabStop = true;
            calendarListPanel1.MouseWheel += calendarListPanel1_MouseWheel;
            // 
            // customScrollbar1
            // 
            customScrollbar1.ChannelColor = Color.FromArgb(51, 166, 3);
            customScrollbar1.ContentLenth = 10;
            customScrollbar1.DisplayLength = 1;
            customScrollbar1.Dock = DockStyle.Fill;
            customScrollbar1.Location = new Point(0, 0);
            customScrollbar1.MinimumSize = new Size(17, 16);
            customScrollbar1.Name = "customScrollbar1";
            customScrollbar1.Size = new Size(17, 370);
            customScrollbar1.TabIndex = 0;
            customScrollbar1.ThemeName = "";
            customScrollbar1.Value = 0;
            customScrollbar1.Scroll += customScrollbar1_Scroll;
            // 
            // CalendarListBox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Controls.Add(panel1);
            Font = new Font("Microsoft YaHei", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(5);
            Name = "CalendarListBox";
            Size = new Size(175, 390);
            Resize += CalendarListBox_Resize;
            panel1.ResumeLayout(false);
            ((ISupportInitialize)btn_Add).EndInit();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            calendarListPanel1.ResumeLayout(false);
            calendarListPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
