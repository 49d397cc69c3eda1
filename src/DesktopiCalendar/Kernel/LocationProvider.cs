/*
 * Reads a JSON array of Location objects from a file with Newtonsoft.Json and copies each one into
 * a new Cities collection. Any failure is swallowed, so callers receive whatever was added before
 * it, which may be an empty collection.
 */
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
        public static Cities GetLocations(string file)
        {
            Cities cities = new Cities();
            try
            {
                using (StreamReader sr = File.OpenText(file))
                {
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        // A file holding JSON null gives a null list, which makes the loop throw
                        // and leaves cities empty.
                        List<Location> locations = serializer.Deserialize<List<Location>>(reader);
                        foreach (Location location in locations)
                        {
                            cities.Add(location);
                        }
                    }
                }
            }

            catch { }
            return cities;
        }
    }
}
