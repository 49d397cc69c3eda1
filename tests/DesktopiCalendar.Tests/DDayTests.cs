/*
 * Checks the DDay.iCal reader, writer and recurrence expansion against one sample calendar and a
 * table of rules. The round trip loads Sample, writes it, and compares sorted, unfolded lines with
 * the input minus the two malformed ones, so properties may change order but none may be lost or
 * altered. The occurrence tests expand the sample and single events over UTC windows and compare
 * start times as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;
using Xunit;

namespace DesktopiCalendar.Tests
{
    // Tests of the DDay.iCal stand-in (stubs/DDay.iCal): reading, writing and recurrence.
    public class DDayTests
    {
        /// <summary>
        /// Gathers the cases the reader must handle: a line with no colon and a name with a space,
        /// non-standard properties, escaped comma, semicolon and newline, a tab-folded line with
        /// non-ASCII text, a quoted parameter holding a comma, an all-day event, a year-0000
        /// CREATED, and a weekly rule with an EXDATE plus a moved instance sharing UID rec-1.
        /// </summary>
        private const string Sample =
            "BEGIN:VCALENDAR\r\n" +
            "VERSION:2.0\r\n" +
            "PRODID:-//Test//EN\r\n" +
            "X-WR-CALNAME:Work\r\n" +
            "WISGUID:cal-42\r\n" +
            "COLOR:33023\r\n" +
            "this line has no colon\r\n" +
            "BEGIN:VTIMEZONE\r\n" +
            "TZID:Eastern\r\n" +
            "BEGIN:STANDARD\r\n" +
            "DTSTART:19701101T020000\r\n" +
            "RRULE:FREQ=YEARLY;BYMONTH=11;BYDAY=1SU\r\n" +
            "TZOFFSETFROM:-0400\r\n" +
            "TZOFFSETTO:-0500\r\n" +
            "TZNAME:EST\r\n" +
            "END:STANDARD\r\n" +
            "BEGIN:DAYLIGHT\r\n" +
            "DTSTART:19700308T020000\r\n" +
            "RRULE:FREQ=YEARLY;BYMONTH=3;BYDAY=2SU\r\n" +
            "TZOFFSETFROM:-0500\r\n" +
            "TZOFFSETTO:-0400\r\n" +
            "END:DAYLIGHT\r\n" +
            "END:VTIMEZONE\r\n" +
            "BEGIN:VEVENT\r\n" +
            "UID:timed-1\r\n" +
            "DTSTAMP:20240101T000000Z\r\n" +
            "DTSTART;TZID=Eastern:20240710T100000\r\n" +
            "DTEND;TZID=Eastern:20240710T113000\r\n" +
            "SUMMARY:Team\\, meeting\\; weekly\\nline two\r\n" +
            "DESCRIPTION:A description long enough to be folded when written: 日本語のテキスト\r\n" +
            "\t and more text after a folded break\r\n" +
            "LOCATION:Room 1\r\n" +
            "CATEGORIES:Work,Meeting\r\n" +
            "SEQUENCE:2\r\n" +
            "STATUS:CONFIRMED\r\n" +
            "ATTENDEE;CN=\"Doe, J\";ROLE=REQ-PARTICIPANT:mailto:j@example.org\r\n" +
            "IsSoundReminder:True\r\n" +
            "SoundPath:C:\\\\Sounds\\\\a.wav\r\n" +
            "X-OWNER-OPENID:openid-1\r\n" +
            "bad name: garbage\r\n" +
            "BEGIN:VALARM\r\n" +
            "ACTION:DISPLAY\r\n" +
            "DESCRIPTION:Reminder\r\n" +
            "TRIGGER:-PT15M\r\n" +
            "END:VALARM\r\n" +
            "END:VEVENT\r\n" +
            "BEGIN:VEVENT\r\n" +
            "UID:allday-1\r\n" +
            "DTSTAMP:20240101T000000Z\r\n" +
            "CREATED:00001231T000000Z\r\n" +
            "DTSTART;VALUE=DATE:20240115\r\n" +
            "DTEND;VALUE=DATE:20240116\r\n" +
            "SUMMARY:Holiday\r\n" +
            "END:VEVENT\r\n" +
            "BEGIN:VEVENT\r\n" +
            "UID:rec-1\r\n" +
            "DTSTAMP:20240101T000000Z\r\n" +
            "DTSTART:20240101T090000Z\r\n" +
            "DURATION:PT1H\r\n" +
            "RRULE:FREQ=WEEKLY;COUNT=5\r\n" +
            "EXDATE:20240108T090000Z\r\n" +
            "SUMMARY:Weekly\r\n" +
            "END:VEVENT\r\n" +
            "BEGIN:VEVENT\r\n" +
            "UID:rec-1\r\n" +
            "DTSTAMP:20240101T000000Z\r\n" +
            "RECURRENCE-ID:20240115T090000Z\r\n" +
            "DTSTART:20240115T140000Z\r\n" +
            "DTEND:20240115T150000Z\r\n" +
            "SUMMARY:Moved\r\n" +
            "END:VEVENT\r\n" +
            "BEGIN:VTODO\r\n" +
            "UID:todo-1\r\n" +
            "DTSTAMP:20240101T000000Z\r\n" +
            "DUE;VALUE=DATE:20240120\r\n" +
            "STATUS:IN-PROCESS\r\n" +
            "PERCENT-COMPLETE:40\r\n" +
            "PRIORITY:1\r\n" +
            "GTASK-TASKID:abc\r\n" +
            "GTODO-POSITION:1000\r\n" +
            "END:VTODO\r\n" +
            "END:VCALENDAR\r\n";

        /// <summary>
        /// These are exactly the input lines the writer must drop; every other line of Sample must
        /// come back.
        /// </summary>
        private static readonly string[] Malformed = { "this line has no colon", "bad name: garbage" };

        private static iCalendar Load(string text)
        {
            return iCalendar.LoadFromStream(new StringReader(text));
        }

        private static string Save(iCalendar calendar)
        {
            return new iCalendarSerializer(calendar).SerializeToString();
        }

        private static List<string> SortedLines(string text)
        {
            // Joins continuation lines (CRLF then a space or tab) before splitting, so a line
            // folded at another point on write still compares equal; the ordinal sort makes the
            // comparison independent of property order.
            return text.Replace("\r\n ", "").Replace("\r\n\t", "").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                .OrderBy(l => l, StringComparer.Ordinal).ToList();
        }

        private static DateTime Utc(int year, int month, int day, int hour = 0)
        {
            return new DateTime(year, month, day, hour, 0, 0, DateTimeKind.Utc);
        }

        private static DateTime Utc(string day)
        {
            // Reads yyyyMMdd as UTC midnight, e.g. 20240301 gives 1 March 2024 00:00 UTC.
            return DateTime.SpecifyKind(DateTime.ParseExact(day, "yyyyMMdd", CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        [Fact]
        public void RoundTripKeepsEveryPropertyAndSkipsMalformedLines()
        {
            iCalendar calendar = Load(Sample);
            string written = Save(calendar);

            List<string> expected = SortedLines(Sample).Where(l => !Malformed.Contains(l)).ToList();
            Assert.Equal(expected, SortedLines(written));
            // The writer must be stable: loading and saving its own output gives the same string.
            Assert.Equal(written, Save(Load(written)));
            // Every written line, folded parts included, may hold at most 75 bytes of UTF-8, so
            // the Japanese text counts by bytes, not characters.
            Assert.All(written.Split(new[] { "\r\n" }, StringSplitOptions.None),
                l => Assert.True(System.Text.Encoding.UTF8.GetByteCount(l) <= 75, l));

            // Property lookup ignores case (wisguid finds WISGUID) and gives null for a name that
            // is absent.
            Assert.Equal("cal-42", calendar.Properties["wisguid"].Value);
            Assert.Null(calendar.Properties["MISSING"]);
            Event timed = calendar.Events["timed-1"];
            // Escapes are undone on read: backslash-comma, backslash-semicolon and backslash-n
            // become a comma, a semicolon and a newline.
            Assert.Equal("Team, meeting; weekly\nline two", timed.Summary.Value);
            Assert.Equal(@"C:\Sounds\a.wav", timed.Properties["SoundPath"].Value);
            // 10:00 Eastern in July falls under the DAYLIGHT rule (offset −0400), so UTC is 14:00;
            // with the end at 11:30 the duration is 90 minutes.
            Assert.Equal(Utc(2024, 7, 10, 14), timed.DTStart.UTC);
            Assert.Equal(TimeSpan.FromMinutes(90), timed.Duration.Value);
            // TRIGGER -PT15M reads as a duration of minus 15 minutes.
            Assert.Equal(-15, timed.Alarms[0].Trigger.Duration.Value.TotalMinutes);
            Assert.Equal(2, ((IEvent)timed).Sequence);
            Assert.Equal(new[] { "Work", "Meeting" }, timed.Categories[0].Values.Select(v => v.Value));
            Event allDay = calendar.Events["allday-1"];
            Assert.True(allDay.IsAllDay);
            // Year 0000 cannot be held by DateTime, so CREATED reads as null; DTSTART and DTEND
            // one date apart give a one-day duration.
            Assert.Null(allDay.Created);
            Assert.Equal(TimeSpan.FromDays(1), allDay.Duration.Value);
            Todo todo = calendar.Todos["todo-1"];
            Assert.Equal(TodoStatus.InProcess, todo.Status);
            Assert.Equal(40, (int)todo.Percent_Complete);

            // A copy attached to another calendar, then removed there through the original (same UID).
            iCalendar backup = new iCalendar();
            // Copy adds a separate object with the same UID; RemoveChild given the original then
            // removes backup's copy by UID and leaves the original in its own calendar.
            timed.Copy(backup);
            Assert.NotSame(timed, backup.Events["timed-1"]);
            backup.RemoveChild(timed);
            Assert.Null(backup.Events["timed-1"]);
            Assert.Same(timed, calendar.Events["timed-1"]);
        }

        [Fact]
        public void OccurrencesApplyExdateAndRecurrenceIdAndIncludeTodos()
        {
            iCalendarCollection calendars = new iCalendarCollection { Load(Sample) };
            // In January 2024 rec-1 falls on the Mondays 1, 8, 15, 22 and 29 (COUNT=5). EXDATE
            // drops the 8th, and the RECURRENCE-ID instance replaces 09:00 on the 15th with Moved
            // at 14:00, which leaves four.
            List<Occurrence> found = calendars.GetOccurrences(new iCalDateTime(Utc(2024, 1, 1)), new iCalDateTime(Utc(2024, 1, 31, 23)));

            Assert.Equal(
                new[] { "Weekly 20240101T0900", "Moved 20240115T1400", "Weekly 20240122T0900", "Weekly 20240129T0900" },
                found.Where(o => o.Component.UID.Value == "rec-1").Select(o => o.Component.Summary + " " + o.Period.StartTime.UTC.ToString("yyyyMMdd'T'HHmm")));
            Assert.All(found, o => Assert.NotNull(o.Period.Duration));
            // The to-do enters the list at its date-only DUE, 20 January.
            Assert.Contains(found, o => o.Component is Todo && o.Period.StartTime.Value == new DateTime(2024, 1, 20));
            Assert.Contains(found, o => o.Component.UID.Value == "allday-1");
            // Occurrences must come back in CompareTo order.
            for (int i = 1; i < found.Count; i++)
            {
                Assert.True(found[i - 1].CompareTo(found[i]) <= 0);
            }

            Event timed = Load(Sample).Events["timed-1"];
            // A window of exactly the event's own start and end yields that single occurrence with
            // its 90-minute length.
            Occurrence single = Assert.Single(timed.GetOccurrences(timed.DTStart, timed.DTEnd));
            Assert.Equal(TimeSpan.FromMinutes(90), single.Period.Duration.Value);
        }

        /// <summary>
        /// Row three starts on Monday 6 January 2020, every other week: Monday 26 February 2024 is
        /// 216 weeks later, an on-week, which gives Friday 1 March; the week of 4 March (217) is
        /// skipped, then 11 and 15, 25 and 29 follow. The last row skips the non-leap years,
        /// leaving 2024 and 2028.
        /// </summary>
        [Theory]
        [InlineData("FREQ=DAILY;COUNT=4;INTERVAL=2", "20240301T100000Z", "20240101", "20241231", "20240301 20240303 20240305 20240307")]
        [InlineData("FREQ=WEEKLY;UNTIL=20240321T100000Z;BYDAY=TU,TH", "20240305T100000Z", "20240101", "20241231", "20240305 20240307 20240312 20240314 20240319 20240321")]
        [InlineData("FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,FR", "20200106T100000Z", "20240301", "20240331", "20240301 20240311 20240315 20240325 20240329")]
        [InlineData("FREQ=MONTHLY;COUNT=4;BYDAY=-1FR", "20240126T100000Z", "20240101", "20241231", "20240126 20240223 20240329 20240426")]
        [InlineData("FREQ=MONTHLY;UNTIL=20240630;INTERVAL=2;BYDAY=2MO", "20240108T100000Z", "20240101", "20241231", "20240108 20240311 20240513")]
        [InlineData("FREQ=MONTHLY;COUNT=3;BYMONTHDAY=-1", "20240131T100000Z", "20240101", "20241231", "20240131 20240229 20240331")]
        [InlineData("FREQ=YEARLY;BYMONTH=2;BYMONTHDAY=29", "20200229T100000Z", "20210101", "20281231", "20240229 20280229")]
        public void RecurrenceRulesExpandInWindow(string rule, string start, string from, string to, string expected)
        {
            iCalendar calendar = Load("BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nUID:r\r\nDTSTART:" + start +
                "\r\nDURATION:PT1H\r\nRRULE:" + rule + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
            Event evt = calendar.Events["r"];

            // The window runs from 00:00 on the first day to 23:00 on the last, so a 10:00 start
            // on the last day still falls inside it.
            List<Occurrence> found = evt.GetOccurrences(new iCalDateTime(Utc(from)), new iCalDateTime(Utc(to).AddHours(23)));

            Assert.Equal(expected, string.Join(" ", found.Select(o => o.Period.StartTime.UTC.ToString("yyyyMMdd"))));
            Assert.All(found, o => Assert.Equal(10, o.Period.StartTime.UTC.Hour));
            // The rule must survive two write-and-read cycles as the exact RRULE text it was
            // given.
            Assert.Contains("RRULE:" + rule, Save(Load(Save(calendar))));
        }
    }
}
