/*
 * A WinForms user control edits the monthly part of an iCalendar recurrence pattern. It offers
 * either a fixed day of the month or an ordinal weekday such as the last Friday, and each choice
 * has its own month interval. InitPageMonthly copies a RecurrencePattern into the controls, and
 * SavePageMonthly writes the controls back into it. Edits to the numeric inputs and combo boxes,
 * and toggling the day radio button, raise the public changed delegate. The constructor localizes
 * the text and, for Chinese, moves controls to other table cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DDay.iCal;
using DDay.iCal.DataTypes;

namespace DesktopiCalendar.GUI
{
    //循环规则页面的内容改变
    public delegate void RecurrenceChanged(object sender, EventArgs e);

    public class PageMonthly : System.Windows.Forms.UserControl
    {
        public PageMonthly()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.InitUIString();
            // InitUIString must run first so both lists are filled and index 0 exists; this
            // defaults the ordinal form to the first Sunday. changed is still null here, so the
            // SelectedIndexChanged events this raises go nowhere.
            this.cboBoxSer.SelectedIndex = 0;
            this.cboBoxWeekDay.SelectedIndex = 0;

            // For Chinese, rdoBtnThe and lblOf2 take other resource strings, and existing controls
            // are re-added at new column and row positions so the phrase follows Chinese word
            // order; lblMonth2 is hidden instead.
            if (Languages.CurrentLanguage == "Chinese")
            {
                rdoBtnThe.Text = Languages.FmtResString("pageMonthlyrdoBtnDayText");
                lblOf2.Text = Languages.FmtResString("pageMonthlyrdoBtnTheText");

                this.lblMonth2.Visible = false;

                this.tableLayoutPanel1.Controls.Add(this.numUpDwnMonth1, 2, 0);

                this.tableLayoutPanel1.Controls.Add(this.lblOf1, 3, 0);

                this.tableLayoutPanel1.Controls.Add(this.numUpDwnDay, 5, 0);

                this.tableLayoutPanel1.Controls.Add(this.numUpDwnMonth2, 2, 1);

                this.tableLayoutPanel1.Controls.Add(this.lblOf2, 3, 1);

                this.tableLayoutPanel1.Controls.Add(this.cboBoxSer, 5, 1);

                this.tableLayoutPanel1.Controls.Add(this.cboBoxWeekDay, 8, 1);
            }
        }

        private void InitUIString()
        {
            rdoBtnDay.Text = Languages.FmtResString("pageMonthlyrdoBtnDayText");
            rdoBtnThe.Text = Languages.FmtResString("pageMonthlyrdoBtnTheText");
            lblOf1.Text = Languages.FmtResString("pageMonthlylblOf1");
            lblMonth1.Text = Languages.FmtResString("pageMonthlylblMonth1");
            // Item order is load-bearing: indices 0 to 3 stand for ordinals 1 to 4, and the last
            // index (4) stands for -1, the last occurrence in the month.
            this.cboBoxSer.Items.Clear();
            this.cboBoxSer.Items.AddRange(new object[]{
				Languages.FmtResString("cboBoxSerFirst"),
				Languages.FmtResString("cboBoxSerSecond"),
				Languages.FmtResString("cboBoxSerThird"),
				Languages.FmtResString("cboBoxSerForth"),
				Languages.FmtResString("cboBoxSerLast")
			});
            // Sunday comes first so each index equals its System.DayOfWeek value (Sunday = 0 …
            // Saturday = 6), which both the read and save code cast directly.
            this.cboBoxWeekDay.Items.Clear();
            this.cboBoxWeekDay.Items.AddRange(new object[] 
			{
							Languages.FmtResString("WeekSunday"),
							Languages.FmtResString("WeekMonday"),
							Languages.FmtResString("WeekTuesday"),
							Languages.FmtResString("WeekWednesday"),
							Languages.FmtResString("WeekThursday"),
							Languages.FmtResString("WeekFriday"),
							Languages.FmtResString("WeekSaturday")
						});
            lblOf2.Text = Languages.FmtResString("pageMonthlylblOf1");
            lblMonth2.Text = Languages.FmtResString("pageMonthlylblMonth1");
        }

        /// <summary>
        /// Null until a host assigns it; every handler below checks for null before invoking.
        /// </summary>
        public RecurrenceChanged changed = null;

        public void InitPageMonthly(RecurrencePattern rp)
        {
            // A month-day rule wins over a weekday rule; if both lists are empty, the controls
            // keep their current values.
            if (rp.ByMonthDay.Count > 0)
            {
                rdoBtnDay.Checked = true;
                // Negative days count back from Maximum (31), so -1 becomes 31 + 1 - 1 = 31 and -2
                // becomes 30.
                numUpDwnDay.Value = rp.ByMonthDay[0] < 0 ? numUpDwnDay.Maximum + 1 + rp.ByMonthDay[0] : rp.ByMonthDay[0]; //负数从月末倒数
                // The interval is capped at the control's Maximum of 30, so an interval of 36
                // shows as 30.
                numUpDwnMonth1.Value = Math.Min(numUpDwnMonth1.Maximum, rp.Interval);
            }
            else if (rp.ByDay.Count > 0)
            {
                rdoBtnThe.Checked = true;
                // A negative Num, or one of 5 or more, selects "last"; otherwise Num 2 maps to
                // index 1, "second".
                if (rp.ByDay[0].Num < 0 || rp.ByDay[0].Num >= cboBoxSer.Items.Count)
                    cboBoxSer.SelectedIndex = cboBoxSer.Items.Count - 1;
                else
                    cboBoxSer.SelectedIndex = rp.ByDay[0].Num - 1;
                cboBoxWeekDay.SelectedIndex = (int)rp.ByDay[0].DayOfWeek;
                numUpDwnMonth2.Value = Math.Min(numUpDwnMonth2.Maximum, rp.Interval);
            }
        }

        /// <summary>
        /// The pattern is changed in place. ByDay, ByMonth and ByMonthDay are all cleared, so only
        /// the selected form remains; Frequency is left as it is.
        /// </summary>
        public void SavePageMonthly(ref RecurrencePattern rp)
        {
            rp.ByDay.Clear();
            rp.ByMonth.Clear();
            rp.ByMonthDay.Clear();
            if (rdoBtnDay.Checked)
            {
                rp.ByMonthDay.Add((int)numUpDwnDay.Value);
                rp.Interval = (int)numUpDwnMonth1.Value;
            }
            else
            {
                // Index 2 gives num 3 (third). The last index gives -1 instead of 5, so "last" is
                // stored as the final occurrence in the month.
                int num = cboBoxSer.SelectedIndex + 1;
                if (cboBoxSer.SelectedIndex == cboBoxSer.Items.Count - 1)
                    num = -1;
                rp.ByDay.Add(new DaySpecifier((DayOfWeek)cboBoxWeekDay.SelectedIndex, num));
                rp.Interval = (int)numUpDwnMonth2.Value;
            }
        }
        /// <summary>
        /// Blocks typing a decimal point, so the day and interval fields accept whole numbers only.
        /// </summary>
        private void numUpDwnDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
                e.Handled = true;
        }

        private void numUpDwnMonth1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
                e.Handled = true;
        }

        private void numUpDwnMonth2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
                e.Handled = true;
        }

        /// <summary>
        /// Only rdoBtnDay has this handler. Both radio buttons sit in the same panel, so checking
        /// rdoBtnThe unchecks rdoBtnDay, and switching in either direction passes through here.
        /// </summary>
        private void rdoBtnDay_CheckedChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        private void numUpDwnDay_ValueChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        private void numUpDwnMonth1_ValueChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        private void cboBoxSer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        private void cboBoxWeekDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }

        private void numUpDwnMonth2_ValueChanged(object sender, EventArgs e)
        {
            if (changed != null)
                changed(sender, e);
        }
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        #region Component Designer generated code
        private System.Windows.Forms.RadioButton rdoBtnDay;
        /// <summary>
        /// The designer sets numUpDwnDay to the range 1 to 31, and both month-interval inputs to 1
        /// to 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numUpDwnDay;
        private System.Windows.Forms.Label lblOf1;
        private System.Windows.Forms.NumericUpDown numUpDwnMonth1;
        private System.Windows.Forms.Label lblMonth1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox cboBoxSer;
        private System.Windows.Forms.RadioButton rdoBtnThe;
        private System.Windows.Forms.Label lblOf2;
        private System.Windows.Forms.ComboBox cboBoxWeekDay;
        private System.Windows.Forms.Label lblMonth2;
        private System.Windows.Forms.NumericUpDown numUpDwnMonth2;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdoBtnDay = new System.Windows.Forms.RadioButton();
            this.numUpDwnDay = new System.Windows.Forms.NumericUpDown();
            this.lblOf1 = new System.Windows.Forms.Label();
            this.numUpDwnMonth1 = new System.Windows.Forms.NumericUpDown();
            this.lblMonth1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cboBoxSer = new System.Windows.Forms.ComboBox();
            this.rdoBtnThe = new System.Windows.Forms.RadioButton();
            this.lblOf2 = new System.Windows.Forms.Label();
            this.cboBoxWeekDay = new System.Windows.Forms.ComboBox();
            this.lblMonth2 = new System.Windows.Forms.Label();
            this.numUpDwnMonth2 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnMonth1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnMonth2)).BeginInit();
            this.SuspendLayout();
            // 
            // rdoBtnDay
            // 
            this.rdoBtnDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnDay.AutoSize = true;
            this.rdoBtnDay.Checked = true;
            this.rdoBtnDay.Location = new System.Drawing.Point(28, 11);
            this.rdoBtnDay.Name = "rdoBtnDay";
            this.rdoBtnDay.Size = new System.Drawing.Size(44, 17);
            this.rdoBtnDay.TabIndex = 0;
            this.rdoBtnDay.TabStop = true;
            this.rdoBtnDay.Text = "Day";
            this.rdoBtnDay.UseVisualStyleBackColor = true;
            this.rdoBtnDay.CheckedChanged += new System.EventHandler(this.rdoBtnDay_CheckedChanged);
            // 
            // numUpDwnDay
            // 
            this.numUpDwnDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numUpDwnDay.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numUpDwnDay.Location = new System.Drawing.Point(78, 9);
            this.numUpDwnDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numUpDwnDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnDay.Name = "numUpDwnDay";
            this.numUpDwnDay.Size = new System.Drawing.Size(60, 20);
            this.numUpDwnDay.TabIndex = 2;
            this.numUpDwnDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnDay.ValueChanged += new System.EventHandler(this.numUpDwnDay_ValueChanged);
            this.numUpDwnDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnDay_KeyPress);
            // 
            // lblOf1
            // 
            this.lblOf1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOf1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblOf1, 2);
            this.lblOf1.Location = new System.Drawing.Point(144, 13);
            this.lblOf1.Name = "lblOf1";
            this.lblOf1.Size = new System.Drawing.Size(48, 13);
            this.lblOf1.TabIndex = 3;
            this.lblOf1.Text = "of every";
            // 
            // numUpDwnMonth1
            // 
            this.numUpDwnMonth1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.numUpDwnMonth1, 2);
            this.numUpDwnMonth1.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numUpDwnMonth1.Location = new System.Drawing.Point(198, 9);
            this.numUpDwnMonth1.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numUpDwnMonth1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnMonth1.Name = "numUpDwnMonth1";
            this.numUpDwnMonth1.Size = new System.Drawing.Size(50, 20);
            this.numUpDwnMonth1.TabIndex = 4;
            this.numUpDwnMonth1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnMonth1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnMonth1.ValueChanged += new System.EventHandler(this.numUpDwnMonth1_ValueChanged);
            this.numUpDwnMonth1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnMonth1_KeyPress);
            // 
            // lblMonth1
            // 
            this.lblMonth1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMonth1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblMonth1, 3);
            this.lblMonth1.Location = new System.Drawing.Point(254, 13);
            this.lblMonth1.Name = "lblMonth1";
            this.lblMonth1.Size = new System.Drawing.Size(50, 13);
            this.lblMonth1.TabIndex = 5;
            this.lblMonth1.Text = "month(s)";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnDay, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.numUpDwnDay, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblOf1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxSer, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.rdoBtnThe, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblOf2, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMonth1, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.numUpDwnMonth1, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboBoxWeekDay, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMonth2, 9, 1);
            this.tableLayoutPanel1.Controls.Add(this.numUpDwnMonth2, 8, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(440, 78);
            this.tableLayoutPanel1.TabIndex = 11;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // cboBoxSer
            // 
            this.cboBoxSer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.cboBoxSer, 2);
            this.cboBoxSer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxSer.FormattingEnabled = true;
            this.cboBoxSer.Location = new System.Drawing.Point(78, 48);
            this.cboBoxSer.Name = "cboBoxSer";
            this.cboBoxSer.Size = new System.Drawing.Size(66, 21);
            this.cboBoxSer.TabIndex = 6;
            this.cboBoxSer.SelectedIndexChanged += new System.EventHandler(this.cboBoxSer_SelectedIndexChanged);
            // 
            // rdoBtnThe
            // 
            this.rdoBtnThe.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoBtnThe.AutoSize = true;
            this.rdoBtnThe.Location = new System.Drawing.Point(28, 50);
            this.rdoBtnThe.Name = "rdoBtnThe";
            this.rdoBtnThe.Size = new System.Drawing.Size(43, 17);
            this.rdoBtnThe.TabIndex = 1;
            this.rdoBtnThe.Text = "The";
            this.rdoBtnThe.UseVisualStyleBackColor = true;
            // 
            // lblOf2
            // 
            this.lblOf2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOf2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblOf2, 2);
            this.lblOf2.Location = new System.Drawing.Point(223, 52);
            this.lblOf2.Name = "lblOf2";
            this.lblOf2.Size = new System.Drawing.Size(48, 13);
            this.lblOf2.TabIndex = 8;
            this.lblOf2.Text = "of every";
            // 
            // cboBoxWeekDay
            // 
            this.cboBoxWeekDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel1.SetColumnSpan(this.cboBoxWeekDay, 2);
            this.cboBoxWeekDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxWeekDay.FormattingEnabled = true;
            this.cboBoxWeekDay.Location = new System.Drawing.Point(150, 48);
            this.cboBoxWeekDay.Name = "cboBoxWeekDay";
            this.cboBoxWeekDay.Size = new System.Drawing.Size(66, 21);
            this.cboBoxWeekDay.TabIndex = 7;
            this.cboBoxWeekDay.SelectedIndexChanged += new System.EventHandler(this.cboBoxWeekDay_SelectedIndexChanged);
            // 
            // lblMonth2
            // 
            this.lblMonth2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMonth2.AutoSize = true;
            this.lblMonth2.Location = new System.Drawing.Point(333, 52);
            this.lblMonth2.Name = "lblMonth2";
            this.lblMonth2.Size = new System.Drawing.Size(50, 13);
            this.lblMonth2.TabIndex = 10;
            this.lblMonth2.Text = "month(s)";
            // 
            // numUpDwnMonth2
            // 
            this.numUpDwnMonth2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numUpDwnMonth2.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.numUpDwnMonth2.Location = new System.Drawing.Point(277, 48);
            this.numUpDwnMonth2.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numUpDwnMonth2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnMonth2.Name = "numUpDwnMonth2";
            this.numUpDwnMonth2.Size = new System.Drawing.Size(50, 20);
            this.numUpDwnMonth2.TabIndex = 9;
            this.numUpDwnMonth2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUpDwnMonth2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUpDwnMonth2.ValueChanged += new System.EventHandler(this.numUpDwnMonth2_ValueChanged);
            this.numUpDwnMonth2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numUpDwnMonth2_KeyPress);
            // 
            // PageMonthly
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageMonthly";
            this.Size = new System.Drawing.Size(440, 78);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnMonth1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDwnMonth2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
