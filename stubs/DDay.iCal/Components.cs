// Stand-in for the DDay.iCal library, holding only the members this program calls.
// The component tree: VCALENDAR, VEVENT, VTODO, VALARM, VTIMEZONE and any other component kept as read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;
using DDay.iCal.Serialization.iCalendar;

namespace DDay.iCal.Components
{
    public abstract class iCalObject
    {
        internal iCalObject(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public iCalObject Parent { get; set; }

        // Properties the types below do not hold themselves, in the order read.
        public PropertyList Properties { get; } = new PropertyList();

        // Child components in file order (alarms of events and todos are in Alarms instead).
        public List<iCalObject> Children { get; } = new List<iCalObject>();

        public iCalendar iCalendar
        {
            get
            {
                iCalObject o = this;
                while (o != null && !(o is iCalendar))
                {
                    o = o.Parent;
                }
                return (iCalendar)o;
            }
        }

        public virtual void AddChild(iCalObject child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        // Removes the child itself, or else the child with the same UID (and RECURRENCE-ID).
        public virtual void RemoveChild(iCalObject child)
        {
            int index = Children.FindIndex(c => ReferenceEquals(c, child));
            UniqueComponent unique = child as UniqueComponent;
            if (index < 0 && unique != null)
            {
                index = Children.FindIndex(c => c.Name == unique.Name && unique.SameItem(c as UniqueComponent));
            }
            if (index >= 0)
            {
                if (Children[index].Parent == this)
                {
                    Children[index].Parent = null;
                }
                Children.RemoveAt(index);
            }
        }

        // A deep copy without parent.
        public iCalObject Copy()
        {
            return CopyFor(iCalendar);
        }

        // A deep copy, added as a child of parent.
        public iCalObject Copy(iCalObject parent)
        {
            iCalObject copy = CopyFor(parent.iCalendar ?? iCalendar);
            parent.AddChild(copy);
            return copy;
        }

        private iCalObject CopyFor(iCalendar calendar)
        {
            return iCalendarParser.ParseFirst(new StringReader(ContentWriter.Write(this)), calendar);
        }

        // Reads one property line: into a member of the type, or else into Properties as it stands.
        internal void Read(ContentLine line, iCalendar calendar)
        {
            bool done;
            try
            {
                done = ReadProperty(line.Name.ToUpperInvariant(), line, calendar);
            }
            catch (Exception)
            {
                done = false;
            }
            if (!done)
            {
                Properties.Add(new Property(line));
            }
        }

        internal virtual bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            return false;
        }

        internal void Write(ContentWriter writer)
        {
            writer.Line("BEGIN", "", Name);
            WriteProperties(writer);
            foreach (Property p in Properties)
            {
                writer.Line(p.Name, p.Parameters, p.Encoded());
            }
            WriteChildren(writer);
            writer.Line("END", "", Name);
        }

        internal virtual void WriteProperties(ContentWriter writer)
        {
        }

        internal virtual void WriteChildren(ContentWriter writer)
        {
            foreach (iCalObject child in Children)
            {
                child.Write(writer);
            }
        }

        internal static Text ReadText(ContentLine line)
        {
            return new Text(Text.Unescape(line.Value)) { Parameters = line.ParamsExcept() };
        }

        internal static iCalDateTime ReadDate(ContentLine line, iCalendar calendar)
        {
            iCalDateTime value = iCalDateTime.Parse(line.Value, line.Param("TZID"), line.Param("VALUE"), calendar);
            value.Parameters = line.ParamsExcept("TZID", "VALUE");
            return value;
        }

        internal static Integer ReadInteger(ContentLine line)
        {
            Integer value = int.Parse(line.Value.Trim());
            value.Parameters = line.ParamsExcept();
            return value;
        }

        internal static T[] Append<T>(T[] array, T item)
        {
            List<T> list = array == null ? new List<T>() : new List<T>(array);
            list.Add(item);
            return list.ToArray();
        }
    }

    public class ComponentBase : iCalObject
    {
        public ComponentBase(string name) : base(name)
        {
        }

        public void AddProperty(string name, string value)
        {
            new Property(this, name, value);
        }
    }

    public class PropertyList : List<Property>
    {
        // The first property of that name (case-insensitive), or null.
        public Property this[string name]
        {
            get { return Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool ContainsKey(string name)
        {
            return this[name] != null;
        }
    }

    public class Property
    {
        // Standard property names: their values are kept as written. Other names (X-..., WISGUID, ...) hold TEXT.
        private static readonly HashSet<string> StandardNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CALSCALE", "METHOD", "PRODID", "VERSION", "ATTACH", "CATEGORIES", "CLASS", "COMMENT", "DESCRIPTION",
            "GEO", "LOCATION", "PERCENT-COMPLETE", "PRIORITY", "RESOURCES", "STATUS", "SUMMARY", "COMPLETED",
            "DTEND", "DUE", "DTSTART", "DURATION", "FREEBUSY", "TRANSP", "TZID", "TZNAME", "TZOFFSETFROM",
            "TZOFFSETTO", "TZURL", "ATTENDEE", "CONTACT", "ORGANIZER", "RECURRENCE-ID", "RELATED-TO", "URL", "UID",
            "EXDATE", "EXRULE", "RDATE", "RRULE", "ACTION", "REPEAT", "TRIGGER", "CREATED", "DTSTAMP",
            "LAST-MODIFIED", "SEQUENCE", "REQUEST-STATUS"
        };

        private readonly bool isText;

        // Adds itself to parent.Properties.
        public Property(iCalObject parent, string name, string value)
        {
            Name = name;
            Value = value;
            isText = !StandardNames.Contains(name);
            parent.Properties.Add(this);
        }

        internal Property(ContentLine line)
        {
            Name = line.Name;
            Parameters = line.ParamsExcept();
            string type = line.Param("VALUE");
            isText = !StandardNames.Contains(Name) && (type == null || type.Equals("TEXT", StringComparison.OrdinalIgnoreCase));
            Value = isText ? Text.Unescape(line.Value) : line.Value;
        }

        internal string Name;

        internal string Parameters = "";

        public string Value { get; set; }

        internal string Encoded()
        {
            if (isText)
            {
                return Text.Escape(Value);
            }
            return (Value ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }
    }

    public class UniqueComponent : ComponentBase
    {
        internal UniqueComponent(string name) : base(name)
        {
            DateTime now = DateTime.UtcNow;
            DTStamp = new iCalDateTime(now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)));
        }

        public Text UID { get; set; }

        public Text Summary { get; set; }

        public Text Description { get; set; }

        public iCalDateTime DTStamp { get; set; }

        public iCalDateTime Created { get; set; }

        public iCalDateTime Last_Modified { get; set; }

        public Integer Priority { get; set; }

        public TextCollection[] Categories { get; set; }

        public void AddCategory(string category)
        {
            Categories = Append(Categories, new TextCollection(category));
        }

        // Components are the same item when their UIDs are.
        public override bool Equals(object obj)
        {
            UniqueComponent other = obj as UniqueComponent;
            if (other == null)
            {
                return false;
            }
            return ReferenceEquals(this, other) || (UID?.Value != null && UID.Value == other.UID?.Value);
        }

        public override int GetHashCode()
        {
            return UID?.Value?.GetHashCode() ?? 0;
        }

        // Same UID and, for recurring components, the same RECURRENCE-ID.
        internal bool SameItem(UniqueComponent other)
        {
            if (other == null || !Equals(other))
            {
                return false;
            }
            iCalDateTime mine = (this as RecurringComponent)?.Recurrence_ID;
            iCalDateTime theirs = (other as RecurringComponent)?.Recurrence_ID;
            return mine == null ? theirs == null : theirs != null && mine.SameAs(theirs);
        }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            switch (name)
            {
                case "UID":
                    UID = ReadText(line);
                    return true;
                case "SUMMARY":
                    Summary = ReadText(line);
                    return true;
                case "DESCRIPTION":
                    Description = ReadText(line);
                    return true;
                case "DTSTAMP":
                    DTStamp = ReadDate(line, calendar);
                    return true;
                case "CREATED":
                    Created = ReadDate(line, calendar);
                    return true;
                case "LAST-MODIFIED":
                    Last_Modified = ReadDate(line, calendar);
                    return true;
                case "PRIORITY":
                    Priority = ReadInteger(line);
                    return true;
                case "CATEGORIES":
                    TextCollection categories = TextCollection.Parse(line.Value);
                    categories.Parameters = line.ParamsExcept();
                    Categories = Append(Categories, categories);
                    return true;
                default:
                    return false;
            }
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            writer.Text("UID", UID);
            writer.Date("DTSTAMP", DTStamp);
            writer.Date("CREATED", Created);
            writer.Date("LAST-MODIFIED", Last_Modified);
            writer.Text("SUMMARY", Summary);
            writer.Text("DESCRIPTION", Description);
            writer.Integer("PRIORITY", Priority);
            foreach (TextCollection categories in Categories ?? new TextCollection[0])
            {
                writer.Line("CATEGORIES", categories.Parameters, categories.Format());
            }
        }
    }

    public class UniqueComponentList<T> : IEnumerable<T> where T : UniqueComponent
    {
        private readonly List<iCalObject> items;

        internal UniqueComponentList(List<iCalObject> items)
        {
            this.items = items;
        }

        // The component with that UID now (the master rather than an exception), or null.
        public T this[string uid]
        {
            get
            {
                T found = null;
                foreach (T item in items.OfType<T>())
                {
                    if (item.UID != null && item.UID.Value == uid)
                    {
                        if ((item as RecurringComponent)?.Recurrence_ID == null)
                        {
                            return item;
                        }
                        found = found ?? item;
                    }
                }
                return found;
            }
        }

        public int Count
        {
            get { return items.OfType<T>().Count(); }
        }

        // Enumerates a snapshot, so the calendar may change meanwhile.
        public IEnumerator<T> GetEnumerator()
        {
            return items.OfType<T>().ToList().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RecurringComponent : UniqueComponent
    {
        internal List<iCalDateTime> ExDates = new List<iCalDateTime>();
        internal List<iCalDateTime> RDates = new List<iCalDateTime>();

        internal RecurringComponent(string name) : base(name)
        {
        }

        public iCalDateTime DTStart { get; set; }

        public iCalDateTime Start
        {
            get { return DTStart; }
            set { DTStart = value; }
        }

        public iCalDateTime Recurrence_ID { get; set; }

        public RecurrencePattern[] RRule { get; set; }

        public List<Alarm> Alarms { get; set; } = new List<Alarm>();

        public void AddAlarm(Alarm alarm)
        {
            AddChild(alarm);
        }

        public override void AddChild(iCalObject child)
        {
            Alarm alarm = child as Alarm;
            if (alarm == null)
            {
                base.AddChild(child);
                return;
            }
            if (Alarms == null)
            {
                Alarms = new List<Alarm>();
            }
            Alarms.Add(alarm);
            alarm.Parent = this;
        }

        public override void RemoveChild(iCalObject child)
        {
            Alarm alarm = child as Alarm;
            if (alarm != null && Alarms != null && Alarms.Remove(alarm))
            {
                alarm.Parent = null;
                return;
            }
            base.RemoveChild(child);
        }

        // Start of the first occurrence and length of each.
        internal virtual iCalDateTime OccurrenceStart
        {
            get { return DTStart; }
        }

        internal virtual TimeSpan OccurrenceLength
        {
            get { return TimeSpan.Zero; }
        }

        // The occurrences of the day of dt (local time).
        public List<Occurrence> GetOccurrences(iCalDateTime dt)
        {
            DateTime day = dt.Local.Date;
            return GetOccurrences(new iCalDateTime(day), new iCalDateTime(day.AddDays(1).AddSeconds(-1)));
        }

        // The occurrences starting in [from, to], sorted: RRULE and RDATE less EXDATE and the
        // occurrences replaced by a component with the same UID and a RECURRENCE-ID.
        public List<Occurrence> GetOccurrences(iCalDateTime from, iCalDateTime to)
        {
            List<Occurrence> result = new List<Occurrence>();
            iCalDateTime start = OccurrenceStart;
            if (start == null)
            {
                return result;
            }
            List<iCalDateTime> starts = new List<iCalDateTime>();
            if (RRule != null && RRule.Length > 0)
            {
                // Wall-clock values more than two days outside the window are out whatever their zone.
                DateTime early = from.UTC.AddDays(-2);
                DateTime late = to.UTC.AddDays(2);
                foreach (RecurrencePattern rule in RRule.Where(r => r != null))
                {
                    foreach (DateTime value in RecurrenceEvaluator.Expand(start.Value, rule, early, v => start.With(v).UTC))
                    {
                        if (value > late)
                        {
                            break;
                        }
                        if (value < early)
                        {
                            continue;
                        }
                        iCalDateTime s = start.With(value);
                        if (s.CompareTo(to) > 0)
                        {
                            break;
                        }
                        if (s.CompareTo(from) >= 0)
                        {
                            starts.Add(s);
                        }
                    }
                }
            }
            else if (start.CompareTo(from) >= 0 && start.CompareTo(to) <= 0)
            {
                starts.Add(start.With(start.Value));
            }
            starts.AddRange(RDates.Where(r => r.CompareTo(from) >= 0 && r.CompareTo(to) <= 0).Select(r => r.With(r.Value)));
            List<iCalDateTime> skipped = new List<iCalDateTime>(ExDates);
            if (Recurrence_ID == null && Parent != null)
            {
                skipped.AddRange(Parent.Children.OfType<RecurringComponent>()
                    .Where(c => c != this && c.Name == Name && c.Recurrence_ID != null && Equals(c))
                    .Select(c => c.Recurrence_ID));
            }
            TimeSpan length = OccurrenceLength;
            HashSet<DateTime> seen = new HashSet<DateTime>();
            foreach (iCalDateTime s in starts)
            {
                if (!skipped.Exists(x => x.SameAs(s)) && seen.Add(s.UTC))
                {
                    result.Add(new Occurrence { Component = this, Period = new Period { StartTime = s, EndTime = s + length } });
                }
            }
            return Occurrence.Sorted(result);
        }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            switch (name)
            {
                case "DTSTART":
                    DTStart = ReadDate(line, calendar);
                    return true;
                case "RECURRENCE-ID":
                    Recurrence_ID = ReadDate(line, calendar);
                    return true;
                case "RRULE":
                    RecurrencePattern rule = RecurrencePattern.Parse(line.Value);
                    rule.Parameters = line.ParamsExcept();
                    RRule = Append(RRule, rule);
                    return true;
                case "EXDATE":
                    ExDates.AddRange(iCalDateTime.ParseList(line, calendar));
                    return true;
                case "RDATE":
                    RDates.AddRange(iCalDateTime.ParseList(line, calendar));
                    return true;
                default:
                    return base.ReadProperty(name, line, calendar);
            }
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            base.WriteProperties(writer);
            writer.Date("DTSTART", DTStart);
            writer.Date("RECURRENCE-ID", Recurrence_ID);
            foreach (RecurrencePattern rule in RRule ?? new RecurrencePattern[0])
            {
                writer.Line("RRULE", rule.Parameters, rule.Format(DTStart != null && !DTStart.HasTime));
            }
            ExDates.ForEach(d => writer.Date("EXDATE", d));
            RDates.ForEach(d => writer.Date("RDATE", d));
        }

        internal override void WriteChildren(ContentWriter writer)
        {
            foreach (Alarm alarm in Alarms ?? new List<Alarm>())
            {
                alarm.Write(writer);
            }
            base.WriteChildren(writer);
        }
    }

    public class Event : RecurringComponent, IEvent
    {
        private iCalDateTime dtEnd;
        private Duration duration;
        // Read with DURATION and no DTEND: written back the same way.
        private bool writeDuration;

        public Event() : base("VEVENT")
        {
        }

        public iCalDateTime DTEnd
        {
            get
            {
                if (dtEnd == null && DTStart != null && duration != null)
                {
                    dtEnd = DTStart + duration.Value;
                }
                return dtEnd;
            }
            set
            {
                dtEnd = value;
                writeDuration = false;
            }
        }

        public iCalDateTime End
        {
            get { return DTEnd; }
            set { DTEnd = value; }
        }

        // DTEND - DTSTART when both are there; set with one of them missing, it fills that one in.
        public Duration Duration
        {
            get
            {
                if (DTStart != null && DTEnd != null)
                {
                    return new Duration(DTEnd - DTStart);
                }
                if (duration != null || DTStart == null)
                {
                    return duration;
                }
                return new Duration(DTStart.HasTime ? TimeSpan.Zero : TimeSpan.FromDays(1));
            }
            set
            {
                duration = value;
                if (writeDuration)
                {
                    dtEnd = null;
                }
                else if (DTStart == null && dtEnd != null && value != null)
                {
                    DTStart = dtEnd + value.Value.Negate();
                }
            }
        }

        public bool IsAllDay
        {
            get { return DTStart != null && !DTStart.HasTime; }
            set
            {
                if (DTStart == null)
                {
                    return;
                }
                DTStart.SetHasTime(!value);
                DTEnd?.SetHasTime(!value);
                if (value && (DTEnd == null || DTStart.Date == DTEnd.Date))
                {
                    DTEnd = DTStart.AddDays(1);
                }
            }
        }

        public Text Location { get; set; }

        public int Sequence
        {
            get
            {
                int sequence;
                return int.TryParse(Properties["SEQUENCE"]?.Value, out sequence) ? sequence : 0;
            }
        }

        public bool IsActive()
        {
            return !string.Equals(Properties["STATUS"]?.Value?.Trim(), "CANCELLED", StringComparison.OrdinalIgnoreCase);
        }

        public new Event Copy()
        {
            return (Event)base.Copy();
        }

        internal override TimeSpan OccurrenceLength
        {
            get { return Duration?.Value ?? TimeSpan.Zero; }
        }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            switch (name)
            {
                case "DTEND":
                    DTEnd = ReadDate(line, calendar);
                    return true;
                case "DURATION":
                    duration = new Duration(Duration.Parse(line.Value)) { Parameters = line.ParamsExcept() };
                    writeDuration = dtEnd == null;
                    return true;
                case "LOCATION":
                    Location = ReadText(line);
                    return true;
                default:
                    return base.ReadProperty(name, line, calendar);
            }
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            base.WriteProperties(writer);
            if (writeDuration && DTStart != null && DTEnd != null)
            {
                writer.Line("DURATION", duration?.Parameters ?? "", Duration.Format(DTEnd - DTStart));
            }
            else
            {
                writer.Date("DTEND", dtEnd);
            }
            writer.Text("LOCATION", Location);
        }
    }

    public class Todo : RecurringComponent
    {
        private TodoStatus? status;

        public Todo() : base("VTODO")
        {
        }

        public iCalDateTime Due { get; set; }

        public iCalDateTime Completed { get; set; }

        public Integer Percent_Complete { get; set; }

        public TodoStatus Status
        {
            get { return status ?? TodoStatus.NeedsAction; }
            set { status = value; }
        }

        internal override iCalDateTime OccurrenceStart
        {
            get { return DTStart ?? Due; }
        }

        internal override TimeSpan OccurrenceLength
        {
            get { return DTStart != null && Due != null && Due > DTStart ? Due - DTStart : TimeSpan.Zero; }
        }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            switch (name)
            {
                case "DUE":
                    Due = ReadDate(line, calendar);
                    return true;
                case "COMPLETED":
                    Completed = ReadDate(line, calendar);
                    return true;
                case "PERCENT-COMPLETE":
                    Percent_Complete = ReadInteger(line);
                    return true;
                case "STATUS":
                    TodoStatus value = (TodoStatus)Enum.Parse(typeof(TodoStatus), line.Value.Trim().Replace("-", ""), true);
                    if (!Enum.IsDefined(typeof(TodoStatus), value))
                    {
                        return false;
                    }
                    status = value;
                    return true;
                default:
                    return base.ReadProperty(name, line, calendar);
            }
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            base.WriteProperties(writer);
            writer.Date("DUE", Due);
            writer.Date("COMPLETED", Completed);
            writer.Integer("PERCENT-COMPLETE", Percent_Complete);
            if (status.HasValue)
            {
                string text = status.Value == TodoStatus.NeedsAction ? "NEEDS-ACTION" : status.Value == TodoStatus.InProcess ? "IN-PROCESS" : status.Value.ToString().ToUpperInvariant();
                writer.Line("STATUS", "", text);
            }
        }
    }

    public class Alarm : ComponentBase
    {
        public Alarm() : base("VALARM")
        {
        }

        public Text Summary { get; set; }

        public Trigger Trigger { get; set; }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            switch (name)
            {
                case "SUMMARY":
                    Summary = ReadText(line);
                    return true;
                case "TRIGGER":
                    Trigger = Trigger.Parse(line);
                    return true;
                default:
                    return false;
            }
        }

        // ACTION and DESCRIPTION are required: alarms made in code get DISPLAY and their summary.
        internal override void WriteProperties(ContentWriter writer)
        {
            if (!Properties.ContainsKey("ACTION"))
            {
                writer.Line("ACTION", "", "DISPLAY");
            }
            if (!Properties.ContainsKey("DESCRIPTION"))
            {
                writer.Line("DESCRIPTION", "", Text.Escape(Summary?.Value ?? "Reminder"));
            }
            writer.Text("SUMMARY", Summary);
            if (Trigger != null)
            {
                writer.Line("TRIGGER", Trigger.ParamText(), Trigger.Format());
            }
        }
    }

    public class iCalTimeZone : ComponentBase
    {
        // Onsets of the STANDARD/DAYLIGHT parts with their offsets, by year asked.
        private readonly Dictionary<int, List<KeyValuePair<DateTime, TimeSpan>>> onsets = new Dictionary<int, List<KeyValuePair<DateTime, TimeSpan>>>();

        public iCalTimeZone() : base("VTIMEZONE")
        {
        }

        public TZID TZID { get; set; }

        public override void AddChild(iCalObject child)
        {
            base.AddChild(child);
            lock (onsets)
            {
                onsets.Clear();
            }
        }

        public override void RemoveChild(iCalObject child)
        {
            base.RemoveChild(child);
            lock (onsets)
            {
                onsets.Clear();
            }
        }

        // UTC offset in force at a wall-clock time of this zone: TZOFFSETTO of the latest
        // STANDARD/DAYLIGHT onset (DTSTART and its RRULE) not after it.
        internal TimeSpan GetOffset(DateTime local)
        {
            List<KeyValuePair<DateTime, TimeSpan>> list;
            lock (onsets)
            {
                if (!onsets.TryGetValue(local.Year, out list))
                {
                    list = Onsets(local.Year);
                    onsets[local.Year] = list;
                }
            }
            TimeSpan offset = list.Count > 0 ? list[0].Value : TimeSpan.Zero;
            foreach (KeyValuePair<DateTime, TimeSpan> onset in list)
            {
                if (onset.Key <= local)
                {
                    offset = onset.Value;
                }
            }
            return offset;
        }

        private List<KeyValuePair<DateTime, TimeSpan>> Onsets(int year)
        {
            List<KeyValuePair<DateTime, TimeSpan>> list = new List<KeyValuePair<DateTime, TimeSpan>>();
            foreach (iCalObject part in Children)
            {
                try
                {
                    TimeSpan offset = ParseOffset(part.Properties["TZOFFSETTO"].Value);
                    DateTime first = iCalDateTime.Parse(part.Properties["DTSTART"].Value, null, null, null).Value;
                    Property rrule = part.Properties["RRULE"];
                    IEnumerable<DateTime> dates = rrule == null ? new[] { first } : RecurrenceEvaluator.Expand(first, RecurrencePattern.Parse(rrule.Value), new DateTime(Math.Max(1, year - 2), 1, 1), d => d);
                    DateTime? before = null;
                    foreach (DateTime d in dates)
                    {
                        if (d.Year > year)
                        {
                            break;
                        }
                        if (d.Year < year - 1)
                        {
                            before = d;
                        }
                        else
                        {
                            list.Add(new KeyValuePair<DateTime, TimeSpan>(d, offset));
                        }
                    }
                    if (before.HasValue)
                    {
                        list.Add(new KeyValuePair<DateTime, TimeSpan>(before.Value, offset));
                    }
                }
                catch (Exception)
                {
                    // A part without a usable DTSTART or TZOFFSETTO is left out.
                }
            }
            list.Sort((a, b) => a.Key.CompareTo(b.Key));
            return list;
        }

        // "+0800", "-0430", "+053000"
        private static TimeSpan ParseOffset(string text)
        {
            string s = text.Trim();
            int sign = s[0] == '-' ? -1 : 1;
            s = s.TrimStart('+', '-');
            TimeSpan value = new TimeSpan(int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(2, 2)), s.Length >= 6 ? int.Parse(s.Substring(4, 2)) : 0);
            return sign < 0 ? value.Negate() : value;
        }

        internal override bool ReadProperty(string name, ContentLine line, iCalendar calendar)
        {
            if (name != "TZID")
            {
                return false;
            }
            TZID = new TZID(line.Value.Trim()) { Parameters = line.ParamsExcept() };
            return true;
        }

        internal override void WriteProperties(ContentWriter writer)
        {
            if (TZID != null)
            {
                writer.Line("TZID", TZID.Parameters, TZID.ID);
            }
        }
    }

    public class Occurrence : IComparable<Occurrence>
    {
        public RecurringComponent Component { get; set; }

        public Period Period { get; set; }

        public int CompareTo(Occurrence other)
        {
            iCalDateTime mine = Period?.StartTime;
            iCalDateTime theirs = other?.Period?.StartTime;
            if (mine == null || theirs == null)
            {
                return (mine == null ? 0 : 1) - (theirs == null ? 0 : 1);
            }
            return mine.CompareTo(theirs);
        }

        // Sorted by start, each start turned into UTC once.
        internal static List<Occurrence> Sorted(IEnumerable<Occurrence> occurrences)
        {
            return occurrences.OrderBy(o => o.Period.StartTime.UTC).ToList();
        }
    }
}
