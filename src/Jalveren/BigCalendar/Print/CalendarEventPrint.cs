/*
 * Turns calendar occurrences into per-day print entries for one month. GetPrintEvent clips each
 * event to the range from the 1st up to day currentMonthDay. It emits one CalendarEventPrint for a
 * same-day event and one per covered day for a multi-day event, with IsMulFirst marking the first
 * emitted day. Occurrences whose component is not an Event, or that fall outside the range,
 * produce nothing.
 */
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
        /// <summary>
        /// Setting this to false forces IsMulFirst back to true, so a single-day entry always
        /// counts as its own first day; setting it to true leaves IsMulFirst unchanged, which is
        /// why callers assign IsMulFirst after it.
        /// </summary>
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
            List<CalendarEventPrint> printEvents = new List<CalendarEventPrint>();
            printEvents.Clear();
            foreach (Occurrence o in eventList)
            {
                Event e = o.Component as Event;
                if (e == null)
                    continue;
                // The window runs from midnight of the 1st to 23:59:59 of day currentMonthDay; the
                // checks below compare eventStart.Date and eventEnd.Date against it.
                DateTime begin = new DateTime(year, month, 1, 0, 0, 0);
                DateTime end = new DateTime(year, month, currentMonthDay,23,59,59);
                DateTime eventStart = o.Period.StartTime.UTC.ToLocalTime();
                DateTime eventEnd = o.Period.EndTime.UTC.ToLocalTime();
                // An all-day occurrence with equal start and end is first pushed out one day, so
                // the correction below brings it back to that same day rather than the day before.
                if (e.IsAllDay && eventStart == eventEnd)
                {
                    eventEnd = eventEnd.AddDays(1);
                }
                /*  全天事项的结束时间是结束日的次日，
                 *  修正为结束日当天，使全天和普通事项的日期划分一致
                 */
                if (e.IsAllDay)
                {
                    // For example, an all-day event stored as 4-6 to 4-8 becomes 4-6 to 4-7 and
                    // prints on two days.
                    eventEnd = eventEnd.AddDays(-1);
                }
                // 跨天的日程
                if (eventStart.Date != eventEnd.Date)
                {
                    //见正式图：4-30 -> 4-6
                    int dayCount, startDay;
                    // Both ends lie outside the window, so every day from 1 to currentMonthDay is
                    // filled.
                    if (eventStart.Date < begin && eventEnd.Date > end)
                    {
                        dayCount = currentMonthDay;
                        startDay = 1;
                    }
                    //见正式图：4-30 -> 5-2
                    else if (eventStart.Date < begin && eventEnd.Date >= begin && eventEnd.Date <= end)
                    {
                        // Starting before the month, the event fills day 1 through its end day;
                        // 4-30 to 5-2 printed for May gives dayCount 2, days 1 and 2.
                        dayCount = eventEnd.Day;
                        startDay = 1;
                    }
                    //见正式图：4-6 -> 5-20
                    else if (eventStart.Date >= begin && eventStart.Date < end && eventEnd.Date > end)
                    {
                        // Running past the window, it fills from its start day to currentMonthDay;
                        // 4-6 to 5-20 with currentMonthDay 30 gives 30 - 6 + 1 = 25 days, 6 to 30.
                        dayCount = currentMonthDay - eventStart.Day + 1;
                        startDay = eventStart.Day;
                    }
                    //见正式图：4-6 -> 4-10
                    else if (eventStart.Date >= begin && eventEnd.Date <= end)
                    {
                        dayCount = eventEnd.Day - eventStart.Day + 1;
                        startDay = eventStart.Day;
                    }
                    else
                        continue;

                    bool isFirst = true;
                    // One entry per covered day, each with equal StartDay and EndDay; only the
                    // first gets IsMulFirst true, even when the event began before the month and
                    // the first entry is day 1.
                    for (int j = 0; j < dayCount; j++)
                    {
                        CalendarEventPrint printEvent = new CalendarEventPrint();
                        printEvent.IsMulity = true;
                        printEvent.IsAllDay = e.IsAllDay;
                        printEvent.IsMulFirst = isFirst;
                        printEvent.EventColor = BaseCalendar.GetColorFromOccourence(o);
                        // EventTime comes from the event's DTStart converted to local time, not
                        // from the occurrence period.
                        printEvent.EventTime = e.DTStart.UTC.ToLocalTime();                      
                        printEvent.Summary = e.Summary;
                        printEvent.StartDay = startDay + j;
                        printEvent.EndDay = startDay + j;
                        printEvents.Add(printEvent);
                        isFirst = false;
                    }
                }
                // 当天的日程
                else if (eventStart.Date >= begin && eventStart.Date <= end)
                {
                    // Same-day occurrences are kept only when their date falls within the window,
                    // and occupy just that day.
                    CalendarEventPrint printEvent = new CalendarEventPrint();
                    printEvent.IsMulity = false;
                    printEvent.IsAllDay = e.IsAllDay;
                    printEvent.EventColor = BaseCalendar.GetColorFromOccourence(o);
                    printEvent.EventTime = e.DTStart.UTC.ToLocalTime();                  
                    printEvent.Summary = e.Summary;
                    printEvent.StartDay = eventStart.Day;
                    printEvent.EndDay = eventStart.Day;
                    printEvents.Add( printEvent);
                }
            }

                // Entries follow the order of eventList, with a multi-day event's days contiguous
                // and ascending.
                return printEvents;
        }
    }
}
