/*
 * Drives the big calendar MainForm through its toolbar and private controls, reached with
 * TestData.Field, and reads back which event summaries its calendar box shows. Each test calls
 * Open, which initialises the shared test data, shows a new form and picks the Monday in the mini
 * calendar so the view lands on the weekly meeting. Helpers fake a click on the calendar list's
 * first tick box through Control's protected mouse handlers, answer modal dialogs from a timer,
 * and draw one print page by invoking PrintDocument.OnPrintPage. Dispose closes the form held in
 * MainForm.MooCalendar and clears the weather reload time, and tests that alter the Work calendar
 * rewrite its ICS file afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Controls.TaskTree;
using Jalveren.BigCalendar.Forms;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    /// <summary>
    /// The big calendar window as the program opens it, driven through its toolbar.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        // A Monday of the weekly "Team meeting".
        private static readonly DateTime Monday = new DateTime(2026, 1, 12);

        // The window open on the Monday, picked in the mini calendar.
        private static MainForm Open()
        {
            TestData.Init();
            MainForm form = new MainForm();
            form.Show();
            // The day is picked on the mini calendar, as a user would pick it, and the toolbar
            // tests then check that the big calendar and this mini calendar stay in step.
            Field<MonthCalendarWidget>(form, "monthCalendarWidget").SelectedDate = Monday;
            return form;
        }

        private static void Click(MainForm form, string button)
        {
            Field<ToolStripButton>(form, button).PerformClick();
        }

        // The summaries of the events the big calendar shows, in its grid or its list of the given type.
        private static IEnumerable<string> Shown(MainForm form, Type panel)
        {
            CalendarBox box = Field<CalendarBox>(form, "calendarBox");
            // While the list is showing, MainCalendarPanel is null and the ?? falls back to
            // listPannel; the cast to object lets two unrelated field types share one variable.
            object shown = (object)Field<BaseCalendarPanel>(box, "MainCalendarPanel") ?? Field<ListPannel>(box, "listPannel");
            // IsType demands the exact panel type, so a subclass of the expected panel would fail.
            Assert.IsType(panel, shown);
            // A list panel keeps its events in ListOccurrence and a grid panel in eventViewList.
            // The Select is lazy over that live list, so a caller that needs the state of one
            // moment must copy it at once.
            return Field<List<CalendarEvent>>(shown, shown is ListPannel ? "ListOccurrence" : "eventViewList").Select(e => e.Summary);
        }

        // A left click on the tick box of the calendar list's first calendar.
        private static void Tick(MainForm form)
        {
            CalendarListPanel list = Field<CalendarListPanel>(Field<CalendarListBox>(form, "calendarListBox"), "calendarListPanel1");
            // The tick box rectangle of the first calendar under the first node is relative to the
            // tree's content area; the offset turns it into panel coordinates, and the click goes
            // to its centre.
            Rectangle r = list.treeView[0][0].CkbRect;
            r.Offset(list.treeView.ContentBounds.Location);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            // The handlers run in the order a real click raises them, and Invoke dispatches
            // virtually, so CalendarListPanel's overrides run with no window message or real mouse
            // input.
            foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                typeof(System.Windows.Forms.Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
        }

        // Clicks the button; the modal windows it opens are answered, a print preview is kept and closed.
        private static PrintPreviewDialog ClickAnswering(MainForm form, string button)
        {
            PrintPreviewDialog preview = null;
            // A Windows Forms timer ticks on this thread's message loop, which the modal dialog's
            // own loop keeps pumping, so the handler runs while Click below is still blocked
            // inside the dialog.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // The last open modal form is treated as the topmost dialog; with none open
                    // the tick does nothing and the next tick tries again.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (top is PrintPreviewDialog)
                    {
                        // The preview is kept before it closes so the test can draw its Document
                        // again by itself.
                        preview = (PrintPreviewDialog)top;
                        top.Close();
                    }
                    else if (top != null)
                        top.DialogResult = DialogResult.OK; // Mono's "No printers are installed"
                };
                timer.Start();
                Click(form, button);
            }
            // Null when the click opened no print preview; disposing the timer has already stopped
            // any further ticks.
            return preview;
        }

        // One page of the document drawn into a bitmap, on Letter paper with 1" margins.
        private static Bitmap Page(PrintDocument document, out bool hasMorePages)
        {
            // At 100 pixels per inch the bitmap holds a full Letter page, 850 by 1100.
            Bitmap page = new Bitmap(850, 1100);
            PageSettings settings = new PageSettings();
            typeof(PageSettings).GetField("printableArea", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, new RectangleF(0, 0, 850, 1100)); // what a printer would report (Mono, none installed)
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                // The margin bounds leave an inch on every side: 100 + 650 = 750, which is 100
                // short of 850, and 100 + 900 = 1000, which is 100 short of 1100.
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), settings);
                // Calling OnPrintPage directly raises the document's PrintPage handlers without a
                // print controller or a printer.
                typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { e });
                hasMorePages = e.HasMorePages;
            }
            return page;
        }

        public void Dispose()
        {
            // A test may open the big calendar through MooCalendar; closing it here lets the next
            // test start without one, and the assert checks that Close clears the static
            // reference.
            if (MainForm.MooCalendar != null)
                MainForm.MooCalendar.Close();
            Assert.Null(MainForm.MooCalendar);
            // the week header asked for the weather with no weather server: let the next test ask again
            typeof(WeatherAnalyzer).GetField("nextLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
        }

        /// <summary>
        /// The month grid spans several Mondays of the weekly series, so only presence is checked
        /// there, while day, week and list must show exactly the one meeting.
        /// </summary>
        [Fact]
        public void EachViewShowsItsPanelWithTheMeeting()
        {
            MainForm form = Open();

            Click(form, "btnDay");
            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(DayCalendarPanel)));
            Click(form, "btnWeek");
            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(WeekCalendarPanel)));
            Click(form, "btnMonth");
            Assert.Contains("Team meeting", Shown(form, typeof(MonthCalendarPanel)));
            Click(form, "btnList");
            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(ListPannel)));
        }

        [Fact]
        public void PreviousNextAndTodayMoveTheViewAndTheMiniCalendar()
        {
            MainForm form = Open();
            MonthCalendarWidget mini = Field<MonthCalendarWidget>(form, "monthCalendarWidget");
            Click(form, "btnDay");

            // Next moves one day and the mini calendar follows, so the day after the meeting shows
            // nothing; Previous then brings the meeting back.
            Click(form, "btnNext");
            Assert.Equal(Monday.AddDays(1), mini.SelectedDate);
            Assert.Empty(Shown(form, typeof(DayCalendarPanel)));
            Click(form, "btnPrevious");
            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(DayCalendarPanel)));
            Click(form, "btnToday");
            // Today is checked on the calendar box, whose date becomes the real current day rather
            // than the test Monday.
            Assert.Equal(DateTime.Today, Field<CalendarBox>(form, "calendarBox").SelectedDate);
        }

        [Fact]
        public void UntickingTheCalendarHidesItsEventsAndTodos()
        {
            MainForm form = Open();
            TaskTreeView todos = Field<TaskTreeView>(Field<TodoPanel>(form, "todoPanel"), "treeView");
            // The to-do tree starts with the Work calendar as its first node.
            Assert.Equal(new[] { "Work" }, new[] { todos[0].Text });

            // The unticked state is copied with ToList and counted before the second tick restores
            // the calendar, so every assert runs after the list is back as it was.
            Tick(form);
            IEnumerable<string> shown = Shown(form, typeof(WeekCalendarPanel)).ToList();
            int calendarsWithTodos = todos.Count;
            Tick(form);

            Assert.Empty(shown);
            Assert.Equal(0, calendarsWithTodos);
            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(WeekCalendarPanel)));
        }

        [Fact]
        public void SearchListsTheMeeting()
        {
            MainForm form = Open();
            // The search term matches only the meeting, and the results come up in the list panel.
            Field<ToolStripTextBox>(form, "txtSearch").Text = "meeting";
            Click(form, "btnSearch");

            Assert.Equal(new[] { "Team meeting" }, Shown(form, typeof(ListPannel)));
        }

        [Fact]
        public void AnEventSavedInTheEditorIsShownThroughRefreshData()
        {
            MainForm form = Open();
            Click(form, "btnMonth");
            try
            {
                // The editor is opened for two days after the Monday, inside the month shown, and
                // OK saves the event; the month panel must then show it with no further call from
                // the test.
                FormEventEdit edit = new FormEventEdit(Monday.AddDays(2));
                edit.Show();
                Field<TextBox>(edit, "txtBoxSummary").Text = "Dentist";
                Field<Button>(edit, "btnOk").PerformClick();

                Assert.Contains("Dentist", Shown(form, typeof(MonthCalendarPanel)));
            }
            finally
            {
                // The Work calendar's file, its loaded object and the manager's collection are all
                // rebuilt from TestData's ICS, so later tests see the original data again.
                File.WriteAllText(Work().LocalPath, TestData.WorkIcs);
                Work().CalObject.LoadFromIcs();
                CalendarManager.Instance().BuildCalendarCollection();
            }
        }

        [Fact]
        public void PrintPreviewDrawsOnePageWithTheMeetingsSummary()
        {
            MainForm form = Open();
            // The print button opens a preview, which ClickAnswering closes after keeping it; its
            // document is then drawn by hand.
            PrintDocument document = ClickAnswering(form, "btnPrint").Document;

            Bitmap page = Page(document, out bool hasMorePages);
            // Renaming the meeting in memory and drawing again shows whether the page really
            // depends on the summary; the name is put back before any assert can fail.
            DDay.iCal.Components.Event meeting = Work().CalObject.Events["meeting-1"];
            meeting.Summary = "Lunch";
            Bitmap renamed = Page(document, out bool _);
            meeting.Summary = "Team meeting";

            Assert.False(hasMorePages);
            // Each index maps to a pixel as x = i % width and y = i / width, so i = 851 is pixel
            // (1, 1); one differing pixel is enough to pass.
            Assert.Contains(Enumerable.Range(0, page.Width * page.Height), i => page.GetPixel(i % page.Width, i / page.Width) != renamed.GetPixel(i % page.Width, i / page.Width));
        }
    }
}
