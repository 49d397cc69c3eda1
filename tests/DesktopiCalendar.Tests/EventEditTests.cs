using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;
using static DesktopiCalendar.Tests.TestData;

namespace DesktopiCalendar.Tests
{
    public class EventEditTests
    {
        // Clicks the button; the message boxes it opens are answered with `answer`, the first one's text returned.
        internal static string Click(Button button, DialogResult answer = DialogResult.OK)
        {
            // Holds the text of the first message box only; it stays null when the click opens
            // none.
            string shown = null;
            // Timer resolves to the Windows Forms timer, so Tick runs on the UI thread inside the
            // message loop of whatever modal box PerformClick opened. Without it the click would
            // wait for a user forever.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // The box is the most recent modal form other than the button's own form. The
                    // owner is excluded by identity because it is itself modal in the tests that
                    // use ShowDialog.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != button.FindForm() && f.Modal);
                    if (box == null)
                        return;
                    // Reads a private field of the message box form by name, and ?? keeps the
                    // first box's text when a click opens several boxes in a row.
                    shown = shown ?? Field<string>(box, "msgbox_text"); // Mono's MessageBoxForm
                    // Setting DialogResult on a modal form closes it and ends its loop, so
                    // PerformClick can return.
                    box.DialogResult = answer;
                };
                timer.Start();
                // Runs synchronously, so every box is answered before this returns; leaving the
                // using block disposes the timer, which stops further ticks.
                button.PerformClick();
            }
            return shown;
        }

        private static FormEventEdit NewEvent(DateTime date, string summary)
        {
            // The form is shown with Show, not ShowDialog, so it is not modal and Click's search
            // never takes it for a message box.
            FormEventEdit form = new FormEventEdit(date);
            form.Show();
            // The summary is the only field every new event in these tests needs.
            Field<TextBox>(form, "txtBoxSummary").Text = summary;
            return form;
        }

        private static CalendarEvent Occurrence(DateTime date, string summary)
        {
            List<CalendarEvent> list = new List<CalendarEvent>();
            // Queries the whole day from midnight to one second before the next midnight. Single
            // then throws if the day has no occurrence with that summary, or more than one.
            CalendarManager.Instance().GetEvents(list, date, date.AddDays(1).AddSeconds(-1));
            return list.Single(e => e.Summary == summary);
        }

        [Fact]
        public void NewWeeklyEventIsSavedAndShowsItsFieldsWhenOpenedAgain()
        {
            CalendarInfo work = Work();
            // Period index 2 is the weekly page, and the start day Monday is expected in BYDAY
            // next to the checked Wednesday.
            FormEventEdit form = NewEvent(new DateTime(2026, 4, 6), "Yoga"); // a Monday
            Field<TextBox>(form, "txtBoxLocation").Text = "Gym";
            Field<ComboBox>(form, "cboBoxAlarm").SelectedIndex = 1;
            Field<ComboBox>(form, "cboTimeToAlarm").SelectedIndex = 2;
            Field<ComboBox>(form, "cboBoxCategory").SelectedIndex = 3;
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Field<ComboBox>(form, "cboBoxPeriod").SelectedIndex = 2;
            // The day boxes are indexed by DayOfWeek, so index 3 is Wednesday.
            Field<CheckBox[]>(Field<PageWeekly>(form, "objPageWeekly"), "ckBoxDays")[(int)DayOfWeek.Wednesday].Checked = true;
            Click(Field<Button>(form, "btnOk"));

            string ics = File.ReadAllText(work.LocalPath);
            Assert.Contains("SUMMARY:Yoga", ics);
            Assert.Contains("LOCATION:Gym", ics);
            Assert.Contains("RRULE:FREQ=WEEKLY;BYDAY=MO,WE", ics);
            // Alarm index 1 with lead-time index 2 is expected to be written as a 15-minute
            // trigger, and category index 3 as Business.
            Assert.Contains("TRIGGER:-PT15M", ics);
            Assert.Contains("CATEGORIES:Business", ics);
            List<CalendarEvent> week = new List<CalendarEvent>();
            CalendarManager.Instance().GetEvents(week, new DateTime(2026, 4, 13), new DateTime(2026, 4, 19, 23, 59, 59));
            // In the week of 13 to 19 April the rule must yield Monday the 13th and Wednesday the
            // 15th, and nothing else.
            Assert.Equal(new[] { 13, 15 }, week.Where(e => e.Summary == "Yoga").Select(e => e.StartDate.Day));

            CalendarEvent yoga = Occurrence(new DateTime(2026, 4, 15), "Yoga");
            form = new FormEventEdit(yoga);
            form.Show();
            Assert.Equal("Yoga", Field<TextBox>(form, "txtBoxSummary").Text);
            Assert.Equal("Gym", Field<TextBox>(form, "txtBoxLocation").Text);
            Assert.Equal(2, Field<ComboBox>(form, "cboTimeToAlarm").SelectedIndex);
            Assert.Equal(3, Field<ComboBox>(form, "cboBoxCategory").SelectedIndex);
            Assert.Equal(2, Field<ComboBox>(form, "cboBoxPeriod").SelectedIndex);
            // Indexes run from Sunday, so true at positions 1 and 3 means Monday and Wednesday are
            // checked again.
            Assert.Equal(new[] { false, true, false, true, false, false, false },
                Field<CheckBox[]>(Field<PageWeekly>(form, "objPageWeekly"), "ckBoxDays").Select(c => c.Checked));
            form.Close();
            // Deletes the whole series through the occurrence's underlying event.
            work.CalObject.DeleteEvent(yoga.EventData);
        }

        [Fact]
        public void EveryWeekdayOnTheDailyPageComesBackOnTheDailyPage()
        {
            CalendarInfo work = Work();
            FormEventEdit form = NewEvent(new DateTime(2026, 5, 4), "Stand-up");
            // Period index 1 is the daily page; its weekday option is saved as a weekly
            // Monday-to-Friday rule.
            Field<ComboBox>(form, "cboBoxPeriod").SelectedIndex = 1;
            Field<RadioButton>(Field<PageDaily>(form, "objPageDaily"), "rdoBtnWeekday").Checked = true;
            Click(Field<Button>(form, "btnOk"));

            Assert.Contains("RRULE:FREQ=WEEKLY;BYDAY=MO,TU,WE,TH,FR", File.ReadAllText(work.LocalPath));
            // 8 May 2026 is a Friday, the last day the weekday rule covers in that week.
            CalendarEvent standUp = Occurrence(new DateTime(2026, 5, 8), "Stand-up");
            form = new FormEventEdit(standUp);
            form.Show();
            // The weekly rule must be recognised as the weekday case and reopen on the daily page,
            // not the weekly one.
            Assert.Equal(1, Field<ComboBox>(form, "cboBoxPeriod").SelectedIndex);
            Assert.True(Field<RadioButton>(Field<PageDaily>(form, "objPageDaily"), "rdoBtnWeekday").Checked);
            form.Close();
            work.CalObject.DeleteEvent(standUp.EventData);
        }

        [Fact]
        public void CategoryAndAlarmOfOneEditedOccurrenceGoToThatOccurrenceOnly()
        {
            CalendarInfo work = Work();
            // IsEditSerial false makes OK store an override for the 16 March occurrence instead of
            // changing the series.
            FormEventEdit form = new FormEventEdit(Occurrence(new DateTime(2026, 3, 16), "Team meeting")) { IsEditSerial = false };
            form.Show();
            Field<ComboBox>(form, "cboBoxCategory").SelectedIndex = 3;
            Field<ComboBox>(form, "cboBoxAlarm").SelectedIndex = 1;
            Field<ComboBox>(form, "cboTimeToAlarm").SelectedIndex = 2;
            Click(Field<Button>(form, "btnOk"));

            // Splits the saved text at each VEVENT start and keeps the pieces with the meeting's
            // UID: the series and its override.
            string[] meeting = File.ReadAllText(work.LocalPath).Split(new[] { "BEGIN:VEVENT" }, StringSplitOptions.None).Where(v => v.Contains("UID:meeting-1")).ToArray();
            // Removes every override and saves before asserting, so the seed is restored even when
            // an assertion fails.
            work.CalObject.Children.RemoveAll(c => c is DDay.iCal.Components.Event && ((DDay.iCal.Components.Event)c).Recurrence_ID != null);
            work.CalObject.SaveToIcs();
            // Single requires exactly one series block and exactly one RECURRENCE-ID block.
            string series = meeting.Single(v => !v.Contains("RECURRENCE-ID")), occurrence = meeting.Single(v => v.Contains("RECURRENCE-ID"));
            Assert.DoesNotContain("Business", series);
            Assert.DoesNotContain("TRIGGER", series);
            Assert.Contains("CATEGORIES:Business", occurrence);
            Assert.Contains("TRIGGER:-PT15M", occurrence);
        }

        [Fact]
        public void UntilKeepsTheLastOccurrenceOfATimedEventEastOfUtc()
        {
            CalendarInfo work = Work();
            string zone = Environment.GetEnvironmentVariable("TZ");
            // Shanghai is UTC+8, so 08:00 local on 6 April is midnight UTC, where a date-only
            // UNTIL can cut off the last day.
            Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
            // Clears the cached local zone so the new TZ value takes effect.
            TimeZoneInfo.ClearCachedData();
            try
            {
                FormEventEdit form = NewEvent(new DateTime(2026, 4, 6), "Choir"); // a Monday, 08:00 here, 00:00 UTC
                Field<ComboBox>(form, "cboBoxPeriod").SelectedIndex = 2;
                Field<RadioButton>(form, "rdoBtnUntil").Checked = true;
                // With an end date of 20 April, the Monday on the 20th must still be included.
                Field<DateTimePicker>(form, "dtPickerEnd").Value = new DateTime(2026, 4, 20);
                Click(Field<Button>(form, "btnOk"));

                List<CalendarEvent> april = new List<CalendarEvent>();
                CalendarManager.Instance().GetEvents(april, new DateTime(2026, 4, 1), new DateTime(2026, 4, 30, 23, 59, 59));
                CalendarEvent[] choir = april.Where(e => e.Summary == "Choir").ToArray();
                // Deletes the series before asserting, so a failed check leaves no event behind.
                work.CalObject.DeleteEvent(choir[0].EventData);
                Assert.Equal(new[] { 6, 13, 20 }, choir.Select(e => e.StartDate.Day));
            }
            finally
            {
                // The finally block restores TZ and the cached zone even if saving throws.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void MonthlyRuleCountingBackFromTheMonthsEndOpensOnTheMonthlyPage()
        {
            CalendarInfo work = Work();
            // The rule repeats every 36 months on the month's last day (BYMONTHDAY=-1); it is
            // loaded from text and stored in Work.
            DDay.iCal.iCalendar rule = BaseCalendar.LoadFromString("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//other//EN\r\n" +
                "BEGIN:VEVENT\r\nUID:rent-1\r\nDTSTAMP:20260101T000000Z\r\nDTSTART:20260131T090000\r\nDTEND:20260131T100000\r\n" +
                "RRULE:FREQ=MONTHLY;INTERVAL=36;BYMONTHDAY=-1\r\nSUMMARY:Rent review\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            work.CalObject.SaveEvent(rule.Events["rent-1"], false);
            try
            {
                FormEventEdit form = new FormEventEdit(Occurrence(new DateTime(2026, 1, 31), "Rent review"));
                form.Show();
                PageMonthly page = Field<PageMonthly>(form, "objPageMonthly");
                // Pins the day and month values the monthly page shows for this rule.
                Assert.Equal(new[] { 31m, 30m }, new[] { Field<NumericUpDown>(page, "numUpDwnDay").Value, Field<NumericUpDown>(page, "numUpDwnMonth1").Value });
                form.Close();
            }
            finally
            {
                // Looks the event up again by UID, because deleting needs the instance held by the
                // Work calendar.
                work.CalObject.DeleteEvent(work.CalObject.Events["rent-1"]);
            }
        }

        [Fact]
        public void OkWithAnEmptySummaryWarnsAndKeepsTheDialogOpenWithItsInput()
        {
            CalendarInfo work = Work();
            FormEventEdit form = new FormEventEdit(new DateTime(2026, 6, 1));
            string warning = null, location = null;
            // The timer runs 300 ms after the first OK and reads the location only if the dialog
            // is still open.
            using (Timer later = new Timer { Interval = 300 })
            {
                later.Tick += delegate { later.Stop(); location = Field<TextBox>(form, "txtBoxLocation").Text; form.Close(); };
                form.Shown += delegate
                {
                    Field<TextBox>(form, "txtBoxLocation").Text = "Library";
                    // The summary was left empty, so OK should show the warning and keep the form
                    // open.
                    warning = Click(Field<Button>(form, "btnOk"));
                    later.Start();
                };
                form.ShowDialog();
            }

            Assert.Equal(Languages.FmtResString("formEventEdittxtBoxSummaryText"), warning);
            Assert.Equal("Library", location); // null: the dialog closed itself
            // Nothing from the rejected input may reach the .ics file.
            Assert.DoesNotContain("Library", File.ReadAllText(work.LocalPath));
        }

        [Fact]
        public void NewTodoWithAnEmptySubjectWarnsAndStaysOpenThenIsSavedIntoItsCalendarOnOk()
        {
            CalendarInfo work = Work();
            // The first OK, with an empty subject, must warn; the timer then fills the subject and
            // presses OK again, which must close the dialog with OK.
            FormTodoEdit form = new FormTodoEdit(work, false, 0);
            string warning = null;
            bool stayedOpen = false;
            DialogResult result;
            using (Timer later = new Timer { Interval = 300 })
            {
                later.Tick += delegate
                {
                    later.Stop();
                    // Sampled 300 ms after the warning, to show the first OK did not close the
                    // form.
                    stayedOpen = form.Visible;
                    Field<TextBox>(form, "txtBoxSummary").Text = "Buy milk";
                    Click(Field<Button>(form, "btnOk"));
                };
                form.Shown += delegate { warning = Click(Field<Button>(form, "btnOk")); later.Start(); };
                result = form.ShowDialog();
            }

            Assert.Equal(Languages.FmtResString("formEventEdittxtBoxSummaryText"), warning);
            Assert.True(stayedOpen);
            Assert.Equal(DialogResult.OK, result);
            Assert.Contains("SUMMARY:Buy milk", File.ReadAllText(work.LocalPath));
            work.CalObject.DeleteTodo(Field<DDay.iCal.Components.Todo>(form, "todo"));
        }

        private static FormCalendarManagement Management(Setting setting, string select)
        {
            // The form edits the calendar list file set up by TestData.Init.
            FormCalendarManagement form = new FormCalendarManagement(setting.AppCalendarFile);
            form.Show();
            Select(form, select);
            return form;
        }

        private static void Select(FormCalendarManagement form, string calendar)
        {
            DataGridView grid = Field<DataGridView>(form, "dataGridViewCM");
            // Setting CurrentCell moves the selection; the test then re-reads the property grid
            // and expects it to hold the new calendar's properties.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == calendar).Cells[0];
        }

        [Fact]
        public void ColourChangedInCalendarManagementIsSavedOnOk()
        {
            Setting setting = TestData.Init();
            CalendarInfo work = Work();
            // a calendar whose file could not be opened has no calendar object; its colour is saved too
            CalendarInfo broken = new CalendarInfo { CalendarID = "broken", Name = "Broken" };
            // Added to the first category only for this test and removed again after the file is
            // read.
            CalendarManager.Instance().ListCategory[0].ListItem.Add(broken);
            FormCalendarManagement form = Management(setting, "Work");
            object properties = Field<PropertyGrid>(form, "propertyGridCM").SelectedObject;
            // Sets Color through TypeDescriptor, the same way the property grid does.
            TypeDescriptor.GetProperties(properties)["Color"].SetValue(properties, Color.Purple);
            Select(form, "Broken");
            properties = Field<PropertyGrid>(form, "propertyGridCM").SelectedObject;
            TypeDescriptor.GetProperties(properties)["Color"].SetValue(properties, Color.Orange);
            Click(Field<Button>(form, "btnOk"));

            // The file is read before the clean-up, which rewrites it with the original colour.
            string saved = File.ReadAllText(setting.AppCalendarFile);
            CalendarManager.Instance().ListCategory[0].ListItem.Remove(broken);
            work.CalObject.SetColorProperty(Color.FromArgb(TestData.WorkColor));
            CalendarManager.Instance().SaveToFile();
            Assert.Contains("<Color>" + Color.Purple.ToArgb() + "</Color>", saved);
            Assert.Contains("<Color>" + Color.Orange.ToArgb() + "</Color>", saved);
        }

        [Fact]
        public void DeletingCalendarsOneAfterTheOtherRemovesTheSelectedOnes()
        {
            Setting setting = TestData.Init();
            // a CalDAV server that accepts every request
            HttpListener server = new HttpListener();
            // Binding port 0 makes the OS pick a free port; the listener is stopped at once so
            // HttpListener can use that port.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server.Prefixes.Add("http://localhost:" + port + "/");
            server.Start();
            // A background thread answers each request with an empty response until closing the
            // listener makes GetContext throw HttpListenerException.
            new System.Threading.Thread(() => { try { while (true) server.GetContext().Response.Close(); } catch (HttpListenerException) { } }) { IsBackground = true }.Start();
            string protocol = CalDavServer.Protocol, domain = CalDavServer.Domain;
            CalDavServer.Protocol = "http://";
            CalDavServer.Domain = "localhost:" + port;
            // A token is set so the CalDAV calls do not need a login.
            LoginWindow.AccessToken = new RestClient.AccessToken { Token = "token" };
            CalendarManager.Instance().AddCalDAVCalendar(new Collection { ID = "spare-1", Name = "Spare 1" });
            CalendarManager.Instance().AddCalDAVCalendar(new Collection { ID = "spare-2", Name = "Spare 2" });

            FormCalendarManagement form = Management(setting, "Spare 1");
            // Click answers the confirmation with OK; the second delete follows on the same open
            // form.
            Click(Field<Button>(form, "btnDelete"));
            Select(form, "Spare 2");
            Click(Field<Button>(form, "btnDelete"));

            // Only the seeded Work calendar may remain, both in memory and in the list file.
            Assert.Equal(new[] { "Work" }, CalendarManager.Instance().GetAllCalendars().Select(c => c.Name));
            Assert.DoesNotContain("Spare", File.ReadAllText(setting.AppCalendarFile));
            form.Close();
            CalDavServer.Protocol = protocol;
            CalDavServer.Domain = domain;
            server.Close();
        }
    }
}
