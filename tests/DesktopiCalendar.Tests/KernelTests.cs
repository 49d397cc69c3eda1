using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DDay.iCal;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    public class KernelTests
    {
        private static List<CalendarEvent> EventsOf(DateTime from, DateTime to)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            // Collects the occurrences from all calendars that fall between from and to.
            CalendarManager.Instance().GetEvents(list, from, to);
            return list;
        }

        [Fact]
        public void GetEventsGivesTheOccurrencesOfAMonthInTheCalendarsColour()
        {
            CalendarInfo work = Work();

            List<CalendarEvent> events = EventsOf(new DateTime(2026, 1, 1), new DateTime(2026, 1, 31, 23, 59, 59));

            // Team meeting recurs on Mondays, and January 2026 has Mondays on the 5th, 12th, 19th
            // and 26th.
            Assert.Equal(new[] { 5, 12, 19, 26 }, events.Where(e => e.Summary == "Team meeting").Select(e => e.StartDate.Day));
            // Each occurrence takes its colour from its calendar.
            Assert.All(events, e => Assert.Equal(Color.FromArgb(TestData.WorkColor), e.Color));
            Assert.Same(work, events[0].ObjCalendarInfo);
        }

        [Fact]
        public void CreatedEventIsInTheIcsAfterAReloadAndDeletingRemovesIt()
        {
            CalendarInfo work = Work();
            Event evt = work.CalObject.CreateEvent();
            evt.Summary = "Dentist";
            evt.Start = new DateTime(2026, 2, 3, 9, 0, 0);
            evt.End = new DateTime(2026, 2, 3, 10, 0, 0);
            work.CalObject.SaveEvent(evt, false);

            // Rereading the file shows the event was written to disk, not only kept in memory.
            work.CalObject.LoadFromIcs();
            Assert.Contains(EventsOf(new DateTime(2026, 2, 3), new DateTime(2026, 2, 3, 23, 59, 59)), e => e.Summary == "Dentist");

            Assert.True(work.CalObject.DeleteEvent(work.CalObject.Events[evt.UID]));
            work.CalObject.LoadFromIcs();
            Assert.Null(work.CalObject.Events[evt.UID]);
            // A second delete of the same event reports false instead of throwing.
            Assert.False(work.CalObject.DeleteEvent(evt));
        }

        [Fact]
        public void EditingOneOccurrenceReplacesOnlyThatOccurrence()
        {
            CalendarInfo work = Work();
            CalendarEvent second = EventsOf(new DateTime(2026, 3, 9), new DateTime(2026, 3, 9, 23, 59, 59)).Single();
            // The override starts as a copy of the occurrence's event with the summary changed.
            Event copy = (Event)((iCalObject)second.EventData).Copy();
            copy.Summary = "Team meeting (moved room)";

            work.CalObject.SaveExceptionEvent(second, copy);
            work.CalObject.LoadFromIcs();

            List<CalendarEvent> march = EventsOf(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31, 23, 59, 59));
            // March 2026 has five Mondays, and only the second, the 9th, carries the new summary.
            Assert.Equal(new[] { "Team meeting", "Team meeting (moved room)", "Team meeting", "Team meeting", "Team meeting" }, march.Select(e => e.Summary));
            Assert.Equal(new DateTime(2026, 3, 9, 10, 0, 0), march[1].ObjOccurrence.Period.StartTime.UTC.ToLocalTime());
            // Removes the override and saves, so later tests see the plain series.
            work.CalObject.Children.RemoveAll(c => c is Event && ((Event)c).Recurrence_ID != null);
            work.CalObject.SaveToIcs();
        }

        [Fact]
        public void TodoSortOrdersTodosByTheLevelsInTodosortIni()
        {
            Work();
            List<CalendarTodo> todos = new List<CalendarTodo>();
            CalendarManager.Instance().GetTodos(todos);

            TodoSort.Instance().Sort(todos);

            Assert.Equal(SortType.DueDate, TodoSort.Instance().SortStyles[0].SotType);
            Assert.Equal(new[] { "Book tickets", "Write report" }, todos.Select(t => (string)t.ObjTodo.Summary));

            // todos due on the same day keep the second level's order (priority, descending)
            todos.Clear();
            for (int i = 0; i < 40; i++)
            {
                Todo todo = new Todo();
                todo.Summary = "t" + i;
                todo.Due = new DateTime(2026, 1, 10 + i % 2, 9, 0, 0);
                todo.Priority = i % 9 + 1;
                todos.Add(new CalendarTodo(null, todo));
            }
            TodoSort.Instance().Sort(todos);
            // The expected order is built from the sorted list with a stable OrderBy, so ties keep
            // their place and only the due date and priority levels are checked.
            Assert.Equal(todos.OrderBy(t => t.ObjTodo.Due.Value).ThenByDescending(t => (int)t.ObjTodo.Priority).Select(t => (string)t.ObjTodo.Summary),
                todos.Select(t => (string)t.ObjTodo.Summary));

            // a todosort.ini without Ascending entries reads as descending
            string ini = TestData.Init().TodoSortFilename, saved = File.ReadAllText(ini);
            FieldInfo instance = typeof(TodoSort).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                File.WriteAllText(ini, "[SortLevel1]\r\nSortType=Priority\r\n");
                // Nulling the private singleton makes the next Instance call read the rewritten
                // ini.
                instance.SetValue(null, null);
                Assert.False(TodoSort.Instance().SortStyles[0].Ascending);
            }
            finally
            {
                File.WriteAllText(ini, saved);
                // Resets again so later tests load the restored ini.
                instance.SetValue(null, null);
            }
        }

        [Fact]
        public void SearchFindsAnEventByAWordOfItsLocation()
        {
            Work();
            List<CalendarEvent> found = new List<CalendarEvent>();

            // a calendar whose file could not be opened (no calendar object) is skipped
            CalendarInfo broken = new CalendarInfo { CalendarID = "broken", Name = "Broken" };
            CalendarManager.Instance().ListCategory[0].ListItem.Add(broken);
            try
            {
                // Harbour is a word in Team meeting's location; the broken calendar must not make
                // the search throw.
                CalendarManager.Instance().GetSearchResult(found, "Harbour");
            }
            finally
            {
                CalendarManager.Instance().ListCategory[0].ListItem.Remove(broken);
            }

            Assert.Equal("Team meeting", found.Single().Summary);
            // found is reused, so the empty check also expects each call to clear the list before
            // filling it.
            CalendarManager.Instance().GetSearchResult(found, "Nowhere");
            Assert.Empty(found);
        }

        [Fact]
        public void LogCutDownToTodayKeepsTodaysEntriesUnderAnyCulture()
        {
            Setting setting = TestData.Init();
            string file = setting.AppDataPath + "applog.txt";
            string entry = "Sync Start " + Guid.NewGuid();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // zh-CN changes the default date formatting, which the log trimming must not rely on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                // 8000 dated lines push the log over its trimming limit; all of them are from
                // 2001, so none is from today.
                File.WriteAllText(file, string.Concat(Enumerable.Repeat("2001-01-01 08:00:00 an old entry\r\n", 8000)));
                SysLog.AddLog(entry);

                string logs = SysLog.GetLogs();

                // The new entry, made unique by a GUID, must survive while every old line is
                // dropped.
                Assert.Contains(entry, logs);
                Assert.DoesNotContain("an old entry", logs);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SkinWithTheSharedWindowSettingTagLoadsItsEventTodoAndWeatherSections()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Every window section uses the same WindowSetting tag and differs only in its
            // windowName attribute.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Skin>\n" +
                "  <WindowSetting windowName=\"Calendar\">\n  </WindowSetting>\n" +
                "  <WindowSetting windowName=\"Events\">\n  </WindowSetting>\n" +
                "  <WindowSetting windowName=\"Todos\">\n  </WindowSetting>\n" +
                "  <WindowSetting windowName=\"Weather\">\n  </WindowSetting>\n</Skin>\n");

            Skin skin = Skin.LoadSkin(file);

            Assert.Equal(new[] { "Events", "Todos", "Weather" }, new[] { skin.ObjEventForm.Name, skin.ObjTodoForm.Name, skin.ObjWetherForm.Name });
            File.Delete(file);
        }

        [Fact]
        public void SyncDiffFindsAddedModifiedAndDeletedItemsByUid()
        {
            iCalendar backup = BaseCalendar.LoadFromString(TestData.WorkIcs);
            iCalendar current = BaseCalendar.LoadFromString(TestData.WorkIcs);
            current.Events["meeting-1"].Summary = "Renamed";
            current.RemoveChild(current.Todos["todo-2"]);
            Event added = new Event();
            added.UID = "new-1";
            current.AddChild(added);

            List<ChangedComponent> changes = BaseCalendar.GetLocalChangedComponent(current, backup);

            // Sorted so the check does not depend on the order in which changes are found.
            Assert.Equal(new[] { "meeting-1 Modified", "new-1 Added", "todo-2 Deleted" }, changes.Select(c => c.ID + " " + c.ChType).OrderBy(s => s));
            // Without a backup, every component counts as added.
            Assert.All(BaseCalendar.GetLocalChangedComponent(current, null), c => Assert.Equal(ChangedComponent.ChangeType.Added, c.ChType));
        }

        [Fact]
        public void CalendarListKeepsColourAndNamesNewCategories()
        {
            CalendarInfo work = Work();
            CalendarManager manager = CalendarManager.Instance();
            manager.SaveToFile();
            // The colour is stored as the ARGB integer.
            Assert.Contains("<Color>" + TestData.WorkColor + "</Color>", File.ReadAllText(TestData.Init().AppCalendarFile));

            // The extra calendar shares Work's file and calendar object, so no new .ics is needed.
            CalendarInfo extra = new CalendarInfo { CalendarID = "extra", Name = "Extra", LocalPath = work.LocalPath };
            extra.CalObject = work.CalObject;
            manager.AddCalendarInfo(extra, "Family");
            CalendarCategory family = manager.ListCategory.Single(c => c.Name == "Family");
            // A category created on the fly by AddCalendarInfo must get an ID.
            Assert.False(string.IsNullOrEmpty(family.CategoryId));
            manager.RemoveCategory(family);
            work.CalObject.AttachPropertiestoCalendar();
            // The default colour must be fully opaque.
            Assert.Equal(255, CalendarManager.GetDefaultColor().A);
        }
    }
}
