/*
 * Fetches daily weather forecasts and caches them. GetWeatherAnalyzer works under a lock and
 * rebuilds the shared instance from the server once the refresh time has passed, using the
 * location in the saved weather settings. Each day's icon name is mapped to a local image file,
 * with a fallback image when the file is missing. Days are stored by calendar date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DesktopiCalendar.Core;
using Newtonsoft.Json;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// 天气预报
    /// </summary>
    public class WeatherForecast
    {
        /// <summary>
        /// 一天的预报（温度为摄氏度）
        /// </summary>
        public class WeatherItem
        {
            /// <summary>
            /// The JSON field names map onto these properties; Image is filled in locally, not from
            /// JSON.
            /// </summary>
            [JsonProperty("date")]
            public DateTime Date { get; set; }
            [JsonProperty("low")]
            public int LowTemperature { get; set; }
            [JsonProperty("high")]
            public int HighTemperature { get; set; }
            [JsonProperty("text")]
            public string Text { get; set; }
            [JsonProperty("icon")]
            public string Icon { get; set; }

            //天气图标文件的完整路径
            [JsonIgnore]
            public string Image { get; set; }
        }
    }

    /// <summary>
    /// 天气：从服务器读取 Setting.ObjWeather 所在地的每日预报，按日期保存
    /// </summary>
    public class WeatherAnalyzer
    {
        //大日历周视图表头用的名称
        public class WeatherIndication : WeatherForecast.WeatherItem
        {
            public string ImgFilename
            {
                get { return Image; }
            }
        }

        public Location Location { get; private set; }
        public Dictionary<DateTime, WeatherIndication> ObjWeathers { get; private set; }

        /// <summary>
        /// Last successful result, shared by all callers; it stays null until a fetch returns data.
        /// </summary>
        private static WeatherAnalyzer instance = null;
        /// <summary>
        /// Earliest time the next fetch may run; MinValue makes the first call fetch.
        /// </summary>
        private static DateTime nextLoad = DateTime.MinValue;
        private static object instanceLock = new object();

        /// <summary>
        /// 每 ObjWeather.hours 小时（至少一小时）读一次预报；没有数据时为 null
        /// </summary>
        public static WeatherAnalyzer GetWeatherAnalyzer()
        {
            lock (instanceLock)
            {
                if (DateTime.Now >= nextLoad)
                {
                    Setting setting = Setting.Instance();
                    WeatherSetting ws = setting.ObjWeather;
                    // Set before the request, so a failed fetch is not retried until the next
                    // interval; an hours setting of 0 or less still waits one hour.
                    nextLoad = DateTime.Now.AddHours(Math.Max(ws.hours, 1));

                    WeatherAnalyzer wa = new WeatherAnalyzer();
                    wa.Location = new Location { Name = ws.cityname, Station = ws.station, Country = ws.contry, Latitude = ws.latitude, Longitude = ws.longitude };
                    // The coordinates use invariant culture, so decimals always use a dot, e.g.
                    // 31.23 and not 31,23.
                    string url = CalDavServer.Protocol + CalDavServer.Domain + "/v1/weather/forecast?city=" + Uri.EscapeDataString(ws.cityname ?? "")
                        + "&station=" + Uri.EscapeDataString(ws.station ?? "") + "&country=" + Uri.EscapeDataString(ws.contry ?? "")
                        + "&latitude=" + ws.latitude.ToString(CultureInfo.InvariantCulture) + "&longitude=" + ws.longitude.ToString(CultureInfo.InvariantCulture);
                    List<WeatherIndication> days = RestClient.GetResponse<List<WeatherIndication>>(url, "application/json");
                    if (days != null)
                    {
                        wa.ObjWeathers = new Dictionary<DateTime, WeatherIndication>();
                        foreach (WeatherIndication day in days)
                        {
                            // Example: icon "rain" maps to AppDataPath + img\weather\rain.png.
                            day.Image = setting.AppDataPath + @"img\weather\" + day.Icon + ".png";
                            if (!File.Exists(day.Image))
                                day.Image = setting.AppWeatherErrFile;
                            // Keyed by the date part only, so a repeated date keeps the last
                            // entry.
                            wa.ObjWeathers[day.Date.Date] = day;
                        }
                        // Replaced only when data came back; otherwise callers keep getting the
                        // previous forecast.
                        instance = wa;
                    }
                }
                return instance;
            }
        }
    }
}
