/*
 * Draws a month grid of day cells, in rows of seven, into an off-screen bitmap, lays calendar
 * events out as coloured bars on it, and lets the user select, drag, create, paste, edit and
 * delete events. PrepareBmp sizes the bitmap and the cell view. DrawBackground paints the cells,
 * and DrawContent places bars through GetEventViewRects and CalcMonthEventRect. Those two share
 * rectViewList, so each new bar is pushed below the bars already placed, and they record
 * overflowing cells so that DrawMoreButton can label them. OnMouseDown picks a cell and an event,
 * OnMouseMove shifts a dragged event by whole days and sets isDirty, and OnMouseUp saves the event
 * when that flag is set.
 */
#region usings

using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization.iCalendar;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Core;

#endregion

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// Month-view panel. Row counts here come from CellList.Count / 7, so the cell list that
    /// BuildMonthList produces is expected to hold whole weeks.
    /// </summary>
    public class MonthCalendarPanel : BaseCalendarPanel
    {
        public const int MinCellWidth = 100;
        public const int MinCellHeight = 15;
        /// <summary>
        /// Minimum height of one week row; GetBounds multiplies it by the row count to get the
        /// smallest panel height.
        /// </summary>
        public const int MinMonthCellHeight = 80;
        public const int TitleHeight = 30;
        /// <summary>
        /// Height of the area at the top of each cell that event bars sit below; it is also passed
        /// to the view as its subtitle height.
        /// </summary>
        public const int SubTitleHeight = 20;
        public const int TimeWidth = 30;

        /// <summary>
        /// MoreButton entries for cells whose stacked events exceed the cell height; DrawMoreButton
        /// rebuilds it on each content draw.
        /// </summary>
        private ArrayList moreButtonList;
        /// <summary>
        /// Rectangles of the bars already placed in the current DrawContent pass;
        /// CalcMonthEventRect moves a new bar below any of these it intersects.
        /// </summary>
        private ArrayList rectViewList;

        /// <summary>
        /// Set by OnMouseMove when a drag actually moved an event to another day, and cleared by
        /// OnMouseUp after saving, so a plain click never writes the calendar.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// Builds the month around the current date; Start and End take the first and last cell
        /// dates, so BuildMonthList must leave CellList non-empty before they are read.
        /// </summary>
        public MonthCalendarPanel()
        {
            InitializeComponent();
            
            InternalCalendarView.View = ViewType.Month;
            InternalCalendarView.SelectedDate = DateTime.Now;
            InternalCalendarView.BuildMonthList();
            Start = InternalCalendarView.CellList[0].Date;
            End = InternalCalendarView.CellList[InternalCalendarView.CellList.Count - 1].Date;

            InternalCalendarView.IsTitleShow = false;
            InternalCalendarView.IsSubTitleShow = false;
            InternalCalendarView.SubTitleHeight = SubTitleHeight;

            this.moreButtonList = new ArrayList();
            this.rectViewList = new ArrayList();
        }
        /// <summary>
        /// Same setup as the parameterless constructor, but the month is built around dateValue.
        /// </summary>
        public MonthCalendarPanel(DateTime dateValue)
        {
            InitializeComponent();
            
            InternalCalendarView.View = ViewType.Month;
            InternalCalendarView.SelectedDate = dateValue;
            InternalCalendarView.BuildMonthList();
            Start = InternalCalendarView.CellList[0].Date;
            End = InternalCalendarView.CellList[InternalCalendarView.CellList.Count - 1].Date;

            InternalCalendarView.IsTitleShow = false;
            InternalCalendarView.IsSubTitleShow = false;
            InternalCalendarView.SubTitleHeight = SubTitleHeight;

            this.moreButtonList = new ArrayList();
            this.rectViewList = new ArrayList();
        }

       
        /// <summary>
        /// 准备绘图。根据控件的长度和高度，分配绘图对象的内存。
        /// </summary>
        public override void PrepareBmp()
        {
            // Loads the "MonthCalendar" theme renderers before any GetRender lookup in the drawing
            // methods.
            ThemeRender.LoadRenderList("MonthCalendar");

            Rectangle rect = GetBounds(this.Width, this.Height);
            // The bitmap is only reallocated when the bounds change, and the old one is disposed
            // first so its GDI resources are released.
            if (OffBmp.Width != rect.Width || OffBmp.Height != rect.Height)
            {
                OffBmp.Dispose();
                OffBmp = new Bitmap(rect.Width, rect.Height);
            }

            // The cell view is resized to the same bounds as the bitmap so that cell rectangles
            // line up with the pixels drawn.
            InternalCalendarView.Resize(rect.Width, rect.Height);
            base.PrepareBmp();
        }

        /// <summary>
        /// 计算控件的边界，高度不小于各行最小高度之和。
        /// </summary>
        private Rectangle GetBounds(int width, int height)
        {
            Rectangle rect = new Rectangle();
            rect.Width = width;
            rect.Height = height;
            int minHeight = MinMonthCellHeight * InternalCalendarView.CellList.Count / 7;
            if (height < minHeight) rect.Height = minHeight;
            return rect;
        }

        /// <summary>
        /// 绘制背景色
        /// </summary>
        protected override void DrawBackground()
        {
            GdiUtils offgi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, offgi);

            // For each cell: border, then selection highlight, then the day number. Days outside
            // the month get a dimmed background, and today uses the today font.
            foreach (CellView view in InternalCalendarView.CellList)
            {
                ThemeRender.GetRender("CellBorder").Render(view.Rect, offgi);

                if (view.IsSelected)
                    ThemeRender.GetRender("CellSelectedBackground").Render(view.Rect, offgi);

                // Week label plus Chinese calendar date; it is drawn only when the current
                // language is "Chinese".
                string strChineseDate = view.DisplayWeekValue + " " + ChineseCalendar.GetChineseDate(view.Date);

                if (!view.IsCurrentMonth)
                {
                    ThemeRender.GetRender("NotCurrentMonthBackground").Render(view.Rect, offgi);
                    ThemeRender.GetRender("CellFont").RenderBackNumber(view.DisplayValue, view.Rect, offgi);
                    
                    if (Languages.CurrentLanguage=="Chinese" )
                        ThemeRender.GetRender("CellChineseFont").RenderBackNumber(strChineseDate, view.Rect, offgi);
                }
                else
                {
                    if (view.IsToday)
                    {
                        ThemeRender.GetRender("CellTodayFont").RenderBackNumber(view.DisplayValue, view.Rect, offgi);
                        if (Languages.CurrentLanguage == "Chinese")
                            ThemeRender.GetRender("CellChineseFont").RenderBackNumber(strChineseDate, view.Rect, offgi);
                    }
                    else
                    {
                        ThemeRender.GetRender("CellFont").RenderBackNumber(view.DisplayValue, view.Rect, offgi);
                        if (Languages.CurrentLanguage == "Chinese")
                            ThemeRender.GetRender("CellChineseFont").RenderBackNumber(strChineseDate, view.Rect, offgi);
                    }
                }                
            }
            offgi.Dispose();
        }

        //计算CalendarEvent各天所占的Rect，并返回多天的行数。
        private int  GetEventViewRects(CalendarEvent ev)
        {
            ev.Rects.Clear();

            string title = "  " + (string)ev.EventData.Summary;

            iCalDateTime endTime = ev.ObjOccurrence.Period.EndTime;

            // For all-day events the period end is moved back one day so that the last covered day
            // is used instead of the following midnight.
            if (ev.EventData.IsAllDay) endTime = endTime.AddDays(-1);

            // Overlap test against [FirstDate, LastDate + 1 day); events that fail it keep an
            // empty Rects list.
            if (endTime >= (iCalDateTime)base.InternalCalendarView.FirstDate &&
                ev.ObjOccurrence.Period.StartTime < (iCalDateTime)base.InternalCalendarView.LastDate.AddDays(1))

            {
                if (ev.IsMulityDay == false)    //单天
                {
                    // For all-day events the end date is used as is, with one day added when start
                    // equals end so that the bar spans one cell. Timed events get one day added
                    // below so that the whole end day is covered; for example, a 10:00–11:00 event
                    // on the 5th gives a one-day span.
                    DateTime endDate = ev.EndDate;
                    if (ev.EventData.IsAllDay && ev.StartDate == ev.EndDate)
                    {
                        endDate = ev.EndDate.AddDays(1);
                    }

                    RectExtend re = (ev.EventData.IsAllDay) ? this.CalcMonthEventRect(ev.StartDate, endDate, title) : this.CalcMonthEventRect(ev.StartDate, endDate.AddDays(1), title);

                    // CalcMonthEventRect returns an empty rectangle (Y = 0) when the start cell
                    // lies past the grid, while a placed bar sits at least SubTitleHeight below a
                    // cell top, so this check drops such results.
                    if (re.Rect.Y >= 3)
                    {
                        ev.Rects.Add(re);
                    }
                }
                else   //多天
                {
                    // endRowTimes[1..] collects the start date of every later week row the event
                    // crosses. index starts at 1, so after the loop it equals the number of
                    // pieces.
                    DateTime dt = base.InternalCalendarView.CellList[0].Date;
                    int countRow = base.InternalCalendarView.CellList.Count / 7;
                    int index = 1;
                    DateTime[] endRowTimes = new DateTime[countRow + 1];
                    //求在ev.Start和ev.End中间包含几个星期的开始日。
                    for (int n = 0; n < countRow; n++)
                    {
                        DateTime d = dt.AddDays(7.0);
                        // d is the first day of the next row; it counts as a boundary when the
                        // event starts before d and is still running on d.
                        if (ev.ObjOccurrence.Period.StartTime.Date < d & endTime.Date >= d)
                        {
                            endRowTimes[index] = d;
                            index++;
                        }
                        dt = dt.AddDays(7);
                    }
                    // When the event runs past the grid, the last boundary collected is the day
                    // after the final row, so it is dropped to avoid a piece that begins outside
                    // the grid.
                    if (endTime.Date > InternalCalendarView.LastDate) index--;
                    dt = ev.ObjOccurrence.Period.StartTime.Date;
                    // A piece cannot begin before the first visible date, so the first piece
                    // starts at the grid start for events that began earlier.
                    if (dt < InternalCalendarView.FirstDate) dt = InternalCalendarView.FirstDate;
                    for (int n = 0; n < index; n++) //每个事件分割成几个小矩形。
                    {
                        RectExtend re;
                        if (n == 0)     //第一个小矩形。
                        {
                            // With no row boundary collected, one rectangle runs from dt through
                            // the last day inclusive.
                            if (index == 1)     //事件只有1天，但包括在2行中。
                            {
                                re = CalcMonthEventRect(dt, endTime.Date.AddDays(1), title);
                            }
                            else //跨2行以上。
                                re = this.CalcMonthEventRect(dt, endRowTimes[(n + 1)], title);
                        }
                        else if (n == index - 1) //最后1个小矩形。
                        {
                            // The last piece starts at the last boundary and runs through the end
                            // day inclusive.
                            re = this.CalcMonthEventRect(endRowTimes[n], endTime.Date.AddDays(1.0), title);
                        }
                        else  //中间的小矩形，跨整行的。
                        {
                            // Middle pieces cover exactly one full seven-day row.
                            re = this.CalcMonthEventRect(endRowTimes[n], endRowTimes[n].AddDays(7.0), title);
                        }
                        ev.Rects.Add(re);
                    }
                }
            }
            return ev.Rects.Count;
        }

        /// <summary>
        /// Adds a MoreButton for each cell whose EventHeight exceeds its height; MarkUsedHeight
        /// sets EventHeight to Height + 1 to signal this. Each label is 30 px wide, starts 40 px
        /// left of the cell's right edge and occupies the bottom MinCellHeight pixels. "More" is
        /// drawn right-aligned in gray Arial 8.
        /// </summary>
        private void DrawMoreButton()
        {
            this.moreButtonList.Clear();
            foreach (CellView view in InternalCalendarView.CellList)
            {
                if (view.EventHeight > view.Rect.Height)
                {
                    MoreButton btn = new MoreButton();
                    btn.date = view.Date;
                    btn.Rect.X = view.Rect.Right - 40;
                    btn.Rect.Y = view.Rect.Bottom - MinCellHeight;
                    btn.Rect.Width = 30;
                    btn.Rect.Height = MinCellHeight;
                    this.moreButtonList.Add(btn);
                }
            }

            StringFormat format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.Alignment = StringAlignment.Far;
            GdiUtils offgi = new GdiUtils(OffBmp);
            offgi.SetFont("Arial", 8);
            foreach (MoreButton btn in this.moreButtonList)
            {
                offgi.DrawString("More", btn.Rect, Color.Gray, format);
            }
        }

        #region 绘制控件
        /// <summary>
        /// 绘制控件前景内容
        /// </summary>
        protected override void DrawContent()
        {
            // The placement list and the per-cell overflow heights are reset so the layout is
            // rebuilt from scratch on every draw.
            this.rectViewList.Clear();
            InternalCalendarView.ClearCellViewEventHeight();

            //绘制多天和全天事件。
            foreach (CalendarEvent view in eventViewList)
            {
                if (view.EventData.IsAllDay || view.IsMulityDay)
                {
                    this.GetEventViewRects(view);
                    this.RenderEventView(view);
                }
            }

            //绘制单天事件。
            foreach (CalendarEvent view in this.eventViewList)
            {
                if (!view.EventData.IsAllDay && !view.IsMulityDay)
                {
                    this.GetEventViewRects(view);
                    this.RenderEventView(view);
                }
            }
            // Runs after every bar is placed because it reads the EventHeight values set during
            // placement.
            this.DrawMoreButton();
        }
        

        //计算单个事件在月视图中的Rect，包括类型。
        private RectExtend CalcMonthEventRect(DateTime startDate, DateTime endDate, string title)
        {
            GdiUtils g = new GdiUtils(OffBmp);
            
            CellView cellView = InternalCalendarView.CellList[0];
            
            int startCellIndex = (startDate - cellView.Date).Days;
            
            if (startCellIndex < 0) startCellIndex = 0;
            
            RectExtend rextend = new RectExtend();
            
            // A start index at or beyond the cell count returns a RectExtend with an empty
            // rectangle.
            if (startCellIndex < InternalCalendarView.CellList.Count & (startCellIndex >= 0))
            {
                cellView = InternalCalendarView.CellList[startCellIndex];
                Rectangle rect = new Rectangle();
                // The bar is inset 2 px from the cell's left edge and placed just below the cell's
                // subtitle area.
                rect.X = cellView.Rect.X + 2;
                rect.Y = cellView.Rect.Top + MonthCalendarPanel.SubTitleHeight;

                TimeSpan span = endDate - startDate;
                // The width is cell width times whole days minus 4; for example, a 100 px cell and
                // a 3-day span give 296. A negative span falls back to one cell width.
                if (span.TotalDays < 0)
                    rect.Width = cellView.Rect.Width;
                else
                    rect.Width = cellView.Rect.Width * (int)(span.TotalDays) - 4;

                // The height follows the measured text height and is capped at 25 px.
                rect.Height = g.GetStringHeight("  " + title, rect);
                if (rect.Height > 25)
                    rect.Height = 25;
                MarkUsedHeight(cellView, rect.Height + 2, (int)(span.TotalDays));

                rextend.Rect = rect;
                rextend.StartCellIndex = startCellIndex;
                // EndCellIndex is start plus the day difference, clamped to the range
                // [StartCellIndex, Count - 1].
                rextend.EndCellIndex = startCellIndex + (endDate - startDate).Days;
                if (rextend.EndCellIndex < rextend.StartCellIndex)
                    rextend.EndCellIndex = rextend.StartCellIndex;
                if (!(rextend.EndCellIndex < InternalCalendarView.CellList.Count))
                    rextend.EndCellIndex = InternalCalendarView.CellList.Count - 1;

                // Each earlier bar that this one intersects moves it to 2 px below that bar.
                // OutOfRange becomes true once the bar's bottom passes the bottom of its start
                // cell.
                foreach (Rectangle r in this.rectViewList)
                {
                    if (r.IntersectsWith(rextend.Rect))
                    {
                        rextend.Rect.Y = r.Bottom + 2;
                        rextend.OutOfRange = rextend.Rect.Bottom > cellView.Rect.Bottom;
                    }
                }
                // Uses the bar's absolute bottom, so every spanned cell whose bottom it passes is
                // flagged for a More label.
                MarkUsedHeight(cellView, rextend.Rect.Bottom, (int)span.TotalDays);

                // Overflowing bars are not recorded, so they do not push later bars further down.
                if (!rextend.OutOfRange)
                    this.rectViewList.Add(rextend.Rect);
                g.Dispose();
            }
            return rextend;
        }

        /// <summary>
        /// For totalDays cells starting at c, sets EventHeight to Rect.Height + 1 on any cell whose
        /// bottom lies above the given y. That is just enough for DrawMoreButton's test. Cells past
        /// the end of the list, or a totalDays of zero or less, are skipped.
        /// </summary>
        private void MarkUsedHeight(CellView c, int height, int totalDays)
        {
            int cellIndex = InternalCalendarView.CellList.IndexOf(c);

            for (int index = 0; index < totalDays; index++)
            {
                if (index + cellIndex < InternalCalendarView.CellList.Count)
                {
                    CellView view = InternalCalendarView.CellList[index + cellIndex];
                    if (height > view.Rect.Bottom)
                        view.EventHeight = view.Rect.Height + 1;
                }
            }
        }

        //合起来呈现CalendarEvent所有的Rect。
        private void RenderEventView(CalendarEvent eventView)
        {
            // Draws every piece produced by GetEventViewRects for this event.
            foreach (RectExtend re in eventView.Rects)
            {
                this.RenderPartlyEventView(eventView, re);
            }
        }

        //绘制CalendarEvent单个的Rect(包含类型)。
        private void RenderPartlyEventView(CalendarEvent eventView, RectExtend re)
        {
            // Overflowing pieces are not drawn; the cell's More label stands in for them.
            if (re.OutOfRange) return;

            Color color;
            GdiUtils offgi = new GdiUtils(OffBmp);
            // A 6×6 square offset (1, 5) from the bar's top-left corner holds the event's dot.
            Rectangle rect = re.Rect;
            rect.Offset(1, 5);
            rect.Width = 6;
            rect.Height = 6;
            // A selected event uses the selection theme and a white dot, whatever kind of event it
            // is.
            if (eventView.IsSelected)
            {
                ThemeRender.GetRender("SelectedEventBackground").Render(re.Rect, offgi);
                ThemeRender.GetRender("SelectedEventFont").Render("  " + (string)eventView.EventData.Summary, re.Rect, offgi);
                offgi.DrawDot(rect, Color.White);
            }
            else
            {
                if (eventView.EventData.IsAllDay || eventView.IsMulityDay)
                {
                    // The shared theme renderer's BackColor is swapped to the event colour just
                    // for this bar and then restored. The dot is drawn in the restored theme
                    // colour.
                    BackgroundRender renderG = ThemeRender.GetRender("AllDayEventBackground") as BackgroundRender;
                    color = renderG.BackColor;
                    renderG.BackColor = eventView.Color;
                    renderG.Render(re.Rect, offgi);
                    renderG.BackColor = color;
                    ThemeRender.GetRender("AllDayEventFont").Render("   " + (string)eventView.EventData.Summary, re.Rect, offgi);
                    offgi.DrawDot(rect, color);
                }
                else
                {
                    BackgroundRender renderG = ThemeRender.GetRender("EventBackground") as BackgroundRender;
                    color = renderG.BackColor;
                    renderG.BackColor = eventView.Color;
                    renderG.Render(re.Rect, offgi);
                    renderG.BackColor = color;
                    ThemeRender.GetRender("EventFont").Render("  " + (string)eventView.EventData.Summary, re.Rect, offgi);
                    offgi.DrawDot(rect, color);
                }
            }
            offgi.Dispose();
        }
        #endregion

        #region Events


        /// <summary>
        /// Zero-sized client areas are ignored. The height comes from Parent, so a parent is
        /// required, and GetBounds may grow it to the minimum row height, making the panel taller
        /// than its parent. Setting Width or Height raises another resize before the bitmap is
        /// rebuilt and shown.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (ClientRectangle.Width < 1 || ClientRectangle.Height < 1) return;
            
            int height = this.Parent.Height;
            Rectangle rect = GetBounds(this.Width, height);
            if (rect.Width != this.Width)
            {
                this.Width = rect.Width;
            }
            if (rect.Height != this.Height)
            {
                this.Height = rect.Height;
            }
            PrepareBmp();
            DrawBmptoWindow();
            base.OnResize(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// 按Del键来删除一个事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only Delete is handled; other keys are not forwarded to the base class.
            switch (e.KeyData)
            {
                case Keys.Delete:
                    DeleteCalendarEvent();
                    break;
            }
        }

        /// <summary>
        /// 粘贴一个新的事件。
        /// </summary>
        /// <param name="eventData"></param>
        /// <param name="destCalendar"></param>
        public override void PasteEventAtPoint(Event eventData, CalendarInfo destCalendar)
        {
            /*
			 * 区分新建和粘贴
			 * 当我们new一个event时，始终要为其分配新guid，不可从老事件拷贝.
			 */
            Debug.Print("event count is {0} ", destCalendar.CalObject.Events.Count);
            // Only the date part of the clicked cell is used.
            DateTime usingDate = mouseoperate.Date.Date;
            Event newVEvent = eventData.Copy();
            newVEvent.UID = System.Guid.NewGuid().ToString();
            newVEvent.Start.Value = usingDate.Date+eventData.DTStart.TimeOfDay ;
            newVEvent.End.Value = newVEvent.Start.Value + (TimeSpan)eventData.Duration;
            destCalendar.CalObject.AddChild(newVEvent);
            Debug.Print("added event count is {0} ", destCalendar.CalObject.Events.Count);
            destCalendar.CalObject.SaveToIcs();
            CalendarManager.Instance().BuildCalendarCollection();
            SelectablePanel.RefreshiCalendar();
        }

        /// <summary>
        /// With an event selected it opens the edit dialog. Otherwise, if the selected calendar is
        /// active and allows creation, it builds an event at 08:00 on the clicked date, 30 minutes
        /// long, with a localized summary and the calendar's colour. The occurrence is taken as the
        /// first one returned for the start time.
        /// </summary>
        public override void NewEventAtPoint()
        {
            if (mouseoperate.SelectedEventView != null)   //双击选中的事件，是编辑事件。
            {
                FormEventEdit frmContent = new FormEventEdit(mouseoperate.SelectedEventView, true);
                frmContent.ShowDialog();
            }
            else  //双击空白处，是新建事件。
            {
                if (CalendarManager.SelectedCalendar != null && CalendarManager.SelectedCalendar.IsActive)	//用户选择了一个激活的iCalendar。       
                {
                    if (CalendarManager.SelectedCalendar.CanCreateEvent)
                    {

                        CalendarEvent ObjCalendarEvent = new CalendarEvent();
                        ObjCalendarEvent.IsMulityDay = false;
                        ObjCalendarEvent.EventData = CalendarManager.SelectedCalendar.CalObject.CreateEvent();
                        ObjCalendarEvent.EventData.Start = mouseoperate.Date.Date.AddHours(8);
                        ObjCalendarEvent.EventData.End = ObjCalendarEvent.EventData.Start.AddMinutes(30);
                        ObjCalendarEvent.Color = CalendarManager.SelectedCalendar.Color;
                        Text summary = new Text();
                        summary.Value = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
                        ObjCalendarEvent.EventData.Summary = summary;//"新建事件";
                        ObjCalendarEvent.ObjCalendarInfo = CalendarManager.SelectedCalendar;
                        ObjCalendarEvent.ObjOccurrence = ObjCalendarEvent.EventData.GetOccurrences(ObjCalendarEvent.EventData.Start)[0];
                    }
                }
            }

            // Saving and refreshing happen after either branch whenever the selected calendar
            // allows creation.
            if (CalendarManager.SelectedCalendar!=null)
            {
                if (CalendarManager.SelectedCalendar.CanCreateEvent)
                {
                    CalendarManager.SelectedCalendar.CalObject.SaveToIcs();
                    SelectablePanel.RefreshiCalendar();
                }
            }

            // Listeners are notified with SenderType.WeekPanel and no item.
            if (ItemChanged != null)
            {
                ItemChanged(SenderType.WeekPanel, null);
            }

            //以上代码为了动态呈现修改。
            this.UpdateSelf();
        }

        /// <summary>
        /// Right-button double-clicks do nothing. Otherwise it edits the event selected by the
        /// preceding mouse-down, or creates an event at 08:00 for 30 minutes as NewEventAtPoint
        /// does, saving and refreshing only when one is created.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            bool updateSelf = false;
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                //在前面鼠标单击事件里已经选中CalendarEvent了。
                if (this.mouseoperate.SelectedEventView != null)   //双击选中的事件，是编辑事件。
                {
                    updateSelf = EditCalendarEvent();
                }
                else  //双击空白处，是新建事件。
                {
                    if (CalendarManager.SelectedCalendar!=null && CalendarManager.SelectedCalendar.IsActive)	//用户选择了一个激活的iCalendar。       
                    {
                        if (CalendarManager.SelectedCalendar.CanCreateEvent)
                        {
                            CalendarEvent ObjCalendarEvent = new CalendarEvent();
                            ObjCalendarEvent.IsMulityDay = false;
                            ObjCalendarEvent.EventData = CalendarManager.SelectedCalendar.CalObject.CreateEvent();

                            ObjCalendarEvent.EventData.Start = mouseoperate.Date.Date.AddHours(8);

                            ObjCalendarEvent.EventData.End = ObjCalendarEvent.EventData.Start.AddMinutes(30);
                            ObjCalendarEvent.Color = CalendarManager.SelectedCalendar.Color;
                            Text summary = new Text();
                            summary.Value = Languages.GetResString("CCalendarCalendarBoxNewEventMenuItem");
                            ObjCalendarEvent.EventData.Summary = summary;//"新建事件";
                            ObjCalendarEvent.ObjCalendarInfo = CalendarManager.SelectedCalendar;
                            ObjCalendarEvent.ObjOccurrence = ObjCalendarEvent.EventData.GetOccurrences(ObjCalendarEvent.EventData.Start)[0];
                            CalendarManager.SelectedCalendar.CalObject.SaveToIcs();
                            SelectablePanel.RefreshiCalendar();
                        }
                    }
                }
                if (ItemChanged != null)
                {
                    ItemChanged(SenderType.WeekPanel, null);
                }
                //以上代码为了动态呈现修改。
                this.UpdateSelf();
            }
        }

        /// <summary>
        /// Recomputes IsSelected on each cell from the pointer position and moves mouseoperate.Date
        /// to the hit cell. SelectedDateChanged is raised only when that date changed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (onClick != null) onClick(this, e);

            bool datevaluechanged = false;
            foreach (CellView view in InternalCalendarView.CellList)
            {
                view.IsSelected = view.Rect.Contains(e.Location);
                if (view.IsSelected )
                {
                    if (mouseoperate.Date != view.Date)
                    {
                        datevaluechanged = true;

                    }
                    mouseoperate.Date = view.Date;
                }
            }

            if (datevaluechanged)
            {
                if (SelectedDateChanged != null)
                {
                    SelectedDateChanged(SenderType.MonthPanel, mouseoperate.Date.Date);
                }
            }

            // Cleared before the hit test so that clicking empty space deselects. If several bars
            // contain the point, the last one in eventViewList becomes the selection and arms a
            // drag.
            mouseoperate.SelectedEventView = null;
            foreach (CalendarEvent view in this.eventViewList)
            {

                view.IsSelected = view.PtInTheView(e.Location);
                if (view.IsSelected)
                {
                    mouseoperate.Operate = OperationOfMouse.drag;
                    mouseoperate.Location = e.Location;
                    mouseoperate.SelectedEventView = view;
                }
            }
            // Raised on every mouse-down, with null when no event was hit.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(SenderType.MonthPanel, this.mouseoperate.SelectedEventView);
            }


            this.PrepareBmp();
            this.DrawBmptoWindow();
        }
 
        public override void GotoNextPeriod()
        {
            base.GotoNextPeriod();
        }

        public override void DrawBmptoWindow()
        {

            base.DrawBmptoWindow();
        }

        /// <summary>
        /// Runs only while the left button is held on a selected event whose calendar allows
        /// creation. When the pointer enters a cell with another date, the occurrence's start and
        /// end shift by the day difference; dragging from the 5th to the 8th moves 10:00–11:00 on
        /// the 5th to the 8th.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left)
            { return; }

      
            if (e.Button == MouseButtons.Left)
            {
                if (this.mouseoperate.SelectedEventView != null)
                {
                    if (!this.mouseoperate.SelectedEventView.ObjCalendarInfo.CanCreateEvent) return;
                    if (this.mouseoperate.Operate == OperationOfMouse.drag)
                    {
                        foreach (CellView view in InternalCalendarView.CellList)
                        {
                            if (view.Rect.Contains(e.Location))
                            {
                                if (view.Date != this.mouseoperate.Date)
                                {
                                    this.mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime = this.mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime
                                         +view.Date.Subtract(this.mouseoperate.Date);


                                    this.mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime = this.mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime
                                       + view.Date.Subtract(this.mouseoperate.Date);

                                        // The shifted period is copied into the event's own Start
                                        // and End, then DTStamp and Last-Modified are stamped in
                                        // UTC.
                                        this.mouseoperate.SelectedEventView.EventData.Start.Value = this.mouseoperate.SelectedEventView.ObjOccurrence.Period.StartTime.Value ;

                                        this.mouseoperate.SelectedEventView.EventData.End.Value = this.mouseoperate.SelectedEventView.ObjOccurrence.Period.EndTime.Value ;


                                        
                                        this.mouseoperate.SelectedEventView.EventData.DTStamp.IsUniversalTime = true;
                                        this.mouseoperate.SelectedEventView.EventData.DTStamp.Value = DateTime.Now.ToUniversalTime();

                                        // An event without a Last-Modified property gets one
                                        // created before it is assigned.
                                        if (this.mouseoperate.SelectedEventView.EventData.Last_Modified == null)
                                        {
                                            this.mouseoperate.SelectedEventView.EventData.Last_Modified = new iCalDateTime();
                                        }
                                        this.mouseoperate.SelectedEventView.EventData.Last_Modified.IsUniversalTime = true;
                                        this.mouseoperate.SelectedEventView.EventData.Last_Modified.Value = DateTime.Now.ToUniversalTime();

                                    // Later moves measure from the new cell, so each day is
                                    // applied once.
                                    this.mouseoperate.Date = view.Date;
                                    this.mouseoperate.Operate = OperationOfMouse.drag;
                                    this.isDirty = true;
                                    this.PrepareBmp();
                                    base.DrawBmptoWindow();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no operation active the call just goes to the base class. A right-button release
        /// returns early, leaving the operation state and base handling untouched. Otherwise the
        /// drag ends, and a moved event is saved through its occurrence's component and the view is
        /// refreshed.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mouseoperate.Operate == OperationOfMouse.none)
            {
                base.OnMouseUp(e);
            }
            else
            {
                if (e.Button == MouseButtons.Right) return;
                this.mouseoperate.Operate = OperationOfMouse.none;
                if (mouseoperate.SelectedEventView != null)
                {
                    if ( this.mouseoperate.SelectedEventView.CanCreateEvent )
                    {
                        if (this.isDirty)
                        {
                            // The occurrence's component is the underlying event whose Start and
                            // End were updated during the drag.
                            Event ev = (Event)mouseoperate.SelectedEventView.ObjOccurrence.Component;
                            mouseoperate.SelectedEventView.ObjCalendarInfo.CalObject.SaveEvent(ev, false);
                            this.isDirty = false;
                            SelectablePanel.RefreshiCalendar();
                        }
                    }
                    
                }
                base.OnMouseUp(e);
            }
        }
        /// <summary>
        /// Releases the designer component container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the empty component container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
