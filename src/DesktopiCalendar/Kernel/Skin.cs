/*
 * Defines the XML model of a visual skin: the fonts, colours, offsets, backgrounds and buttons for
 * each desktop window. The model is read from and written to a skin.xml file. Skin holds one
 * section object per window and keeps a static cached instance tied to the file name it was loaded
 * from. Loading reads the file as text, renames the generic WindowSetting tags by their position
 * and lowercases booleans, then deserializes. Saving serializes the current object, applies a text
 * replacement and overwrites the same file. The nested classes create their child objects in their
 * constructors, so a file that lacks an element still produces non-null sections.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// Fonts are stored as attributes. Colours stay as strings and are converted only when
    /// ToRGBColor or GetBackgroundColor is called.
    /// </summary>
    [XmlType("Font")]
    public class CFont
    {
        [XmlAttribute("size")]
        public int Size;
        [XmlAttribute("color")]
        public string Color;
        [XmlAttribute("fontName")]
        public string FontName;
        [XmlAttribute("style")]
        public int Style;
        [XmlAttribute("shadow")]
        public bool Shadow;
        public Color ToRGBColor()
        {
            return ImageProcessing.TransformStringToColor(this.Color);
        }
        public CFont(string fontName, int size, int style, string color)
        {
            Size = size;
            FontName = fontName;
            Style = style;
            Color = color;
            Shadow = false;
        }
        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create CFont while reading.
        /// </summary>
        public CFont() { }
        /// <summary>
        /// Creates a GDI+ font with Size in points. Style is cast to FontStyle flags, so for
        /// example 3 means Bold | Italic.
        /// </summary>
        public static Font ToFont(CFont cfont)
        {
            return new Font(cfont.FontName, cfont.Size, (FontStyle)cfont.Style);
        }

    }
    public struct XmlPoint
    {
        [XmlAttribute]
        public int X;
        [XmlAttribute]
        public int Y;
        /// <summary>
        /// Private, so XmlSerializer ignores it. toPoint refreshes it from X and Y, which makes X
        /// and Y the authoritative values.
        /// </summary>
        private System.Drawing.Point pt;

        public XmlPoint(System.Drawing.Point point)
        {
            pt = point;
            X = pt.X;
            Y = pt.Y;
        }

        public System.Drawing.Point toPoint()
        {
            pt.X = X;
            pt.Y = Y;
            return pt;
        }

        public void fromPoint(System.Drawing.Point point)
        {
            X = point.X;
            Y = point.Y;
            pt = point;
        }

        public static implicit operator System.Drawing.Point(XmlPoint xmlPoint)
        {
            return xmlPoint.toPoint();
        }

        public static implicit operator XmlPoint(System.Drawing.Point point)
        {
            return new XmlPoint(point);
        }
    }

    /// <summary>
    /// The four margin ints are excluded from serialization, and the Margin property carries them
    /// instead as one XmlMargin element.
    /// </summary>
    public class Background
    {
        [XmlIgnore]
        public int MarginLeft;
        [XmlIgnore]
        public int MarginTop;
        [XmlIgnore]
        public int MarginRight;
        [XmlIgnore]
        public int MarginBottom;

        private XmlMargin margin = new XmlMargin();
        public string Bitmap;
        public int Width;
        public int Height;
        public int TextMaxWidth;
        public int BottomPadding = 15;
        public XmlPoint Offset = new System.Drawing.Point();
        /// <summary>
        /// The getter rebuilds the stored XmlMargin from the ints every time, so changes made
        /// directly to the ints appear on save. The setter copies the incoming values back into the
        /// ints.
        /// </summary>
        public XmlMargin Margin
        {
            get
            {
                margin.Left = MarginLeft;
                margin.Top = MarginTop;
                margin.Right = MarginRight;
                margin.Bottom = MarginBottom;
                return margin;
            }
            set
            {
                margin = value;
                MarginLeft = margin.Left;
                MarginRight = margin.Right;
                MarginBottom = margin.Bottom;
                MarginTop = margin.Top;
            }
        }
    }
    public class XmlMargin
    {
        [XmlAttribute("top")]
        public int Top;
        [XmlAttribute("left")]
        public int Left;
        [XmlAttribute("right")]
        public int Right;
        [XmlAttribute("bottom")]
        public int Bottom;
    }
    public class Header
    {
        public int Align;
        public string Bitmap;
        public string Text;
        public CFont Font = new CFont();
        public XmlPoint Offset = new System.Drawing.Point();
    }
    public class EventsFont
    {
        public CFont Font = new CFont();
    }
    public class ParentForm
    {
        [XmlElement("Background")]
        public Background ObjBackground;
        [XmlElement("Header")]
        public Header ObjHeader;
        [XmlElement("EventList")]
        public EventsFont ObjEventList;
        [XmlElement("EventDay")]
        public EventsFont ObjEventDay;
        [XmlElement("MenuButton")]
        public NpButton ObjMenuBtn;
        [XmlElement("CloseButton")]
        public NpButton ObjCloseBtn;
        [XmlAttribute("windowName")]
        public string Name = " ";
        /// <summary>
        /// Every child object is created up front so that sections missing from a skin file keep
        /// these defaults instead of being null.
        /// </summary>
        public ParentForm()
        {
            ObjBackground = new Background();
            ObjHeader = new Header();
            ObjEventList = new EventsFont();
            ObjEventDay = new EventsFont();
            ObjMenuBtn = new NpButton();
            ObjCloseBtn = new NpButton();
            // Uses the runtime type name, for example "EventForm" for an EventForm. Derived
            // constructors run later and can overwrite it.
            Name = this.GetType().Name;
        }
    }
    public class CalendarForm : ParentForm
    {
        public class Year
        {
            public CFont Font = new CFont();
            [XmlElement(typeof(XmlPoint))]
            public XmlPoint Offset = new System.Drawing.Point();
        }
        public class Month
        {
            public CFont Font = new CFont();
            [XmlElement()]
            public XmlPoint Offset = new System.Drawing.Point();
        }
        public class WeekNumber
        {
            public CFont Font = new CFont();
            public bool Visible;
            public XmlPoint Offset = new System.Drawing.Point();
        }
        public class WeekDay
        {
            public CFont Font;
            public bool UseShort = false;
            /// <summary>
            /// The parameterless overload is the one XmlSerializer uses. The CFont overload lets
            /// code share an existing font object.
            /// </summary>
            public WeekDay()
            {
                Font = new CFont();
            }
            public WeekDay(CFont cfont)
            {
                Font = cfont;
            }
        }
        public class Day
        {
            [XmlElement("VerticalSpace")]
            public int DayVerticalSpace = 23;
            [XmlElement("WeekendColor")]
            public string WeekendColor = "$FF8080FF";
            public int Dayspace;
            public string EventColor;
            public string HolidayColor;
            public CFont Font = new CFont();
            public XmlPoint Offset = new System.Drawing.Point();
        }
        [XmlElement("Year")]
        public Year ObjYear;
        [XmlElement("Month")]
        public Month ObjMonth;
        [XmlElement("WeekNumber")]
        public WeekNumber ObjWeekNumber;
        [XmlElement("WeekDay")]
        public WeekDay ObjWeekDay;
        [XmlElement("Day")]
        public Day ObjDay;
        [XmlElement("PreButton")]
        public NpButton ObjPreBtn;
        [XmlElement("NextButton")]
        public NpButton ObjNxtBtn;
        [XmlElement("TodayImg")]
        public string TodayImg = "today.png";

        public CalendarForm()
        {
            ObjYear = new Year();
            ObjMonth = new Month();
            ObjWeekNumber = new WeekNumber();
            ObjWeekDay = new WeekDay();
            ObjDay = new Day();
            ObjPreBtn = new NpButton();
            ObjNxtBtn = new NpButton();
            Name = "CalendarForm";
        }
    }
    /// <summary>
    /// Constructors run base first. Name is set to the type name, then to "CalendarForm", and
    /// finally to "SingleRowForm" here.
    /// </summary>
    public class SingleRowForm : CalendarForm
    {
        [XmlElement("Show")]
        public bool Show;
        public SingleRowForm()
        {
            Show = false;
            Name = "SingleRowForm";
        }
    }
    public class NpButton
    {
        public double Width;
        public double Height;
        public string Img;
        public string ImgD;
    }
    public class EventForm : ParentForm
    {
        [XmlElement("AddButton")]
        public NpButton ObjAddBtn;
        public EventForm()
        {
            ObjAddBtn = new NpButton();
        }
    }
    public class TodoForm : EventForm
    {
        [XmlElement("PreButton")]
        public NpButton ObjPreBtn;
        [XmlElement("NextButton")]
        public NpButton ObjNxtBtn;
        public TodoForm():base()
        {
            ObjPreBtn = new NpButton();
            ObjNxtBtn = new NpButton();
            Name = "TaskForm";
        }
    }
    public class WeatherForm : ParentForm
    {
        public CFont TodayTemperature = new CFont("Microsoft YaHei", 16, 0, "$ffffffff");
        public CFont Today = new CFont("Microsoft YaHei", 7, 0, "$ffffffff");
        public CFont WeekdayName = new CFont("Microsoft YaHei", 9, 0, "$ffffffff");
        public CFont CityName = new CFont("Microsoft YaHei", 7, 0, "$ffffffff");
        public CFont Temperature = new CFont("Microsoft YaHei", 7, 0, "$ffffffff");
        public int VerticalSpace = 7;
        public System.Drawing.Size TodayWeatherSize = new System.Drawing.Size(90, 90);
    }
    public class MottoForm
    {
        public int Width = 600;
        public int Height = 100;
        public CFont Font = new CFont("Microsoft YaHei", 32, 0, "$ffffffff");
    }
    /// <summary>
    /// Opacity and the colour string have defaults for skin files that omit them. The colour is
    /// parsed only when GetBackgroundColor is called.
    /// </summary>
    public class GernalBackground
    {
        public string Bitmap;
        public Color GetBackgroundColor()
        {
            return ImageProcessing.TransformStringToColor(BackgroundColor);
        }
        public int Opacity = 100;
        public  string BackgroundColor= "$59000000";
    }
    public class GeneralForm
    {
        [XmlElement("Background")]
        public GernalBackground ObjBackground;
        [XmlAttribute("Lines")]
        public string Lines = "$66ffffff";
        [XmlAttribute("Width")]
        public int Width = 300;
        [XmlAttribute("SideBar")]
        public bool SideBar = false;
        [XmlAttribute("AutoHide")]
        public bool AutoHide = false;
        public GeneralForm()
        {
            ObjBackground = new GernalBackground();
        }
        public Color LinesColor()
        {
            return ImageProcessing.TransformStringToColor(Lines);
        }
    }
    public class Skin
    {
        /// <summary>
        /// Not serialized. It is set after each load and is the path StoreSkinSettings writes back
        /// to.
        /// </summary>
        private string skinFilename = null;
        private static Skin ObjSkin;
        [XmlElement("SingleRowForm")]
        public SingleRowForm ObjSingleRowForm;
        [XmlElement("CalendarForm")]
        public CalendarForm ObjCalendarForm;
        [XmlElement("EventForm")]
        public EventForm ObjEventForm;
        [XmlElement("TodoForm")]
        public TodoForm ObjTodoForm;
        [XmlElement("WeatherForm")]
        public WeatherForm ObjWetherForm;
        [XmlElement("MottoForm")]
        public MottoForm ObjMottoForm;
        [XmlElement("GeneralForm")]
        public GeneralForm ObjGeneralForm;
        private Skin()
        {
            ObjSingleRowForm = new SingleRowForm();
            ObjCalendarForm = new CalendarForm();
            ObjEventForm = new EventForm();
            ObjTodoForm = new TodoForm();
            ObjWetherForm = new WeatherForm();
            ObjMottoForm = new MottoForm();
            ObjGeneralForm = new GeneralForm();
        }
        public static Skin InitSkinObj(string filename)
        {

            // Reloads only when there is no cache or the file name differs. The same name returns
            // the cached object even if the file has changed since; ReloadSkin forces a fresh
            // read.
            if (ObjSkin == null || ObjSkin.skinFilename != filename)
                ObjSkin = LoadSkin(filename);
            return ObjSkin;
        }
        /// <summary>
        /// Throws on a missing file or invalid XML, and this method does not catch it. The object
        /// created first is discarded once deserialization succeeds.
        /// </summary>
        public static Skin LoadSkin(string filename)
        {
            Skin objSkin = new Skin();
            string skinStr = File.ReadAllText(filename);

            skinStr = HandleBeforeLoad(skinStr);
            XmlSerializer config = new XmlSerializer(typeof(Skin));
            StringReader objStream = new StringReader(skinStr);
            objSkin = (Skin)config.Deserialize(objStream);
            // Recorded after deserialization because the field is private and not part of the XML.
            objSkin.skinFilename = filename;

            return objSkin;
        }
        /// <summary>
        /// Returns null when nothing has been loaded yet.
        /// </summary>
        public static Skin ReloadSkin()
        {
            if (ObjSkin != null)
            {
                ObjSkin = LoadSkin(ObjSkin.skinFilename);
            }
            return ObjSkin;
        }
        public static void ReleaseSkinObj()
        {
            ObjSkin = null;
        }
        /// <summary>
        /// Skips the cache, so the result is separate from the object returned by InitSkinObj.
        /// </summary>
        public static Skin CreateNewSkinObj(string filename)
        {
            return LoadSkin(filename);
        }
        /// <summary>
        /// Reads a font from raw XML attributes by name. Size and fontName must be present, or
        /// GetNamedItem returns null and the call throws.
        /// </summary>
        private void ProcessFont(CFont font, System.Xml.XmlAttributeCollection attrCol)
        {
            font.Size = Int32.Parse(attrCol.GetNamedItem("size").InnerText);
            font.Color = attrCol.GetNamedItem("color").InnerText;
            font.FontName = attrCol.GetNamedItem("fontName").InnerText;
            // These may not exist yet..
            string tmp = attrCol.Count > 3 ? attrCol.GetNamedItem("style").InnerText : "0";
            font.Style = Int32.Parse(tmp);
            tmp = attrCol.Count > 4 ? attrCol.GetNamedItem("shadow").InnerText : "false";
            font.Shadow = Boolean.Parse(tmp);
        }
        /// <summary>
        /// A null argument keeps the current section. The whole skin is then serialized and
        /// overwrites skinFilename. Returns true whenever no exception is thrown; errors propagate
        /// to the caller.
        /// </summary>
        public bool StoreSkinSettings(SingleRowForm singleRowForm, CalendarForm calendarForm, EventForm eventForm, WeatherForm weatherForm, TodoForm todoForm, MottoForm mottoForm, GeneralForm generalForm)
        {
            if (singleRowForm != null)
                ObjSingleRowForm = singleRowForm;
            if (calendarForm != null)
                ObjCalendarForm = calendarForm;
            if (eventForm != null)
                ObjEventForm = eventForm;
            if (weatherForm != null)
                ObjWetherForm = weatherForm;
            if (todoForm != null)
                ObjTodoForm = todoForm;
            if (mottoForm != null)
                ObjMottoForm = mottoForm;
            if (generalForm != null)
                ObjGeneralForm = generalForm;

            XmlSerializer config = new XmlSerializer(typeof(Skin));
            MemoryStream output = new MemoryStream();
            config.Serialize(output, this);
            string outs = Encoding.UTF8.GetString(output.ToArray());
            outs = BeforeSave(outs);
            File.WriteAllText(skinFilename, outs);
            output.Close();
            return true;

        }
        /// <summary>
        /// A plain substring replacement over the entire serialized text, so a matching attribute
        /// value or text node would be rewritten too.
        /// </summary>
        private static string BeforeSave(string output)
        {
            output = output.Replace("ObjEventForm", "WindowSetting");
            output = output.Replace("ObjTodoForm", "WindowSetting");
            output = output.Replace("ObjWetherForm", "WindowSetting");

            return output;
        }
        private static string HandleBeforeLoad(string loadStr)
        {
            StringReader sr = new StringReader(loadStr);
            string Output = "";
            string Curline = "";
            int tagCount = 0;
            while (true)
            {
                Curline = sr.ReadLine();
                if (Curline != null)
                {
                    if (Curline.Contains("WindowSetting"))
                    {
                        tagCount = tagCount + 1;
                        if (tagCount == 3 || tagCount == 4)
                        {
                            Curline = Curline.Replace("WindowSetting", "EventForm");
                        }
                        else if (tagCount == 5 || tagCount == 6)
                        {
                            Curline = Curline.Replace("WindowSetting", "TodoForm");
                        }
                        else if (tagCount == 7 || tagCount == 8)
                        {
                            Curline = Curline.Replace("WindowSetting", "WeatherForm");
                        }
                    }
                    Output = Output + Curline + "\n";
                }
                else
                {
                    break;
                }
            }
            // Same boolean lowercasing as in Setting, so that XmlSerializer accepts True and False
            // written by hand.
            Output = System.Text.RegularExpressions.Regex.Replace(Output, "(?<=[>\"])True(?=[<\"])", "true");
            Output = System.Text.RegularExpressions.Regex.Replace(Output, "(?<=[>\"])False(?=[<\"])", "false");
            return Output;
        }

        /// <summary>
        /// Overwrites the skin with the copy stored beside it under the same name plus "back", for
        /// example skin.xml from skin.xmlback. Returns null if the copy or the load fails.
        /// </summary>
        public static Skin SetDefaultSkin(string fileName)
        {
            try
            {
                File.Copy(fileName + "back", fileName, true);
                // Returns a fresh object without touching the cached instance, so InitSkinObj with
                // the same name still returns the old one until ReloadSkin or ReleaseSkinObj is
                // called.
                return LoadSkin(fileName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
