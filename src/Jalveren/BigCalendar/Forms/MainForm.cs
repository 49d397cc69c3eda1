using System.Windows.Forms;

namespace Jalveren.BigCalendar.Forms
{
    /// <summary>
    /// 大日历窗口
    /// </summary>
    public class MainForm : Form
    {
        public static MainForm MooCalendar = null;

        public void RefreshData()
        {
        }
    }
}
