/*
 * Renders the month and list views of the big calendar to bitmaps and checks where pixels in the
 * Work calendar's colour appear; paste is driven through the protected OnMouseDown. MonthView
 * rebuilds the manager's calendar collection before each view, so events a test saves or deletes
 * show up. The month checks compare pixels exactly against TestData.WorkColor, while the list uses
 * a looser test: green above both red and blue by more than 60. Tests that add an event delete it
 * again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DDay.iCal.Components;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    /// <summary>
    /// The month and list views of the big calendar, created and fed as CalendarBox does.
    /// </summary>
    public class BigCalendarViewTests
    {
        private static MonthCalendarPanel MonthView(DateTime date)
        {
            CalendarManager manager = CalendarManager.Instance();
            manager.BuildCalendarCollection();
            MonthCalendarPanel month = new MonthCalendarPanel(date);
            // The view gets a parent panel and is docked to fill it, so it lays out its cells at
            // 1400×720.
            month.Parent = new Panel { Size = new Size(1400, 720) };
            month.Dock = DockStyle.Fill;
            month.SetCalendarCollection(manager.CalendarCollection);
            month.UpdateSelf();
            return month;
        }

        private static ListPannel ListView()
        {
            ListPannel list = new ListPannel();
            list.Calendars = CalendarManager.Instance();
            list.Size = new Size(1400, 200);
            return list;
        }

        private static Bitmap Snapshot(Panel control)
        {
            Bitmap bmp = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
            return bmp;
        }

        private static bool Any(Bitmap bmp, Rectangle r, Func<Color, bool> match)
        {
            // Scans column by column and stops at the first match; GetPixel throws if r reaches
            // outside the bitmap.
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (match(bmp.GetPixel(x, y)))
                        return true;
            return false;
        }

        private static bool InWorkColour(Color c)
        {
            return c.ToArgb() == TestData.WorkColor;
        }

        private static Rectangle Cell(MonthCalendarPanel month, int day)
        {
            return month.GetCalendarView().GetCellbyDate(new DateTime(2026, 1, day)).Rect;
        }

        private static void MouseDown(Panel control, Point p)
        {
            typeof(Panel).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        // The list draws one 20-pixel row per event, its text in the calendar's colour.
        private static int RowsInWorkColour(ListPannel list)
        {
            Bitmap bmp = Snapshot(list);
            int rows = 0;
            // Counts 20-pixel bands from the top until the first band with no matching pixel; e.g.
            // with two events, bands 0–19 and 20–39 match, band 40–59 does not, and the result is
            // 2. A blank band ends the count even if rows follow.
            while (Any(bmp, new Rectangle(0, rows * 20, bmp.Width, 20), c => c.G > c.R + 60 && c.G > c.B + 60))
                rows++;
            return rows;
        }

        [Fact]
        public void MonthViewDrawsTheWeeklyMeetingInTheCellsOfItsMondays()
        {
            Work();
            MonthCalendarPanel month = MonthView(new DateTime(2026, 1, 14));
            Bitmap bmp = Snapshot(month);

            // 1 January 2026 is a Thursday, so 5, 12, 19 and 26 are the Mondays that must show the
            // meeting; 4 (Sunday), 6 and 13 (Tuesdays) and 21 (Wednesday) must stay clear.
            Assert.All(new[] { 5, 12, 19, 26 }, day => Assert.True(Any(bmp, Cell(month, day), InWorkColour), "Jan " + day));
            Assert.All(new[] { 4, 6, 13, 21 }, day => Assert.False(Any(bmp, Cell(month, day), InWorkColour), "Jan " + day));
        }

        [Fact]
        public void MonthViewDrawsAnEventThatSpansTheWholeMonth()
        {
            CalendarInfo work = Work();
            Event trip = work.CalObject.CreateEvent();
            trip.Summary = "Long trip";
            // Starts before January and ends after it, so the 14th lies inside the event with
            // neither end in view.
            trip.Start = new DateTime(2025, 12, 20, 9, 0, 0);
            trip.End = new DateTime(2026, 2, 20, 17, 0, 0);
            work.CalObject.SaveEvent(trip, false);

            MonthCalendarPanel month = MonthView(new DateTime(2026, 1, 14));
            bool drawn = Any(Snapshot(month), Cell(month, 14), InWorkColour);

            // Deleted before the assertion, so a failing check does not leave the trip in the Work
            // calendar.
            work.CalObject.DeleteEvent(work.CalObject.Events[trip.UID]);
            Assert.True(drawn);
        }

        [Fact]
        public void PasteInMonthViewAddsACopyOnTheClickedDayToTheIcs()
        {
            CalendarInfo work = Work();
            MonthCalendarPanel month = MonthView(new DateTime(2026, 1, 14));
            // The first press, 30 pixels right and 28 down inside the 5th's cell, hits that
            // Monday's meeting and selects it. The second press, 5 pixels above the 22nd's bottom
            // edge, sets the day PasteEventAtPoint uses.
            MouseDown(month, new Point(Cell(month, 5).X + 30, Cell(month, 5).Y + 28));
            CalendarEvent stored = month.SelecteEvent;
            MouseDown(month, new Point(Cell(month, 22).X + 30, Cell(month, 22).Bottom - 5));

            month.PasteEventAtPoint(stored.EventData, work);

            Assert.Equal("Team meeting", stored.Summary);
            // Reloaded from the .ics so the copy is checked as written. It is the only event whose
            // UID is not meeting-1, and it keeps the 10:00 start on the new day.
            work.CalObject.LoadFromIcs();
            Event copy = work.CalObject.Events.Cast<Event>().Single(e => e.UID != "meeting-1");
            Assert.Equal(new DateTime(2026, 1, 22, 10, 0, 0), copy.Start.Value);
            Assert.Equal("Team meeting", copy.Summary.Value);
            work.CalObject.DeleteEvent(copy);
        }

        [Fact]
        public void ListViewListsTheEventsOfTheDateRange()
        {
            Work();
            ListPannel list = ListView();

            // 10–20 January holds the Mondays 12 and 19, hence two rows.
            list.GetEvent(new DateTime(2026, 1, 10), new DateTime(2026, 1, 20, 23, 59, 59));
            list.PrepareBmp();

            Assert.Equal(2, RowsInWorkColour(list));
        }

        [Fact]
        public void SearchListsAnEventByAWordOfItsSummary()
        {
            Work();
            ListPannel list = ListView();

            // A summary word gives one row, not one per weekly occurrence; a word found in no
            // summary gives none.
            list.GetSearchResult("meeting");
            list.PrepareBmp();
            Assert.Equal(1, RowsInWorkColour(list));

            list.GetSearchResult("Nowhere");
            list.PrepareBmp();
            Assert.Equal(0, RowsInWorkColour(list));
        }
    }
}
