using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// CalendarWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CalendarWindow : Window
    {
        /// <summary>
        /// Delays the return to a transparent background after the mouse leaves. OnMouseLeave
        /// starts it; OnMouseEnter stops it, and its own Tick stops it once the background has been
        /// cleared.
        /// </summary>
        protected DispatcherTimer timer;
        /// <summary>
        /// Decides whether the tray icon and child windows exist at all, and keeps the main
        /// window's background from being cleared by hover changes.
        /// </summary>
        private bool isMainWindow;                  //当前是否为主窗体

        /// <summary>
        /// Created only in the main window's constructor and disposed in Window_Closing; it stays
        /// null for every other instance.
        /// </summary>
        private TrayIcon trayIcon = null;           //托盘图标
        /// <summary>
        /// Each child window field is null while its panel is switched off. Refresh creates the
        /// window with this one as Owner. When the setting turns off, Refresh closes it and sets
        /// the field back to null, so the next switch-on builds a fresh window.
        /// </summary>
        private WeatherWindow weatherWindow = null; //天气窗体
        private EventWindow eventWindow = null;     //日程窗体
        private TodoWindow todoWindow = null;       //待办窗体
        private MottoWindow mottoWindow = null;     //格言窗口

        /// <summary>
        /// isMain selects the full role: only a main instance gets today selected, a tray icon and
        /// the visibility and alignment callbacks.
        /// </summary>
        public CalendarWindow(bool isMain = false)
        {
            InitializeComponent();

            // 将自己传递给UserControl,用于动态隐藏边框
            isMainWindow = isMain;
            this.calendarUC.SingleRow = false;
            this.calendarUC.ParentWindow = this;
            this.calendarUC.IsMain = isMain;

            // The timer starts disabled. With a 600 ms interval, the background stays painted for
            // about 0.6 s after the pointer leaves.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(600);
            timer.IsEnabled = false;
            timer.Tick += (sender, e) =>
            {
                // If the context menu is still open, the timer keeps running and this check
                // repeats every 600 ms until the menu closes. The main window is never cleared
                // here.
                if (calendarUC.contextMenu.IsOpen == false && isMainWindow == false)
                {
                    Color bgColor = Color.FromArgb(0, 0, 0, 0);
                    this.Background = new SolidColorBrush(bgColor);
                    timer.Stop();
                }
            };

            // Runs before the window is loaded, so the Left and Top set inside fail the IsLoaded
            // check in OnLocationChanged and are not written back to PositionManager.
            SetWindowLocation();

            if (isMainWindow == true)
            {
                UcCalendarDate.SelectedDate = DateTime.Today;

                // 创建托盘图标
                trayIcon = new TrayIcon(calendarUC, (sender, e) =>
                {
                    // A right-click runs the calendar control's HandleContextMenuOpening before
                    // opening its context menu, so the same menu appears from the tray; a
                    // left-click minimizes all windows.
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
                    // 创建新的线程进行UI刷新
                    this.Dispatcher.Invoke(() =>
                    {
                        // Invoke runs the refresh on this window's dispatcher and blocks the
                        // raising thread until it finishes. Notifications that arrive before the
                        // window has loaded are dropped.
                        if (this.IsLoaded == true)
                            Refresh();
                    });
                };

                // 监听托盘事件
                XEventHandler.AutoAlign += () =>
                {
                    // Alignment relies on PointToScreen and a PresentationSource for this window,
                    // so it is skipped until the window is loaded.
                    if (this.IsLoaded == true)
                    {
                        AutoAlign();
                    }
                };
            }
        }

        /// <summary>
        /// Applies the current settings. If the skin asks for sidebar mode, the calendar window is
        /// replaced. Otherwise the skin is reapplied, each child window is opened or closed to
        /// match its Display flag, and this window is shown or hidden.
        /// </summary>
        private void Refresh()
        {
            var setting = Setting.Instance();
            var calendarSetting = setting.ObjGeneralSetting;
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);

            // The new MainWindow becomes Application.Current.MainWindow before this window closes.
            // As a result, Window_Closing sees that this is no longer the main window and leaves
            // the sync thread running.
            if (skin.ObjGeneralForm.SideBar)
            {
                //切换到 侧边栏模式
                if (this.IsLoaded == true)
                {
                    var mainWindow = new MainWindow();
                    Application.Current.MainWindow = mainWindow;
                    this.Close();
                    mainWindow.Show();
                }
            }
            else
            {
                // Sizes and restyles the calendar from the skin before any child window is opened.
                SetBackground();

                {
                    // 天气窗口的开关
                    if (calendarSetting.DisplayWeather == true && weatherWindow == null)
                    {
                        // Setting Owner ties the child to this window. The null check stops a
                        // repeated Refresh from opening a second copy.
                        weatherWindow = new WeatherWindow();
                        weatherWindow.Owner = this;
                        weatherWindow.Show();
                    }
                    else if (calendarSetting.DisplayWeather == false && weatherWindow != null)
                    {
                        // Clearing the field after Close lets AutoAlign skip this panel and lets a
                        // later Refresh recreate it.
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

                // The calendar itself is shown or hidden last, after its child windows have been
                // settled.
                if (calendarSetting.DisplayCalendar == true)
                {
                    this.Show();
                }
                else if (calendarSetting.DisplayCalendar == false)
                {
                    this.Hide();
                }
            }
        }
        /// <summary>
        /// Only the main window refreshes here; other instances keep the position set in the
        /// constructor. Every instance is then passed to Utils.SetDesktop and Utils.SetBottom.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 获取窗口配置
            PositionManager.WindowPos windowPos = PositionManager.Instance.GetWindow(this.Title);

            if (isMainWindow == true)
            {
                // Refresh runs before the first-start check, so the child windows have already
                // been shown and can be included when AutoAlign stacks them.
                Refresh();

                // 检测是否为第一次启动，则进行自动布局
                if (windowPos.Coordinate.X == 0 && windowPos.Coordinate.Y == 0)
                {
                    // A stored coordinate of exactly (0, 0) counts as a first start. A window that
                    // was dragged to that exact top-left corner is therefore realigned at the next
                    // start.
                    AutoAlign();
                }
            }

            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        /// <summary>
        /// Restores the saved position by window Title. With no entry, it registers a new WindowPos
        /// for the Title and leaves WPF's default startup placement.
        /// </summary>
        protected void SetWindowLocation()
        {
            // 获取窗口配置
            PositionManager.WindowPos windowPos = PositionManager.Instance.GetWindow(this.Title);
            if (windowPos == null)
            {
                // 未找到则新建
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
            else
            {
                // Manual startup location is needed for Left and Top to take effect when the
                // window is first shown.
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }

        #region 鼠标事件
        /// <summary>
        /// Hovering shows the skin's general background colour on non-main windows. Stopping the
        /// timer keeps a pending fade from clearing it while the pointer is inside.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (isMainWindow == true) return;

            timer.Stop();

            var setting = Setting.Instance();
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);
            var bgColor = skin.ObjGeneralForm.ObjBackground.GetBackgroundColor();
            var lines = skin.ObjGeneralForm.LinesColor();
            this.Background = new SolidColorBrush(Color.FromArgb(bgColor.A, bgColor.R, bgColor.G, bgColor.B));
        }
        /// <summary>
        /// Stop followed by Start restarts the 600 ms countdown from zero, so leaving several times
        /// in a row never clears the background early.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            timer.Stop();
            timer.Start();
        }
        /// <summary>
        /// Dragging with the left button anywhere on the window moves it. Each move raises
        /// OnLocationChanged, which records the new position.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DragMove();
        }
        /// <summary>
        /// Stores the new top-left under this window's Title, then starts PositionManager.Serialize
        /// on a task so this handler returns without waiting for the write.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The IsLoaded guard ignores the moves made by SetWindowLocation during construction.
            if (this.IsLoaded == true)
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
        /// <summary>
        /// Only the main instance owns the tray icon. The sync thread is stopped only while this
        /// window is still the application's main window, which no longer holds after Refresh has
        /// switched to sidebar mode.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (isMainWindow == true)
            {
                //停止调度线程
                if (Application.Current.MainWindow == this)
                    CalendarManager.Instance().StopSyncThread();

                trayIcon.Dispose();
            }
        }
                
        /// <summary>
        /// Loads skin.xml from the chosen style's folder and uses that folder as the base of every
        /// image path, so skin Bitmap and button Img values are file names relative to it. From
        /// this skin it sets the window size, grid margins, background, button images and fonts.
        /// </summary>
        private void SetBackground()
        {
            var setting = Setting.Instance();
            var styleName = setting.ObjAppearenceSetting.StyleName;
            var skin = Skin.LoadSkin(setting.AppSkinRootPath + styleName + @"\skin.xml");

            var setBackPath = setting.AppSkinRootPath + styleName + @"\";

            var objBackground = skin.ObjCalendarForm.ObjBackground;
            var objCalendarForm = skin.ObjCalendarForm;

            //切换背景之前先设定窗体大小 使得switchPanel的格子正好把窗体充满
            //主窗体自己怎么都显示
            if (setting.ObjGeneralSetting.DisplayCalendar == true)
            {
                // 设定窗体大小
                this.Width = objBackground.Width;
                this.Height = objBackground.Height;
            }
            // The window takes the skin background's width and height whatever the DisplayCalendar
            // setting is.
            this.Width = objBackground.Width;
            this.Height = objBackground.Height;

            // 设定 padding
            this.calendarUC.mainGrid.RowDefinitions[0].Height = new GridLength(objBackground.MarginTop);
            // Rows 0 and 8 and columns 0 and 8 of mainGrid form the outer band, so the skin
            // margins become empty space around the calendar cells.
            this.calendarUC.mainGrid.RowDefinitions[8].Height = new GridLength(objBackground.MarginBottom);
            this.calendarUC.mainGrid.ColumnDefinitions[0].Width = new GridLength(objBackground.MarginLeft);
            this.calendarUC.mainGrid.ColumnDefinitions[8].Width = new GridLength(objBackground.MarginRight);

            //设置背景图片或背景色
            if (!string.IsNullOrEmpty(skin.ObjCalendarForm.ObjBackground.Bitmap))
            {
                // The image margin repeats the same four margins, so the bitmap lines up with the
                // padded grid.
                this.calendarUC.mainBorder.Image = new BitmapImage(new Uri(setBackPath + skin.ObjCalendarForm.ObjBackground.Bitmap));
                this.calendarUC.mainBorder.ImageMargin = new Thickness(objBackground.MarginLeft, objBackground.MarginTop, objBackground.MarginRight, objBackground.MarginBottom);
            }
            else
            {
                // Without a bitmap, the border gets a dark fill with alpha 1 of 255, which is
                // almost invisible, and any earlier image is removed.
                var bgColor = Color.FromArgb(1, 32, 32, 32);
                this.calendarUC.mainBorder.Background = new SolidColorBrush(bgColor);
                this.calendarUC.mainBorder.Image = null;
            }

            // 设定 padding
            this.calendarUC.calendarGrid.Margin = new Thickness(0, 0, 0 , -objBackground.BottomPadding);

            //设置三个按钮图片
            var newImg = new BitmapImage(new Uri(setBackPath + skin.ObjCalendarForm.ObjPreBtn.Img));
            // Normal, hover and pressed states share one image, so these buttons show no visual
            // change on hover or press. Their size comes from the matching skin entry.
            this.calendarUC.btnLeft.NormalImage = newImg;
            this.calendarUC.btnLeft.HoverImage = newImg;
            this.calendarUC.btnLeft.PressedImage = newImg;
            this.calendarUC.btnLeft.Width = skin.ObjCalendarForm.ObjPreBtn.Width;
            this.calendarUC.btnLeft.Height = skin.ObjCalendarForm.ObjPreBtn.Height;


            newImg = new BitmapImage(new Uri(setBackPath + skin.ObjCalendarForm.ObjNxtBtn.Img));
            this.calendarUC.btnRight.NormalImage = newImg;
            this.calendarUC.btnRight.HoverImage = newImg;
            this.calendarUC.btnRight.PressedImage = newImg;
            this.calendarUC.btnRight.Width = skin.ObjCalendarForm.ObjNxtBtn.Width;
            this.calendarUC.btnRight.Height = skin.ObjCalendarForm.ObjNxtBtn.Height;


            newImg = new BitmapImage(new Uri(setBackPath + skin.ObjCalendarForm.ObjCloseBtn.Img));
            this.calendarUC.btnClose.NormalImage = newImg;
            this.calendarUC.btnClose.HoverImage = newImg;
            this.calendarUC.btnClose.PressedImage = newImg;
            this.calendarUC.btnClose.Width = skin.ObjCalendarForm.ObjCloseBtn.Width;
            this.calendarUC.btnClose.Height = skin.ObjCalendarForm.ObjCloseBtn.Height;

            newImg = new BitmapImage(new Uri(setBackPath + skin.ObjCalendarForm.ObjMenuBtn.Img));
            this.calendarUC.btnMenu.NormalImage = newImg;
            this.calendarUC.btnMenu.HoverImage = newImg;
            this.calendarUC.btnMenu.PressedImage = newImg;
            this.calendarUC.btnMenu.Width = skin.ObjCalendarForm.ObjMenuBtn.Width;
            this.calendarUC.btnMenu.Height = skin.ObjCalendarForm.ObjMenuBtn.Height;

            //文字字体
            Utils.SetFont(this.calendarUC.tbkYear, objCalendarForm.ObjYear.Font);
            // Year and month take their own fonts, while all seven weekday labels share the
            // WeekDay font.
            Utils.SetFont(this.calendarUC.tbkMonth, objCalendarForm.ObjMonth.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay1, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay2, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay3, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay4, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay5, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay6, objCalendarForm.ObjWeekDay.Font);
            Utils.SetFont(this.calendarUC.lblWeekDay7, objCalendarForm.ObjWeekDay.Font);
        }

        /// <summary>
        /// Stacks the visible windows in a column at the top-right of the working area of the
        /// screen that holds this window.
        /// </summary>
        private void AutoAlign()
        {
            // The first screen is the fallback. Any screen whose bounds contain this window's
            // top-left point replaces it, and if several match, the last one wins. Bounds are
            // half-open, so a point exactly on a right or bottom edge is not counted inside that
            // screen.
            System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.AllScreens[0];
            foreach (var candidate in System.Windows.Forms.Screen.AllScreens)
            {
                // 横坐标是否在可视范围内
                var point = this.PointToScreen(new Point(0, 0));

                if (point.X >= candidate.Bounds.X && point.X < candidate.Bounds.Width + candidate.Bounds.X && point.Y >= candidate.Bounds.Y && point.Y < candidate.Bounds.Height + candidate.Bounds.Y)
                {
                    screen = candidate;
                }
            }
            // 获取可用屏幕区域
            System.Drawing.Rectangle rect = screen.WorkingArea;

            //.NET中提供的屏幕分辨率的大小是乘以缩放系数以后得到的，实际分辨率是提供的分辨率除以缩放系数，这里进行转换
            PresentationSource source = PresentationSource.FromVisual(this);
            // WorkingArea is measured in device pixels; TransformFromDevice turns its top-right
            // corner into WPF units. For example, at 150% scaling a right edge at 2880 pixels
            // becomes 1920.
            Matrix m = source.CompositionTarget.TransformFromDevice;
            Point topRight = m.Transform(new Point(rect.Right, rect.Top));

            #region 逻辑

            List<Window> windowList = new List<Window>();
            if (weatherWindow != null && weatherWindow.IsLoaded == true)
            {
                windowList.Add(weatherWindow);
            }

            var setting = Setting.Instance().ObjGeneralSetting;
            if (this.IsLoaded == true && setting.DisplayCalendar == true)
            {
                windowList.Add(this);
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

            // The first window's right edge meets the work area's right edge: with topRight.X 1920
            // and ActualWidth 300, Left becomes 1620. Each following window sits directly below
            // the previous one with the same Left, so narrower windows line up on the left, not
            // the right.
            if (windowList.Count > 0)
            {
                windowList[0].Top = topRight.Y;
                windowList[0].Left = topRight.X - windowList[0].ActualWidth;
                for (int i = 1; i < windowList.Count; i++)
                {
                    windowList[i].Top = windowList[i - 1].Top + windowList[i - 1].ActualHeight;
                    windowList[i].Left = windowList[i - 1].Left;
                }
            }

            #endregion
        }
        #endregion

        #region 频繁顶层问题
        /// <summary>
        /// Activation can lift the window above others, so it is pushed back through
        /// Utils.SetBottom on every activation and on every state change.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
        #endregion
    }
}
