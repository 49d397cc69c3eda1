/*
 * A Panel that can take keyboard focus: the Selectable style plus TabStop make it focusable, and
 * each mouse press focuses it before normal mouse handling runs. The static RefreshiCalendar
 * passes a calendar refresh request on through XEventHandler.
 */
using System.Windows.Forms;
using DesktopiCalendar.Core;

namespace Jalveren.BigCalendar.Core
{
    /// <summary>
    /// 可获得焦点的 Panel
    /// </summary>
    public class SelectablePanel : Panel
    {
        public SelectablePanel()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        /// <summary>
        /// 日历数据改变后（保存、删除、显示/隐藏、改颜色），通知桌面窗口刷新
        /// </summary>
        public static void RefreshiCalendar()
        {
            XEventHandler.ShouldRefresh(RefreshType.CLDRefresh);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
