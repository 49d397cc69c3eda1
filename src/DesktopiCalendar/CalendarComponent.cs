/*
 * Declares two WPF Control subclasses with no members of their own.
 */
namespace DesktopiCalendar
{
    public class CalendarComponent : System.Windows.Controls.Control
    {
    }

    public class PNodeItem : System.Windows.Controls.Control
    {
    }
}
