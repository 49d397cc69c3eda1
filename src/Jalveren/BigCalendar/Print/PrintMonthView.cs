/*
 * Lays out and draws one month of calendar events onto a GDI+ page, either for printing through
 * PrintPageEventArgs or for a preview surface of a given size. Each draw entry point splits the
 * area inside the margins into a title band, a 20-unit weekday header and a day grid. It then
 * calls the table, weekday header, day-position, event-fetch and cell-content steps in that order,
 * and can add a legend of active calendars and three mini months. The day-position step fills a
 * shared dictionary of label rectangles that the cell-content step reads and the entry point
 * clears afterwards. Events come from the active calendars of the CalendarManager given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using DesktopiCalendar.Kernel.Calendars;
using DDay.iCal;
using DDay.iCal.Components;
using System.Drawing.Printing;
using System.Drawing;

/*
 * 简介:用于月视图打印样式的主体绘图程序
 */
namespace Jalveren.BigCalendar.Print
{
    /// <summary>
    /// 月视图打印样式类
    /// </summary>
    class PrintMonthView
    {
        #region "Class Variables"
        //定义变量
        /// <summary>
        /// 月视图日历管理器
        /// </summary>
        CalendarManager objCalendarsForGetEvents;

        /// <summary>
        /// 绘图使用到的变量，存储表示星期天-星期六的字符串
        /// </summary>
        private string[] weekDay;

        /// <summary>
        /// 打印/预览年份
        /// </summary>
        private int year;

        /// <summary>
        /// 打印/预览月份
        /// </summary>
        private int month;

        /// <summary>
        /// 绘图使用到的变量，定义存储月份的字符数组
        /// </summary>
        private string[] monthString = { "January", "February", "March", "April", "May", "June", 
                                         "July", "August", "September", "October", "November", "December" };

        /// <summary>
        /// 绘图使用到的变量，定义平年每个月的天数的数组
        /// </summary>
        private int[] daysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        /// <summary>
        /// 定义大日历所需的Rectangle类型的Directory变量
        /// </summary>
        private Dictionary<string, Rectangle> calendarDictionary = new Dictionary<string, Rectangle>();

        /// <summary>
        /// 定义小日历所需的Rectangle类型的Directory变量
        /// </summary>
        private Dictionary<string, Rectangle> smallCalendarDictionary = new Dictionary<string, Rectangle>();

        //定义、新建日历下事件实例变量
        List<Occurrence> listEvent = new List<Occurrence>();

        /// <summary>
        /// 打印显示日历标题，默认为true
        /// </summary>
        private bool calendarTitleStatus = true;

        /// <summary>
        /// 颜色开关设置，默认为false
        /// </summary>
        private bool colorSetStatus = false;

        /// <summary>
        /// 设置以星期天为每周第一天，默认为true
        /// </summary>
        private bool sundayIsTheFirstDayOfWeek = true;

        /// <summary>
        /// 月视图是否显示小日历，默认为true
        /// </summary>
        private bool smallMonthView = true;

        /// <summary>
        /// 绘图使用的画刷
        /// </summary>
        private Brush brush = Brushes.Black;

        #endregion //"Class Variables"

        #region "Public Methods"

        /// <summary>
        /// 初始化类的变量赋值
        /// </summary>
        /// <param name="monthPage1">打印/预览月份</param>
        /// <param name="yearPage1">打印/预览年份</param>
        public PrintMonthView(int yearPage1, int monthPage1, CalendarManager printMonthCalendars, bool calendarTitle,
                                                          bool colorSet, bool setFirstDay, bool smallMonthViewCurrent)
        {
            // The four flags are copied once here; the draw methods read them later, and both
            // entry points may switch smallMonthView off for the rest of the instance's life when
            // the area is too narrow.
            this.calendarTitleStatus = calendarTitle;
            this.colorSetStatus = colorSet;
            this.sundayIsTheFirstDayOfWeek = setFirstDay;
            this.smallMonthView = smallMonthViewCurrent;

            // year and month choose the month drawn on every call; the day grid, the event range
            // and the mini months all derive from them, so month must be 1 to 12 or the DateTime
            // built in the draw methods throws.
            this.year = yearPage1;
            this.month = monthPage1;
            this.objCalendarsForGetEvents = printMonthCalendars;
        }

        /// <summary>
        /// 月视图打印方法
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="landscape">传参纸张方向,landscape为true是横向，landscape为false是纵向</param>
        /// <param name="count">统计打印到第几页</param>
        /// <param name="margins">页面边距变量的实例</param>
        /// <param name="e">传参该页面的PrintPageEventArgs e的实例，处理特定事件后调用</param>
        public void DrawMonthView(Graphics g, bool landscape, int count, Margins margins, PrintPageEventArgs e)
        {
            //声明相关区域实例
            Rectangle rect;   //总区域
            // Four areas stacked top to bottom inside the margins: the whole content area, the
            // title band, the weekday header row and the day grid.
            rect = new Rectangle();
            Rectangle rectCalendarTitle;      //大日历标题区域
            rectCalendarTitle = new Rectangle();
            Rectangle rectWeek;     //日历日历标题区域
            rectWeek = new Rectangle();
            Rectangle rectCalendar;    //大日历区域
            rectCalendar = new Rectangle();

            //获取当前打印月份的业务实现
            //First day of current month
            DateTime firstDay = new DateTime(year, month, 1);

            //可修改参数，打印纸张上，所有区域与视图边界的距离
            int X_Distance = 25;
            // Y_Distance is the gap left under the grid; the page number is drawn into it, just
            // below the grid's bottom edge.
            int Y_Distance = 10;

            //可修改参数，小日历的大小
            int X_Width = 300;
            // X_Width is the width of the calendar legend in the title band and X_Width_Small the
            // width of the three mini months at its right, so 300 + 380 = 680 units is the
            // narrowest content area that shows both.
            int X_Width_Small = 380;
            //日历视图最小宽度
            int X_Width_Min = X_Width + X_Width_Small;
            //获取页面可打印区域大小
            int pageLeftX = (int)e.PageSettings.PrintableArea.X;
            // PrintableArea and Margins are both given in hundredths of an inch, so the sizes
            // below combine without conversion.
            int pageTopY = (int)e.PageSettings.PrintableArea.Y;
            int pageableWidth = (int)e.PageSettings.PrintableArea.Width;
            int pageableHeight = (int)e.PageSettings.PrintableArea.Height;

            //Change the size for landscape layout
            float X_addWidth;
            float Y_addHeight;
            int verticaldividedCopys;

            //页面方向是横向
            if (landscape)
            {
                // In landscape the printable width and height are exchanged, so the page is laid
                // out with its long side across.
                int temp = pageableWidth;
                pageableWidth = pageableHeight;
                pageableHeight = temp;
            }

            //设置页面显示区域
            rect.X = margins.Left;
            rect.Y = margins.Top;
            rect.Width = pageableWidth - margins.Left - margins.Right;
            rect.Height = pageableHeight - margins.Top - margins.Bottom;

            //打印预览显示宽度不够显示小日历
            if (rect.Width < X_Width_Min)
            {
                // The field itself is changed, so this instance draws no mini months on later
                // pages either, even if a later page is wider.
                smallMonthView = false;
            }

            //是否显示小日历
            //A3信纸横向/Legal V1版本（支持任何大小的纸张）
            if (smallMonthView)
            {
                // Title band heights: 100 when mini months are shown, 70 for the legend alone, 50
                // when neither is drawn; the three branches cover every combination of the two
                // flags.
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 100;
            }
            //A3信纸纵向/Letter/A4/Legal V1版本（支持任何大小的纸张）
            else if (!smallMonthView && calendarTitleStatus)
            {
                //不显示小日历，但显示大日历标题
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 70;
            }
            //A4纵向（无大日历标题）/Legal V1版本（支持任何大小的纸张）
            else if (!calendarTitleStatus && !smallMonthView)
            {
                //不显示小日历,也不显示大日历标题
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 50;
            }

            // The weekday header sits directly under the title band and is a fixed 20 units high.
            rectWeek.X = rect.X;
            rectWeek.Y = rect.Y + rectCalendarTitle.Height;
            rectWeek.Width = rect.Width;
            rectWeek.Height = 20;

            // The grid takes everything below the header except Y_Distance; with the 1000-high
            // area and a 100 title band this is 1000 - 120 - 10 = 870.
            rectCalendar.X = rect.X;
            rectCalendar.Y = rect.Y + rectCalendarTitle.Height + rectWeek.Height;
            rectCalendar.Width = rect.Width;
            rectCalendar.Height = rect.Height - (rectCalendar.Y - rect.Y) - Y_Distance;

            // rect.Width / 7 is integer division done before the float conversion, so a 750-wide
            // area gives 107-unit cells and leaves 1 unit at the right.
            X_addWidth = rect.Width / 7;
            Y_addHeight = 0;
            verticaldividedCopys = 0;

            // CalculateWeeksOfMonth returns one more than the number of week rows, hence the - 1;
            // a 31-day month starting on Saturday with Sunday first returns 7, giving 6 rows.
            verticaldividedCopys = CalculateWeeksOfMonth(firstDay) - 1;

            // Also integer division: an 870-high grid over 6 rows gives 145 per row.
            // verticaldividedCopys is at least 4 here, so the divisor is never zero.
            Y_addHeight = rectCalendar.Height / verticaldividedCopys;

            if (calendarTitleStatus)
            {
                //绘制月视图表格的大日历标题区
                Rectangle rectCalendarTitleMonthView = new Rectangle();
                // The legend box starts X_Distance below the top of the title band and is X_Width
                // wide, leaving the right side of the band to the mini months.
                rectCalendarTitleMonthView.X = rectCalendarTitle.X;
                rectCalendarTitleMonthView.Y = rectCalendarTitle.Y + X_Distance;
                rectCalendarTitleMonthView.Width = X_Width;
                rectCalendarTitleMonthView.Height = rectCalendarTitle.Height - X_Distance;

                DrawMonthViewHead(g, rectCalendarTitleMonthView);
            }

            //绘制右上角页数
            DrawMonthViewPageNumber(g, count, rectCalendar);

            //绘制日历视图中的表格
            DrewMonthViewTable(g, rectCalendar, X_addWidth, Y_addHeight, verticaldividedCopys);

            //绘制月视图大日历周数标题栏
            DrawMonthViewWeekTitle(g, rectWeek, X_addWidth, Y_addHeight);

            //获取绘制大日历的周数信息
            GetMonthViewCalendarInfo(firstDay, rectCalendar, X_addWidth, Y_addHeight);

            //获取大日历包含的事件
            GetEvent();

            //绘制月视图大日历的视图内容
            DrawMonthViewCalendar(g, rect, firstDay, X_addWidth, Y_addHeight);

            //绘制月视图小日历
            if (rectCalendarTitle.Width > X_Width_Min && smallMonthView)
            {
                // The mini months take the right X_Width_Small units of the title band at its full
                // height; an area exactly 680 wide also gets none here, because this test is
                // strict while the earlier one clears the flag only below 680.
                Rectangle rectSmallCalendar = new Rectangle(
                    rectCalendarTitle.X + rectCalendarTitle.Width - X_Width_Small, rectCalendarTitle.Y,
                    X_Width_Small, rectCalendarTitle.Height);
                DrawSmallCalendar(g, rectSmallCalendar, month, year);
            }

            //注意当前打印最后一页，也是毎月月历打印完毕的情况
            calendarDictionary.Clear();
        }

        /// <summary>
        /// 月视图打印预览方法
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="landscape">传参纸张方向,landscape为true是横向，landscape为false是纵向</param>
        /// <param name="count">统计打印到第几页</param>
        /// <param name="paperWidth">打印预览控件的宽度</param>
        /// <param name="paperHeight">打印预览控件的高度</param>
        /// <param name="margins">页面边距变量的实例</param>
        public void DrawPreviewMonthView(Graphics g, bool landscape, int count, int paperWidth, int paperHeight, Margins margins)
        {
            //声明相关区域实例
            Rectangle rect;    //总区域
            // Same layout as DrawMonthView, but the size comes from the preview control and no
            // landscape swap is done, so the caller passes width and height already in the wanted
            // orientation.
            rect = new Rectangle();
            Rectangle rectCalendarTitle;   //大日历标题区域
            rectCalendarTitle = new Rectangle();
            Rectangle rectWeek;  //日历日历标题区域
            rectWeek = new Rectangle();
            Rectangle rectCalendar;    //大日历区域
            rectCalendar = new Rectangle();

            //获取当前打印月份的业务实现
            //First day of current month
            DateTime firstDay = new DateTime(year, month, 1);

            //可修改参数，打印纸张上，所有区域与视图边界的距离
            int X_Distance = 25;
            int Y_Distance = 10;

            //可修改参数，小日历的大小
            int X_Width = 300;
            int X_Width_Small = 380;
            //日历视图最小宽度
            int X_Width_Min = X_Width + X_Width_Small;

            //获取页面可打印区域大小
            int pageableWidth = paperWidth;
            // paperWidth and paperHeight serve directly as the printable size, and the margins are
            // taken off as for a printed page.
            int pageableHeight = paperHeight;

            //设置页面显示区域
            rect.X = margins.Left;
            rect.Y = margins.Top;
            rect.Width = pageableWidth - margins.Left - margins.Right;
            rect.Height = pageableHeight - margins.Top - margins.Bottom;

            //打印预览显示宽度不够显示小日历
            if (rect.Width < X_Width_Min)
            {
                // As in DrawMonthView, this clears the field for the rest of the instance's life.
                smallMonthView = false;
            }

            if (smallMonthView)
            {
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 100;
            }
            else if (!smallMonthView && calendarTitleStatus)
            {
                //不显示小日历，但显示大日历标题
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 70;
            }
            else if (!calendarTitleStatus && !smallMonthView)
            {
                //不显示小日历,也不显示大日历标题
                rectCalendarTitle.X = rect.X;
                rectCalendarTitle.Y = rect.Y;
                rectCalendarTitle.Width = rect.Width;
                rectCalendarTitle.Height = 50;
            }

            rectWeek.X = rect.X;
            rectWeek.Y = rect.Y + rectCalendarTitle.Height;
            rectWeek.Width = rect.Width;
            rectWeek.Height = 20;

            rectCalendar.X = rect.X;
            rectCalendar.Y = rect.Y + rectCalendarTitle.Height + rectWeek.Height;
            rectCalendar.Width = rect.Width;
            // Grid height = content height minus the title band, the 20-unit header and the
            // 10-unit bottom gap.
            rectCalendar.Height = rect.Height - (rectCalendar.Y - rect.Y) - Y_Distance;

            //Change the size for landscape layout
            float X_addWidth = rect.Width / 7;
            // Writes the computed cell width to the debug output only; nothing drawn depends on
            // it.
            System.Diagnostics.Debug.Print("AddWidth: " + X_addWidth.ToString());
            float Y_addHeight = 0;
            int verticaldividedCopys = 0;

            // One less than the returned value, the same row count DrawMonthView uses.
            verticaldividedCopys = CalculateWeeksOfMonth(firstDay) - 1;

            Y_addHeight = rectCalendar.Height / verticaldividedCopys;

            if (calendarTitleStatus)
            {
                //绘制月视图表格的大日历标题区
                Rectangle rectCalendarTitleMonthView = new Rectangle();
                rectCalendarTitleMonthView.X = rectCalendarTitle.X;
                rectCalendarTitleMonthView.Y = rectCalendarTitle.Y + X_Distance;
                rectCalendarTitleMonthView.Width = X_Width;
                rectCalendarTitleMonthView.Height = rectCalendarTitle.Height - X_Distance;

                DrawMonthViewHead(g, rectCalendarTitleMonthView);
            }

            //绘制右上角页数
            DrawMonthViewPageNumber(g, count, rectCalendar);

            //绘制日历视图中的表格
            DrewMonthViewTable(g, rectCalendar, X_addWidth, Y_addHeight, verticaldividedCopys);

            //绘制月视图大日历周数标题栏
            DrawMonthViewWeekTitle(g, rectWeek, X_addWidth, Y_addHeight);

            //获取绘制大日历的周数信息
            GetMonthViewCalendarInfo(firstDay, rectCalendar, X_addWidth, Y_addHeight);

            //获取大日历包含的事件
            GetEvent();

            //绘制月视图大日历的视图内容
            DrawMonthViewCalendar(g, rect, firstDay, X_addWidth, Y_addHeight);

            //绘制月视图小日历
            if (smallMonthView)
            {
                // Only the flag is tested here; since it was already cleared for widths under 680,
                // an area exactly 680 wide still gets mini months in preview.
                Rectangle rectSmallCalendar = new Rectangle(
                    rectCalendarTitle.X + rectCalendarTitle.Width - X_Width_Small, rectCalendarTitle.Y,
                    X_Width_Small, rectCalendarTitle.Height);
                DrawSmallCalendar(g, rectSmallCalendar, month, year);
            }

            //注意当前打印最后一页，也是毎月月历打印完毕的情况
            calendarDictionary.Clear();
        }

        /// <summary>
        /// 月视图打印方法，用于绘制月视图表格
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rect">传参大日历区域</param>
        /// <param name="addWidth">绘制表格每个单元格的宽度</param>
        /// <param name="addHeight">绘制表格每个单元格的高度</param>
        /// <param name="verticaldividedCopys">绘制月份最大横行数</param>
        public void DrewMonthViewTable(Graphics g, Rectangle rect, float addWidth, float addHeight, int verticaldividedCopys)
        {
            // Light gray 1-unit pen for the frame and inner lines, disposed at the end of the
            // method.
            Pen gPen = new Pen(Color.LightGray, 1F);

            //绘制边框
            Rectangle rectCalendar = new Rectangle();
            rectCalendar.X = rect.X;
            rectCalendar.Y = rect.Y;
            rectCalendar.Width = rect.Width;
            rectCalendar.Height = rect.Height;
            g.DrawRectangle(gPen, rectCalendar);

            // itemPoint[0] walks across and then down the grid, starting from the grid's left
            // edge; the starting values of itemPoint[1] are replaced inside the loops before use.
            PointF[] itemPoint = new PointF[2];
            itemPoint[0].X = rect.X;
            itemPoint[0].Y = rect.Y;
            itemPoint[1].X = rect.Width;
            itemPoint[1].Y = rect.Height;

            // Six vertical lines split the grid into seven day columns, each addWidth right of the
            // last; with 107-unit cells they fall at X + 107, X + 214 and so on up to X + 642.
            for (int i = 0; i < 6; i++)
            {
                // Resetting Y here also leaves itemPoint[0].Y at the grid top, which the row loop
                // below steps down from.
                itemPoint[0].Y = rectCalendar.Y;
                itemPoint[1].Y = rectCalendar.Y + rectCalendar.Height;
                itemPoint[0].X = itemPoint[0].X + addWidth;
                itemPoint[1].X = itemPoint[0].X;

                g.DrawLine(gPen, itemPoint[0], itemPoint[1]);
            }

            // verticaldividedCopys - 1 horizontal lines separate the rows; for 6 rows that is 5
            // lines at Y + addHeight, Y + 2 * addHeight and so on.
            for (int i = 0; i < verticaldividedCopys - 1; i++)
            {
                itemPoint[0].X = rectCalendar.X;
                itemPoint[1].X = rectCalendar.X + rectCalendar.Width;
                itemPoint[0].Y += addHeight;
                itemPoint[1].Y = itemPoint[0].Y;

                g.DrawLine(gPen, itemPoint[0], itemPoint[1]);
            }

            //绘制每行在纸张底部位置
            g.DrawLine(Pens.Gray, rectCalendar.X, rectCalendar.Y + rectCalendar.Height, rectCalendar.X + rectCalendar.Width,
                                                                     rectCalendar.Y + rectCalendar.Height);

            // Only this pen is created here; Pens.Gray is a shared system pen and is not disposed.
            gPen.Dispose();
        }


        /// <summary>
        /// 月视图打印方法，绘制月视图大日历周数标题栏
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rect">传参周数区域的Rectangle实例</param>
        /// <param name="addWidth">绘制表格每个单元格的宽度</param>
        /// <param name="addHeight">绘制表格每个单元格的高度</param>
        public void DrawMonthViewWeekTitle(Graphics g, Rectangle rect, float addWidth, float addHeight)
        {
            // Starts at 12 pt bold; the size may drop to 8 or 6 pt below if even the three-letter
            // names do not fit a column.
            Font weekFont = new Font("Microsoft YaHei", 12, FontStyle.Bold, GraphicsUnit.Point);
            StringFormat stringFormatCenter = new StringFormat();
            stringFormatCenter.Alignment = StringAlignment.Center;
            stringFormatCenter.LineAlignment = StringAlignment.Center;
            // The width of the longest weekday name decides between full names and three-letter
            // abbreviations for all seven columns.
            float singleWeekTest = g.MeasureString("Wednesday", weekFont).Width;

            //设置是否以星期天为一周第一天
            if (addWidth < singleWeekTest)
            {
                // The name order has to match the column mapping in GetMonthViewCalendarInfo,
                // which places Sunday in column 0 or 6 according to the same flag.
                if (sundayIsTheFirstDayOfWeek)
                {
                    // weekDay is a shared field that DrawMonthViewSmallCalendar overwrites with
                    // single letters, so each drawer sets it before reading it.
                    weekDay = new String[] { "SUN", "MON", "TUE", "WED", "THU", "FRI", "SAT" };
                }
                else
                {
                    weekDay = new String[] { "MON", "TUE", "WED", "THU", "FRI", "SAT", "SUN" };
                }
            }
            else
            {
                if (sundayIsTheFirstDayOfWeek)
                {
                    weekDay = new String[] { "Sunday", "Monday", "Tuesday", "Wednesday", 
                                                        "Thursday", "Friday", "Saturday" };
                }
                else
                {
                    weekDay = new String[] { "Monday", "Tuesday", "Wednesday", "Thursday", 
                                                        "Friday", "Saturday", "Sunday" };
                }
            }

            //根据日历标题栏内容与原字体的大小决定对字体是否进行调整
            if (addWidth < g.MeasureString("MON", weekFont).Width)
            {
                // The test is repeated with the smaller font, so a column narrower than "MON" at 8
                // pt ends at 6 pt; no smaller size is tried.
                weekFont = new Font("Microsoft YaHei", 8, FontStyle.Bold, GraphicsUnit.Point);
            }

            if (addWidth < g.MeasureString("MON", weekFont).Width)
            {
                weekFont = new Font("Microsoft YaHei", 6, FontStyle.Bold, GraphicsUnit.Point);
            }

            // Each name is centred in a box one column wide and one font line high at the top of
            // the header row.
            for (int i = 0; i <= 6; i++)
            {
                //Draw day of week 
                g.DrawString(weekDay[i], weekFont, Brushes.Black, new Rectangle(rect.X, rect.Y, (int)addWidth, weekFont.Height), stringFormatCenter);
                // rect is a value-type copy, so advancing its X does not move the caller's
                // rectangle.
                rect.X += (int)addWidth;
            }
        }

        /// <summary>
        /// 月视图打印方法，绘制月视图大日历的视图内容
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rect">传参大日历的Rectangle实例</param>
        /// <param name="firstDay">绘制月当月日期的第一周的第一天</param>
        /// <param name="addWidth">单元格宽度</param>
        /// <param name="addHeight">单元格高度</param>
        public void DrawMonthViewCalendar(Graphics g, Rectangle rect, DateTime firstDay, float addWidth, float addHeight)
        {
            // stringFormatLeft and stringFormatCenterEveryDay keep the default near alignment;
            // stringFormatCenter centres all-day text on one line with an ellipsis;
            // stringFormatEventLeft puts timed events at the top left and ends overflow with an
            // ellipsis.
            StringFormat stringFormatLeft = new StringFormat();
            StringFormat stringFormatEventLeft = new StringFormat();
            StringFormat stringFormatCenterEveryDay = new StringFormat();
            StringFormat stringFormatCenter = new StringFormat();

            stringFormatCenter.LineAlignment = StringAlignment.Center;
            stringFormatCenter.Alignment = StringAlignment.Center;
            stringFormatCenter.FormatFlags = StringFormatFlags.NoWrap;
            stringFormatCenter.Trimming = StringTrimming.EllipsisCharacter;

            stringFormatEventLeft.Trimming = StringTrimming.EllipsisCharacter;
            stringFormatEventLeft.Alignment = StringAlignment.Near;
            stringFormatEventLeft.LineAlignment = StringAlignment.Near;

            Font calendarTitleFont = new Font("Arial", 15, FontStyle.Bold);

            // Month name and year go at the top-left corner of the content area passed in, in a
            // 200-wide box one title line high; monthString is indexed from 0, hence month - 1.
            g.DrawString(monthString[month - 1] + " " + firstDay.Year.ToString(), calendarTitleFont, Brushes.Black,
                                                         new Rectangle(rect.X, rect.Y, 200, calendarTitleFont.Height), stringFormatEventLeft);

            //定义事件显示字体属性
            Font dayOfMonth = new Font("Microsoft YaHei", 8);
            // calendarEventFont and middleRemainFont are declared outside the day loop, so once a
            // narrow cell switches them to 5 pt every later day keeps the smaller size.
            Font calendarEventFont = new Font("Microsoft YaHei", 8);
            Font middleRemainFont = new Font("Microsoft YaHei", 8);
            //定义事件背景出的背景色属性
            Brush grayBrush = Brushes.Gray;
            Brush textBrush = Brushes.Black;

            // Width of a two-digit number at the day-label size; event boxes are made this much
            // narrower than the cell so their text stays clear of the day number at the top right.
            int WidthOfTen = (int)g.MeasureString("55", dayOfMonth).Width;

            //通过字典中的横纵坐标绘制每天及该天中的所有事件
            foreach (KeyValuePair<string, Rectangle> kvp in calendarDictionary)
            {
                // Each key is a day number whose rectangle, from GetMonthViewCalendarInfo, starts
                // 15 units left of its cell's right edge, which puts the gray label in the cell's
                // top-right corner.
                if (!kvp.Key.StartsWith("week"))
                {
                    g.DrawString(kvp.Key, dayOfMonth, grayBrush, kvp.Value, stringFormatLeft);
                }
                //设置事件的绘制坐标
                float x = kvp.Value.X - addWidth + 15;
                // x undoes that label offset: label X - addWidth + 15 is the cell's left edge,
                // e.g. a label at 50 + 107 - 15 = 142 gives x = 50. y is the top of the cell's
                // row.
                float y = kvp.Value.Y;

                // eventAmount counts this day's events that were not drawn; eventEachDayAmount is
                // the height already used by entries stacked in this cell.
                int eventAmount = 0;
                int eventEachDayAmount = 0;

                int addHeightNow = calendarEventFont.Height;
                // Entries may fill the cell only down to one font line above its bottom; that last
                // line, rectForRemainEvents, is kept for the "events left" note.
                int addHeightRectMax = (int)(addHeight - calendarEventFont.Height);

                Rectangle rectForRemainEvents = new Rectangle((int)x, (int)(y + addHeight - middleRemainFont.Height),
                    (int)addWidth, middleRemainFont.Height);

                Rectangle rectEvent;
                rectEvent = new Rectangle();
                Rectangle rectEvent1;
                rectEvent1 = new Rectangle();

                //绘制日历每天所有的事件
                //对日历的所有日期进行排序后，通过GetPrintEvent方法，绘制每一天的日期
                listEvent.Sort();

                // For every day cell the occurrence list is sorted with its default comparer and
                // turned into printable entries again, then filtered below by start day.
                List<CalendarEventPrint> listEventPrint = CalendarEventPrint.GetPrintEvent(listEvent, year, month, GetDaysOfMonth(month, year));

                foreach (CalendarEventPrint cal in listEventPrint)
                {
                    // Matching compares the day key with StartDay's text, so an entry appears only
                    // in the cell of the day number it reports as its start.
                    if (kvp.Key == cal.StartDay.ToString())
                    {
                        // Counted up front and counted down once drawn, so whatever remains after
                        // the loop is the number of hidden entries.
                        eventAmount++;

                        // colorSetStatus true prints every event marker in black; false uses each
                        // event's own color through a new SolidBrush.
                        if (colorSetStatus)
                        {
                            textBrush = Brushes.Black;
                        }
                        else
                        {
                            textBrush = new SolidBrush(cal.EventColor);
                        }

                        string eventText;

                        // Prefix rules: all-day entries get none, a later segment of a multi-day
                        // event gets "...", anything else shows its start time in short form; a
                        // space and the summary follow.
                        if (cal.IsAllDay)
                        {
                            eventText = "";
                        }
                        else if (cal.IsMulity && !cal.IsMulFirst)
                        {
                            eventText = "...";
                        }
                        else
                        {
                            eventText = cal.EventTime.ToShortTimeString();
                        }

                        eventText += " ";
                        eventText += cal.Summary;

                        //防止宽度过小时，字体造成文本不能禁止超出边界
                        int widthEvent = (int)g.MeasureString(eventText, calendarEventFont).Width;
                        // The text is measured as a single line; its width against the cell width
                        // decides below how many lines the entry gets.
                        int heightEvent = (int)g.MeasureString(eventText, calendarEventFont).Height;
                        // In cells under 80 wide and under 100 high the text switches to 5 pt and
                        // each entry takes one line of that font, as does the "events left" note.
                        if (addWidth < 80 && addHeight < 100)
                        {
                            stringFormatEventLeft.FormatFlags = StringFormatFlags.NoWrap;
                            stringFormatEventLeft.FormatFlags = StringFormatFlags.LineLimit;

                            calendarEventFont = new Font("Microsoft YaHei", 5);
                            addHeightNow = calendarEventFont.Height;
                            middleRemainFont = calendarEventFont;
                        }
                        else if (cal.IsAllDay)
                        {
                            // All-day entries always take one line, as do timed entries narrower
                            // than the cell minus the day-label width.
                            addHeightNow = calendarEventFont.Height;
                        }
                        else if (widthEvent < addWidth - WidthOfTen)
                        {
                            addHeightNow = calendarEventFont.Height;
                        }
                        else
                        {
                            stringFormatEventLeft.FormatFlags = StringFormatFlags.NoWrap;
                            stringFormatEventLeft.FormatFlags = StringFormatFlags.LineLimit;
                            // Estimated wrapped height: (text width / cell width) lines plus one
                            // more line, capped just over two lines; e.g. text 150 wide in a 100
                            // cell with 20-high lines gives 1.5 * 20 + 20 = 50, which is at least
                            // 40, so the height becomes 41.
                            addHeightNow = (int)(widthEvent / addWidth * heightEvent + calendarEventFont.Height);

                            if (addHeightNow >= calendarEventFont.Height * 2)
                                addHeightNow = calendarEventFont.Height * 2 + 1;
                        }

                        // Each entry sits under the ones before it, 5 units below the running
                        // total, narrower than the cell by the two-digit label width and one unit
                        // taller than its computed height.
                        rectEvent = new Rectangle((int)x, (int)y + eventEachDayAmount, (int)addWidth - WidthOfTen, addHeightNow + 1);
                        rectEvent.Offset(0, 5);

                        // The height is added even when the entry is not drawn, so once one entry
                        // overflows, every later entry of that day overflows too and is counted as
                        // left.
                        eventEachDayAmount += addHeightNow;

                        //绘制日历中在单元格出的事件及矩形背景色封闭代表，及位置
                        if (eventEachDayAmount < addHeightRectMax)
                        {
                            // All-day entries are drawn as a filled pill: a rectangle inset 5
                            // units on each side, closed by two full ellipses 10 wide at its ends,
                            // with the text centred over it in white.
                            if (cal.IsAllDay)
                            {
                                rectEvent1.X = rectEvent.X + 5;
                                rectEvent1.Y = rectEvent.Y;
                                rectEvent1.Width = rectEvent.Width - 10;
                                rectEvent1.Height = rectEvent.Height - 2;

                                g.FillRegion(textBrush, new Region(rectEvent1));
                                g.FillPie(textBrush, rectEvent.X, rectEvent.Y, 10, rectEvent1.Height, 0, 360);
                                g.FillPie(textBrush, rectEvent.X + rectEvent1.Width, rectEvent.Y, 10, rectEvent1.Height, 0, 360);
                                g.DrawString(eventText, calendarEventFont, Brushes.White, rectEvent1, stringFormatCenter);
                            }
                            else
                            {
                                // Timed entries get a bar 8 wide and a third of a line high, set a
                                // third of a line down beside the first text line; the text starts
                                // 8 units to its right in black.
                                g.DrawRectangle(Pens.Transparent, rectEvent);
                                g.FillRectangle(textBrush, rectEvent.X, rectEvent.Y + calendarEventFont.Height / 3, 8, calendarEventFont.Height / 3);
                                rectEvent.X += 8;
                                g.DrawString(eventText, calendarEventFont, Brushes.Black, rectEvent, stringFormatEventLeft);
                            }

                            // A drawn entry no longer counts toward the hidden total.
                            eventAmount--;
                        }
                    }
                }

                //绘制单元格中事件过多，大于某一天格子的大小，绘制显示

                if (eventAmount > 0)
                {
                    // For example, 5 matching entries of which 3 fit leave eventAmount at 2 and
                    // print "2 events left" on the reserved bottom line of the cell.
                    g.DrawRectangle(Pens.Transparent, rectForRemainEvents);
                    g.DrawString(eventAmount.ToString() + " events left", middleRemainFont, Brushes.Black,
                                                                                rectForRemainEvents, stringFormatCenterEveryDay);
                }
            }
        }

        /// <summary>
        /// 月视图打印方法，获取绘制月视图大日历所有的周数信息
        /// </summary>
        /// <param name="firstDay">绘制月当月日期的第一周的第一天</param>
        /// <param name="rect">传参大日历的Rectangle实例</param>
        /// <param name="addWidth">单元格宽度</param>
        /// <param name="addHeight">单元格高度</param>
        /// <returns>返回月视图大日历日期集合的频道变量calendarDictionary</returns>
        public Dictionary<string, Rectangle> GetMonthViewCalendarInfo(DateTime firstDay, Rectangle rect, float addWidth, float addHeight)
        {
            int firstDayOfWeek;

            //根据日期计算是否设置星期天为第一天时顺序正确
            if (sundayIsTheFirstDayOfWeek)
            {
                // firstDayOfWeek is the column of the 1st: with Sunday first it is DayOfWeek as is
                // (Sunday 0 to Saturday 6); with Monday first (d + 6) % 7 makes Monday 0 and
                // Sunday 6, e.g. Wednesday (3) becomes 2.
                firstDayOfWeek = Convert.ToInt32(firstDay.DayOfWeek);
            }
            else
            {
                firstDayOfWeek = (Convert.ToInt32(firstDay.DayOfWeek) + 6) % 7;
            }

            // day stays 0 through the blank columns before the 1st and becomes 1 when the first
            // row reaches the 1st's column.
            int day = 0;
            int firstDate = firstDay.Day;
            int datesOfMonth = GetDaysOfMonth(firstDay.Month, firstDay.Year);

            // Each label rectangle starts 15 units left of its cell's right edge, so x begins at
            // the first column's right edge minus 15; DrawMonthViewCalendar subtracts this back
            // out to find the cell.
            float x = rect.X + addWidth - 15;
            float y = rect.Y;
            // Writes the grid top to the debug output only.
            System.Diagnostics.Debug.Print("information " + rect.Y.ToString());
            int countNum, num, tempX, tempY;

            countNum = 0;
            num = 0;
            tempX = (int)(x);
            tempY = (int)(y);

            // At most seven rows are walked; the loop ends right after the row holding the last
            // day.
            for (; countNum < 7; countNum++)
            {
                num = day + 7;

                for (int j = 0; j < 7; j++)
                {
                    if (firstDayOfWeek == j && day == 0)
                    {
                        day = 1;
                    }

                    // Only real dates get an entry; cells before the 1st and after the last day
                    // are skipped but still advance tempX.
                    if (day > 0 && day <= datesOfMonth)
                    {
                        // Existing keys are kept, not updated, which is why both draw entry points
                        // clear calendarDictionary when they finish; without that, the next page
                        // would reuse earlier positions. Each label box is a fixed 60 x 50.
                        if (!calendarDictionary.ContainsKey(day.ToString()))
                            calendarDictionary.Add(day.ToString(), new Rectangle(tempX, tempY, 60, 50));

                        day++;
                    }

                    tempX += (int)addWidth;

                }

                // Stops after the row in which day passed the month's length; e.g. a 30-day month
                // starting in column 6 finishes in its sixth row.
                if (day > GetDaysOfMonth(month, year))
                {
                    break;
                }

                //tempY 为每一行月日期的纵坐标，日历视图填充满纸张中
                tempY += (int)addHeight;
                tempX = (int)(x);
            }

            // Returns the field itself, so callers see later additions and the Clear at the end of
            // the draw methods.
            return calendarDictionary;
        }

        /// <summary>
        /// 月视图打印方法，获取当前距离该年1月1日的日期天数，通过当前日期加上该年1月1日的与星期天的相差天数，
        /// 整天除以7天，求得该年的第几周
        /// </summary>
        /// <param name="year">传参年</param>
        /// <param name="month">传参月</param>
        /// <param name="day">传参该月的第几号</param>
        /// <returns>返回该周的第几周</returns>
        public int GetWeekNumberOfCurrDate(int year, int month, int day)
        {
            int weekNumber;      //周数
            int days = 0;
            int tempYear = year;
            // The week is counted from the start of the year: days before the end of the first
            // partial week are removed and the rest divided by 7.
            DateTime dtstart = new DateTime(tempYear, 1, 1);       //该年的第一天
            DateTime dtend = new DateTime(tempYear, 12, 31);        //该年的最后一天
            int daycount = System.Convert.ToInt32(dtend.DayOfYear);   //该年的天数
            int weekstart = System.Convert.ToInt32(dtstart.DayOfWeek);  //该年第一天是星期几
            // A Sunday start (0) is treated as 6, so diff, the days up to the end of the first
            // partial week, is 1 for a year starting on Sunday or Saturday and 5 for one starting
            // on Tuesday.
            if (weekstart <= 0)
            {
                weekstart = 6;
            }
            int diff = 7 - weekstart;
            // The first partial week counts as week 1 only when the raw DayOfWeek of the 1st is
            // below 4, Sunday to Wednesday; otherwise numbering starts at 0.
            if ((int)dtstart.DayOfWeek < 4)
            {
                weekNumber = 1;
            }
            else
            {
                weekNumber = 0;
            }

            // Adds the lengths of all earlier months, then the day, giving the day of the year.
            for (int i = 1; i < month; i++)
            {
                days = days + GetDaysOfMonth(i, tempYear);

            }

            days = days + day;
            days = days - diff;
            // Example for a year starting on Tuesday: weekNumber 1 and diff 5; for the 13th of
            // January days = 13 - 5 = 8 and 8 / 7 = 1, giving week 2. Integer division truncates
            // toward zero, so dates inside the first partial week, where days is 0 or negative,
            // keep the starting number.
            weekNumber = weekNumber + days / 7;

            return weekNumber;
        }

        /// <summary>
        /// 月视图打印方法，获取每个月的总天数
        /// </summary>
        /// <param name="month">月份</param>
        /// <param name="year">年份</param>
        /// <returns>返回当月日期数</returns>
        public int GetDaysOfMonth(int month, int year)
        {
            // February follows the Gregorian leap rule, divisible by 4 but not by 100, or
            // divisible by 400; so a year divisible by 100 but not by 400 gets 28.
            if (month == 2)
            {
                //闰年二月为29天
                return (year % 4 == 0 && year % 100 != 0) || (year % 400 == 0) ? 29 : 28;
            }
            else
            {
                // Other months come from the common-year table with month 1 at index 0; a month
                // outside 1 to 12 makes the array index throw IndexOutOfRangeException.
                return daysInMonth[month - 1];
            }
        }

        /// <summary>
        /// 月视图打印方法，绘制视图内容右上角页数
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="count">统计的页数</param>
        /// <param name="rect">传参大日历区域的Rectangle实例</param>
        public void DrawMonthViewPageNumber(Graphics g, int count, Rectangle rect)
        {
            if (colorSetStatus)
            {
                brush = Brushes.DarkGray;
            }
            else
            {

            }

            Font pageFont = new Font("Microsoft YaHei", 12);
            // The text is measured so its right end lines up with the grid's right edge.
            float pageStrWidth = g.MeasureString("Page " + count.ToString(), pageFont).Width;
            float pageStrHeight = g.MeasureString("Page " + count.ToString(), pageFont).Height;
            float x = rect.X + rect.Width - pageStrWidth;
            // y is the grid's bottom edge, so the text sits in the Y_Distance gap left under the
            // grid.
            float y = rect.Y + rect.Height;

            g.DrawString("Page " + count.ToString(), new Font("Microsoft YaHei", 12), Brushes.Black, new PointF(x, y));
        }

        #endregion//"Public Methods"

        #region "Private Methods"

        /// <summary>
        /// 月视图打印方法，获取斜体字体样式
        /// </summary>
        /// <param name="i">传参字号大小</param>
        /// <returns>返回的斜体字体</returns>
        private Font GetFont(int i)
        {
            // Returns a new italic font of i points on each call.
            return new Font("Microsoft YaHei", i, FontStyle.Italic, GraphicsUnit.Point);
        }

        /// <summary>
        /// 月视图打印方法，获取显示的事件集合
        /// </summary>
        /// <returns>返回日历事件集合</returns>
        public List<Occurrence> GetEvent()
        {
            // listEvent is emptied first so it holds only this month's occurrences;
            // DrawMonthViewCalendar reads the field afterwards.
            listEvent.Clear();
            iCalendar iCal = new iCalendar();
            // The range start is then moved back by the longest event duration, so an event that
            // begins before the 1st but runs into the month is still returned; with a 3-day
            // longest event the range starts at midnight 3 days before the 1st.
            DateTime selectMonthFirstDay = new DateTime(year, month, 1, 0, 0, 0);

            //Fix the bug for events in muilty months
            selectMonthFirstDay -= GetMaxDuration();

            // The range ends at 23:59:59 on the month's last day, found with GetDaysOfMonth.
            DateTime selectMonthLastDay = new DateTime(year, month, GetDaysOfMonth(month, year), 23, 59, 59);

            // A null category list is treated as empty; only calendars marked active contribute
            // occurrences, appended in category order.
            foreach (CalendarCategory cc in objCalendarsForGetEvents.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo ci in cc.ListItem)
                {
                    if (ci.IsActive)
                    {
                        listEvent.AddRange(ci.CalObject.GetOccurrences(selectMonthFirstDay, selectMonthLastDay));
                    }
                }
            }
            return listEvent;
        }

        /// <summary>
        /// 月视图打印方法，获取所有日历中事件的最大持续时间
        /// </summary>
        /// <returns>返回日程事件的最大持续时间</returns>
        private TimeSpan GetMaxDuration()
        {
            // Starts at zero, which is also the result when there is no calendar collection or it
            // has no events.
            TimeSpan duration = new TimeSpan();

            if (objCalendarsForGetEvents.CalendarCollection == null)
                return duration;

            // Takes the largest Duration over every event of every calendar in the collection,
            // active or not, so GetEvent widens its range by the worst case.
            foreach (iCalendar iCal in objCalendarsForGetEvents.CalendarCollection)
            {
                foreach (Event evt in iCal.Events)
                {
                    if (duration < evt.Duration.Value)
                        duration = evt.Duration.Value;
                }
            }

            return duration;
        }

        /// <summary>
        /// 月视图打印方法，切割字符串方法
        /// </summary>
        /// <param name="s">切割的字符串</param>
        /// <param name="start">开始切割点</param>
        /// <returns>返回切割后的字符串</returns>
        private string SubOfString(string s, int start)
        {
            // Returns the tail of s from index start; String.Substring throws
            // ArgumentOutOfRangeException when start is negative or past the end.
            return s.Substring(start);
        }

        /// <summary>
        /// 月视图打印方法，月视图打印方法，绘制月视图大日历标题区信息
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rectCalendarTitle">所有页面大日历标题区域的Rectangle实例</param>
        private void DrawMonthViewHead(Graphics g, Rectangle rectCalendarTitle)
        {
            StringFormat stringFormatLeft = new StringFormat();

            Font calendarTitleFont = GetFont(15);

            g.DrawRectangle(Pens.Transparent, rectCalendarTitle);

            /**打印大日历标题区的日历时，溢出标题区域的解决办法
             * 溢出标题区域的自动转移，绘制的日历换列显示**/
            Font titleFont = new Font("Microsoft YaHei", 6);
            float rectBottomPosition = rectCalendarTitle.Y + rectCalendarTitle.Height - 20;
            float tempFloat = rectCalendarTitle.Y;
            // Each legend column is as wide and as tall as the box; names are stacked down a
            // column and moved to the next column when they no longer fit.
            float setWidth = rectCalendarTitle.Width;
            float setHeight = titleFont.Height;
            // tempCalendarTitleHeight is the usable column height; it is set to 0 once the third
            // column is full, which stops any further name from being drawn.
            float tempCalendarTitleHeight = rectCalendarTitle.Height;
            float strHeight = titleFont.Height;

            // calendarsLeft counts active calendars not yet drawn; changeFlag counts column
            // changes, so 0, 1 and 2 mean the first, second and third column.
            int calendarsLeft = 0, changeFlag = 0;
            // resultAddHeight is the height used so far in the current column and resultAddWidth
            // the X offset of that column.
            float resultAddHeight = 0;
            float resultAddWidth = 0;

            Rectangle rectCalendar;
            rectCalendar = new Rectangle();

            foreach (CalendarCategory cc in objCalendarsForGetEvents.ListCategory ?? new List<CalendarCategory>())
            {
                foreach (CalendarInfo ci in cc.ListItem)
                {
                    if (ci.IsActive)
                    {
                        // As for events, colorSetStatus true gives a black marker and false the
                        // calendar's own color.
                        if (colorSetStatus)
                        {
                            brush = Brushes.Black;
                        }
                        else
                        {
                            brush = new SolidBrush(ci.Color);
                        }
                        calendarsLeft++;

                        string titleName = ci.Name;
                        float titleStrWidth = g.MeasureString(titleName, titleFont).Width;
                        float titleStrHeight = g.MeasureString(titleName, titleFont).Height;

                        // A name that fits the column less the 8-unit marker takes one line; a
                        // longer one takes (name width / column width + 1) lines, e.g. 450 wide in
                        // a 300 column takes 2.5 line heights.
                        if (titleStrWidth < setWidth - 8)
                        {
                            setHeight = strHeight;
                        }
                        else
                        {
                            setHeight = (titleStrWidth / setWidth + 1) * strHeight;
                        }

                        // The entry is placed at the current column offset, below the height
                        // already used in that column.
                        rectCalendar.X = (int)(rectCalendarTitle.X + resultAddWidth);
                        rectCalendar.Y = (int)(rectCalendarTitle.Y + resultAddHeight);
                        rectCalendar.Width = (int)setWidth - 8;
                        rectCalendar.Height = (int)setHeight;

                        resultAddHeight += setHeight;

                        // When the running height passes the column height during the first two
                        // columns, the entry moves to the top of the next column, setWidth further
                        // right, and that column's used height restarts at this entry's height.
                        if (resultAddHeight > tempCalendarTitleHeight && changeFlag < 2)
                        {
                            rectCalendar.X += (int)setWidth;
                            resultAddWidth += setWidth;
                            rectCalendar.Y = rectCalendarTitle.Y;
                            resultAddHeight = setHeight;
                            changeFlag++;
                        }

                        // In the first two columns an entry is drawn whenever it fits: a marker
                        // bar a third of a line high beside the name, then the name 8 units to its
                        // right.
                        if (resultAddHeight <= tempCalendarTitleHeight && changeFlag < 2)
                        {
                            calendarsLeft--;
                            g.DrawRectangle(Pens.Transparent, rectCalendar);
                            g.FillRectangle(brush, rectCalendar.X, rectCalendar.Y + titleFont.Height / 3, 8, titleFont.Height / 3);
                            rectCalendar.X += 8;
                            g.DrawString(ci.Name, titleFont, Brushes.Black, rectCalendar);
                        }

                        // In the third column an entry is drawn only while one more entry height
                        // stays free below it, leaving room for the "Calendars Left" line at the
                        // bottom.
                        if (resultAddHeight < tempCalendarTitleHeight - setHeight && changeFlag == 2)
                        {
                            calendarsLeft--;
                            g.DrawRectangle(Pens.Transparent, rectCalendar);
                            g.FillRectangle(brush, rectCalendar.X, rectCalendar.Y + titleFont.Height / 3, 8, titleFont.Height / 3);
                            rectCalendar.X += 8;
                            g.DrawString(ci.Name, titleFont, Brushes.Black, rectCalendar);
                        }

                        // Once the third column is full, both the used height and the column
                        // height are zeroed; every later calendar then fails both draw tests and
                        // stays counted in calendarsLeft.
                        if (changeFlag == 2 && resultAddHeight > tempCalendarTitleHeight - setHeight)
                        {
                            resultAddHeight = 0;
                            tempCalendarTitleHeight = 0;
                        }
                    }
                }
            }
            // Any calendars still counted are summarized on one line at the bottom of the box,
            // e.g. "4 Calendars Left", at the X of the last entry placed.
            if (calendarsLeft > 0)
            {
                rectCalendar.Y = rectCalendarTitle.Y + rectCalendarTitle.Height - titleFont.Height;
                g.DrawRectangle(Pens.Transparent, rectCalendar);
                g.DrawString(calendarsLeft.ToString() + " Calendars Left", titleFont, Brushes.Black, rectCalendar.X, rectCalendar.Y, stringFormatLeft);
            }
        }

        /// <summary>
        /// 月视图打印方法，绘制小日历区
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rect">大日历区域的Rectangle实例</param>
        /// <param name="monthCurrent">大日历当前月份</param>
        /// <param name="yearCurrent">大日历当前年份</param>
        private void DrawSmallCalendar(Graphics g, Rectangle rect, int monthCurrent, int yearCurrent)
        {
            // stringFormatCenter keeps the default near alignment; the month titles are centred by
            // the offset measured below instead.
            StringFormat stringFormatCenter = new StringFormat();

            Font smallCalendarFont = new Font("Microsoft YaHei", 8, FontStyle.Bold);
            Pen redPen = new Pen(Color.Red);
            Rectangle smallCalendarTitle;
            smallCalendarTitle = new Rectangle();
            Rectangle smallCalendar;
            smallCalendar = new Rectangle();

            int smallMonth, smallYear;

            // Three mini months are drawn left to right: the month before the printed one, the
            // printed one and the next; for month 1 the first is month 12 of the previous year.
            if (monthCurrent == 1)
            {
                smallMonth = 12;
                smallYear = yearCurrent - 1;
            }
            else
            {
                smallMonth = monthCurrent - 1;
                smallYear = yearCurrent;
            }

            // Each mini month gets a third of the box width, truncated by integer division, e.g.
            // 380 / 3 = 126.
            float columnWidth = rect.Width / 3;

            // l only counts the three passes; m is the column index used for the X position.
            for (int l = 2, m = 0; l >= 0; l--, m++)
            {
                smallCalendarTitle.X = (int)(rect.X + m * columnWidth);
                smallCalendarTitle.Y = rect.Y;
                float titleWidth = g.MeasureString(monthString[smallMonth - 1] + " " + smallYear.ToString(), smallCalendarFont).Width;
                // Centres the title in its column: (column width - title width) / 2, so a 90-wide
                // title in a 126 column starts 18 units in.
                float titleOffset = (columnWidth - titleWidth) / 2;
                g.DrawString(monthString[smallMonth - 1] + " " + smallYear.ToString(), smallCalendarFont, Brushes.Black, smallCalendarTitle.X + titleOffset, smallCalendarTitle.Y, stringFormatCenter);

                smallCalendar.X = smallCalendarTitle.X;
                // The day grid starts one title line down and fills the rest of the box.
                smallCalendar.Y = smallCalendarTitle.Y + smallCalendarFont.Height;
                smallCalendar.Width = (int)columnWidth;
                smallCalendar.Height = rect.Height - smallCalendarFont.Height;

                // Seven columns and seven equal rows, integer divided: row 0 holds the weekday
                // letters and rows 1 to 6 the weeks.
                float addWidth = smallCalendar.Width / 7;
                float addHeight = 0;
                int verticaldividedCopys = 7;

                addHeight = smallCalendar.Height / verticaldividedCopys;

                DateTime firstDay = new DateTime(smallYear, smallMonth, 1);

                // verticaldividedCopys is now one more than the week-row count, so the loop below
                // draws one background bar per week row.
                verticaldividedCopys = CalculateWeeksOfMonth(firstDay);

                // The dictionary is shared by all three passes and cleared before each month is
                // laid out.
                smallCalendarDictionary.Clear();

                GetMonthViewSmallCalendarInfo(firstDay, smallCalendar, addWidth, addHeight);

                PointF itemPoint;
                itemPoint = new PointF();
                itemPoint.X = smallCalendar.X + 2;
                // Bars begin one row down, under the weekday letters.
                itemPoint.Y = smallCalendar.Y + addHeight;

                for (int k = 0; k < verticaldividedCopys - 1; k++)
                {
                    // smallMonth is still the month of this pass here; DrawRoundRectFrame shades
                    // bars of the printed month dark and the others light.
                    DrawRoundRectFrame(g, itemPoint, addWidth - 20, addHeight, columnWidth, smallMonth);
                    itemPoint.Y += addHeight;
                }

                // The month and year advance before the numbers are drawn, but firstDay was built
                // earlier, so DrawMonthViewSmallCalendar still gets this pass's month; December
                // rolls over to January of the next year.
                if (smallMonth == 12)
                {
                    smallMonth = 1;
                    smallYear++;
                }
                else
                {
                    smallMonth++;
                }

                // Numbers are drawn after the bars so they appear on top of them.
                DrawMonthViewSmallCalendar(g, smallCalendar, firstDay, addWidth, addHeight);
            }
        }

        /// <summary>
        /// 月视图打印方法，绘制月视图小日历
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="rect">小日历区域的Rectangle实例</param>
        /// <param name="firstDay">小日历绘制的当月当前周的第一天</param>
        /// <param name="addWidth">小日历绘制的每个单元个的宽度</param>
        /// <param name="addHeight">小日历绘制的每个单元个的高度</param>
        public void DrawMonthViewSmallCalendar(Graphics g, Rectangle rect, DateTime firstDay, float addWidth, float addHeight)
        {
            StringFormat stringFormatLeft = new StringFormat();
            StringFormat stringFormatCenter = new StringFormat();
            StringFormat stringFormatCenterRight = new StringFormat();
            // stringFormatCenterRight centres the weekday letters; stringFormatCenter aligns the
            // day numbers to the far, right side of each cell.
            stringFormatCenterRight.Alignment = StringAlignment.Center;
            stringFormatCenter.Alignment = StringAlignment.Far;

            Font dayOfMonth = new Font("Microsoft YaHei", 6);
            Font weekTitleFont = new Font("Microsoft YaHei", 8);
            Brush smallCalendarStrBrush;

            // Day numbers of the printed month are white so they stand out on its dark bars;
            // neighbouring months use black on light bars.
            if (firstDay.Month == month)
            {
                smallCalendarStrBrush = Brushes.White;
            }
            else
            {
                smallCalendarStrBrush = Brushes.Black;
            }

            // Single letters are written into the shared weekDay field, replacing whatever
            // DrawMonthViewWeekTitle left there.
            if (sundayIsTheFirstDayOfWeek)
            {
                weekDay = new String[] { "S", "M", "T", "W", "T", "F", "S" };
            }
            else
            {
                weekDay = new String[] { "M", "T", "W", "T", "F", "S", "S" };
            }

            // The letters sit at the bottom of row 0, shifted a quarter cell right, one cell wide
            // each.
            Rectangle weekTitleRect = new Rectangle((int)(rect.X + addWidth / 4), (int)(rect.Y + addHeight - weekTitleFont.Height), (int)addWidth, weekTitleFont.Height);
            for (int i = 0; i <= 6; i++)
            {
                g.DrawString(weekDay[i], weekTitleFont, Brushes.Black, weekTitleRect, stringFormatCenterRight);
                weekTitleRect.X += (int)addWidth;
            }

            // Positions come from GetMonthViewSmallCalendarInfo, which must already have run for
            // this month; each rectangle is one whole cell.
            foreach (KeyValuePair<string, Rectangle> kvp in smallCalendarDictionary)
            {
                if (!kvp.Key.StartsWith("week"))
                {
                    g.DrawString(kvp.Key, dayOfMonth, smallCalendarStrBrush, kvp.Value, stringFormatCenter);
                }
            }

        }

        /// <summary>
        /// 月视图打印方法，获取月视图小日历日期集合
        /// </summary>
        /// <param name="firstDay">小日历绘制的当月当前周的第一天</param>
        /// <param name="rect">小日历区域的Rectangle实例</param>
        /// <param name="addWidth">小日历绘制的每个单元个的宽度</param>
        /// <param name="addHeight">小日历绘制的每个单元个的高度</param>
        /// <returns>返回月视图小日历的字典变量</returns>
        public Dictionary<string, Rectangle> GetMonthViewSmallCalendarInfo(DateTime firstDay, Rectangle rect, float addWidth, float addHeight)
        {
            int firstDayOfWeek;

            // Column of the 1st as in GetMonthViewCalendarInfo: raw DayOfWeek with Sunday first,
            // or (d + 6) % 7 with Monday first.
            if (sundayIsTheFirstDayOfWeek)
            {
                firstDayOfWeek = Convert.ToInt32(firstDay.DayOfWeek);
            }
            else
            {
                firstDayOfWeek = (Convert.ToInt32(firstDay.DayOfWeek) + 6) % 7;
            }

            int day = 0;
            int firstDate = firstDay.Day;
            int datesOfMonth = GetDaysOfMonth(firstDay.Month, firstDay.Year);

            float x = rect.X;
            // The first week row starts addHeight below the top, under the weekday letters; unlike
            // the big grid, each stored rectangle is a full cell rather than a label box.
            float y = rect.Y + addHeight;

            Rectangle rectSmallCalendar;
            rectSmallCalendar = new Rectangle();
            rectSmallCalendar.X = (int)x;
            rectSmallCalendar.Y = (int)y;
            rectSmallCalendar.Width = (int)addWidth;
            rectSmallCalendar.Height = (int)addHeight;

            int countNum, num;
            countNum = 0;
            num = 0;
            rectSmallCalendar.X = (int)x;
            rectSmallCalendar.Y = (int)y;

            for (; countNum < 7; countNum++)
            {
                num = day + 7;

                for (int j = 0; j < 7; j++)
                {
                    if (firstDayOfWeek == j && day == 0)
                    {
                        day = 1;
                    }

                    if (day > 0 && day <= datesOfMonth)
                    {
                        // Existing keys are skipped, so the caller clears the dictionary before
                        // each month.
                        if (!smallCalendarDictionary.ContainsKey(day.ToString()))
                            smallCalendarDictionary.Add(day.ToString(), rectSmallCalendar);

                        day++;
                    }

                    rectSmallCalendar.X += (int)addWidth;
                }

                // Stops after the row in which the last day was placed.
                if (day > GetDaysOfMonth(firstDay.Month, year))
                {
                    break;
                }

                // Next row: down one cell and back to column 0.
                rectSmallCalendar.Y += (int)addHeight;
                rectSmallCalendar.X = (int)x;
            }

            // Returns the shared field, the same object DrawMonthViewSmallCalendar reads.
            return smallCalendarDictionary;
        }

        /// <summary>
        /// 月视图打印方法，绘制月视图小日历中，每行日期的背景框圆角视图
        /// </summary>
        /// <param name="g">传参该页面绘图方法的Graphics g的实例</param>
        /// <param name="pointCurrent">单元格的起始点的变量</param>
        /// <param name="addWidth">绘制每个单元个的宽度</param>
        /// <param name="addHeight">绘制每个单元个的高度，及背景GraphicsPath的半圆大小</param>
        /// <param name="widthCurrent">绘制背景框的总宽度</param>
        /// <param name="monthTemp">绘制当前月月份</param>
        public void DrawRoundRectFrame(Graphics g, PointF pointCurrent, float addWidth, float addHeight, float widthCurrent, int monthTemp)
        {
            Brush brushColor;

            // Bars of the printed month are dim gray and those of neighbouring months light gray.
            if (monthTemp == month)
            {
                brushColor = Brushes.DimGray;
            }
            else
            {
                brushColor = Brushes.LightGray;
            }

            //设置日期背景色的圆角的起始偏移量
            float frameHeight = addHeight * 8 / 10;
            // The bar is 80% of a row high and its rounded ends are half-ellipses as wide as that
            // height; e.g. addHeight 20 gives frameHeight 16.
            float leftRightSide = frameHeight;
            float length = widthCurrent - leftRightSide;

            PointF pointStart = pointCurrent;
            PointF pointEnd;
            pointEnd = new PointF();

            // The straight part starts two thirds of an end width in and an eighth of the bar
            // height down; with height 16 and total width 120 it starts at X + 10.67 and is 120 -
            // 16 = 104 long.
            pointStart.X = pointCurrent.X + 2 * leftRightSide / 3;
            pointStart.Y = pointCurrent.Y + frameHeight / 8;

            pointEnd.X = pointStart.X + length - leftRightSide / 3 * 2;
            pointEnd.Y = pointStart.Y;

            g.FillRectangle(brushColor, pointStart.X, pointStart.Y, length, frameHeight);
            // A start of 90 with a 180 sweep fills the left half of an ellipse at X + 5.33,
            // capping the left end; 270 with a 180 sweep fills the right half at pointEnd, here X
            // + 104, so the bar ends at X + 120.
            g.FillPie(brushColor, pointCurrent.X + leftRightSide / 3, pointStart.Y, leftRightSide, frameHeight, 90, 180);
            g.FillPie(brushColor, pointEnd.X, pointEnd.Y, leftRightSide, frameHeight, 270, 180);
        }

        /// <summary>
        /// 月视图打印方法，获取绘制月视图需要绘制多少周数
        /// </summary>
        /// <param name="firstDayOfTheMonth">当月的第一天的日期信息</param>
        /// <returns>返回绘制月视图大日历及小日历中需要绘制多少周数</returns>
        private int CalculateWeeksOfMonth(DateTime firstDayOfTheMonth)
        {
            // Returns the week-row count a month needs plus one (5, 6 or 7), from the weekday of
            // the 1st and the month length; the big grid subtracts the one and the mini months
            // draw one bar fewer.
            int dayOfWeek = Convert.ToInt32(firstDayOfTheMonth.DayOfWeek);
            int days = GetDaysOfMonth(firstDayOfTheMonth.Month, firstDayOfTheMonth.Year);
            int verticaldividedCopys;

            //设置日历视图是否以星期天为一周的第一天
            if (sundayIsTheFirstDayOfWeek)
            {
                // Sunday first: a 28-day month starting on Sunday fills exactly 4 rows, so 5.
                if (firstDayOfTheMonth.DayOfWeek == DayOfWeek.Sunday && days == 28)
                {
                    verticaldividedCopys = 5;
                }
                else if (dayOfWeek < 5)
                {
                    // A 1st from Sunday to Thursday needs at most 5 rows, so 6; e.g. a Thursday
                    // start with 31 days uses 3 days in the first row and 28 in four more.
                    verticaldividedCopys = 6;
                }
                else if (dayOfWeek > 5 && days >= 30)
                {
                    // A Saturday start with 30 or 31 days spills into a sixth row, as does a
                    // Friday start with 31 days; both give 7.
                    verticaldividedCopys = 7;
                }
                else if (dayOfWeek == 5 && days == 31)
                {
                    verticaldividedCopys = 7;
                }
                else
                {
                    // The remaining cases, a Friday start with up to 30 days or a Saturday start
                    // with up to 29, fit in 5 rows.
                    verticaldividedCopys = 6;
                }
            }
            else
            {
                // Monday first still tests the raw DayOfWeek numbers: a 28-day month starting on
                // Monday gives 5.
                if (firstDayOfTheMonth.DayOfWeek == DayOfWeek.Monday && days == 28)
                {
                    verticaldividedCopys = 5;

                }
                else if (dayOfWeek == 6 && days == 31)
                {
                    // Saturday, five columns in, with 31 days and Sunday, the last column, with 30
                    // or more need six rows; every other case fits in five.
                    verticaldividedCopys = 7;
                }
                else if (dayOfWeek == 0 && days >= 30)
                {
                    verticaldividedCopys = 7;
                }
                else
                {
                    verticaldividedCopys = 6;
                }
            }

            return verticaldividedCopys;
        }

        #endregion//"Private Methods"
    }
}
