namespace DesktopiCalendar.GUI
{
    partial class UctrlTodoTask
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            this.grpBoxTodo = new System.Windows.Forms.GroupBox();
            this.lblMaxTask = new System.Windows.Forms.Label();
            this.numMaxTask = new System.Windows.Forms.NumericUpDown();
            this.ckBoxShowTaskDone = new System.Windows.Forms.CheckBox();
            this.lblShowTaskLevel = new System.Windows.Forms.Label();
            this.cboBoxShowTaskLevel = new System.Windows.Forms.ComboBox();
            this.lblAPIKey = new System.Windows.Forms.Label();
            this.txtBoxAPIKey = new System.Windows.Forms.TextBox();
            this.grpBoxTodo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxTask)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxTodo
            // 
            this.grpBoxTodo.Controls.Add(this.lblMaxTask);
            this.grpBoxTodo.Controls.Add(this.numMaxTask);
            this.grpBoxTodo.Controls.Add(this.ckBoxShowTaskDone);
            this.grpBoxTodo.Controls.Add(this.lblShowTaskLevel);
            this.grpBoxTodo.Controls.Add(this.cboBoxShowTaskLevel);
            this.grpBoxTodo.Controls.Add(this.lblAPIKey);
            this.grpBoxTodo.Controls.Add(this.txtBoxAPIKey);
            this.grpBoxTodo.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxTodo.Location = new System.Drawing.Point(5, 5);
            this.grpBoxTodo.Name = "grpBoxTodo";
            this.grpBoxTodo.Size = new System.Drawing.Size(688, 240);
            this.grpBoxTodo.TabIndex = 0;
            this.grpBoxTodo.TabStop = false;
            this.grpBoxTodo.Text = "任务";
            // 
            // lblMaxTask
            // 
            this.lblMaxTask.AutoSize = true;
            this.lblMaxTask.Location = new System.Drawing.Point(13, 44);
            this.lblMaxTask.Name = "lblMaxTask";
            this.lblMaxTask.Text = "显示任务数";
            // 
            // numMaxTask
            // 
            this.numMaxTask.Location = new System.Drawing.Point(301, 40);
            this.numMaxTask.Name = "numMaxTask";
            this.numMaxTask.Size = new System.Drawing.Size(100, 31);
            this.numMaxTask.TabIndex = 0;
            // 
            // ckBoxShowTaskDone
            // 
            this.ckBoxShowTaskDone.AutoSize = true;
            this.ckBoxShowTaskDone.Location = new System.Drawing.Point(13, 90);
            this.ckBoxShowTaskDone.Name = "ckBoxShowTaskDone";
            this.ckBoxShowTaskDone.TabIndex = 1;
            this.ckBoxShowTaskDone.Text = "显示已完成的任务";
            // 
            // lblShowTaskLevel
            // 
            this.lblShowTaskLevel.AutoSize = true;
            this.lblShowTaskLevel.Location = new System.Drawing.Point(13, 140);
            this.lblShowTaskLevel.Name = "lblShowTaskLevel";
            this.lblShowTaskLevel.Text = "优先级";
            // 
            // cboBoxShowTaskLevel
            // 
            this.cboBoxShowTaskLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxShowTaskLevel.Location = new System.Drawing.Point(301, 136);
            this.cboBoxShowTaskLevel.Name = "cboBoxShowTaskLevel";
            this.cboBoxShowTaskLevel.Size = new System.Drawing.Size(369, 38);
            this.cboBoxShowTaskLevel.TabIndex = 2;
            // 
            // lblAPIKey
            // 
            this.lblAPIKey.AutoSize = true;
            this.lblAPIKey.Location = new System.Drawing.Point(13, 190);
            this.lblAPIKey.Name = "lblAPIKey";
            this.lblAPIKey.Text = "API Key";
            // 
            // txtBoxAPIKey
            // 
            this.txtBoxAPIKey.Location = new System.Drawing.Point(301, 186);
            this.txtBoxAPIKey.Name = "txtBoxAPIKey";
            this.txtBoxAPIKey.Size = new System.Drawing.Size(369, 31);
            this.txtBoxAPIKey.TabIndex = 3;
            // 
            // UctrlTodoTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpBoxTodo);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlTodoTask";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxTodo.ResumeLayout(false);
            this.grpBoxTodo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxTask)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxTodo;
        private System.Windows.Forms.Label lblMaxTask;
        private System.Windows.Forms.NumericUpDown numMaxTask;
        private System.Windows.Forms.CheckBox ckBoxShowTaskDone;
        private System.Windows.Forms.Label lblShowTaskLevel;
        private System.Windows.Forms.ComboBox cboBoxShowTaskLevel;
        private System.Windows.Forms.Label lblAPIKey;
        private System.Windows.Forms.TextBox txtBoxAPIKey;
    }
}
