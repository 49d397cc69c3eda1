namespace DesktopiCalendar.GUI
{
    partial class UctrlGoogleSync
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
            this.grpBoxSync = new System.Windows.Forms.GroupBox();
            this.ckBoxSyncInterval = new System.Windows.Forms.CheckBox();
            this.numInterval = new System.Windows.Forms.NumericUpDown();
            this.lblMinutes = new System.Windows.Forms.Label();
            this.grpBoxSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxSync
            // 
            this.grpBoxSync.Controls.Add(this.ckBoxSyncInterval);
            this.grpBoxSync.Controls.Add(this.numInterval);
            this.grpBoxSync.Controls.Add(this.lblMinutes);
            this.grpBoxSync.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxSync.Location = new System.Drawing.Point(5, 5);
            this.grpBoxSync.Name = "grpBoxSync";
            this.grpBoxSync.Size = new System.Drawing.Size(688, 100);
            this.grpBoxSync.TabIndex = 0;
            this.grpBoxSync.TabStop = false;
            this.grpBoxSync.Text = "同步";
            // 
            // ckBoxSyncInterval
            // 
            this.ckBoxSyncInterval.AutoSize = true;
            this.ckBoxSyncInterval.Location = new System.Drawing.Point(13, 44);
            this.ckBoxSyncInterval.Name = "ckBoxSyncInterval";
            this.ckBoxSyncInterval.TabIndex = 0;
            this.ckBoxSyncInterval.Text = "自动同步间隔";
            // 
            // numInterval
            // 
            this.numInterval.Location = new System.Drawing.Point(301, 40);
            this.numInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numInterval.Name = "numInterval";
            this.numInterval.Size = new System.Drawing.Size(100, 31);
            this.numInterval.TabIndex = 1;
            // 
            // lblMinutes
            // 
            this.lblMinutes.AutoSize = true;
            this.lblMinutes.Location = new System.Drawing.Point(411, 44);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Text = "分钟";
            // 
            // UctrlGoogleSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpBoxSync);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlGoogleSync";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxSync.ResumeLayout(false);
            this.grpBoxSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxSync;
        private System.Windows.Forms.CheckBox ckBoxSyncInterval;
        private System.Windows.Forms.NumericUpDown numInterval;
        private System.Windows.Forms.Label lblMinutes;
    }
}
