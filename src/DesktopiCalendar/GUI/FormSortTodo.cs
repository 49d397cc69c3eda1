using System;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 待办的三级排序方式
    /// </summary>
    public class FormSortTodo : Form
    {
        private TodoSort todoSort;

        private ComboBox[] cboBoxSortType = new ComboBox[3];
        private CheckBox[] ckBoxAscending = new CheckBox[3];
        private Button btnOk;
        private Button btnCancel;

        public FormSortTodo(TodoSort sort)
        {
            InitializeComponent();
            this.todoSort = sort;
            for (int i = 0; i < 3; i++)
            {
                cboBoxSortType[i].SelectedItem = todoSort.SortStyles[i].SotType;
                ckBoxAscending[i].Checked = todoSort.SortStyles[i].Ascending;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                todoSort.SortStyles[i].SotType = (SortType)cboBoxSortType[i].SelectedItem;
                todoSort.SortStyles[i].Ascending = ckBoxAscending[i].Checked;
            }
            // The changes are written during the click, before btnOk's DialogResult closes the
            // dialog.
            todoSort.SaveSortToFile();
        }

        private void InitializeComponent()
        {
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            for (int i = 0; i < 3; i++)
            {
                this.cboBoxSortType[i] = new ComboBox();
                this.cboBoxSortType[i].DropDownStyle = ComboBoxStyle.DropDownList;
                this.cboBoxSortType[i].Items.AddRange(new object[] { SortType.None, SortType.Created, SortType.DueDate, SortType.Priority, SortType.StartDate, SortType.Subject, SortType.Completed });
                this.cboBoxSortType[i].Location = new Point(12, 12 + i * 30);
                this.cboBoxSortType[i].Size = new Size(150, 21);
                this.ckBoxAscending[i] = new CheckBox();
                this.ckBoxAscending[i].Location = new Point(175, 12 + i * 30);
                this.ckBoxAscending[i].Size = new Size(100, 21);
                this.ckBoxAscending[i].Text = Languages.GetResString("formSortTodockBoxAscendingText");
                this.Controls.Add(this.cboBoxSortType[i]);
                this.Controls.Add(this.ckBoxAscending[i]);
            }
            this.btnOk.Location = new Point(119, 105);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = Languages.GetResString("formEventEditbtnOkText");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(200, 105);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = Languages.GetResString("formEventEditbtnCancelText");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(287, 140);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Languages.GetResString("formSortTodoText");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
