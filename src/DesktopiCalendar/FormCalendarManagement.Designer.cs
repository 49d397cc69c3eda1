namespace DesktopiCalendar
{
	partial class FormCalendarManagement
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.dataGridViewCM = new System.Windows.Forms.DataGridView();
			this.CalendarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Active = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.labelCList = new System.Windows.Forms.Label();
			this.groupBoxCM = new System.Windows.Forms.GroupBox();
			this.propertyGridCM = new System.Windows.Forms.PropertyGrid();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCM)).BeginInit();
			this.groupBoxCM.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewCM
			// 
			this.dataGridViewCM.AllowUserToAddRows = false;
			this.dataGridViewCM.AllowUserToDeleteRows = false;
			this.dataGridViewCM.AllowUserToResizeRows = false;
			this.dataGridViewCM.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewCM.BackgroundColor = System.Drawing.Color.White;
			this.dataGridViewCM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewCM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CalendarName,
            this.Source,
            this.Active,
            this.Status});
			this.dataGridViewCM.Location = new System.Drawing.Point(12, 27);
			this.dataGridViewCM.MultiSelect = false;
			this.dataGridViewCM.Name = "dataGridViewCM";
			this.dataGridViewCM.RowHeadersVisible = false;
			this.dataGridViewCM.RowTemplate.Height = 23;
			this.dataGridViewCM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewCM.Size = new System.Drawing.Size(388, 172);
			this.dataGridViewCM.TabIndex = 0;
			this.dataGridViewCM.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCM_CellContentClick);
			this.dataGridViewCM.SelectionChanged += new System.EventHandler(this.dataGridViewCM_SelectionChanged);
			// 
			// CalendarName
			// 
			this.CalendarName.HeaderText = "Name";
			this.CalendarName.Name = "CalendarName";
			this.CalendarName.ReadOnly = true;
			// 
			// Source
			// 
			this.Source.HeaderText = "Source";
			this.Source.Name = "Source";
			this.Source.ReadOnly = true;
			// 
			// Active
			// 
			this.Active.HeaderText = "Active";
			this.Active.Name = "Active";
			// 
			// Status
			// 
			this.Status.HeaderText = "";
			this.Status.Name = "Status";
			this.Status.ReadOnly = true;
			// 
			// labelCList
			// 
			this.labelCList.AutoSize = true;
			this.labelCList.Location = new System.Drawing.Point(9, 9);
			this.labelCList.Name = "labelCList";
			this.labelCList.Size = new System.Drawing.Size(66, 13);
			this.labelCList.TabIndex = 1;
			this.labelCList.Text = "Calendar list";
			// 
			// groupBoxCM
			// 
			this.groupBoxCM.Controls.Add(this.propertyGridCM);
			this.groupBoxCM.Location = new System.Drawing.Point(12, 234);
			this.groupBoxCM.Name = "groupBoxCM";
			this.groupBoxCM.Size = new System.Drawing.Size(388, 135);
			this.groupBoxCM.TabIndex = 2;
			this.groupBoxCM.TabStop = false;
			this.groupBoxCM.Text = "Property";
			// 
			// propertyGridCM
			// 
			this.propertyGridCM.HelpVisible = false;
			this.propertyGridCM.Location = new System.Drawing.Point(6, 19);
			this.propertyGridCM.Name = "propertyGridCM";
			this.propertyGridCM.Size = new System.Drawing.Size(376, 110);
			this.propertyGridCM.TabIndex = 6;
			this.propertyGridCM.ToolbarVisible = false;
			// 
			// btnNew
			// 
			this.btnNew.Location = new System.Drawing.Point(172, 205);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(70, 23);
			this.btnNew.TabIndex = 1;
			this.btnNew.Text = "&New...";
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(330, 205);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(70, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Location = new System.Drawing.Point(251, 205);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(70, 23);
			this.btnSaveAs.TabIndex = 2;
			this.btnSaveAs.Text = "&Save as...";
			this.btnSaveAs.UseVisualStyleBackColor = true;
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(244, 375);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "&OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(325, 375);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FormCalendarManagement
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(412, 403);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnSaveAs);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.groupBoxCM);
			this.Controls.Add(this.labelCList);
			this.Controls.Add(this.dataGridViewCM);
			this.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCalendarManagement";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manage Calendars";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalendarManagement_FormClosing);
			this.Load += new System.EventHandler(this.FormCalendarManagement_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewCM)).EndInit();
			this.groupBoxCM.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.DataGridView dataGridViewCM;
		private System.Windows.Forms.Label labelCList;
		private System.Windows.Forms.GroupBox groupBoxCM;
		private System.Windows.Forms.PropertyGrid propertyGridCM;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSaveAs;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGridViewTextBoxColumn CalendarName;
		private System.Windows.Forms.DataGridViewTextBoxColumn Source;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Active;
		private System.Windows.Forms.DataGridViewTextBoxColumn Status;
	}
}
