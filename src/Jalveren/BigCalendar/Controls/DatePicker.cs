/*
 * A borderless, always-on-top popup holding a single-date MonthCalendar. Picking a date raises
 * DateSelectedEvent with the MonthCalendar's range arguments and then closes the form. Losing
 * activation closes it without raising anything. The caller must set its position, since
 * StartPosition is Manual.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 弹出的月历，选中日期后通知并关闭（列表视图的起止日期）
    /// </summary>
    public class DatePicker : Form
    {
        public delegate void SelectedEventHandler(object sender, DateRangeEventArgs e);
        public event SelectedEventHandler DateSelectedEvent;

        private MonthCalendar monthCalendar;

        public DatePicker()
        {
            monthCalendar = new MonthCalendar();
            monthCalendar.MaxSelectionCount = 1;
            monthCalendar.Location = new Point(0, 0);
            monthCalendar.DateSelected += new DateRangeEventHandler(monthCalendar_DateSelected);
            Controls.Add(monthCalendar);

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            // The form takes the calendar's size, so the popup shows just the month grid with no
            // margin.
            ClientSize = monthCalendar.Size;
        }

        private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (DateSelectedEvent != null)
                DateSelectedEvent(this, e);
            // Handlers have already run by this point, while the form still exists.
            Close();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Close();
        }
    }
}
