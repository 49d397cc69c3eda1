/*
 * Runs the program's own sign-in, CalDAV sync, feedback upload and weather code against a local
 * SyncServer process that the class fixture starts once for every test here. The fixture finds a
 * free loopback port, launches the server with a temporary data folder, waits for its first output
 * line, counts PROPFIND lines from its output and builds app settings that point the program's
 * URLs at it. Each test's constructor runs TestData.Init and loads those settings, and Dispose
 * sets the manager's UnionId back to TestData's account. Most tests sign in through LoginWindow,
 * make calendars through CalendarManager, and check results with a separate CalDavServer client or
 * by writing .ics files straight into the server's data folder.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DDay.iCal;
using DDay.iCal.Components;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Controls;
using Jalveren.BigCalendar.Controls.TaskTree;
using Jalveren.BigCalendar.Forms;
using Xunit;

namespace DesktopiCalendar.Tests
{
    /// <summary>
    /// Sign-in, CalDAV sync, feedback and weather through the program's own code, against the
    /// stand-in server (stubs/SyncServer) started on a free loopback port with a temporary data folder.
    /// </summary>
    public class SyncTests : IClassFixture<SyncTests.StandIn>, IDisposable
    {
        // The stand-in's fixed test account
        private const string OpenId = "test-openid";
        private const string UnionId = "test-unionid";

        /// <summary>
        /// xUnit makes one instance for the whole class and hands it to each test's constructor;
        /// Dispose runs after the last test and ends the server.
        /// </summary>
        public class StandIn : IDisposable
        {
            /// <summary>
            /// A new random folder per run keeps data from earlier runs out.
            /// </summary>
            public readonly string DataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            public readonly NameValueCollection AppSettings = new NameValueCollection();
            /// <summary>
            /// Updated with Interlocked from the output reader thread; tests compare it before and
            /// after an action.
            /// </summary>
            public int Propfinds; // PROPFIND requests served, from the stand-in's log
            private readonly Process process;

            public StandIn()
            {
                // Port 0 lets the system pick a free loopback port, and the listener is stopped at
                // once so the server can bind it.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();

                // The server is the SyncServer assembly the test project references, located on
                // disk through its CodeBase.
                string exe = new Uri(typeof(SyncServer.Program).Assembly.CodeBase).LocalPath;
                string args = port + " \"" + DataPath + "\"";
                // The Mono.Runtime type exists only under Mono; there the executable is started
                // through mono with its path quoted, elsewhere it runs directly.
                bool mono = Type.GetType("Mono.Runtime") != null;
                process = new Process();
                process.StartInfo = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + args)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                ManualResetEventSlim listening = new ManualResetEventSlim();
                // The first line the server prints is taken as the sign that it is listening, and
                // every line beginning with PROPFIND adds one to the count.
                process.OutputDataReceived += (s, e) =>
                {
                    listening.Set();
                    if (e.Data != null && e.Data.StartsWith("PROPFIND "))
                        Interlocked.Increment(ref Propfinds);
                };
                process.Start();
                // Asynchronous reading can only begin once the process has started, and without it
                // the handler above never runs.
                process.BeginOutputReadLine();
                // Construction fails if no output arrives within 30 seconds.
                Assert.True(listening.Wait(30000), "the stand-in server did not start");

                string url = "http://127.0.0.1:" + port;
                // These keys point the CalDAV client, the QR code link and the feedback form at
                // the server's address.
                AppSettings["CalDavServer.Protocol"] = "http://";
                AppSettings["CalDavServer.Domain"] = "127.0.0.1:" + port;
                AppSettings["RestClient.QRCodeUrl"] = url + "/cgi-bin/showqrcode?ticket=";
                AppSettings["FormBugReport.FeedbackUrl"] = url + "/feedback.php";
            }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        private readonly StandIn server;

        public SyncTests(StandIn server)
        {
            this.server = server;
            TestData.Init();
            // Every test loads the server settings after Init, so the program's URLs point at the
            // local server.
            Setting.LoadServerSetting(server.AppSettings);
        }

        // The other tests work on TestData's account
        public void Dispose()
        {
            // SignIn switches the manager to this class's account, so the UnionId is set back to
            // the one the other tests use.
            CalendarManager.Instance().UnionId = TestData.UnionId;
        }

        private static CalendarManager SignIn()
        {
            // The watchdog closes the window after 30 seconds; closing a modal dialog with no
            // result gives Cancel, so a stuck sign-in fails the assert instead of hanging.
            using (LoginWindow login = new LoginWindow())
            using (System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 30000 })
            {
                watchdog.Tick += (s, e) => login.Close();
                watchdog.Start();
                Assert.Equal(DialogResult.OK, login.ShowDialog());
            }
            return CalendarManager.Instance();
        }

        private static CalendarInfo NewCalendar(CalendarManager manager, string name)
        {
            Collection collection = new Collection { ID = Guid.NewGuid().ToString(), Name = name, Color = "#3366FF" };
            Assert.True(manager.CreateNewCalendar(collection));
            // Single requires exactly one calendar with the new id after creation.
            return manager.GetAllCalendars().Single(c => c.CalendarID == collection.ID);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Up to 300 checks 100 ms apart, about 30 seconds, then one last check whose result is
            // returned; a condition met after 2.5 seconds ends the loop after 25 sleeps.
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void SignInSetsTheAccountWithADefaultCategoryAndSavesIt()
        {
            CalendarManager manager = SignIn();

            Assert.Equal(UnionId, manager.UnionId);
            Assert.Equal(OpenId, manager.OpenId);
            Assert.Equal(UnionId, LoginWindow.AccessToken.UnionID);
            Assert.Equal("Test user", LoginWindow.MeInfo.Binding.WeChat.BasicInfo.Nickname);
            // Sign-in must leave a Default category that has an id.
            Assert.Contains(manager.ListCategory, c => c.Name == "Default" && !string.IsNullOrEmpty(c.CategoryId));
            // The signed-in account must also be written to the calendar file.
            Assert.Contains("<UnionID>" + UnionId + "</UnionID>", File.ReadAllText(TestData.Init().AppCalendarFile));
        }

        [Fact]
        public void NewCalendarIsMadeOnTheServerAndTheNextSyncListsItUnderTheSameId()
        {
            CalendarManager manager = SignIn();

            CalendarInfo info = NewCalendar(manager, "Holidays");

            // The HTML colour string comes back parsed into a Color.
            Assert.Equal(ColorTranslator.FromHtml("#3366FF"), info.Color);
            Assert.True(File.Exists(info.LocalPath));
            // A separate client lists the server's collections and finds the new one by its id.
            Collection listed = new CalDavServer(manager.UnionId).GetCalendars().Single(c => c.ID == info.CalendarID);
            Assert.Equal("Holidays", listed.Name);
            Assert.Equal("#3366FF", listed.Color);
        }

        [Fact]
        public void EventSavedLocallyReachesTheServerAndEventPutOnTheServerArrives()
        {
            CalendarManager manager = SignIn();
            CalendarInfo info = NewCalendar(manager, "Trips");
            CalDavServer dav = new CalDavServer(manager.UnionId);
            Event local = info.CalObject.CreateEvent();
            local.Summary = "Flight";
            local.Start = new DateTime(2026, 5, 4, 8, 0, 0);
            local.End = new DateTime(2026, 5, 4, 10, 0, 0);
            // The local event is saved first and the server event is added below, so one sync must
            // carry data both ways.
            info.CalObject.SaveEvent(local, false);
            // another client puts an event on the server
            iCalendar other = BaseCalendar.LoadFromString("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//other//EN\r\nBEGIN:VEVENT\r\nUID:remote-1\r\n" +
                "DTSTAMP:20260101T000000Z\r\nDTSTART:20260506T090000\r\nDTEND:20260506T093000\r\nSUMMARY:Taxi\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            Assert.True(dav.AddUniqueComponent(info.CalendarID, other.Events["remote-1"])); // 201 Created

            // On failure the calendar's error message becomes the assert text.
            Assert.True(info.CalObject.SyncWithRemote(), info.ErrorMsg);

            // The event saved locally is now on the server under its own UID.
            Assert.Equal("Flight", (string)dav.GetCalendarICS(info.CalendarID).Events[local.UID].Summary);
            // The local object is reloaded from its file to see what the sync wrote there.
            info.CalObject.LoadFromIcs();
            Assert.Equal("Taxi", (string)info.CalObject.Events["remote-1"].Summary);
            // A second sync must add nothing: the server holds exactly the two events.
            Assert.True(info.CalObject.SyncWithRemote(), info.ErrorMsg);
            Assert.Equal(new[] { "Flight", "Taxi" }, dav.GetCalendarICS(info.CalendarID).Events.Select(e => (string)e.Summary).OrderBy(s => s));
        }

        [Fact]
        public void AnItemReplacedOnTheServerIsFetchedByUidAndKeepsItsTimeZone()
        {
            CalendarManager manager = SignIn();
            CalendarInfo info = NewCalendar(manager, "Abroad");
            CalDavServer dav = new CalDavServer(manager.UnionId);
            iCalendar other = BaseCalendar.LoadFromString("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//other//EN\r\n" +
                "BEGIN:VTIMEZONE\r\nTZID:Europe/Berlin\r\nBEGIN:STANDARD\r\nDTSTART:19701025T030000\r\nTZOFFSETFROM:+0200\r\nTZOFFSETTO:+0100\r\n" +
                "END:STANDARD\r\nEND:VTIMEZONE\r\nBEGIN:VEVENT\r\nUID:berlin-1\r\nDTSTAMP:20260101T000000Z\r\n" +
                "DTSTART;TZID=Europe/Berlin:20260210T090000\r\nDTEND;TZID=Europe/Berlin:20260210T100000\r\nSUMMARY:Museum\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            // The Berlin event is added first, then its summary changed and sent again as a
            // modification of the same UID.
            Assert.True(dav.AddUniqueComponent(info.CalendarID, other.Events["berlin-1"]));
            other.Events["berlin-1"].Summary = "Museum tour";

            Assert.True(dav.ModifyUniqueComponent(info.CalendarID, other.Events["berlin-1"])); // 204 No Content

            // The item is fetched alone by UID as raw text.
            Assert.Contains("SUMMARY:Museum tour", dav.GetUniqueComponentByUid(info.CalendarID, "berlin-1"));
            // The collection must still carry exactly one time zone, with the original id.
            Assert.Equal("Europe/Berlin", dav.GetCalendarICS(info.CalendarID).TimeZones.Single().TZID.ID);
        }

        [Fact]
        public void SyncRemovesOnlyTheExceptionDeletedOnTheServerAndAddsNoTodoTwice()
        {
            CalendarManager manager = SignIn();
            CalendarInfo info = NewCalendar(manager, "Clubs");
            // Files written into this folder become items on the server without going through the
            // client.
            string folder = Path.Combine(server.DataPath, "radicale", UnionId, info.CalendarID);
            // Builds a weekly series whose summary is its UID; when moved is true it also holds an
            // exception with RECURRENCE-ID that moves one occurrence, summarised with " moved".
            Func<string, bool, string> series = (uid, moved) => "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//other//EN\r\n" +
                "BEGIN:VEVENT\r\nUID:" + uid + "\r\nDTSTAMP:20260101T000000Z\r\nDTSTART:20260105T180000\r\nDTEND:20260105T190000\r\n" +
                "RRULE:FREQ=WEEKLY\r\nSUMMARY:" + uid + "\r\nEND:VEVENT\r\n" + (moved ? "BEGIN:VEVENT\r\nUID:" + uid + "\r\nDTSTAMP:20260101T000000Z\r\n" +
                "RECURRENCE-ID:20260112T180000\r\nDTSTART:20260113T180000\r\nDTEND:20260113T190000\r\nSUMMARY:" + uid + " moved\r\nEND:VEVENT\r\n" : "") + "END:VCALENDAR\r\n";
            // Both series start with a moved occurrence, and the to-do is put beside them.
            File.WriteAllText(Path.Combine(folder, "chess.ics"), series("chess", true));
            File.WriteAllText(Path.Combine(folder, "yoga.ics"), series("yoga", true));
            string todo = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//other//EN\r\nBEGIN:VTODO\r\nUID:club-todo\r\n" +
                "DTSTAMP:20260101T000000Z\r\nSUMMARY:Pay the fee\r\nEND:VTODO\r\nEND:VCALENDAR\r\n";
            File.WriteAllText(Path.Combine(folder, "club-todo.ics"), todo);
            // the same to-do is already here: the server lists it as added, as on a first sync
            info.CalObject.SaveTodo(BaseCalendar.LoadFromString(todo).Todos["club-todo"], false);
            Assert.True(info.CalObject.SyncWithRemote(), info.ErrorMsg);
            // The first sync must leave exactly one local to-do with that UID.
            Assert.Single(info.CalObject.GetTodos(), t => t.UID.Value == "club-todo");
            // Yoga's exception is removed on the server while chess keeps its own.
            File.WriteAllText(Path.Combine(folder, "yoga.ics"), series("yoga", false));

            Assert.True(info.CalObject.SyncWithRemote(), info.ErrorMsg);

            // After the second sync only yoga's exception is gone; chess's moved occurrence stays.
            Assert.Equal(new[] { "chess", "chess moved", "yoga" }, info.CalObject.Events.Select(e => (string)e.Summary).OrderBy(s => s));
        }

        [Fact]
        public void DeletingACalendarDeletesItsCollectionOrItsSubscription()
        {
            CalendarManager manager = SignIn();
            CalDavServer dav = new CalDavServer(manager.UnionId);
            CalendarInfo info = NewCalendar(manager, "Old");
            // The subscription's id ends in -subscribe, and the calendar added for it must be
            // read-only.
            string subscription = Guid.NewGuid() + "-subscribe";
            Assert.True(dav.CreateCollection(subscription, "Public holidays", "#999999"));
            Assert.True(manager.AddCalDAVCalendar(new Collection { ID = subscription, Name = "Public holidays", Color = "#999999" }));
            CalendarInfo subscribed = manager.GetAllCalendars().Single(c => c.CalendarID == subscription);

            // Both removals must succeed, taking the collections off the server, the own
            // calendar's file off disk and both calendars out of the manager's list.
            Assert.True(manager.RemoveCalendarInfo(info));
            Assert.True(subscribed.IsReadOnly);
            Assert.True(manager.RemoveCalendarInfo(subscribed));

            Assert.DoesNotContain(dav.GetCalendars(), c => c.ID == info.CalendarID || c.ID == subscription);
            Assert.False(File.Exists(info.LocalPath));
            Assert.DoesNotContain(manager.GetAllCalendars(), c => c == info || c == subscribed);
        }

        [Fact]
        public void AfterSignInTheSyncThreadWaitsWhileThereAreNoCalendarsAndBringsInOneMadeOnTheServerToTheOpenBigCalendar()
        {
            CalendarManager manager = SignIn();
            CalDavServer dav = new CalDavServer(manager.UnionId);
            // Every calendar is removed first so the sync thread starts with none.
            foreach (CalendarInfo info in manager.GetAllCalendars())
                manager.RemoveCalendarInfo(info);
            Assert.Empty(dav.GetCalendars());
            // The PROPFIND count is taken as a baseline for the thread's own requests.
            int propfinds = server.Propfinds;
            string id = Guid.NewGuid().ToString();
            MainForm form = new MainForm();
            form.Show();
            // The calendar list tree in the window, scanned below for the new calendar.
            TaskTreeView list = TestData.Field<CalendarListPanel>(TestData.Field<CalendarListBox>(form, "calendarListBox"), "calendarListPanel1").treeView;

            manager.StartSyncThread();
            try
            {
                Thread.Sleep(7000); // the thread waits 5 s before its first pass
                // In seven seconds the thread's passes must come to one or two PROPFIND requests,
                // so it does not poll without pause while there are no calendars.
                Assert.InRange(server.Propfinds - propfinds, 1, 2);
                Assert.True(dav.CreateCollection(id, "Shared", "#00AA00"));
                // A sync is asked for straight after the collection is made on the server, and the
                // wait ends once the calendar is listed and no sync is running.
                manager.SyncCalendars();
                Assert.True(WaitFor(() => manager.GetAllCalendars().Any(c => c.CalendarID == id) && !manager.IsSyncing));
                // the window refreshes on its own thread, from the sync thread's events
                Assert.True(WaitFor(() =>
                {
                    // Pumping messages here lets the window's own refresh run while the test waits
                    // on that same thread.
                    Application.DoEvents();
                    // Each top node's children carry a CalendarInfo in Attached; any with the new
                    // id means the window shows it.
                    return Enumerable.Range(0, list.Count).Any(i => Enumerable.Range(0, list[i].Count).Any(j => ((CalendarInfo)list[i][j].Attached).CalendarID == id));
                }));
            }
            finally
            {
                // The thread is stopped and the form closed even when an assert fails.
                manager.StopSyncThread();
                form.Close();
            }
            // Read after the thread stops: the calendar keeps the name it was given on the server.
            Assert.Equal("Shared", manager.GetAllCalendars().Single(c => c.CalendarID == id).Name);
        }

        [Fact]
        public void BugReportSendReachesTheFeedbackServer()
        {
            // A GUID makes the text unique, so it can be found among feedback files from earlier
            // posts.
            string problem = "Sync stopped " + Guid.NewGuid();
            using (FormBugReport form = new FormBugReport())
            {
                FieldInfo text = typeof(FormBugReport).GetField("textBoxProblem", BindingFlags.NonPublic | BindingFlags.Instance);
                ((TextBox)text.GetValue(form)).Text = problem;
                // The private PostData is called directly, sending the report without the form
                // ever being shown.
                typeof(FormBugReport).GetMethod("PostData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }

            string folder = Path.Combine(server.DataPath, "feedback");
            // The server keeps reports as files in its feedback folder; the wait ends once one of
            // them holds the text.
            Assert.True(WaitFor(() => Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => File.ReadAllText(f).Contains(problem))));

            // a failed upload reaches Send's error path instead of the thanks
            FormBugReport.FeedbackUrl = server.AppSettings["FormBugReport.FeedbackUrl"].Replace("feedback.php", "missing.php");
            using (FormBugReport form = new FormBugReport())
            {
                // Reflection wraps the exception thrown inside PostData in a
                // TargetInvocationException, and the inner one must be the WebException of the
                // failed upload.
                TargetInvocationException failed = Assert.Throws<TargetInvocationException>(() =>
                    typeof(FormBugReport).GetMethod("PostData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null));
                Assert.IsType<WebException>(failed.InnerException);
            }
        }

        [Fact]
        public void WeatherAnalyzerHoldsAForecastForToday()
        {
            WeatherAnalyzer analyzer = WeatherAnalyzer.GetWeatherAnalyzer();

            // The forecast is looked up by today's date.
            WeatherAnalyzer.WeatherIndication today = analyzer.ObjWeathers[DateTime.Today];
            // Assigning without a cast relies on WeatherIndication converting to WeatherItem,
            // implicitly or as a subclass.
            WeatherForecast.WeatherItem item = today;
            Assert.True(item.LowTemperature <= item.HighTemperature);
            // The icon file must exist and be the same image the item reports.
            Assert.True(File.Exists(today.ImgFilename));
            Assert.Equal(today.ImgFilename, item.Image);
        }
    }
}
