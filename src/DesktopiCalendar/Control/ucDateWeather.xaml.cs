/*
 * Shows one day of a weather forecast strip: a day label, the low/high temperature and a cloud
 * image loaded from the forecast item's image address. UpdateData fills all three from a date and
 * a forecast item. Design mode gets placeholder text.
 */
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DesktopiCalendar.Control
{
    /// <summary>
    /// ucDateWeather.xaml 的交互逻辑
    /// </summary>
    public partial class UcDateWeather : UserControl
    {
        public UcDateWeather()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                lblDay.Content = "明";
                lblTemp.Content = "?°/?°";
            }
        }

        /// <summary>
        /// Splitting the comma list gives seven labels indexed by DayOfWeek, where index 0 is
        /// Sunday.
        /// </summary>
        private static string[] DayNames = "日,一,二,三,四,五,六".Split(new string[] { "," }, StringSplitOptions.None);



        public void UpdateData(DateTime date, WeatherForecast.WeatherItem item)
        {
            // Uses exact DateTime equality, so the date must carry no time of day to match
            // tomorrow or the day after; all other dates get the weekday label.
            if (date == DateTime.Today.AddDays(1))
                lblDay.Content = "明";
            else if (date == DateTime.Today.AddDays(2))
                lblDay.Content = "后";
            else
            {
                lblDay.Content = DayNames[(int)date.DayOfWeek];
            }
            // A null item leaves the previous temperature and image untouched.
            if (item != null)
            {
                lblTemp.Content = $"{item.LowTemperature}°/{item.HighTemperature}°";

                // The image string must be an absolute URI, or the Uri constructor throws; an
                // empty value clears the picture.
                if (string.IsNullOrEmpty(item.Image))
                    imgCloud.Source = null;
                else
                    imgCloud.Source = new BitmapImage(new Uri(item.Image, UriKind.Absolute));
            }
        }
    }
}
