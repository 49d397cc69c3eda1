using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;
using DDay.iCal.Serialization.iCalendar.Components;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// 一个日历的iCalendar对象：事件和待办的所有修改都经过它
    /// </summary>
    public abstract class BaseCalendar
    {
        protected CalendarInfo calendarInfo;
        protected iCalendar icalObject;
        protected object ObjcalendarLock = new object();

        protected BaseCalendar(CalendarInfo info, iCalendar calObj)
        {
            calendarInfo = info;
            // With no object given, the calendar is loaded from LocalPath. A missing file leaves
            // icalObject null, so HasiCalObject and CanCreateEvent are false.
            if (calObj == null)
            {
                LoadFromIcs();
            }
            else
            {
                icalObject = calObj;
                AttachPropertiestoCalendar();
            }
        }

        #region 属性
        public virtual bool CanCreateEvent()
        {
            return HasiCalObject && !calendarInfo.IsReadOnly;
        }

        public virtual bool CanCreateTodo()
        {
            return CanCreateEvent();
        }

        public abstract bool SyncWithRemote();

        public bool HasiCalObject
        {
            get { return icalObject != null; }
        }

        public iCalendar iCalObject
        {
            get { return icalObject; }
        }

        public UniqueComponentList<Event> Events
        {
            get { return icalObject.Events; }
        }

        public List<iCalObject> Children
        {
            get { return icalObject.Children; }
        }

        public List<iCalTimeZone> TimeZones
        {
            get { return icalObject.TimeZones; }
        }

        //日历属性：WISGUID用来找到事件所在的日历，COLOR是事件的颜色
        public void AttachPropertiestoCalendar()
        {
            if (icalObject == null)
                return;
            SetCalendarProperty("WISGUID", calendarInfo.CalendarID);
            // The color is stored as a Win32 integer string. GetColorFromOccourence reads it back.
            SetCalendarProperty("COLOR", ColorTranslator.ToWin32(calendarInfo.Color).ToString());
        }

        public void SetColorProperty(Color color)
        {
            calendarInfo.Color = color;
            AttachPropertiestoCalendar();
        }

        private void SetCalendarProperty(string name, string value)
        {
            // An existing property is updated in place, so repeated calls keep a single value.
            if (icalObject.Properties[name] == null)
                new Property(icalObject, name, value);
            else
                icalObject.Properties[name].Value = value;
        }

        public static Color GetColorFromOccourence(Occurrence oc)
        {
            Property prop = oc.Component.iCalendar.Properties["COLOR"];
            int color;
            // Orange is used when COLOR is absent or is not an integer.
            return prop == null || !int.TryParse(prop.Value, out color) ? Color.Orange : ColorTranslator.FromWin32(color);
        }
        #endregion

        #region 事件和待办
        public List<Occurrence> GetEvents(iCalDateTime from, iCalDateTime to)
        {
            List<Occurrence> list = new List<Occurrence>();
            lock (ObjcalendarLock)
            {
                foreach (Event evt in icalObject.Events)
                {
                    list.AddRange(evt.GetOccurrences(from, to));
                }
            }
            // Occurrences from all events are sorted together after collection.
            list.Sort();
            return list;
        }

        public List<Occurrence> GetOccurrences(DateTime from, DateTime to)
        {
            return GetEvents(new iCalDateTime(from), new iCalDateTime(to));
        }

        //按文件中的顺序
        public List<Todo> GetTodos()
        {
            List<Todo> list = new List<Todo>();
            lock (ObjcalendarLock)
            {
                if (icalObject != null)
                {
                    foreach (iCalObject obj in icalObject.Children)
                    {
                        if (obj is Todo)
                            list.Add((Todo)obj);
                    }
                }
            }
            return list;
        }

        public Event CreateEvent()
        {
            Event evt = new Event();
            evt.UID = Guid.NewGuid().ToString();
            AddChild(evt);
            return evt;
        }

        public void AddChild(iCalObject obj)
        {
            lock (ObjcalendarLock)
            {
                icalObject.AddChild(obj);
            }
        }

        public bool SaveEvent(Event evt, bool flag)
        {
            lock (ObjcalendarLock)
            {
                // The Contains check keeps a second save from adding the same event twice.
                if (!icalObject.Children.Contains(evt))
                    icalObject.AddChild(evt);
            }
            SaveToIcs();
            return true;
        }

        //只修改重复事件的一次：保存为带RECURRENCE-ID的例外
        public bool SaveExceptionEvent(CalendarEvent ce, Event evt)
        {
            RecurringComponent old = ce.ObjOccurrence.Component;
            lock (ObjcalendarLock)
            {
                // An occurrence that is already an exception keeps its recurrence id and replaces
                // the old exception.
                if (old.Recurrence_ID != null)
                {
                    evt.Recurrence_ID = old.Recurrence_ID;
                    icalObject.RemoveChild(old);
                }
                else
                {
                    // A new exception is keyed by the start time of this occurrence in the series.
                    evt.Recurrence_ID = ce.ObjOccurrence.Period.StartTime.AddDays(0);
                    if (evt.DTStart.CompareTo(old.DTStart) == 0)
                    {
                        //时间没改：例外留在这次发生的时间
                        evt.DTStart = ce.ObjOccurrence.Period.StartTime.AddDays(0);
                        evt.DTEnd = ce.ObjOccurrence.Period.EndTime.AddDays(0);
                    }
                }
                // Without the RRULE the exception is a single event and does not expand into its
                // own series.
                evt.RRule = null;
                icalObject.AddChild(evt);
            }
            SaveToIcs();
            return true;
        }

        //删除事件和它的例外
        public bool DeleteEvent(Event evt)
        {
            lock (ObjcalendarLock)
            {
                // An unknown UID returns false without writing the file.
                if (icalObject.Events[evt.UID] == null)
                    return false;
                // Removes every event with this UID, which includes the master and all its
                // exceptions.
                icalObject.Children.RemoveAll(obj => obj is Event && ((Event)obj).UID.Value == evt.UID.Value);
            }
            SaveToIcs();
            return true;
        }

        public void SaveTodo(Todo todo, bool flag)
        {
            lock (ObjcalendarLock)
            {
                if (!icalObject.Children.Contains(todo))
                    icalObject.AddChild(todo);
            }
            SaveToIcs();
        }

        public bool DeleteTodo(Todo todo)
        {
            lock (ObjcalendarLock)
            {
                if (icalObject.Todos[todo.UID] == null)
                    return false;
                icalObject.RemoveChild(todo);
            }
            SaveToIcs();
            return true;
        }

        //待办的顺序就是它在日历中的顺序
        public void SetPosition(Todo todo, int position, int currentPos)
        {
            lock (ObjcalendarLock)
            {
                icalObject.Children.Remove(todo);
                icalObject.Children.Insert(Math.Max(0, Math.Min(position, icalObject.Children.Count)), todo);
            }
            SaveToIcs();
        }
        #endregion

        #region 时区
        public iCalTimeZone CreateTimeZone(Win32.TimeZoneInformation tzi)
        {
            iCalTimeZone tz = new iCalTimeZone();
            CreateVTimeZone(tzi, ref tz);
            AddChild(tz);
            return tz;
        }

        public static void CreateVTimeZone(Win32.TimeZoneInformation tzi, ref iCalTimeZone tz)
        {
            tz.TZID = new TZID(tzi.standardName);
            bool daylight = tzi.daylightDate.month != 0;
            // Daylight time exists only when daylightDate.month is nonzero. In that case STANDARD
            // is entered from the daylight offset. Otherwise both offsets of the single STANDARD
            // part are equal.
            tz.AddChild(CreateTimeZonePart("STANDARD", tzi.standardDate, tzi.bias + (daylight ? tzi.daylightBias : tzi.standardBias), tzi.bias + tzi.standardBias));
            if (daylight)
                tz.AddChild(CreateTimeZonePart("DAYLIGHT", tzi.daylightDate, tzi.bias + tzi.standardBias, tzi.bias + tzi.daylightBias));
        }

        //bias是UTC减去本地时间的分钟数
        private static ComponentBase CreateTimeZonePart(string name, Win32.SystemTime date, int biasFrom, int biasTo)
        {
            ComponentBase part = new ComponentBase(name);
            // DTSTART sits in 1601 and only carries the month and time of the switch. A month of 0
            // means there is no switch, so January is used. For example, month 3 at 2:00 gives
            // 16010301T020000.
            part.AddProperty("DTSTART", string.Format("1601{0:00}01T{1:00}{2:00}00", Math.Max((int)date.month, 1), date.hour, date.minute));
            // The bias is UTC minus local time, so it is negated to get the offset. For example, a
            // bias of -480 becomes +0800.
            part.AddProperty("TZOFFSETFROM", FormatOffset(-biasFrom));
            part.AddProperty("TZOFFSETTO", FormatOffset(-biasTo));
            if (date.month != 0)
                part.AddProperty("RRULE", string.Format("FREQ=YEARLY;BYMONTH={0};BYDAY={1}{2}", date.month, date.day == 5 ? -1 : date.day, "SUMOTUWETHFRSA".Substring(date.dayOfWeek * 2, 2)));
            return part;
        }

        private static string FormatOffset(int minutes)
        {
            // Formats minutes as a sign plus hhmm. For example, -480 gives "-0800", 330 gives
            // "+0530", and 0 gives "+0000".
            return (minutes < 0 ? "-" : "+") + (Math.Abs(minutes) / 60).ToString("00") + (Math.Abs(minutes) % 60).ToString("00");
        }
        #endregion

        #region 读写ics
        public void SaveToIcs()
        {
            lock (ObjcalendarLock)
            {
                // The whole calendar is written under the same lock that guards edits.
                SaveCalendar(calendarInfo.LocalPath, icalObject);
            }
        }

        public void LoadFromIcs()
        {
            lock (ObjcalendarLock)
            {
                icalObject = LoadCalendar(calendarInfo.LocalPath);
                AttachPropertiestoCalendar();
            }
        }

        public static iCalendar LoadFromString(string ics)
        {
            return iCalendar.LoadFromStream(new StringReader(ics));
        }

        public static iCalendar LoadCalendar(string path)
        {
            // A missing file gives null instead of throwing.
            if (!File.Exists(path))
                return null;
            return iCalendar.LoadFromFile(path);
        }

        public static void SaveCalendar(string path, iCalendar ical)
        {
            new iCalendarSerializer(ical).Serialize(path);
        }

        //比较当前日历与上次同步的备份，按UID和RECURRENCE-ID找出增加、修改、删除的事件和待办
        public static List<ChangedComponent> GetLocalChangedComponent(iCalendar current, iCalendar backup)
        {
            List<ChangedComponent> list = new List<ChangedComponent>();
            Dictionary<string, UniqueComponent> old = new Dictionary<string, UniqueComponent>();
            if (backup != null)
            {
                foreach (iCalObject obj in backup.Children)
                {
                    if (obj is Event || obj is Todo)
                        old[ComponentKey((RecurringComponent)obj)] = (UniqueComponent)obj;
                }
            }
            foreach (iCalObject obj in current.Children)
            {
                if (!(obj is Event || obj is Todo))
                    continue;
                string key = ComponentKey((RecurringComponent)obj);
                UniqueComponent before;
                if (!old.TryGetValue(key, out before))
                    list.Add(NewChange((UniqueComponent)obj, ChangedComponent.ChangeType.Added));
                else if (new UniqueComponentSerializer(before).SerializeToString() != new UniqueComponentSerializer((UniqueComponent)obj).SerializeToString())
                    list.Add(NewChange((UniqueComponent)obj, ChangedComponent.ChangeType.Modified));
                // Matched keys are removed, so whatever is left in old afterwards was deleted
                // since the backup.
                old.Remove(key);
            }
            foreach (UniqueComponent obj in old.Values)
            {
                list.Add(NewChange(obj, ChangedComponent.ChangeType.Deleted));
            }
            return list;
        }

        private static string ComponentKey(RecurringComponent obj)
        {
            // The key is name, UID and recurrence id taken in UTC. A master component has an empty
            // recurrence part, so each exception of a series gets its own key.
            return obj.Name + "|" + obj.UID + "|" + (obj.Recurrence_ID == null ? "" : obj.Recurrence_ID.UTC.ToString("u"));
        }

        private static ChangedComponent NewChange(UniqueComponent obj, ChangedComponent.ChangeType type)
        {
            if (obj is Event)
                return new ChangedEvent((Event)obj, type);
            return new ChangedTodo((Todo)obj, type);
        }
        #endregion
    }
}
