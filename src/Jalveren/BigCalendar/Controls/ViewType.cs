namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 大日历的视图类型
    /// </summary>
    public enum ViewType
    {
        Month,
        Week,
        Day,
        List,
        Search
    }

    /// <summary>
    /// OnChanged 回调的 sender：发出通知的面板
    /// </summary>
    public enum SenderType
    {
        WeekPanel,
        AlldayPanel,
        MonthPanel,
        CalendarView
    }
}
