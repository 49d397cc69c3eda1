/*
 * Shows the weather window on the desktop: a skinned, draggable window with the city, today's
 * date, picture and temperature range, and up to four following days. Refresh applies the skin and
 * text, then reads the forecast through Utils.RunAsync and hands it to ShowForecast. ShowForecast
 * fills today's fields and adds one UcDateWeather per following day. Refresh runs on load, on
 * XEventHandler visibility changes, and on an hourly timer that runs from loading until closing.
 * The window position is kept through PositionManager in the same way as the to-do window.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// WeatherWindow.xaml 的交互逻辑：今天和以后几天的天气
    /// </summary>
    public partial class WeatherWindow : Window
    {
        private const int ForecastDays = 4;     //今天以后显示的天数

        /// <summary>
        /// Ticks every hour. It is started in Window_Loaded and stopped in OnClosed, so it
        /// refreshes only while the window is open.
        /// </summary>
        protected DispatcherTimer timer;

        public WeatherWindow()
        {
            InitializeComponent();

            XEventHandler.VisibleChanged += () =>
            {
                // The refresh is marshalled onto the window's dispatcher, and nothing is refreshed
                // before the window has loaded.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded)
                        // 刷新
                        this.Refresh();
                });
            };

            // 定时刷新（预报按设置的间隔重新读取）
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromHours(1);
            timer.Tick += (sender, e) => this.Refresh();

            SetWindowLocation();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // 保存窗口锚点
            if (this.IsLoaded)
            {
                // Only moves after loading are saved, and the file write runs on its own task.
                var win = PositionManager.Instance.GetWindow(this.Title);
                win.Coordinate.X = this.Left;
                win.Coordinate.Y = this.Top;

                new Task(() => { PositionManager.Serialize(); }).Start();
            }
        }

        /// <summary>
        /// 定位窗体
        /// </summary>
        protected void SetWindowLocation()
        {
            var windowPos = PositionManager.Instance.GetWindow(this.Title);
            // With no stored position the window stays at its XAML startup location.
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

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Refresh();
            timer.Start();

            Utils.SetDesktop(this);
            Utils.SetBottom(this);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            timer.Stop();
        }

        /// <summary>
        /// 刷新：皮肤，然后在后台读取预报
        /// </summary>
        private void Refresh()
        {
            var setting = Setting.Instance();
            string skinPath = setting.AppSkinPath;
            WeatherForm form = Skin.InitSkinObj(setting.AppSkinFilename).ObjWetherForm;
            Background background = form.ObjBackground;

            // 窗体和边距
            this.Width = background.Width;
            this.Height = background.Height;
            this.mainGrid.RowDefinitions[0].Height = new GridLength(background.MarginTop);
            this.mainGrid.RowDefinitions[2].Height = new GridLength(background.MarginBottom);
            this.mainGrid.ColumnDefinitions[0].Width = new GridLength(background.MarginLeft);
            // In this grid, column 3 is the right margin column.
            this.mainGrid.ColumnDefinitions[3].Width = new GridLength(background.MarginRight);

            // 背景
            if (!string.IsNullOrEmpty(background.Bitmap))
            {
                this.mainBorder.Image = new BitmapImage(new Uri(skinPath + background.Bitmap));
                this.mainBorder.ImageMargin = new Thickness(background.MarginLeft, background.MarginTop, background.MarginRight, background.MarginBottom);
            }
            else
            {
                // An alpha of 1 keeps the border painted, and so clickable for dragging, while it
                // still looks transparent.
                this.mainBorder.Background = new SolidColorBrush(Color.FromArgb(0x01, 0x20, 0x20, 0x20));
                this.mainBorder.Image = null;
            }

            // 按钮
            var img = new BitmapImage(new Uri(skinPath + form.ObjMenuBtn.Img));
            this.btnMenu.NormalImage = img;
            this.btnMenu.HoverImage = img;
            this.btnMenu.PressedImage = img;
            this.btnMenu.Width = form.ObjMenuBtn.Width;
            this.btnMenu.Height = form.ObjMenuBtn.Height;

            img = new BitmapImage(new Uri(skinPath + form.ObjCloseBtn.Img));
            this.btnClose.NormalImage = img;
            this.btnClose.HoverImage = img;
            this.btnClose.PressedImage = img;
            this.btnClose.Width = form.ObjCloseBtn.Width;
            this.btnClose.Height = form.ObjCloseBtn.Height;

            // 文字
            Utils.SetFont(this.tbkCity, form.CityName);
            Utils.SetFont(this.tbkTodayTemperature, form.TodayTemperature);
            Utils.SetFont(this.tbkToday, form.Today);
            this.imgToday.Width = form.TodayWeatherSize.Width;
            this.imgToday.Height = form.TodayWeatherSize.Height;
            this.dayGrid.Margin = new Thickness(0, form.VerticalSpace, 0, 0);
            this.tbkCity.Text = setting.ObjWeather.cityname;
            // The "M" pattern gives month and day in the current culture's format.
            this.tbkToday.Text = DateTime.Today.ToString("M");

            // 预报要联网，在后台读取
            Utils.RunAsync(() => WeatherAnalyzer.GetWeatherAnalyzer(), analyzer => ShowForecast(analyzer, form));
        }

        /// <summary>
        /// Runs with the result that Utils.RunAsync gets in Refresh. The skin, city and date are
        /// already set by then, and the form passed in is the one Refresh read.
        /// </summary>
        private void ShowForecast(WeatherAnalyzer analyzer, WeatherForm form)
        {
            var setting = Setting.Instance();

            // 今天
            WeatherForecast.WeatherItem today = GetItem(analyzer, DateTime.Today);
            if (today != null)
            {
                this.imgToday.Source = new BitmapImage(new Uri(today.Image));
                this.tbkTodayTemperature.Text = $"{today.LowTemperature}°/{today.HighTemperature}°";
            }
            else
            {
                // When there is no analyzer or no entry for today, the error picture and "?°/?°"
                // are shown.
                this.imgToday.Source = new BitmapImage(new Uri(setting.AppWeatherErrFile));
                this.tbkTodayTemperature.Text = "?°/?°";
            }

            // 以后几天
            this.dayGrid.Children.Clear();
            // The grid is cleared first so repeated refreshes do not pile up columns. A day
            // without data is skipped, so fewer than four days may appear.
            for (int i = 1; i <= ForecastDays; i++)
            {
                DateTime date = DateTime.Today.AddDays(i);
                WeatherForecast.WeatherItem item = GetItem(analyzer, date);
                if (item == null)
                    continue;
                UcDateWeather ucDateWeather = new UcDateWeather();
                Utils.SetFont(ucDateWeather.lblDay, form.WeekdayName);
                Utils.SetFont(ucDateWeather.lblTemp, form.Temperature);
                ucDateWeather.UpdateData(date, item);
                this.dayGrid.Children.Add(ucDateWeather);
            }
        }

        // 一天的预报；设置为华氏度时换算
        private static WeatherForecast.WeatherItem GetItem(WeatherAnalyzer analyzer, DateTime date)
        {
            // A null analyzer returns null for every date, and so does a date missing from
            // ObjWeathers. Keys are looked up as DateTime.Today plus whole days, so only a
            // midnight key matches.
            if (analyzer == null || !analyzer.ObjWeathers.ContainsKey(date))
                return null;
            WeatherForecast.WeatherItem item = analyzer.ObjWeathers[date];
            // In Celsius the stored item is returned as it is. For Fahrenheit a new item is built,
            // so the stored one is left unchanged.
            if (!Setting.Instance().ObjWeather.Fahrenheit)
                return item;
            // Only the two temperatures and the image are copied; other fields keep their
            // defaults. Math.Round rounds halves to even, so 68.5 becomes 68 and 69.8 becomes 70.
            return new WeatherForecast.WeatherItem()
            {
                LowTemperature = (int)Math.Round(ConvertTemp.ConvertCelsiusToFahrenheit(item.LowTemperature)),
                HighTemperature = (int)Math.Round(ConvertTemp.ConvertCelsiusToFahrenheit(item.HighTemperature)),
                Image = item.Image,
            };
        }

        #region 按钮
        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.PlacementTarget = btnMenu;
            contextMenu.IsOpen = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // 隐藏天气窗体
            Setting.Instance().StoreDisplay("DisplayWeather", false);
            // Like the to-do close button, this only stores the setting and signals a refresh.
            XEventHandler.ShouldRefresh(RefreshType.Weahter);
        }
        #endregion

        private void Window_Activated(object sender, EventArgs e)
        {
            // Repeats the SetBottom call from Window_Loaded on each activation and state change.
            Utils.SetBottom(this);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            Utils.SetBottom(this);
        }
    }
}
