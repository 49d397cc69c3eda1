namespace Jalveren.BigCalendar.Controls
{
    partial class CalendarListView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalendarListView));
            this.panel2 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calendarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.onlyShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Add = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tvCalendarList = new NoHScrollTree();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Add)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tvCalendarList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(175, 370);
            this.panel2.TabIndex = 3;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripSeparator1,
            this.renameToolStripMenuItem,
            this.propertyToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.calendarToolStripMenuItem,
            this.categoryToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.addToolStripMenuItem.Text = "&Add";
            // 
            // calendarToolStripMenuItem
            // 
            this.calendarToolStripMenuItem.Name = "calendarToolStripMenuItem";
            this.calendarToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.calendarToolStripMenuItem.Text = "New Calendar";
            this.calendarToolStripMenuItem.Click += new System.EventHandler(this.calendarToolStripMenuItem_Click);
            // 
            // categoryToolStripMenuItem
            // 
            this.categoryToolStripMenuItem.Name = "categoryToolStripMenuItem";
            this.categoryToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.categoryToolStripMenuItem.Text = "New Category";
            this.categoryToolStripMenuItem.Click += new System.EventHandler(this.categoryToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            this.propertyToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.propertyToolStripMenuItem.Text = "Select Color";
            this.propertyToolStripMenuItem.Click += new System.EventHandler(this.propertyToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // onlyShowToolStripMenuItem
            // 
            this.onlyShowToolStripMenuItem.Name = "onlyShowToolStripMenuItem";
            this.onlyShowToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.onlyShowToolStripMenuItem.Text = "Only show";
            this.onlyShowToolStripMenuItem.Click += new System.EventHandler(this.onlyShowToolStripMenuItem_Click);
            // 
            // showAllToolStripMenuItem
            // 
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            this.showAllToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.showAllToolStripMenuItem.Text = "Show All";
            this.showAllToolStripMenuItem.Click += new System.EventHandler(this.showAllToolStripMenuItem_Click);
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "*.ics";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Calendar File|*.ics";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.btn_Add);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(175, 20);
            this.panel1.TabIndex = 2;
            // 
            // btn_Add
            // 
            this.btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.btn_Add.Image = global::DesktopiCalendar.Properties.Resources.add;
            this.btn_Add.Location = new System.Drawing.Point(155, 5);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(10, 10);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.TabStop = false;
            this.btn_Add.MouseLeave += new System.EventHandler(this.btn_Add_MouseLeave);
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            this.btn_Add.MouseEnter += new System.EventHandler(this.btn_Add_MouseEnter);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 20);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tvCalendarList
            // 
            this.tvCalendarList.AllowDrop = true;
            this.tvCalendarList.BackColor = System.Drawing.Color.White;
            this.tvCalendarList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvCalendarList.ContextMenuStrip = this.contextMenuStrip1;
            this.tvCalendarList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCalendarList.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.tvCalendarList.FullRowSelect = true;
            this.tvCalendarList.HideSelection = false;
            this.tvCalendarList.ImageIndex = 0;
            this.tvCalendarList.ImageList = this.imageList1;
            this.tvCalendarList.ItemHeight = 25;
            this.tvCalendarList.LabelEdit = true;
            this.tvCalendarList.Location = new System.Drawing.Point(0, 0);
            this.tvCalendarList.Margin = new System.Windows.Forms.Padding(0);
            this.tvCalendarList.Name = "tvCalendarList";
            this.tvCalendarList.SelectedImageIndex = 0;
            this.tvCalendarList.ShowLines = false;
            this.tvCalendarList.ShowPlusMinus = false;
            this.tvCalendarList.ShowRootLines = false;
            this.tvCalendarList.Size = new System.Drawing.Size(175, 370);
            this.tvCalendarList.TabIndex = 0;
            this.tvCalendarList.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvCalendarList_AfterCollapse);
            this.tvCalendarList.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvCalendarList_DrawNode);
            this.tvCalendarList.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvCalendarList_AfterLabelEdit);
            this.tvCalendarList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvCalendarList_MouseUp);
            this.tvCalendarList.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvCalendarList_DragDrop);
            this.tvCalendarList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCalendarList_AfterSelect);
            this.tvCalendarList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvCalendarList_MouseDown);
            this.tvCalendarList.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvCalendarList_DragEnter);
            this.tvCalendarList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCalendarList_NodeMouseClick);
            this.tvCalendarList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvCalendarList_KeyDown);
            this.tvCalendarList.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvCalendarList_AfterExpand);
            this.tvCalendarList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvCalendarList_ItemDrag);
            this.tvCalendarList.DragOver += new System.Windows.Forms.DragEventHandler(this.tvCalendarList_DragOver);
            this.tvCalendarList.Click += new System.EventHandler(this.tvCalendarList_Click);
            // 
            // CalendarListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CalendarListView";
            this.Size = new System.Drawing.Size(175, 390);
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Add)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private NoHScrollTree tvCalendarList;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calendarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem categoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onlyShowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PictureBox btn_Add;
        private System.Windows.Forms.Label label1;
    }
}
