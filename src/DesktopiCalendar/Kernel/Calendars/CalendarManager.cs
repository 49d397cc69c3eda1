/*
 * Keeps the user's calendar list, stored as XML in the settings file, and keeps it in step with a
 * CalDAV server on a background thread. Instance() builds the single manager, either new or
 * deserialized, then LoadCalenar attaches a DavCalendar to each stored CalDAV calendar. The
 * categories come from the ListAccount entry whose UnionID equals UnionId. Query methods copy the
 * calendar references under listMutex, then walk each calendar's iCal data outside the lock.
 * StartSyncThread must be called after Instance(). Each pass of the thread matches server
 * collections against the local list under ListLock, then syncs calendars that were modified or
 * are due; SyncCalendars asks for a full pass and StopSyncThread ends the loop.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using DDay.iCal;
using DDay.iCal.Components;

using DDay.iCal.DataTypes;
namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// Every public member not marked XmlIgnore goes into the settings file under this root
    /// element, so renaming a property or an element name stops existing files from loading those
    /// values.
    /// </summary>
    [XmlRoot("Root")]
    public class CalendarManager
    {
        private ILog log = null;

        /// <summary>
        /// The element name differs from the property name; files already written depend on the
        /// element name staying the same.
        /// </summary>
        [XmlElement("Bridanex")]
        public string OpenId { get; set; }
        /// <summary>
        /// Picks the account in ListAccount that supplies ListCategory. It is also passed to every
        /// CalDavServer and used as the name of the local data subfolder.
        /// </summary>
        [XmlElement("UnionID")]
        public string UnionId { get; set; }

        [XmlElement("LastLoginDT")]
        public DateTime LastLogin { get; set; }
        [XmlElement("NeedUpdate")]
        public bool NeedUpdate { get; set; }

        /// <summary>
        /// Holds every account with its categories, and SaveToFile writes all of them. Volatile
        /// covers only the field's reference, not the list's contents.
        /// </summary>
        [XmlArray("Bridanexs")]
        public volatile List<Bridanex> ListAccount = new List<Bridanex>();

        /// <summary>
        /// Returns the matched account's live list, so adding or removing through it changes what
        /// SaveToFile writes. It returns null when UnionId is empty or no account matches.
        /// GetAllCalendars, GetCalendars and LoadCalenar check for null; the other members expect a
        /// matching account.
        /// </summary>
        [XmlIgnore]
        public List<CalendarCategory> ListCategory
        {
            get
            {
                if (string.IsNullOrEmpty(UnionId))
                    return null;
                // If two accounts share a UnionID, the first in list order wins.
                foreach (Bridanex account in ListAccount)
                {
                    if (account.UnionID == UnionId)
                        return account.ListCategory;
                }
                return null;
            }
        }

        /// <summary>
        /// Static and shared by every instance. LoadCalenar and Instance() set it, and it is
        /// cleared when the selected calendar or its category is removed.
        /// </summary>
        [XmlIgnore]
        public static CalendarInfo SelectedCalendar = null;

        /// <summary>
        /// Overwritten for each calendar synced in a pass, so after a pass it reflects only the
        /// last calendar attempted.
        /// </summary>
        [XmlIgnore]
        public bool SyncFailed { get; private set; }

        /// <summary>
        /// Set true by SyncCalendars and by the thread when work is found. It goes false only when
        /// a pass has nothing to sync or there are no calendars.
        /// </summary>
        [XmlIgnore]
        public bool IsSyncing { get; private set; }

        /// <summary>
        /// Filled by BuildCalendarCollection; nothing else in the manager adds to it.
        /// </summary>
        private iCalendarCollection calCollection = new iCalendarCollection();

        /// <summary>
        /// Created in the constructor but only started by StartSyncThread.
        /// </summary>
        private Thread syncThread = null;
        /// <summary>
        /// Guards the category lists and their items. Every method that takes both locks takes
        /// ListLock first and then listMutex, which keeps the lock order the same everywhere.
        /// </summary>
        private object listMutex = new object();
        /// <summary>
        /// Volatile because SyncCalendars writes it from the caller's thread while SyncThread reads
        /// it, including inside the one-second wait loop.
        /// </summary>
        private volatile bool NeedSyncAllCalendars = false;
        /// <summary>
        /// Checked at several points in each pass. A remote call already running finishes before
        /// the thread returns.
        /// </summary>
        private volatile bool stopThread = false;

        [XmlIgnore]
        public iCalendarCollection CalendarCollection
        {
            get { return calCollection; }
            private set { calCollection = value; }
        }

        /// <summary>
        /// Serializes changes driven by the server: the thread's reconcile, CreateNewCalendar and
        /// RemoveCalendarInfo. The constructor does not set it, so Instance() must assign it again
        /// after deserialization replaces the object. Monitor locks are reentrant, so the thread
        /// may call RemoveCalendarInfo while already holding it.
        /// </summary>
        [XmlIgnore]
        private object ListLock { get; set; }

        /// <summary>
        /// Both events are raised on the sync thread, so handlers run there and not on the UI
        /// thread.
        /// </summary>
        public event EventHandler CalendarListSyncEvent = null;
        public event EventHandler CalendarSyncEvent = null;

        /// <summary>
        /// Builds the manager only once, under instanceLock. When the settings file exists, the
        /// deserialized object replaces the one just created; that first object is discarded and
        /// its thread is never started.
        /// </summary>
        public static CalendarManager Instance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new CalendarManager();
                    instance.ListLock = new object();
                    if (File.Exists(cfgFilename))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(CalendarManager));
                        FileStream fs = null;
                        try
                        {
                            fs = new FileStream(cfgFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                            // XmlSerializer builds a fresh object, so LoadCalenar runs on it
                            // before ListLock is set again. LoadCalenar must therefore not use
                            // ListLock.
                            instance = (CalendarManager)xs.Deserialize(fs);
                            instance.LoadCalenar();
                            instance.ListLock = new object();
                        }
                        finally
                        {
                            if (fs != null)
                                fs.Close();
                        }
                    }

                    // Sits inside the null check, so the ten colors are added once.
                    // GetDefaultColor indexes into this list and needs all ten.
                    InitColors();
                    // Replaces whatever LoadCalenar chose with the first selected calendar in
                    // category order, or null when none is selected.
                    SelectedCalendar = GetSelectedCalendar();
                    
                }
            }
            return instance;
        }

        /// <summary>
        /// Searches a copy of the calendar list and returns the first calendar with IsSelected set.
        /// It returns null before Instance() has assigned the instance.
        /// </summary>
        public static CalendarInfo GetSelectedCalendar()
        {
            if (instance != null)
            {
                List<CalendarInfo> calendars = new List<CalendarInfo>();
                instance.GetCalendars(calendars);
                foreach (CalendarInfo info in calendars)
                {
                    if (info.IsSelected)
                        return info;
                }
            }
            return null;
        }

        /// <summary>
        /// IsBackground is false, so once started the sync thread keeps the process alive until
        /// StopSyncThread makes it return.
        /// </summary>
        private CalendarManager()
        {
            log = LogManager.GetLogger("DesktopiCalendar");
            NeedUpdate = false;
            SyncFailed = false;
            IsSyncing = false;
            syncThread = new Thread(SyncThread);
            syncThread.IsBackground = false;            
        }

        public void StartSyncThread()
        {
            // Thread.Start may be called only once; a second call throws ThreadStateException.
            syncThread.Start();
        }

        /// <summary>
        /// Attaches the calendar's properties before taking the lock, then puts the calendar in the
        /// category named categoryName. A blank or whitespace-only name means "Default". If no
        /// category matches, one is created with a new GUID. For example, "   " trims to empty, so
        /// the lookup is for "Default".
        /// </summary>
        public void AddCalendarInfo(CalendarInfo calendarInfo, string categoryName = "")
        {
            CalendarCategory target = null;

            calendarInfo.CalObject.AttachPropertiestoCalendar();
            lock (listMutex)
            {
                // The emptiness check uses the trimmed name, but the lookup and any new category
                // use the untrimmed name. So "Work " only matches a category named exactly "Work
                // ".
                if (categoryName.Trim() != "")
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        if (category.Name == categoryName)
                        {
                            target = category;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        if (category.Name == "Default")
                        {
                            target = category;
                            break;
                        }
                    }
                }
                if (target == null)
                {
                    target = new CalendarCategory { Name = categoryName.Trim() != "" ? categoryName : "Default", CategoryId = Guid.NewGuid().ToString() };
                    ListCategory.Add(target);
                }
                target.ListItem.Add(calendarInfo);
            }
        }

        /// <summary>
        /// Matches categories by CategoryId, not by name. When no category matches, the caller's
        /// own category object is added to the live list and becomes the stored category.
        /// </summary>
        public void AddCalendarInfo(CalendarCategory category, CalendarInfo item)
        {
            bool isExist = false;
            CalendarCategory existing = null;

            item.CalObject.AttachPropertiestoCalendar();
            lock (listMutex)
            {
                foreach (CalendarCategory listed in this.ListCategory)
                {
                    if (listed.CategoryId == category.CategoryId)
                    {
                        existing = listed;
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    existing.ListItem.Add(item);
                }
                else
                {
                    category.ListItem.Add(item);
                    this.ListCategory.Add(category);
                }
            }
        }

        /// <summary>
        /// Counts every calendar in every category, the same number GetAllCalendars would return.
        /// </summary>
        public int GetCalendarTotalNum()
        {
            int num = 0;
            lock (listMutex)
            {
                foreach (CalendarCategory category in this.ListCategory)
                {
                    foreach (CalendarInfo info in category.ListItem)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Sets AsDefault to true on each calendar whose CalendarID equals info's and to false on
        /// all others. The flags are written outside listMutex, on the copied references.
        /// </summary>
        public void SetDefaultCalendar(CalendarInfo info)
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo cal in calendars)
            {
                if (cal.CalendarID == info.CalendarID)
                    cal.AsDefault = true;
                else
                    cal.AsDefault = false;
            }
        }

        /// <summary>
        /// Takes ListLock and then listMutex, the same order the sync thread uses. With
        /// deleteFromServer, a read-only calendar is removed as a subscription and any other as a
        /// collection. If the server reports failure, the search goes on through later categories
        /// and the method returns false with local data unchanged. The server call runs while both
        /// locks are held, so queries wait for it.
        /// </summary>
        public bool RemoveCalendarInfo(CalendarInfo info, bool deleteFromServer = true)
        {
            lock (ListLock)
            lock (listMutex)
            {
                foreach (CalendarCategory category in this.ListCategory)
                {
                    if (category.ListItem.Contains(info))
                    {
                        bool result = true;
                        if (deleteFromServer)
                        {
                            CalDavServer server = new CalDavServer(UnionId);
                            if (info.IsReadOnly)
                                result = server.DeleteSubscribe(info.CalendarID);
                            else
                                result = server.DeleteCollection(info.CalendarID);
                        }

                        if (result)
                        {
                            if (info == SelectedCalendar)
                                SelectedCalendar = null;
                            category.ListItem.Remove(info);
                            info.RemoveCalenarInfoInReg("");
                            // File.Delete does not throw for a missing file. Any other failure is
                            // ignored, so the method still reports true once the calendar is out
                            // of the list.
                            try
                            {
                                File.Delete(info.LocalPath);
                                File.Delete(info.LocalPath + "_bak");
                            }
                            catch (Exception)
                            {
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Places cal next to destCal. The categories are found by CalendarID outside the lock, and
        /// either lookup failing returns false. For example, moving X onto B in another category
        /// holding [A,B,C] gives [A,X,B,C], and X is removed from its old category.
        /// </summary>
        public bool MoveCalendarTo(CalendarInfo cal, CalendarInfo destCal)
        {
            if (cal.CalendarID == destCal.CalendarID)
            {
                return false;
            }

            CalendarCategory sourceCate = GetCategoryByCalendar(cal);
            CalendarCategory destCate = GetCategoryByCalendar(destCal);
            if (sourceCate == null)
            {
                return false;
            }
            if (destCate == null)
            {
                return false;
            }

            lock (listMutex)
            {
                // Categories are compared by Name here. Within the same category the two entries
                // swap places: [A,X,B] with destCal B becomes [A,B,X].
                if (destCate.Name == sourceCate.Name)
                {
                    ExchangeItem(destCate.ListItem.IndexOf(destCal), destCate.ListItem.IndexOf(cal), destCate);
                    return true;
                }

                destCate.ListItem.Insert(destCate.ListItem.IndexOf(destCal), cal);
                sourceCate.ListItem.Remove(cal);
                return true;
            }
        }

        /// <summary>
        /// Removes cal first and only then checks the index, so the count used is the one after
        /// removal. An index past the end resets to 0: with three items, index 5 inserts at the
        /// front and index 3 appends.
        /// </summary>
        public bool MoveCalendarTo(CalendarInfo cal, CalendarCategory destCate, int index = 0)
        {
            CalendarCategory sourceCate = GetCategoryByCalendar(cal);
            if (sourceCate == null)
            {
                return false;
            }
            if (destCate == null)
            {
                return false;
            }
            lock (listMutex)
            {
                sourceCate.ListItem.Remove(cal);
                if (index > destCate.ListItem.Count) index = 0;
                destCate.ListItem.Insert(index, cal);
                return true;
            }
        }

        /// <summary>
        /// True only when a different category (by CategoryId) already uses the same name. A
        /// category keeping its own name passes. A null argument returns false.
        /// </summary>
        public bool IsCategoryNameExist(CalendarCategory cate)
        {
            if (cate == null)
            {
                return false;
            }
            foreach (CalendarCategory category in ListCategory)
            {
                if (cate.Name == category.Name && category.CategoryId != cate.CategoryId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of Url over a snapshot of all calendars.
        /// </summary>
        public bool IsUrlExists(string url)
        {
            List<CalendarInfo> list = GetAllCalendars();
            foreach (CalendarInfo info in list)
            {
                if (info.Url == url)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears SelectedCalendar if it belongs to the category, then drops the category with all
        /// its calendars. No server call or file deletion happens here.
        /// </summary>
        public void RemoveCategory(CalendarCategory item)
        {
            lock (listMutex)
            {
                if (this.ListCategory.Contains(item))
                {
                    foreach (CalendarInfo info in item.ListItem)
                    {
                        if (info == SelectedCalendar)
                            SelectedCalendar = null;
                    }
                    this.ListCategory.Remove(item);
                }  
            }
        }

        /// <summary>
        /// Writes the whole manager, including every account's categories, with FileMode.Create,
        /// which truncates any existing file. Holding listMutex keeps the lists from changing
        /// during serialization.
        /// </summary>
        public void SaveToFile()
        {
            lock (listMutex)
            {
                XmlSerializer xs = new XmlSerializer(typeof(CalendarManager));
                using (FileStream fs = new FileStream(cfgFilename, FileMode.Create))
                {
                    try
                    {
                        xs.Serialize(fs, this);
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list that shares the CalendarInfo objects. Changing the list does not
        /// touch the categories, but changing an item does. A null ListCategory yields an empty
        /// list.
        /// </summary>
        public List<CalendarInfo> GetAllCalendars()
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            lock (listMutex)
            {
                if (ListCategory != null)
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        calendars.AddRange(category.ListItem.ToArray());
                    }
                }
            }
            
            return calendars;
        }

        /// <summary>
        /// Keeps only calendars whose CanCreateEvent is set, in category order.
        /// </summary>
        public List<CalendarInfo> GetEventCalendars()
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            lock (listMutex)
            {
                foreach (CalendarCategory category in this.ListCategory)
                {
                    foreach (CalendarInfo info in category.ListItem)
                    {
                        if (info.CanCreateEvent)
                            calendars.Add(info);
                    }
                }
            }
            
            return calendars;
        }

        /// <summary>
        /// Keeps only calendars whose CanCreateTodo is set, in category order.
        /// </summary>
        public List<CalendarInfo> GetTodoCalendars()
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            lock (listMutex)
            {
                foreach (CalendarCategory category in this.ListCategory)
                {
                    foreach (CalendarInfo info in category.ListItem)
                    {
                        if (info.CanCreateTodo)
                            calendars.Add(info);
                    }
                }
            }

            return calendars;
        }

        /// <summary>
        /// Clears the caller's list first, so a reused list is refilled and not appended to.
        /// </summary>
        public void GetCalendars(List<CalendarInfo> calendars)
        {
            calendars.Clear();
            lock (listMutex)
            {
                if (ListCategory != null)
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        foreach (CalendarInfo info in category.ListItem)
                        {
                            calendars.Add(info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The library query covers one month before startDate through one month after endDate. The
        /// overlap test below then decides which occurrences are kept. Results from every calendar
        /// are merged and sorted with CalendarEvent.CompareEvent.
        /// </summary>
        public void GetEvents(List<CalendarEvent> calendarEventList, DateTime startDate, DateTime endDate)
        {
            iCalDateTime iCalStartDate = new iCalDateTime();
            iCalDateTime iCalEndDate = new iCalDateTime();
            if (iCalStartDate.IsUniversalTime)
                iCalStartDate.Value = startDate.AddMonths(-1).ToUniversalTime();
            else
                iCalStartDate.Value = startDate.AddMonths(-1);

            if (iCalEndDate.IsUniversalTime)
                iCalEndDate.Value = endDate.AddMonths(1).ToUniversalTime();
            else
                iCalEndDate.Value = endDate.AddMonths(1);

            // Calendars that are inactive or have no loaded iCal data are skipped.
            calendarEventList.Clear();
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive == false || info.CalObject == null || info.CalObject.HasiCalObject == false)
                    continue;

                List<Occurrence> ocList = info.CalObject.GetEvents(iCalStartDate, iCalEndDate);
                // Overridden recurrence instances are removed per calendar before the range test.
                RemoveRecurrecenIDRepeat(ocList);
                foreach (Occurrence oc in ocList)
                {
                    Event evt = oc.Component as Event;
                    if (evt == null || evt.IsActive() == false)
                    {
                        continue;
                    }

                    // Keeps an occurrence if it starts inside [startDate, endDate], ends inside
                    // (startDate, endDate], or spans the whole range. For the range 10th
                    // 00:00–23:59:59, an event from 9th 22:00 to 10th 01:00 is kept. One ending at
                    // exactly 10th 00:00 is not, because its end is not after startDate.
                    if ((oc.Period.StartTime.UTC.ToLocalTime() >= startDate && oc.Period.StartTime.UTC.ToLocalTime() <= endDate) || 
                        (oc.Period.EndTime.UTC.ToLocalTime() > startDate && oc.Period.EndTime.UTC.ToLocalTime() <= endDate) || 
                        (oc.Period.StartTime.UTC.ToLocalTime() < startDate && oc.Period.EndTime.UTC.ToLocalTime() > endDate))
                    {
                       calendarEventList.Add(new CalendarEvent(info, oc));
                    }
                } //end of all events
            }//end of all calendars
            calendarEventList.Sort(CalendarEvent.CompareEvent);
        }

        /// <summary>
        /// Appends without clearing, unlike GetEvents, so callers pass an empty list. Only active
        /// calendars with loaded data are read.
        /// </summary>
        public void GetTodos(List<CalendarTodo> calendarTodos)
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive == false || info.CalObject == null || info.CalObject.HasiCalObject == false)
                    continue;

                foreach (Todo todo in info.CalObject.GetTodos())
                {
                    calendarTodos.Add(new CalendarTodo(info, todo));
                }//end of all Todos

            }//end of all calendars
        }

        /// <summary>
        /// Matches with a case-sensitive substring test on summary, location or description.
        /// Inactive calendars are included here. An empty search string matches every event that
        /// has any of those three properties. Each matching event adds only the first occurrence
        /// between its own DTStart and DTEnd.
        /// </summary>
        public void GetSearchResult(List<CalendarEvent> ListOccurrence, string searchStr)
        {
            ListOccurrence.Clear();
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo info in calendars)
            {
                if (info.CalObject == null || info.CalObject.HasiCalObject == false)
                    continue;
                foreach (Event evt in info.CalObject.Events)
                {
                    bool result = false;
                    if (evt.Summary != null)
                    {
                        if (evt.Summary.Value.Contains(searchStr))
                        {
                            result = true;
                        }
                    }
                    if (evt.Location != null)
                    {
                        if (evt.Location.Value.Contains(searchStr))
                        {
                            result = true;
                        }
                    }
                    if (evt.Description != null)
                    {
                        if (evt.Description.Value.Contains(searchStr))
                        {
                            result = true;
                        }
                    }

                    if (result)
                    {
                        List<Occurrence> list = evt.GetOccurrences(evt.DTStart, evt.DTEnd);
                        if (list.Count > 0)
                            ListOccurrence.Add(new CalendarEvent(info, list[0]));
                    }
                }
            }
        }

        /// <summary>
        /// Queries the day from 00:00:00 to 23:59:59. An occurrence is kept when its local start
        /// date is on or before the day and its end minus one second falls on or after the day. So
        /// an event from 10th 23:00 to 11th 00:00 counts for the 10th only.
        /// </summary>
        public void GetOccurrenceByDate(List<Occurrence> occurrenceList, DateTime dateTime)
        {
            List<CalendarEvent> events = new List<CalendarEvent>();
            DateTime startTime = dateTime.Date;
            DateTime endTime = dateTime.Date.AddDays(1.0).AddSeconds(-1.0);
            GetEvents(events, startTime, endTime);
            occurrenceList.Clear();
            foreach (CalendarEvent evt in events)
            {
                if (evt.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date <= dateTime.Date &&
                    evt.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1).Date >= dateTime.Date)
                    occurrenceList.Add(evt.ObjOccurrence);
            }
            // Run again on the merged list because overrides can now meet base occurrences across
            // the combined results.
            RemoveRecurrecenIDRepeat(occurrenceList);
        }

        /// <summary>
        /// Same selection as GetOccurrenceByDate, but it returns a new list instead of filling one.
        /// </summary>
        public List<Occurrence> FindEventByDate(DateTime dateTime)
        {
            List<Occurrence> occurrenceList = new List<Occurrence>();
            List<CalendarEvent> events = new List<CalendarEvent>();
            DateTime startTime = dateTime.Date;
            DateTime endTime = dateTime.Date.AddDays(1.0).AddSeconds(-1.0);
            GetEvents(events, startTime, endTime);
            foreach (CalendarEvent evt in events)
            {
                if (evt.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date <= dateTime.Date &&
                    evt.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1).Date >= dateTime.Date)
                    occurrenceList.Add(evt.ObjOccurrence);
            }
            RemoveRecurrecenIDRepeat(occurrenceList);
            return occurrenceList;
        }

        /// <summary>
        /// Removes base occurrences that a modified instance replaces. For each occurrence whose
        /// component has a Recurrence_ID, every occurrence is removed that has no Recurrence_ID,
        /// the same UID text and the same start value. The match uses the occurrences' start
        /// values, not the RECURRENCE-ID value. Occurrences with Sequence above zero are placed at
        /// the front of the working copy.
        /// </summary>
        public void RemoveRecurrecenIDRepeat(List<Occurrence> list)
        {
            List<Occurrence> tmpList = new List<Occurrence>();
            foreach (Occurrence oc in list)
            {
                IEvent ev = (IEvent)oc.Component;
                if (ev.Sequence > 0)
                    tmpList.Insert(0, oc);
                else
                    tmpList.Add(oc);
            }

            for (int i = tmpList.Count - 1; i >= 0; i--)
            {
                Occurrence ex = tmpList[i];
                if (ex.Component.Recurrence_ID != null)
                {
                    list.RemoveAll(delegate(Occurrence item) { return item.Period.StartTime.Value == ex.Period.StartTime.Value && item.Component.Recurrence_ID == null && item.Component.UID.ToString() == ex.Component.UID.ToString(); });
                }
            }
        }

        /// <summary>
        /// Collects occurrences from now until one month ahead whose event has at least one alarm.
        /// When an alarm fires is not checked here.
        /// </summary>
        public void GetAlarmEvents(List<Occurrence> alarmEventsList)
        {
            //event part
            iCalDateTime startDate = new iCalDateTime();
            iCalDateTime endDate = new iCalDateTime();
            
            // Assigning a DateTime to an iCalDateTime goes through the library's implicit
            // conversion.
            if (startDate.IsUniversalTime)
                startDate = DateTime.Now.ToUniversalTime();
            else
                startDate = DateTime.Now;

            if (endDate.IsUniversalTime)
                endDate = startDate.UTC.AddMonths(1);
            else
                endDate = startDate.AddMonths(1);

            alarmEventsList.Clear();
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive == false || info.CalObject == null || info.CalObject.HasiCalObject == false)
                    continue;

                List<Occurrence> ocList = info.CalObject.GetEvents(startDate, endDate);
                RemoveRecurrecenIDRepeat(ocList);
                foreach (Occurrence oc in ocList)
                {
                    Event evt = oc.Component as Event;
                    if (evt == null || evt.IsActive() == false)
                    {
                        continue;
                    }

                    if (evt.Alarms != null && evt.Alarms.Count > 0)
                    {
                        alarmEventsList.Add(oc);
                    }
                    
                } //end of all events
            }//end of all calendars
        }

        public void GetAlarmTodos(List<Todo> alarmTodosList)
        {
            alarmTodosList.Clear();
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive == false || info.CalObject == null || info.CalObject.HasiCalObject == false)
                    continue;
                alarmTodosList.AddRange(info.CalObject.GetTodos());
            }
        }

        /// <summary>
        /// Rebuilds the shared collection from scratch, in category order. Unlike the query
        /// methods, it does not check HasiCalObject.
        /// </summary>
        public void BuildCalendarCollection()
        {
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            GetCalendars(calendars);

            if (CalendarCollection == null)
            {
                CalendarCollection = new iCalendarCollection();
            }
            CalendarCollection.Clear();
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive == false || info.CalObject == null)
                    continue;
                CalendarCollection.Add(info.CalObject.iCalObject);
            }
        }

        /// <summary>
        /// Only sets flags. The thread acts on them at its next pass, or within about a second if
        /// it is idling in its wait loop.
        /// </summary>
        public void SyncCalendars()
        {
            IsSyncing = true;
            NeedSyncAllCalendars = true;
        }

        public void StopSyncThread()
        {
            stopThread = true;
        }

        /// <summary>
        /// Waits 5 seconds, then loops until stopThread is set. Each pass reads the interval from
        /// settings, matches the server's collections against a snapshot of the local list, then
        /// syncs the calendars that are due. Calendars added during the reconcile are not in this
        /// pass's snapshot and are handled on the next pass.
        /// </summary>
        private void SyncThread()
        {
            Thread.Sleep(5000);
            while (true)
            {
                int minutes = objSetting.ObjGeneralSetting.SyncGoogleInterval;

                List<CalendarInfo> list = GetAllCalendars();
                List<CalendarInfo> checkList = new List<CalendarInfo>();
                if (stopThread)
                    return;
                // Between 21:00 and 04:59 the interval is at least 60 minutes, and at any hour at
                // least 20. A setting of 15 gives 20 at 14:00 and 60 at 22:00; a setting of 90
                // stays 90.
                if (DateTime.Now.Hour >= 21 || DateTime.Now.Hour < 5)
                     if (minutes < 60) //delay to 60 minutes if night time
                         minutes = 60;

                if (minutes < 20) minutes = 20;
                try
                {
                    // Held for the whole reconcile, so CreateNewCalendar and RemoveCalendarInfo
                    // cannot change the list mid-way. If the server call throws, the reconcile is
                    // logged and the local sync below still runs.
                    lock (ListLock)
                    {
                        CalDavServer calDavServer = new CalDavServer(UnionId);
                        List<Collection> collectionList = calDavServer.GetCalendars();
                        foreach (Collection collection in collectionList)
                        {
                            bool exist = false;
                            foreach (CalendarInfo calendarInfoTmp in list)
                            {
                                if (calendarInfoTmp.CalendarID == collection.ID)
                                {
                                    exist = true;
                                    break;
                                }
                            }

                            if (exist)
                                continue;
                            // Each new collection is downloaded, saved and announced on its own,
                            // so listeners refresh once per added calendar.
                            AddCalDAVCalendar(collection);
                            SaveToFile();
                            if (CalendarSyncEvent != null)
                                CalendarSyncEvent.Invoke(this, new EventArgs());
                            if (CalendarListSyncEvent != null)
                                CalendarListSyncEvent.Invoke(this, new EventArgs());
                        }

                        foreach (CalendarInfo calendarInfo in list)
                        {
                            bool exist = false;
                            foreach (Collection collection in collectionList)
                            {
                                if (calendarInfo.CalendarID == collection.ID)
                                {
                                    exist = true;
                                    break;
                                }
                            }
                            if (exist)
                                continue;
                            // A collection gone from the server is removed only locally, with
                            // deleteFromServer false. RemoveCalendarInfo re-enters ListLock, which
                            // is allowed because the lock is reentrant.
                            RemoveCalendarInfo(calendarInfo, false);
                            SaveToFile();
                            if (CalendarSyncEvent != null)
                                CalendarSyncEvent.Invoke(this, new EventArgs());
                            if (CalendarListSyncEvent != null)
                                CalendarListSyncEvent.Invoke(this, new EventArgs());
                        }
                    }
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("SyncWithRemote, exception: " + ex.Message + "\n" + ex.StackTrace);
                }
                
                // With no calendars, both flags are cleared so a full-sync request cannot leave
                // IsSyncing stuck true.
                if (list.Count == 0)
                {
                    IsSyncing = false;
                    NeedSyncAllCalendars = false;
                }
                
                // A full sync queues every calendar in the snapshot; calendars without a CalObject
                // are skipped later.
                if (NeedSyncAllCalendars)
                {
                    IsSyncing = true;
                    foreach (CalendarInfo info in list)
                    {
                        checkList.Add(info);
                    }
                    NeedSyncAllCalendars = false;
                }
                else
                {
                    // Otherwise a calendar with loaded data is queued if its file was written
                    // after the last sync and at least 10 seconds ago; a file written more
                    // recently waits for a later pass. It is also queued when the last sync is
                    // older than the interval. With a 20-minute interval, a last sync at 12:00 and
                    // an unchanged file, it is queued at 12:25 because 1500 seconds is at least
                    // 1200.
                    foreach (CalendarInfo info in list)
                    {
                        if (info.CalObject != null && info.CalObject.HasiCalObject)
                        {
                            info.LastModifyTime = File.GetLastWriteTime(info.LocalPath);
                            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - info.LastModifyTime.Ticks);
                            if (info.LastModifyTime > info.LastSyncTime && ts.TotalSeconds >= 10)
                            {
                                IsSyncing = true;
                                checkList.Add(info);
                            }
                            else
                            {
                                ts = new TimeSpan(DateTime.Now.Ticks - info.LastSyncTime.Ticks);
                                if (ts.TotalSeconds >= (minutes * 60))
                                {
                                    IsSyncing = true;
                                    checkList.Add(info);
                                }
                            }
                        }
                    }
                }

                if (stopThread)
                    return;
                // Idles with up to 120 one-second sleeps, leaving early for a full-sync request or
                // a stop. Due calendars are therefore checked roughly every two minutes.
                if (checkList.Count == 0)
                {
                    IsSyncing = false;
                    for (int i = 0; i < 120; i++)//wait up to two minutes, or until a full sync is requested
                    {
                        if (NeedSyncAllCalendars) 
                        {
                            break;
                        }
                        if (stopThread)
                            return;
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    // Syncs each queued calendar. CalendarSyncEvent is raised only on success, and
                    // LastSyncTime is stamped even on failure, so a failed calendar waits for the
                    // next change or interval. The settings file is saved once if any calendar set
                    // NeedSave.
                    bool needSave = false;
                    foreach (CalendarInfo info in checkList)
                    {
                        if (stopThread)
                            return;
                        if (info.CalObject == null)
                        {
                            continue;
                        }
                        SyncFailed = !info.CalObject.SyncWithRemote();
                        if (!SyncFailed)
                        {
                            if (CalendarSyncEvent != null)
                                CalendarSyncEvent.Invoke(this, new EventArgs());
                        }
                        info.LastSyncTime = DateTime.Now;
                        if (info.NeedSave)
                        {
                            info.NeedSave = false;
                            needSave = true;
                        }
                    }
                    if (needSave)
                        SaveToFile();
                }
            }      
        }

        /// <summary>
        /// Builds a CalDAV CalendarInfo from a server collection. An ID ending in "subscribe", in
        /// any case, makes it read-only. The ICS is downloaded and saved under the UnionId data
        /// folder with a "_bak" copy, and the calendar is added to the "Default" category. Any
        /// exception is logged and returns false; the calendar is only added to the list as the
        /// last step.
        /// </summary>
        public bool AddCalDAVCalendar(Collection collection)
        {
            CalendarInfo info = new CalendarInfo();
            info.Name = collection.Name;
            if (collection.ID.ToLower().EndsWith("subscribe"))
                info.IsReadOnly = true;
            else
                info.IsReadOnly = false;
            info.IsActive = true;
            info.CalendarID = collection.ID;
            CalDavServer server;
            try
            {
                server = new CalDavServer(UnionId);
                info.CalObject = new DavCalendar(info, server.GetCalendarICS(collection.ID));
                if (!Directory.Exists(objSetting.AppCalendarData + UnionId))
                    Directory.CreateDirectory(objSetting.AppCalendarData + UnionId);
                // LocalPath must be set before SaveToIcs and File.Copy, which both use it. The
                // calendar ID is passed through HandleInvalidString before it is used as the file
                // name.
                info.LocalPath = objSetting.AppCalendarData + UnionId + @"\" + Win32.HandleInvalidString(info.CalendarID) + ".ics";

                info.CalObject.SaveToIcs();
                File.Copy(info.LocalPath, info.LocalPath + "_bak", true);
                info.IsActive = true;
                info.CalendarType = "CalDAV";
                if (String.IsNullOrEmpty(collection.Color))
                    info.Color = GetDefaultColor();
                else
                    info.Color = ColorTranslator.FromHtml(collection.Color);
                info.UpdateTimeOnServer = DateTime.Now.ToUniversalTime();
                info.AccessLevel = "";
                info.Icon = objSetting.AppCalendarIcons + "DefaultCalendar.png";
                info.LastModifyTime = File.GetLastWriteTime(info.LocalPath);
                // Setting LastSyncTime equal to the file time means the next pass does not treat
                // the new file as modified; it waits for the interval.
                info.LastSyncTime = info.LastModifyTime;
                this.AddCalendarInfo(info, "");
                return true;
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Add CalDAV calendar: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Holding ListLock keeps the sync thread's reconcile from running until the new collection
        /// is in the local list, so the reconcile then finds it and does not add it again. The
        /// result reflects the server's creation call. An exception is shown in a message box on
        /// the caller's thread and returns false.
        /// </summary>
        public bool CreateNewCalendar(Collection collection)
        {
            lock (ListLock)
            {
                CalDavServer server = new CalDavServer(UnionId);
                bool result = false;
                try
                {
                    result = server.CreateCollection(collection.ID, collection.Name, collection.Color);
                    if (result)
                    {
                        AddCalDAVCalendar(collection);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }

                return result;
            }
        }

        /// <summary>
        /// Runs right after deserialization. Every CalDAV entry gets a new DavCalendar built
        /// without downloaded ICS. LastSyncTime is set 30 minutes before the file's write time, so
        /// each file looks modified and is synced on the first pass: a file written at 09:00 gets
        /// 08:30. Errors are logged and rethrown to Instance().
        /// </summary>
        public void LoadCalenar()
        {
            try
            {
                if (this.ListCategory != null)
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        foreach (CalendarInfo info in category.ListItem)
                        {
                            switch (info.CalendarType)
                            {
                                case "CalDAV":
                                    SysLog.AddLog("CalDAV calendar: " + info.Name);
                                    info.CalObject = new DavCalendar(info, null);
                                    break;
                                default:
                                    break;
                            }
                            info.LastModifyTime = File.GetLastWriteTime(info.LocalPath);
                            info.LastSyncTime = info.LastModifyTime.AddMinutes(-30);
                            // When several calendars are selected, the last one in category order
                            // wins here, but Instance() then resets SelectedCalendar to the first.
                            if(info.IsSelected)
                                SelectedCalendar = info;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Load calendars: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Matches the iCalendar's "WISGUID" property against CalendarID. It returns null when the
        /// property is absent or no calendar matches.
        /// </summary>
        public CalendarInfo GetCalendarInfoByObject(iCalendar obj)
        {
            if (obj.Properties["WISGUID"] == null)
                return null;
            string id = obj.Properties["WISGUID"].Value.ToString();
            foreach(CalendarCategory category in ListCategory)
            {
                foreach(CalendarInfo info in category.ListItem)
                {
                    if(id == info.CalendarID)
                       return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first category holding a calendar with the same CalendarID. It compares IDs,
        /// not references, and does not lock.
        /// </summary>
        private CalendarCategory GetCategoryByCalendar(CalendarInfo cal)
        {
            foreach (CalendarCategory category in ListCategory)
            {
                foreach (CalendarInfo temp in category.ListItem)
                {
                    if (temp.CalendarID == cal.CalendarID)
                    {
                        return category;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Swaps two positions in one category's list; the caller holds listMutex.
        /// </summary>
        private void ExchangeItem(int i, int j, CalendarCategory cate)
        {
            CalendarInfo tmp = cate.ListItem[i];
            cate.ListItem[i] = cate.ListItem[j];
            cate.ListItem[j] = tmp;
        }

        /// <summary>
        /// Indexes accounts by AccountID. Dictionary.Add throws ArgumentException if two accounts
        /// share an ID.
        /// </summary>
        private Dictionary<string, AccountInfo> GetAccount(List<AccountInfo> list)
        {
            Dictionary<string, AccountInfo> accountDic = new Dictionary<string, AccountInfo>();
            foreach (AccountInfo info in list)
            {
                accountDic.Add(info.AccountID, info);
            }
            return accountDic;
        }
       
        /// <summary>
        /// Reads a sync time stored under the current user's registry key, using the file name of
        /// path as the value name. The key is created if missing. When the value is absent, the
        /// default is one day ago, written in the invariant "yyyy-MM-dd HH:mm:ss" format and then
        /// parsed.
        /// </summary>
        private DateTime GetOldVersionSyncTime(string path)
        {
            RegistryKey rk = null;
            RegistryKey currentUserKey = Registry.CurrentUser;
            DateTime ret = DateTime.Now;
            try
            {
                rk = currentUserKey.OpenSubKey("Software\\bridanex\\icalendar", true);
                if (rk == null)
                    rk = currentUserKey.CreateSubKey("Software\\bridanex\\icalendar");
                DateTime defaultTime = DateTime.Now.AddDays(-1);
                string syncTime = (string)rk.GetValue(System.IO.Path.GetFileName(path), defaultTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), RegistryValueOptions.DoNotExpandEnvironmentNames);
                ret = DateTime.Parse(syncTime);
            }
            finally
            {
                rk.Close();
                currentUserKey.Close();
            }
            return ret;
        }

        /// <summary>
        /// The static fields are initialized in the order written. cfgFilename is read from the
        /// settings once at type initialization, so a later change to AppCalendarFile is not seen.
        /// </summary>
        private static object instanceLock = new object();
        private static CalendarManager instance = null;
        private static Setting objSetting = Setting.Instance();
        private static string cfgFilename = objSetting.AppCalendarFile;
        /// <summary>
        /// Filled once by InitColors inside Instance(); it is empty until then.
        /// </summary>
        private static List<Color> colors = new List<Color>();

        /// <summary>
        /// Cycles through the ten colors. An index of 10 or more is reduced modulo 10, and the
        /// stored ColorIndex keeps growing. For example, 13 picks the fourth color and leaves
        /// ColorIndex at 14. The alpha is forced to 255.
        /// </summary>
        public static Color GetDefaultColor()
        {
            int index = objSetting.ColorIndex;
            if (index >= 10)
            {
                index %= 10;
            }
            objSetting.ColorIndex++;
            return Color.FromArgb(255, colors[index]);
        }

        /// <summary>
        /// Color.FromArgb(int) reads the top byte as alpha, so these six-digit values have alpha 0
        /// until GetDefaultColor replaces it.
        /// </summary>
        private static void InitColors()
        {
            colors.Add(Color.FromArgb(0xff5757));
            colors.Add(Color.FromArgb(int.Parse("33CCFF", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9ABC57", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("579AFF", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9A7957", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9A79BC", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("FFCC00", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("999999", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("FF6600", System.Globalization.NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("CC3399", System.Globalization.NumberStyles.HexNumber)));
        }
    }
}
