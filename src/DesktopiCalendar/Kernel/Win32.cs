/*
 * Gathers Win32 helpers: the user32 FindWindow and SendMessage imports, the WM_COMMAND message
 * number, a managed rebuild of GetTimeZoneInformation that fills the native-layout
 * TimeZoneInformation from TimeZoneInfo.Local, and a file-name sanitizer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DesktopiCalendar.Kernel
{
    public class Win32
    {
        public const int WM_COMMAND = 0x111;

        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short milliseconds;
        }

        /// <summary>
        /// Unicode layout with 32-character name buffers, matching the native TIME_ZONE_INFORMATION
        /// structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TimeZoneInformation
        {
            public int bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string standardName;
            public SystemTime standardDate;
            public int standardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string daylightName;
            public SystemTime daylightDate;
            public int daylightBias;
        }

        //本地时区，取自TimeZoneInfo.Local，返回值同Win32：1标准时间，2夏令时
        public static int GetTimeZoneInformation(out TimeZoneInformation tzi)
        {
            TimeZoneInfo local = TimeZoneInfo.Local;
            tzi = new TimeZoneInformation();
            // The Win32 bias is the minutes added to local time to get UTC, hence the sign flip:
            // UTC+8 gives -480.
            tzi.bias = -(int)local.BaseUtcOffset.TotalMinutes;
            tzi.standardName = local.StandardName;
            tzi.daylightName = local.DaylightName;
            // The last rule whose date range covers today wins; when no rule does, the transition
            // dates and daylightBias stay zero.
            foreach (TimeZoneInfo.AdjustmentRule rule in local.GetAdjustmentRules())
            {
                if (rule.DateStart <= DateTime.Today && rule.DateEnd >= DateTime.Today)
                {
                    // For example, a one-hour daylight delta gives a daylightBias of -60.
                    tzi.daylightBias = -(int)rule.DaylightDelta.TotalMinutes;
                    tzi.daylightDate = ToSystemTime(rule.DaylightTransitionStart);
                    tzi.standardDate = ToSystemTime(rule.DaylightTransitionEnd);
                }
            }
            return local.IsDaylightSavingTime(DateTime.Now) ? 2 : 1;
        }

        private static SystemTime ToSystemTime(TimeZoneInfo.TransitionTime time)
        {
            // Year, second and milliseconds stay 0.
            SystemTime st = new SystemTime();
            st.month = (short)time.Month;
            // Fixed-date rules store the day of the month, and floating rules store the week
            // number, 1 to 5, as the native format does.
            st.day = (short)(time.IsFixedDateRule ? time.Day : time.Week);
            st.dayOfWeek = (short)time.DayOfWeek;
            st.hour = (short)time.TimeOfDay.Hour;
            st.minute = (short)time.TimeOfDay.Minute;
            return st;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        //把日历ID变成合法的文件名
        public static string HandleInvalidString(string str)
        {
            // Every invalid file-name character becomes '_'; for example, on Windows "a/b:c"
            // becomes "a_b_c".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                str = str.Replace(c, '_');
            }
            return str;
        }
    }
}
