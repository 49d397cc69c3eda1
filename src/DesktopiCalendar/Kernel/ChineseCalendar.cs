/*
 * Turns a Gregorian date into a short lunar-calendar label using .NET's ChineseLunisolarCalendar.
 */
using System;
using System.Globalization;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// 农历日期
    /// </summary>
    public static class ChineseCalendar
    {
        private static readonly ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();

        private static readonly string[] months = { "正月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月", "十月", "冬月", "腊月" };

        private static readonly string[] days =
        {
            "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
            "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
            "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十"
        };

        //初一显示月份（闰月加“闰”），其余显示日
        public static string GetChineseDate(DateTime date)
        {
            int day = calendar.GetDayOfMonth(date);
            // For example, lunar day 15 gives days[14], 十五.
            if (day > 1)
                return days[day - 1];
            int month = calendar.GetMonth(date);
            int leapMonth = calendar.GetLeapMonth(calendar.GetYear(date));
            // GetMonth counts a leap month as a month of its own, so from the leap month on, the
            // name index shifts back by one. With GetLeapMonth returning 5, month 5 prints as 闰四月
            // and month 6 as 五月.
            if (leapMonth > 0 && month >= leapMonth)
                return (month == leapMonth ? "闰" : "") + months[month - 2];
            return months[month - 1];
        }
    }
}
