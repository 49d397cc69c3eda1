// Stand-in for the DDay.iCal library, holding only the members this program calls.
// The calendar (VCALENDAR), collections of calendars and the loading entry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;

namespace DDay.iCal
{
    public interface IEvent
    {
        int Sequence { get; }
    }

    public class iCalendar : ComponentBase, IDisposable
    {
        public iCalendar() : base("VCALENDAR")
        {
        }

        public UniqueComponentList<Event> Events
        {
            get { return new UniqueComponentList<Event>(Children); }
        }

        public UniqueComponentList<Todo> Todos
        {
            get { return new UniqueComponentList<Todo>(Children); }
        }

        public List<iCalTimeZone> TimeZones { get; set; } = new List<iCalTimeZone>();

        // The first VCALENDAR of the file, or null when it holds none.
        public static iCalendar LoadFromFile(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return LoadFromStream(reader);
            }
        }

        // The first VCALENDAR of the text, or null when it holds none.
        public static iCalendar LoadFromStream(TextReader reader)
        {
            return global::DDay.iCal.Serialization.iCalendar.iCalendarParser.ParseFirst(reader, null) as iCalendar;
        }

        public override void AddChild(iCalObject child)
        {
            base.AddChild(child);
            iCalTimeZone zone = child as iCalTimeZone;
            if (zone != null)
            {
                if (TimeZones == null)
                {
                    TimeZones = new List<iCalTimeZone>();
                }
                TimeZones.Add(zone);
            }
        }

        public override void RemoveChild(iCalObject child)
        {
            base.RemoveChild(child);
            iCalTimeZone zone = child as iCalTimeZone;
            if (zone != null)
            {
                TimeZones?.Remove(zone);
            }
        }

        // Occurrences are computed on each call: there is nothing cached to drop.
        public void ClearEvaluation()
        {
        }

        public void Dispose()
        {
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            if (!Properties.ContainsKey("VERSION"))
            {
                writer.Line("VERSION", "", "2.0");
            }
            if (!Properties.ContainsKey("PRODID"))
            {
                writer.Line("PRODID", "", "-//Jalveren Inc//Desktop iCalendar//EN");
            }
        }

        // Time zones first, then the other components in their order.
        internal override void WriteChildren(ContentWriter writer)
        {
            foreach (iCalTimeZone zone in TimeZones ?? new List<iCalTimeZone>())
            {
                zone.Write(writer);
            }
            foreach (iCalObject child in Children)
            {
                if (!(child is iCalTimeZone))
                {
                    child.Write(writer);
                }
            }
        }
    }

    public class iCalendarCollection : ICollection<iCalendar>
    {
        private readonly List<iCalendar> calendars = new List<iCalendar>();

        public int Count
        {
            get { return calendars.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(iCalendar item)
        {
            calendars.Add(item);
        }

        public void Clear()
        {
            calendars.Clear();
        }

        public bool Contains(iCalendar item)
        {
            return calendars.Contains(item);
        }

        public void CopyTo(iCalendar[] array, int arrayIndex)
        {
            calendars.CopyTo(array, arrayIndex);
        }

        public bool Remove(iCalendar item)
        {
            return calendars.Remove(item);
        }

        public IEnumerator<iCalendar> GetEnumerator()
        {
            return calendars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void ClearEvaluation()
        {
            calendars.ForEach(c => c.ClearEvaluation());
        }

        // Occurrences of the events and todos of all calendars starting in [from, to], sorted by start.
        public List<Occurrence> GetOccurrences(iCalDateTime from, iCalDateTime to)
        {
            List<Occurrence> result = new List<Occurrence>();
            foreach (iCalendar calendar in calendars)
            {
                foreach (iCalObject child in calendar.Children)
                {
                    RecurringComponent component = child as RecurringComponent;
                    if (component != null)
                    {
                        result.AddRange(component.GetOccurrences(from, to));
                    }
                }
            }
            return Occurrence.Sorted(result);
        }
    }
}
