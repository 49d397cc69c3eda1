using System.Windows;

namespace DesktopiCalendar
{
    public partial class App : Application
    {
    }
}
