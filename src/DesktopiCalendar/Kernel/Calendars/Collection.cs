/*
 * Holds a collection's ID, name and color, with the color kept as a string.
 */
namespace DesktopiCalendar.Kernel.Calendars
{
    //服务器上的一个CalDAV集合
    public class Collection
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
