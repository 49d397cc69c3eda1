/*
 * Lists upcoming events from today through Maxday days ahead, grouped under date headings. Each
 * row shows optional calendar and category icons, the start time and the summary, and clicking a
 * row opens the event editor. Refresh rebuilds the whole list from CalendarManager on load and
 * whenever VisibleChanged fires. It reads display options from Setting and fonts from the skin's
 * event form. The add button opens the editor for the date selected in the month calendar, and the
 * close button hides the panel through Setting and a refresh request.
 */
using DDay.iCal.Components;
using DesktopiCalendar.Control;
using DesktopiCalendar.Core;
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DesktopiCalendar
{
    /// <summary>
    /// EventUC.xaml 的交互逻辑：最近的事件
    /// </summary>
    public partial class EventUC : UserControl
    {
        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        public bool ShowCloseBtn
        {
            // Hiding uses Collapsed, so the button takes no space.
            get { return btnClose.Visibility == Visibility.Visible; }
            set { btnClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public EventUC()
        {
            InitializeComponent();

            // 日历数据或设置变更时重新列出
            XEventHandler.VisibleChanged += () =>
            {
                // Blocks the raising thread until the UI thread has rebuilt the list. Unloaded
                // controls wait for UserControl_Loaded instead.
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
        /// 列出今天起 Maxday 天内的事件，按天分组
        /// </summary>
        public void Refresh()
        {
            var setting = Setting.Instance();
            var appointment = setting.ObjAppointment;
            var form = Skin.InitSkinObj(setting.AppSkinFilename).ObjEventForm;

            List<CalendarEvent> events = new List<CalendarEvent>();
            // The end is one second before midnight after Maxday days. Example: Maxday 3 covers
            // today, tomorrow and the day after, up to 23:59:59.
            CalendarManager.Instance().GetEvents(events, DateTime.Today, DateTime.Today.AddDays(appointment.Maxday).AddSeconds(-1));

            eventList.Children.Clear();
            // MinValue matches no listed day, so the first event gets a heading when ShowDate is
            // on.
            DateTime lastDay = DateTime.MinValue;
            foreach (CalendarEvent calendarEvent in events)
            {
                // 日期
                DateTime day = calendarEvent.StartDate < DateTime.Today ? DateTime.Today : calendarEvent.StartDate;
                if (appointment.ShowDate && day != lastDay)
                {
                    TextBlock tbkDay = new TextBlock() { Text = day.ToString("M") + " " + DateTimeFormatInfo.CurrentInfo.GetDayName(day.DayOfWeek) };
                    Utils.SetFont(tbkDay, form.ObjEventDay.Font);
                    eventList.Children.Add(tbkDay);
                    lastDay = day;
                }

                // 日历图标、分类图标、时间和标题
                StackPanel item = new StackPanel() { Orientation = Orientation.Horizontal, Cursor = Cursors.Hand, Background = Brushes.Transparent };
                // Icon is a file path, and missing files are skipped before BitmapImage would try
                // to load them.
                if (appointment.ShowCalIcon && calendarEvent.ObjCalendarInfo != null && File.Exists(calendarEvent.ObjCalendarInfo.Icon))
                {
                    item.Children.Add(new Image() { Source = new BitmapImage(new Uri(calendarEvent.ObjCalendarInfo.Icon)), Width = 16, Height = 16, Margin = new Thickness(0, 0, 2, 0) });
                }
                System.Drawing.Image categoryPicture;
                // Category pictures are keyed by the event's category string. An event without
                // categories looks up the empty string.
                if (appointment.ShowCatIcon && setting.CategoryPictures.TryGetValue(GetCategory(calendarEvent.EventData), out categoryPicture))
                {
                    item.Children.Add(new Image() { Source = ToImageSource(categoryPicture), Width = 16, Height = 16, Margin = new Thickness(0, 0, 2, 0) });
                }
                // All-day events show no time. Others show the occurrence start, converted from
                // UTC to local time in short time format.
                string time = calendarEvent.EventData.IsAllDay ? "" : calendarEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().ToString("t") + " ";
                TextBlock tbkEvent = new TextBlock() { Text = time + calendarEvent.Summary, TextTrimming = TextTrimming.CharacterEllipsis };
                // A TextMaxWidth of 0 or less leaves the title's width unlimited.
                if (form.ObjBackground.TextMaxWidth > 0)
                {
                    tbkEvent.MaxWidth = form.ObjBackground.TextMaxWidth;
                }
                Utils.SetFont(tbkEvent, form.ObjEventList.Font);
                item.Children.Add(tbkEvent);

                // 单击编辑
                item.MouseLeftButtonDown += (sender, e) =>
                {
                    // Marked handled so the press does not also reach handlers further up.
                    e.Handled = true;
                    new FormEventEdit(calendarEvent).ShowDialog();
                };
                eventList.Children.Add(item);
            }
        }

        // 事件的分类：最后一组分类的第一个
        private static string GetCategory(Event ev)
        {
            if (ev.Categories == null || ev.Categories.Length == 0
                || ev.Categories[ev.Categories.Length - 1].Values == null
                || ev.Categories[ev.Categories.Length - 1].Values.Count == 0)
                return "";
            return ev.Categories[ev.Categories.Length - 1].Values[0].Value;
        }

        /// <summary>
        /// Saves the System.Drawing image to memory as PNG and rewinds the stream so that
        /// BitmapImage decodes it from the start.
        /// </summary>
        private static ImageSource ToImageSource(System.Drawing.Image image)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            return bitmap;
        }

        #region 按钮
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            new FormEventEdit(UcCalendarDate.SelectedDate).ShowDialog();
        }

        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            contextMenu.PlacementTarget = btnMenu;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Stores the hidden state, then requests an Appointment refresh, which listeners receive
        /// as VisibleChanged.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // 隐藏事件窗体
            Setting.Instance().StoreDisplay("DisplayAppointment", false);
            XEventHandler.ShouldRefresh(RefreshType.Appointment);
        }
        #endregion
    }
}
