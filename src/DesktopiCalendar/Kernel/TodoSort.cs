using System;
using System.Collections.Generic;
using System.Linq;

namespace DesktopiCalendar.Kernel
{
    public class TodoSort
    {
        /// <summary>
        /// Instance creates this on first request and reuses it afterwards; the private constructor
        /// prevents other instances.
        /// </summary>
        private static TodoSort instance = null;

        /// <summary>
        /// After construction this always has three entries: index 0 is the primary key, and 1 and
        /// 2 break ties in turn. Changes take effect on the next Sort call and are persisted only
        /// by SaveSortToFile.
        /// </summary>
        public SortStyle[] SortStyles;

        private static Setting objSetting = Setting.Instance();

        public static TodoSort Instance()
        {
            if (instance == null)
            {
                instance = new TodoSort();
            }
            return instance;
        }

        private TodoSort()
        {
            // Each level lives in its own section, SortLevel1 to SortLevel3, with keys SortType
            // and Ascending. A missing SortType reads as an empty string and maps to
            // SortType.None.
            IniFile ini = new IniFile(objSetting.TodoSortFilename);
            this.SortStyles = new SortStyle[3];
            SortStyles[0] = new SortStyle();
            SortStyles[0].SotType = getSortStyle(ini.ReadString("SortLevel1", "SortType", ""));
            // bool.Parse accepts True or False in any case, so the default and the values
            // SaveSortToFile writes round-trip. Any other text throws FormatException and the
            // constructor fails.
            SortStyles[0].Ascending = bool.Parse(ini.ReadString("SortLevel1", "Ascending", "False"));
            SortStyles[1] = new SortStyle();
            SortStyles[1].SotType = getSortStyle(ini.ReadString("SortLevel2", "SortType", ""));
            SortStyles[1].Ascending = bool.Parse(ini.ReadString("SortLevel2", "Ascending", "False"));
            SortStyles[2] = new SortStyle();
            SortStyles[2].SotType = getSortStyle(ini.ReadString("SortLevel3", "SortType", ""));
            SortStyles[2].Ascending = bool.Parse(ini.ReadString("SortLevel3", "Ascending", "False"));
        }

        /// <summary>
        /// Matching is exact and case-sensitive; anything unrecognised, including an empty string,
        /// becomes None.
        /// </summary>
        private SortType getSortStyle(string str)
        {
            switch (str)
            {
                case "Created": return SortType.Created;
                case "DueDate": return SortType.DueDate;
                case "Priority": return SortType.Priority;
                case "StartDate": return SortType.StartDate;
                case "Subject": return SortType.Subject;
                // The stored key for Completed carries a percent sign, unlike the enum name.
                case "%Completed": return SortType.Completed;
                default: return SortType.None;
            }
        }

        private string getSortStyleStr(SortType type)
        {
            switch (type)
            {
                // None is written as localised text rather than a fixed key. When read back it
                // falls to getSortStyle's default and becomes None again, unless that text equals
                // one of the listed keys.
                case SortType.None: return Languages.FmtResString("ListItemNone");
                case SortType.Created: return "Created";
                case SortType.DueDate: return "DueDate";
                case SortType.Priority: return "Priority";
                case SortType.StartDate: return "StartDate";
                case SortType.Subject: return "Subject";
                case SortType.Completed: return "%Completed";
                default: return Languages.FmtResString("ListItemNone");
            }
        }

        /// <summary>
        /// Uses the key texts getSortStyle understands, so the next load reproduces the current
        /// settings.
        /// </summary>
        public void SaveSortToFile()
        {
            IniFile ini = new IniFile(objSetting.TodoSortFilename);
            ini.WriteString("SortLevel1", "SortType", getSortStyleStr(SortStyles[0].SotType));
            ini.WriteString("SortLevel1", "Ascending", SortStyles[0].Ascending ? "True" : "False");
            ini.WriteString("SortLevel2", "SortType", getSortStyleStr(SortStyles[1].SotType));
            ini.WriteString("SortLevel2", "Ascending", SortStyles[1].Ascending ? "True" : "False");
            ini.WriteString("SortLevel3", "SortType", getSortStyleStr(SortStyles[2].SotType));
            ini.WriteString("SortLevel3", "Ascending", SortStyles[2].Ascending ? "True" : "False");
        }

        public void Sort(System.Collections.Generic.List<DesktopiCalendar.Kernel.Calendars.CalendarTodo> lst)
        {
            // Null or empty lists are left untouched.
            if (lst == null || lst.Count == 0) return;
            // Sorting from the lowest level up relies on stability. For levels Priority ascending,
            // DueDate descending and None: i = 2 does nothing, i = 1 orders by due value with
            // later values first, and i = 0 reorders by priority while items of equal priority
            // keep that due order.
            for (int i = 2; i >= 0; --i)
            {
                // Levels set to None have no case here and leave the current order as it is.
                switch (SortStyles[i].SotType)
                {
                    case SortType.Completed:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortCompletedA);
                        else
                            StableSort(lst, SortCompletedD);
                        break;
                    case SortType.Created:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortCreatedA);
                        else
                            StableSort(lst, SortCreatedD);
                        break;
                    case SortType.DueDate:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortDueDateA);
                        else
                            StableSort(lst, SortDueDateD);
                        break;
                    case SortType.Priority:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortPriorityA);
                        else
                            StableSort(lst, SortPriorityD);
                        break;
                    case SortType.StartDate:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortStartDateA);
                        else
                            StableSort(lst, SortStartDateD);
                        break;

                    case SortType.Subject:
                        if (SortStyles[i].Ascending)
                            StableSort(lst, SortSubjectA);
                        else
                            StableSort(lst, SortSubjectD);
                        break;
                }
            }
        }

        // List.Sort 不稳定，会打乱低一级排好的顺序；OrderBy 是稳定的
        private static void StableSort(List<DesktopiCalendar.Kernel.Calendars.CalendarTodo> lst, Comparison<DesktopiCalendar.Kernel.Calendars.CalendarTodo> comparison)
        {
            // ToList materialises the lazy OrderBy result before the source list is cleared;
            // without it the clear would empty the sequence being read.
            List<DesktopiCalendar.Kernel.Calendars.CalendarTodo> sorted = lst.OrderBy(todo => todo, Comparer<DesktopiCalendar.Kernel.Calendars.CalendarTodo>.Create(comparison)).ToList();
            // Refilling the same list, rather than returning a new one, keeps the caller's
            // reference valid and sorted in place.
            lst.Clear();
            lst.AddRange(sorted);
        }

        /// <summary>
        /// Sorts ascending by percent complete. A missing value sorts before all others, and two
        /// missing values are equal; for 0, null and 50 the order is null, 0, 50.
        /// </summary>
        private static int SortCompletedA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Percent_Complete == null
                && cldtodo2.ObjTodo.Percent_Complete == null)
                return 0;
            else if (cldtodo1.ObjTodo.Percent_Complete == null)
                return -1;
            else if (cldtodo2.ObjTodo.Percent_Complete == null)
                return 1;
            else if (cldtodo1.ObjTodo.Percent_Complete < cldtodo2.ObjTodo.Percent_Complete)
                return -1;
            else if (cldtodo1.ObjTodo.Percent_Complete > cldtodo2.ObjTodo.Percent_Complete)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// This mirrors SortCompletedA: missing values go last and larger percentages first, so 0,
        /// null and 50 become 50, 0, null.
        /// </summary>
        private static int SortCompletedD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Percent_Complete == null
                && cldtodo2.ObjTodo.Percent_Complete == null)
                return 0;
            else if (cldtodo1.ObjTodo.Percent_Complete == null)
                return 1;
            else if (cldtodo2.ObjTodo.Percent_Complete == null)
                return -1;
            else if (cldtodo1.ObjTodo.Percent_Complete < cldtodo2.ObjTodo.Percent_Complete)
                return 1;
            else if (cldtodo1.ObjTodo.Percent_Complete > cldtodo2.ObjTodo.Percent_Complete)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Sorts ascending by creation value with missing values first; non-null values are ordered
        /// by their own CompareTo.
        /// </summary>
        private static int SortCreatedA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Created == null
                && cldtodo2.ObjTodo.Created == null)
                return 0;
            else if (cldtodo1.ObjTodo.Created == null)
                return -1;
            else if (cldtodo2.ObjTodo.Created == null)
                return 1;
            return cldtodo1.ObjTodo.Created.CompareTo(cldtodo2.ObjTodo.Created);
        }

        private static int SortCreatedD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Created == null
                && cldtodo2.ObjTodo.Created == null)
                return 0;
            else if (cldtodo1.ObjTodo.Created == null)
                return 1;
            else if (cldtodo2.ObjTodo.Created == null)
                return -1;
            // Negating CompareTo reverses the order for non-null values, while the checks above
            // keep missing values last.
            return -cldtodo1.ObjTodo.Created.CompareTo(cldtodo2.ObjTodo.Created);
        }

        /// <summary>
        /// Follows the same pattern as SortCreatedA for the due value, with missing due values
        /// first.
        /// </summary>
        private static int SortDueDateA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Due == null
                && cldtodo2.ObjTodo.Due == null)
                return 0;
            else if (cldtodo1.ObjTodo.Due == null)
                return -1;
            else if (cldtodo2.ObjTodo.Due == null)
                return 1;
            return cldtodo1.ObjTodo.Due.CompareTo(cldtodo2.ObjTodo.Due);
        }

        /// <summary>
        /// Sorts descending by due value; items without one move to the end.
        /// </summary>
        private static int SortDueDateD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Due == null
                && cldtodo2.ObjTodo.Due == null)
                return 0;
            else if (cldtodo1.ObjTodo.Due == null)
                return 1;
            else if (cldtodo2.ObjTodo.Due == null)
                return -1;
            return -cldtodo1.ObjTodo.Due.CompareTo(cldtodo2.ObjTodo.Due);
        }

        /// <summary>
        /// Sorts ascending by priority with missing priorities first; for 1, null and 5 the result
        /// is null, 1, 5.
        /// </summary>
        private static int SortPriorityA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Priority == null
                && cldtodo2.ObjTodo.Priority == null)
                return 0;
            else if (cldtodo1.ObjTodo.Priority == null)
                return -1;
            else if (cldtodo2.ObjTodo.Priority == null)
                return 1;
            else if (cldtodo1.ObjTodo.Priority > cldtodo2.ObjTodo.Priority)
                return 1;
            else if (cldtodo1.ObjTodo.Priority < cldtodo2.ObjTodo.Priority)
                return -1;
            else return 0;
        }

        /// <summary>
        /// Sorts descending by priority with missing priorities last, so 1, null and 5 become 5, 1,
        /// null.
        /// </summary>
        private static int SortPriorityD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Priority == null
                && cldtodo2.ObjTodo.Priority == null)
                return 0;
            else if (cldtodo1.ObjTodo.Priority == null)
                return 1;
            else if (cldtodo2.ObjTodo.Priority == null)
                return -1;
            else if (cldtodo1.ObjTodo.Priority > cldtodo2.ObjTodo.Priority)
                return -1;
            else if (cldtodo1.ObjTodo.Priority < cldtodo2.ObjTodo.Priority)
                return 1;
            else return 0;
        }

        /// <summary>
        /// Sorts ascending by start value with missing starts first, using the same null rules as
        /// the other ascending comparisons.
        /// </summary>
        private static int SortStartDateA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Start == null
                && cldtodo2.ObjTodo.Start == null)
                return 0;
            else if (cldtodo1.ObjTodo.Start == null)
                return -1;
            else if (cldtodo2.ObjTodo.Start == null)
                return 1;
            return cldtodo1.ObjTodo.Start.CompareTo(cldtodo2.ObjTodo.Start);
        }

        private static int SortStartDateD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Start == null
                && cldtodo2.ObjTodo.Start == null)
                return 0;
            else if (cldtodo1.ObjTodo.Start == null)
                return 1;
            else if (cldtodo2.ObjTodo.Start == null)
                return -1;
            else return -cldtodo1.ObjTodo.Start.CompareTo(cldtodo2.ObjTodo.Start);
        }

        /// <summary>
        /// Sorts ascending by summary text with missing summaries first. string.Compare uses the
        /// current culture, so the order of letters and case can differ between user locales.
        /// </summary>
        private static int SortSubjectA(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Summary == null
                && cldtodo2.ObjTodo.Summary == null)
                return 0;
            else if (cldtodo1.ObjTodo.Summary == null)
                return -1;
            else if (cldtodo2.ObjTodo.Summary == null)
                return 1;
            else
                return string.Compare(cldtodo1.ObjTodo.Summary, cldtodo2.ObjTodo.Summary);
        }

        /// <summary>
        /// Negating the culture-sensitive result reverses the ascending order, while missing
        /// summaries stay last.
        /// </summary>
        private static int SortSubjectD(
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo1,
            DesktopiCalendar.Kernel.Calendars.CalendarTodo cldtodo2)
        {
            if (cldtodo1.ObjTodo.Summary == null
                && cldtodo2.ObjTodo.Summary == null)
                return 0;
            else if (cldtodo1.ObjTodo.Summary == null)
                return 1;
            else if (cldtodo2.ObjTodo.Summary == null)
                return -1;
            else
                return -string.Compare(cldtodo1.ObjTodo.Summary, cldtodo2.ObjTodo.Summary);
        }
    }

    /// <summary>
    /// One sort level: the field to order by and the direction.
    /// </summary>
    public class SortStyle
    {
        public SortType SotType;
        public bool Ascending;

        /// <summary>
        /// A new level sorts by nothing, and its direction is descending until set.
        /// </summary>
        public SortStyle()
        {
            SotType = SortType.None;
            Ascending = false;
        }
    }

    internal static class ConvertTemp
    {
        #region Unit convert

        // 摄氏度->华氏度
        public static double ConvertCelsiusToFahrenheit(double c)
        {
            // Multiplies by 9/5, written as 1.8, and adds the offset: 100 becomes 212 and 0
            // becomes 32.
            return 1.8 * c + 32;
        }

        // 华氏度->摄氏度
        public static double ConvertFahrenheitToCelsius(double f)
        {
            // 5.0 / 9.0 keeps the division in floating point; integer 5 / 9 would be 0 and make
            // every result 0. 212 gives 100 and 32 gives 0.
            return (5.0 / 9.0) * (f - 32.0);
        }

        #endregion Unit convert
    }
}
