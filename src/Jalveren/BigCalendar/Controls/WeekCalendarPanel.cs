namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 周视图的时间格（7 列 × 24 小时）
    /// </summary>
    public class WeekCalendarPanel : BaseCalendarPanel
    {
        //左侧小时列的宽度，全天栏和表头按它对齐
        public const int TimeWidth = 60;
    }
}
