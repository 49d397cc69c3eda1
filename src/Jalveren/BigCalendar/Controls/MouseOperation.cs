/*
 * Plain data holders for panel interaction: the kind of mouse operation under way, the selected
 * event together with the point and date it applies to, and the clickable "More" area of a month
 * cell with the date it belongs to.
 */
using System;
using System.Drawing;
using DesktopiCalendar.Kernel.Calendars;

namespace Jalveren.BigCalendar.Controls
{
    /// <summary>
    /// 鼠标操作类型
    /// </summary>
    public enum OperationOfMouse
    {
        none,
        drag,
        resize
    }

    /// <summary>
    /// 面板的鼠标与选中状态
    /// </summary>
    public class MouseOperation
    {
        public CalendarEvent SelectedEventView { get; set; }
        public OperationOfMouse Operate { get; set; }
        public Point Location { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// 月视图中事件放不下的单元格右下角的 "More"
    /// </summary>
    public class MoreButton
    {
        public DateTime date;
        public Rectangle Rect;
    }
}
