/*
 * Edits the yearly part of a recurrence rule in one of two forms: a month and a day of that month,
 * or an ordinal weekday within a month. InitPageYearly fills both rows from a pattern and takes
 * anything the pattern lacks from a start date. SavePageYearly writes back only the row whose
 * radio button is checked. The constructor primes the controls from an empty pattern and today's
 * date, and each change in the controls is passed on through the changed callback.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    public class PageYearly : System.Windows.Forms.UserControl
    {
        public PageYearly()
        {
            InitializeComponent();

            this.InitUIString();
            InitPageYearly(new RecurrencePattern(), DateTime.Today);
        }

        private void InitUIString()
        {
            rdoBtnEvery.Text = Languages.FmtResString("pageDailyrdoBtnEveryText");
            rdoBtnThe.Text = Languages.FmtResString("pageMonthlyrdoBtnTheText");
            lblOf.Text = Languages.FmtResString("pageYearlylblOfText");
            string[] months = new string[12];
            // MonthNames has 13 slots, and only the first 12 are copied, so each month list holds
            // 12 entries with index 0 for January.
            Array.Copy(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames, months, 12);
            cboBoxMonth1.Items.AddRange(months);
            cboBoxMonth2.Items.AddRange(months);
            // There are five ordinals, and the last means the final occurrence in the month;
            // SavePageYearly stores that index as -1.
            cboBoxSer.Items.AddRange(new object[]{
                Languages.FmtResString("cboBoxSerFirst"),
                Languages.FmtResString("cboBoxSerSecond"),
                Languages.FmtResString("cboBoxSerThird"),
                Languages.FmtResString("cboBoxSerForth"),
                Languages.FmtResString("cboBoxSerLast")
            });
            cboBoxWeekDay.Items.AddRange(new object[]{
                Languages.FmtResString("WeekSunday"),
                Languages.FmtResString("WeekMonday"),
                Languages.FmtResString("WeekTuesday"),
                Languages.FmtResString("WeekWednesday"),
                Languages.FmtResString("WeekThursday"),
                Languages.FmtResString("WeekFriday"),
                Languages.FmtResString("WeekSaturday")
            });
        }

        public RecurrenceChanged changed = null;

        /// <summary>
        /// 规则中没有的部分取事件开始的日期
        /// </summary>
        public void InitPageYearly(RecurrencePattern rp, iCalDateTime start)
        {
            DateTime date = start.Value;
            int month = rp.ByMonth.Count > 0 ? rp.ByMonth[0] : date.Month;
            cboBoxMonth1.SelectedIndex = month - 1;
            cboBoxMonth2.SelectedIndex = month - 1;
            // A negative month day counts back from the spinner maximum of 31: -1 gives 31 and -2
            // gives 30.
            numUpDwnDay.Value = rp.ByMonthDay.Count > 0 ? (rp.ByMonthDay[0] < 0 ? numUpDwnDay.Maximum + 1 + rp.ByMonthDay[0] : rp.ByMonthDay[0]) : date.Day;
            // The default ordinal is the week of the month that the start day falls in, capped at
            // the fourth. Day 15 gives (15-1)/7 = 2, the third; day 29 gives 4, which is capped to
            // 3.
            cboBoxSer.SelectedIndex = Math.Min((date.Day - 1) / 7, 3);
            cboBoxWeekDay.SelectedIndex = (int)date.DayOfWeek;
            if (rp.ByDay.Count > 0)
            {
                rdoBtnThe.Checked = true;
                // A negative count, or one of 5 or more, selects the last entry. Counts 1 to 4
                // select index count-1, and a count of 0 keeps the default taken from the date.
                if (rp.ByDay[0].Num < 0 || rp.ByDay[0].Num >= cboBoxSer.Items.Count)
                    cboBoxSer.SelectedIndex = cboBoxSer.Items.Count - 1;
                else if (rp.ByDay[0].Num > 0)
                    cboBoxSer.SelectedIndex = rp.ByDay[0].Num - 1;
                cboBoxWeekDay.SelectedIndex = (int)rp.ByDay[0].DayOfWeek;
            }
            else
                rdoBtnEvery.Checked = true;
        }

        public void SavePageYearly(ref RecurrencePattern rp)
        {
            rp.ByDay.Clear();
            rp.ByMonth.Clear();
            rp.ByMonthDay.Clear();
            // Interval is always set to 1, and Frequency is left to the caller.
            rp.Interval = 1;
            if (rdoBtnEvery.Checked)
            {
                rp.ByMonth.Add(cboBoxMonth1.SelectedIndex + 1);
                rp.ByMonthDay.Add((int)numUpDwnDay.Value);
            }
            else
            {
                int num = cboBoxSer.SelectedIndex + 1;
                // The last entry is stored as -1. A second Tuesday of March saves ByDay Tuesday
                // with 2 and ByMonth 3, and a last Tuesday saves -1 instead.
                if (cboBoxSer.SelectedIndex == cboBoxSer.Items.Count - 1)
                    num = -1;
                rp.ByDay.Add(new DaySpecifier((DayOfWeek)cboBoxWeekDay.SelectedIndex, num));
                rp.ByMonth.Add(cboBoxMonth2.SelectedIndex + 1);
            }
        }

        private void numUpDwnDay_KeyPress(object sender, KeyPressEventArgs e)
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
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rdoBtnEvery;
        private System.Windows.Forms.ComboBox cboBoxMonth1;
        private System.Windows.Forms.NumericUpDown numUpDwnDay;
        private System.Windows.Forms.RadioButton rdoBtnThe;
        private System.Windows.Forms.ComboBox cboBoxSer;
        private System.Windows.Forms.ComboBox cboBoxWeekDay;
        private System.Windows.Forms.Label lblOf;
        private System.Windows.Forms.ComboBox cboBoxMonth2;

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoBtnEvery = new System.Windows.Forms.RadioButton();
            this.cboBoxMonth1 = new System.Windows.Forms.ComboBox();
            this.numUpDwnDay = new System.Windows.Forms.NumericUpDown();
            this.rdoBtnThe = new System.Windows.Forms.RadioButton();
            this.cboBoxSer = new System.Windows.Forms.ComboBox();
            this.cboBoxWeekDay = new System.Windows.Forms.ComboBox();
            this.lblOf = new System.Windows.Forms.Label();
            this.cboBoxMonth2 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoBtnEvery, rdoBtnThe
            // 
            this.rdoBtnEvery.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnEvery.AutoSize = true;
            this.rdoBtnEvery.Checked = true;
            this.rdoBtnEvery.TabIndex = 0;
            this.rdoBtnEvery.TabStop = true;
            this.rdoBtnEvery.CheckedChanged += new System.EventHandler(this.page_Changed);
            this.rdoBtnThe.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnThe.AutoSize = true;
            this.rdoBtnThe.TabIndex = 3;
            // 
            // cboBoxMonth1, cboBoxSer, cboBoxWeekDay, cboBoxMonth2
            // 
            foreach (System.Windows.Forms.ComboBox cboBox in new System.Windows.Forms.ComboBox[] { this.cboBoxMonth1, this.cboBoxSer, this.cboBoxWeekDay, this.cboBoxMonth2 })
            {
                cboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
                cboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                cboBox.Size = new System.Drawing.Size(86, 21);
                cboBox.SelectedIndexChanged += new System.EventHandler(this.page_Changed);
            }
            this.cboBoxMonth1.TabIndex = 1;
            this.cboBoxSer.TabIndex = 4;
            this.cboBoxWeekDay.TabIndex = 5;
            this.cboBoxMonth2.TabIndex = 7;
            // 
            // numUpDwnDay
            // 
            this.numUpDwnDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numUpDwnDay.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numUpDwnDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnDay.Size = new System.Drawing.Size(50, 20);
            this.numUpDwnDay.TabIndex = 2;
            this.numUpDwnDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnDay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnDay.ValueChanged += new System.EventHandler(this.page_Changed);
            this.numUpDwnDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnDay_KeyPress);
            // 
            // lblOf
            // 
            this.lblOf.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOf.AutoSize = true;
            this.lblOf.TabIndex = 6;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            for (int i = 1; i < 6; i++)
                this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnEvery, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxMonth1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.numUpDwnDay, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnThe, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxSer, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxWeekDay, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblOf, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxMonth2, 5, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PageYearly
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageYearly";
            this.Size = new System.Drawing.Size(440, 78);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
