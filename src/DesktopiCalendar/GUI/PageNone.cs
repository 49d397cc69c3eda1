using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// Page shown when no recurrence applies; it holds only a centred label.
    /// </summary>
    public class PageNone : System.Windows.Forms.UserControl
    {
        public PageNone()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Must run after InitializeComponent, which creates lblNone.
            this.InitUIString();
        }

        private void InitUIString()
        {
            lblNone.Text = Languages.FmtResString("pageNonelblNoneText");
        }

        private System.Windows.Forms.Label lblNone;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNone = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNone
            // 
            this.lblNone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNone.Location = new System.Drawing.Point(0, 0);
            this.lblNone.Name = "lblNone";
            this.lblNone.Size = new System.Drawing.Size(444, 112);
            this.lblNone.TabIndex = 0;
            this.lblNone.Text = "(None)";
            this.lblNone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PageNone
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblNone);
            this.Name = "PageNone";
            this.Size = new System.Drawing.Size(444, 112);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
