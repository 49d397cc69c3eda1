/*
 * Dialog that collects a user's e-mail address and problem description, shows system information
 * plus the application log, and posts all of it to a feedback endpoint. On load it sets localized
 * captions, fills the address from Register and fills the read-only log box. Send checks the
 * address, then PostData uploads the form fields synchronously. A successful upload thanks the
 * user and closes the form. A failure is only written to SysLog and re-enables Send so the user
 * can retry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using DesktopiCalendar.Kernel;


namespace DesktopiCalendar.GUI
{
	/// <summary>
	/// Summary description for FormBugReport.
	/// </summary>
	public class FormBugReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxProblem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxLog;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtboxEmail;
		private System.Windows.Forms.Label label3;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// PostData reads this on every send, so a value assigned before Send is clicked decides
        /// where the report goes.
        /// </summary>
        public static string FeedbackUrl = "http://www.feedback-site.example/feedback.php";

        public FormBugReport()
		{
			InitializeComponent();
        }

        private void FormBugReport_Load(object sender, System.EventArgs e)
        {
            InitUIString();
            try
            {
                // Any exception while reading the stored address lands in the catch, which still
                // puts focus in the box so the user can type an address.
                Register reg = new Register();
                txtboxEmail.Text = reg.GetEmail();
                // Focus moves to the e-mail box only when nothing was stored; otherwise the
                // default focus order stands.
                if (txtboxEmail.Text.Length == 0) txtboxEmail.Focus();
            }
            catch
            {
                txtboxEmail.Focus();
            }

            // The log box content is captured once at load: system info, a separator line, then
            // the log text. This exact text is later appended to the report.
            textBoxLog.Text = SysLog.GetSysInfo();
            textBoxLog.Text += "******************************************************************\r\n";
            textBoxLog.Text += SysLog.GetLogs();
        }

        /// <summary>
        /// Replaces the designer's captions with localized ones; it runs first in the Load handler,
        /// before the address and log are filled.
        /// </summary>
        private void InitUIString()
        {
            label1.Text = Languages.FmtResString("formBugReportLable1Text");
            label2.Text = Languages.FmtResString("formBugReportLable2Text");
            btnSend.Text = Languages.FmtResString("formBugReportbtnSendText");
            btnCancel.Text = Languages.FmtResString("formBugReportbtnCancelText");
            label3.Text = Languages.FmtResString("formBugReportLable3Text");
            this.Text = Languages.FmtResString("formBugReportText");
        }

		private void btnSend_Click(object sender, System.EventArgs e)
		{
            // Whitespace-only input trims to empty and is rejected here. The untrimmed box text is
            // what PostData sends.
            string emailAddr = txtboxEmail.Text.Trim();
            if (emailAddr == "")
            {
                MessageBox.Show(Languages.FmtResString("ErrorEmptyEmail"),
                              Languages.FmtResString("StringError"),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
                return;
            }

            // The address is checked through Register before any network upload; a false result
            // stops the send with an error box.
            if (Register.ValidateEmailServer(emailAddr) == false)
            {
                MessageBox.Show(Languages.FmtResString("ErrorInvalidEmail"),
                              Languages.FmtResString("StringError"),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
                return;
            }

            // Disabling Send before the blocking upload keeps a second click from posting twice;
            // the catch re-enables it.
            btnSend.Enabled = false;
            try
            {
                PostData();
                MessageBox.Show(Languages.FmtResString("InfoThanksForFB"),
                                Languages.FmtResString("StringThanks"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                // The user sees no message box on failure; the form stays open with its content so
                // they can try again.
                SysLog.AddLog("Send bug report: " + ex.Message);
                btnSend.Enabled = true;
            }
		}

        /// <summary>
        /// 立即退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            Close();
		}

		private void PostData()
		{
            // Builds two form fields whose names come from localized resources, so the field names
            // sent depend on the active language.
            System.Net.WebClient wc = new System.Net.WebClient();
            NameValueCollection nvcData = new NameValueCollection();
            nvcData.Add(Languages.FmtResString("formBugReportEmailText"), 
                "Desktop iCalendar" + txtboxEmail.Text);
            nvcData.Add(Languages.FmtResString("formBugReportCommentText"), 
                this.textBoxProblem.Text 
                + "\r\n" + this.textBoxLog.Text);
            System.Uri uri = new System.Uri(FeedbackUrl);
            // UploadValues posts the collection as URL-encoded form data and blocks the UI thread
            // until the server answers. Network and HTTP errors propagate to btnSend_Click.
            wc.UploadValues(uri, "POST", nvcData);
		}

        private void txtboxEmailEnter(object sender, System.EventArgs e)
        {
            txtboxEmail.BorderStyle = BorderStyle.Fixed3D;
        }

        private void txtboxEmailLeave(object sender, System.EventArgs e)
        {
            txtboxEmail.BorderStyle = BorderStyle.None;
        }

        private void txtboxEmail_Enter(object sender, EventArgs e)
        {
            // The e-mail box takes the window colour while focused and goes back to the control
            // colour on Leave; this is the pair wired in InitializeComponent.
            this.txtboxEmail.BackColor = System.Drawing.SystemColors.Window;
        }

        private void txtboxEmail_Leave(object sender, EventArgs e)
        {
            this.txtboxEmail.BackColor = System.Drawing.SystemColors.Control;
        }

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBoxProblem = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtboxEmail = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxProblem
            // 
            this.textBoxProblem.Location = new System.Drawing.Point(12, 65);
            this.textBoxProblem.Multiline = true;
            this.textBoxProblem.Name = "textBoxProblem";
            this.textBoxProblem.Size = new System.Drawing.Size(428, 93);
            this.textBoxProblem.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(12, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "What\'s the problem";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(12, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Application log";
            // 
            // textBoxLog
            // 
            this.textBoxLog.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLog.Location = new System.Drawing.Point(12, 177);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.Size = new System.Drawing.Size(428, 202);
            this.textBoxLog.TabIndex = 99;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(284, 385);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Send log";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(365, 385);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtboxEmail
            // 
            this.txtboxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxEmail.BackColor = System.Drawing.SystemColors.Control;
            this.txtboxEmail.Location = new System.Drawing.Point(69, 3);
            this.txtboxEmail.Name = "txtboxEmail";
            this.txtboxEmail.Size = new System.Drawing.Size(356, 21);
            this.txtboxEmail.TabIndex = 0;
            this.txtboxEmail.Leave += new System.EventHandler(this.txtboxEmail_Leave);
            this.txtboxEmail.Enter += new System.EventHandler(this.txtboxEmail_Enter);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.label3.Location = new System.Drawing.Point(3, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Your Email:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 362F));
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtboxEmail, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(428, 28);
            this.tableLayoutPanel1.TabIndex = 100;
            // 
            // FormBugReport
            // 
            this.AcceptButton = this.btnSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(452, 415);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxProblem);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBugReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bug Report";
            this.Load += new System.EventHandler(this.FormBugReport_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
