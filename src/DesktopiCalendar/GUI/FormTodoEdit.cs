/*
 * Edits a to-do's summary, optional due time and description in a modal dialog and writes the
 * to-do back to its calendar. One constructor loads an existing to-do from the wrapper passed in.
 * The other leaves the to-do null and records where a new one should go. On OK the handler checks
 * the summary, creates or updates the to-do, saves it through the calendar object and asks the
 * other views to refresh; Cancel closes the dialog without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DesktopiCalendar.Kernel.Calendars;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Core;
using Jalveren.BigCalendar.Forms;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 新建或修改待办：主题、截止时间、描述
    /// </summary>
    public class FormTodoEdit : Form
    {
        private CalendarInfo calendarInfo;
        /// <summary>
        /// Stays null for a new to-do; btnOk_Click relies on that null to create one, give it a
        /// fresh GUID as its UID and place it.
        /// </summary>
        private Todo todo = null;
        //新待办在日历中的位置
        private int position;
        private bool fromMooCalendar;

        private Label lblSummary;
        private TextBox txtBoxSummary;
        private Label lblDue;
        private DateTimePicker dtPickerDue;
        private Label lblDescription;
        private TextBox txtBoxDescription;
        private Button btnOk;
        private Button btnCancel;

        public FormTodoEdit(CalendarTodo cldTodo, bool fromMoo)
        {
            InitializeComponent();
            this.fromMooCalendar = fromMoo;
            this.calendarInfo = cldTodo.ObjCalendarInfo;
            this.todo = cldTodo.ObjTodo;
            txtBoxSummary.Text = todo.Summary == null ? "" : todo.Summary.Value;
            txtBoxDescription.Text = todo.Description == null ? "" : todo.Description.Value;
            // The due picker starts unchecked, so a to-do without a due time keeps none unless the
            // user ticks the box.
            if (todo.Due != null)
            {
                dtPickerDue.Value = todo.Due.Local;
                dtPickerDue.Checked = true;
            }
        }

        public FormTodoEdit(CalendarInfo info, bool fromMoo, int position)
        {
            InitializeComponent();
            this.fromMooCalendar = fromMoo;
            this.calendarInfo = info;
            this.position = position;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only summary keeps the dialog open, because DialogResult is
            // not set on this path.
            if (txtBoxSummary.Text.Trim().Length <= 0)
            {
                MessageBox.Show(Languages.FmtResString("formEventEdittxtBoxSummaryText"), Languages.FmtResString("StringWarning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool newTodo = todo == null;
            if (newTodo)
            {
                todo = new Todo();
                todo.UID = Guid.NewGuid().ToString();
            }
            todo.Summary = txtBoxSummary.Text.Trim();
            todo.Description = txtBoxDescription.Text;
            if (dtPickerDue.Checked)
                todo.Due = dtPickerDue.Value;
            else
                todo.Due = null;
            if (todo.Last_Modified == null) todo.Last_Modified = new iCalDateTime();
            todo.Last_Modified.IsUniversalTime = true;
            todo.Last_Modified.Value = DateTime.Now.ToUniversalTime();

            calendarInfo.CalObject.SaveTodo(todo, false);
            // Only new to-dos are given a position; edited ones keep theirs.
            if (newTodo)
                calendarInfo.CalObject.SetPosition(todo, position, 0);

            XEventHandler.ShouldRefresh(RefreshType.CLDRefresh);
            if (!fromMooCalendar && MainForm.MooCalendar != null) MainForm.MooCalendar.RefreshData();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblSummary = new Label();
            this.txtBoxSummary = new TextBox();
            this.lblDue = new Label();
            this.dtPickerDue = new DateTimePicker();
            this.lblDescription = new Label();
            this.txtBoxDescription = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSummary.Location = new Point(12, 15);
            this.lblSummary.Size = new Size(80, 20);
            this.lblSummary.Text = Languages.GetResString("formEventEditlblSummaryText");
            this.txtBoxSummary.Location = new Point(95, 12);
            this.txtBoxSummary.Size = new Size(250, 20);
            this.lblDue.Location = new Point(12, 43);
            this.lblDue.Size = new Size(80, 20);
            this.lblDue.Text = Languages.GetResString("formTodoEditlblDueText");
            this.dtPickerDue.Location = new Point(95, 40);
            this.dtPickerDue.Size = new Size(250, 20);
            this.dtPickerDue.Format = DateTimePickerFormat.Custom;
            this.dtPickerDue.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtPickerDue.ShowCheckBox = true;
            this.dtPickerDue.Checked = false;
            this.lblDescription.Location = new Point(12, 71);
            this.lblDescription.Size = new Size(80, 20);
            this.lblDescription.Text = Languages.GetResString("formEventEditlblDescriptionText");
            this.txtBoxDescription.Location = new Point(95, 68);
            this.txtBoxDescription.Size = new Size(250, 80);
            this.txtBoxDescription.Multiline = true;
            this.btnOk.Location = new Point(189, 160);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = Languages.GetResString("formEventEditbtnOkText");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(270, 160);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = Languages.GetResString("formEventEditbtnCancelText");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(357, 195);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblSummary, this.txtBoxSummary, this.lblDue, this.dtPickerDue, this.lblDescription, this.txtBoxDescription, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Languages.GetResString("formTodoEditText");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
