/*
 * Keeps a CalDAV-backed calendar in step with its server using a three-way comparison against a
 * backup file kept beside the local one with a "_bak" suffix. SyncWithRemote downloads the remote
 * calendar and diffs both it and the in-memory icalObject against that backup. HandleConflict
 * drops the older side of each same-ID pair. Local changes are then pushed one component at a time
 * and remote ones are applied locally. Edits to icalObject happen under ObjcalendarLock, and after
 * a sync the backup is rewritten from icalObject, becoming the baseline for the next diff.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DDay.iCal;
using DDay.iCal.Components;

using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// A Calendar object which syncs with a DavServer
    /// </summary>
    class DavCalendar : BaseCalendar
    {
        #region Constructor
        /// <summary>
        /// Create a Dav Calendar
        /// </summary>
        /// <param name="info">Information of the calendar</param>
        /// <param name="calObj">Loaded iCal</param>
        public DavCalendar(CalendarInfo info, iCalendar calObj = null ) : base(info, calObj)
        {
        }

        public override bool CanCreateEvent()
        {
            return base.CanCreateEvent();
        }

        public override bool CanCreateTodo()
        {
            return base.CanCreateEvent(); // 因为DAV一次加载多个日历，所以时间上允许就能创建待办
        }
        #endregion

        #region Sync work
        public override bool SyncWithRemote()
        {
            SysLog.AddLog("Calendar Information:");
            SysLog.AddLog("\tName: " + calendarInfo.Name);
            SysLog.AddLog("\tType: " + calendarInfo.CalendarType);

            SysLog.AddLog("\t Sync Start.");

            try
            {
                Boolean needUpLoadBack = false;
                Boolean needDownLoad = false;
                iCalendar ical_new = null;
                iCalendar ical_bak = null;
                List<ChangedComponent> remoteList = new List<ChangedComponent>();
                List<ChangedComponent> localList = new List<ChangedComponent>();

                // A new server client is created for every sync, using the manager's UnionId.
                CalDavServer dav_server = new CalDavServer(CalendarManager.Instance().UnionId);

                #region Get remote calendar
                // Get the backup of remote calendar
                ical_bak = BaseCalendar.LoadCalendar(calendarInfo.LocalPath + "_bak");

                // Get the latest remote changed components
                ical_new = dav_server.GetCalendarICS(calendarInfo.CalendarID);
                // This is set unconditionally, so once the early return is passed the final block
                // always saves both files.
                needDownLoad = true;

                // Get the changed components info from loaded object
                remoteList = BaseCalendar.GetLocalChangedComponent(ical_new, ical_bak);

                #endregion

                #region Gernerate the merged list
                //Get the local changed components info by comparing core ical object with backup
                localList = BaseCalendar.GetLocalChangedComponent(icalObject, ical_bak);

                // handle the conflicts
                HandleConflict(localList, remoteList);

                // when there's nothing to be synced
                if (localList.Count < 1 && remoteList.Count < 1)
                {
                    // Reached when neither list has changes left after HandleConflict; the files
                    // on disk are left as they were.
                    SysLog.AddLog("Calendar Information:");
                    SysLog.AddLog("\tName: " + calendarInfo.Name);
                    SysLog.AddLog("\tType: " + calendarInfo.CalendarType);
                    SysLog.AddLog("\t nothing need to be sync.");
                    return true;
                }

                #endregion

                // push local changes to remote
                if (localList.Count > 0)
                {
                    // Local changes go up first; UpdateRemoteICS also mirrors each one into
                    // ical_bak and saves it.
                    UpdateRemoteICS(localList, ical_bak, dav_server);
                    needUpLoadBack = true;
                }

                // push remote changes to local 
                if (remoteList.Count > 0)
                {
                    lock (ObjcalendarLock)
                    {
                        // Time zones from the downloaded calendar are added before any remote
                        // component is inserted, so the zones those components reference are
                        // present in icalObject. The save right after persists the added zones.
                        MergeTimeZone(icalObject, ical_new);
                        BaseCalendar.SaveCalendar(calendarInfo.LocalPath, icalObject);
                    }
                    // Called outside the lock because UpdateLocalICS takes ObjcalendarLock once
                    // per item.
                    UpdateLocalICS(remoteList);
                    needDownLoad = true;
                }

                if (needUpLoadBack || needDownLoad)
                {
                    lock (ObjcalendarLock)
                    {
                        // The main file is saved under the lock that guards icalObject. The backup
                        // then gets the same content, so the next sync finds no difference until
                        // one side changes.
                        BaseCalendar.SaveCalendar(calendarInfo.LocalPath, icalObject);
                    }
                    BaseCalendar.SaveCalendar(calendarInfo.LocalPath + "_bak", icalObject);
                }

                // The downloaded and backup objects are no longer needed once their content has
                // been merged and saved.
                if (ical_new != null) ical_new.Dispose();
                if (ical_bak != null) ical_bak.Dispose();
                
                // Clears any error recorded by an earlier failed sync.
                calendarInfo.ErrorOccured = false;
                calendarInfo.ErrorMsg = "";
                SysLog.AddLog("Calendar Information:");
                SysLog.AddLog("\tName: " + calendarInfo.Name);
                SysLog.AddLog("\tType: " + calendarInfo.CalendarType);
                SysLog.AddLog("\t Sync Start.");
                return true;
            }
            catch (Exception e)
            {
                // The failure is recorded on calendarInfo with a localized message naming the
                // calendar and the exception text, and the caller gets false.
                calendarInfo.ErrorOccured = true;
                calendarInfo.ErrorMsg = Languages.FmtResString("ErrorCalendarSync", calendarInfo.Name, e.Message);
                SysLog.AddLog("Calendar Information:");
                SysLog.AddLog("\tName: " + calendarInfo.Name);
                SysLog.AddLog("\tType: " + calendarInfo.CalendarType);
                SysLog.AddLog("SyncWithRemote, exception: " + e.Message + "\n" + e.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Apply list of remote change unique locally.
        /// Then the coreObj will be updated.
        /// </summary>
        /// <param name="list">Change list of remote UniqueComponent</param>
        private void UpdateLocalICS(List<ChangedComponent> list)
        {
            foreach (ChangedComponent item in list)
            {
                // The lock is held for one item at a time rather than for the whole list, so other
                // holders of ObjcalendarLock can run between items.
                lock (ObjcalendarLock)   // lock dataStore, this will be freed after the calendar is refreshed
                {
                    if (item.ChType == ChangedComponent.ChangeType.Added)
                    {
                        bool duplicated = false;
                        // An Added item is skipped when a component with the same UID and the same
                        // Recurrence_ID already exists. Static Equals treats two null
                        // Recurrence_IDs as equal, so a master matches another master but not an
                        // override.
                        foreach (RecurringComponent ev in icalObject.Children.OfType<RecurringComponent>())
                        {
                            if (ev.UID.Value == item.CoreObj.UID.Value && Equals(ev.Recurrence_ID, ((RecurringComponent)item.CoreObj).Recurrence_ID))
                            {
                                duplicated = true;
                                break;
                            }
                        }
                        if (duplicated) continue;

                        icalObject.AddChild(item.CoreObj);
                    }
                    if (item.ChType == ChangedComponent.ChangeType.Deleted)
                    {
                        RemoveETItem(icalObject, item);
                    }
                    if (item.ChType == ChangedComponent.ChangeType.Modified)
                    {
                        UpdateETItem(icalObject, item);
                    }
                    // Runs after every item so recurrence results computed before the change are
                    // not reused.
                    icalObject.ClearEvaluation();
                }
            }
        }

        /// <summary>
        /// Update changes of local ical to remote. Update will be performed one by one unfortunately.
        /// And after each update, the backup will be updated accordingly 
        /// </summary>
        /// <param name="list">Changed UniqueComponents list</param>
        /// <param name="calBack">Calendar object of remote backup</param>
        /// <param name="server">CalDav server</param>
        private void UpdateRemoteICS(List<ChangedComponent> list, iCalendar calBack, CalDavServer server)
        {
            // Each change is sent in its own server request; the backup file is written once,
            // after all items.
            foreach (ChangedComponent item in list)
            {
                UpdateCalDAVComponent(item, calBack, server);
            }
            BaseCalendar.SaveCalendar(calendarInfo.LocalPath + "_bak", calBack);
        }

        /// <summary>
        /// Sends one change to the server, then applies the same change to ical_bak so the backup
        /// follows what was pushed. A Modified item is removed and copied in again, replacing the
        /// earlier backup entry.
        /// </summary>
        private bool UpdateCalDAVComponent(ChangedComponent obj, iCalendar ical_bak, CalDavServer server)
        {
            bool result;
            switch (obj.ChType)
            {
                case ChangedComponent.ChangeType.Added:
                    result = server.AddUniqueComponent(calendarInfo.CalendarID, obj.CoreObj);
                    obj.CoreObj.Copy(ical_bak);
                    break;
                case ChangedComponent.ChangeType.Deleted:
                    result = server.DeleteUniqueComponent(calendarInfo.CalendarID, obj.CoreObj);
                    ical_bak.RemoveChild(obj.CoreObj);
                    result = true;
                    break;
                case ChangedComponent.ChangeType.Modified:
                    result = server.ModifyUniqueComponent(calendarInfo.CalendarID, obj.CoreObj);
                    ical_bak.RemoveChild(obj.CoreObj);
                    obj.CoreObj.Copy(ical_bak);
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        // Add the time zones of icalBackup that are missing in ical
        private static void MergeTimeZone(iCalendar ical, iCalendar icalBackup)
        {
            // TZIDs are compared as strings. Zones already present in ical keep their own
            // definitions, and only zones missing from ical are added.
            foreach (iCalTimeZone tz in icalBackup.TimeZones)
            {
                bool existed = false;
                foreach (iCalTimeZone tz0 in ical.TimeZones)
                {
                    if (tz0.TZID.ToString() == tz.TZID.ToString())
                    {
                        existed = true;
                        break;
                    }
                }
                if (!existed)
                {
                    ical.AddChild(tz);
                }
            }
        }

        /// <summary>
        /// Find out all conflicted item and if they are conflicted, judge by last modified
        /// </summary>
        /// <param name="local">Local changed list</param>
        /// <param name="remote">Remote changed list</param>
        private static void HandleConflict(List<ChangedComponent> local, List<ChangedComponent> remote)
        {
            // Example: local modified 10:00 and remote 10:05 for the same ID, so the local change
            // is marked and dropped and the remote one is applied. On an exact tie the remote side
            // wins because of >=.
            foreach (ChangedComponent locCh in local)
            {
                foreach (ChangedComponent rmtCh in remote)
                {
                    if (rmtCh.ID == locCh.ID)
                    {
                        if (rmtCh.LastModified >= locCh.LastModified)
                        {
                            locCh.Conflicted = true;
                        }
                        else
                        {
                            rmtCh.Conflicted = true;
                        }
                    }
                }
            }
            // Removal waits until after the nested loops, because removing inside a foreach would
            // break its enumerator. An ID found in only one list is never marked.
            remote.RemoveAll(IsConficted);
            local.RemoveAll(IsConficted);
        }
        private static bool IsConficted(ChangedComponent item)
        {
            return item.Conflicted;
        }

        /// <summary>
        /// Remove item in iCalendar
        /// </summary>
        private static void RemoveETItem(iCalendar cal, ChangedComponent item)
        {
            if (item.CoType == ChangedComponent.ComponentType.iCalEvent)
            {
                Event ev = (Event)item.CoreObj;
                // A null Recurrence_ID means a master or single event, found by UID through the
                // Events indexer. Otherwise only the override whose UID and Recurrence_ID both
                // match is removed, leaving the series and its other overrides.
                if (ev.Recurrence_ID == null)
                {
                    Event ev2 = cal.Events[item.ID];
                    if (ev2!=null) cal.RemoveChild(ev2);
                }
                else
                {
                    Event match = null;
                    foreach (Event ev2 in cal.Events)
                    {
                        if (ev2.UID.Value == ev.UID.Value && ev.Recurrence_ID.Equals(ev2.Recurrence_ID))
                        {
                            match = ev2;
                            break;
                        }
                    }
                    if (match!=null) cal.RemoveChild(match);
                }
            }
            if (item.CoType == ChangedComponent.ComponentType.iCalTodo)
            {
                Todo todo = cal.Todos[item.ID];
                if (todo!=null) cal.RemoveChild(todo);
            }
        }

        /// <summary>
        /// Update item in iCalendar, currently item is removed first then inserted.
        /// </summary>
        private static void UpdateETItem(iCalendar cal, ChangedComponent item)
        {
            // Replacement is remove-then-add: the old instance goes and item.CoreObj itself is
            // added, not a copy.
            RemoveETItem(cal, item);
            cal.AddChild(item.CoreObj);
        }
        #endregion
    }
}
