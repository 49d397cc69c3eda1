/*
 * Shows the event user control in a window that sits on the desktop, takes its look from the
 * current skin and remembers where it was placed. The constructor sets up the control, re-runs
 * Refresh on the UI thread whenever XEventHandler.VisibleChanged fires, and restores the saved
 * position for this window's title. Window_Loaded applies the skin, then hands the window to
 * Utils.SetDesktop and Utils.SetBottom, which are called again on activation and on state change.
 * Moving the window writes the new Left and Top into the PositionManager entry for its title and
 * saves all positions on a background task.
 */
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// EventWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EventWindow : Window
    {
        protected DispatcherTimer timer;

        public EventWindow()
        {
            // 初始化
            InitializeComponent();

            eventUC.ShowCloseBtn = true;
            // The timer is created disabled with a 600 ms interval and is not started anywhere in
            // this window.
            timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(600),
                IsEnabled = false,
            };
            timer.Tick += (sender, e) =>
            {
                if (!eventUC.contextMenu.IsOpen)
                {
                }
            };

            // The handler can be raised from any thread, so Dispatcher.Invoke moves the refresh
            // onto the UI thread. IsLoaded skips it until Window_Loaded has done the first
            // refresh.
            XEventHandler.VisibleChanged += () =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                        // 刷新
                        this.Refresh();
                });
            };

            // The position entry is looked up by Title as it stands at the end of construction.
            SetWindowLocation();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A left-button press anywhere on the window starts a drag, and each move then raises
            // OnLocationChanged.
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // 保存窗口锚点
            if (this.IsLoaded)
            {
                // The result is used without a null check, so an entry for this title must already
                // exist. SetWindowLocation tries to make sure of that at construction.
                var win = PositionManager.Instance.GetWindow(this.Title, null);
                win.Coordinate.X = this.Left;
                win.Coordinate.Y = this.Top;

                // A new task is started for each location change, so saving does not block the UI
                // thread while the window is being dragged.
                new Task(() =>
                {
                    PositionManager.Serialize();

                }).Start();
            }

        }

        /// <summary>
        /// 定位窗体
        /// </summary>
        protected void SetWindowLocation()
        {
            var windowPos = PositionManager.Instance.GetWindow(this.Title, null);
            // If there is no saved entry, the window keeps its startup location and a new
            // WindowPos is passed in for this title.
            if (windowPos == null)
            {
                // 如果获取失败，保存当前窗口坐标 目前为保存初始坐标
                PositionManager.Instance.GetWindow(this.Title, new PositionManager.WindowPos());
            }
            else
            {
                // 进行启动后初始定位
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                // Setting WindowStartupLocation to Manual makes WPF use these Left and Top values.
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }

        /// <summary>
        /// 窗口加载完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 刷新
            this.Refresh();
            // 设置桌面图标可见
            Utils.SetDesktop(this);

            Utils.SetBottom(this);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void Refresh()
        {
            // 读取配置
            var setting = Setting.Instance();

            // 当前皮肤
            string skinName = setting.ObjAppearenceSetting.StyleName;
            // The paths are joined as plain strings, so AppSkinRootPath must end with a separator.
            // For example, root "C:\skins\" and name "Blue" give "C:\skins\Blue\skin.xml".
            Skin skin = Skin.LoadSkin(setting.AppSkinRootPath + skinName + "\\skin.xml");
            string skinPath = setting.AppSkinRootPath + skinName + "\\";

            // 窗体
            Background background = skin.ObjEventForm.ObjBackground;
            this.Width = background.Width;
            this.Height = background.Height;

            // 边距
            this.eventUC.mainGrid.RowDefinitions[0].Height = new GridLength(background.MarginTop);
            // Rows 0 and 2 and columns 0 and 4 are the margin tracks, so the grid needs at least
            // three rows and five columns.
            this.eventUC.mainGrid.RowDefinitions[2].Height = new GridLength(background.MarginBottom);
            this.eventUC.mainGrid.ColumnDefinitions[0].Width = new GridLength(background.MarginLeft);
            this.eventUC.mainGrid.ColumnDefinitions[4].Width = new GridLength(background.MarginRight);

            // 背景
            if (!string.IsNullOrEmpty(skin.ObjEventForm.ObjBackground.Bitmap))
            {
                // Bitmap is a file name inside the skin folder, and new Uri needs the combined
                // path to be absolute.
                this.eventUC.mainBorder.Image = new BitmapImage(new Uri(skinPath + background.Bitmap));
                this.eventUC.mainBorder.ImageMargin = new Thickness(background.MarginLeft, background.MarginTop, background.MarginRight, background.MarginBottom);
            }
            else
            {
                // 没有配置背景图时应用默认颜色 R=32 G=32 B=32
                Color col = Color.FromArgb(0x01, 0x20, 0x20, 0x20);
                eventUC.mainBorder.Background = new SolidColorBrush(col);
                // Clearing Image stops a bitmap from an earlier skin staying visible after a
                // refresh.
                eventUC.mainBorder.Image = null;
            }

            // 控件
            BitmapImage img = new BitmapImage(new Uri(skinPath + skin.ObjEventForm.ObjCloseBtn.Img));
            // The same image is used for all three states, so the button looks the same on hover
            // and press.
            this.eventUC.btnClose.NormalImage = img;
            this.eventUC.btnClose.HoverImage = img;
            this.eventUC.btnClose.PressedImage = img;
            this.eventUC.btnClose.Width = skin.ObjEventForm.ObjCloseBtn.Width;
            this.eventUC.btnClose.Height = skin.ObjEventForm.ObjCloseBtn.Height;

            img = new BitmapImage(new Uri(skinPath + skin.ObjEventForm.ObjMenuBtn.Img));
            this.eventUC.btnMenu.NormalImage = img;
            this.eventUC.btnMenu.HoverImage = img;
            this.eventUC.btnMenu.PressedImage = img;
            this.eventUC.btnMenu.Width = skin.ObjEventForm.ObjMenuBtn.Width;
            this.eventUC.btnMenu.Height = skin.ObjEventForm.ObjMenuBtn.Height;

            img = new BitmapImage(new Uri(skinPath + skin.ObjEventForm.ObjAddBtn.Img));
            this.eventUC.btnAdd.NormalImage = img;
            this.eventUC.btnAdd.HoverImage = img;
            this.eventUC.btnAdd.PressedImage = img;
            this.eventUC.btnAdd.Width = skin.ObjEventForm.ObjAddBtn.Width;
            this.eventUC.btnAdd.Height = skin.ObjEventForm.ObjAddBtn.Height;

            // 标题
            this.eventUC.tbkEvents.Text = skin.ObjEventForm.ObjHeader.Text;
            // The header text and its font both come from the skin's header entry.
            Utils.SetFont(this.eventUC.tbkEvents, skin.ObjEventForm.ObjHeader.Font);
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // SetBottom runs again whenever the window is activated or changes state.
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
    }
}
