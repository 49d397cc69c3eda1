using System.IO;
using System.Linq;
using System.Reflection;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Microsoft.Win32;
using Xunit;

// Setting and CalendarManager are singletons over one data folder: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopiCalendar.Tests
{
    /// <summary>
    /// The data folder of the test run: a temporary folder named by the registry value Appdata,
    /// as the program finds it, holding the shipped default data and one signed-in account
    /// ("test") whose Default category holds the CalDAV calendar "Work" (Work.ics below).
    /// </summary>
    public static class TestData
    {
        public const string UnionId = "test";
        /// <summary>
        /// ARGB value of the calendar colour, written as a number in the calendar file.
        /// </summary>
        public const int WorkColor = -16744448; // Color.Green

        /// <summary>
        /// A weekly Monday 10:00–11:00 meeting from 2026-01-05 and two to-dos; the view tests
        /// assert against these times.
        /// </summary>
        public const string WorkIcs =
            "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//tests//EN\r\n" +
            "BEGIN:VEVENT\r\nUID:meeting-1\r\nDTSTAMP:20260101T000000Z\r\nDTSTART:20260105T100000\r\nDTEND:20260105T110000\r\n" +
            "RRULE:FREQ=WEEKLY;BYDAY=MO\r\nSUMMARY:Team meeting\r\nLOCATION:Harbour room\r\nEND:VEVENT\r\n" +
            "BEGIN:VTODO\r\nUID:todo-1\r\nDTSTAMP:20260101T000000Z\r\nSUMMARY:Write report\r\nDUE:20260120T170000\r\nPRIORITY:1\r\nEND:VTODO\r\n" +
            "BEGIN:VTODO\r\nUID:todo-2\r\nDTSTAMP:20260101T000000Z\r\nSUMMARY:Book tickets\r\nDUE:20260110T090000\r\nPRIORITY:5\r\nEND:VTODO\r\n" +
            "END:VCALENDAR\r\n";

        /// <summary>
        /// Null until the first Init; the folder is then built once per test run.
        /// </summary>
        private static string appData;

        public static Setting Init()
        {
            if (appData == null)
            {
                appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(appData);
                // The program looks up its data folder through this value, so it has to be set
                // before Setting is first used.
                Registry.CurrentUser.CreateSubKey(@"software\microsoft\windows\currentversion\explorer\shell folders").SetValue("Appdata", appData);
                // Setting.Instance is a singleton, so it is first created here, after the registry
                // value points at the new folder.
                Setting.CopyDefaultData();
                Setting setting = Setting.Instance();
                string ics = setting.AppCalendarData + UnionId + @"\Work.ics";
                Directory.CreateDirectory(setting.AppCalendarData + UnionId);
                File.WriteAllText(ics, WorkIcs);
                // One account "test" whose Default category holds the CalDAV calendar "work" with
                // the ics above.
                File.WriteAllText(setting.AppCalendarFile,
                    "<Root><UnionID>" + UnionId + "</UnionID><Bridanexs><Bridanex><UnionID>" + UnionId + "</UnionID><ListCategory>" +
                    "<CalendarCategory><Name>Default</Name><CategoryId>default-1</CategoryId><ListItem><CalendarInfo>" +
                    "<CalendarID>work</CalendarID><Name>Work</Name><LocalPath>" + ics + "</LocalPath><CalendarType>CalDAV</CalendarType>" +
                    "<IsActive>true</IsActive><IsSelected>true</IsSelected><Color>" + WorkColor + "</Color>" +
                    "</CalendarInfo></ListItem></CalendarCategory></ListCategory></Bridanex></Bridanexs></Root>");
            }
            // Later calls rewrite nothing, so a test that changes Work.ics has to put it back
            // itself.
            return Setting.Instance();
        }

        public static CalendarInfo Work()
        {
            Init();
            // Single throws if no calendar, or more than one, is named "Work".
            return CalendarManager.Instance().GetAllCalendars().Single(c => c.Name == "Work");
        }

        // A private field of the control or form, as the tests reach into what the user sees.
        public static T Field<T>(object owner, string name)
        {
            // GetField returns null for a wrong name or a field declared on a base class, which
            // ends in a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
