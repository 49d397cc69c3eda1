/*
 * Builds and lays out the day cells of one calendar period. BuildMonthList, BuildWeekList or
 * BuildDayList fill CellList from SelectedDate with 42, 7 or 1 consecutive days, starting on the
 * configured first day of the week; GotoADay picks among them by View. Each build also rebuilds
 * the seven weekday headers. Resize then gives headers and cells pixel rectangles, splitting the
 * width into at most seven columns and the remaining height into equal rows. FirstDate and
 * LastDate read the first and last cell, so a build must run before them; the list column headers
 * are made once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using DesktopiCalendar.Kernel;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 一个周期的日期格子：月 6×7，周 7，日 1；列表视图用 7 个格子作为列
    /// </summary>
    public class CalendarView
    {
        #region 属性
        /// <summary>
        /// Chooses which Build method GotoADay and GotoNextPeriod use; any value other than Month
        /// or Day (Week, List, Search) is handled as a week.
        /// </summary>
        public ViewType View { get; set; }
        /// <summary>
        /// May carry a time of day; cells compare only its Date part, while the month build uses
        /// its Year and Month.
        /// </summary>
        public DateTime SelectedDate { get; set; }
        public bool IsTitleShow { get; set; }
        public bool IsSubTitleShow { get; set; }
        public int TitleHeight { get; set; }
        public int SubTitleHeight { get; set; }
        /// <summary>
        /// Cleared and refilled by BuildList in date order; Resize relies on that order to put
        /// index i in column i % columns and row i / columns.
        /// </summary>
        public List<CellView> CellList { get; } = new List<CellView>();

        private List<HeaderView> header = new List<HeaderView>();
        private List<HeaderView> listHeader = new List<HeaderView>();

        /// <summary>
        /// 星期表头
        /// </summary>
        public IEnumerable<HeaderView> Header
        {
            get { return header; }
        }

        /// <summary>
        /// 列表视图的列头
        /// </summary>
        public IEnumerable<HeaderView> ListHeader
        {
            get { return listHeader; }
        }

        /// <summary>
        /// 显示的第一天
        /// </summary>
        public DateTime FirstDate
        {
            // Needs a built list: with CellList empty, index 0 throws.
            get { return CellList[0].Date; }
        }

        /// <summary>
        /// 显示的最后一天
        /// </summary>
        public DateTime LastDate
        {
            get { return CellList[CellList.Count - 1].Date; }
        }
        #endregion

        public CalendarView()
        {
            // Seven entries, so the list headers line up with the seven day columns in
            // ResizeHeader; an empty key is not looked up and leaves its column without text.
            string[] names = { "CCalendarListPanelHeaderDate", "CCalendarListPanelHeaderTime", "CCalendarListPanelHeaderSummary", "CCalendarListPanelHeaderLocation", "", "", "" };
            foreach (string name in names)
            {
                HeaderView hv = new HeaderView();
                hv.LongName = name == "" ? "" : Languages.GetResString(name);
                listHeader.Add(hv);
            }
        }

        #region 建立格子
        public void BuildMonthList()
        {
            // Starting from the 1st and backing up to the week start puts the month's first day in
            // the first row. 42 cells (six weeks) always reach the month's end: even a 31-day
            // month whose 1st falls on the last weekday of the row needs only 6 + 31 = 37 cells.
            DateTime first = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);
            BuildList(WeekStart(first), 42);
        }

        public void BuildWeekList()
        {
            BuildList(WeekStart(SelectedDate), 7);
        }

        public void BuildDayList()
        {
            // Date drops any time of day, so the single cell compares equal with the midnight
            // dates used everywhere else.
            BuildList(SelectedDate.Date, 1);
        }

        /// <summary>
        /// 生成 date 所在星期的表头文字
        /// </summary>
        public void BuildWeekDayName(DateTime date)
        {
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            header.Clear();
            DateTime day = WeekStart(date);
            for (int i = 0; i < 7; i++, day = day.AddDays(1))
            {
                HeaderView hv = new HeaderView();
                hv.ShortName = format.GetShortestDayName(day.DayOfWeek);
                // In "ddd M/d", ddd is the culture's abbreviated day name and "/" becomes the
                // culture's date separator, so a Monday in March reads "Mon 3/9" under en-US but
                // uses "." under cultures with that separator.
                hv.MidName = day.ToString("ddd M/d");
                hv.LongName = format.GetDayName(day.DayOfWeek);
                header.Add(hv);
            }
        }

        private DateTime WeekStart(DateTime date)
        {
            // FirstDayofWeek is compared with DayOfWeek numbers (Sunday = 0). Adding 7 before %
            // keeps the step back within 0..6. Example: with first = 1 (Monday) and a Sunday date,
            // (0 - 1 + 7) % 7 = 6, so the week starts six days earlier.
            int first = Setting.Instance().ObjGeneralSetting.FirstDayofWeek;
            return date.Date.AddDays(-(((int)date.DayOfWeek - first + 7) % 7));
        }

        private void BuildList(DateTime first, int count)
        {
            CellList.Clear();
            for (int i = 0; i < count; i++)
            {
                CellView cell = new CellView();
                cell.Date = first.AddDays(i);
                // Compares by date only, so a SelectedDate carrying a time still marks its cell.
                cell.IsSelected = cell.Date == SelectedDate.Date;
                // Outside month view every cell counts as current month, so only the month grid
                // sets neighbouring-month days apart.
                cell.IsCurrentMonth = View != ViewType.Month || cell.Date.Month == SelectedDate.Month;
                CellList.Add(cell);
            }
            // Headers are rebuilt from the first cell so their order matches the grid. For the day
            // view, first is the selected day itself, and BuildWeekDayName goes back to its week
            // start on its own.
            BuildWeekDayName(first);
        }
        #endregion

        #region 布局
        /// <summary>
        /// 在 w×h 中排列标题行、星期行和格子
        /// </summary>
        public void Resize(int w, int h)
        {
            int top = IsTitleShow ? TitleHeight : 0;
            // Month gives 7 columns × 6 rows, week 7 × 1 and day 1 × 1. This needs a built list:
            // with no cells, columns is 0 and the row count divides by zero.
            int columns = Math.Min(7, CellList.Count);
            int rows = (CellList.Count + columns - 1) / columns;
            if (IsSubTitleShow)
            {
                for (int i = 0; i < header.Count; i++)
                {
                    // Each left edge is w*i/7 and each width is the difference to the next edge,
                    // so integer rounding leaves no gaps. For w = 100, columns start at 0, 14, 28,
                    // 42, 57, 71 and 85, and the last ends at exactly 100.
                    header[i].Rect = new Rectangle(w * i / 7, top, w * (i + 1) / 7 - w * i / 7, SubTitleHeight);
                }
                top += SubTitleHeight;
            }
            for (int i = 0; i < CellList.Count; i++)
            {
                int col = i % columns;
                int row = i / columns;
                // Row tops use the same integer scheme over the height left below the title and
                // headers, so the last row ends exactly at h.
                int y = top + (h - top) * row / rows;
                CellList[i].Rect = new Rectangle(w * col / columns, y, w * (col + 1) / columns - w * col / columns, top + (h - top) * (row + 1) / rows - y);
            }
        }

        /// <summary>
        /// 重新排列星期表头（占满 w×h）和列表列头（下半部分）
        /// </summary>
        public void ResizeHeader(int w, int h)
        {
            for (int i = 0; i < header.Count; i++)
            {
                // Here the weekday headers fill the whole given height from y = 0, unlike Resize,
                // which places them below the title row.
                header[i].Rect = new Rectangle(w * i / 7, 0, w * (i + 1) / 7 - w * i / 7, h);
            }
            for (int i = 0; i < listHeader.Count; i++)
            {
                // h - h/2 gives the lower half the odd pixel: for h = 41, the list headers start
                // at 20 and are 21 high.
                listHeader[i].Rect = new Rectangle(w * i / 7, h / 2, w * (i + 1) / 7 - w * i / 7, h - h / 2);
            }
        }

        public void OffsetCells(int dx, int dy)
        {
            foreach (CellView cell in CellList)
            {
                // Rect is a public field holding a Rectangle struct, so Offset changes the stored
                // value in place; through a property it would change only a copy. The list headers
                // are not moved.
                cell.Rect.Offset(dx, dy);
            }
            foreach (HeaderView hv in header)
            {
                hv.Rect.Offset(dx, dy);
            }
        }
        #endregion

        #region 查找与翻页
        public CellView GetCellbyDate(DateTime date)
        {
            // Matches on the date only and returns null when the date is outside the current
            // period.
            return CellList.Find(c => c.Date == date.Date);
        }

        /// <summary>
        /// 向后翻 n 个月/周/天
        /// </summary>
        public void GotoNextPeriod(int n)
        {
            switch (View)
            {
                case ViewType.Month:
                    // AddMonths clamps the day: 31 January plus one month gives 28 or 29 February.
                    // Because SelectedDate keeps that result, later steps go on from the smaller
                    // day.
                    GotoADay(SelectedDate.AddMonths(n));
                    break;
                case ViewType.Day:
                    GotoADay(SelectedDate.AddDays(n));
                    break;
                default:
                    // Week, List and Search views page by 7 × n days.
                    GotoADay(SelectedDate.AddDays(7 * n));
                    break;
            }
        }

        public void GotoPreviousPeriod(int n)
        {
            GotoNextPeriod(-n);
        }

        public void GotoADay(DateTime date)
        {
            // Set before building, because every Build method reads SelectedDate.
            SelectedDate = date;
            switch (View)
            {
                case ViewType.Month:
                    BuildMonthList();
                    break;
                case ViewType.Day:
                    BuildDayList();
                    break;
                default:
                    BuildWeekList();
                    break;
            }
        }

        /// <summary>
        /// 标题文字，如 "January 2026"
        /// </summary>
        public string GetYearMonth()
        {
            return SelectedDate.ToString("Y");
        }

        public void ClearCellViewEventHeight()
        {
            foreach (CellView cell in CellList)
            {
                cell.EventHeight = 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// 一天的格子
    /// </summary>
    public class CellView
    {
        /// <summary>
        /// A field rather than a property, so OffsetCells can move it in place.
        /// </summary>
        public Rectangle Rect;
        public DateTime Date { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Always true outside month view; see BuildList.
        /// </summary>
        public bool IsCurrentMonth { get; set; }
        public int EventHeight { get; set; }

        public bool IsToday
        {
            // BuildList sets Date to midnight, which is what lets it equal DateTime.Today; a Date
            // with a time of day would never match.
            get { return Date == DateTime.Today; }
        }

        /// <summary>
        /// 日期数字
        /// </summary>
        public string DisplayValue
        {
            get { return Date.Day.ToString(); }
        }

        /// <summary>
        /// 星期文字（显示在农历日期前）
        /// </summary>
        public string DisplayWeekValue
        {
            get { return Date.ToString("ddd"); }
        }
    }

    /// <summary>
    /// 表头的一格
    /// </summary>
    public class HeaderView
    {
        /// <summary>
        /// A field for the same reason as CellView.Rect: OffsetCells shifts it in place.
        /// </summary>
        public Rectangle Rect;
        public string ShortName { get; set; }
        public string MidName { get; set; }
        public string LongName { get; set; }
    }
}
