/*
 * Shows the calendar control in single-row layout as its own desktop window. Entering the window
 * paints the skin background; leaving starts a 600 ms timer that clears it once the context menu
 * is closed. The position is restored in the constructor and saved whenever the loaded window
 * moves.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using Microsoft.Win32;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// SingleWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SingleWindow : Window
    {
        protected DispatcherTimer timer;

        public SingleWindow()
        {
            InitializeComponent();

            // 将自己传递给UserControl,用于动态隐藏边框
            this.calendarUC.SingleRow = true;
            this.calendarUC.ParentWindow = this;

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(600);
            timer.IsEnabled = false;
            // There is no main-window exception here, so the background is cleared whenever the
            // menu is closed at a tick.
            timer.Tick += (sender, e) =>
            {
                if (calendarUC.contextMenu.IsOpen == false)
                {
                    Color bgColor = Color.FromArgb(0, 0, 0, 0);
                    this.Background = new SolidColorBrush(bgColor);
                    timer.Stop();
                }
            };

            // The position is applied before load, so the IsLoaded check in OnLocationChanged
            // keeps it from being saved again.
            SetWindowLocation();
        }

        #region 鼠标事件
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            timer.Stop();

            var setting = Setting.Instance();
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);
            var bgColor = skin.ObjGeneralForm.ObjBackground.GetBackgroundColor();
            var lines = skin.ObjGeneralForm.LinesColor();
            this.Background = new SolidColorBrush(Color.FromArgb(bgColor.A, bgColor.R, bgColor.G, bgColor.B));
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Restarting resets the countdown on each leave, so the fade starts 600 ms after the
            // last exit.
            timer.Stop();
            timer.Start();
        }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DragMove();
        }
        /// <summary>
        /// Once loaded, the window is passed to Utils.SetDesktop and then to Utils.SetBottom.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }
        /// <summary>
        /// Serialization is started on a task, so dragging does not wait for the write.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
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
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }
    }
}
