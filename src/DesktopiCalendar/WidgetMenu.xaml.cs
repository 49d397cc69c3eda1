/*
 * Builds a right-click menu whose captions come from language resources at construction. Each
 * opening refreshes the check marks from the general settings and disables sync while a sync runs.
 * A click does one of three things: it changes a display setting and raises a refresh through
 * XEventHandler, starts a sync, or opens a window. The big calendar, calendar management, skin
 * editor and setting windows are held in static fields, so each is created once and only activated
 * while it is open.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Jalveren.BigCalendar.Forms;
using System.Windows;
using System.Windows.Controls;

namespace DesktopiCalendar
{
    /// <summary>
    /// WidgetMenu.xaml 的交互逻辑：桌面窗体和托盘图标的右键菜单
    /// </summary>
    public partial class WidgetMenu : ContextMenu
    {
        public WidgetMenu()
        {
            InitializeComponent();
            InitUIString();
        }

        /// <summary>
        /// 初始化文字
        /// </summary>
        private void InitUIString()
        {
            menuNewEvent.Header = Languages.GetResString("widgetMenuNewEventText");
            menuBigCalendar.Header = Languages.GetResString("widgetMenuBigCalendarText");
            menuDisplayCalendar.Header = Languages.GetResString("widgetMenuDisplayCalendarText");
            menuDisplayEvent.Header = Languages.GetResString("widgetMenuDisplayEventText");
            menuDisplayTodo.Header = Languages.GetResString("widgetMenuDisplayTodoText");
            menuDisplayWeather.Header = Languages.GetResString("widgetMenuDisplayWeatherText");
            menuDisplayMotto.Header = Languages.GetResString("widgetMenuDisplayMottoText");
            menuAutoAlign.Header = Languages.GetResString("widgetMenuAutoAlignText");
            menuSync.Header = Languages.GetResString("widgetMenuSyncText");
            menuCalendars.Header = Languages.GetResString("widgetMenuCalendarsText");
            menuEditSkin.Header = Languages.GetResString("widgetMenuEditSkinText");
            menuSetting.Header = Languages.GetResString("widgetMenuSettingText");
            menuBugReport.Header = Languages.GetResString("widgetMenuBugReportText");
            menuExit.Header = Languages.GetResString("widgetMenuExitText");
        }

        /// <summary>
        /// 打开前设定勾选和可用状态
        /// </summary>
        public void HandleOpening()
        {
            var calendarSetting = Setting.Instance().ObjGeneralSetting;
            menuDisplayCalendar.IsChecked = calendarSetting.DisplayCalendar;
            menuDisplayEvent.IsChecked = calendarSetting.DisplayEvent;
            menuDisplayTodo.IsChecked = calendarSetting.DisplayTodo;
            menuDisplayWeather.IsChecked = calendarSetting.DisplayWeather;
            menuDisplayMotto.IsChecked = calendarSetting.DisplayMotto;
            // Sync stays disabled while CalendarManager reports a sync in progress, so the menu
            // cannot start a second one.
            menuSync.IsEnabled = !CalendarManager.Instance().IsSyncing;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            // Runs before base.OnOpened, so the check marks and sync state match the settings each
            // time the menu appears.
            HandleOpening();
            base.OnOpened(e);
        }

        /// <summary>
        /// 打开大日历（已打开时激活）
        /// </summary>
        public static void ShowBigCalendar()
        {
            // MooCalendar holds the single big calendar window; a second request only activates
            // it.
            if (MainForm.MooCalendar == null)
            {
                MainForm.MooCalendar = new MainForm();
                MainForm.MooCalendar.Show();
            }
            else
            {
                MainForm.MooCalendar.Activate();
            }
        }

        #region 菜单命令
        private void menuNewEvent_Click(object sender, RoutedEventArgs e)
        {
            // The editor is modal and starts on the date held in UcCalendarDate.SelectedDate.
            new FormEventEdit(UcCalendarDate.SelectedDate).ShowDialog();
        }

        private void menuBigCalendar_Click(object sender, RoutedEventArgs e)
        {
            ShowBigCalendar();
        }

        private void menuDisplay_Click(object sender, RoutedEventArgs e)
        {
            // 显示或隐藏一个窗体；格言窗体也由主窗体创建
            MenuItem item = (MenuItem)sender;
            // This handler is shared by all display items. Each item's Tag holds the setting name
            // passed to StoreDisplay, and IsChecked is read as it stands when Click is raised.
            Setting.Instance().StoreDisplay((string)item.Tag, item.IsChecked);
            // Calendar and Motto refreshes are raised whichever display item was clicked.
            XEventHandler.ShouldRefresh(RefreshType.Calendar | RefreshType.Motto);
        }

        private void menuAutoAlign_Click(object sender, RoutedEventArgs e)
        {
            XEventHandler.ShouldAutoAlign();
        }

        private void menuSync_Click(object sender, RoutedEventArgs e)
        {
            CalendarManager.Instance().SyncCalendars();
        }

        private void menuCalendars_Click(object sender, RoutedEventArgs e)
        {
            // The window is created and shown once; while staticForm is set, clicks only activate
            // it. The skin editor and the settings window below follow the same rule.
            if (FormCalendarManagement.staticForm == null)
            {
                FormCalendarManagement.staticForm = new FormCalendarManagement(Setting.Instance().AppCalendarFile);
                FormCalendarManagement.staticForm.Show();
            }
            else
            {
                FormCalendarManagement.staticForm.Activate();
            }
        }

        private void menuEditSkin_Click(object sender, RoutedEventArgs e)
        {
            if (FormSkinEdit.staticForm == null)
            {
                FormSkinEdit.staticForm = new FormSkinEdit(0);
                FormSkinEdit.staticForm.Show();
            }
            else
            {
                FormSkinEdit.staticForm.Activate();
            }
        }

        private void menuSetting_Click(object sender, RoutedEventArgs e)
        {
            if (FormSetting.staticForm == null)
            {
                FormSetting.staticForm = new FormSetting();
                FormSetting.staticForm.Show();
            }
            else
            {
                FormSetting.staticForm.Activate();
            }
        }

        private void menuBugReport_Click(object sender, RoutedEventArgs e)
        {
            // The bug report dialog is modal, so this handler waits until it closes.
            new FormBugReport().ShowDialog();
        }

        private void menuExit_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown ends the WPF application, closing all its windows.
            Application.Current.Shutdown();
        }
        #endregion
    }
}
