using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Print;

namespace Jalveren.BigCalendar.Forms
{
    /// <summary>
    /// 大日历窗口：中间是CalendarBox，左边是小日历、日历列表和待办
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Set to the newest instance in the constructor and reset to null in FormClosed.
        /// </summary>
        public static MainForm MooCalendar = null;

        #region windows
        private ToolStrip toolStrip;
        private ToolStripButton btnToday;
        private ToolStripButton btnPrevious;
        private ToolStripButton btnNext;
        private ToolStripButton btnDay;
        private ToolStripButton btnWeek;
        private ToolStripButton btnMonth;
        private ToolStripButton btnList;
        private ToolStripButton btnNewEvent;
        private ToolStripButton btnPrint;
        private ToolStripTextBox txtSearch;
        private ToolStripButton btnSearch;
        private Panel panelLeft;
        private MonthCalendarWidget monthCalendarWidget;
        private CalendarListBox calendarListBox;
        private Panel panelTodo;
        private TodoPanel todoPanel;
        private CustomScrollbar todoScrollbar;
        private CalendarBox calendarBox;
        private PrintDocument printDocument;
        #endregion

        public MainForm()
        {
            InitializeComponent();
            MooCalendar = this;

            calendarBox.Calendars = CalendarManager.Instance();
            calendarBox.SelectedDateChanged += calendarBox_SelectedDateChanged;
            calendarBox.SelectedItemChanged += calendarBox_SelectedItemChanged;
            monthCalendarWidget.SelecteDateChanged += monthCalendarWidget_SelecteDateChanged;
            calendarListBox.CalendarsChanged += calendarListBox_CalendarsChanged;
            calendarListBox.SelectedChanged += calendarListBox_SelectedChanged;
            todoPanel.AutoScrollPositionChange += todoPanel_AutoScrollPositionChange;
            // Keeps the custom bar in step after wheel scrolling. AutoScrollPosition reads back as
            // negative coordinates when scrolled down, hence Math.Abs.
            todoPanel.MouseWheel += delegate { todoScrollbar.Value = Math.Abs(todoPanel.AutoScrollPosition.Y); };
            // Runs after all handlers are attached, so the first list load reaches
            // calendarListBox_CalendarsChanged.
            RefreshData();
        }

        /// <summary>
        /// 日历数据在窗口外改变后刷新：日历列表重读，经CalendarsChanged重建日历集合，刷新大日历和待办
        /// </summary>
        public void RefreshData()
        {
            calendarListBox.ShowConfig();
        }

        #region 控件联动
        private void calendarListBox_CalendarsChanged(object sender, EventArgs e)
        {
            // The collection is rebuilt first because the next line hands CalendarBox the
            // CalendarCollection as it stands afterwards.
            CalendarManager.Instance().BuildCalendarCollection();
            calendarBox.SetCalendarCollection(CalendarManager.Instance().CalendarCollection);
            todoPanel.SetCalendars(calendarListBox.GetSelectedCalendar());
        }

        //选中的日历是新建事件的默认日历
        private void calendarListBox_SelectedChanged(object sender, EventArgs e)
        {
            // With nothing selected, the previous default calendar is left unchanged.
            if (CalendarManager.SelectedCalendar != null)
                CalendarManager.Instance().SetDefaultCalendar(CalendarManager.SelectedCalendar);
        }

        private void calendarBox_SelectedItemChanged(object sender, object e)
        {
            // e arrives as object; anything other than a CalendarEvent, including null, leaves the
            // list's selection alone.
            CalendarEvent item = e as CalendarEvent;
            if (item != null)
                calendarListBox.SelectCalendar(item.ObjCalendarInfo.CalObject.iCalObject);
        }

        //待办列表比容器宽出系统滚动条，由自绘滚动条滚动（同CalendarListBox）
        private void panelTodo_Resize(object sender, EventArgs e)
        {
            todoPanel.Size = new Size(panelTodo.Width + SystemInformation.VerticalScrollBarWidth, panelTodo.Height);
        }

        private void todoPanel_AutoScrollPositionChange(object sender, EventArgs e)
        {
            // Content length, visible length and position are all copied from the panel, and the
            // custom bar shows only when the content is taller than the panel.
            todoScrollbar.ContentLenth = todoPanel.AutoScrollMinSize.Height;
            todoScrollbar.DisplayLength = todoPanel.Height;
            todoScrollbar.Value = Math.Abs(todoPanel.AutoScrollPosition.Y);
            todoScrollbar.Visible = todoPanel.AutoScrollMinSize.Height > todoPanel.Height;
        }

        private void todoScrollbar_Scroll(object sender, EventArgs e)
        {
            // The setter takes a positive Y to scroll down, although the getter returns it
            // negated.
            todoPanel.AutoScrollPosition = new Point(0, todoScrollbar.Value);
        }

        private void calendarBox_SelectedDateChanged(object sender, object e)
        {
            // e must be a boxed DateTime; any other type throws on unboxing.
            monthCalendarWidget.SelectedDate = ((DateTime)e).Date;
        }

        private void monthCalendarWidget_SelecteDateChanged(object sender, EventArgs e)
        {
            // The comparison keeps the two controls from passing the same date back and forth:
            // CalendarBox is assigned only when the day actually differs.
            if (calendarBox.SelectedDate.Date != monthCalendarWidget.SelectedDate.Date)
                calendarBox.SelectedDate = monthCalendarWidget.SelectedDate.Date;
        }
        #endregion

        #region 工具栏
        private void btnToday_Click(object sender, EventArgs e)
        {
            // Only the widget is set here; CalendarBox receives the date solely through the
            // widget's SelecteDateChanged handler.
            monthCalendarWidget.SelectedDate = DateTime.Today;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            calendarBox.GotoPreviousPeriod();
            // After paging, the widget takes the date from the header panel's view, so the
            // left-hand month follows the new period.
            monthCalendarWidget.SelectedDate = calendarBox.headerPanel1.InternalCalendarView.SelectedDate;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            calendarBox.GotoNextPeriod();
            monthCalendarWidget.SelectedDate = calendarBox.headerPanel1.InternalCalendarView.SelectedDate;
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            // DealEditSummary is called before every action that changes or leaves the current
            // view: also before search, new event, print and closing.
            calendarBox.DealEditSummary();
            // The view type comes from the button's Tag, set in InitializeComponent; a sender
            // without a ViewType Tag would throw on the cast.
            calendarBox.CalendarViewType = (ViewType)((ToolStripItem)sender).Tag;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            calendarBox.DealEditSummary();
            calendarBox.UpdateSearchResult(txtSearch.Text.Trim(), CalendarManager.Instance());
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same path as a click on the search button.
            if (e.KeyCode == Keys.Enter)
                btnSearch.PerformClick();
        }

        private void btnNewEvent_Click(object sender, EventArgs e)
        {
            calendarBox.DealEditSummary();
            // Opens for the CalendarBox's selected date; data is reloaded only when the dialog
            // returns OK.
            using (FormEventEdit form = new FormEventEdit(calendarBox.SelectedDate, true))
                if (form.ShowDialog() == DialogResult.OK)
                    RefreshData();
        }

        //打印预览所选的月份，左边勾选要打印的日历
        private void btnPrint_Click(object sender, EventArgs e)
        {
            calendarBox.DealEditSummary();
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                // The checkable calendar list is docked inside the preview dialog. Each check
                // change invalidates the preview, which makes printDocument_PrintPage run again.
                CalendarListView listView = new CalendarListView(true);
                listView.Dock = DockStyle.Left;
                listView.CheckedChanged += delegate { dlg.PrintPreviewControl.InvalidatePreview(); };
                dlg.Controls.Add(listView);
                dlg.Document = printDocument;
                dlg.ShowDialog(this);
            }
            // Reloads once the preview dialog has closed, however it was closed.
            RefreshData();
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Prints the month that contains the CalendarBox's selected date.
            DateTime month = calendarBox.SelectedDate;
            PrintMonthView monthView = new PrintMonthView(month.Year, month.Month, CalendarManager.Instance(), true, false,
                Setting.Instance().ObjGeneralSetting.IsStartFromSunday, true);
            //纸张方向和页边距取自本页的区域
            Rectangle page = e.PageBounds, margin = e.MarginBounds;
            // Landscape is inferred when the page is wider than it is tall, and MarginBounds is
            // turned into four distances from the page edges. Example: an 850×1100 page with
            // margins at (100, 100), size 650×900, gives Margins(100, 100, 100, 100).
            monthView.DrawMonthView(e.Graphics, page.Width > page.Height, 1,
                new Margins(margin.Left, page.Right - margin.Right, margin.Top, page.Bottom - margin.Bottom), e);
        }
        #endregion

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Subscribed here and removed in FormClosed, so the manager keeps no handler pointing
            // at a closed form.
            CalendarManager.Instance().CalendarListSyncEvent += CalendarManager_SyncEvent;
            CalendarManager.Instance().CalendarSyncEvent += CalendarManager_SyncEvent;
        }

        //同步线程持有日历列表的锁时发出：在窗口的线程上刷新，不等待
        private void CalendarManager_SyncEvent(object sender, EventArgs e)
        {
            // Events arriving after the form is disposed are dropped.
            if (!IsDisposed)
                BeginInvoke((MethodInvoker)RefreshData);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            calendarBox.DealEditSummary();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CalendarManager.Instance().CalendarListSyncEvent -= CalendarManager_SyncEvent;
            CalendarManager.Instance().CalendarSyncEvent -= CalendarManager_SyncEvent;
            // Cleared last, after the handlers are removed.
            MooCalendar = null;
        }

        /// <summary>
        /// Builds the controls in code. The four view buttons share btnView_Click and carry their
        /// ViewType in Tag. Docking goes in reverse order of addition: toolStrip, added last, takes
        /// the top, panelLeft the left, and calendarBox fills the rest. In panelLeft,
        /// monthCalendarWidget and calendarListBox stack at the top and panelTodo fills the space
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.btnToday = new ToolStripButton(Languages.GetResString("CCalendarMainFormToday"));
            this.btnPrevious = new ToolStripButton(Languages.GetResString("CCalendarMainFormPrevious"));
            this.btnNext = new ToolStripButton(Languages.GetResString("CCalendarMainFormNext"));
            this.btnDay = new ToolStripButton(Languages.GetResString("CCalendarMainFormDay"));
            this.btnWeek = new ToolStripButton(Languages.GetResString("CCalendarMainFormWeek"));
            this.btnMonth = new ToolStripButton(Languages.GetResString("CCalendarMainFormMonth"));
            this.btnList = new ToolStripButton(Languages.GetResString("CCalendarMainFormList"));
            this.btnNewEvent = new ToolStripButton(Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem"));
            this.btnPrint = new ToolStripButton(Languages.GetResString("CCalendarMainFormPrint"));
            this.txtSearch = new ToolStripTextBox();
            this.btnSearch = new ToolStripButton(Languages.GetResString("CCalendarMainFormSearch"));
            this.panelLeft = new Panel();
            this.monthCalendarWidget = new MonthCalendarWidget();
            this.calendarListBox = new CalendarListBox();
            this.panelTodo = new Panel();
            this.todoPanel = new TodoPanel();
            this.todoScrollbar = new CustomScrollbar();
            this.calendarBox = new CalendarBox();
            this.printDocument = new PrintDocument();
            this.toolStrip.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelTodo.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.btnToday, this.btnPrevious, this.btnNext, new ToolStripSeparator(),
            this.btnDay, this.btnWeek, this.btnMonth, this.btnList, new ToolStripSeparator(),
            this.btnNewEvent, this.btnPrint, new ToolStripSeparator(), this.txtSearch, this.btnSearch});
            this.btnToday.Click += new EventHandler(this.btnToday_Click);
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnDay.Tag = ViewType.Day;
            this.btnDay.Click += new EventHandler(this.btnView_Click);
            this.btnWeek.Tag = ViewType.Week;
            this.btnWeek.Click += new EventHandler(this.btnView_Click);
            this.btnMonth.Tag = ViewType.Month;
            this.btnMonth.Click += new EventHandler(this.btnView_Click);
            this.btnList.Tag = ViewType.List;
            this.btnList.Click += new EventHandler(this.btnView_Click);
            this.btnNewEvent.Click += new EventHandler(this.btnNewEvent_Click);
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.txtSearch.Size = new Size(150, 25);
            this.txtSearch.TextBox.MinimumSize = new Size(150, 0); //Mono的工具栏按首选宽度排列，文本框的首选宽度为0
            this.txtSearch.KeyDown += new KeyEventHandler(this.txtSearch_KeyDown);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // panelLeft: 小日历、日历列表、待办
            // 
            this.monthCalendarWidget.Dock = DockStyle.Top;
            this.monthCalendarWidget.Height = MonthCalendarWidget.WidgetUnitHeight;
            this.calendarListBox.Dock = DockStyle.Top;
            this.calendarListBox.Height = 200;
            this.calendarListBox.Title = Languages.GetResString("CCalendarMainFormCalendars");
            this.todoScrollbar.Dock = DockStyle.Right;
            this.todoScrollbar.Width = 17;
            this.todoScrollbar.ThemeName = "CalendarListScrollbar";
            this.todoScrollbar.Scroll += new EventHandler(this.todoScrollbar_Scroll);
            this.panelTodo.Controls.AddRange(new Control[] { this.todoScrollbar, this.todoPanel });
            this.panelTodo.Dock = DockStyle.Fill;
            this.panelTodo.Resize += new EventHandler(this.panelTodo_Resize);
            this.panelLeft.Controls.AddRange(new Control[] { this.panelTodo, this.calendarListBox, this.monthCalendarWidget });
            this.panelLeft.Dock = DockStyle.Left;
            this.panelLeft.Width = 200;
            // 
            // calendarBox, printDocument
            // 
            this.calendarBox.Dock = DockStyle.Fill;
            this.printDocument.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.AddRange(new Control[] { this.calendarBox, this.panelLeft, this.toolStrip });
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Languages.GetResString("CCalendarMainFormText");
            this.Load += new EventHandler(this.MainForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelTodo.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
