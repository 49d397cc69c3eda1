/*
 * Puts the application icon in the notification area and passes its mouse clicks to the handler
 * the caller gives. Once a second it switches between the normal and the error icon, following
 * CalendarManager's SyncFailed flag. Both icons are built once from bitmap files named in the
 * settings. Dispose stops the timer and removes the tray icon.
 */
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopiCalendar
{
    /// <summary>
    /// 托盘图标：单击交给 onClick；同步失败时显示错误图标
    /// </summary>
    public class TrayIcon : IDisposable
    {
        private NotifyIcon notifyIcon;
        private Icon appIcon;
        private Icon errIcon;
        private Timer timer;

        public TrayIcon(CalendarUC calendarUC, MouseEventHandler onClick)
        {
            var setting = Setting.Instance();
            appIcon = Icon.FromHandle(new Bitmap(setting.AppIconFile).GetHicon());
            errIcon = Icon.FromHandle(new Bitmap(setting.ErrIconFile).GetHicon());

            notifyIcon = new NotifyIcon();
            notifyIcon.Icon = appIcon;
            notifyIcon.Text = "Desktop iCalendar";
            notifyIcon.MouseClick += onClick;
            notifyIcon.Visible = true;

            // 同步状态
            timer = new Timer();
            timer.Interval = 1000;
            // The Windows Forms timer ticks on the UI thread, so the icon is swapped there.
            timer.Tick += (sender, e) =>
            {
                notifyIcon.Icon = CalendarManager.Instance().SyncFailed ? errIcon : appIcon;
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            notifyIcon.Dispose();
        }
    }
}
