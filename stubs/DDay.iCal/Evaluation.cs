// Stand-in for the DDay.iCal library, holding only the members this program calls.
// Expansion of recurrence rules (RFC 5545 section 3.3.10) for FREQ DAILY, WEEKLY, MONTHLY and YEARLY
// with INTERVAL, COUNT, UNTIL, WKST, BYDAY (with ordinals), BYMONTHDAY and BYMONTH.
using System;
using System.Collections.Generic;
using DDay.iCal.DataTypes;

namespace DDay.iCal
{
    internal static class RecurrenceEvaluator
    {
        // Consecutive periods without any date after which a rule is taken to give no more.
        private const int MaxEmptyPeriods = 2000;

        // start itself, then the later dates of the rule in order, all as wall-clock values like start.
        // Without COUNT, the periods well before notBefore are skipped. toUtc turns a value into UTC
        // for comparing with a date-time UNTIL.
        internal static IEnumerable<DateTime> Expand(DateTime start, RecurrencePattern rule, DateTime notBefore, Func<DateTime, DateTime> toUtc)
        {
            yield return start;
            DateTime? until = rule.Until == null || !rule.Until.HasTime ? (DateTime?)null : rule.Until.UTC;
            int interval = Math.Max(1, rule.Interval);
            int count = 1;
            int empty = 0;
            DateTime last = start;
            int first = rule.Count > 0 || notBefore <= start ? 0 : Math.Max(0, PeriodsBetween(start, notBefore, rule.Frequency) / interval - 1);
            for (int period = first; empty < MaxEmptyPeriods; period++)
            {
                // BYSETPOS, BYWEEKNO, BYYEARDAY, BYHOUR, BYMINUTE and BYSECOND are not read in
                // this stub, so each date keeps the time of day of start and a period's set is
                // never cut down by position. The DDay.iCal library applies these rule parts.
                List<DateTime> dates = Dates(start, rule, period * interval);
                if (dates == null)
                {
                    yield break;
                }
                empty = dates.Count == 0 ? empty + 1 : 0;
                dates.Sort();
                foreach (DateTime d in dates)
                {
                    if (d <= last)
                    {
                        continue;
                    }
                    if (rule.Until != null && (until.HasValue ? toUtc(d) > until.Value : d.Date > rule.Until.Value.Date))
                    {
                        yield break;
                    }
                    if (rule.Count > 0 && count >= rule.Count)
                    {
                        yield break;
                    }
                    count++;
                    last = d;
                    yield return d;
                }
            }
        }

        private static int PeriodsBetween(DateTime start, DateTime end, FrequencyType frequency)
        {
            switch (frequency)
            {
                case FrequencyType.Daily:
                    return (end.Date - start.Date).Days;
                case FrequencyType.Weekly:
                    return (end.Date - start.Date).Days / 7;
                case FrequencyType.Monthly:
                    return (end.Year - start.Year) * 12 + end.Month - start.Month;
                default:
                    return end.Year - start.Year;
            }
        }

        // The dates of the n-th period (day, week, month or year) after the one of start; null past the calendar's end.
        private static List<DateTime> Dates(DateTime start, RecurrencePattern rule, int n)
        {
            List<DateTime> dates = new List<DateTime>();
            DateTime day = start.Date;
            try
            {
                // This switch has no case for HOURLY, MINUTELY or SECONDLY, so such a rule gets an
                // empty list for every period and yields start alone once MaxEmptyPeriods is
                // reached. The DDay.iCal library expands those frequencies too.
                switch (rule.Frequency)
                {
                    case FrequencyType.Daily:
                        DateTime d = day.AddDays(n);
                        if (InMonths(rule, d) && InMonthDays(rule, d) && InWeekdays(rule, d))
                        {
                            dates.Add(d);
                        }
                        break;
                    case FrequencyType.Weekly:
                        DateTime weekStart = day.AddDays(-(((int)day.DayOfWeek - (int)rule.Wkst + 7) % 7)).AddDays(7.0 * n);
                        for (int i = 0; i < 7; i++)
                        {
                            DateTime w = weekStart.AddDays(i);
                            bool weekday = rule.ByDay.Count == 0 ? w.DayOfWeek == start.DayOfWeek : InWeekdays(rule, w);
                            if (weekday && InMonths(rule, w))
                            {
                                dates.Add(w);
                            }
                        }
                        break;
                    case FrequencyType.Monthly:
                        DateTime month = new DateTime(day.Year, day.Month, 1).AddMonths(n);
                        if (InMonths(rule, month))
                        {
                            dates.AddRange(MonthDates(rule, month, start.Day));
                        }
                        break;
                    case FrequencyType.Yearly:
                        int year = day.Year + n;
                        if (year > 9998)
                        {
                            return null;
                        }
                        if (rule.ByMonth.Count == 0 && rule.ByMonthDay.Count == 0 && rule.ByDay.Count > 0)
                        {
                            DateTime first = new DateTime(year, 1, 1);
                            foreach (DaySpecifier spec in rule.ByDay)
                            {
                                dates.AddRange(Weekdays(first, DateTime.IsLeapYear(year) ? 366 : 365, spec));
                            }
                            break;
                        }
                        List<int> months = rule.ByMonth.Count > 0 ? rule.ByMonth
                            : rule.ByMonthDay.Count > 0 ? new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }
                            : new List<int> { start.Month };
                        foreach (int m in months)
                        {
                            if (m >= 1 && m <= 12)
                            {
                                dates.AddRange(MonthDates(rule, new DateTime(year, m, 1), start.Day));
                            }
                        }
                        break;
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            for (int i = 0; i < dates.Count; i++)
            {
                dates[i] = dates[i] + start.TimeOfDay;
            }
            return dates;
        }

        // Dates of one month: BYMONTHDAY (limited by BYDAY's weekdays), else BYDAY, else the day of start.
        private static List<DateTime> MonthDates(RecurrencePattern rule, DateTime first, int startDay)
        {
            List<DateTime> dates = new List<DateTime>();
            int days = DateTime.DaysInMonth(first.Year, first.Month);
            if (rule.ByMonthDay.Count > 0)
            {
                foreach (int monthDay in rule.ByMonthDay)
                {
                    int d = monthDay > 0 ? monthDay : days + monthDay + 1;
                    if (d >= 1 && d <= days && InWeekdays(rule, first.AddDays(d - 1)))
                    {
                        dates.Add(first.AddDays(d - 1));
                    }
                }
            }
            else if (rule.ByDay.Count > 0)
            {
                foreach (DaySpecifier spec in rule.ByDay)
                {
                    dates.AddRange(Weekdays(first, days, spec));
                }
            }
            else if (startDay <= days)
            {
                dates.Add(first.AddDays(startDay - 1));
            }
            return dates;
        }

        // The days of that weekday in [first, first + days): all of them, or the n-th (from the end when negative).
        private static List<DateTime> Weekdays(DateTime first, int days, DaySpecifier spec)
        {
            List<DateTime> all = new List<DateTime>();
            for (DateTime d = first.AddDays(((int)spec.DayOfWeek - (int)first.DayOfWeek + 7) % 7); d < first.AddDays(days); d = d.AddDays(7))
            {
                all.Add(d);
            }
            if (spec.Num == 0)
            {
                return all;
            }
            int index = spec.Num > 0 ? spec.Num - 1 : all.Count + spec.Num;
            return index >= 0 && index < all.Count ? new List<DateTime> { all[index] } : new List<DateTime>();
        }

        private static bool InMonths(RecurrencePattern rule, DateTime d)
        {
            return rule.ByMonth.Count == 0 || rule.ByMonth.Contains(d.Month);
        }

        private static bool InWeekdays(RecurrencePattern rule, DateTime d)
        {
            return rule.ByDay.Count == 0 || rule.ByDay.Exists(s => s.DayOfWeek == d.DayOfWeek);
        }

        private static bool InMonthDays(RecurrencePattern rule, DateTime d)
        {
            int days = DateTime.DaysInMonth(d.Year, d.Month);
            return rule.ByMonthDay.Count == 0 || rule.ByMonthDay.Exists(m => m == d.Day || days + m + 1 == d.Day);
        }
    }
}
