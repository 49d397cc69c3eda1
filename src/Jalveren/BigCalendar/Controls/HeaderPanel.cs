/*
 * Draws the header strip above the calendar views into an off-screen bitmap, with a different
 * layout for each view type: a month title, a week row of day names with optional weather icons, a
 * day label, or the date-range bar used by the list and search views. An internal CalendarView
 * supplies the header cells and titles. OnResize fixes the strip height for the current view,
 * resizes those cells and redraws. In week view, mouse hover and move hit-test the day columns and
 * show a weather tip for days that have weather data. In list view, clicks on the from/to boxes
 * open a date picker whose choice updates the range, and the OK box raises ConfirmEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Jalveren.BigCalendar.Core;
using DesktopiCalendar.Logic;
using DDay.iCal;
using DesktopiCalendar.Kernel;

namespace Jalveren.BigCalendar.Controls 
{
	public class HeaderPanel : GControl 
    {
        #region Fields

        /// <summary>
        /// Supplies header cell rectangles, day names and the year-month title; the drawing and
        /// mouse methods resize it, and for week view switch it, before reading it.
        /// </summary>
        public CalendarView InternalCalendarView;
        private ViewType view;
        /// <summary>
        /// One-based index of the week column whose weather tip is showing; 0 means no tip, so
        /// column 0 is stored as 1.
        /// </summary>
        private int dayIndex = 0;

        #endregion

        #region Properties

        public DateTime FromDate
        {
            get { return fromDate; }
        }

        public DateTime ToDate
        {
            get { return toDate; }
        }

        public ViewType View
        {
            get
            {
                return view;
            }
            set
            {
                // Changing the view runs OnResize, which sets the height for the new view and
                // rebuilds the bitmap; assigning the same view does nothing.
                if (view != value)
                {
                    view = value;
                    this.OnResize(null);
                }
            }
        }
        #endregion

        #region For list
        /// <summary>
        /// Start and end of the list range shown in the from/to boxes; the picker handlers keep
        /// fromDate no later than toDate. They start with the current time of day, but only the
        /// short date is shown.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now.AddDays(6);

        /// <summary>
        /// Layout rectangles for the list-view bar; DrawListHeader computes them and OnMouseClick
        /// hit-tests them, so clicks match the boxes only after the list header has been drawn at
        /// the current width.
        /// </summary>
        private Rectangle fromRect = new Rectangle();
        private Rectangle toRect = new Rectangle();
        private Rectangle fromDateRect = new Rectangle();
        private Rectangle toDateRect = new Rectangle();
        private Rectangle fromDateIconRect = new Rectangle();
        private Rectangle toDateIconRect = new Rectangle();
        private Rectangle fromDateTextRect = new Rectangle();
        private Rectangle toDateTextRect = new Rectangle();
        private Rectangle btnOkRect = new Rectangle();
        private Rectangle titleRect = new Rectangle();
        public event ConfirmEventHandler ConfirmEvent = null;
        /// <summary>
        /// Optional images for the date-box icons and the OK box; when an image is null, a theme
        /// background fills the same rectangle instead.
        /// </summary>
        public Image CalendarImgOfList = null;
        public Image OkBtnImgOfList = null;

        public delegate void ConfirmEventHandler(object sender, MouseEventArgs e);

        #endregion

        #region Constructor

        /// <summary>
		/// Initializes a new instance of the HeaderPanel class.
		/// </summary>
        public HeaderPanel()
		{
            // The internal view starts on today's month with its title and subtitle turned off;
            // the panel draws its own title from GetYearMonth.
            InternalCalendarView = new CalendarView();
            InternalCalendarView.View = ViewType.Month;
            InternalCalendarView.SelectedDate = DateTime.Now.Date;
            InternalCalendarView.BuildMonthList();
            InternalCalendarView.IsTitleShow = false;
            InternalCalendarView.IsSubTitleShow = false;
            this.View = ViewType.Month;
            this.weatherTip = new WeatherTip();
            this.AutoScroll = false;
        }
        #endregion

        #region Methods

        public override void PrepareBmp()
        {

            base.PrepareBmp();
            // Reloads the CalendarHeader theme set on every call, because OnMouseHover and
            // OnMouseMove switch the active set to WeekCalendar.
            ThemeRender.LoadRenderList("CalendarHeader");

            // A zero-sized control would need a zero-sized Bitmap, which the Bitmap constructor
            // rejects, so nothing is drawn then.
            if (this.Width == 0 || this.Height == 0) return;

            // The bitmap is replaced only when the control size has changed, and the old one is
            // disposed first.
            if (OffBmp.Width != this.Width || OffBmp.Height != this.Height)
            {
                OffBmp.Dispose();
                OffBmp = new Bitmap(this.Width, this.Height);
            }

            // Views not listed here get nothing drawn beyond what base.PrepareBmp does.
            switch (this.View)
            {
                case ViewType.Month:
                    DrawMonthHeader();
                    break;
                case ViewType.Week:
                    DrawWeekHeader();
                    break;
                case ViewType.Day:
                    DrawDayHeader();
                    break;
                case ViewType.List:
                    DrawListHeader();
                    break;
                case ViewType.Search:
                    DrawSearchListHeader();
                    break;
            }
        }

        private void DrawSearchListHeader()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gdi);

            // Same cell drawing as the list header, followed by a localized caption across the
            // whole strip instead of the from/to bar.
            this.InternalCalendarView.ResizeHeader(this.Width, this.Height);

            foreach (HeaderView hv in InternalCalendarView.ListHeader)
            {
                ThemeRender.GetRender("CellBackground").Render(hv.Rect, gdi);
                ThemeRender.GetRender("CellBorder").Render(hv.Rect, gdi);
                ThemeRender.GetRender("AgendaListHeaderFont").Render(hv.LongName, hv.Rect, gdi);
            }

            ThemeRender.GetRender("SearchHeaderFont").Render(Languages.GetResString("CCalendarListPanelHeaderMatchedList"), ClientRectangle, gdi);
            gdi.Dispose();
        }

        private void DrawListHeader()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gdi);

            this.InternalCalendarView.ResizeHeader(this.Width, this.Height);

            foreach (HeaderView hv in InternalCalendarView.ListHeader)
            {
                ThemeRender.GetRender("CellBackground").Render(hv.Rect, gdi);
                ThemeRender.GetRender("CellBorder").Render(hv.Rect, gdi);
                ThemeRender.GetRender("AgendaListHeaderFont").Render(hv.LongName, hv.Rect, gdi);
            }

            // Splits the width into 13 units: from label 1, from box 2, to label 1, to box 2, OK
            // box 1, and the remaining 6 for the title. With Width 650 the unit is 50: from label
            // at 0, from box at 50 with width 99, to label at 150, to box at 200, OK at 305 with
            // width 20, title at 350 with width 300. Each width ends one pixel short of its unit
            // boundary.
            int cellwidth = this.Width / 13;
            int xindex = 0;
            fromRect.Y = 6;
            fromRect.X = xindex;
            fromRect.Height = 20;
            fromRect.Width = cellwidth - 1;
            xindex += cellwidth;

            fromDateRect.Y = 6;
            fromDateRect.X = xindex;
            fromDateRect.Height = 20;
            fromDateRect.Width = 2 * cellwidth - 1;
            
            // The icon sits 1 pixel inside the box and is 18 pixels square; the date text starts
            // 19 pixels in, just after the icon.
            fromDateIconRect.Y = 7;
            fromDateIconRect.X = xindex + 1;
            fromDateIconRect.Height = 18;
            fromDateIconRect.Width = 18;

            fromDateTextRect.Y = 6;
            fromDateTextRect.X = xindex + 19;
            fromDateTextRect.Height = 20;
            fromDateTextRect.Width = fromDateRect.Width - 20;

            // A box narrower than 20 pixels has no room for text, so the icon shrinks to the box
            // width minus 2 and the text width becomes 0. For example, Width 104 gives unit 8, box
            // width 15, icon 13 and text 0.
            if (fromDateRect.Width < fromDateIconRect.Width + 2)
            {
                fromDateIconRect.Width = fromDateRect.Width - 2;
                fromDateTextRect.Width = 0;
            }

            xindex += cellwidth * 2;

            ThemeRender.GetRender("ListDateBackground").Render(fromDateRect, gdi);
            ThemeRender.GetRender("ListFromFont").Render(Languages.GetResString("CCalendarListPanelHeaderFrom"), fromRect, gdi);

            if (CalendarImgOfList != null)
                gdi.Canvas.DrawImage(CalendarImgOfList, fromDateIconRect);
            else
                ThemeRender.GetRender("Background").Render(fromDateIconRect, gdi);

            // The date is drawn only when the box left room for text.
            if (fromDateTextRect.Width > 0)
                ThemeRender.GetRender("ListFromDdateFont").Render(this.fromDate.ToShortDateString(), fromDateTextRect, gdi);


            // The "to" half repeats the "from" layout, starting three units further right.
            toRect.Y = 6;
            toRect.X = xindex;
            toRect.Height = 20;
            toRect.Width = cellwidth - 1;
            xindex += cellwidth;

            toDateRect.Y = 6;
            toDateRect.X = xindex;
            toDateRect.Height = 20;
            toDateRect.Width = 2*cellwidth - 1;

            toDateIconRect.Y = 7;
            toDateIconRect.X = xindex + 1;
            toDateIconRect.Height = 18;
            toDateIconRect.Width = 18;

            toDateTextRect.Y = 6;
            toDateTextRect.X = xindex + 19;
            toDateTextRect.Height = 20;
            toDateTextRect.Width = toDateRect.Width - 20;

            if (toDateRect.Width < toDateIconRect.Width + 2)
            {
                toDateIconRect.Width = toDateRect.Width - 2;
                toDateTextRect.Width = 0;
            }


            xindex += cellwidth * 2;

            ThemeRender.GetRender("ListDateBackground").Render(toDateRect, gdi);
            ThemeRender.GetRender("ListToFont").Render(Languages.GetResString("CCalendarListPanelHeaderTo"), toRect, gdi);

            if(CalendarImgOfList!=null)
                gdi.Canvas.DrawImage(CalendarImgOfList, toDateIconRect);
            else
                ThemeRender.GetRender("Background").Render(toDateIconRect, gdi);

            if (toDateTextRect.Width > 0)
                ThemeRender.GetRender("ListToDateFont").Render(this.toDate.ToShortDateString(), toDateTextRect, gdi);


            // The OK box is 20 pixels square and sits 5 pixels into its unit. When the unit is
            // under 25 pixels, the box moves to the unit start and is clamped to the unit width;
            // for example, a unit of 15 gives width 15.
            btnOkRect.Y = 6;
            btnOkRect.X = xindex + 5;
            btnOkRect.Height = 20;
            btnOkRect.Width = 20;
            if (btnOkRect.Width > cellwidth-5)
            {
                btnOkRect.X = xindex;
                if (btnOkRect.Width > cellwidth)
                    btnOkRect.Width = cellwidth;
            }

            xindex += cellwidth;

            if (OkBtnImgOfList!=null)
                gdi.Canvas.DrawImage(OkBtnImgOfList, btnOkRect);
            else
                ThemeRender.GetRender("ListDateBackground").Render(btnOkRect, gdi);


            // The title takes the rest of the strip to the right of the OK unit.
            titleRect.Y = ClientRectangle.Y;
            titleRect.X = xindex;
            titleRect.Height = ClientRectangle.Height;
            titleRect.Width = ClientRectangle.Width - xindex;

            ThemeRender.GetRender("ListTitleFont").Render(this.InternalCalendarView.GetYearMonth(), titleRect, gdi);

            gdi.Dispose();
        }

        private void DrawDayHeader()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gdi);
            // The custom format uses the current culture's weekday and abbreviated month names.
            string label = this.InternalCalendarView.SelectedDate.ToString("dddd d MMM yyyy");
            ThemeRender.GetRender("CellFont").Render(label, this.ClientRectangle, gdi);
            gdi.Dispose();
        }

        private void DrawMonthHeader()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gdi);
            ThemeRender.GetRender("TitleFont").Render(this.InternalCalendarView.GetYearMonth(), this.ClientRectangle, gdi);
            gdi.Dispose();
        }

        private void DrawWeekHeader()
        {
            int dayWithWeather = 0;
            GdiUtils gdi = new GdiUtils(OffBmp);
            ThemeRender.GetRender("Background").Render(this.ClientRectangle, gdi);

            // Switches the shared internal view to Week and rebuilds its day names for the week of
            // SelectedDate; the view stays Week after this method returns.
            this.InternalCalendarView.View = ViewType.Week;
            this.InternalCalendarView.BuildWeekDayName(this.InternalCalendarView.SelectedDate);
            // Column widths exclude WeekCalendarPanel.TimeWidth on the left and a vertical
            // scrollbar width, so the columns span only the area between them.
            this.InternalCalendarView.ResizeHeader(this.Width - WeekCalendarPanel.TimeWidth - SystemInformation.VerticalScrollBarWidth, this.Height);
            // Fallback rectangle for the year cell when the header has no columns.
            Rectangle lastRect = new Rectangle(0, 0, WeekCalendarPanel.TimeWidth, 15);
            int i = 0;

            foreach (HeaderView hv in InternalCalendarView.Header)
            {
                // Shifts each column right past the TimeWidth area; the header is resized just
                // before this loop.
                hv.Rect.Offset(WeekCalendarPanel.TimeWidth, 0);
                DateTime date = InternalCalendarView.FirstDate.AddDays(i);
                BaseElementRender render = null;
                if(date.Date == DateTime.Now.Date)
                {
                    render = ThemeRender.GetRender("CellTodayFont");
                }
                else
                {
                    render = ThemeRender.GetRender("CellFont");
                }
                // The weather lookup runs only when an analyzer exists and has data. In that case
                // dayWithWeather advances on every column, so it stays equal to i, and the
                // dictionary is keyed by FirstDate plus the column offset.
                if (WeatherAnalyzer.GetWeatherAnalyzer() != null && WeatherAnalyzer.GetWeatherAnalyzer().ObjWeathers.Count>0)
                {
                    if (WeatherAnalyzer.GetWeatherAnalyzer().ObjWeathers.ContainsKey(InternalCalendarView.FirstDate.AddDays(dayWithWeather)))
                    {
                        WeatherAnalyzer.WeatherIndication indication = WeatherAnalyzer.GetWeatherAnalyzer().ObjWeathers[InternalCalendarView.FirstDate.AddDays(dayWithWeather)];
                        // This overload also takes the weather entry's image file name.
                        render.Render(hv.MidName, hv.Rect, gdi, indication.ImgFilename);
                    }
                    else
                        render.Render(hv.MidName, hv.Rect, gdi);

                    dayWithWeather++;
                }
                else
                    render.Render(hv.MidName, hv.Rect, gdi);

                i++;
                lastRect = hv.Rect;
            }


            // The year is drawn in the TimeWidth area at the left, reusing the last column's Y and
            // height.
            lastRect.Width = WeekCalendarPanel.TimeWidth;
            lastRect.X = 0;

            ThemeRender.GetRender("CellFont").Render(this.InternalCalendarView.FirstDate.Year.ToString(), lastRect, gdi);

            gdi.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Fixed strip heights: 30 for month, 20 for week and day, 55 for list and search.
            // Setting Height raises Resize again when the value changes, and that second pass
            // finds the height already set.
            switch (this.View)
            {
                case ViewType.Month:
                    this.Height = 30;
                    break;
                case ViewType.Week:
                    this.Height = 20;
                    break;
                case ViewType.Day:
                    this.Height = 20;
                    break;
                case ViewType.List:
                case ViewType.Search:
                    this.Height = 55;
                    break;
            }
            // Header cells are sized to the full width here; the week drawing and mouse methods
            // resize them again to the narrower week width before use.
            this.InternalCalendarView.ResizeHeader(this.Width, this.Height);
            this.PrepareBmp();
        }

        /// <summary>
        /// A single popup, created in the constructor, is reused for every weather tip.
        /// </summary>
        WeatherTip weatherTip;
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (this.View == ViewType.Week)
            {
                // Makes the WeatherFont render available; the next PrepareBmp switches back to
                // CalendarHeader.
                ThemeRender.LoadRenderList("WeekCalendar");
                int i = 0;
                this.InternalCalendarView.ResizeHeader(this.Width - WeekCalendarPanel.TimeWidth - SystemInformation.VerticalScrollBarWidth, this.Height);
                // Hover carries no mouse location, so the cursor's screen position is converted to
                // client coordinates.
                Point cp = this.PointToClient(Cursor.Position);
                foreach (HeaderView hv in InternalCalendarView.Header)
                {
                    hv.Rect.Offset(WeekCalendarPanel.TimeWidth, 0);
                    // The comparisons are strict, so a point on a column's edge matches no column.
                    if (cp.X > hv.Rect.X && cp.X < hv.Rect.X + hv.Rect.Width && cp.Y > hv.Rect.Y && cp.Y < hv.Rect.Y + hv.Rect.Height)
                    {
                        DesktopiCalendar.Kernel.WeatherAnalyzer wa = WeatherAnalyzer.GetWeatherAnalyzer();
                        DateTime date = InternalCalendarView.FirstDate.AddDays(i);  
                        if (wa != null && wa.ObjWeathers.Count > 0 && wa.ObjWeathers.ContainsKey(date))
                        {
                            
                            Point tip = this.PointToScreen(new Point(0, 0));
                            // The tip is placed 65 pixels left of the column's center and 2 pixels
                            // below the strip. For example, a column at X 100 with width 80 gives
                            // x 75.
                            int x = hv.Rect.Width / 2-65 + hv.Rect.X;
                            tip.Offset(x, this.Height + 2);
                            weatherTip.SetDesktopLocation(tip.X, tip.Y);
                            // The WeatherFont render must be a TextRender, or the cast throws.
                            weatherTip.RefreshWeatherInfo(date, wa.ObjWeathers[date], wa.Location, ((TextRender)ThemeRender.GetRender("WeatherFont")).Font);
                            weatherTip.Show();
                            dayIndex = i + 1;
                        }
                        // Stops at the first column under the cursor, whether or not a tip was
                        // shown.
                        break;
                    }
                    i++;
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Hides any tip and resets the index, so the next hover or move over any column can
            // show it again.
            weatherTip.Hide();
            dayIndex = 0;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.View == ViewType.Week)
            {
                ThemeRender.LoadRenderList("WeekCalendar");
                int i = 0;
                this.InternalCalendarView.ResizeHeader(this.Width - WeekCalendarPanel.TimeWidth - SystemInformation.VerticalScrollBarWidth, this.Height);
                Point cp = e.Location;
                foreach (HeaderView hv in InternalCalendarView.Header)
                {
                    hv.Rect.Offset(WeekCalendarPanel.TimeWidth, 0);
                    if (cp.X > hv.Rect.X && cp.X < hv.Rect.X + hv.Rect.Width && cp.Y > hv.Rect.Y && cp.Y < hv.Rect.Y + hv.Rect.Height)
                    {
                        // Still over the column whose tip is showing, so the tip is left as it is
                        // instead of being refreshed on every move.
                        if (this.dayIndex == i + 1)
                        {
                            break;
                        }
                        DesktopiCalendar.Kernel.WeatherAnalyzer wa = WeatherAnalyzer.GetWeatherAnalyzer();
                        DateTime date = InternalCalendarView.FirstDate.AddDays(i);
                        if (wa != null && wa.ObjWeathers.Count > 0 && wa.ObjWeathers.ContainsKey(date))
                        {
                            
                            Point tip = this.PointToScreen(new Point(0, 0));
                            int x = hv.Rect.Width / 2-65 + hv.Rect.X;
                            tip.Offset(x, this.Height + 2);
                            weatherTip.SetDesktopLocation(tip.X, tip.Y);
                            weatherTip.RefreshWeatherInfo(date, wa.ObjWeathers[date], wa.Location, ((TextRender)ThemeRender.GetRender("WeatherFont")).Font);
                            weatherTip.Show();
                            dayIndex = i + 1;
                        }
                        else
                        {
                            // Over a column with no weather, any tip for another day is hidden.
                            // Moving outside all columns leaves the tip unchanged.
                            weatherTip.Hide();
                            dayIndex = 0;
                        }
                        break;
                    }
                    i++;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Point position = e.Location;

            // Only left clicks in list view are handled, against the rectangles from the last
            // DrawListHeader.
            if (this.view == ViewType.List && e.Button == MouseButtons.Left)
            {
                DatePicker datePicker = null;
                // A click anywhere in the date box, text included, opens a new picker placed just
                // under the icon in screen coordinates.
                if (this.fromDateRect.Contains(position))
                {
                    datePicker = new DatePicker();
                    datePicker.Location = this.PointToScreen(new Point(fromDateIconRect.X, fromDateIconRect.Y + fromDateIconRect.Height));
                    datePicker.DateSelectedEvent += new DatePicker.SelectedEventHandler(this.FromPicker_DateSelectedEvent);
                }
                else if (this.toDateRect.Contains(position))
                {
                    datePicker = new DatePicker();
                    datePicker.Location = this.PointToScreen(new Point(toDateIconRect.X, toDateIconRect.Y + toDateIconRect.Height));
                    datePicker.DateSelectedEvent += new DatePicker.SelectedEventHandler(this.ToPicker_DateSelectedEvent);
                }
                else if (this.btnOkRect.Contains(position))
                {
                    if (ConfirmEvent != null)
                        this.ConfirmEvent(this, e);
                }
                if (datePicker!=null)
                    datePicker.Show();
            }
        }

        private void FromPicker_DateSelectedEvent(object sender, DateRangeEventArgs e)
        {
            // A start later than the current end moves the end to six days after the start.
            fromDate = e.Start;
            if (this.fromDate > this.toDate)
                this.toDate = this.fromDate.AddDays(6);

            // Rebuilds the bitmap with the new date and invalidates so the control repaints.
            this.PrepareBmp();
            this.Invalidate();

        }

        private void ToPicker_DateSelectedEvent(object sender, DateRangeEventArgs e)
        {
            this.toDate = e.Start;
            // An end earlier than the start pulls the start to the same day.
            if (fromDate > toDate)
                this.fromDate = this.toDate;

            this.PrepareBmp();
            this.Invalidate();
        }

        public void SetCalendarCollection(iCalendarCollection col)
        {
        }

        void GotoNextPeriod()
        {
        }

        public void GotoPreviousPeriod()
        {
        }

        public void GotoADay(DateTime adate)
        {
        }

        public void UpdateSelf()
        {
            // Rebuilds the bitmap and invalidates so the control repaints with current data.
            this.PrepareBmp();
            this.Invalidate();
        }

        #endregion
    }
}
