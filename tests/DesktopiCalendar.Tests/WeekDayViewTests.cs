/*
 * Drives the big calendar's week and day views inside a real, shown form over the test data
 * folder. It checks what they draw by reading pixels from the grid's off-screen bitmap, and what
 * they save by reloading Work.ics from disk. Show builds the control, while At, Pixel and Mouse
 * reach into the grid by reflection to turn a time into a point and to call its protected mouse
 * handlers in turn. Tests that change the meeting restore the file, the calendar object and the
 * collection in a finally block, so each test starts from the weekly 10:00-11:00 meeting.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Core;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    public class WeekDayViewTests : IDisposable
    {
        // 2026-01-05 is a Monday: the first "Team meeting" (10:00-11:00, weekly).
        private static readonly DateTime Monday = new DateTime(2026, 1, 5);

        // The big calendar's centre as its window places it, in the given view of the given day.
        private static CalendarBox Show(Form form, ViewType view, DateTime date)
        {
            TestData.Init();
            CalendarBox box = new CalendarBox { Dock = DockStyle.Fill };
            form.ClientSize = new Size(800, 600);
            form.Controls.Add(box);
            form.Show();
            // The manager is rebuilt before its collection is handed to the box, so the box gets
            // events read from the current Work.ics; only after that are the view type and date
            // set.
            box.Calendars = CalendarManager.Instance();
            CalendarManager.Instance().BuildCalendarCollection();
            box.SetCalendarCollection(CalendarManager.Instance().CalendarCollection);
            box.CalendarViewType = view;
            box.SelectedDate = date;
            return box;
        }

        private static BaseCalendarPanel Grid(CalendarBox box)
        {
            return Field<BaseCalendarPanel>(box, "MainCalendarPanel");
        }

        // Where the grid draws a time: the middle of its day's column, at its height in the 24 hours.
        private static Point At(BaseCalendarPanel grid, DateTime time)
        {
            // The cell is the day's whole column, so the Y offset is its height scaled by the
            // hour: at 10:45 a 960 px tall cell gives 960 * 10.75 / 24 = 430.
            Rectangle r = grid.GetCalendarView().GetCellbyDate(time).Rect;
            return new Point(r.X + r.Width / 2, r.Y + (int)(r.Height * time.TimeOfDay.TotalHours / 24));
        }

        private static Color Pixel(BaseCalendarPanel grid, DateTime time)
        {
            Point p = At(grid, time);
            // OffBmp is looked up on GControl rather than on the grid's own type, because GetField
            // with NonPublic does not return private fields declared on a base class.
            return ((Bitmap)typeof(GControl).GetField("OffBmp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid)).GetPixel(p.X, p.Y);
        }

        // The mouse at a time of the grid, the handlers called in the order WinForms calls them.
        private static void Mouse(BaseCalendarPanel grid, DateTime time, int clicks, params string[] handlers)
        {
            Point p = At(grid, time);
            // At gives content coordinates, but mouse events carry client coordinates; scrolled
            // down 480 px, AutoScrollPosition.Y is -480, so a content Y of 500 becomes 20.
            p.Offset(grid.AutoScrollPosition);
            // The handlers are protected, so they are found on Control; invoking that virtual
            // MethodInfo still runs the grid's override.
            foreach (string handler in handlers)
                typeof(System.Windows.Forms.Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0) });
        }

        private static Event Saved(string uid)
        {
            // Reading the file anew checks what was written to disk, not the manager's copy in
            // memory.
            return BaseCalendar.LoadCalendar(Work().LocalPath).Events[uid];
        }

        private static void Restore()
        {
            // Writing the file alone is not enough: the calendar object and the collection must
            // both reload it, or later tests see the moved or added event.
            File.WriteAllText(Work().LocalPath, TestData.WorkIcs);
            Work().CalObject.LoadFromIcs();
            CalendarManager.Instance().BuildCalendarCollection();
        }

        // The week header asked for the weather with no weather server running, and the analyzer waits an hour
        // before it asks again: let the next test that asks have it.
        public void Dispose()
        {
            typeof(WeatherAnalyzer).GetField("nextLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
        }

        [Fact]
        public void WeekViewDrawsATimedEventInItsDaysColumnAtItsHour()
        {
            using (Form form = new Form())
            {
                // Wednesday is selected, but the week view still shows Monday's column, where the
                // meeting is drawn.
                BaseCalendarPanel grid = Grid(Show(form, ViewType.Week, Monday.AddDays(2)));
                Color work = Color.FromArgb(TestData.WorkColor);

                // 10:45 lies inside the 10:00-11:00 meeting, 11:15 lies after it, and Tuesday has
                // no occurrence at all.
                Assert.Equal(work, Pixel(grid, Monday.AddHours(10.75)));
                Assert.NotEqual(work, Pixel(grid, Monday.AddHours(11.25)));
                Assert.NotEqual(work, Pixel(grid, Monday.AddDays(1).AddHours(10.75)));
            }
        }

        [Fact]
        public void DraggingAnEventOneHourDownSavesItsNewStart()
        {
            try
            {
                using (Form form = new Form())
                {
                    BaseCalendarPanel grid = Grid(Show(form, ViewType.Week, Monday));
                    // The setter takes a positive offset and the getter reports it negated; the
                    // assert proves the grid really scrolled, so Mouse's offset is exercised.
                    grid.AutoScrollPosition = new Point(0, 480);
                    Assert.Equal(-480, grid.AutoScrollPosition.Y);
                    // Pressing at 10:15 and releasing at 11:15, one hour lower, moves the whole
                    // event, keeping its one-hour length: 11:00-12:00.
                    Mouse(grid, Monday.AddHours(10.25), 1, "OnMouseDown");
                    Mouse(grid, Monday.AddHours(10.75), 0, "OnMouseMove");
                    Mouse(grid, Monday.AddHours(11.25), 0, "OnMouseMove", "OnMouseUp");

                    Assert.Equal(Monday.AddHours(11), Saved("meeting-1").Start.Local);
                    Assert.Equal(Monday.AddHours(12), Saved("meeting-1").End.Local);
                    // The redrawn grid shows the event in its new slot.
                    Assert.Equal(Color.FromArgb(TestData.WorkColor), Pixel(grid, Monday.AddHours(11.75)));
                }
            }
            finally
            {
                Restore();
            }
        }

        [Fact]
        public void DraggingTheLowerEdgeSavesALaterEnd()
        {
            try
            {
                using (Form form = new Form())
                {
                    BaseCalendarPanel grid = Grid(Show(form, ViewType.Week, Monday));
                    // 10:57 is just above the meeting's lower edge, so the press grabs that edge;
                    // moving it one hour down changes only the end, to 12:00.
                    Mouse(grid, Monday.AddHours(11).AddMinutes(-3), 1, "OnMouseDown");
                    Mouse(grid, Monday.AddHours(12).AddMinutes(-3), 0, "OnMouseMove", "OnMouseUp");

                    Assert.Equal(Monday.AddHours(10), Saved("meeting-1").Start.Local);
                    Assert.Equal(Monday.AddHours(12), Saved("meeting-1").End.Local);
                }
            }
            finally
            {
                Restore();
            }
        }

        [Fact]
        public void DoubleClickOnEmptyTimeCreatesAnEventAtThatHour()
        {
            // The new event goes to the selected calendar, so Work is selected for this test and
            // the previous choice is put back afterwards.
            CalendarInfo selected = CalendarManager.SelectedCalendar;
            CalendarManager.SelectedCalendar = Work();
            try
            {
                using (Form form = new Form())
                {
                    BaseCalendarPanel grid = Grid(Show(form, ViewType.Week, Monday));
                    DateTime wednesday = Monday.AddDays(2);
                    // WinForms sends a plain click first, then down, double-click and up with a
                    // click count of 2.
                    Mouse(grid, wednesday.AddHours(14.2), 1, "OnMouseDown", "OnMouseUp");
                    Mouse(grid, wednesday.AddHours(14.2), 2, "OnMouseDown", "OnMouseDoubleClick", "OnMouseUp");

                    // The to-dos are not events, so the meeting and the new event are the only
                    // two, and Single finds the new one.
                    Event created = BaseCalendar.LoadCalendar(Work().LocalPath).Events.Single(e => e.UID.Value != "meeting-1");
                    // The click at 14:12 gives an event that starts on the hour, 14:00, and lasts
                    // one hour.
                    Assert.Equal(wednesday.AddHours(14), created.Start.Local);
                    Assert.Equal(wednesday.AddHours(15), created.End.Local);
                    Assert.True(grid.editing);
                }
            }
            finally
            {
                CalendarManager.SelectedCalendar = selected;
                Restore();
            }
        }

        [Fact]
        public void DayViewDrawsOnlyThatDaysEvents()
        {
            using (Form form = new Form())
            {
                // The 12th is a Monday, so it has the second occurrence of the weekly meeting.
                CalendarBox box = Show(form, ViewType.Day, Monday.AddDays(7));
                BaseCalendarPanel grid = Grid(box);
                Color work = Color.FromArgb(TestData.WorkColor);

                Assert.IsType<DayCalendarPanel>(grid);
                Assert.Single(grid.GetCalendarView().CellList);
                Assert.Equal(1, grid.EventViewCount);
                Assert.Equal(work, Pixel(grid, Monday.AddDays(7).AddHours(10.75)));

                // The 13th is a Tuesday, with no occurrence, so nothing is drawn.
                box.SelectedDate = Monday.AddDays(8);
                Assert.Equal(0, grid.EventViewCount);
                Assert.NotEqual(work, Pixel(grid, Monday.AddDays(8).AddHours(10.75)));
            }
        }
    }
}
