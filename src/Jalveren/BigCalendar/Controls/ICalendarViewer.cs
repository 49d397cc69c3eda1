/*
 * Contract for a view that takes a calendar collection, can page forward, back or to a given date,
 * and redraws itself through UpdateSelf.
 */
using System;
using DDay.iCal;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 显示一段时间内日历数据的视图
    /// </summary>
    public interface ICalendarViewer
    {
        void SetCalendarCollection(iCalendarCollection col);
        void GotoNextPeriod();
        void GotoPreviousPeriod();
        void GotoADay(DateTime adate);
        void UpdateSelf();
    }
}
