namespace DesktopiCalendar.GUI
{
    partial class UctrlAppearanceSetting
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
            this.grpBoxAppearance = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cboBoxChooseskin = new System.Windows.Forms.ComboBox();
            this.lblChooseskin = new System.Windows.Forms.Label();
            this.btnEditskin = new System.Windows.Forms.Button();
            this.grpBoxWindowsStyle = new System.Windows.Forms.GroupBox();
            this.rdobtnNormal = new System.Windows.Forms.RadioButton();
            this.rdoBtnSingleLine = new System.Windows.Forms.RadioButton();
            this.rdoBtnSidebar = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxScreen = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblePercent = new System.Windows.Forms.Label();
            this.lblTransparent = new System.Windows.Forms.Label();
            this.lblOpaque = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.grpboxOpacity = new System.Windows.Forms.GroupBox();
            this.grpBoxAppearance.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.grpBoxWindowsStyle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.grpboxOpacity.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxAppearance
            // 
            this.grpBoxAppearance.Controls.Add(this.tableLayoutPanel2);
            this.grpBoxAppearance.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxAppearance.Location = new System.Drawing.Point(5, 5);
            this.grpBoxAppearance.Margin = new System.Windows.Forms.Padding(5);
            this.grpBoxAppearance.Name = "grpBoxAppearance";
            this.grpBoxAppearance.Padding = new System.Windows.Forms.Padding(5);
            this.grpBoxAppearance.Size = new System.Drawing.Size(688, 160);
            this.grpBoxAppearance.TabIndex = 0;
            this.grpBoxAppearance.TabStop = false;
            this.grpBoxAppearance.Text = "Skin";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 463F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel2.Controls.Add(this.cboBoxChooseskin, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblChooseskin, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnEditskin, 2, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(664, 104);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // cboBoxChooseskin
            // 
            this.cboBoxChooseskin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cboBoxChooseskin, 2);
            this.cboBoxChooseskin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxChooseskin.FormattingEnabled = true;
            this.cboBoxChooseskin.Items.AddRange(new object[] {
            "BlackBox",
            "Blue-black",
            "Glass",
            "Glass2",
            "Metal",
            "SemiTrans",
            "Trans(blue_small)",
            "Trans(Large)",
            "Trans(white_small)"});
            this.cboBoxChooseskin.Location = new System.Drawing.Point(5, 61);
            this.cboBoxChooseskin.Margin = new System.Windows.Forms.Padding(5);
            this.cboBoxChooseskin.Name = "cboBoxChooseskin";
            this.cboBoxChooseskin.Size = new System.Drawing.Size(481, 38);
            this.cboBoxChooseskin.TabIndex = 2;
            this.cboBoxChooseskin.SelectedIndexChanged += new System.EventHandler(this.cboBoxChooseskin_SelectedIndexChanged);
            // 
            // lblChooseskin
            // 
            this.lblChooseskin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblChooseskin.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.lblChooseskin, 3);
            this.lblChooseskin.Location = new System.Drawing.Point(5, 11);
            this.lblChooseskin.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblChooseskin.Name = "lblChooseskin";
            this.lblChooseskin.Size = new System.Drawing.Size(141, 30);
            this.lblChooseskin.TabIndex = 0;
            this.lblChooseskin.Text = "Choose skin";
            // 
            // btnEditskin
            // 
            this.btnEditskin.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnEditskin.Location = new System.Drawing.Point(510, 57);
            this.btnEditskin.Margin = new System.Windows.Forms.Padding(5);
            this.btnEditskin.Name = "btnEditskin";
            this.btnEditskin.Size = new System.Drawing.Size(149, 41);
            this.btnEditskin.TabIndex = 1;
            this.btnEditskin.Text = "Edit skin";
            this.btnEditskin.UseVisualStyleBackColor = true;
            this.btnEditskin.Click += new System.EventHandler(this.btnEditskin_Click);
            // 
            // grpBoxWindowsStyle
            // 
            this.grpBoxWindowsStyle.Controls.Add(this.rdobtnNormal);
            this.grpBoxWindowsStyle.Controls.Add(this.rdoBtnSingleLine);
            this.grpBoxWindowsStyle.Controls.Add(this.rdoBtnSidebar);
            this.grpBoxWindowsStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpBoxWindowsStyle.Location = new System.Drawing.Point(5, 321);
            this.grpBoxWindowsStyle.Margin = new System.Windows.Forms.Padding(5);
            this.grpBoxWindowsStyle.Name = "grpBoxWindowsStyle";
            this.grpBoxWindowsStyle.Padding = new System.Windows.Forms.Padding(5);
            this.grpBoxWindowsStyle.Size = new System.Drawing.Size(688, 192);
            this.grpBoxWindowsStyle.TabIndex = 1;
            this.grpBoxWindowsStyle.TabStop = false;
            this.grpBoxWindowsStyle.Text = "侧边栏日历样式";
            // 
            // rdobtnNormal
            // 
            this.rdobtnNormal.AutoSize = true;
            this.rdobtnNormal.Location = new System.Drawing.Point(19, 132);
            this.rdobtnNormal.Margin = new System.Windows.Forms.Padding(5);
            this.rdobtnNormal.Name = "rdobtnNormal";
            this.rdobtnNormal.Size = new System.Drawing.Size(88, 34);
            this.rdobtnNormal.TabIndex = 5;
            this.rdobtnNormal.TabStop = true;
            this.rdobtnNormal.Text = "常规";
            this.rdobtnNormal.UseVisualStyleBackColor = true;
            // 
            // rdoBtnSingleLine
            // 
            this.rdoBtnSingleLine.AutoSize = true;
            this.rdoBtnSingleLine.Location = new System.Drawing.Point(19, 85);
            this.rdoBtnSingleLine.Margin = new System.Windows.Forms.Padding(5);
            this.rdoBtnSingleLine.Name = "rdoBtnSingleLine";
            this.rdoBtnSingleLine.Size = new System.Drawing.Size(88, 34);
            this.rdoBtnSingleLine.TabIndex = 4;
            this.rdoBtnSingleLine.TabStop = true;
            this.rdoBtnSingleLine.Text = "单行";
            this.rdoBtnSingleLine.UseVisualStyleBackColor = true;
            // 
            // rdoBtnSidebar
            // 
            this.rdoBtnSidebar.AutoSize = true;
            this.rdoBtnSidebar.Location = new System.Drawing.Point(21, 40);
            this.rdoBtnSidebar.Margin = new System.Windows.Forms.Padding(5);
            this.rdoBtnSidebar.Name = "rdoBtnSidebar";
            this.rdoBtnSidebar.Size = new System.Drawing.Size(168, 34);
            this.rdoBtnSidebar.TabIndex = 3;
            this.rdoBtnSidebar.TabStop = true;
            this.rdoBtnSidebar.Text = "侧边栏(默认)";
            this.rdoBtnSidebar.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxScreen);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.groupBox1.Location = new System.Drawing.Point(5, 522);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(688, 104);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "显示屏幕";
            // 
            // comboBoxScreen
            // 
            this.comboBoxScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScreen.FormattingEnabled = true;
            this.comboBoxScreen.Items.AddRange(new object[] {
            "BlackBox",
            "Blue-black",
            "Glass",
            "Glass2",
            "Metal",
            "SemiTrans",
            "Trans(blue_small)",
            "Trans(Large)",
            "Trans(white_small)"});
            this.comboBoxScreen.Location = new System.Drawing.Point(11, 40);
            this.comboBoxScreen.Margin = new System.Windows.Forms.Padding(5);
            this.comboBoxScreen.Name = "comboBoxScreen";
            this.comboBoxScreen.Size = new System.Drawing.Size(485, 38);
            this.comboBoxScreen.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 224F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblePercent, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTransparent, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblOpaque, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.trackBar1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(19, 32);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(652, 96);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // lblePercent
            // 
            this.lblePercent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblePercent.AutoSize = true;
            this.lblePercent.Location = new System.Drawing.Point(290, 5);
            this.lblePercent.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblePercent.Name = "lblePercent";
            this.lblePercent.Size = new System.Drawing.Size(72, 30);
            this.lblePercent.TabIndex = 4;
            this.lblePercent.Text = "100%";
            // 
            // lblTransparent
            // 
            this.lblTransparent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTransparent.AutoSize = true;
            this.lblTransparent.Location = new System.Drawing.Point(5, 5);
            this.lblTransparent.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblTransparent.Name = "lblTransparent";
            this.lblTransparent.Size = new System.Drawing.Size(138, 30);
            this.lblTransparent.TabIndex = 3;
            this.lblTransparent.Text = "Transparent";
            // 
            // lblOpaque
            // 
            this.lblOpaque.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOpaque.AutoSize = true;
            this.lblOpaque.Location = new System.Drawing.Point(550, 5);
            this.lblOpaque.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblOpaque.Name = "lblOpaque";
            this.lblOpaque.Size = new System.Drawing.Size(97, 30);
            this.lblOpaque.TabIndex = 5;
            this.lblOpaque.Text = "Opaque";
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel1.SetColumnSpan(this.trackBar1, 3);
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(5, 46);
            this.trackBar1.Margin = new System.Windows.Forms.Padding(5);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(642, 45);
            this.trackBar1.TabIndex = 2;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.Value = 1;
            // 
            // grpboxOpacity
            // 
            this.grpboxOpacity.Controls.Add(this.tableLayoutPanel1);
            this.grpboxOpacity.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
            this.grpboxOpacity.Location = new System.Drawing.Point(5, 165);
            this.grpboxOpacity.Name = "grpboxOpacity";
            this.grpboxOpacity.Size = new System.Drawing.Size(688, 141);
            this.grpboxOpacity.TabIndex = 4;
            this.grpboxOpacity.TabStop = false;
            this.grpboxOpacity.Text = "侧边栏透明度";
            // 
            // UctrlAppearanceSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.grpboxOpacity);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBoxWindowsStyle);
            this.Controls.Add(this.grpBoxAppearance);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "UctrlAppearanceSetting";
            this.Size = new System.Drawing.Size(700, 628);
            this.grpBoxAppearance.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.grpBoxWindowsStyle.ResumeLayout(false);
            this.grpBoxWindowsStyle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.grpboxOpacity.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxAppearance;
        private System.Windows.Forms.GroupBox grpBoxWindowsStyle;
        private System.Windows.Forms.Button btnEditskin;
        private System.Windows.Forms.Label lblChooseskin;
        private System.Windows.Forms.RadioButton rdobtnNormal;
        private System.Windows.Forms.RadioButton rdoBtnSingleLine;
        private System.Windows.Forms.RadioButton rdoBtnSidebar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ComboBox cboBoxChooseskin;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxScreen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblePercent;
        private System.Windows.Forms.Label lblTransparent;
        private System.Windows.Forms.Label lblOpaque;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.GroupBox grpboxOpacity;
    }
}
