/*
 * Draws a skinnable month calendar. It is either a grid of six weeks with weekday headings and
 * optional week numbers, or a single row holding each day of the month. Refresh applies the skin,
 * unless the control belongs to the main window, and then DrawMonth lays out the grid. Day cells
 * are reused between draws, while week-number labels are removed and recreated. The shown month is
 * held in UcCalendarDate.CurrentMonth rather than in this control, and the previous/next buttons
 * change it before redrawing. Redraws also happen on load and whenever XEventHandler raises
 * VisibleChanged.
 */
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DesktopiCalendar
{
    /// <summary>
    /// CalendarUC.xaml 的交互逻辑：月历
    /// </summary>
    public partial class CalendarUC : UserControl
    {
        /// <summary>
        /// Set through ParentWindow; SetSkin resizes this window to its content only when it is
        /// set.
        /// </summary>
        private Window parentWindow = null;                                 //所在窗体
        /// <summary>
        /// Cells are only ever added to this list and to the grid. When a month needs fewer, the
        /// extra ones are collapsed rather than removed.
        /// </summary>
        private List<UcCalendarDate> dayCells = new List<UcCalendarDate>(); //日期格，重画时重复使用
        /// <summary>
        /// Week-number labels from the last draw, removed from the grid before each redraw.
        /// </summary>
        private List<TextBlock> weekNumbers = new List<TextBlock>();        //周数

        /// <summary>
        /// Selects the skin's single-row form and a layout with one column per day of the month.
        /// </summary>
        public bool SingleRow { get; set; }     //单行显示当月
        public bool IsMain { get; set; }        //主窗体的月历：皮肤由 CalendarWindow 设定

        /// <summary>
        /// 所在窗体：隐藏其边框
        /// </summary>
        public Window ParentWindow
        {
            get { return parentWindow; }
            // Assigning a window immediately strips its frame and makes it transparent, fixed-size
            // and absent from the taskbar. WPF only allows AllowsTransparency with WindowStyle
            // None and before the window is shown, so this must be set early. The value must not
            // be null.
            set
            {
                parentWindow = value;
                parentWindow.WindowStyle = WindowStyle.None;
                parentWindow.AllowsTransparency = true;
                parentWindow.Background = Brushes.Transparent;
                parentWindow.ResizeMode = ResizeMode.NoResize;
                parentWindow.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Builds a new array on each call, in column order, so index i is the i-th column after
        /// the week start.
        /// </summary>
        private TextBlock[] WeekDayLabels
        {
            get { return new TextBlock[] { lblWeekDay1, lblWeekDay2, lblWeekDay3, lblWeekDay4, lblWeekDay5, lblWeekDay6, lblWeekDay7 }; }
        }

        public CalendarUC()
        {
            InitializeComponent();

            // 日历数据或设置变更时重画
            XEventHandler.VisibleChanged += () =>
            {
                // Dispatcher.Invoke blocks the raising thread until the redraw has run on the UI
                // thread. The IsLoaded check skips controls that are not yet loaded, which draw
                // themselves in UserControl_Loaded instead.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.IsLoaded == true)
                        Refresh();
                });
            };
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// 托盘打开菜单前设定勾选
        /// </summary>
        public void HandleContextMenuOpening()
        {
            contextMenu.HandleOpening();
        }

        /// <summary>
        /// 刷新：非主窗体的月历自己设定皮肤，然后画当前月
        /// </summary>
        public void Refresh()
        {
            if (IsMain == false)
            {
                SetSkin();
            }
            DrawMonth();
        }

        /// <summary>
        /// Picks the single-row or the month form from the skin named in the current settings,
        /// loading it through InitSkinObj on every call.
        /// </summary>
        private CalendarForm GetCalendarForm()
        {
            var skin = Skin.InitSkinObj(Setting.Instance().AppSkinFilename);
            return SingleRow ? skin.ObjSingleRowForm : skin.ObjCalendarForm;
        }

        #region 皮肤
        private void SetSkin()
        {
            var setting = Setting.Instance();
            var skinPath = setting.AppSkinPath;
            var form = GetCalendarForm();
            Background background = form.ObjBackground;

            // 窗体随月历大小
            this.Width = background.Width;
            this.Height = background.Height;
            // SizeToContent lets the host window follow the new Width and Height.
            if (parentWindow != null)
            {
                parentWindow.SizeToContent = SizeToContent.WidthAndHeight;
            }

            // 边距
            mainGrid.RowDefinitions[0].Height = new GridLength(background.MarginTop);
            // Row 8 and column 8 are the outer margins, so mainGrid must have at least nine rows
            // and nine columns.
            mainGrid.RowDefinitions[8].Height = new GridLength(background.MarginBottom);
            mainGrid.ColumnDefinitions[0].Width = new GridLength(background.MarginLeft);
            mainGrid.ColumnDefinitions[8].Width = new GridLength(background.MarginRight);

            // 背景图片或背景色
            if (!string.IsNullOrEmpty(background.Bitmap))
            {
                // The file name is appended to the skin path. ImageBorder draws the image
                // nine-slice, with the skin's margins as the unstretched edges.
                mainBorder.Image = new BitmapImage(new Uri(skinPath + background.Bitmap));
                mainBorder.ImageMargin = new Thickness(background.MarginLeft, background.MarginTop, background.MarginRight, background.MarginBottom);
            }
            else
            {
                // Without a bitmap, a dark colour with alpha 1 of 255 is painted, which is almost
                // invisible.
                mainBorder.Background = new SolidColorBrush(Color.FromArgb(1, 32, 32, 32));
                mainBorder.Image = null;
            }
            // The negative bottom margin lets the day grid extend BottomPadding pixels past its
            // cell's bottom edge.
            calendarGrid.Margin = new Thickness(0, 0, 0, -background.BottomPadding);

            // 按钮
            SetButton(btnLeft, form.ObjPreBtn, skinPath);
            SetButton(btnRight, form.ObjNxtBtn, skinPath);
            SetButton(btnClose, form.ObjCloseBtn, skinPath);
            SetButton(btnMenu, form.ObjMenuBtn, skinPath);

            // 文字字体
            Utils.SetFont(tbkYear, form.ObjYear.Font);
            Utils.SetFont(tbkMonth, form.ObjMonth.Font);
            foreach (TextBlock label in WeekDayLabels)
            {
                Utils.SetFont(label, form.ObjWeekDay.Font);
            }
        }

        /// <summary>
        /// All three button states get the same image, so skin buttons show no hover or pressed
        /// change. The button's size is taken from the skin.
        /// </summary>
        private static void SetButton(ImageButton button, NpButton npButton, string skinPath)
        {
            var img = new BitmapImage(new Uri(skinPath + npButton.Img));
            button.NormalImage = img;
            button.HoverImage = img;
            button.PressedImage = img;
            button.Width = npButton.Width;
            button.Height = npButton.Height;
        }

        /// <summary>
        /// Parses the skin's colour string and copies its A, R, G and B channels into a WPF Color.
        /// </summary>
        private static Color ToColor(string color)
        {
            var c = ImageProcessing.TransformStringToColor(color);
            return Color.FromArgb(c.A, c.R, c.G, c.B);
        }
        #endregion

        #region 画月历
        private void DrawMonth()
        {
            var setting = Setting.Instance();
            var form = GetCalendarForm();
            CalendarForm.Day day = form.ObjDay;
            // Normalised to the 1st, so day offsets and week rows are counted from the month
            // start.
            DateTime month = new DateTime(UcCalendarDate.CurrentMonth.Year, UcCalendarDate.CurrentMonth.Month, 1);
            DayOfWeek firstDay = setting.ObjGeneralSetting.IsStartFromSunday ? DayOfWeek.Sunday : DayOfWeek.Monday;
            string todayImg = setting.AppSkinPath + form.TodayImg;

            // 单行：当月每天一列；否则六周
            int count = SingleRow ? DateTime.DaysInMonth(month.Year, month.Month) : 42;
            int columns = SingleRow ? count : 7;
            // The six-week grid starts on the week-start day on or before the 1st, at offset
            // (weekday of the 1st − first day + 7) % 7. Example: if the 1st is a Wednesday (3) and
            // weeks start Monday (1), the offset is 2 and the grid begins two days earlier. With a
            // Sunday start the offset is 3.
            DateTime first = SingleRow ? month : month.AddDays(-(((int)month.DayOfWeek - (int)firstDay + 7) % 7));

            tbkYear.Text = month.Year.ToString();
            tbkMonth.Text = DateTimeFormatInfo.CurrentInfo.GetMonthName(month.Month);

            // 第 0 列为周数，第 0 行为星期
            calendarGrid.ColumnDefinitions.Clear();
            calendarGrid.RowDefinitions.Clear();
            calendarGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            for (int i = 0; i < columns; i++)
            {
                calendarGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            calendarGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            for (int i = 0; i < count / columns; i++)
            {
                // Week rows get the skin's fixed DayVerticalSpace height, while the single row
                // keeps the default star height and fills the space.
                calendarGrid.RowDefinitions.Add(SingleRow ? new RowDefinition() : new RowDefinition() { Height = new GridLength(day.DayVerticalSpace) });
            }

            // 星期：单行时由日期格显示
            string[] dayNames = form.ObjWeekDay.UseShort ? DateTimeFormatInfo.CurrentInfo.ShortestDayNames : DateTimeFormatInfo.CurrentInfo.AbbreviatedDayNames;
            TextBlock[] labels = WeekDayLabels;
            for (int i = 0; i < 7; i++)
            {
                // The culture's day-name arrays start at Sunday, so they are rotated. With a
                // Monday start, label 0 shows Monday and label 6 shows Sunday.
                labels[i].Text = dayNames[((int)firstDay + i) % 7];
                labels[i].Visibility = SingleRow ? Visibility.Collapsed : Visibility.Visible;
            }

            // 周数
            foreach (TextBlock tbk in weekNumbers)
            {
                calendarGrid.Children.Remove(tbk);
            }
            weekNumbers.Clear();
            if (SingleRow == false && form.ObjWeekNumber.Visible)
            {
                for (int row = 0; row < 6; row++)
                {
                    // Each row's number is taken from its last day (row * 7 + 6) with the FirstDay
                    // rule. A row that crosses into January therefore shows 1.
                    TextBlock tbk = new TextBlock()
                    {
                        Text = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(first.AddDays(row * 7 + 6), CalendarWeekRule.FirstDay, firstDay).ToString(),
                        VerticalAlignment = VerticalAlignment.Center,
                        Margin = new Thickness(0, 0, 4, 0),
                    };
                    Utils.SetFont(tbk, form.ObjWeekNumber.Font);
                    Grid.SetRow(tbk, row + 1);
                    calendarGrid.Children.Add(tbk);
                    weekNumbers.Add(tbk);
                }
            }

            // 日期格
            while (dayCells.Count < count)
            {
                UcCalendarDate cell = new UcCalendarDate();
                dayCells.Add(cell);
                calendarGrid.Children.Add(cell);
            }
            var calendarManager = CalendarManager.Instance();
            for (int i = 0; i < dayCells.Count; i++)
            {
                UcCalendarDate cell = dayCells[i];
                // Cells beyond this month's count, left over from a longer layout, are hidden.
                if (i >= count)
                {
                    cell.Visibility = Visibility.Collapsed;
                    continue;
                }
                DateTime date = first.AddDays(i);
                // Weekend means Saturday or Sunday, whatever the week-start setting.
                bool weekend = date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;

                cell.Visibility = Visibility.Visible;
                // Cell i goes to row 1 + i / columns and column 1 + i % columns. Example: in the
                // 7-column grid, cell 15 lands in row 3, column 2.
                Grid.SetRow(cell, 1 + i / columns);
                Grid.SetColumn(cell, 1 + i % columns);
                // Half of Dayspace on each side leaves a full Dayspace between neighbouring cells.
                cell.Margin = new Thickness(day.Dayspace / 2.0, 0, day.Dayspace / 2.0, 0);
                cell.DateColor = ToColor(weekend ? day.WeekendColor : day.Font.Color);
                cell.WeekDayColor = ToColor(form.ObjWeekDay.Font.Color);
                cell.EventDayColor = ToColor(day.EventColor);
                cell.Shadow = day.Font.Shadow;
                cell.ShowDayOfWeek = SingleRow;
                Utils.SetFont(cell.lblDate, day.Font);
                // date has no time part because first is at midnight, so it can equal Today. The
                // today image is used only if its file exists.
                if (date == DateTime.Today && File.Exists(todayImg))
                    cell.Background = new ImageBrush(new BitmapImage(new Uri(todayImg)));
                else
                    cell.Background = Brushes.Transparent;
                cell.Date = date;
                // Events for each visible date are looked up from CalendarManager on every draw.
                cell.Occurrences = calendarManager.FindEventByDate(date);
            }
        }
        #endregion

        #region 按钮
        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            // 上一月
            UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddMonths(-1);
            DrawMonth();
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            // 下一月
            UcCalendarDate.CurrentMonth = UcCalendarDate.CurrentMonth.AddMonths(1);
            DrawMonth();
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.PlacementTarget = btnMenu;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Stores the hidden state, then requests a Calendar refresh, which reaches listeners as
        /// VisibleChanged.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // 隐藏月历
            Setting.Instance().StoreDisplay("DisplayCalendar", false);
            XEventHandler.ShouldRefresh(RefreshType.Calendar);
        }
        #endregion
    }
}
