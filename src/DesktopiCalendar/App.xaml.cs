using System.Configuration;
using System.Windows;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Setting.CopyDefaultData();
            Setting.LoadServerSetting(ConfigurationManager.AppSettings);
            //登录后开始同步
            if (new LoginWindow().ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                Shutdown();
                return;
            }
            CalendarManager.Instance().StartSyncThread();
        }
    }
}
