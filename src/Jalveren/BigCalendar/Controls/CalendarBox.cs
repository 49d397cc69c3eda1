/*
 * A WinForms user control that shows calendar events in month, week, day, list or search form
 * beneath a header panel, and rebuilds its child panels whenever the view type changes.
 * CreatePanel disposes the current panels and builds new ones inside two nested split containers.
 * splitContainer1 stacks an all-day header panel above splitContainer2, and splitContainer2 sets
 * the main panel beside a custom scrollbar. The month, week and day views register their panels in
 * calPanelList, so navigation and data updates reach every registered panel, and UpdateSelf then
 * re-sizes the header area. Panel events come back through handlers that keep both panels' dates,
 * focus and data aligned and switch the context menus. Copy, cut and paste share one stored event
 * and write changes through SaveToIcs.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using DDay.iCal;
using DDay.iCal.Components;
using Jalveren.BigCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// The methods in the IcalendarViewer region forward each call to every panel in calPanelList
    /// and finish with UpdateSelf, so a caller never has to address the panels directly.
    /// </summary>
    public class CalendarBox : UserControl, ICalendarViewer
    {
        /// <summary>
        /// Shared handler shape for the two public notifications: for date changes the second
        /// argument is a DateTime, for item changes it is the selected CalendarEvent or null, as
        /// the handlers below cast it.
        /// </summary>
        public delegate void OnChanged(object sender, object e);

        /// <summary>
        /// Native SendMessageA import from user32; the string parameter is marshaled with the
        /// default ANSI character set of DllImport.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll ", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, string lParam);
        /// <summary>
        /// Built by CreateHeaderPanel rather than by the designer code, and added to Controls only
        /// after InitializeComponent has run.
        /// </summary>
        public HeaderPanel headerPanel1;

        /// <summary>
        /// Main grid of the current view (month, week or day panel); CreatePanel sets it to null
        /// first and leaves it null in List and Search views, which is why most members test it
        /// before use.
        /// </summary>
        private BaseCalendarPanel MainCalendarPanel;
        /// <summary>
        /// All-day strip above the main grid in week and day views; in month, list and search views
        /// it is still created, but hidden and kept out of calPanelList, so null checks on it pass
        /// in every view.
        /// </summary>
        private AlldayWeekCalendarPanel HeaderCalendarPanel;
        /// <summary>
        /// Non-null only while the List or Search view is shown; CreatePanel disposes it and resets
        /// it to null on every rebuild.
        /// </summary>
        private ListPannel listPannel = null;

        /// <summary>
        /// Last collection passed to SetCalendarCollection; rebuilds and period navigation hand it
        /// back to the panels because new or moved panels start without data.
        /// </summary>
        private iCalendarCollection calList;
        /// <summary>
        /// Panels that receive navigation, date and data calls: the main panel in month view, and
        /// the main and header panels in week and day views; empty in list and search views.
        /// </summary>
        private List<BaseCalendarPanel> calPanelList;

        /// <summary>
        /// Starts as today's date with the time cut off and follows every date picked inside either
        /// panel.
        /// </summary>
        private DateTime selectedDate;
        private ViewType calendarViewType;

        /// <summary>
        /// Holds the event for paste; copy overwrites it even with null, while a cut with no
        /// selection leaves the earlier value in place.
        /// </summary>
        private CalendarEvent StoredEvent = null;
        /// <summary>
        /// Kept so that a ListPannel built later by CreatePanel can receive it.
        /// </summary>
        private CalendarManager calendars = null;
        public OnChanged SelectedDateChanged;
        public OnChanged SelectedItemChanged;
        /// <summary>
        /// Text searched for when the Search view builds its list panel.
        /// </summary>
        public string SearchStr;
        public bool IsStarting = false;
        #region windows
        private SplitContainer splitContainer1;
        private ContextMenuStrip contextMenuStrip;
        private ContextMenuStrip contextMenuStripNoSelected;
        private ToolStripMenuItem newEventToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem1;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem setAsAlldayToolStripMenuItem;
        private ToolStripMenuItem forwardToolStripMenuItem;
        private TextBox editSummaryBox2;
        private TextBox editSummaryBox1;
        private ContextMenuStrip contextMenuNone;
        private ToolStripMenuItem toolStripMenuItem1;
        private SplitContainer splitContainer2;
        private CustomScrollbar customScrollbar1;
        #endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Construction order matters: the header panel and designer controls must exist before
        /// CreatePanel sets their visibility and reads their sizes.
        /// </summary>
        public CalendarBox()
        {
            CreateHeaderPanel();
            InitializeComponent();
            // splitContainer1 was added inside InitializeComponent, so headerPanel1 gets the
            // higher index here; WinForms docks higher indexes first, so the header takes the top
            // and the Fill-docked split container fills the space below it.
            this.Controls.Add(this.headerPanel1);

            this.selectedDate = DateTime.Now.Date;
            this.calendarViewType = ViewType.Week;
            // CreatePanel loops over calPanelList, so the list has to exist before the first call
            // below.
            calPanelList = new List<BaseCalendarPanel>();

            // Builds the week view, because calendarViewType was set to Week just above; this also
            // overwrites the Month view that CreateHeaderPanel gave the header.
            CreatePanel();
            this.customScrollbar1.ThemeName = "CalendarScrollbar";

            // Localized texts replace the English defaults set by the designer code.
            this.newEventToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            this.editToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxEditMenuItem");
            this.pasteToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxPasteMenuItem");
            this.copyToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxCopyMenuItem");
            // There are two paste items, one in each context menu; both run
            // pasteToolStripMenuItem_Click, and the copy and cut handlers keep their Enabled
            // states equal.
            this.pasteToolStripMenuItem1.Text = Languages.GetResString("CCalendarCalendarBoxPasteMenuItem");
            this.cutToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxCutMenuItem");
            this.deleteToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxDeleteMenuItem");
            this.setAsAlldayToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxSetAllDayMenuItem");
            this.forwardToolStripMenuItem.Text = Languages.GetResString("CCalendarCalendarBoxForwardMenuItem");
            // Both summary boxes start with the localized new-event text, the same text the Leave
            // handlers put back after each rename.
            this.editSummaryBox2.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            this.editSummaryBox1.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
        }
        /// <summary>
        /// Sets up the header panel by hand and hooks its ConfirmEvent, which reloads the list
        /// panel when a date range is confirmed.
        /// </summary>
        private void CreateHeaderPanel()
        {
            this.headerPanel1 = new HeaderPanel();
            this.headerPanel1.Dock = DockStyle.Top;
            this.headerPanel1.Location = new System.Drawing.Point(0, 0);
            this.headerPanel1.Name = "headerPanel1";
            this.headerPanel1.Size = new System.Drawing.Size(685, 45);
            this.headerPanel1.TabIndex = 0;
            this.headerPanel1.Text = "headerPanel1";
            this.headerPanel1.View = ViewType.Month;
            this.headerPanel1.ConfirmEvent += new HeaderPanel.ConfirmEventHandler(headerPanel1_ConfirmEvent);

            // Skin images are optional; when a file is missing, the header keeps whatever image it
            // already has.
            if (File.Exists(Setting.Instance().AppSkinRootPath + @"\calendar.png"))
            {
                // Reading all bytes first and decoding from a MemoryStream means the Image is not
                // tied to the file on disk, so the file is not held open by it.
                this.headerPanel1.CalendarImgOfList = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + @"\calendar.png")));
            }

            if (File.Exists(Setting.Instance().AppSkinRootPath + @"\OK.png"))
            {
               this.headerPanel1.OkBtnImgOfList = Image.FromStream(new MemoryStream(File.ReadAllBytes(Setting.Instance().AppSkinRootPath + @"\OK.png")));
            }
        }
        #region Property
        /// <summary>
        /// Reports the editing flag of the main panel.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return MainCalendarPanel.editing;
            }
        }

        /// <summary>
        /// Setting a different date moves every panel to that day and reloads data. Assigning any
        /// value, even the current one, clears the selected event in both panels.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                return selectedDate;
            }
            set
            {
                // The equality test skips navigation when the date is unchanged; GotoADay already
                // reapplies calList and calls UpdateSelf, and the loop after it marks the day as
                // selected.
                if (selectedDate != value)
                {
                    selectedDate = value;
                    GotoADay(value);

                    foreach (BaseCalendarPanel panel in calPanelList)
                    {
                        panel.SetSelectedDate(value);
                    }
                }
                // This runs outside the change check, so assigning the same date still deselects
                // the current event.
                if (MainCalendarPanel != null)
                {
                    if (MainCalendarPanel.SelecteEvent != null)
                    {
                        MainCalendarPanel.SelecteEvent = null;
                    }
                }
                if (HeaderCalendarPanel != null)
                {
                    if (HeaderCalendarPanel.SelecteEvent != null)
                    {
                        HeaderCalendarPanel.SelecteEvent = null;
                    }
                }
            }
        }
        /// <summary>
        /// A different view type disposes all panels, builds the new layout and reapplies calList;
        /// assigning the current type does nothing.
        /// </summary>
        public ViewType CalendarViewType
        {
            get { return calendarViewType; }
            set
            {
                if (calendarViewType != value)
                {
                    calendarViewType = value;
                    CreatePanel();
                    SetCalendarCollection(calList);
                    System.Diagnostics.Debug.Print("panel {0}", splitContainer1.Panel1.ClientRectangle.ToString());
                }
            }
        }
        /// <summary>
        /// Write-only; also forwards the manager to a list panel that is already shown, and the
        /// field keeps it for panels created later.
        /// </summary>
        public CalendarManager Calendars
        {
            set
            {
                this.calendars = value;
                if (this.listPannel != null) this.listPannel.Calendars = value;
            }
        }
        /// <summary>
        /// The main panel's selection wins. If the main grid has an event selected, that event is
        /// returned even when the header panel also has one; null means neither panel has a
        /// selection.
        /// </summary>
        public CalendarEvent SelectedEvent
        {
            get
            {
                if (MainCalendarPanel != null)
                {
                    if (MainCalendarPanel.SelecteEvent != null)
                    {
                        return MainCalendarPanel.SelecteEvent;
                    }
                }
                if (HeaderCalendarPanel != null)
                {
                    if (HeaderCalendarPanel.SelecteEvent != null)
                    {
                        return HeaderCalendarPanel.SelecteEvent;
                    }
                }
                return null;

            }
        }
        #endregion

        public void setScrollLocation()
        {
        }

        private void KeepScroll(object sender, object e)
        {
        }
        #region editSummaryBox
        /// <summary>
        /// Opens the inline title editor over the focused event of the all-day panel; leaving the
        /// box commits the text in editSummaryBox1_Leave.
        /// </summary>
        private void EditSummary1(object sender, object e)
        {
            if (HeaderCalendarPanel != null)
            {
                // Only the first rectangle of the event is used, so an event drawn across several
                // day cells is edited at its first segment.
                Rectangle rect = HeaderCalendarPanel.FocusEvent.Rects[0].Rect;

                Point point = new Point(rect.X, rect.Y + 2);
                editSummaryBox1.Location = point;

                CalendarEvent focusEvent = HeaderCalendarPanel.FocusEvent;
                editSummaryBox1.Width = focusEvent.TextRect.Width + 1;
                // The summary is loaded only when the box is hidden, so a second TitleEdited
                // during an edit keeps what the user has typed.
                if (!editSummaryBox1.Visible)
                    editSummaryBox1.Text = (string)HeaderCalendarPanel.FocusEvent.ObjOccurrence.Component.Summary;
                editSummaryBox1.Visible = true;
                // Focusing and selecting all lets the first keystroke replace the whole title.
                editSummaryBox1.Focus();
                editSummaryBox1.SelectAll();
            }
        }
        /// <summary>
        /// Opens the inline title editor over the focused event in the main grid, matching the
        /// position to the grid's scroll offset.
        /// </summary>
        private void EditSummary2(object sender, object e)
        {
            if (MainCalendarPanel.FocusEvent != null)
            {
                CalendarEvent focusEvent = MainCalendarPanel.FocusEvent;
                Rectangle rect = MainCalendarPanel.FocusEvent.Rects[0].Rect;

                // The event rectangle is in scrolled content coordinates and AutoScrollPosition.Y
                // is zero or negative, so its absolute value is subtracted. Example: rect.Y 600 at
                // scroll offset 400 gives y 200, or 215 when the event is taller than 30 pixels.
                Point point = new Point(rect.X + 1, rect.Y - Math.Abs(MainCalendarPanel.AutoScrollPosition.Y) + (rect.Height > 30 ? 15 : 0));
                editSummaryBox2.Location = point;

                // One pixel narrower than the event, with the height of the event's text area.
                editSummaryBox2.Width = rect.Width - 1;
                editSummaryBox2.Height = focusEvent.TextRect.Height;

                if (!editSummaryBox2.Visible)
                    editSummaryBox2.Text = (string)MainCalendarPanel.FocusEvent.ObjOccurrence.Component.Summary;
                editSummaryBox2.Visible = true;
                editSummaryBox2.Focus();
                editSummaryBox2.SelectAll();
            }
        }

        #endregion

        /// <summary>
        /// Hooked to the main panel's ClickEvent: a click in the main grid resets the header
        /// panel's click counter.
        /// </summary>
        private void Panel2Click(object sender, object e)
        {
            if (HeaderCalendarPanel != null && HeaderCalendarPanel.clickNum != 0) HeaderCalendarPanel.clickNum = 0;
        }

        /// <summary>
        /// Hooked to the header panel's ClickEvent: a click in the all-day strip resets the main
        /// panel's click counter.
        /// </summary>
        private void Panel1Click(object sender, object e)
        {
            if (MainCalendarPanel != null && MainCalendarPanel.clickNum != 0) MainCalendarPanel.clickNum = 0;
        }
        /// <summary>
        /// Rebuilds the current view from scratch and reapplies the stored collection, unlike
        /// UpdateSelf, which keeps the existing panels.
        /// </summary>
        public void RefreshView()
        {
            System.Diagnostics.Debug.Print("calendarbox refresh view");
            CreatePanel();
            SetCalendarCollection(calList);
        }



        /// <summary>
        /// Runs only while a summary box is open: it processes pending window messages with
        /// DoEvents around a Focus call on a short-lived TextBox, disposes that box, and then hides
        /// both summary boxes.
        /// </summary>
        public void DealEditSummary()
        {
            if (this.editSummaryBox1.Visible || this.editSummaryBox2.Visible)
            {
                Application.DoEvents();
                TextBox box = new TextBox();
                box.Focus();
                Application.DoEvents();
                box.Dispose();

                this.editSummaryBox1.Visible = false;
                this.editSummaryBox2.Visible = false;
            }
        }

        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// base.OnResize raises Resize, which runs CalendarBox_Resize to fit the main or list panel
        /// to the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Debug.Print("CalendarBox onresize");
        }
        #endregion

        #region Handle Changed events

        /// <summary>
        /// Tears down the panels of the previous view and builds those for calendarViewType, then
        /// points the header panel at the new view. Callers reapply calList afterwards, because new
        /// panels start with no data.
        /// </summary>
        private void CreatePanel()
        {
            // Cleared first because the List and Search cases never assign it, and the rest of the
            // class reads null as "no grid shown".
            MainCalendarPanel = null;

            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.Dispose();
            }
            // Disposed on its own because in month, list and search views the header panel is not
            // in calPanelList.
            if (HeaderCalendarPanel != null)
                HeaderCalendarPanel.Dispose();
            // Nulled after disposal so the scroll, resize and confirm handlers stop addressing the
            // list once another view is built.
            if (this.listPannel != null)
            {
                this.listPannel.Dispose();
                this.listPannel = null;
            }
            calPanelList.Clear();

            switch (calendarViewType)
            {
                // Month view: the main panel fills splitContainer2.Panel1, while the all-day pane
                // and the scrollbar column are collapsed.
                case ViewType.Month:
                    splitContainer1.Visible = true;
                    headerPanel1.Visible = true;
                    MainCalendarPanel = new MonthCalendarPanel(selectedDate);
                    MainCalendarPanel.Parent = splitContainer2.Panel1;
                    MainCalendarPanel.Dock = DockStyle.Fill;

                    MainCalendarPanel.SelectedDateChanged += SelectedDateTimeChanged;
                    MainCalendarPanel.SelectedItemChanged += SelectedItemsChanged;

                    // A hidden header panel built with a fixed date and kept out of calPanelList,
                    // so it gets no navigation or data calls in this view.
                    HeaderCalendarPanel = new AlldayWeekCalendarPanel(new DateTime(1688, 1, 1), ViewType.Week);
                    HeaderCalendarPanel.Parent = splitContainer1.Panel1;
                    HeaderCalendarPanel.Visible = false;

                    splitContainer1.Panel1Collapsed = true;
                    splitContainer1.SplitterDistance = 0;
                    this.splitContainer2.Panel2Collapsed = true;

                    calPanelList.Add(MainCalendarPanel);

                    // Each view loads its own render list, and the control's back color is taken
                    // from that list's Background render.
                    ThemeRender.LoadRenderList("MonthCalendar");
                    System.Drawing.Color monthbgcolor = ((BackgroundRender)ThemeRender.GetRender("Background")).BackColor;
                    // Rebuilds the color from its own alpha and RGB values, so the back color
                    // matches the theme color.
                    this.BackColor = Color.FromArgb(monthbgcolor.A, monthbgcolor);
                    break;

                // Week view: the all-day panel sits in the top pane of splitContainer1, and the
                // week grid shares splitContainer2 with customScrollbar1.
                case ViewType.Week:
                    this.splitContainer1.Panel1Collapsed = false;
                    this.splitContainer1.Visible = true;
                    this.splitContainer2.Panel2Collapsed = false;
                    this.splitContainer2.Visible = true;


                    this.headerPanel1.Visible = true;

                    // The grid is made one system scrollbar width wider than Panel1, which pushes
                    // its own vertical scrollbar past Panel1's right edge, where it is clipped;
                    // customScrollbar1 is the scrollbar the user sees.
                    this.MainCalendarPanel = new WeekCalendarPanel(this.selectedDate);
                    this.MainCalendarPanel.Size = this.splitContainer2.Panel1.Size;
                    this.MainCalendarPanel.Width += SystemInformation.VerticalScrollBarWidth;
                    this.MainCalendarPanel.Parent = this.splitContainer2.Panel1;

                    // Wires the panel notifications to this control; ItemChanged and DragInHandle
                    // pass a SenderType value as sender, which the handlers cast.
                    MainCalendarPanel.SelectedDateChanged += SelectedDateTimeChanged;
                    MainCalendarPanel.SelectedItemChanged += SelectedItemsChanged;
                    MainCalendarPanel.PanelGetFocus += PanelOnfocus;
                    MainCalendarPanel.ItemChanged += ItemsChanged;
                    MainCalendarPanel.SizeChanged += PanelSizeChanged;
                    MainCalendarPanel.DragInHandle += DragInRefresh;

                    // Dock stays None because Fill would shrink the grid back to Panel1's width
                    // and bring its own scrollbar into view.
                    this.MainCalendarPanel.Dock = DockStyle.None;
                    this.MainCalendarPanel.SetSelectedDate(this.selectedDate);
                    // The main grid's title edits use editSummaryBox2, which lives in the same
                    // Panel1 as the grid.
                    this.MainCalendarPanel.TitleEdited += EditSummary2;
                    this.MainCalendarPanel.ClickEvent += Panel2Click;
                    // Wheel scrolling moves the grid directly, so this handler copies the new
                    // offset into customScrollbar1.
                    this.MainCalendarPanel.MouseWheel += MainCalendarPanel_MouseWheel;
                    this.splitContainer1.Panel1.AutoScroll = false;

                    // The all-day panel fills the top pane, and its title edits use
                    // editSummaryBox1, which shares that pane.
                    HeaderCalendarPanel = new AlldayWeekCalendarPanel(selectedDate, ViewType.Week);
                    HeaderCalendarPanel.Parent = splitContainer1.Panel1;
                    HeaderCalendarPanel.SelectedDateChanged += SelectedDateTimeChanged;
                    HeaderCalendarPanel.SelectedItemChanged += SelectedItemsChanged;
                    HeaderCalendarPanel.PanelGetFocus += PanelOnfocus;
                    HeaderCalendarPanel.ItemChanged += ItemsChanged;
                    HeaderCalendarPanel.SizeChanged += PanelSizeChanged;
                    HeaderCalendarPanel.DragInHandle += DragInRefresh;
                    HeaderCalendarPanel.TitleEdited += EditSummary1;
                    HeaderCalendarPanel.Dock = DockStyle.Fill;
                    HeaderCalendarPanel.SetSelectedDate(selectedDate);
                    HeaderCalendarPanel.ClickEvent += Panel1Click;
                    HeaderCalendarPanel.DragLeave += HeaderCalendarMouseLeave;
                    // The top pane is sized to the header panel's height; PanelSizeChanged repeats
                    // this whenever that height changes.
                    this.splitContainer1.SplitterDistance = this.HeaderCalendarPanel.Height;
                    System.Diagnostics.Debug.Print("Splitter panel height {0}", this.splitContainer1.Panel1.ClientRectangle);
                    System.Diagnostics.Debug.Print("HeaderCalendarPanel {0}", this.HeaderCalendarPanel.ClientRectangle);
                    // A header panel of zero height collapses the top pane instead of leaving a
                    // thin strip.
                    if (this.HeaderCalendarPanel.Height == 0) this.splitContainer1.Panel1Collapsed = true;

                    // Both panels are registered, so date moves and collection updates reach the
                    // grid and the all-day strip alike.
                    calPanelList.Add(MainCalendarPanel);
                    calPanelList.Add(HeaderCalendarPanel);
                    this.customScrollbar1.Visible = true;
                    // The custom scrollbar mirrors the grid: content length is the scrollable
                    // height, display length the visible height, and value the scroll offset.
                    // Example: content 1440, grid 500, AutoScrollPosition.Y -300 gives value 300.
                    this.customScrollbar1.ContentLenth = this.MainCalendarPanel.AutoScrollMinSize.Height;
                    this.customScrollbar1.DisplayLength = this.MainCalendarPanel.Height;
                    this.customScrollbar1.Value = System.Math.Abs(this.MainCalendarPanel.AutoScrollPosition.Y);

                    ThemeRender.LoadRenderList("WeekCalendar");
                    System.Drawing.Color bgcolor = ((BackgroundRender)ThemeRender.GetRender("Background")).BackColor;
                    this.BackColor = Color.FromArgb(bgcolor.A, bgcolor);
                    break;

                // Day view follows the week layout, except that the header panel is docked to the
                // top and both panels also forward onClick to KeepScroll.
                case ViewType.Day:
                    splitContainer1.Visible = true;
                    headerPanel1.Visible = true;
                    splitContainer2.Panel2Collapsed = false;
                    splitContainer2.Visible = true;

                    // Day grid sized and widened the same way as the week grid, so its native
                    // scrollbar is clipped and customScrollbar1 is shown instead.
                    MainCalendarPanel = new DayCalendarPanel(selectedDate, false);
                    MainCalendarPanel.Size = splitContainer2.Panel1.Size;
                    MainCalendarPanel.Width += SystemInformation.VerticalScrollBarWidth;
                    MainCalendarPanel.Parent = splitContainer2.Panel1;

                    MainCalendarPanel.SelectedDateChanged += SelectedDateTimeChanged;
                    MainCalendarPanel.SelectedItemChanged += SelectedItemsChanged;
                    MainCalendarPanel.PanelGetFocus += PanelOnfocus;
                    MainCalendarPanel.ItemChanged += ItemsChanged;
                    MainCalendarPanel.SizeChanged += PanelSizeChanged;
                    MainCalendarPanel.DragInHandle += DragInRefresh;

                    MainCalendarPanel.Dock = DockStyle.None;
                    MainCalendarPanel.SetSelectedDate(selectedDate);
                    MainCalendarPanel.onClick += KeepScroll;
                    MainCalendarPanel.TitleEdited += EditSummary2;
                    MainCalendarPanel.ClickEvent += Panel2Click;
                    MainCalendarPanel.MouseWheel += MainCalendarPanel_MouseWheel;

                    // The all-day header is built for a single day and docked Top instead of Fill.
                    HeaderCalendarPanel = new AlldayWeekCalendarPanel(selectedDate, ViewType.Day);
                    HeaderCalendarPanel.Parent = splitContainer1.Panel1;
                    HeaderCalendarPanel.SelectedDateChanged += SelectedDateTimeChanged;
                    HeaderCalendarPanel.SelectedItemChanged += SelectedItemsChanged;
                    HeaderCalendarPanel.PanelGetFocus += PanelOnfocus;
                    HeaderCalendarPanel.ItemChanged += ItemsChanged;
                    HeaderCalendarPanel.SizeChanged += PanelSizeChanged;
                    HeaderCalendarPanel.DragInHandle += DragInRefresh;
                    HeaderCalendarPanel.onClick += KeepScroll;
                    HeaderCalendarPanel.TitleEdited += EditSummary1;
                    HeaderCalendarPanel.Dock = DockStyle.Top;
                    HeaderCalendarPanel.SetSelectedDate(selectedDate);
                    HeaderCalendarPanel.DragLeave += HeaderCalendarMouseLeave;
                    HeaderCalendarPanel.ClickEvent += Panel1Click;

                    // Same top-pane sizing as the week view, collapsing the pane when the header
                    // has no height.
                    this.splitContainer1.SplitterDistance = this.HeaderCalendarPanel.Height;
                    if (this.HeaderCalendarPanel.Height == 0) this.splitContainer1.Panel1Collapsed = true;

                    calPanelList.Add(MainCalendarPanel);
                    calPanelList.Add(HeaderCalendarPanel);
                    this.customScrollbar1.Visible = true;
                    this.customScrollbar1.ContentLenth = this.MainCalendarPanel.AutoScrollMinSize.Height;
                    this.customScrollbar1.DisplayLength = this.MainCalendarPanel.Height;
                    this.customScrollbar1.Value = System.Math.Abs(this.MainCalendarPanel.AutoScrollPosition.Y);

                    ThemeRender.LoadRenderList("WeekCalendar");
                    System.Drawing.Color bgcol = ((BackgroundRender)ThemeRender.GetRender("Background")).BackColor;
                    this.BackColor = Color.FromArgb(bgcol.A, bgcol);
                    break;

                // List and Search share one layout: the top pane is collapsed, the context menu of
                // splitContainer1 is removed, and a ListPannel takes the place of the grid.
                case ViewType.List:
                case ViewType.Search:                    
                    splitContainer1.Visible = true;
                    splitContainer1.Panel1Collapsed = true;
                    splitContainer1.SplitterDistance = 0;
                    splitContainer1.ContextMenuStrip = null;
                    splitContainer2.Panel2Collapsed = false;
                    headerPanel1.Visible = true;

                    // The same hidden header panel as in month view, so code that tests
                    // HeaderCalendarPanel for null still finds one.
                    HeaderCalendarPanel = new AlldayWeekCalendarPanel(new DateTime(1688, 1, 1), ViewType.Week);
                    HeaderCalendarPanel.Parent = splitContainer1.Panel1;
                    HeaderCalendarPanel.Visible = false;

                    listPannel = new ListPannel();
                    // The manager is handed over only if one was set earlier; the List view then
                    // loads the header's date range, and the Search view loads matches for
                    // SearchStr.
                    if (this.calendars != null)
                        this.listPannel.Calendars = this.calendars;
                    if (this.calendarViewType == ViewType.List)
                        listPannel.GetEvent(headerPanel1.FromDate, headerPanel1.ToDate);
                    else
                        listPannel.GetSearchResult(this.SearchStr);
                    // Widened past Panel1 like the grids, so its own scrollbar is clipped.
                    listPannel.Size = splitContainer2.Panel1.Size;
                    listPannel.Width += SystemInformation.VerticalScrollBarWidth;
                    listPannel.Parent = splitContainer2.Panel1;
                    listPannel.MouseWheel += listPannel_MouseWheel;
                    // The scrollbar column is collapsed when the list fits without scrolling, and
                    // the custom scrollbar is hidden to match.
                    if (!listPannel.ShouldShowScrollbar())
                    {
                        splitContainer2.Panel2Collapsed = true;
                    }
                    else
                    {
                        splitContainer2.Panel2Collapsed = false;
                    }
                    this.customScrollbar1.Visible = listPannel.ShouldShowScrollbar();
                    this.customScrollbar1.ContentLenth = listPannel.AutoScrollMinSize.Height;
                    this.customScrollbar1.DisplayLength = listPannel.Height;
                    this.customScrollbar1.Value = System.Math.Abs(this.listPannel.AutoScrollPosition.Y);

                    ThemeRender.LoadRenderList("AgendaList");
                    System.Drawing.Color bgclr = ((BackgroundRender)ThemeRender.GetRender("Background")).BackColor;
                    this.BackColor = Color.FromArgb(bgclr.A, bgclr);
                    break;
            }

            // The header panel takes its view from the grid when there is one, and otherwise from
            // the list panel.
            if (MainCalendarPanel != null)
                headerPanel1.InternalCalendarView = MainCalendarPanel.GetCalendarView();
            else if (listPannel != null)
                headerPanel1.InternalCalendarView = listPannel.GetCalendarView();

            // Setting View here replaces the Month value given in CreateHeaderPanel with the view
            // actually built.
            headerPanel1.View = calendarViewType;
            headerPanel1.UpdateSelf();

            setScrollLocation();
        }

        /// <summary>
        /// After the grid has scrolled itself, the absolute value of its negative
        /// AutoScrollPosition.Y becomes the custom scrollbar's value.
        /// </summary>
        private void MainCalendarPanel_MouseWheel(object sender, MouseEventArgs e)
        {
            this.customScrollbar1.Value = System.Math.Abs(MainCalendarPanel.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Same synchronization for the list panel in List and Search views.
        /// </summary>
        private void listPannel_MouseWheel(object sender, MouseEventArgs e)
        {
            this.customScrollbar1.Value = System.Math.Abs(this.listPannel.AutoScrollPosition.Y);
        }

        /// <summary>
        /// The sender is a SenderType value, not a panel: a drag reported by the week grid
        /// refreshes the header panel's drag state, and one reported by the all-day panel refreshes
        /// the main grid.
        /// </summary>
        private void DragInRefresh(object sender, object e)
        {
            if (sender == null) return;
            switch ((SenderType)sender)
            {
                case SenderType.WeekPanel:
                    HeaderCalendarPanel.DragLeaveRefresh();
                    break;
                case SenderType.AlldayPanel:
                    MainCalendarPanel.DragLeaveRefresh();
                    break;
            }
        }

        /// <summary>
        /// Writes the field instead of the CalendarViewType property, so the view is rebuilt even
        /// when Search is already shown, and new results for the new string are loaded.
        /// </summary>
        public void UpdateSearchResult(string str, CalendarManager calendarManager)
        {
            SearchStr = str;
            Calendars = calendarManager;
            calendarViewType = ViewType.Search;
            RefreshView();
        }

        /// <summary>
        /// Hooked to the header panel's DragLeave: clears its selection when a drag leaves the
        /// all-day strip.
        /// </summary>
        private void HeaderCalendarMouseLeave(object sender, EventArgs e)
        {
            HeaderCalendarPanel.RemoveSelected();
        }

        /// <summary>
        /// Keeps the top pane's height equal to the header panel's height, or zero when there is no
        /// header panel.
        /// </summary>
        private void PanelSizeChanged(object sender, EventArgs e)
        {
            if (HeaderCalendarPanel == null)
            {
                splitContainer1.SplitterDistance = 0;
            }
            else
            {
                splitContainer1.SplitterDistance = HeaderCalendarPanel.Height;
            }
        }

        /// <summary>
        /// Acts only while a list panel exists, and loads the header's From to To range whether the
        /// view is List or Search.
        /// </summary>
        void headerPanel1_ConfirmEvent(object sender, MouseEventArgs e)
        {
            if (listPannel != null)
            {
                listPannel.GetEvent(headerPanel1.FromDate, headerPanel1.ToDate);
                listPannel.PrepareBmp();
                // The list may have grown or shrunk, so the column visibility and all three
                // scrollbar figures are recomputed before the repaint.
                this.splitContainer2.Panel2Collapsed = !this.listPannel.ShouldShowScrollbar();
                this.customScrollbar1.Visible = listPannel.ShouldShowScrollbar();
                this.customScrollbar1.ContentLenth = listPannel.AutoScrollMinSize.Height;
                this.customScrollbar1.DisplayLength = listPannel.Height;
                this.customScrollbar1.Value = System.Math.Abs(this.listPannel.AutoScrollPosition.Y);
                listPannel.Invalidate();
            }
        }


        #region MessageBox
        #endregion
        #region   Copy Cut Paste

        /// <summary>
        /// Returns true when an event is stored for paste; with nothing selected it stores null and
        /// returns false.
        /// </summary>
        public bool SetCopyStoredEvent()
        {
            this.StoredEvent = this.SelectedEvent;

            if (this.StoredEvent != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the selected event from its calendar and saves the .ics at once, keeping the
        /// removed event in StoredEvent for a later paste; with nothing selected, the earlier
        /// stored event is kept.
        /// </summary>
        public bool SetCutStoredEvent()
        {
            if (this.SelectedEvent != null)
            {
                this.StoredEvent = this.SelectedEvent;
                this.StoredEvent.ObjCalendarInfo.CalObject.DeleteEvent(this.StoredEvent.EventData);
                this.StoredEvent.ObjCalendarInfo.CalObject.SaveToIcs();
                this.UpdateSelf();
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Expects StoredEvent to be set. A new event is created only to obtain a fresh UID and
        /// then deleted again, so the pasted copy does not share its UID with the original. The
        /// calendar is saved and the manager's collection rebuilt before the view refreshes.
        /// </summary>
        public void PasteEvent(CalendarInfo destCalendar)
        {
            Event eProto = destCalendar.CalObject.CreateEvent();
            Event eCopy = this.StoredEvent.EventData.Copy();
            eCopy.UID = eProto.UID;
            destCalendar.CalObject.DeleteEvent(eProto);
            destCalendar.CalObject.AddChild(eCopy);
            destCalendar.CalObject.SaveToIcs();

            CalendarManager.Instance().BuildCalendarCollection();
            this.UpdateSelf();
        }

        #endregion

        /// <summary>
        /// Writes the field directly rather than the SelectedDate property, so no navigation
        /// occurs; the day is only marked in both panels.
        /// </summary>
        private void SelectedDateTimeChanged(object sender, object e)
        {
            selectedDate = (DateTime)e;
            if (MainCalendarPanel != null)
            {
                MainCalendarPanel.SelectedDate = (DateTime)e;
            }
            if (HeaderCalendarPanel != null)
            {
                HeaderCalendarPanel.SelectedDate = (DateTime)e;
            }
            // The panel that reported the click gets focus and the other one loses its selection.
            // Example: a day picked in the all-day strip clears the grid's selected item and
            // focuses the strip.
            if ((SenderType)sender == SenderType.WeekPanel)
            {
                if (MainCalendarPanel != null)
                {
                    MainCalendarPanel.SetFocus(true);
                }
                if (HeaderCalendarPanel != null)
                {
                    HeaderCalendarPanel.ClearItemSelectState();
                    HeaderCalendarPanel.SetFocus(false);
                }
            }
            if ((SenderType)sender == SenderType.AlldayPanel)
            {
                if (MainCalendarPanel != null)
                {
                    MainCalendarPanel.ClearItemSelectState();
                    MainCalendarPanel.SetFocus(false);
                }
                if (HeaderCalendarPanel != null)
                {
                    HeaderCalendarPanel.SetFocus(true);
                }
            }
            // Re-raised with SenderType.CalendarView as sender, whichever panel reported the
            // change.
            if (SelectedDateChanged != null)
            {
                SelectedDateChanged(SenderType.CalendarView, e);
            }
        }

        private void PanelOnfocus(object sender, object e)
        {
        }

        /// <summary>
        /// Forwards the selection and then prepares the context menu that splitContainer1 shows
        /// next.
        /// </summary>
        private void SelectedItemsChanged(object sender, object e)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(sender, e);
            }
            // Both no-selection items start disabled, so every branch below only switches on what
            // applies.
            newEventToolStripMenuItem.Enabled = false;
            pasteToolStripMenuItem.Enabled = false;

            // No item is selected and the selected calendar is active: New Event is enabled only
            // if that calendar can create events, and Paste follows the Paste item of the item
            // menu.
            if (e == null && CalendarManager.SelectedCalendar != null && CalendarManager.SelectedCalendar.IsActive)
            {
                splitContainer1.ContextMenuStrip = contextMenuStripNoSelected;
                if (CalendarManager.SelectedCalendar.CanCreateEvent)
                {
                    newEventToolStripMenuItem.Enabled = true;
                    pasteToolStripMenuItem.Enabled = pasteToolStripMenuItem1.Enabled;
                }
            }
            else if (e != null && CalendarManager.SelectedCalendar != null && CalendarManager.SelectedCalendar.IsActive)
            {
                splitContainer1.ContextMenuStrip = contextMenuStrip;
                CalendarEvent selectedItem = (CalendarEvent)e;
                pasteToolStripMenuItem1.Enabled = false;
                copyToolStripMenuItem.Enabled = !selectedItem.IsReadOnly;
                cutToolStripMenuItem.Enabled = !selectedItem.IsReadOnly;
                deleteToolStripMenuItem.Enabled = !selectedItem.IsReadOnly;
                if (selectedItem.IsReadOnly || selectedItem.IsMulityDay)
                    this.setAsAlldayToolStripMenuItem.Enabled = false;
                else
                    this.setAsAlldayToolStripMenuItem.Enabled = !selectedItem.EventData.IsAllDay;
            }
            else
            {
                // No active selected calendar: the no-selection menu is shown with both items
                // still disabled from above.
                splitContainer1.ContextMenuStrip = contextMenuStripNoSelected;
            }
        }

        /// <summary>
        /// After an edit in one panel, the other panel reloads its data and redraws, so both views
        /// show the same events.
        /// </summary>
        private void ItemsChanged(object sender, object e)
        {
            if (SenderType.WeekPanel == (SenderType)sender)
            {
                if (HeaderCalendarPanel != null)
                {
                    HeaderCalendarPanel.ResetData();
                    HeaderCalendarPanel.DrawBmptoWindow();


                }
            }
            else if (SenderType.AlldayPanel == (SenderType)sender)
            {
                if (MainCalendarPanel != null)
                {
                    MainCalendarPanel.ResetData();
                    MainCalendarPanel.DrawBmptoWindow();
                }
            }
            if (HeaderCalendarPanel == null)
            {
                splitContainer1.Panel1Collapsed = true;
            }
            else
            {
                // Returns while the header shows no events, leaving the top pane as it was; this
                // handler never collapses it when the count drops to zero.
                if (HeaderCalendarPanel.EventViewCount == 0)
                {
                    return;
                }
                if (calendarViewType != ViewType.List && calendarViewType != ViewType.Search)
                {
                    splitContainer1.Panel1Collapsed = false;
                    splitContainer1.SplitterDistance = HeaderCalendarPanel.Height;
                }
            }
        }
        #endregion
        #region IcalendarViewer implements

        /// <summary>
        /// Stores the collection so that later rebuilds and navigation can reapply it, then hands
        /// it to every registered panel.
        /// </summary>
        public void SetCalendarCollection(iCalendarCollection col)
        {
            calList = col;

            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.SetCalendarCollection(col);
            }
            UpdateSelf();
        }

        /// <summary>
        /// Each panel moves one period and reloads calList; the stopwatch is never reset, so each
        /// printed time is cumulative since the start.
        /// </summary>
        public void GotoNextPeriod()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.GotoNextPeriod();
                Debug.Print("goto next period used {0}", watch.ElapsedMilliseconds);
                panel.SetCalendarCollection(calList);
                Debug.Print("goto set calendarcollection used {0}", watch.ElapsedMilliseconds);
            }
            UpdateSelf();
        }

        public void GotoPreviousPeriod()
        {
            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.GotoPreviousPeriod();
                panel.SetCalendarCollection(calList);
            }
            UpdateSelf();
        }

        /// <summary>
        /// Also called from the SelectedDate setter; each panel jumps to the day and reloads
        /// calList before one UpdateSelf.
        /// </summary>
        public void GotoADay(DateTime adate)
        {
            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.GotoADay(adate);
                panel.SetCalendarCollection(calList);
            }
            UpdateSelf();
        }

        #endregion
        #region Private functions

        public void UpdateSelf(CalendarInfo item)
        {
        }
        /// <summary>
        /// Refreshes the header and every registered panel, then shows the top pane at the header's
        /// height when it has events. The List and Search views are left collapsed.
        /// </summary>
        public void UpdateSelf()
        {
            headerPanel1.UpdateSelf();
            // Layout of the top pane is suspended while the panels redraw and resumed at the end.
            this.splitContainer1.Panel1.SuspendLayout();
            foreach (BaseCalendarPanel panel in calPanelList)
            {
                panel.UpdateSelf();
            }
            if (HeaderCalendarPanel == null)
            {
                splitContainer1.Panel1Collapsed = true;
            }
            else if (HeaderCalendarPanel.EventViewCount != 0)
            {
                if (calendarViewType != ViewType.List && calendarViewType != ViewType.Search)
                {
                    splitContainer1.Panel1Collapsed = false;
                    splitContainer1.SplitterDistance = HeaderCalendarPanel.Height;
                }
            }
            this.splitContainer1.Panel1.ResumeLayout();
        }

        /// <summary>
        /// Refreshes only the header panel and leaves the calendar panels untouched.
        /// </summary>
        public void UpdateWeatherHeader()
        {
            headerPanel1.UpdateSelf();
        }
        #endregion

        #region Item's operations


        /// <summary>
        /// Asks both panels to delete, with UpdateSelf after each call; each panel decides inside
        /// DeleteCalendarEvent which event it removes.
        /// </summary>
        public void DeleteSelectedItem()
        {
            if (MainCalendarPanel != null)
            {
                MainCalendarPanel.DeleteCalendarEvent();
                UpdateSelf();
            }
            if (HeaderCalendarPanel != null)
            {
                HeaderCalendarPanel.DeleteCalendarEvent();
                UpdateSelf();
            }
        }
        public void SendSelectedItemByMail()
        {
            if (MainCalendarPanel != null)
            {
                MainCalendarPanel.SendSelectedItemByMail();
            }
            if (HeaderCalendarPanel != null)
            {
                HeaderCalendarPanel.SendSelectedItemByMail();
            }
        }
        /// <summary>
        /// Refreshes only after a panel reports that its edit returned true.
        /// </summary>
        public void EditSelctedItem()
        {
            if (MainCalendarPanel != null)
            {
                if (MainCalendarPanel.EditCalendarEvent())
                {
                    UpdateSelf();
                }
            }
            if (HeaderCalendarPanel != null)
            {
                if (HeaderCalendarPanel.EditCalendarEvent())
                {
                    UpdateSelf();
                }
            }
        }
        /// <summary>
        /// Shows a message and stops when no calendar is selected; otherwise both panels are asked
        /// to create an event at their stored point.
        /// </summary>
        private void NewSelctedItem()
        {
            if (CalendarManager.SelectedCalendar == null)
            {
                MessageBox.Show(Languages.GetResString("CCalendarPromptMsgNoSelectCalendar"), Languages.GetResString("CCalendarPromptTitleInformation"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MainCalendarPanel != null)
            {
                MainCalendarPanel.NewEventAtPoint();
            }
            if (HeaderCalendarPanel != null)
            {
                HeaderCalendarPanel.NewEventAtPoint();
            }
        }
        public void SetEventAsAllday()
        {
            if (MainCalendarPanel != null)
            {
                MainCalendarPanel.SetEventAsAllday();
            }
            if (HeaderCalendarPanel != null)
            {
                HeaderCalendarPanel.SetEventAsAllday();
            }
            UpdateSelf();
        }
        #endregion
        #region Virtual menu handle
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.EditSelctedItem();
        }

        /// <summary>
        /// Both paste items are enabled exactly when the copy stored an event.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pasteToolStripMenuItem1.Enabled = this.SetCopyStoredEvent();
            this.pasteToolStripMenuItem.Enabled = this.pasteToolStripMenuItem1.Enabled;
        }

        /// <summary>
        /// Same as copy, but the cut has already deleted and saved the event before paste becomes
        /// available.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.pasteToolStripMenuItem1.Enabled = this.SetCutStoredEvent();
            this.pasteToolStripMenuItem.Enabled = this.pasteToolStripMenuItem1.Enabled;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedItem();
        }

        private void setAsAlldayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SetEventAsAllday();
        }

        private void forwardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SendSelectedItemByMail();
        }

        private void newEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.NewSelctedItem();
        }

        /// <summary>
        /// Both paste items run this handler; it reads StoredEvent.EventData, and the paste items
        /// are enabled only after a copy or cut has stored an event.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CalendarManager.SelectedCalendar != null)
            {
                if (MainCalendarPanel != null)
                {
                    MainCalendarPanel.PasteEventAtPoint(StoredEvent.EventData, CalendarManager.SelectedCalendar);
                    this.UpdateSelf();
                }
                if (HeaderCalendarPanel != null)
                {
                    HeaderCalendarPanel.PasteEventAtPoint(StoredEvent.EventData, CalendarManager.SelectedCalendar);
                    this.UpdateSelf();
                }
            }
        }
        #endregion

        /// <summary>
        /// Commits the title typed in the main grid. Blank text becomes the default new-event text;
        /// unchanged text only hides the box; any other text renames the event, resets the box text
        /// and refreshes.
        /// </summary>
        private void editSummaryBox2_Leave(object sender, EventArgs e)
        {
            if (MainCalendarPanel.SelecteEvent == null) return;
            if (editSummaryBox2.Text.Trim() == "")
                editSummaryBox2.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            if ((string)MainCalendarPanel.SelecteEvent.EventData.Summary == editSummaryBox2.Text)
            {
                editSummaryBox2.Visible = false;
                return;
            }
            MainCalendarPanel.RenameSummary(editSummaryBox2.Text);
            editSummaryBox2.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            editSummaryBox2.Visible = false;
            UpdateSelf();
        }

        /// <summary>
        /// Same commit logic for the all-day panel's title box.
        /// </summary>
        private void editSummaryBox1_Leave(object sender, EventArgs e)
        {
            if (HeaderCalendarPanel.SelecteEvent == null) return;
            if (editSummaryBox1.Text.Trim() == "")
                editSummaryBox1.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            if ((string)HeaderCalendarPanel.SelecteEvent.EventData.Summary == editSummaryBox1.Text)
            {
                editSummaryBox1.Visible = false;
                return;
            }
            HeaderCalendarPanel.RenameSummary(editSummaryBox1.Text);
            editSummaryBox1.Text = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
            editSummaryBox1.Visible = false;
            UpdateSelf();
        }

        /// <summary>
        /// Enter asks Panel2 of splitContainer1 to take focus, and when that succeeds the box's
        /// Leave handler commits the title.
        /// </summary>
        private void editSummaryBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Enter) return;
            this.splitContainer1.Panel2.Focus();
        }

        /// <summary>
        /// Same Enter handling for the all-day title box.
        /// </summary>
        private void editSummaryBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Enter) return;
            this.splitContainer1.Panel2.Focus();
        }

        private void editSummaryBox2_TextChanged(object sender, EventArgs e)
        {
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Runs the other way from the wheel handlers: the AutoScrollPosition setter takes a
        /// positive offset, so the scrollbar value is passed as it is.
        /// </summary>
        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            if (this.MainCalendarPanel != null)
                this.MainCalendarPanel.AutoScrollPosition = new Point(0, this.customScrollbar1.Value);
            if (this.listPannel != null)
                this.listPannel.AutoScrollPosition = new Point(0, this.customScrollbar1.Value);
        }

        /// <summary>
        /// Resizes the grid or list back to Panel1's width plus one scrollbar width, hiding it
        /// during the change; for the grid only the display length of the custom scrollbar is
        /// updated.
        /// </summary>
        private void CalendarBox_Resize(object sender, EventArgs e)
        {
            if (this.MainCalendarPanel != null)
            {
                this.customScrollbar1.DisplayLength = this.splitContainer2.Height;
                this.MainCalendarPanel.Visible = false;
                this.MainCalendarPanel.Size = this.splitContainer2.Panel1.Size;
                this.MainCalendarPanel.Width += SystemInformation.VerticalScrollBarWidth;
                this.MainCalendarPanel.Visible = true;
            }
            if (this.listPannel != null)
            {
                this.listPannel.Visible = false;
                this.listPannel.Size = this.splitContainer2.Panel1.Size;
                // Width is set from Panel1 plus the scrollbar width, the same widening CreatePanel
                // uses.
                this.listPannel.Width = this.splitContainer2.Panel1.Width + SystemInformation.VerticalScrollBarWidth;
                this.listPannel.Visible = true;

                this.customScrollbar1.Visible = listPannel.ShouldShowScrollbar();
                this.customScrollbar1.ContentLenth = listPannel.AutoScrollMinSize.Height;
                this.customScrollbar1.DisplayLength = listPannel.Height;
                this.customScrollbar1.Value = System.Math.Abs(this.listPannel.AutoScrollPosition.Y);
            }
        }

        #region Windows

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the designer's context menus; base.Dispose disposes the child
            // controls, including the panels currently shown.
            if (disposing && (components != null))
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.setAsAlldayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSummaryBox1 = new System.Windows.Forms.TextBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.editSummaryBox2 = new System.Windows.Forms.TextBox();
            this.customScrollbar1 = new Jalveren.BigCalendar.Controls.CustomScrollbar();
            this.contextMenuStripNoSelected = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newEventToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuNone = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStripNoSelected.SuspendLayout();
            this.contextMenuNone.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.ContextMenuStrip = this.contextMenuStrip;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Gray;
            this.splitContainer1.Panel1.Controls.Add(this.editSummaryBox1);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            this.splitContainer1.Panel1MinSize = 1;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(521, 380);
            this.splitContainer1.SplitterDistance = 53;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem1,
            this.cutToolStripMenuItem,
            this.toolStripMenuItem2,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.setAsAlldayToolStripMenuItem,
            this.forwardToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(150, 170);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.editToolStripMenuItem.Text = "Edit...";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Enabled = false;
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(149, 22);
            this.pasteToolStripMenuItem1.Text = "Paste";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(146, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(146, 6);
            // 
            // setAsAlldayToolStripMenuItem
            // 
            this.setAsAlldayToolStripMenuItem.Name = "setAsAlldayToolStripMenuItem";
            this.setAsAlldayToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.setAsAlldayToolStripMenuItem.Text = "Set as allday";
            this.setAsAlldayToolStripMenuItem.Click += new System.EventHandler(this.setAsAlldayToolStripMenuItem_Click);
            // 
            // forwardToolStripMenuItem
            // 
            this.forwardToolStripMenuItem.Name = "forwardToolStripMenuItem";
            this.forwardToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.forwardToolStripMenuItem.Text = "Forward...";
            this.forwardToolStripMenuItem.Click += new System.EventHandler(this.forwardToolStripMenuItem_Click);
            // 
            // editSummaryBox1
            // 
            this.editSummaryBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editSummaryBox1.Location = new System.Drawing.Point(62, 19);
            this.editSummaryBox1.Multiline = true;
            this.editSummaryBox1.Name = "editSummaryBox1";
            this.editSummaryBox1.Size = new System.Drawing.Size(43, 18);
            this.editSummaryBox1.TabIndex = 3;
            this.editSummaryBox1.Text = "New event";
            this.editSummaryBox1.Visible = false;
            this.editSummaryBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editSummaryBox1_KeyDown);
            this.editSummaryBox1.Leave += new System.EventHandler(this.editSummaryBox1_Leave);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.editSummaryBox2);
            this.splitContainer2.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.customScrollbar1);
            this.splitContainer2.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer2.Panel2MinSize = 17;
            this.splitContainer2.Size = new System.Drawing.Size(521, 326);
            this.splitContainer2.SplitterDistance = 503;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 3;
            // 
            // editSummaryBox2
            // 
            this.editSummaryBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editSummaryBox2.Location = new System.Drawing.Point(81, 67);
            this.editSummaryBox2.Multiline = true;
            this.editSummaryBox2.Name = "editSummaryBox2";
            this.editSummaryBox2.Size = new System.Drawing.Size(100, 14);
            this.editSummaryBox2.TabIndex = 2;
            this.editSummaryBox2.Text = "New event";
            this.editSummaryBox2.Visible = false;
            this.editSummaryBox2.TextChanged += new System.EventHandler(this.editSummaryBox2_TextChanged);
            this.editSummaryBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editSummaryBox2_KeyDown);
            this.editSummaryBox2.Leave += new System.EventHandler(this.editSummaryBox2_Leave);
            // 
            // customScrollbar1
            // 
            this.customScrollbar1.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(166)))), ((int)(((byte)(3)))));
            this.customScrollbar1.ContentLenth = 10;
            this.customScrollbar1.DisplayLength = 1;
            this.customScrollbar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customScrollbar1.Location = new System.Drawing.Point(0, 0);
            this.customScrollbar1.MinimumSize = new System.Drawing.Size(17, 15);
            this.customScrollbar1.Name = "customScrollbar1";
            this.customScrollbar1.Size = new System.Drawing.Size(17, 326);
            this.customScrollbar1.TabIndex = 0;
            this.customScrollbar1.ThemeName = "";
            this.customScrollbar1.Value = 0;
            this.customScrollbar1.Scroll += new System.EventHandler(this.customScrollbar1_Scroll);
            // 
            // contextMenuStripNoSelected
            // 
            this.contextMenuStripNoSelected.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newEventToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStripNoSelected.Name = "contextMenuStripNoSelected";
            this.contextMenuStripNoSelected.Size = new System.Drawing.Size(138, 48);
            // 
            // newEventToolStripMenuItem
            // 
            this.newEventToolStripMenuItem.Name = "newEventToolStripMenuItem";
            this.newEventToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.newEventToolStripMenuItem.Text = "New Event";
            this.newEventToolStripMenuItem.Click += new System.EventHandler(this.newEventToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // contextMenuNone
            // 
            this.contextMenuNone.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuNone.Name = "contextMenuNone";
            this.contextMenuNone.Size = new System.Drawing.Size(251, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem1.Text = "No active calendar is selected";
            // 
            // CalendarBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CalendarBox";
            this.Size = new System.Drawing.Size(521, 380);
            this.Resize += new System.EventHandler(this.CalendarBox_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStripNoSelected.ResumeLayout(false);
            this.contextMenuNone.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Sizes the scrollbar column to the system scrollbar width. Example: a split container 521
        /// wide with a 17-pixel scrollbar puts the splitter at 504.
        /// </summary>
        private void SetsplitContainer()
        {
            this.splitContainer2.Panel2MinSize = SystemInformation.VerticalScrollBarWidth;
            this.splitContainer2.SplitterDistance = this.splitContainer2.Width - SystemInformation.VerticalScrollBarWidth;
        }

        #endregion
        #endregion
    }
}
