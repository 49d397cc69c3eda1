using System;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    public partial class UctrlTodoTask : UserControl
    {
        public SettingChanged OnChanged;
        public bool Changed = false;

        public UctrlTodoTask()
        {
            InitializeComponent();
            this.InitUIString();
        }

        /// <summary>
        /// 初始化界面文字的多语言
        /// </summary>
        private void InitUIString()
        {
            this.grpBoxTodo.Text = Languages.FmtResString("uctrlTodoTaskgrpBoxTodoText");
            this.lblMaxTask.Text = Languages.FmtResString("uctrlTodoTasklblMaxTaskText");
            this.ckBoxShowTaskDone.Text = Languages.FmtResString("uctrlTodoTaskckBoxShowTaskDoneText");
            this.lblShowTaskLevel.Text = Languages.FmtResString("uctrlTodoTasklblShowTaskLevelText");
            this.lblAPIKey.Text = Languages.FmtResString("uctrlTodoTasklblAPIKeyText");
            // 下标即 ShowTaskLevel：0 全部，1 高，2 中，3 低
            this.cboBoxShowTaskLevel.Items.Clear();
            // The list was cleared just before, so existing items cannot shift the indexes and
            // entry i lands exactly at index i.
            this.cboBoxShowTaskLevel.Items.AddRange(new object[] {
                Languages.FmtResString("uctrlTodoTaskcboBoxShowTaskLevelAll"),
                Languages.FmtResString("uctrlTodoTaskcboBoxShowTaskLevelHigh"),
                Languages.FmtResString("uctrlTodoTaskcboBoxShowTaskLevelMedium"),
                Languages.FmtResString("uctrlTodoTaskcboBoxShowTaskLevelLow")});
        }

        /// <summary>
        /// 设置控件属性
        /// </summary>
        public void SetAttribute(TodoTask settings)
        {
            this.numMaxTask.Value = settings.MaxTask;
            this.ckBoxShowTaskDone.Checked = settings.ShowTaskDone;
            // Must be -1 (no selection) or 0 to 3; any other value makes the combo throw
            // ArgumentOutOfRangeException.
            this.cboBoxShowTaskLevel.SelectedIndex = settings.ShowTaskLevel;
            this.txtBoxAPIKey.Text = settings.APIKey;

            // Attached after loading, so the initial assignments do not mark the page changed.
            this.numMaxTask.ValueChanged += new EventHandler(this.ctlChanged);
            this.ckBoxShowTaskDone.CheckedChanged += new EventHandler(this.ctlChanged);
            this.cboBoxShowTaskLevel.SelectedIndexChanged += new EventHandler(this.ctlChanged);
            this.txtBoxAPIKey.TextChanged += new EventHandler(this.ctlChanged);
        }

        /// <summary>
        /// 获取控件属性
        /// </summary>
        public TodoTask GetAttribute()
        {
            TodoTask settings = new TodoTask();
            settings.MaxTask = (int)this.numMaxTask.Value;
            settings.ShowTaskDone = this.ckBoxShowTaskDone.Checked;
            // Yields -1 when nothing is selected, and that value is stored as is.
            settings.ShowTaskLevel = this.cboBoxShowTaskLevel.SelectedIndex;
            settings.APIKey = this.txtBoxAPIKey.Text;
            return settings;
        }

        private void ctlChanged(object sender, EventArgs e)
        {
            this.Changed = true;
            if (OnChanged != null) OnChanged();
        }
    }
}
