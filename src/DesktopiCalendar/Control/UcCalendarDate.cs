/*
 * Displays one day cell of a WPF month calendar: the weekday, the day number, a lunar-date label
 * chosen through the general settings, and a mark shown only on today's cell. Every instance is
 * kept in a static list. Assigning the static CurrentMonth or SelectedDate therefore recolours all
 * cells at once through SetGray, which also runs when a cell's Date or Occurrences change. A left
 * click makes the cell's date the shared selection, and hovering adds a yellow glow to the border.
 */
using DDay.iCal.Components;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// UcCalendarDate.xaml 的交互逻辑
    /// </summary>
    public partial class UcCalendarDate : UserControl
    {
        public Color DateColor { get; set; }
        public Color WeekDayColor { get; set; }
        public Color EventDayColor { get; set; }
        private DateTime date = DateTime.Now.Date;

        /// <summary>
        /// Shared by all cells; setting it repaints every registered cell, since graying depends on
        /// this month.
        /// </summary>
        public static DateTime CurrentMonth
        {
            get { return currentMonth; }
            set
            {
                currentMonth = value;
                foreach (var iter in objects)
                {
                    iter.SetGray();
                }
            }
        }

        /// <summary>
        /// Stored without a time part. Setting it repaints every cell, so the previous cell loses
        /// its selection border.
        /// </summary>
        public static DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value.Date;
                foreach (var iter in objects)
                {
                    iter.SetGray();
                }
            }
        }

        /// <summary>
        /// Every constructed cell, including ones created in design mode; static setters iterate it
        /// to repaint.
        /// </summary>
        private static List<UcCalendarDate> objects = new List<UcCalendarDate>();
        private static DateTime currentMonth = DateTime.Today;
        private static DateTime selectedDate = DateTime.Today;

        /// <summary>
        /// Single-character labels indexed by DayOfWeek, where index 0 is Sunday.
        /// </summary>
        private string[] weekdays = new string[7] { "日", "一", "二", "三", "四", "五", "六" };

        public bool Shadow { get; set; }

        /// <summary>
        /// WeekDayColor is read when Date is assigned, so the colour properties must be set before
        /// the date for them to take effect.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                weekDay.Text = weekdays[Convert.ToInt32(date.DayOfWeek)];
                weekDay.Foreground = new SolidColorBrush(WeekDayColor);
                lblDate.Content = String.Format("{0}", date.Day.ToString());

                // With the lunar label shown, the day number spans 4 grid rows and the mark moves
                // to row 3; otherwise the number spans 6 rows and the mark sits in row 4.
                if (Setting.Instance().ObjGeneralSetting.ShowTraditional)
                {
                    lblunarDate.Visibility = Visibility.Visible;
                    Grid.SetRowSpan(lblDate, 4);
                    Grid.SetRow(mark, 3);
                }
                else
                {
                    lblunarDate.Visibility = Visibility.Hidden;
                    Grid.SetRowSpan(lblDate, 6);
                    Grid.SetRow(mark,4);
                }
                lblunarDate.Content = ChineseCalendar.GetChineseDate(date);
                SetGray();
            }
        }

        private bool showDayOfWeek = false;

        public bool ShowDayOfWeek
        {
            get { return showDayOfWeek; }
            set
            {
                showDayOfWeek = value;
                if (showDayOfWeek)
                {

                    // Star height of 2 shows the weekday row; height 0 collapses it.
                    mainGrid.RowDefinitions[0].Height = new GridLength(2, GridUnitType.Star);

                }
                else
                {
                    mainGrid.RowDefinitions[0].Height = new GridLength(0);
                }
            }
        }

        private List<Occurrence> occurrences;

        /// <summary>
        /// Assigning the list recolours the cell immediately.
        /// </summary>
        public List<Occurrence> Occurrences { get => occurrences; set { occurrences = value; SetGray(); } }

        public UcCalendarDate()
        {
            InitializeComponent();
            ShowDayOfWeek = false;
            Shadow = false;
            objects.Add(this);
            // The designer keeps the mark visible; at run time it stays hidden until SetGray sees
            // today's date.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            mark.Visibility = Visibility.Hidden;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            SelectedDate = date;
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            bordar.Effect = new DropShadowEffect()
            {
                ShadowDepth = 0,
                Color = Colors.Yellow,
                Opacity = 255,
                BlurRadius = 2,
                RenderingBias = RenderingBias.Quality,
            };
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            bordar.Effect = null;
        }

        /// <summary>
        /// Recolours the cell in layers, where later rules override earlier ones. Out-of-month gray
        /// or DateColor comes first, then EventDayColor when there are occurrences, then the gold
        /// colour for today. Only month numbers are compared for graying.
        /// </summary>
        private void SetGray()
        {
            if (date.Month != currentMonth.Month)
            {
                // Alpha 0 makes the default border transparent in both branches; only the
                // selection rule below makes it visible.
                bordar.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 247, 247, 247));
                lblDate.Foreground = new SolidColorBrush(Colors.Gray);
                lblunarDate.Foreground = new SolidColorBrush(Colors.Gray);
            }
            else
            {
                bordar.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 247, 247, 247));
                lblDate.Foreground = new SolidColorBrush(DateColor);
                lblunarDate.Foreground = new SolidColorBrush(DateColor);
            }

            if (occurrences != null && occurrences.Count > 0)
            {
                lblDate.Foreground = new SolidColorBrush(EventDayColor);
                lblunarDate.Foreground = new SolidColorBrush(EventDayColor);
            }

            if (DateTime.Today == date.Date)
            {
                lblDate.Foreground = new SolidColorBrush(Color.FromArgb(255, 240, 196, 2));
                lblunarDate.Foreground = new SolidColorBrush(Color.FromArgb(255, 240, 196, 2));
            }
            // The selected cell gets a light-gray border, or a gold border when it is also today.
            if (date.Date == selectedDate.Date)
            {
                if (DateTime.Today != date.Date)
                    bordar.BorderBrush = new SolidColorBrush(Colors.LightGray);
                else
                    bordar.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 240, 196, 2));
            }

            // Effects are only assigned here, never cleared, once Shadow is true.
            if (Shadow)
            {
                lblDate.Effect = new DropShadowEffect()
                {
                    Color = Colors.Gray,
                    Opacity = 255,
                    ShadowDepth = 0,
                    BlurRadius = 7,
                    RenderingBias = RenderingBias.Quality
                };
                lblunarDate.Effect = new DropShadowEffect()
                {
                    Color = Colors.Gray,
                    Opacity = 255,
                    ShadowDepth = 0,
                    BlurRadius = 5,
                    RenderingBias = RenderingBias.Quality
                };
            }

            if (DateTime.Today != date.Date)
            {
                mark.Visibility = Visibility.Hidden;
            }
            else
            {
                mark.Visibility = Visibility.Visible;
            }
        }
    }
}
