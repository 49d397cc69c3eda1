/*
 * Loads, holds and saves the user settings for the desktop calendar as one XML file. It also works
 * out the data directory from the registry and builds every resource path from that directory.
 * Instance creates a single shared Setting on first use: it reads Setting.xml, patches the text so
 * XmlSerializer can parse it, deserializes it, then clamps a few values and fills the category
 * images. The Store* methods each change one part of the object in memory and then write the whole
 * object back with StoreSetting, so every save rewrites the file completely.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Management;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Linq;
using System.Text;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// Only the public members without XmlIgnore go into Setting.xml. The paths, OStype and
    /// category pictures are rebuilt at runtime and are never saved.
    /// </summary>
    [XmlRoot("setting")]
    public class Setting
    {
        /// <summary>
        /// The shared instance, filled lazily by Instance. GetOrderParams reads this field
        /// directly, so Instance must have run before it is called.
        /// </summary>
        private static Setting ObjSetting;
        [XmlIgnore]
        public string OStype { get; set; }
        [XmlIgnore]
        public string AppFilename
        {
            get
            {
                return System.Windows.Forms.Application.ExecutablePath;
            }
        }
        [XmlIgnore]
        public string AppPath
        {
            get
            {
                return appPath;
            }
            private set
            {
                appPath = value;
            }
        }
        [XmlIgnore]
        public string AppDataPath
        {
            get
            {
                return appDataPath;
            }
            // The value given here is a registry subkey path, not a directory. The setter reads
            // that key's "Appdata" value and appends the application's own subfolder to it.
            private set
            {
                RegistryKey key = null;
                try
                {
                    key = Registry.CurrentUser.OpenSubKey(value);
                    appDataPath = key.GetValue("Appdata").ToString() + @"\nextocal\xrichengw\";
                }
                catch (Exception ex)
                {
                    // If the key or the value is missing, the error is only logged and appDataPath
                    // stays null. Every derived path then becomes a bare relative name; for
                    // example, AppSettingFilename becomes "Setting.xml".
                    SysLog.AddLog("Set application path: " + ex.Message);
                }
                finally
                {
                    if (key != null)
                        key.Close();
                }
            }
        }
        [XmlIgnore]
        public string AppSettingFilename => appDataPath + "Setting.xml";


        /// <summary>
        /// Depends on the current style. For example, StyleName "Metal" gives appDataPath +
        /// skins\Metal\, and AppSkinFilename then appends skin.xml.
        /// </summary>
        [XmlIgnore]
        public string AppSkinPath => appDataPath + @"skins\" + ObjAppearenceSetting.StyleName + @"\";
        [XmlIgnore]
        public string AppSkinRootPath => appDataPath + @"skins\";
        [XmlIgnore]
        public string AppSkinFilename => AppSkinPath + @"skin.xml";
        [XmlIgnore]
        public string WeatherImgFilename => appDataPath + @"image.xml";
        [XmlIgnore]
        public string AppFormPosFilename => appDataPath + @"formpos.ini";
        [XmlIgnore]
        public string AppCalendarFile => appDataPath + @"vnCalendars.xml";
        [XmlIgnore]
        public string AppCalendarData => appDataPath + @"CalendarData\";
        [XmlIgnore]
        public string AppCalendarIcons => appDataPath + @"CalendarIcon\";
        [XmlIgnore]
        public string AppCategoryPictures => appDataPath + @"CategoryPic\";
        [XmlIgnore]
        public string AppWeatherErrFile => appDataPath + @"img\defaulticon\weathererror.png";
        [XmlIgnore]
        public string AppOutdayIcon => appDataPath + @"img\flag_red.png";
        [XmlIgnore]
        public string AppFutureIcon => appDataPath + @"img\flag_yellow.png";
        [XmlIgnore]
        public string AppPublicCldFile => appDataPath + @"PublicCalList.xml";
        [XmlIgnore]
        public string AppCityFilename1 => appDataPath + @"cities.json";
        [XmlIgnore]
        public string AppCityFilename2 => appDataPath + @"zipcode.txt";
        [XmlIgnore]
        public string AppIconFile => appDataPath + @"img\CalendarIco.png";
        [XmlIgnore]
        public string ErrIconFile => appDataPath + @"img\CalendarIco2.png";
        [XmlIgnore]
        public string AddIconFile => appDataPath + @"img\add.png";
        [XmlIgnore]
        public string TodoSortFilename => appDataPath + @"todosort.ini";
        /// <summary>
        /// Not saved. LoadCategoryPic fills it from embedded resources, keyed by category name.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, System.Drawing.Image> CategoryPictures = new Dictionary<string, System.Drawing.Image>();


        private string appPath = null;
        private string appDataPath = null;
        [XmlElement("GeneralSetting")]
        public GeneralSetting ObjGeneralSetting;
        [XmlElement("AppearenceSetting")]
        public AppearenceSetting ObjAppearenceSetting;
        [XmlElement("weather")]
        public WeatherSetting ObjWeather;
        [XmlElement("Appointment")]
        public Appointment ObjAppointment;
        [XmlElement("Task")]
        public TodoTask ObjTodoTask;
        [XmlElement("Motto")]
        public Motto ObjMottoConfig = new Motto();
        [XmlElement("FirstRun")]
        public FirstRun ObjFirstRun;
        [XmlElement("ColorIndex")]
        public int ColorIndex = 0;
        /// <summary>
        /// Private, so code outside the class gets the shared object through Instance.
        /// CopyDefaultData is the exception: it builds a throwaway instance only to resolve the
        /// data path.
        /// </summary>
        private Setting()
        {
            OStype = GetOSType();
            ObjGeneralSetting = new GeneralSetting();
            ObjAppearenceSetting = new AppearenceSetting();
            ObjWeather = new WeatherSetting();
            ObjAppointment = new Appointment();
            ObjTodoTask = new TodoTask();
            ObjFirstRun = new FirstRun();
            // A fresh object counts as a first run. A loaded Setting.xml replaces this flag with
            // its stored value, and StoreFirstTime clears it.
            ObjFirstRun.IsFirstTime = true;

            AppPath = GetAppPath();
            // Every derived path reads appDataPath, so none of them is valid until this assignment
            // has run.
            AppDataPath = @"software\microsoft\windows\currentversion\explorer\shell folders";
        }
        /// <summary>
        /// Asks WMI for the operating system name and keeps the text before the first '|'. Any WMI
        /// failure gives "Unknown"; if the query returns several rows, the last one wins.
        /// </summary>
        private string GetOSType()
        {
            string OSFullname = null;
            string OStype = "Unknown";
            string OSver = null;
            try
            {
                OSver = Environment.OSVersion.ServicePack;
                WqlObjectQuery objQuery = new WqlObjectQuery("select * from win32_OperatingSystem");
                ManagementObjectSearcher objSearcher = new ManagementObjectSearcher(objQuery);
                foreach (ManagementObject obj in objSearcher.Get())
                {
                    OSFullname = obj["name"].ToString();
                    string[] names = OSFullname.Split('|');
                    OStype = names[0];
                }
            }
            catch
            {
                return "Unknown";
            }
            return OStype;
        }
        private string GetAppPath()
        {
            return Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        }
        /// <summary>
        /// Throws if Setting.xml is missing or cannot be deserialized; nothing here catches it.
        /// Instance therefore leaves the cache empty on failure, and the next call tries again.
        /// </summary>
        public static Setting LoadSetting()
        {

            // This instance exists only to resolve AppSettingFilename. The deserialized object
            // then replaces it.
            Setting objSettings = new Setting();
            string settingXml = File.ReadAllText(objSettings.AppSettingFilename);
            settingXml = HandleBeforeLoad(settingXml);
            XmlSerializer config = new XmlSerializer(typeof(Setting));
            StringReader objStream = new StringReader(settingXml);
            objSettings = (Setting)config.Deserialize(objStream);
            if (string.IsNullOrEmpty(objSettings.ObjAppearenceSetting.StyleName))
                objSettings.ObjAppearenceSetting.StyleName = "Transparent";
            // Caps the stored day count. For example, a file holding 45 loads as 31; values of 31
            // or less pass through unchanged.
            if (objSettings.ObjAppointment.Maxday > 31)
                objSettings.ObjAppointment.Maxday = 31;
            // CategoryPictures is not serialized, so it has to be refilled after every
            // deserialization.
            objSettings.LoadCategoryPic();
            return objSettings;
        }
        /// <summary>
        /// Rewrites text that XmlSerializer would reject. Empty latitude, longitude and proxyport
        /// elements cannot be parsed as numbers, so they become 0.
        /// </summary>
        private static string HandleBeforeLoad(string loadStr)
        {
            StringReader sr = new StringReader(loadStr);
            string Output = "";
            string Curline = "";
            while (true)
            {
                Curline = sr.ReadLine();
                if (Curline != null)
                {
                    // Matches only when the whole trimmed line is exactly the empty element. An
                    // empty element sharing a line with other markup is left as it is.
                    if (Curline.Trim() == "<latitude />")
                        Curline = Curline.Replace("<latitude />", "<latitude>0</latitude>");
                    else if (Curline.Trim() == "<longitude />")
                        Curline = Curline.Replace("<longitude />", "<longitude>0</longitude>");
                    else if (Curline.Trim() == "<proxyport />")
                        Curline = Curline.Replace("<proxyport />", "<proxyport>0</proxyport>");
                    Output += Curline + "\n";
                }
                else
                {
                    break;
                }
            }
            // XmlSerializer accepts only lowercase booleans. The lookarounds limit the change to
            // whole text nodes and attribute values; for example, <Movable>True</Movable> becomes
            // <Movable>true</Movable> and shadow="False" becomes shadow="false".
            Output = System.Text.RegularExpressions.Regex.Replace(Output, "(?<=[>\"])True(?=[<\"])", "true");
            Output = System.Text.RegularExpressions.Regex.Replace(Output, "(?<=[>\"])False(?=[<\"])", "false");
            return Output;
        }
        /// <summary>
        /// The first successful call loads from disk. Later calls return the same object, so edits
        /// made through it are visible everywhere until StoreSetting saves them.
        /// </summary>
        public static Setting Instance()
        {
            if (ObjSetting == null)
            {
                ObjSetting = LoadSetting();
            }
            return ObjSetting;
        }
        //把程序目录 Data 下的默认数据复制到数据目录，已有的文件不覆盖
        public static void CopyDefaultData()
        {
            // The source is the Data folder next to the assembly file, found from CodeBase.
            string source = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Setting).Assembly.CodeBase).LocalPath), "Data");
            string target = new Setting().AppDataPath;
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Removes the source prefix and its separator to get the relative path. For
                // example, source C:\app\Data and file C:\app\Data\skins\a\skin.xml give
                // skins\a\skin.xml under the target directory.
                string dest = Path.Combine(target, file.Substring(source.Length + 1));
                if (!File.Exists(dest))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(file, dest);
                }
            }
        }
        //服务器地址：启动时读一次 App.config 的 appSettings，有的键覆盖代码中的默认值
        public static void LoadServerSetting(System.Collections.Specialized.NameValueCollection appSettings)
        {
            // The NameValueCollection indexer returns null for a missing key, so ?? keeps the
            // current value in that case.
            CalDavServer.Protocol = appSettings["CalDavServer.Protocol"] ?? CalDavServer.Protocol;
            CalDavServer.Domain = appSettings["CalDavServer.Domain"] ?? CalDavServer.Domain;
            Core.RestClient.QRCodeUrl = appSettings["RestClient.QRCodeUrl"] ?? Core.RestClient.QRCodeUrl;
            GUI.FormBugReport.FeedbackUrl = appSettings["FormBugReport.FeedbackUrl"] ?? GUI.FormBugReport.FeedbackUrl;
        }
        public static string GetOrderParams()
        {
            string orderParams = "style=";
            string StyleName = ObjSetting.ObjAppearenceSetting.StyleName;
            // A style's position in this array is the number sent as the style parameter, so
            // reordering or inserting entries changes the codes.
            string[] styles = new string[] { "BlackGlass", "Glass2", "BlackBox", "BlackGlass(small)", "Glass3", "Glass4", "Metal", "Metal2", "Pink", "ThinGlass", "SemiTrans", "ThinGlass(small)", "Trans(blue_small)", "Trans(Large)", "Trans(white_small)", "Transparent" };
            for (int i = 0; i < styles.Length; i++)
            {
                if (StyleName.Equals(styles[i]))
                {
                    // For example, "Metal" gives "style=6". A name that is not in the list appends
                    // nothing and leaves "style=&version=…".
                    orderParams += i.ToString();
                }
            }
            orderParams += "&version=" + System.Windows.Forms.Application.ProductVersion;
            return orderParams;
        }
        public static string GetRandomSkin()
        {
            // Next(2) returns 0 or 1, so each of the two skins comes back about half the time.
            Random rnd = new Random();
            if (rnd.Next(2) == 1)
                return "Glass2";
            else
                return "BlackGlass";
        }
        public void LoadCategoryPic()
        {
            // Clearing first lets the method run again without Add throwing on duplicate keys.
            CategoryPictures.Clear();
            CategoryPictures.Add("Anniversary", Properties.Resources.Anniversary);
            CategoryPictures.Add("Birthday", Properties.Resources.Birthday);
            CategoryPictures.Add("Business", Properties.Resources.Business);
            CategoryPictures.Add("Important", Properties.Resources.Important);
            CategoryPictures.Add("Personal", Properties.Resources.Personal);
            CategoryPictures.Add("Phone Call", Properties.Resources.Phone_Call);
            CategoryPictures.Add("Travel Required", Properties.Resources.Travel_Required);
            CategoryPictures.Add("Vacation", Properties.Resources.Vacation);
            CategoryPictures.Add("Meeting", Properties.Resources.ico_jiaqi);
            CategoryPictures.Add("GetTogether", Properties.Resources.ico_jucan);
            CategoryPictures.Add("Basketball", Properties.Resources.ico_lanqiu);
            CategoryPictures.Add("Football", Properties.Resources.ico_zuqiu);
            CategoryPictures.Add("Sport", Properties.Resources.ico_yundong);
            CategoryPictures.Add("Holiday", Properties.Resources.ico_jieri);
        }
        public bool StoreSetting()
        {
            // Locks on this instance so two saves through the same object do not write the file at
            // the same time.
            lock (this)
            {
                try
                {
                    XmlSerializer config = new XmlSerializer(typeof(Setting));
                    MemoryStream output = new MemoryStream();
                    config.Serialize(output, this);
                    // Serializes into memory first, then writes the file in one call.
                    string outs = Encoding.UTF8.GetString(output.ToArray());
                    File.WriteAllText(AppSettingFilename, outs);

                    output.Close();
                    return true;
                }
                catch
                {
                    // Any serialization or I/O error is swallowed, so callers learn of a failure
                    // only from the false result. StoreFirstTime and StoreCheckUpdate ignore that
                    // result.
                    return false;
                }
            }

        }
        public void StoreFirstTime()
        {
            DateTimeFormatInfo currentInfo = DateTimeFormatInfo.CurrentInfo;
            // Only Sunday and Monday are handled. Under a culture whose week starts on another
            // day, the week settings keep their previous values, and the first-run flag is still
            // cleared and saved.
            if (currentInfo.FirstDayOfWeek == DayOfWeek.Sunday)
            {
                // Stores the DayOfWeek number: 0 for Sunday, 1 for Monday.
                ObjGeneralSetting.FirstDayofWeek = (int)currentInfo.FirstDayOfWeek;
                ObjGeneralSetting.IsStartFromSunday = true;
            }
            else if (currentInfo.FirstDayOfWeek == DayOfWeek.Monday)
            {
                ObjGeneralSetting.FirstDayofWeek = (int)currentInfo.FirstDayOfWeek;
                ObjGeneralSetting.IsStartFromSunday = false;
            }
            ObjFirstRun.IsFirstTime = false;
            StoreSetting();
        }
        public void StoreCheckUpdate(bool check)
        {
            ObjGeneralSetting.CheckUpdate = check;
            StoreSetting();
        }
        public bool StoreFilter(int filter)
        {
            ObjTodoTask.ShowTaskLevel = filter;
            return StoreSetting();
        }
        public bool StoreDisplay(string which, bool display)
        {
            // The keys are UI names, and two of them map to differently named fields:
            // "DisplayAppointment" sets DisplayEvent and "DisplayTask" sets DisplayTodo. An
            // unknown key changes nothing but still saves.
            switch (which)
            {
                case "DisplayCalendar":
                    ObjGeneralSetting.DisplayCalendar = display;
                    break;
                case "DisplayAppointment":
                    ObjGeneralSetting.DisplayEvent = display;
                    break;
                case "DisplayWeather":
                    ObjGeneralSetting.DisplayWeather = display;
                    break;
                case "DisplayTask":
                    ObjGeneralSetting.DisplayTodo = display;
                    break;
                case "DisplayMotto":
                    ObjGeneralSetting.DisplayMotto = display;
                    break;
            }
            return StoreSetting();
        }
        public bool StoreMovable(bool movable)
        {
            ObjAppearenceSetting.Movable = movable;
            return StoreSetting();
        }
        public bool StoreLocation(string cityName, string station, string contry)
        {
            // Turning off autolocation keeps the chosen city from being replaced by automatic
            // detection.
            ObjWeather.autolocation = false;
            ObjWeather.cityname = cityName;
            ObjWeather.station = station;
            ObjWeather.contry = contry;
            return StoreSetting();
        }
        /// <summary>
        /// Store setting to xml config file and return setting state
        /// </summary>
        public bool StoreSettings(GeneralSetting generalSetting, AppearenceSetting appearenceSetting, WeatherSetting weather, Appointment appointment, TodoTask todotask, Motto motto)
        {
            // A null argument leaves that section unchanged. Non-null objects are stored by
            // reference, so the caller's instance becomes the live setting.
            if (generalSetting != null)
                ObjGeneralSetting = generalSetting;
            if (appearenceSetting != null)
                ObjAppearenceSetting = appearenceSetting;
            if (weather != null)
                ObjWeather = weather;
            if (appointment != null)
                ObjAppointment = appointment;
            if (todotask != null)
                ObjTodoTask = todotask;
            if (motto != null)
                ObjMottoConfig = motto;
            return StoreSetting();

        }
        /// <summary>
        /// Set system to startup from windows
        /// </summary>
        public void SetSelfStartup(bool startup)
        {
            string fileName = AppFilename;
            string exeName = Path.GetFileName(AppFilename);
            RegistryKey key = null;
            try
            {
                // The Run entry is named after the executable file name. The path is wrapped in
                // quotes so a directory with spaces still launches.
                key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                if (key == null)
                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                if (startup)
                    key.SetValue(exeName, "\"" + fileName + "\"");
                else
                {
                    key.SetValue(exeName, "");
                }

            }
            catch (Exception ex)
            {
                // Registry errors are only logged, so the caller gets no sign that the change
                // failed.
                SysLog.AddLog("Store auto start setting: " + ex.Message);
            }
            finally
            {
                if (key != null)
                    key.Close();
            }

        }
    }
}
