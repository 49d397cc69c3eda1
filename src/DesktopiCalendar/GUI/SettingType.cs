/*
 * Identifies the settings pages; the values run from 0 (General) to 6 (Motto) in declaration
 * order.
 */
namespace DesktopiCalendar.GUI
{
    /// <summary>
    /// 设置窗口的页面，顺序与左边列表一致
    /// </summary>
    public enum SettingType
    {
        General,
        Appearance,
        Weather,
        Appointment,
        TodoTask,
        GoogleSync,
        Motto
    }
}
