/*
 * Edits the weekly part of a recurrence rule: a week interval and a set of weekdays.
 * InitPageWeekly copies a pattern into the controls, and SavePageWeekly writes them back. TickWeek
 * and ClearAllChecked let the caller preset the days. Each change in the controls is passed on
 * through the changed callback.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    public class PageWeekly : System.Windows.Forms.UserControl
    {
        //按DayOfWeek排列：周日至周六
        private CheckBox[] ckBoxDays = new CheckBox[7];

        public PageWeekly()
        {
            InitializeComponent();

            this.InitUIString();
        }

        private void InitUIString()
        {
            lblEvery.Text = Languages.FmtResString("pageWeeklylblEveryText");
            lblWeek.Text = Languages.FmtResString("pageWeeklylblWeekText");
            string[] names = { "WeekSunday", "WeekMonday", "WeekTuesday", "WeekWednesday", "WeekThursday", "WeekFriday", "WeekSaturday" };
            for (int i = 0; i < 7; i++)
                ckBoxDays[i].Text = Languages.FmtResString(names[i]);
        }

        public RecurrenceChanged changed = null;

        public void ClearAllChecked()
        {
            foreach (CheckBox ckBox in ckBoxDays)
                ckBox.Checked = false;
        }

        /// <summary>
        /// 勾选事件开始的那一天
        /// </summary>
        public void TickWeek(DayOfWeek day)
        {
            ckBoxDays[(int)day].Checked = true;
        }

        public void InitPageWeekly(RecurrencePattern rp)
        {
            // The interval must fit the spinner's range of 1 to 52.
            numUpDwnWeek.Value = rp.Interval;
            // A day is ticked when any ByDay entry names it, whatever that entry's count.
            for (int i = 0; i < 7; i++)
                ckBoxDays[i].Checked = rp.ByDay.Exists(ds => (int)ds.DayOfWeek == i);
        }

        public void SavePageWeekly(ref RecurrencePattern rp)
        {
            rp.ByDay.Clear();
            rp.ByMonth.Clear();
            rp.ByMonthDay.Clear();
            rp.Interval = (int)numUpDwnWeek.Value;
            // Each ticked box adds its day with a count of 0. Monday and Wednesday at interval 2
            // give Interval 2 and ByDay Monday, Wednesday; with no box ticked, ByDay stays empty.
            for (int i = 0; i < 7; i++)
            {
                if (ckBoxDays[i].Checked)
                    rp.ByDay.Add(new DaySpecifier((DayOfWeek)i, 0));
            }
        }

        private void numUpDwnWeek_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
                e.Handled = true;
        }

        private void page_Changed(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        #region Component Designer generated code
        private System.Windows.Forms.Label lblEvery;
        private System.Windows.Forms.NumericUpDown numUpDwnWeek;
        private System.Windows.Forms.Label lblWeek;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        private void InitializeComponent()
        {
            this.lblEvery = new System.Windows.Forms.Label();
            this.numUpDwnWeek = new System.Windows.Forms.NumericUpDown();
            this.lblWeek = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnWeek)).BeginInit();
            this.SuspendLayout();
            // 
            // lblEvery
            // 
            this.lblEvery.AutoSize = true;
            this.lblEvery.Location = new System.Drawing.Point(25, 10);
            // 
            // numUpDwnWeek
            // 
            this.numUpDwnWeek.Location = new System.Drawing.Point(90, 7);
            this.numUpDwnWeek.Maximum = new decimal(new int[] { 52, 0, 0, 0 });
            this.numUpDwnWeek.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnWeek.Size = new System.Drawing.Size(50, 20);
            this.numUpDwnWeek.TabIndex = 0;
            this.numUpDwnWeek.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnWeek.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnWeek.ValueChanged += new System.EventHandler(this.page_Changed);
            this.numUpDwnWeek.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnWeek_KeyPress);
            // 
            // lblWeek
            // 
            this.lblWeek.AutoSize = true;
            this.lblWeek.Location = new System.Drawing.Point(146, 10);
            // 
            // flowLayoutPanel1：星期的勾选框，放不下时换行
            // 
            for (int i = 0; i < 7; i++)
            {
                this.ckBoxDays[i] = new System.Windows.Forms.CheckBox();
                this.ckBoxDays[i].AutoSize = true;
                this.ckBoxDays[i].TabIndex = i + 1;
                this.ckBoxDays[i].CheckedChanged += new System.EventHandler(this.page_Changed);
                this.flowLayoutPanel1.Controls.Add(this.ckBoxDays[i]);
            }
            this.flowLayoutPanel1.Location = new System.Drawing.Point(22, 36);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(415, 70);
            // 
            // PageWeekly
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblEvery);
            this.Controls.Add(this.numUpDwnWeek);
            this.Controls.Add(this.lblWeek);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "PageWeekly";
            this.Size = new System.Drawing.Size(440, 110);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnWeek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
