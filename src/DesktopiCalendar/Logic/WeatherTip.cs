/*
 * Shows a small borderless, always-on-top tip that never takes focus. It gives a location name, a
 * date, a weather text and a temperature range beside a weather picture. RefreshWeatherInfo builds
 * the text and loads the picture into fields, then invalidates, and OnPaint draws both inside a
 * gray border. Placing and showing the form is left to the caller.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Logic
{
    /// <summary>
    /// 大日历周视图表头上某一天的天气提示
    /// </summary>
    public class WeatherTip : Form
    {
        private string info = "";
        private Image weatherImage = null;

        public WeatherTip()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            ClientSize = new Size(130, 72);
        }

        //提示不抢焦点
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 显示 date 这一天的天气；font 属于主题，会被释放，所以复制一份
        /// </summary>
        public void RefreshWeatherInfo(DateTime date, WeatherAnalyzer.WeatherIndication indication, Location location, Font font)
        {
            Font = new Font(font, font.Style);
            info = location.Name + "\n" + date.ToString("ddd M/d") + "\n" + indication.Text + "\n"
                + indication.LowTemperature + "° ~ " + indication.HighTemperature + "°";
            if (weatherImage != null)
                weatherImage.Dispose();
            // The file is read whole into memory before decoding, so the image holds no handle on
            // the file. The previous image is disposed first, so each refresh frees the one it
            // replaces.
            weatherImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(indication.ImgFilename)));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (weatherImage != null)
                e.Graphics.DrawImage(weatherImage, new Rectangle(4, 16, 40, 40));
            // The text box starts right of the 40-pixel picture: with the 130-pixel width it
            // begins at x 48 and is 80 pixels wide.
            e.Graphics.DrawString(info, Font, Brushes.Black, new Rectangle(48, 2, ClientSize.Width - 50, ClientSize.Height - 4));
            // Width and height less one keep the outline inside the client area, because
            // DrawRectangle covers one pixel more than its size.
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
