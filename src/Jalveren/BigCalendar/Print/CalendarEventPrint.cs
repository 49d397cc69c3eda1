using System;
using System.Collections.Generic;
using System.Drawing;
using DDay.iCal;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel.Calendars;

namespace Jalveren.BigCalendar.Print
{
    class CalendarEventPrint
    {
        public bool IsAllDay;
        /// <summary>
        /// 获取或设置是否跨天
        /// </summary>
        private bool isMulity;
        public bool IsMulity
        {
            get { return this.isMulity; }
            set
            {
                this.isMulity = value;
                if (!this.isMulity)
                    this.IsMulFirst = true;
            }
        }

        public bool IsMulFirst = true;

        /// <summary>
        /// 获取或设置事件摘要
        /// </summary>
        public string Summary;
        /// <summary>
        /// 获取或设置开始时间
        /// </summary>
        public DateTime EventTime;
        /// <summary>
        /// 事件颜色
        /// </summary>
        public Color EventColor;

        /// <summary>
        /// 开始天
        /// </summary>
        public int StartDay;
        /// <summary>
        /// 结束天
        /// </summary>
        public int EndDay;

        /// <summary>
        /// 获得当前月的含有日程的事件
        /// </summary>
        /// <param name="eventList"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public static List<CalendarEventPrint> GetPrintEvent(List<Occurrence> eventList, int year, int month, int currentMonthDay)
        {
            List<CalendarEventPrint> elist = new List<CalendarEventPrint>();
            elist.Clear();
            foreach (Occurrence o in eventList)
            {
                Event e = o.Component as Event;
                if (e == null)
                    continue;
                DateTime begin = new DateTime(year, month, 1, 0, 0, 0);
                DateTime end = new DateTime(year, month, currentMonthDay,23,59,59);
                DateTime eb = o.Period.StartTime.UTC.ToLocalTime();
                DateTime ee = o.Period.EndTime.UTC.ToLocalTime();
                if (e.IsAllDay && eb == ee)
                {
                    ee = ee.AddDays(1);
                }
                /*  全天事项的结束时间是结束日的次日，
                 *  修正为结束日当天，使全天和普通事项的日期划分一致
                 */
                if (e.IsAllDay)
                {
                    ee = ee.AddDays(-1);
                }
                // 跨天的日程
                if (eb.Date != ee.Date)
                {
                    //见正式图：4-30 -> 4-6
                    int dayCount, s;
                    if (eb.Date < begin && ee.Date > end)
                    {
                        dayCount = currentMonthDay;
                        s = 1;
                    }
                    //见正式图：4-30 -> 5-2
                    else if (eb.Date < begin && ee.Date >= begin && ee.Date <= end)
                    {
                        dayCount = ee.Day;
                        s = 1;
                    }
                    //见正式图：4-6 -> 5-20
                    else if (eb.Date >= begin && eb.Date < end && ee.Date > end)
                    {
                        dayCount = currentMonthDay - eb.Day + 1;
                        s = eb.Day;
                    }
                    //见正式图：4-6 -> 4-10
                    else if (eb.Date >= begin && ee.Date <= end)
                    {
                        dayCount = ee.Day - eb.Day + 1;
                        s = eb.Day;
                    }
                    else
                        continue;

                    bool b = true;
                    for (int j = 0; j < dayCount; j++)
                    {
                        CalendarEventPrint ce = new CalendarEventPrint();
                        ce.IsMulity = true;
                        ce.IsAllDay = e.IsAllDay;
                        ce.IsMulFirst = b;
                        ce.EventColor = BaseCalendar.GetColorFromOccourence(o);
                        ce.EventTime = e.DTStart.UTC.ToLocalTime();                      
                        ce.Summary = e.Summary;
                        ce.StartDay = s + j;
                        ce.EndDay = s + j;
                        elist.Add(ce);
                        b = false;
                    }
                }
                // 当天的日程
                else if (eb.Date >= begin && eb.Date <= end)
                {
                    CalendarEventPrint ce = new CalendarEventPrint();
                    ce.IsMulity = false;
                    ce.IsAllDay = e.IsAllDay;
                    ce.EventColor = BaseCalendar.GetColorFromOccourence(o);
                    ce.EventTime = e.DTStart.UTC.ToLocalTime();                  
                    ce.Summary = e.Summary;
                    ce.StartDay = eb.Day;
                    ce.EndDay = eb.Day;
                    elist.Add( ce);
                }
            }

                return elist;
        }
    }
}
