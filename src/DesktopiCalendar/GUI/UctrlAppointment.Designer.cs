namespace DesktopiCalendar.GUI
{
    partial class UctrlAppointment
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
            this.grpBoxAppointment = new System.Windows.Forms.GroupBox();
            this.lblMaxday = new System.Windows.Forms.Label();
            this.numMaxday = new System.Windows.Forms.NumericUpDown();
            this.lblDays = new System.Windows.Forms.Label();
            this.ckBoxShowDate = new System.Windows.Forms.CheckBox();
            this.ckBoxShowCalIcon = new System.Windows.Forms.CheckBox();
            this.ckBoxShowCatIcon = new System.Windows.Forms.CheckBox();
            this.grpBoxAppointment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxday)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxAppointment
            // 
            this.grpBoxAppointment.Controls.Add(this.lblMaxday);
            this.grpBoxAppointment.Controls.Add(this.numMaxday);
            this.grpBoxAppointment.Controls.Add(this.lblDays);
            this.grpBoxAppointment.Controls.Add(this.ckBoxShowDate);
            this.grpBoxAppointment.Controls.Add(this.ckBoxShowCalIcon);
            this.grpBoxAppointment.Controls.Add(this.ckBoxShowCatIcon);
            this.grpBoxAppointment.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxAppointment.Location = new System.Drawing.Point(5, 5);
            this.grpBoxAppointment.Name = "grpBoxAppointment";
            this.grpBoxAppointment.Size = new System.Drawing.Size(688, 240);
            this.grpBoxAppointment.TabIndex = 0;
            this.grpBoxAppointment.TabStop = false;
            this.grpBoxAppointment.Text = "事件";
            // 
            // lblMaxday
            // 
            this.lblMaxday.AutoSize = true;
            this.lblMaxday.Location = new System.Drawing.Point(13, 44);
            this.lblMaxday.Name = "lblMaxday";
            this.lblMaxday.Text = "显示天数";
            // 
            // numMaxday
            // 
            this.numMaxday.Location = new System.Drawing.Point(301, 40);
            this.numMaxday.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numMaxday.Name = "numMaxday";
            this.numMaxday.Size = new System.Drawing.Size(100, 31);
            this.numMaxday.TabIndex = 0;
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(411, 44);
            this.lblDays.Name = "lblDays";
            this.lblDays.Text = "天";
            // 
            // ckBoxShowDate
            // 
            this.ckBoxShowDate.AutoSize = true;
            this.ckBoxShowDate.Location = new System.Drawing.Point(13, 90);
            this.ckBoxShowDate.Name = "ckBoxShowDate";
            this.ckBoxShowDate.TabIndex = 1;
            this.ckBoxShowDate.Text = "显示日期";
            // 
            // ckBoxShowCalIcon
            // 
            this.ckBoxShowCalIcon.AutoSize = true;
            this.ckBoxShowCalIcon.Location = new System.Drawing.Point(13, 136);
            this.ckBoxShowCalIcon.Name = "ckBoxShowCalIcon";
            this.ckBoxShowCalIcon.TabIndex = 2;
            this.ckBoxShowCalIcon.Text = "显示日历图标";
            // 
            // ckBoxShowCatIcon
            // 
            this.ckBoxShowCatIcon.AutoSize = true;
            this.ckBoxShowCatIcon.Location = new System.Drawing.Point(13, 182);
            this.ckBoxShowCatIcon.Name = "ckBoxShowCatIcon";
            this.ckBoxShowCatIcon.TabIndex = 3;
            this.ckBoxShowCatIcon.Text = "显示分类图标";
            // 
            // UctrlAppointment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpBoxAppointment);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlAppointment";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxAppointment.ResumeLayout(false);
            this.grpBoxAppointment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxday)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxAppointment;
        private System.Windows.Forms.Label lblMaxday;
        private System.Windows.Forms.NumericUpDown numMaxday;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.CheckBox ckBoxShowDate;
        private System.Windows.Forms.CheckBox ckBoxShowCalIcon;
        private System.Windows.Forms.CheckBox ckBoxShowCatIcon;
    }
}
