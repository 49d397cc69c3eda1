namespace Jalveren.BigCalendar.Controls
{
    using System;

    /// <summary>
    /// 日视图的时间格：只有一天一列的 WeekCalendarPanel
    /// </summary>
    public class DayCalendarPanel : WeekCalendarPanel
    {
        //isAllday 总是 false：全天事件由上面的 AlldayWeekCalendarPanel 显示
        public DayCalendarPanel(DateTime dateValue, bool isAllday) : base(dateValue, ViewType.Day)
        {
        }
    }
}
