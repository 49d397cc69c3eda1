/*
 * Settings page for how appointments are shown. SetAttribute loads an Appointment into a day-count
 * spinner and three check boxes, and GetAttribute builds a new Appointment from them. Every edit
 * in between sets Changed and raises OnChanged. SetAttribute should run before the user edits,
 * because the change handlers are attached only there.
 */
using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public partial class UctrlAppointment : UserControl
    {
        /// <summary>
        /// Callback raised on each edit so the host window can react; when it is null, no one is
        /// notified.
        /// </summary>
        public SettingChanged OnChanged;
        public bool Changed = false;

        public UctrlAppointment()
        {
            InitializeComponent();
            this.InitUIString();
        }

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.grpBoxAppointment.Text = Languages.FmtResString("uctrlAppointmentgrpBoxAppointmentText");
            this.lblMaxday.Text = Languages.FmtResString("uctrlAppointmentlblMaxdayText");
            this.lblDays.Text = Languages.FmtResString("StringDays");
            this.ckBoxShowDate.Text = Languages.FmtResString("uctrlAppointmentckBoxShowDateText");
            this.ckBoxShowCalIcon.Text = Languages.FmtResString("uctrlAppointmentckBoxShowCalIconText");
            this.ckBoxShowCatIcon.Text = Languages.FmtResString("uctrlAppointmentckBoxShowCatIconText");
        }

        /// <summary>
        /// 设置控件属性
        /// </summary>
        public void SetAttribute(Appointment settings)
        {
            // NumericUpDown throws ArgumentOutOfRangeException if Maxday lies outside the
            // spinner's Minimum to Maximum range.
            this.numMaxday.Value = settings.Maxday;
            this.ckBoxShowDate.Checked = settings.ShowDate;
            this.ckBoxShowCalIcon.Checked = settings.ShowCalIcon;
            this.ckBoxShowCatIcon.Checked = settings.ShowCatIcon;

            // The handlers are attached after the values are loaded, so loading itself does not
            // set Changed.
            this.numMaxday.ValueChanged += new EventHandler(this.ctlChanged);
            this.ckBoxShowDate.CheckedChanged += new EventHandler(this.ctlChanged);
            this.ckBoxShowCalIcon.CheckedChanged += new EventHandler(this.ctlChanged);
            this.ckBoxShowCatIcon.CheckedChanged += new EventHandler(this.ctlChanged);
        }

        /// <summary>
        /// 获取控件属性
        /// </summary>
        public Appointment GetAttribute()
        {
            Appointment settings = new Appointment();
            // Each call returns a fresh object, and the decimal spinner value is truncated to int.
            settings.Maxday = (int)this.numMaxday.Value;
            settings.ShowDate = this.ckBoxShowDate.Checked;
            settings.ShowCalIcon = this.ckBoxShowCalIcon.Checked;
            settings.ShowCatIcon = this.ckBoxShowCatIcon.Checked;
            return settings;
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }
    }
}
