using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;

namespace DesktopiCalendar.Kernel
{
    class LocationProvider
    {
        /// <summary>
        /// Get the location list from Json file.
        /// </summary>
        public static Cities GetLocations(string file1)
        {
            Cities cities = new Cities();
            try
            {
                using (StreamReader sr = File.OpenText(file1))
                {
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        List<Location> cs = serializer.Deserialize<List<Location>>(reader);
                        foreach (Location c in cs)
                        {
                            cities.Add(c);
                        }
                    }
                }
            }

            catch { }
            return cities;
        }
    }
}
