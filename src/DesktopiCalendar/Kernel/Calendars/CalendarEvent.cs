/*
 * Wraps one occurrence of a calendar event for display. The constructor links the occurrence, its
 * Event component and the owning CalendarInfo, whose color it copies. Rects and TextRect hold
 * screen areas, and PtInTheView tests a point against Rects. CompareEvent orders events by time.
 * CalendarTodo pairs a to-do with its calendar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DDay.iCal.Components;
using Jalveren.BigCalendar.Controls;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// 视图中显示的一次事件发生
    /// </summary>
    public class CalendarEvent
    {
        public CalendarEvent()
        {
        }

        public CalendarEvent(CalendarInfo info, Occurrence oc)
        {
            ObjCalendarInfo = info;
            ObjOccurrence = oc;
            // Throws InvalidCastException if the occurrence's component is not an Event; with no
            // info, Color stays at its default value.
            EventData = (Event)oc.Component;
            if (info != null)
            {
                Color = info.Color;
            }
        }

        public Occurrence ObjOccurrence { get; set; }
        public CalendarInfo ObjCalendarInfo { get; set; }
        public Event EventData { get; set; }
        public Color Color { get; set; }
        public bool IsMulityDay { get; set; }
        public bool IsSelected { get; set; }
        public bool IsSolid { get; set; }
        public List<RectExtend> Rects { get; } = new List<RectExtend>();
        public Rectangle TextRect { get; set; }

        public DateTime StartDate
        {
            // The UTC start is converted to local time before the date is taken, so the day
            // matches the user's time zone.
            get { return ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date; }
        }

        public DateTime EndDate
        {
            get { return ObjOccurrence.Period.EndTime.UTC.ToLocalTime().Date; }
        }

        public string Summary
        {
            get { return EventData.Summary; }
        }

        public bool IsReadOnly
        {
            get { return ObjCalendarInfo == null || ObjCalendarInfo.IsReadOnly; }
        }

        public bool CanCreateEvent
        {
            // Relies on IsReadOnly being true when ObjCalendarInfo is null, so the short-circuit
            // keeps the second term from dereferencing null.
            get { return !IsReadOnly && ObjCalendarInfo.CanCreateEvent; }
        }

        public bool PtInTheView(Point pt)
        {
            foreach (RectExtend re in Rects)
            {
                if (re.Rect.Contains(pt))
                    return true;
            }
            return false;
        }

        //按开始时间排序，同时开始的长的在前
        public static int CompareEvent(CalendarEvent x, CalendarEvent y)
        {
            // For a tie, the end comparison is reversed. Example: two events start at 9:00 and end
            // at 10:00 and 12:00; the 12:00 one sorts first.
            int result = x.ObjOccurrence.Period.StartTime.UTC.CompareTo(y.ObjOccurrence.Period.StartTime.UTC);
            if (result == 0)
                result = y.ObjOccurrence.Period.EndTime.UTC.CompareTo(x.ObjOccurrence.Period.EndTime.UTC);
            return result;
        }
    }

    /// <summary>
    /// 一个待办及其日历
    /// </summary>
    public class CalendarTodo
    {
        public CalendarTodo(CalendarInfo info, Todo todo)
        {
            ObjCalendarInfo = info;
            ObjTodo = todo;
        }

        public Todo ObjTodo { get; set; }
        public CalendarInfo ObjCalendarInfo { get; set; }
    }
}
