/*
 * Holds saved window positions, one title-and-coordinate record per window, as a single shared
 * instance kept in an XML file. CreateInstance must run first: it fixes the file path and loads
 * the file, falling back to an empty list. After that, GetWindow looks up or adds records and
 * Serialize writes the whole instance back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DesktopiCalendar.Core
{
    public class PositionManager
    {
        [XmlArrayItem("Windows")]
        public List<WindowPos> WindowPoses { get; }

        public static PositionManager Instance { get; private set; }

        public static string Path {get;private set;}

        public static void CreateInstance(string path)
        {
            // The file name is appended as is, so path needs a trailing separator: "cfg\\" gives
            // "cfg\\Position.xml".
            Path = path + "Position.xml";
            Instance = DeSerialize();
            if (Instance == null)
            {
                // Used when the file is missing or cannot be read, since XmlDeSerialize then
                // returns null.
                Instance = new PositionManager();
            }
        }

        public PositionManager() {
            WindowPoses = new List<WindowPos>();
        }

        public WindowPos GetWindow(string title, WindowPos windowPos = null)
        {
            // Titles match exactly and the first match wins. A supplied default gets the title and
            // is appended so later lookups find it; with no default the result is null.
            foreach (var pos in WindowPoses)
            {
                if (pos.Title == title)
                {
                    return pos;
                }
            }
            if (windowPos != null)
            {
                windowPos.Title = title;
                WindowPoses.Add(windowPos);
            }
            return windowPos;
        }


        private static PositionManager DeSerialize()
        {
            return Utils.XmlDeSerialize<PositionManager>(Path);
        }

        public static void Serialize()
        {
            // Before CreateInstance, Path is null, and the write fails inside XmlSerialize's catch
            // without notice.
            Utils.XmlSerialize<PositionManager>(Instance, Path);
        }

        public class Coordinate
        {
            [XmlElement("X")]
            public double X = 0.0;
            [XmlElement("Y")]
            public double Y = 0.0;
        }

        public class WindowPos
        {
            [XmlElement("Title")]
            public string Title;
            [XmlElement("Coordinate")]
            public Coordinate Coordinate = new Coordinate();
        }
    }
}
