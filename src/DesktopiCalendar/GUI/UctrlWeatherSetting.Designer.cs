namespace DesktopiCalendar.GUI
{
    partial class UctrlWeatherSetting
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
            this.grpBoxWeather = new System.Windows.Forms.GroupBox();
            this.rdoBtnAuto = new System.Windows.Forms.RadioButton();
            this.rdoBtnCity = new System.Windows.Forms.RadioButton();
            this.cboBoxCity = new System.Windows.Forms.ComboBox();
            this.rdoBtnZipcode = new System.Windows.Forms.RadioButton();
            this.cboBoxZipcode = new System.Windows.Forms.ComboBox();
            this.ckBoxRefresh = new System.Windows.Forms.CheckBox();
            this.numHours = new System.Windows.Forms.NumericUpDown();
            this.lblHours = new System.Windows.Forms.Label();
            this.grpBoxUnit = new System.Windows.Forms.GroupBox();
            this.rdoBtnCentigrade = new System.Windows.Forms.RadioButton();
            this.rdoBtnFahrenheit = new System.Windows.Forms.RadioButton();
            this.grpBoxWeather.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).BeginInit();
            this.grpBoxUnit.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxWeather
            // 
            this.grpBoxWeather.Controls.Add(this.rdoBtnAuto);
            this.grpBoxWeather.Controls.Add(this.rdoBtnCity);
            this.grpBoxWeather.Controls.Add(this.cboBoxCity);
            this.grpBoxWeather.Controls.Add(this.rdoBtnZipcode);
            this.grpBoxWeather.Controls.Add(this.cboBoxZipcode);
            this.grpBoxWeather.Controls.Add(this.ckBoxRefresh);
            this.grpBoxWeather.Controls.Add(this.numHours);
            this.grpBoxWeather.Controls.Add(this.lblHours);
            this.grpBoxWeather.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxWeather.Location = new System.Drawing.Point(5, 5);
            this.grpBoxWeather.Name = "grpBoxWeather";
            this.grpBoxWeather.Size = new System.Drawing.Size(688, 240);
            this.grpBoxWeather.TabIndex = 0;
            this.grpBoxWeather.TabStop = false;
            this.grpBoxWeather.Text = "Weather";
            // 
            // rdoBtnAuto
            // 
            this.rdoBtnAuto.AutoSize = true;
            this.rdoBtnAuto.Location = new System.Drawing.Point(13, 40);
            this.rdoBtnAuto.Name = "rdoBtnAuto";
            this.rdoBtnAuto.TabIndex = 0;
            this.rdoBtnAuto.Text = "自动定位";
            // 
            // rdoBtnCity
            // 
            this.rdoBtnCity.AutoSize = true;
            this.rdoBtnCity.Location = new System.Drawing.Point(13, 86);
            this.rdoBtnCity.Name = "rdoBtnCity";
            this.rdoBtnCity.TabIndex = 1;
            this.rdoBtnCity.Text = "城市";
            // 
            // cboBoxCity
            // 
            this.cboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxCity.Location = new System.Drawing.Point(220, 82);
            this.cboBoxCity.Name = "cboBoxCity";
            this.cboBoxCity.Size = new System.Drawing.Size(450, 38);
            this.cboBoxCity.TabIndex = 2;
            // 
            // rdoBtnZipcode
            // 
            this.rdoBtnZipcode.AutoSize = true;
            this.rdoBtnZipcode.Location = new System.Drawing.Point(13, 132);
            this.rdoBtnZipcode.Name = "rdoBtnZipcode";
            this.rdoBtnZipcode.TabIndex = 3;
            this.rdoBtnZipcode.Text = "邮编";
            // 
            // cboBoxZipcode
            // 
            this.cboBoxZipcode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxZipcode.Location = new System.Drawing.Point(220, 128);
            this.cboBoxZipcode.Name = "cboBoxZipcode";
            this.cboBoxZipcode.Size = new System.Drawing.Size(450, 38);
            this.cboBoxZipcode.TabIndex = 4;
            // 
            // ckBoxRefresh
            // 
            this.ckBoxRefresh.AutoSize = true;
            this.ckBoxRefresh.Location = new System.Drawing.Point(13, 186);
            this.ckBoxRefresh.Name = "ckBoxRefresh";
            this.ckBoxRefresh.TabIndex = 5;
            this.ckBoxRefresh.Text = "刷新间隔";
            // 
            // numHours
            // 
            this.numHours.Location = new System.Drawing.Point(220, 184);
            this.numHours.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.numHours.Name = "numHours";
            this.numHours.Size = new System.Drawing.Size(100, 31);
            this.numHours.TabIndex = 6;
            // 
            // lblHours
            // 
            this.lblHours.AutoSize = true;
            this.lblHours.Location = new System.Drawing.Point(330, 188);
            this.lblHours.Name = "lblHours";
            this.lblHours.Text = "小时";
            // 
            // grpBoxUnit
            // 
            this.grpBoxUnit.Controls.Add(this.rdoBtnCentigrade);
            this.grpBoxUnit.Controls.Add(this.rdoBtnFahrenheit);
            this.grpBoxUnit.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxUnit.Location = new System.Drawing.Point(5, 255);
            this.grpBoxUnit.Name = "grpBoxUnit";
            this.grpBoxUnit.Size = new System.Drawing.Size(688, 100);
            this.grpBoxUnit.TabIndex = 1;
            this.grpBoxUnit.TabStop = false;
            this.grpBoxUnit.Text = "温度单位";
            // 
            // rdoBtnCentigrade
            // 
            this.rdoBtnCentigrade.AutoSize = true;
            this.rdoBtnCentigrade.Location = new System.Drawing.Point(13, 40);
            this.rdoBtnCentigrade.Name = "rdoBtnCentigrade";
            this.rdoBtnCentigrade.TabIndex = 0;
            this.rdoBtnCentigrade.Text = "摄氏度(°C)";
            // 
            // rdoBtnFahrenheit
            // 
            this.rdoBtnFahrenheit.AutoSize = true;
            this.rdoBtnFahrenheit.Location = new System.Drawing.Point(301, 40);
            this.rdoBtnFahrenheit.Name = "rdoBtnFahrenheit";
            this.rdoBtnFahrenheit.TabIndex = 1;
            this.rdoBtnFahrenheit.Text = "华氏度(°F)";
            // 
            // UctrlWeatherSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpBoxUnit);
            this.Controls.Add(this.grpBoxWeather);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlWeatherSetting";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxWeather.ResumeLayout(false);
            this.grpBoxWeather.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).EndInit();
            this.grpBoxUnit.ResumeLayout(false);
            this.grpBoxUnit.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxWeather;
        private System.Windows.Forms.RadioButton rdoBtnAuto;
        private System.Windows.Forms.RadioButton rdoBtnCity;
        private System.Windows.Forms.ComboBox cboBoxCity;
        private System.Windows.Forms.RadioButton rdoBtnZipcode;
        private System.Windows.Forms.ComboBox cboBoxZipcode;
        private System.Windows.Forms.CheckBox ckBoxRefresh;
        private System.Windows.Forms.NumericUpDown numHours;
        private System.Windows.Forms.Label lblHours;
        private System.Windows.Forms.GroupBox grpBoxUnit;
        private System.Windows.Forms.RadioButton rdoBtnCentigrade;
        private System.Windows.Forms.RadioButton rdoBtnFahrenheit;
    }
}
