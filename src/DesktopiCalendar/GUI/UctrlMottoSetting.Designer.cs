namespace DesktopiCalendar.GUI
{
    partial class UctrlMottoSetting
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
            this.grpBoxMotto = new System.Windows.Forms.GroupBox();
            this.txtBoxContent = new System.Windows.Forms.TextBox();
            this.grpBoxMotto.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxMotto
            // 
            this.grpBoxMotto.Controls.Add(this.txtBoxContent);
            this.grpBoxMotto.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxMotto.Location = new System.Drawing.Point(5, 5);
            this.grpBoxMotto.Name = "grpBoxMotto";
            this.grpBoxMotto.Padding = new System.Windows.Forms.Padding(10);
            this.grpBoxMotto.Size = new System.Drawing.Size(688, 300);
            this.grpBoxMotto.TabIndex = 0;
            this.grpBoxMotto.TabStop = false;
            this.grpBoxMotto.Text = "桌面小语";
            // 
            // txtBoxContent
            // 
            this.txtBoxContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBoxContent.Multiline = true;
            this.txtBoxContent.Name = "txtBoxContent";
            this.txtBoxContent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBoxContent.TabIndex = 0;
            // 
            // UctrlMottoSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpBoxMotto);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlMottoSetting";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxMotto.ResumeLayout(false);
            this.grpBoxMotto.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxMotto;
        private System.Windows.Forms.TextBox txtBoxContent;
    }
}
