/*
 * Shows a vertical column of month calendars, one month per 150-pixel band, each band one month
 * after the one above it, and lets the user pick a date or page all months together. Five
 * CalendarView objects are created at start. PrepareBmp draws as many of them as fit the height,
 * then the paging arrows, whose rectangles come from the top calendar's first row. A click on a
 * current-month cell goes through SelectedDate, which shifts every calendar by the month
 * difference and raises SelecteDateChanged; the arrows shift every calendar by one month. OnResize
 * snaps the height to a whole number of bands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jalveren.BigCalendar.Core;
using DesktopiCalendar.Logic;

namespace Jalveren.BigCalendar.Controls 
{
	public class MonthCalendarWidget : GControl 
    {
        #region 字段
        /// <summary>
        /// Height of one month band; OnResize snaps the control height to multiples of it and
        /// PrepareBmp stacks calendars by it.
        /// </summary>
        public static int WidgetUnitHeight = 150;

        private List<CalendarView> CalendarList;

        private Rectangle previousRect;
        private Rectangle nextRect;

        /// <summary>
        /// Also serves as the reference month for the shift done in the SelectedDate setter.
        /// </summary>
        private DateTime selectedDate = DateTime.Now;

        #endregion

        #region 属性
        public DateTime SelectedDate
        {
            get
            {
                return this.selectedDate;
            }
            set
            {
                // Selecting today resets calendar i to today plus i months.
                if (value.Date == System.DateTime.Now.Date)
                {
                    for (int i = 0; i < CalendarList.Count; i++)
                    {
                        CalendarList[i].GotoADay(value.AddMonths(i));
                    }
                }
                else
                {
                    // Month difference from the previously selected date. For example, going from
                    // March to January of the next year gives 12 + 1 - 3 = 10, so every calendar
                    // moves 10 months forward. The difference is measured from the last selected
                    // date, not from the months on screen, so it is added on top of any arrow
                    // paging done since.
                    int i = (value.Year - this.selectedDate.Year) * 12 + value.Month - this.selectedDate.Month;
                    if (i < 0)
                    {
                        foreach (CalendarView cv in CalendarList)
                        {
                            cv.GotoPreviousPeriod(-i);
                        }
                    }
                    else if(i>0)
                    {
                        foreach (CalendarView cv in CalendarList)
                        {
                            cv.GotoNextPeriod(i);
                        }
                    }
                }
                this.selectedDate = value;
                // The event and redraw happen only for a non-default date, and the event is raised
                // with a null sender and null arguments.
                if (this.selectedDate != default(DateTime))
                {
                    if (this.SelecteDateChanged != null)
                    {
                        this.SelecteDateChanged(null, null);
                    }
                    this.PrepareBmp();
                    this.Invalidate();
                }
            }
        }

        #endregion

         #region 构造函数

        /// <summary>
		/// Initializes a new instance of the MonthCalendarWidget class.
		/// </summary>
        public MonthCalendarWidget()
		{
            CalendarList = new List<CalendarView>();
            // Selectable and TabStop let the widget take keyboard focus.
            this.SetStyle(ControlStyles.Selectable, true);
            this.TabStop = true;
            for (int i = 0; i < 5; i++)
                this.AddCalendar();
        }

        #endregion

        #region 方法

        /// <summary>
        /// Each new calendar starts one month after the last one added, or at today for the first.
        /// </summary>
        private void AddCalendar()
        {
            CalendarView cv = new CalendarView();
            CalendarView lastcv = null;
            if (CalendarList.Count != 0)
            {
                lastcv = CalendarList[CalendarList.Count - 1];
            }
            DateTime date=System.DateTime.Now.Date;
            if (lastcv != null)
            {
                date = lastcv.SelectedDate.AddMonths(1);
            }
            cv.TitleHeight = 20;
            cv.SubTitleHeight = 20;
            cv.IsTitleShow = true;
            cv.IsSubTitleShow = true;
            cv.SelectedDate = date;
            cv.BuildMonthList();
            CalendarList.Add(cv);
        }

        private void DrawButton()
        {
            GdiUtils gdi = new GdiUtils(OffBmp);
            // The arrow rectangles come from cells 0 and 6 of the top calendar, so it must have at
            // least seven laid-out cells. The 14-pixel arrows sit 4 pixels in at the top-left and
            // over the seventh column, and the fields are stored for OnMouseDown.
            Rectangle previousRect = CalendarList[0].CellList[0].Rect;
            Rectangle nextRect = CalendarList[0].CellList[6].Rect;
            previousRect.X = 4;
            previousRect.Y = 4;
            nextRect.Y = 4;
            nextRect.X += 4;
            previousRect.Width = 14;
            previousRect.Height = 14;
            nextRect.Width = 14;
            nextRect.Height = 14;
            this.previousRect = previousRect;
            this.nextRect = nextRect;
            gdi.Canvas.DrawImage(DesktopiCalendar.Properties.Resources.left1, previousRect);
            gdi.Canvas.DrawImage(DesktopiCalendar.Properties.Resources.right1, nextRect);
            gdi.Dispose();
        }

        private void DrawCalendar(Point topLeft,CalendarView monthCalendar)
        {
            GdiUtils gdi = new GdiUtils(OffBmp);

            ThemeRender.GetRender("Title").Render(monthCalendar.GetYearMonth(), new Rectangle(topLeft.X, topLeft.Y+5, Width, 15),gdi);
            // Sizes the calendar to the band width and the band height minus 5, then shifts its
            // cells 3 pixels right and down to this band's Y.
            monthCalendar.Resize(this.Width, WidgetUnitHeight-5);
            monthCalendar.OffsetCells(3, topLeft.Y);
            foreach (HeaderView header in monthCalendar.Header)
            {
                ThemeRender.GetRender("Weekday").Render(header.ShortName, header.Rect, gdi);
            }
            Color grey = Color.FromArgb(25, 24, 24, 24);
            for (int i = 0; i < monthCalendar.CellList.Count; i++)
            {
                CellView cell = monthCalendar.CellList[i];
                // Priority order: today, then the selected date within this month, then other
                // current-month days, then days from neighbouring months. Today gets the selected
                // background when it is also the selected date.
                if (cell.Date == DateTime.Now.Date)
                {
                    if (cell.Date == this.selectedDate.Date)
                        ThemeRender.GetRender("CellSelectedBackground").Render(cell.Rect, gdi);
                    ThemeRender.GetRender("CellTodayFont").Render(cell.DisplayValue, cell.Rect, gdi);
                }
                else if (cell.Date == this.selectedDate.Date && cell.IsCurrentMonth)
                {
                    ThemeRender.GetRender("CellSelectedBackground").Render(cell.Rect, gdi);
                    ThemeRender.GetRender("CellSelectedFont").Render(cell.DisplayValue, cell.Rect, gdi);
                }
                else if (cell.IsCurrentMonth)
                {
                    ThemeRender.GetRender("CellFont").Render(cell.DisplayValue, cell.Rect, gdi);
                }
                else
                {
                    ThemeRender.GetRender("CellOtherMonthFont").Render(cell.DisplayValue, cell.Rect, gdi);
                }

                ThemeRender.GetRender("CellBorder").Render(cell.Rect, gdi);
            }
            gdi.Dispose();
        }

        public override void PrepareBmp()
        {  
            if (OffBmp.Width != this.Width || OffBmp.Height != this.Height)
            {
                OffBmp.Dispose();
                OffBmp = new Bitmap(this.Width, this.Height);
            }

            GdiUtils gdi = new GdiUtils(OffBmp);

            ThemeRender.LoadRenderList("CalendarWidget");

            ThemeRender.GetRender("Background").Render(ClientRectangle, gdi);

            gdi.Dispose();

            // Stops when the next band would pass the bottom. A height of 450 draws three
            // calendars, and at most five are drawn because no more exist.
            Point cpoint = new Point();
            foreach (CalendarView monthCalendar in this.CalendarList)
            {
                DrawCalendar(cpoint, monthCalendar);
                cpoint.Y = cpoint.Y + WidgetUnitHeight;
                if (cpoint.Y + WidgetUnitHeight > this.ClientRectangle.Bottom)
                {
                    break;
                }
            }

            // Arrows are drawn last, over the top calendar's title row.
            DrawButton();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (CalendarView monthCalendar in this.CalendarList)
            {
                foreach (CellView cell in monthCalendar.CellList)
                {
                    // Only days of a calendar's own month can be selected. The setter already
                    // redraws, and the break leaves only the inner loop.
                    if (cell.Rect.Contains(e.Location) && cell.IsCurrentMonth)
                    {
                        this.SelectedDate = cell.Date;
                        this.PrepareBmp();
                        this.DrawBmptoWindow();
                        break;
                    }
                }
            }

            // Arrow hits use the cursor position converted to client coordinates rather than
            // e.Location. The rectangles stay empty, matching nothing, until the first PrepareBmp.
            Point p = this.PointToClient(Cursor.Position);
            if (this.previousRect.Contains(p))
            {
                foreach (CalendarView cv in this.CalendarList)
                {
                    cv.GotoPreviousPeriod(1);
                }
                this.PrepareBmp();
                this.DrawBmptoWindow();
            }
            if (this.nextRect.Contains(p))
            {
                foreach (CalendarView cv in this.CalendarList)
                {
                    cv.GotoNextPeriod(1);
                }
                this.PrepareBmp();
                this.DrawBmptoWindow();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Marks the arrow keys as input keys, so they reach the control's key events instead
            // of moving focus.
            if (keyData == Keys.Up || keyData == Keys.Down)
                return true;
            else if (keyData == Keys.Left || keyData == Keys.Right)
                return true;

            return base.IsInputKey(keyData);    
        }

        protected override void OnResize(EventArgs e)
        {
            // Heights below one band become one band; other heights round to the nearest multiple
            // of 150, and a remainder of exactly 75 rounds down. For example, 380 becomes 450 and
            // 360 becomes 300. Setting Height raises Resize again with the snapped value.
            if (this.Height < WidgetUnitHeight)
            {
                this.Height = WidgetUnitHeight;
            }
            else if (this.Height % WidgetUnitHeight != 0)
            {
                if (this.Height % WidgetUnitHeight > WidgetUnitHeight / 2)
                    this.Height = (this.Height / WidgetUnitHeight + 1) * WidgetUnitHeight;
                else
                    this.Height = this.Height / WidgetUnitHeight * WidgetUnitHeight;
            }

            this.PrepareBmp();
            base.OnResize(e);
        }


        #endregion

        #region 事件

        /// <summary>
        /// Plain delegate field raised by the SelectedDate setter.
        /// </summary>
        public EventHandler SelecteDateChanged;

        #endregion

      

	}
}
