/*
 * Asks whether reminders play a sound and which wave file to use. Choosing a file with Browse
 * fills in the path and ticks the box. OK reports both values through OnMsgReport and closes the
 * dialog through its DialogResult; Cancel closes it without reporting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Receives the sound file path and whether sound is turned on.
    /// </summary>
    public delegate void SoundReport(string path, bool soundChecked);

    /// <summary>
    /// 提醒声音：是否播放，播放哪个文件
    /// </summary>
    public class ReminderSoundPicker : Form
    {
        /// <summary>
        /// Raised only by OK, with the path text as it stands, even when that text is empty or the
        /// box is unticked.
        /// </summary>
        public event SoundReport OnMsgReport;

        private CheckBox ckBoxSound;
        private TextBox txtBoxPath;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;

        public ReminderSoundPicker(string soundPath, bool soundChecked)
        {
            InitializeComponent();
            this.Text = Languages.FmtResString("reminderSoundPickerText");
            ckBoxSound.Text = Languages.FmtResString("reminderSoundPickerckBoxSoundText");
            btnOk.Text = Languages.FmtResString("formEventEditbtnOkText");
            btnCancel.Text = Languages.FmtResString("formEventEditbtnCancelText");
            txtBoxPath.Text = soundPath;
            ckBoxSound.Checked = soundChecked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Wave files(*.wav)|*.wav";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtBoxPath.Text = dlg.FileName;
                    ckBoxSound.Checked = true;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (OnMsgReport != null)
                OnMsgReport(txtBoxPath.Text, ckBoxSound.Checked);
        }

        private void InitializeComponent()
        {
            this.ckBoxSound = new CheckBox();
            this.txtBoxPath = new TextBox();
            this.btnBrowse = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.ckBoxSound.AutoSize = true;
            this.ckBoxSound.Location = new Point(12, 12);
            this.txtBoxPath.Location = new Point(12, 38);
            this.txtBoxPath.Size = new Size(250, 20);
            this.btnBrowse.Location = new Point(268, 36);
            this.btnBrowse.Size = new Size(30, 23);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnOk.Location = new Point(142, 72);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(223, 72);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(310, 107);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.ckBoxSound, this.txtBoxPath, this.btnBrowse, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
