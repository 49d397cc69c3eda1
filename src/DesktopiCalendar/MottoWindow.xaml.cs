/*
 * Shows one motto text as a separate desktop window whose content, font, size and visibility come
 * from Setting and the skin. Refresh applies them on load and again each time XEventHandler raises
 * MottoChanged. The window's position is restored from PositionManager by Title in the constructor
 * and saved back whenever the loaded window moves.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DesktopiCalendar
{
    /// <summary>
    /// MottoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MottoWindow : Window
    {
        public MottoWindow()
        {
            InitializeComponent();

            SetWindowLocation();

            // 监听配置文件变更
            XEventHandler.MottoChanged += () =>
            {
                // 创建新的线程进行UI刷新
                this.Dispatcher.Invoke(() =>
                {
                    Refresh();
                });
            };
        }

        /// <summary>
        /// Set once the window has closed. The MottoChanged handler added in the constructor stays
        /// subscribed after closing, so Refresh checks this flag and ignores later notifications.
        /// </summary>
        public bool IsClosed { get; private set; }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            IsClosed = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Utils.SetDesktop(this);

            // Design mode skips Refresh, so the designer does not read settings or skin files.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Refresh(); 
        }

        #region 鼠标事件
        /// <summary>
        /// Hovering paints the skin's general background and a 1-pixel border on mainBorder.
        /// Leaving clears both at once, with no delayed fade.
        /// </summary>
        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            var setting = Setting.Instance();
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);
            var bgColor = skin.ObjGeneralForm.ObjBackground.GetBackgroundColor();
            var lines = skin.ObjGeneralForm.LinesColor();
            this.mainBorder.Background = new SolidColorBrush(Color.FromArgb(bgColor.A, bgColor.R, bgColor.G, bgColor.B));
            mainBorder.BorderThickness = new Thickness(1);
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            // Alpha 0 makes the fill fully transparent, so the colour channels have no visible
            // effect.
            Color bgColor = Color.FromArgb(0, 0x20, 0x20, 0x20);
            this.mainBorder.Background = new SolidColorBrush(bgColor);
            mainBorder.BorderThickness = new Thickness(0);
        }
        #endregion

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            DragMove();
        }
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
        /// <summary>
        /// Called in the constructor before load, so the Left and Top it sets are not saved back by
        /// OnLocationChanged.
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
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = windowPos.Coordinate.X;
                this.Top = windowPos.Coordinate.Y;
            }
        }

        /// <summary>
        /// Text, font, visibility and size are all reread on each call. Visibility follows
        /// DisplayMotto, so the window hides itself when mottos are switched off even though it
        /// stays open.
        /// </summary>
        private void Refresh()
        {
            if (this.IsClosed)
            {
                return;
            }
            var setting = Setting.Instance();
            var skin = Skin.InitSkinObj(setting.AppSkinFilename);
            Utils.SetFont(tbkContent, skin.ObjMottoForm.Font);
            tbkContent.Text = setting.ObjMottoConfig.Content;

            if (Setting.Instance().ObjGeneralSetting.DisplayMotto)
                this.Visibility = Visibility.Visible;
            else
                this.Visibility = Visibility.Hidden;


            this.Width = skin.ObjMottoForm.Width;
            this.Height = skin.ObjMottoForm.Height;

        }
    }
}
