/*
 * Holds one location entry, with coordinates as floats, plus Cities, a list type for these
 * entries.
 */
using System.Collections.Generic;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// cities.json 中的一个城市
    /// </summary>
    public class Location
    {
        public string Name;
        public string Station;
        public string Country;
        public float Latitude;
        public float Longitude;
    }

    public class Cities : List<Location>
    {
    }
}
