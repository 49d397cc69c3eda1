/*
 * Edits the daily part of a recurrence rule, either every N days or every weekday. InitPageDaily
 * fills the controls from a pattern, and SavePageDaily writes them back. Each change in the
 * controls is passed on through the changed callback.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    public class PageDaily : System.Windows.Forms.UserControl
    {
        public PageDaily()
        {
            InitializeComponent();

            this.InitUIString();
        }

        private void InitUIString()
        {
            rdoBtnEvery.Text = Languages.FmtResString("pageDailyrdoBtnEveryText");
            lblDay.Text = Languages.FmtResString("pageDailylblDayText");
            rdoBtnWeekday.Text = Languages.FmtResString("pageDailyrdoBtnWeekdayText");
        }

        public RecurrenceChanged changed = null;

        /// <summary>
        /// 每周一至周五的规则(FREQ=WEEKLY;BYDAY=MO,TU,WE,TH,FR)也显示在这一页
        /// </summary>
        public void InitPageDaily(RecurrencePattern rp)
        {
            // Any weekly frequency selects the weekday option, whatever days its ByDay holds.
            // Otherwise the interval must fit the spinner's range of 1 to 365.
            if (rp.Frequency == FrequencyType.Weekly)
            {
                rdoBtnWeekday.Checked = true;
            }
            else
            {
                rdoBtnEvery.Checked = true;
                numUpDwnDay.Value = rp.Interval;
            }
        }

        public void SavePageDaily(ref RecurrencePattern rp)
        {
            rp.ByDay.Clear();
            rp.ByMonth.Clear();
            rp.ByMonthDay.Clear();
            // This branch sets only Interval and leaves Frequency as it was.
            if (rdoBtnEvery.Checked)
            {
                rp.Interval = (int)numUpDwnDay.Value;
            }
            else
            {
                //每个工作日：按周循环，周一至周五
                rp.Frequency = FrequencyType.Weekly;
                rp.Interval = 1;
                // DayOfWeek values 1 to 5 are Monday to Friday, and each is added with a count of
                // 0.
                for (int i = 1; i <= 5; i++)
                    rp.ByDay.Add(new DaySpecifier((DayOfWeek)i, 0));
            }
        }

        private void numUpDwnDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects the decimal point so the spinner takes whole days only.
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
        private System.Windows.Forms.NumericUpDown numUpDwnDay;
        private System.Windows.Forms.Label lblDay;
        /// <summary>
        /// Only rdoBtnEvery raises page_Changed. Both buttons share one panel, so choosing
        /// rdoBtnWeekday also unchecks rdoBtnEvery, which fires the event.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoBtnWeekday;

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rdoBtnEvery = new System.Windows.Forms.RadioButton();
            this.numUpDwnDay = new System.Windows.Forms.NumericUpDown();
            this.lblDay = new System.Windows.Forms.Label();
            this.rdoBtnWeekday = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoBtnEvery
            // 
            this.rdoBtnEvery.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnEvery.AutoSize = true;
            this.rdoBtnEvery.Checked = true;
            this.rdoBtnEvery.TabIndex = 0;
            this.rdoBtnEvery.TabStop = true;
            this.rdoBtnEvery.CheckedChanged += new System.EventHandler(this.page_Changed);
            // 
            // numUpDwnDay
            // 
            this.numUpDwnDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numUpDwnDay.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.numUpDwnDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnDay.Size = new System.Drawing.Size(50, 20);
            this.numUpDwnDay.TabIndex = 1;
            this.numUpDwnDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnDay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUpDwnDay.ValueChanged += new System.EventHandler(this.page_Changed);
            this.numUpDwnDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnDay_KeyPress);
            // 
            // lblDay
            // 
            this.lblDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDay.AutoSize = true;
            this.lblDay.TabIndex = 2;
            // 
            // rdoBtnWeekday
            // 
            this.rdoBtnWeekday.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnWeekday.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.rdoBtnWeekday, 3);
            this.rdoBtnWeekday.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnEvery, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.numUpDwnDay, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDay, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnWeekday, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PageDaily
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageDaily";
            this.Size = new System.Drawing.Size(440, 78);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
