/*
 * Routes refresh requests given as flags to static events. A request that includes Motto raises
 * MottoChanged, and any flag other than General or Motto raises VisibleChanged. Handlers run
 * synchronously on the caller's thread, and nothing happens when there are none.
 */
using System;

namespace DesktopiCalendar.Core
{
    [Flags]
    public enum RefreshType
    {
        General = 1,
        Calendar = 2,
        Appointment = 4,
        Weahter = 8,
        Task = 16,
        Skin = 32,
        Appearance = 64,
        Events = 128,
        Todos = 256,
        Motto = 512,
        CLDRefresh = 1024,
        Refresh_calendarEditor = 2048,
        Refresh_EventEditForm = 4096,
        Refresh_EventViewForm = 8192,
        Refresh_pageCalendar = 16384,
        Refresh_monthAgendaNoteForm = 32768
    }

    /// <summary>
    /// 对话框通知桌面窗口刷新
    /// </summary>
    public static class XEventHandler
    {
        public static event Action VisibleChanged;
        public static event Action AutoAlign;
        public static event Action MottoChanged;

        public static void ShouldRefresh(RefreshType type)
        {
            if ((type & RefreshType.Motto) != 0)
                MottoChanged?.Invoke();
            // Example: Calendar | Motto raises both events, while General alone raises neither.
            if ((type & ~(RefreshType.General | RefreshType.Motto)) != 0)
                VisibleChanged?.Invoke();
        }

        //托盘和菜单的“自动排列”
        public static void ShouldAutoAlign()
        {
            AutoAlign?.Invoke();
        }
    }
}
