using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DesktopiCalendar
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑：侧边栏皮肤的主窗体
    /// 侧边栏：停靠在屏幕右边，月历在栏内，其他窗体排在月历下面；单行：月历用 SingleWindow；常规：各窗体自由放置
    /// </summary>
    public partial class MainWindow : Window
    {
        private TrayIcon trayIcon = null;           //托盘图标
        private SingleWindow singleWindow = null;   //单行日历窗体
        private WeatherWindow weatherWindow = null; //天气窗体
        private EventWindow eventWindow = null;     //日程窗体
        private TodoWindow todoWindow = null;       //待办窗体
        private MottoWindow mottoWindow = null;     //格言窗口

        public MainWindow()
        {
            InitializeComponent();

            UcCalendarDate.SelectedDate = DateTime.Today;

            // 创建托盘图标（切换过来时，原主窗体的托盘图标已随其关闭）
            trayIcon = new TrayIcon(calendarUC, (sender, e) =>
            {
                // The menu's content is prepared by hand first, because opening it through IsOpen
                // does not go through the element's ContextMenuOpening.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    calendarUC.HandleContextMenuOpening();
                    calendarUC.contextMenu.IsOpen = true;
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // 最小化所有窗口
                    Utils.MinAllWindows();
                }
            });

            // 监听托盘事件
            XEventHandler.VisibleChanged += () =>
            {
                // Refresh creates and closes WPF windows, so it runs on this window's dispatcher;
                // Invoke blocks the raising thread until it finishes.
                this.Dispatcher.Invoke(() =>
                {
                    // Events before load are ignored; Window_Loaded does the first Refresh.
                    if (this.IsLoaded == true)
                        Refresh();
                });
            };

            XEventHandler.AutoAlign += () =>
            {
                if (this.IsLoaded == true)
                {
                    AutoAlign();
                }
            };

            // Runs in the constructor so a saved position applies before the window is first
            // shown.
            SetWindowLocation();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 获取窗口配置
            PositionManager.WindowPos windowPos = PositionManager.Instance.GetWindow(this.Title);

            Refresh();

            // 检测是否为第一次启动，则进行自动布局
            if (windowPos.Coordinate.X == 0 && windowPos.Coordinate.Y == 0)
            {
                AutoAlign();
            }

            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        private void Refresh()
        {
            var setting = Setting.Instance();
            var calendarSetting = setting.ObjGeneralSetting;
            var appearence = setting.ObjAppearenceSetting;
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);

            // MainWindow must be reassigned before Close, because Window_Closing stops the sync
            // thread only while this is still the main window. The return skips applying the
            // sidebar layout to a closed window.
            if (!skin.ObjGeneralForm.SideBar)
            {
                //切换回 普通模式
                var calendarWindow = new CalendarWindow(true);
                Application.Current.MainWindow = calendarWindow;
                this.Close();
                calendarWindow.Show();
                return;
            }

            SetBackground(setting, skin.ObjGeneralForm);

            {
                // 月历：单行时用单行窗口，否则在栏内
                bool single = appearence.SingleLine && calendarSetting.DisplayCalendar;
                // Each child window is created once when its setting turns on and closed and
                // nulled when it turns off. Owner makes it close and minimize with this window.
                if (single == true && singleWindow == null)
                {
                    singleWindow = new SingleWindow();
                    singleWindow.Owner = this;
                    singleWindow.Show();
                }
                else if (single == false && singleWindow != null)
                {
                    singleWindow.Close();
                    singleWindow = null;
                }
                // In single-line mode the month view lives in SingleWindow, so the in-bar calendar
                // is collapsed.
                calendarUC.Visibility = calendarSetting.DisplayCalendar && !appearence.SingleLine ? Visibility.Visible : Visibility.Collapsed;
            }
            {
                // 天气窗口的开关
                if (calendarSetting.DisplayWeather == true && weatherWindow == null)
                {
                    weatherWindow = new WeatherWindow();
                    weatherWindow.Owner = this;
                    weatherWindow.Show();
                }
                else if (calendarSetting.DisplayWeather == false && weatherWindow != null)
                {
                    weatherWindow.Close();
                    weatherWindow = null;
                }
            }
            {
                // 事件窗口的开关
                if (calendarSetting.DisplayEvent == true && eventWindow == null)
                {
                    eventWindow = new EventWindow();
                    eventWindow.Owner = this;
                    eventWindow.Show();
                }
                else if (calendarSetting.DisplayEvent == false && eventWindow != null)
                {
                    eventWindow.Close();
                    eventWindow = null;
                }
            }
            {
                // 待办窗口的开关
                if (calendarSetting.DisplayTodo == true && todoWindow == null)
                {
                    todoWindow = new TodoWindow();
                    todoWindow.Owner = this;
                    todoWindow.Show();
                }
                else if (calendarSetting.DisplayTodo == false && todoWindow != null)
                {
                    todoWindow.Close();
                    todoWindow = null;
                }
            }
            {
                // 格言窗口的开关
                if (calendarSetting.DisplayMotto == true && mottoWindow == null)
                {
                    mottoWindow = new MottoWindow();
                    mottoWindow.Owner = this;
                    mottoWindow.Show();
                }
                else if (calendarSetting.DisplayMotto == false && mottoWindow != null)
                {
                    mottoWindow.Close();
                    mottoWindow = null;
                }
            }

            if (appearence.Sidebar == true)
            {
                // 停靠在屏幕右边，占满高度
                this.Show();
                Rect rect = GetWorkingArea();
                this.SizeToContent = SizeToContent.Manual;
                this.Width = skin.ObjGeneralForm.Width;
                this.Height = rect.Height;
                this.Left = rect.Right - this.Width;
                this.Top = rect.Top;
                AutoAlign();
            }
            else if (calendarUC.Visibility == Visibility.Visible)
            {
                // 常规：只有月历
                this.SizeToContent = SizeToContent.WidthAndHeight;
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }

        private void SetBackground(Setting setting, GeneralForm generalForm)
        {
            // 背景图片或背景色，透明度为皮肤和设置之积
            Brush brush;
            if (!string.IsNullOrEmpty(generalForm.ObjBackground.Bitmap))
            {
                // The bitmap name is appended to AppSkinPath as is, with no separator added.
                brush = new ImageBrush(new BitmapImage(new Uri(setting.AppSkinPath + generalForm.ObjBackground.Bitmap)));
            }
            else
            {
                var bgColor = generalForm.ObjBackground.GetBackgroundColor();
                // The skin colour is a System.Drawing.Color and is copied channel by channel into
                // a WPF Color.
                brush = new SolidColorBrush(Color.FromArgb(bgColor.A, bgColor.R, bgColor.G, bgColor.B));
            }
            // Both values are percentages 0–100 and are multiplied: skin 80 and setting 50 give
            // 0.8 × 0.5 = 0.4.
            brush.Opacity = generalForm.ObjBackground.Opacity / 100.0 * setting.ObjAppearenceSetting.Transparent / 100.0;
            mainBorder.Background = brush;

            var lines = generalForm.LinesColor();
            mainBorder.BorderBrush = new SolidColorBrush(Color.FromArgb(lines.A, lines.R, lines.G, lines.B));
        }

        // 设置中的屏幕（从 1 起）的可用区域，换算为 WPF 坐标
        private Rect GetWorkingArea()
        {
            var screens = System.Windows.Forms.Screen.AllScreens;
            // The setting is 1-based and clamped to the screens present: 0 or less picks the first
            // screen, and 3 with two screens picks the second.
            int index = Math.Min(Math.Max(Setting.Instance().ObjAppearenceSetting.Screen, 1), screens.Length) - 1;
            System.Drawing.Rectangle rect = screens[index].WorkingArea;

            // WorkingArea is in device pixels. TransformFromDevice converts it to WPF units, so at
            // 150% scaling a right edge of 1920 px becomes 1280.
            Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
            return new Rect(m.Transform(new Point(rect.Left, rect.Top)), m.Transform(new Point(rect.Right, rect.Bottom)));
        }

        /// <summary>
        /// 侧边栏：各窗体排在栏内月历下面；否则从屏幕右上角往下排
        /// </summary>
        private void AutoAlign()
        {
            var appearence = Setting.Instance().ObjAppearenceSetting;
            Rect rect = GetWorkingArea();

            List<Window> windowList = new List<Window>();
            // In sidebar mode this window is the bar itself, so it is not stacked.
            if (appearence.Sidebar == false && this.IsVisible == true)
            {
                windowList.Add(this);
            }
            // Only loaded windows are stacked, because ActualWidth and ActualHeight stay 0 until
            // layout has run.
            if (singleWindow != null && singleWindow.IsLoaded == true)
            {
                windowList.Add(singleWindow);
            }
            if (weatherWindow != null && weatherWindow.IsLoaded == true)
            {
                windowList.Add(weatherWindow);
            }
            if (eventWindow != null && eventWindow.IsLoaded == true)
            {
                windowList.Add(eventWindow);
            }
            if (todoWindow != null && todoWindow.IsLoaded == true)
            {
                windowList.Add(todoWindow);
            }
            if (mottoWindow != null && mottoWindow.IsLoaded == true)
            {
                windowList.Add(mottoWindow);
            }

            double top = rect.Top;
            if (appearence.Sidebar == true && calendarUC.IsVisible == true)
            {
                top += calendarUC.ActualHeight;
            }
            foreach (Window window in windowList)
            {
                // In the sidebar each window is centred in the bar's width; otherwise it is flush
                // with the screen's right edge. Windows stack downward in list order.
                if (appearence.Sidebar == true)
                    window.Left = this.Left + (this.Width - window.ActualWidth) / 2;
                else
                    window.Left = rect.Right - window.ActualWidth;
                window.Top = top;
                top += window.ActualHeight;
            }
        }

        protected void SetWindowLocation()
        {
            // 获取窗口配置
            PositionManager.WindowPos windowPos = PositionManager.Instance.GetWindow(this.Title);
            // A missing entry is registered and the window keeps its default startup location.
            if (windowPos == null)
            {
                // 未找到则新建
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
            else
            {
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }

        #region 鼠标事件
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // 停靠时不能拖动
            if (Setting.Instance().ObjAppearenceSetting.Sidebar == false)
                DragMove();
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Moves before load come from code positioning, and docked positions are computed, so
            // neither is saved.
            if (this.IsLoaded == true && Setting.Instance().ObjAppearenceSetting.Sidebar == false)
            {
                // 更改窗口坐标
                PositionManager.WindowPos windowPos = PositionManager.Instance.GetWindow(this.Title);
                windowPos.Coordinate.X = this.Left;
                windowPos.Coordinate.Y = this.Top;

                // 异步序列化（注意此方法一定要在UI线程执行，可以为异步）
                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }
        #endregion

        #region 其他窗口事件
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //停止调度线程（切换回普通模式时不停止）
            if (Application.Current.MainWindow == this)
                CalendarManager.Instance().StopSyncThread();

            // The tray icon is disposed in both cases; the replacement window creates its own in
            // its constructor.
            trayIcon.Dispose();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // Activation brings a window to the front, so it is pushed back to the bottom each
            // time.
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
        #endregion
    }
}
