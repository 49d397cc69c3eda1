/*
 * Shows a place as degrees with hemisphere letters and as the raw "latitude,longitude" text in a
 * read-only box, with one button to close.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 事件地点：没有地图服务，只显示位置和经纬度
    /// </summary>
    public class FormMap : Form
    {
        private Label lblPlace;
        private TextBox txtBoxCoordinates;
        private Button btnClose;

        public FormMap(string latitude, string longitude)
        {
            InitializeComponent();
            this.Text = Languages.FmtResString("formMapText");
            btnClose.Text = Languages.FmtResString("formEventEditbtnOkText");
            double lat, lon;
            // Both parts must parse with the invariant culture, or the label stays empty and only
            // the raw text shows. Example: "-12.5" and "45" give "12.5° S, 45° E".
            if (double.TryParse(latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && double.TryParse(longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
                lblPlace.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.####}° {1}, {2:0.####}° {3}",
                    Math.Abs(lat), lat < 0 ? "S" : "N", Math.Abs(lon), lon < 0 ? "W" : "E");
            txtBoxCoordinates.Text = latitude + "," + longitude;
        }

        private void InitializeComponent()
        {
            this.lblPlace = new Label();
            this.txtBoxCoordinates = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblPlace.AutoSize = true;
            this.lblPlace.Location = new Point(12, 12);
            this.txtBoxCoordinates.Location = new Point(12, 36);
            this.txtBoxCoordinates.ReadOnly = true;
            this.txtBoxCoordinates.Size = new Size(260, 20);
            this.btnClose.Location = new Point(197, 68);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(284, 103);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPlace, this.txtBoxCoordinates, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
