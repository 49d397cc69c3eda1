/*
 * Settings page for the Google sync timer. SetAttribute copies the on/off flag and the interval in
 * minutes from GeneralSetting into a check box and a spinner. GetAttribute writes both back
 * through ref parameters. Edits made after loading set Changed and raise OnChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.GUI
{
    public partial class UctrlGoogleSync : UserControl
    {
        public SettingChanged OnChanged;
        public bool Changed = false;

        public UctrlGoogleSync()
        {
            InitializeComponent();
            this.InitUIString();
        }

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.grpBoxSync.Text = Languages.FmtResString("uctrlGoogleSyncgrpBoxSyncText");
            this.ckBoxSyncInterval.Text = Languages.FmtResString("uctrlGoogleSyncckBoxSyncIntervalText");
            this.lblMinutes.Text = Languages.FmtResString("StringMinutes");
        }

        /// <summary>
        /// 设置控件属性
        /// </summary>
        public void SetAttribute(GeneralSetting settings)
        {
            // The two field names are easy to confuse: GoogleSyncInterval is the on/off flag, and
            // SyncGoogleInterval is the minute count.
            this.ckBoxSyncInterval.Checked = settings.GoogleSyncInterval;
            // Throws ArgumentOutOfRangeException if the stored minutes fall outside the spinner's
            // range.
            this.numInterval.Value = settings.SyncGoogleInterval;

            this.ckBoxSyncInterval.CheckedChanged += new EventHandler(this.ctlChanged);
            this.numInterval.ValueChanged += new EventHandler(this.ctlChanged);
        }

        /// <summary>
        /// 获取控件属性；帐户由登录管理，本页不增删帐户。返回 false 则不保存
        /// </summary>
        public bool GetAttribute(ref bool googleSyncInterval, ref int syncGoogleInterval, ref Dictionary<string, AccountInfo> oldCalendars, ref Dictionary<string, AccountInfo> delCalendars, ref Dictionary<string, AccountInfo> newCalendars)
        {
            // Only the two interval values are written back; the method always returns true, so
            // the caller always goes on to save.
            googleSyncInterval = this.ckBoxSyncInterval.Checked;
            syncGoogleInterval = (int)this.numInterval.Value;
            return true;
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }
    }
}
