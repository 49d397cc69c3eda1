// Stand-in for the DDay.iCal library, holding only the members this program calls.
// Value types of iCalendar properties and their text forms (RFC 5545 section 3.3).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DDay.iCal.Components;
using DDay.iCal.Serialization;

namespace DDay.iCal.DataTypes
{
    /// <summary>
    /// This stub has only four frequencies, so RecurrencePattern.Parse rejects FREQ=SECONDLY,
    /// MINUTELY or HOURLY. DDay.iCal's FrequencyType also has those three values and a None value.
    /// </summary>
    public enum FrequencyType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    public enum TodoStatus
    {
        NeedsAction,
        Completed,
        InProcess,
        Cancelled
    }

    public abstract class iCalDataType
    {
        // Parameters of the property line this value came from that the type does not interpret (";LANGUAGE=en").
        internal string Parameters = "";
    }

    public abstract class EncodableDataType : iCalDataType
    {
        public string Value { get; set; }
    }

    public class Text : EncodableDataType
    {
        public Text()
        {
        }

        internal Text(string value)
        {
            Value = value;
        }

        public static implicit operator string(Text text)
        {
            return text?.Value;
        }

        public static implicit operator Text(string value)
        {
            return value == null ? null : new Text(value);
        }

        public override string ToString()
        {
            return Value;
        }

        internal static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        internal static string Unescape(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char next = value[i + 1];
                    if (next == 'n' || next == 'N')
                    {
                        sb.Append('\n');
                        i++;
                        continue;
                    }
                    if (next == '\\' || next == ';' || next == ',')
                    {
                        sb.Append(next);
                        i++;
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        // Splits a list value at the commas that are not escaped.
        internal static List<string> SplitList(string value)
        {
            List<string> parts = new List<string>();
            int start = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\')
                {
                    i++;
                }
                else if (value[i] == ',')
                {
                    parts.Add(value.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(value.Substring(start));
            return parts;
        }
    }

    public class TextCollection : iCalDataType
    {
        public TextCollection(string value)
        {
            Values = new List<Text> { new Text(value) };
        }

        internal TextCollection(List<Text> values)
        {
            Values = values;
        }

        public List<Text> Values { get; }

        internal static TextCollection Parse(string value)
        {
            List<Text> values = new List<Text>();
            foreach (string part in Text.SplitList(value))
            {
                values.Add(new Text(Text.Unescape(part)));
            }
            return new TextCollection(values);
        }

        internal string Format()
        {
            List<string> parts = new List<string>();
            foreach (Text t in Values)
            {
                parts.Add(Text.Escape(t?.Value));
            }
            return string.Join(",", parts);
        }
    }

    public class Integer : iCalDataType
    {
        internal int Value;

        public static implicit operator int(Integer value)
        {
            return value.Value;
        }

        public static implicit operator Integer(int value)
        {
            return new Integer { Value = value };
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class TZID : iCalDataType
    {
        public TZID(string id)
        {
            ID = id;
        }

        public string ID { get; }

        public override string ToString()
        {
            return ID;
        }
    }

    public class Duration : iCalDataType
    {
        internal Duration(TimeSpan value)
        {
            Value = value;
        }

        public TimeSpan Value { get; set; }

        public static implicit operator TimeSpan(Duration duration)
        {
            return duration.Value;
        }

        public static implicit operator Duration(TimeSpan value)
        {
            return new Duration(value);
        }

        // ISO 8601 durations as RFC 5545 allows them: [+-]P[nW][nD][T[nH][nM][nS]]; "P" alone reads as zero.
        internal static TimeSpan Parse(string text)
        {
            string s = text.Trim().ToUpperInvariant();
            int i = 0;
            int sign = 1;
            if (i < s.Length && (s[i] == '+' || s[i] == '-'))
            {
                sign = s[i] == '-' ? -1 : 1;
                i++;
            }
            if (i >= s.Length || s[i] != 'P')
            {
                throw new FormatException("Bad duration: " + text);
            }
            i++;
            TimeSpan result = TimeSpan.Zero;
            bool inTime = false;
            while (i < s.Length)
            {
                if (s[i] == 'T')
                {
                    inTime = true;
                    i++;
                    continue;
                }
                int start = i;
                while (i < s.Length && char.IsDigit(s[i]))
                {
                    i++;
                }
                if (i == start || i >= s.Length)
                {
                    throw new FormatException("Bad duration: " + text);
                }
                int n = int.Parse(s.Substring(start, i - start), CultureInfo.InvariantCulture);
                char unit = s[i++];
                if (unit == 'W' && !inTime)
                {
                    result += TimeSpan.FromDays(7 * n);
                }
                else if (unit == 'D' && !inTime)
                {
                    result += TimeSpan.FromDays(n);
                }
                else if (unit == 'H' && inTime)
                {
                    result += TimeSpan.FromHours(n);
                }
                else if (unit == 'M' && inTime)
                {
                    result += TimeSpan.FromMinutes(n);
                }
                else if (unit == 'S' && inTime)
                {
                    result += TimeSpan.FromSeconds(n);
                }
                else
                {
                    throw new FormatException("Bad duration: " + text);
                }
            }
            return sign < 0 ? result.Negate() : result;
        }

        internal static string Format(TimeSpan value)
        {
            if (value == TimeSpan.Zero)
            {
                return "PT0S";
            }
            StringBuilder sb = new StringBuilder(value < TimeSpan.Zero ? "-P" : "P");
            value = value.Duration();
            if (value.Ticks % TimeSpan.TicksPerDay == 0 && value.Days % 7 == 0)
            {
                return sb.Append(value.Days / 7).Append('W').ToString();
            }
            if (value.Days > 0)
            {
                sb.Append(value.Days).Append('D');
            }
            if (value.Hours > 0 || value.Minutes > 0 || value.Seconds > 0)
            {
                sb.Append('T');
                if (value.Hours > 0)
                {
                    sb.Append(value.Hours).Append('H');
                }
                if (value.Minutes > 0)
                {
                    sb.Append(value.Minutes).Append('M');
                }
                if (value.Seconds > 0)
                {
                    sb.Append(value.Seconds).Append('S');
                }
            }
            return sb.ToString();
        }
    }

    public class Trigger : iCalDataType
    {
        public Trigger(TimeSpan duration)
        {
            Duration = duration;
        }

        private Trigger()
        {
        }

        public Duration Duration { get; set; }

        // An absolute trigger (VALUE=DATE-TIME); Duration is then null.
        internal iCalDateTime AbsoluteTime;

        internal static Trigger Parse(ContentLine line)
        {
            Trigger trigger = new Trigger();
            string type = line.Param("VALUE");
            if (type != null && type.Equals("DATE-TIME", StringComparison.OrdinalIgnoreCase))
            {
                trigger.AbsoluteTime = iCalDateTime.Parse(line.Value, null, null, null);
            }
            else
            {
                trigger.Duration = Duration.Parse(line.Value);
            }
            trigger.Parameters = line.ParamsExcept("VALUE");
            return trigger;
        }

        internal string ParamText()
        {
            return (AbsoluteTime != null ? ";VALUE=DATE-TIME" : "") + Parameters;
        }

        internal string Format()
        {
            return AbsoluteTime != null ? AbsoluteTime.Format() : Duration.Format(Duration?.Value ?? TimeSpan.Zero);
        }
    }

    public class iCalDateTime : iCalDataType, IComparable
    {
        public iCalDateTime()
        {
            HasTime = true;
        }

        // A local or floating value at exactly midnight is a date without time (a DATE value).
        public iCalDateTime(DateTime value)
        {
            Value = value;
            IsUniversalTime = value.Kind == DateTimeKind.Utc;
            HasTime = IsUniversalTime || value.TimeOfDay != TimeSpan.Zero;
        }

        public iCalDateTime(DateTime value, TZID tzid, iCalendar calendar)
        {
            Value = value;
            TZID = tzid;
            Calendar = calendar;
            HasTime = true;
        }

        public DateTime Value { get; set; }

        public bool IsUniversalTime { get; set; }

        internal bool HasTime;
        internal TZID TZID;
        // The calendar whose VTIMEZONE the TZID names.
        internal iCalendar Calendar;

        public DateTime UTC
        {
            get
            {
                if (IsUniversalTime)
                {
                    return DateTime.SpecifyKind(Value, DateTimeKind.Utc);
                }
                if (TZID != null && HasTime)
                {
                    iCalTimeZone zone = Calendar?.TimeZones?.Find(z => z.TZID != null && string.Equals(z.TZID.ID, TZID.ID, StringComparison.OrdinalIgnoreCase));
                    if (zone != null)
                    {
                        return DateTime.SpecifyKind(Value - zone.GetOffset(Value), DateTimeKind.Utc);
                    }
                    TimeZoneInfo system = SystemZone(TZID.ID);
                    if (system != null)
                    {
                        return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(Value, DateTimeKind.Unspecified), system);
                    }
                }
                return DateTime.SpecifyKind(Value, DateTimeKind.Local).ToUniversalTime();
            }
        }

        public DateTime Local
        {
            get
            {
                if (!HasTime)
                {
                    return Value.Date;
                }
                return UTC.ToLocalTime();
            }
        }

        public DateTime Date
        {
            get { return Value.Date; }
        }

        public TimeSpan TimeOfDay
        {
            get { return Value.TimeOfDay; }
        }

        public iCalDateTime AddDays(int days)
        {
            return With(Value.AddDays(days));
        }

        public iCalDateTime AddHours(int hours)
        {
            return With(Value.AddHours(hours));
        }

        public iCalDateTime AddMinutes(int minutes)
        {
            return With(Value.AddMinutes(minutes));
        }

        public iCalDateTime AddMonths(int months)
        {
            return With(Value.AddMonths(months));
        }

        public string ToString(string format)
        {
            return Value.ToString(format);
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            iCalDateTime other = obj as iCalDateTime;
            if (other == null)
            {
                throw new ArgumentException("Object is not an iCalDateTime.");
            }
            if (!HasTime && !other.HasTime)
            {
                return Value.Date.CompareTo(other.Value.Date);
            }
            return UTC.CompareTo(other.UTC);
        }

        public override bool Equals(object obj)
        {
            return obj is iCalDateTime && CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            return HasTime ? UTC.GetHashCode() : Value.Date.GetHashCode();
        }

        public static implicit operator iCalDateTime(DateTime value)
        {
            return new iCalDateTime(value);
        }

        public static TimeSpan operator -(iCalDateTime left, iCalDateTime right)
        {
            if (!left.HasTime && !right.HasTime)
            {
                return left.Value.Date - right.Value.Date;
            }
            return left.UTC - right.UTC;
        }

        public static iCalDateTime operator +(iCalDateTime left, TimeSpan right)
        {
            return left.With(left.Value + right);
        }

        public static bool operator <(iCalDateTime left, iCalDateTime right)
        {
            return left.CompareTo(right) < 0;
        }

        public static bool operator >(iCalDateTime left, iCalDateTime right)
        {
            return left.CompareTo(right) > 0;
        }

        public static bool operator <=(iCalDateTime left, iCalDateTime right)
        {
            return left.CompareTo(right) <= 0;
        }

        public static bool operator >=(iCalDateTime left, iCalDateTime right)
        {
            return left.CompareTo(right) >= 0;
        }

        // A copy with another value; it gains a time part when the new value is not at midnight.
        internal iCalDateTime With(DateTime value)
        {
            iCalDateTime copy = (iCalDateTime)MemberwiseClone();
            copy.Value = value;
            copy.HasTime = HasTime || value.TimeOfDay != TimeSpan.Zero;
            return copy;
        }

        // Makes the value a date (all day) or a date-time; a UTC value becomes the local date.
        internal void SetHasTime(bool hasTime)
        {
            if (!hasTime && HasTime)
            {
                Value = (IsUniversalTime ? Local : Value).Date;
                IsUniversalTime = false;
                TZID = null;
            }
            HasTime = hasTime;
        }

        // The same instant, or the same day when either is a date.
        internal bool SameAs(iCalDateTime other)
        {
            if (!HasTime || !other.HasTime)
            {
                return Value.Date == other.Value.Date;
            }
            return UTC == other.UTC;
        }

        private static readonly Dictionary<string, TimeZoneInfo> SystemZones = new Dictionary<string, TimeZoneInfo>();

        // A TZID without a VTIMEZONE in the calendar may still name a zone of the system ("Asia/Tokyo").
        private static TimeZoneInfo SystemZone(string id)
        {
            lock (SystemZones)
            {
                TimeZoneInfo zone;
                if (!SystemZones.TryGetValue(id, out zone))
                {
                    try
                    {
                        zone = TimeZoneInfo.FindSystemTimeZoneById(id);
                    }
                    catch (Exception)
                    {
                        zone = null;
                    }
                    SystemZones[id] = zone;
                }
                return zone;
            }
        }

        internal static iCalDateTime Parse(string value, string tzid, string type, iCalendar calendar)
        {
            value = value.Trim();
            iCalDateTime result = new iCalDateTime();
            if (value.Length == 8 || string.Equals(type, "DATE", StringComparison.OrdinalIgnoreCase))
            {
                result.Value = DateTime.ParseExact(value.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
                result.HasTime = false;
                return result;
            }
            result.IsUniversalTime = value.EndsWith("Z", StringComparison.OrdinalIgnoreCase);
            DateTime parsed = DateTime.ParseExact(value.Substring(0, 15), "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
            result.Value = result.IsUniversalTime ? DateTime.SpecifyKind(parsed, DateTimeKind.Utc) : parsed;
            if (!result.IsUniversalTime && !string.IsNullOrEmpty(tzid))
            {
                result.TZID = new TZID(tzid);
                result.Calendar = calendar;
            }
            return result;
        }

        internal static List<iCalDateTime> ParseList(ContentLine line, iCalendar calendar)
        {
            List<iCalDateTime> list = new List<iCalDateTime>();
            foreach (string part in line.Value.Split(','))
            {
                iCalDateTime dt = Parse(part, line.Param("TZID"), line.Param("VALUE"), calendar);
                dt.Parameters = line.ParamsExcept("TZID", "VALUE");
                list.Add(dt);
            }
            return list;
        }

        internal string ParamText()
        {
            if (!HasTime)
            {
                return ";VALUE=DATE" + Parameters;
            }
            if (!IsUniversalTime && TZID != null)
            {
                string id = TZID.ID.IndexOfAny(new[] { ':', ';', ',' }) >= 0 ? "\"" + TZID.ID + "\"" : TZID.ID;
                return ";TZID=" + id + Parameters;
            }
            return Parameters;
        }

        internal string Format()
        {
            if (!HasTime)
            {
                return Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }
            return Value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture) + (IsUniversalTime ? "Z" : "");
        }
    }

    public class Period : iCalDataType
    {
        public iCalDateTime StartTime { get; set; }

        public iCalDateTime EndTime { get; set; }

        public Duration Duration
        {
            get { return StartTime != null && EndTime != null ? new Duration(EndTime - StartTime) : null; }
        }
    }

    public class DaySpecifier : iCalDataType
    {
        public DaySpecifier(DayOfWeek dayOfWeek, int num)
        {
            DayOfWeek = dayOfWeek;
            Num = num;
        }

        public DayOfWeek DayOfWeek { get; }

        // The n-th such day in the month or year; negative counts from the end, 0 means every one.
        public int Num { get; }
    }

    public class RecurrencePattern : iCalDataType
    {
        private static readonly string[] DayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        public FrequencyType Frequency { get; set; }

        public int Interval { get; set; } = 1;

        public iCalDateTime Until { get; set; }

        public DayOfWeek Wkst { get; set; } = DayOfWeek.Monday;

        public List<DaySpecifier> ByDay { get; } = new List<DaySpecifier>();

        public List<int> ByMonthDay { get; } = new List<int>();

        public List<int> ByMonth { get; } = new List<int>();

        // COUNT, 0 when absent.
        internal int Count;

        // Rule parts not evaluated here (BYSETPOS, BYHOUR, ...), kept for writing back.
        internal List<string> OtherParts = new List<string>();

        internal static RecurrencePattern Parse(string value)
        {
            RecurrencePattern rule = new RecurrencePattern();
            bool hasFrequency = false;
            foreach (string part in value.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq).Trim().ToUpperInvariant();
                string val = part.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "FREQ":
                        rule.Frequency = (FrequencyType)Enum.Parse(typeof(FrequencyType), val, true);
                        hasFrequency = Enum.IsDefined(typeof(FrequencyType), rule.Frequency);
                        break;
                    case "INTERVAL":
                        rule.Interval = int.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case "COUNT":
                        rule.Count = int.Parse(val, CultureInfo.InvariantCulture);
                        break;
                    case "UNTIL":
                        rule.Until = iCalDateTime.Parse(val, null, null, null);
                        break;
                    case "WKST":
                        rule.Wkst = ParseDay(val);
                        break;
                    case "BYDAY":
                        foreach (string day in val.Split(','))
                        {
                            string d = day.Trim();
                            int num = d.Length > 2 ? int.Parse(d.Substring(0, d.Length - 2), CultureInfo.InvariantCulture) : 0;
                            rule.ByDay.Add(new DaySpecifier(ParseDay(d.Substring(d.Length - 2)), num));
                        }
                        break;
                    case "BYMONTHDAY":
                        rule.ByMonthDay.AddRange(ParseInts(val));
                        break;
                    case "BYMONTH":
                        rule.ByMonth.AddRange(ParseInts(val));
                        break;
                    default:
                        rule.OtherParts.Add(part.Trim());
                        break;
                }
            }
            if (!hasFrequency)
            {
                throw new FormatException("Unsupported RRULE: " + value);
            }
            return rule;
        }

        // dateOnly: the rule belongs to an all-day start, so UNTIL is written as a date.
        internal string Format(bool dateOnly)
        {
            List<string> parts = new List<string> { "FREQ=" + Frequency.ToString().ToUpperInvariant() };
            if (Until != null)
            {
                if (dateOnly || !Until.HasTime)
                {
                    parts.Add("UNTIL=" + Until.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                }
                else
                {
                    parts.Add("UNTIL=" + Until.UTC.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture));
                }
            }
            if (Count > 0)
            {
                parts.Add("COUNT=" + Count);
            }
            if (Interval > 1)
            {
                parts.Add("INTERVAL=" + Interval);
            }
            if (ByMonth.Count > 0)
            {
                parts.Add("BYMONTH=" + string.Join(",", ByMonth));
            }
            if (ByMonthDay.Count > 0)
            {
                parts.Add("BYMONTHDAY=" + string.Join(",", ByMonthDay));
            }
            if (ByDay.Count > 0)
            {
                List<string> days = new List<string>();
                foreach (DaySpecifier d in ByDay)
                {
                    days.Add((d.Num != 0 ? d.Num.ToString(CultureInfo.InvariantCulture) : "") + DayCodes[(int)d.DayOfWeek]);
                }
                parts.Add("BYDAY=" + string.Join(",", days));
            }
            if (Wkst != DayOfWeek.Monday)
            {
                parts.Add("WKST=" + DayCodes[(int)Wkst]);
            }
            parts.AddRange(OtherParts);
            return string.Join(";", parts);
        }

        private static DayOfWeek ParseDay(string code)
        {
            int index = Array.IndexOf(DayCodes, code.Trim().ToUpperInvariant());
            if (index < 0)
            {
                throw new FormatException("Bad day: " + code);
            }
            return (DayOfWeek)index;
        }

        private static IEnumerable<int> ParseInts(string value)
        {
            foreach (string part in value.Split(','))
            {
                yield return int.Parse(part.Trim(), CultureInfo.InvariantCulture);
            }
        }
    }
}
