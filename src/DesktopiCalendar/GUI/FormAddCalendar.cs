/*
 * Asks for a new calendar's name and colour in a small WinForms dialog. After it closes with OK,
 * the caller reads CalendarName (trimmed) and CColor (an HTML colour string). The colour starts at
 * CalendarManager's default and is changed through a ColorDialog, and OK is refused while the name
 * is blank.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 新建日历：名称和颜色
    /// </summary>
    public class FormAddCalendar : Form
    {
        public static FormAddCalendar staticForm = null;

        private TextBox txtName;
        private Button btnColor;
        private Button btnOk;
        private Button btnCancel;

        public FormAddCalendar()
        {
            InitializeComponent();
            this.Text = Languages.GetResString("formAddCalendarText");
            btnOk.Text = Languages.GetResString("formEventEditbtnOkText");
            btnCancel.Text = Languages.GetResString("formEventEditbtnCancelText");
            btnColor.BackColor = CalendarManager.GetDefaultColor();
        }

        public string CalendarName
        {
            get { return txtName.Text.Trim(); }
        }

        //HTML颜色
        public string CColor
        {
            // ColorTranslator.ToHtml gives "#RRGGBB" for unnamed colours and the name, such as
            // "Red", for named ones.
            get { return ColorTranslator.ToHtml(btnColor.BackColor); }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = btnColor.BackColor;
            if (dlg.ShowDialog() == DialogResult.OK)
                btnColor.BackColor = dlg.Color;
        }

        /// <summary>
        /// btnOk has no DialogResult of its own, so the dialog only closes when this handler sets
        /// one. Enter also comes through here, because btnOk is the AcceptButton.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //名称为空时不关闭
            if (CalendarName == "")
                txtName.Focus();
            else
                this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtName = new TextBox();
            this.btnColor = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtName.Location = new Point(12, 12);
            this.txtName.Size = new Size(200, 20);
            this.btnColor.Location = new Point(220, 10);
            this.btnColor.Size = new Size(40, 23);
            this.btnColor.FlatStyle = FlatStyle.Flat;
            this.btnColor.Click += new EventHandler(this.btnColor_Click);
            this.btnOk.Location = new Point(104, 45);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(185, 45);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(272, 80);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtName, this.btnColor, this.btnOk, this.btnCancel });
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
