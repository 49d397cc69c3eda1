/*
 * A WinForms user control that shows general calendar options as check boxes, plus a path to a
 * reminder sound. SetAttribute copies a GeneralSetting into the controls, and GetAttribute builds
 * a new GeneralSetting from whatever they show now. The constructor creates the controls first and
 * then replaces their captions with localized strings. Edits are tracked only after SetAttribute
 * has run: from then on, any change to a check box or to the sound path sets Changed and calls
 * OnChanged. The browse button fills the sound path from a file dialog filtered to .wav files.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public class UctrlGeneralSetting : UserControl
    {
        #region 字段

        /// <summary>
        /// Called with no arguments after each tracked edit. When it is null, only the Changed flag
        /// records the edit.
        /// </summary>
        public SettingChanged OnChanged;

        #region 变量

        /// <summary>
        /// Becomes true on the first tracked edit and is never reset anywhere in this class.
        /// </summary>
        public bool Changed = false;
        private System.Windows.Forms.GroupBox gBoxGeneral;
        private System.Windows.Forms.Label lblSound;
        private System.Windows.Forms.CheckBox ckBoxFirstDayOfWeek;
        private System.Windows.Forms.CheckBox ckBoxHourlyTimeAnnouncement;
        private System.Windows.Forms.CheckBox ckBoxRunAtStartup;
        private System.Windows.Forms.GroupBox gBoxDisplay;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.TextBox txtBoxReminderWav;
        private System.Windows.Forms.CheckBox ckBoxDispalyWeather;
        private System.Windows.Forms.CheckBox ckBoxDisplayEvent;
        private System.Windows.Forms.CheckBox ckBoxDisplayTodo;
        private System.Windows.Forms.CheckBox checkBoxUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBoxSidebarMode;
        private System.Windows.Forms.CheckBox checkBoxTraditional;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxHide;
        private System.Windows.Forms.CheckBox ckBoxDispalyCalendar;
        #endregion

        #endregion

        public UctrlGeneralSetting()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the controls do not exist before it. It
            // overwrites most designer captions, but checkBoxHide, checkBoxSidebarMode and
            // ckBoxDispalyCalendar keep their designer text.
            InitUIString();
        }

        #region 方法

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.gBoxGeneral.Text = Languages.FmtResString("uctrlGeneralSettinggBoxGeneral");
            this.checkBoxUpdate.Text = Languages.FmtResString("uctrlGeneralSettingCheckBoxUpdateText");
            this.checkBoxTraditional.Text = Languages.FmtResString("uctrlGeneralSettingCheckBoxTraditional");
            this.lblSound.Text = Languages.FmtResString("uctrlGeneralSettinglblSoundText");
            this.ckBoxFirstDayOfWeek.Text = Languages.FmtResString("uctrlGeneralSettingckBoxFirstDayOfWeekText");
            this.ckBoxHourlyTimeAnnouncement.Text = Languages.FmtResString("uctrlGeneralSettingckBoxHourlyTimeAnnouncementText");
            this.ckBoxRunAtStartup.Text = Languages.FmtResString("uctrlGeneralSettingckBoxRunAtStartupText");
            this.gBoxDisplay.Text = Languages.FmtResString("uctrlGeneralSettinggBoxDisplayText");
            this.ckBoxDisplayTodo.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDisplayTodoText");
            this.ckBoxDispalyWeather.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDispalyWeatherText");
            this.ckBoxDisplayEvent.Text = Languages.FmtResString("uctrlGeneralSettingckBoxDisplayEventText");
            this.groupBox1.Text = Languages.FmtResString("uctrlGeneralSettingGroupBox1");
        }

        /// <summary>
        /// 设置控件属性
        /// </summary>
        public void SetAttribute(GeneralSetting settings)
        {
            //通用设置
            this.ckBoxRunAtStartup.Checked = settings.RunAtStartup;
            this.ckBoxHourlyTimeAnnouncement.Checked = settings.HourlyTimeAnnouncement;
            // Only the value 0 ticks the box. Any other value, for example 6, leaves it unticked,
            // and GetAttribute will then write back 1.
            this.ckBoxFirstDayOfWeek.Checked = settings.FirstDayofWeek == 0;
            this.checkBoxHide.Checked = settings.AutoHide;
            this.checkBoxSidebarMode.Checked = settings.SidebarMode;
            this.checkBoxTraditional.Checked = settings.ShowTraditional;
            this.txtBoxReminderWav.Text = settings.ReminderWav;
            this.ckBoxDisplayEvent.Checked = settings.DisplayEvent;
            this.ckBoxDispalyWeather.Checked = settings.DisplayWeather;
            this.ckBoxDisplayTodo.Checked = settings.DisplayTodo;
            this.ckBoxDispalyCalendar.Checked = settings.DisplayCalendar;
            this.checkBoxUpdate.Checked = settings.CheckUpdate;

            // Handlers are attached only after all values are assigned, so loading settings does
            // not count as an edit. Each call to SetAttribute subscribes again, so after two calls
            // a single edit runs CheckedChanged twice.
            this.ckBoxRunAtStartup.CheckedChanged += CheckedChanged;
            this.ckBoxHourlyTimeAnnouncement.CheckedChanged += CheckedChanged;
            this.ckBoxFirstDayOfWeek.CheckedChanged += CheckedChanged;
            this.checkBoxSidebarMode.CheckedChanged += CheckedChanged;
            this.checkBoxTraditional.CheckedChanged += CheckedChanged;
            // The text box shares the check-box handler. Every keystroke, and every path chosen
            // through the browse button, counts as an edit.
            this.txtBoxReminderWav.TextChanged += CheckedChanged;
            this.ckBoxDisplayEvent.CheckedChanged += CheckedChanged;
            this.checkBoxUpdate.CheckedChanged += CheckedChanged;
            this.checkBoxHide.CheckedChanged += CheckedChanged;
            this.ckBoxDispalyWeather.CheckedChanged += CheckedChanged;
            this.ckBoxDisplayTodo.CheckedChanged += CheckedChanged;
            this.ckBoxDispalyCalendar.CheckedChanged += CheckedChanged;
        }

        /// <summary>
        /// Shared handler for all tracked controls. It ignores sender, so a caller learns only that
        /// something changed, not which control changed.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            Changed = true;
            if (OnChanged != null)
                OnChanged();
        }

        /// <summary>
        /// 获取控件属性
        /// </summary>
        public GeneralSetting GetAttribute()
        {
            // Starts from a fresh instance. Members not assigned below keep whatever a new
            // GeneralSetting holds, so they are not carried over from the object passed to
            // SetAttribute.
            GeneralSetting settings = new GeneralSetting();
            settings.RunAtStartup = ckBoxRunAtStartup.Checked;
            settings.HourlyTimeAnnouncement = ckBoxHourlyTimeAnnouncement.Checked;
            // Both fields come from the one check box, which keeps them in agreement. Ticked gives
            // 0 and true; unticked gives 1 and false.
            if (ckBoxFirstDayOfWeek.Checked)
            {
                settings.FirstDayofWeek = 0;
                settings.IsStartFromSunday = true;
            }
            else
            {
                settings.FirstDayofWeek = 1;
                settings.IsStartFromSunday = false;
            }
            // Several of these controls, such as checkBoxSidebarMode, checkBoxHide and everything
            // in gBoxDisplay, are hidden by the designer. Their values still pass unchanged from
            // SetAttribute to this method, because the user cannot alter them.
            settings.SidebarMode = this.checkBoxSidebarMode.Checked;
            settings.ShowTraditional = this.checkBoxTraditional.Checked;
            settings.ReminderWav = txtBoxReminderWav.Text;
            settings.AutoHide = checkBoxHide.Checked;
            settings.DisplayEvent = this.ckBoxDisplayEvent.Checked;
            settings.DisplayWeather = this.ckBoxDispalyWeather.Checked;
            settings.DisplayTodo = this.ckBoxDisplayTodo.Checked;
            settings.DisplayCalendar = this.ckBoxDispalyCalendar.Checked;
            settings.CheckUpdate = this.checkBoxUpdate.Checked;
            return settings;
        }
        #endregion

        #region 事件
        private void btnBrowser_Click(object sender, EventArgs e)
        {
            // Choosing Cancel leaves the current path untouched. The dialog is disposed once it
            // has been shown.
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Sound File(*.wav)|*.wav";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                this.txtBoxReminderWav.Text = fd.FileName;
            }
            fd.Dispose();
        }

        #endregion

        #region 用户代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose. The base call then
            // completes disposal of the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            gBoxGeneral = new System.Windows.Forms.GroupBox();
            checkBoxHide = new System.Windows.Forms.CheckBox();
            checkBoxTraditional = new System.Windows.Forms.CheckBox();
            checkBoxSidebarMode = new System.Windows.Forms.CheckBox();
            checkBoxUpdate = new System.Windows.Forms.CheckBox();
            ckBoxFirstDayOfWeek = new System.Windows.Forms.CheckBox();
            ckBoxRunAtStartup = new System.Windows.Forms.CheckBox();
            btnBrowser = new System.Windows.Forms.Button();
            txtBoxReminderWav = new System.Windows.Forms.TextBox();
            lblSound = new System.Windows.Forms.Label();
            ckBoxHourlyTimeAnnouncement = new System.Windows.Forms.CheckBox();
            gBoxDisplay = new System.Windows.Forms.GroupBox();
            ckBoxDispalyCalendar = new System.Windows.Forms.CheckBox();
            ckBoxDisplayTodo = new System.Windows.Forms.CheckBox();
            ckBoxDispalyWeather = new System.Windows.Forms.CheckBox();
            ckBoxDisplayEvent = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            gBoxGeneral.SuspendLayout();
            gBoxDisplay.SuspendLayout();
            groupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // gBoxGeneral
            // 
            gBoxGeneral.Controls.Add(checkBoxHide);
            gBoxGeneral.Controls.Add(checkBoxTraditional);
            gBoxGeneral.Controls.Add(checkBoxSidebarMode);
            gBoxGeneral.Controls.Add(checkBoxUpdate);
            gBoxGeneral.Controls.Add(ckBoxFirstDayOfWeek);
            gBoxGeneral.Controls.Add(ckBoxRunAtStartup);
            gBoxGeneral.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            gBoxGeneral.Location = new System.Drawing.Point(5, 5);
            gBoxGeneral.Margin = new System.Windows.Forms.Padding(5);
            gBoxGeneral.Name = "gBoxGeneral";
            gBoxGeneral.Padding = new System.Windows.Forms.Padding(5);
            gBoxGeneral.Size = new System.Drawing.Size(688, 153);
            gBoxGeneral.TabIndex = 0;
            gBoxGeneral.TabStop = false;
            gBoxGeneral.Text = "General";
            // 
            // checkBoxHide
            // 
            checkBoxHide.AutoSize = true;
            checkBoxHide.Location = new System.Drawing.Point(13, 133);
            checkBoxHide.Margin = new System.Windows.Forms.Padding(5);
            checkBoxHide.Name = "checkBoxHide";
            checkBoxHide.Size = new System.Drawing.Size(133, 34);
            checkBoxHide.TabIndex = 8;
            checkBoxHide.Text = "自动隐藏";
            checkBoxHide.UseVisualStyleBackColor = true;
            checkBoxHide.Visible = false;
            // 
            // checkBoxTraditional
            // 
            checkBoxTraditional.AutoSize = true;
            checkBoxTraditional.Location = new System.Drawing.Point(13, 87);
            checkBoxTraditional.Margin = new System.Windows.Forms.Padding(5);
            checkBoxTraditional.Name = "checkBoxTraditional";
            checkBoxTraditional.Size = new System.Drawing.Size(133, 34);
            checkBoxTraditional.TabIndex = 7;
            checkBoxTraditional.Text = "显示农历";
            checkBoxTraditional.UseVisualStyleBackColor = true;
            // 
            // checkBoxSidebarMode
            // 
            checkBoxSidebarMode.AutoSize = true;
            checkBoxSidebarMode.Location = new System.Drawing.Point(301, 133);
            checkBoxSidebarMode.Margin = new System.Windows.Forms.Padding(5);
            checkBoxSidebarMode.Name = "checkBoxSidebarMode";
            checkBoxSidebarMode.Size = new System.Drawing.Size(155, 34);
            checkBoxSidebarMode.TabIndex = 6;
            checkBoxSidebarMode.Text = "侧边栏模式";
            checkBoxSidebarMode.UseVisualStyleBackColor = true;
            checkBoxSidebarMode.Visible = false;
            // 
            // checkBoxUpdate
            // 
            checkBoxUpdate.AutoSize = true;
            checkBoxUpdate.Location = new System.Drawing.Point(301, 87);
            checkBoxUpdate.Margin = new System.Windows.Forms.Padding(5);
            checkBoxUpdate.Name = "checkBoxUpdate";
            checkBoxUpdate.Size = new System.Drawing.Size(199, 34);
            checkBoxUpdate.TabIndex = 5;
            checkBoxUpdate.Text = "启动时检查更新";
            checkBoxUpdate.UseVisualStyleBackColor = true;
            // 
            // ckBoxFirstDayOfWeek
            // 
            ckBoxFirstDayOfWeek.AutoSize = true;
            ckBoxFirstDayOfWeek.Location = new System.Drawing.Point(13, 40);
            ckBoxFirstDayOfWeek.Margin = new System.Windows.Forms.Padding(5);
            ckBoxFirstDayOfWeek.Name = "ckBoxFirstDayOfWeek";
            ckBoxFirstDayOfWeek.Size = new System.Drawing.Size(155, 34);
            ckBoxFirstDayOfWeek.TabIndex = 2;
            ckBoxFirstDayOfWeek.Text = "周日为首日";
            ckBoxFirstDayOfWeek.UseVisualStyleBackColor = true;
            // 
            // ckBoxRunAtStartup
            // 
            ckBoxRunAtStartup.AutoSize = true;
            ckBoxRunAtStartup.Location = new System.Drawing.Point(301, 40);
            ckBoxRunAtStartup.Margin = new System.Windows.Forms.Padding(5);
            ckBoxRunAtStartup.Name = "ckBoxRunAtStartup";
            ckBoxRunAtStartup.Size = new System.Drawing.Size(155, 34);
            ckBoxRunAtStartup.TabIndex = 0;
            ckBoxRunAtStartup.Text = "随系统启动";
            ckBoxRunAtStartup.UseVisualStyleBackColor = true;
            // 
            // btnBrowser
            // 
            btnBrowser.Anchor = System.Windows.Forms.AnchorStyles.Left;
            btnBrowser.Location = new System.Drawing.Point(531, 64);
            btnBrowser.Margin = new System.Windows.Forms.Padding(5);
            btnBrowser.Name = "btnBrowser";
            btnBrowser.Size = new System.Drawing.Size(67, 43);
            btnBrowser.TabIndex = 4;
            btnBrowser.Text = "...";
            btnBrowser.UseVisualStyleBackColor = true;
            btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // txtBoxReminderWav
            // 
            txtBoxReminderWav.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtBoxReminderWav.Location = new System.Drawing.Point(184, 70);
            txtBoxReminderWav.Margin = new System.Windows.Forms.Padding(5);
            txtBoxReminderWav.MaxLength = 258;
            txtBoxReminderWav.Name = "txtBoxReminderWav";
            txtBoxReminderWav.Size = new System.Drawing.Size(337, 31);
            txtBoxReminderWav.TabIndex = 3;
            // 
            // lblSound
            // 
            lblSound.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSound.AutoSize = true;
            lblSound.Location = new System.Drawing.Point(5, 73);
            lblSound.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblSound.Name = "lblSound";
            lblSound.Size = new System.Drawing.Size(169, 25);
            lblSound.TabIndex = 3;
            lblSound.Text = "Reminder sound";
            // 
            // ckBoxHourlyTimeAnnouncement
            // 
            ckBoxHourlyTimeAnnouncement.Anchor = System.Windows.Forms.AnchorStyles.Left;
            ckBoxHourlyTimeAnnouncement.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(ckBoxHourlyTimeAnnouncement, 3);
            ckBoxHourlyTimeAnnouncement.Location = new System.Drawing.Point(5, 14);
            ckBoxHourlyTimeAnnouncement.Margin = new System.Windows.Forms.Padding(5);
            ckBoxHourlyTimeAnnouncement.Name = "ckBoxHourlyTimeAnnouncement";
            ckBoxHourlyTimeAnnouncement.Size = new System.Drawing.Size(300, 29);
            ckBoxHourlyTimeAnnouncement.TabIndex = 1;
            ckBoxHourlyTimeAnnouncement.Text = "Hourly time announcement";
            ckBoxHourlyTimeAnnouncement.UseVisualStyleBackColor = true;
            // 
            // gBoxDisplay
            // 
            gBoxDisplay.Controls.Add(ckBoxDispalyCalendar);
            gBoxDisplay.Controls.Add(ckBoxDisplayTodo);
            gBoxDisplay.Controls.Add(ckBoxDispalyWeather);
            gBoxDisplay.Controls.Add(ckBoxDisplayEvent);
            gBoxDisplay.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            gBoxDisplay.Location = new System.Drawing.Point(5, 336);
            gBoxDisplay.Margin = new System.Windows.Forms.Padding(5);
            gBoxDisplay.Name = "gBoxDisplay";
            gBoxDisplay.Padding = new System.Windows.Forms.Padding(5);
            gBoxDisplay.Size = new System.Drawing.Size(688, 152);
            gBoxDisplay.TabIndex = 1;
            gBoxDisplay.TabStop = false;
            gBoxDisplay.Text = "Display";
            gBoxDisplay.Visible = false;
            // 
            // ckBoxDispalyCalendar
            // 
            ckBoxDispalyCalendar.AutoSize = true;
            ckBoxDispalyCalendar.Location = new System.Drawing.Point(301, 55);
            ckBoxDispalyCalendar.Margin = new System.Windows.Forms.Padding(5);
            ckBoxDispalyCalendar.Name = "ckBoxDispalyCalendar";
            ckBoxDispalyCalendar.Size = new System.Drawing.Size(133, 34);
            ckBoxDispalyCalendar.TabIndex = 3;
            ckBoxDispalyCalendar.Text = "显示日历";
            ckBoxDispalyCalendar.UseVisualStyleBackColor = true;
            // 
            // ckBoxDisplayTodo
            // 
            ckBoxDisplayTodo.AutoSize = true;
            ckBoxDisplayTodo.Location = new System.Drawing.Point(11, 101);
            ckBoxDisplayTodo.Margin = new System.Windows.Forms.Padding(5);
            ckBoxDisplayTodo.Name = "ckBoxDisplayTodo";
            ckBoxDisplayTodo.Size = new System.Drawing.Size(133, 34);
            ckBoxDisplayTodo.TabIndex = 1;
            ckBoxDisplayTodo.Text = "显示任务";
            ckBoxDisplayTodo.UseVisualStyleBackColor = true;
            ckBoxDisplayTodo.Visible = false;
            // 
            // ckBoxDispalyWeather
            // 
            ckBoxDispalyWeather.AutoSize = true;
            ckBoxDispalyWeather.Location = new System.Drawing.Point(11, 55);
            ckBoxDispalyWeather.Margin = new System.Windows.Forms.Padding(5);
            ckBoxDispalyWeather.Name = "ckBoxDispalyWeather";
            ckBoxDispalyWeather.Size = new System.Drawing.Size(133, 34);
            ckBoxDispalyWeather.TabIndex = 2;
            ckBoxDispalyWeather.Text = "显示天气";
            ckBoxDispalyWeather.UseVisualStyleBackColor = true;
            // 
            // ckBoxDisplayEvent
            // 
            ckBoxDisplayEvent.AutoSize = true;
            ckBoxDisplayEvent.Location = new System.Drawing.Point(301, 101);
            ckBoxDisplayEvent.Margin = new System.Windows.Forms.Padding(5);
            ckBoxDisplayEvent.Name = "ckBoxDisplayEvent";
            ckBoxDisplayEvent.Size = new System.Drawing.Size(133, 34);
            ckBoxDisplayEvent.TabIndex = 0;
            ckBoxDisplayEvent.Text = "显示事件";
            ckBoxDisplayEvent.UseVisualStyleBackColor = true;
            ckBoxDisplayEvent.Visible = false;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tableLayoutPanel1);
            groupBox1.Location = new System.Drawing.Point(5, 176);
            groupBox1.Margin = new System.Windows.Forms.Padding(5);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(5);
            groupBox1.Size = new System.Drawing.Size(688, 149);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Announcement";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 347F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(btnBrowser, 2, 1);
            tableLayoutPanel1.Controls.Add(ckBoxHourlyTimeAnnouncement, 0, 0);
            tableLayoutPanel1.Controls.Add(txtBoxReminderWav, 1, 1);
            tableLayoutPanel1.Controls.Add(lblSound, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(5, 29);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new System.Drawing.Size(678, 115);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // UctrlGeneralSetting
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(groupBox1);
            Controls.Add(gBoxDisplay);
            Controls.Add(gBoxGeneral);
            Margin = new System.Windows.Forms.Padding(5);
            Name = "UctrlGeneralSetting";
            Size = new System.Drawing.Size(700, 628);
            gBoxGeneral.ResumeLayout(false);
            gBoxGeneral.PerformLayout();
            gBoxDisplay.ResumeLayout(false);
            gBoxDisplay.PerformLayout();
            groupBox1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
