/*
 * A small fixed dialog asking for a category name. CategoryName returns the trimmed text, and OK
 * closes the dialog only when that text is not empty; otherwise the text box gets focus again and
 * the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace Jalveren.BigCalendar.Forms
{
    /// <summary>
    /// 新建分类：分类名称
    /// </summary>
    public class CategoryForm : Form
    {
        public DialogResult result;

        private TextBox txtName;
        private Button btnOk;
        private Button btnCancel;

        public CategoryForm()
        {
            InitializeComponent();
            this.Text = Languages.GetResString("formCategoryText");
            btnOk.Text = Languages.GetResString("formEventEditbtnOkText");
            btnCancel.Text = Languages.GetResString("formEventEditbtnCancelText");
        }

        public string CategoryName
        {
            get { return txtName.Text.Trim(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CategoryName == "")
            {
                txtName.Focus();
                return;
            }
            result = DialogResult.OK;
            // Setting the form's DialogResult closes the modal dialog. The public result field is
            // set only here, so after Cancel it keeps its default value, None.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtName = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtName.Location = new Point(12, 12);
            this.txtName.Size = new Size(248, 20);
            this.btnOk.Location = new Point(104, 45);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(185, 45);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(272, 80);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtName, this.btnOk, this.btnCancel });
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
