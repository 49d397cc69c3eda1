using System.Configuration;
using System.Windows;
using System.Windows.Forms.Integration;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar
{
    /// <summary>
    /// App.xaml 的交互逻辑：程序的启动
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 数据目录：缺少的默认数据（设置、皮肤、图片、城市）从程序目录复制
            Setting.CopyDefaultData();
            // Read after CopyDefaultData, so any default files copied into the data directory are
            // already in place.
            var setting = Setting.Instance();

            // 日志
            SysLog.InitSysLog(setting.AppDataPath);
            // This parameterless call makes log4net read its configuration from the application
            // config file.
            log4net.Config.XmlConfigurator.Configure();

            // 窗口位置，在第一个窗体之前
            PositionManager.CreateInstance(setting.AppDataPath);

            // 第一次运行
            if (setting.ObjFirstRun.IsFirstTime)
                setting.StoreFirstTime();

            Setting.LoadServerSetting(ConfigurationManager.AppSettings);

            // WinForms 对话框的样式和键盘输入
            System.Windows.Forms.Application.EnableVisualStyles();
            WindowsFormsHost.EnableWindowsFormsInterop();

            //登录后开始同步
            if (new LoginWindow().ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // Shutdown ends the application when login is cancelled, and return keeps the rest
                // of startup from running.
                Shutdown();
                return;
            }
            // The sync thread is started only after a successful login.
            CalendarManager.Instance().StartSyncThread();
            // 同步到的变更刷新桌面窗体：同步线程持有日历列表的锁，交给界面线程而不等待
            CalendarManager.Instance().CalendarSyncEvent += (sender, args) => Dispatcher.BeginInvoke(new System.Action(() => XEventHandler.ShouldRefresh(RefreshType.Events | RefreshType.Todos)));

            // 第一个窗体：侧边栏皮肤用 MainWindow
            if (Skin.InitSkinObj(setting.AppSkinFilename).ObjGeneralForm.SideBar)
            {
                this.MainWindow = new MainWindow();
            }
            else
            {
                this.MainWindow = new CalendarWindow(true);
            }
            this.MainWindow.Show();

            // 启动时打开大日历
            if (setting.ObjGeneralSetting.StartBigCalendar)
                WidgetMenu.ShowBigCalendar();
        }
    }
}
