/*
 * Defines the settings records that XmlSerializer reads and writes. Each public field maps to a
 * child element named by its XmlElement attribute, or by the field name where no attribute is
 * given. The serializer runs the parameterless constructor before filling fields, so field
 * initializers supply the value for any element missing from a file, and fields without one fall
 * back to their type default.
 */
using System.Xml;
using System.Xml.Serialization;

namespace DesktopiCalendar.Kernel
{	
	/// <summary>
	/// Only DisplayCalendar and SidebarMode default to true; every other bool here reads as false
	/// when its element is missing.
	/// </summary>
	public class GeneralSetting
	{
        [XmlElement("RunAtStartup")]
        public bool RunAtStartup;

        [System.Xml.Serialization.XmlElement("StartBigCalendar")]
        public bool StartBigCalendar = false;

        [System.Xml.Serialization.XmlElement("HourlyTimeAnnouncement")]
        public bool HourlyTimeAnnouncement;

        [System.Xml.Serialization.XmlElement("ReminderWav")]
        public string ReminderWav;

        [System.Xml.Serialization.XmlElement("ShowThreeMonths")]
        public bool ShowThreeMonths = false;

        [System.Xml.Serialization.XmlElement("ShowTraditional")]
        public bool ShowTraditional = false;

        [System.Xml.Serialization.XmlElement("AutoHide")]
        public bool AutoHide = false;

        [System.Xml.Serialization.XmlElement("SingleRow")]
        public bool SingleRow = false;

        [System.Xml.Serialization.XmlElement("DisplayMotto")]
        public bool DisplayMotto = false;

        [System.Xml.Serialization.XmlElement("DisplayCalendar")]
        public bool DisplayCalendar = true;

        [System.Xml.Serialization.XmlElement("SidebarMode")]
        public bool SidebarMode = true;

		/// <summary>
		/// Element names are the file format. Fields such as FirstDayofWeek, DisplayEvent,
		/// DisplayTodo and CheckUpdate can be renamed freely, but changing the attribute text stops
		/// existing files from loading those values.
		/// </summary>
		[System.Xml.Serialization.XmlElement("FirstDayOfWeek")]
		public int FirstDayofWeek;

		[System.Xml.Serialization.XmlElement("DisplayAppointment")]
        public bool DisplayEvent;
		
		[System.Xml.Serialization.XmlElement("DisplayTask")]
        public bool DisplayTodo;
        
		[System.Xml.Serialization.XmlElement("DisplayWeather")]
        public bool DisplayWeather;

        [System.Xml.Serialization.XmlElement("DisplayNote")]
        public bool DisplayNote;

		[System.Xml.Serialization.XmlElement("AutoCheck")]
        public bool CheckUpdate;

        /// <summary>
        /// This bool and the int SyncGoogleInterval below are separate elements, and neither reads
        /// the other's value.
        /// </summary>
        [System.Xml.Serialization.XmlElement("GoogleSyncInterval")]
        public bool GoogleSyncInterval;

        [System.Xml.Serialization.XmlElement("IsStartFromSunday")]
        public bool IsStartFromSunday;

        [System.Xml.Serialization.XmlElement("SyncGoogleInterval")]
        public int SyncGoogleInterval;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public GeneralSetting() { }
	}

	public class AppearenceSetting
	{
		[System.Xml.Serialization.XmlElement("StyleName")]
		public string StyleName;

		[System.Xml.Serialization.XmlElement("Transparent")]
		public int Transparent;

		[System.Xml.Serialization.XmlElement("WindowStyle")]
		public string WindowStyle;

		[System.Xml.Serialization.XmlElement("Movable")]
        public bool Movable;

        /// <summary>
        /// Sidebar defaults to true, while SingleLine, Normal and AntiAlias default to false and
        /// Screen to 1.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Sidebar")]
        public bool Sidebar = true;

        [XmlElement("SingleLine")]
        public bool SingleLine = false;

        [XmlElement("Normal")]
        public bool Normal = false;

        [XmlElement("AntiAlias")]
        public bool AntiAlias = false;

        [XmlElement("Screen")]
        public int Screen = 1;
            
		public AppearenceSetting() { }
	}

    public class WeatherSetting
    {
        //auto
        [XmlElement("autolocation")]
        public bool autolocation;

        //WeatherSource
        [XmlElement("citytype")]
        public string citytype;

        /// <summary>
        /// The element text contry must keep this spelling to match stored files.
        /// </summary>
        [XmlElement("contry")]
        public string contry;

        [XmlElement("cityname")]
        public string cityname;

        [XmlElement("latitude")]
        public float latitude;

        [XmlElement("longitude")]
        public float longitude;

        [XmlElement("station")]
        public string station;

        [XmlElement("hours")]
        public int hours;

        [XmlElement("refreshinterval")]
        public bool refreshinterval;

        [XmlElement("autosave")]
        public bool autosave;

        //Preferences

        [XmlElement("Centigrade")]
        public bool Centigrade;

        [XmlElement("Fahrenheit")]
        public bool Fahrenheit;

        [XmlElement("notuseproxy")]
        public bool notuseproxy;

        [XmlElement("usehttpproxy")]
        public bool usehttpproxy;

        [XmlElement("useproxy")]
        public bool useproxy;

        [XmlElement("proxyserver")]
        public string proxyserver;

        [XmlElement("proxyport")]
        public int proxyport;

        [XmlElement("proxyusername")]
        public string proxyusername;

        [XmlElement("proxypassword")]
        public string proxypassword;

        public WeatherSetting() { }

    }

    public class Appointment
    {
        [XmlElement("ShowCalIcon")]
        public bool ShowCalIcon;

        [XmlElement("ShowCatIcon")]
        public bool ShowCatIcon;

        [XmlElement("Maxday")]
        public int Maxday = 3;

        [XmlElement("ShowDate")]
        public bool ShowDate = true;

        public Appointment() { }
    }

    public class TodoTask
    { 
        [XmlElement("MaxTask")]
        public int MaxTask;

        [XmlElement("ShowTaskDone")]
        public bool ShowTaskDone;

        [XmlElement("ShowTaskLevel")]
        public int ShowTaskLevel;

        /// <summary>
        /// Stored under the element name TaskAPIKey rather than the field name.
        /// </summary>
        [XmlElement("TaskAPIKey")]
        public string APIKey;

        public TodoTask() { }
    }

    public class Motto
    {
        /// <summary>
        /// With no XmlElement attribute, this field is written as a Content element.
        /// </summary>
        public string Content;
        public Motto() { }
    }

    public class FirstRun
    {
        /// <summary>
        /// The element name is lowercase isfirsttime, and a file lacking it reads as false.
        /// </summary>
        [XmlElement("isfirsttime")]
        public bool IsFirstTime = false;

        public FirstRun() { }
    }
}
