// SyncServer: a stand-in for the servers Desktop iCalendar talks to, for running and testing it on this
// machine. It is not the real service. One fixed test account signs in at once (nothing is signed or
// checked but the fixed token); the "forecast" is computed from the date, a stand-in, not a forecast.
//
//   SyncServer.exe <port> <data folder>        listens on http://127.0.0.1:<port>/
//
// What it serves, written from the callers (CalDavServer, RestClient, FormBugReport, WeatherAnalyzer):
//   GET  /v1/wechat/login_qr_code, GET /v1/wechat/get_openid?scene_id=, POST /v1/auth/login,
//   GET  /v1/members/me (Authorization: the token), GET /cgi-bin/showqrcode?ticket= (the picture
//        LoginWindow shows where WeChat's QR code would be)
//   PROPFIND (Depth 1: displayname, calendar-color), REPORT calendar-query (VEVENT or VTODO), MKCOL (201),
//        PUT (201 new, 204 replaced), GET, DELETE under /v1/radicale/<unionid>/, and DELETE /v1/subscribe/<collection>;
//        stored as <data>/radicale/<unionid>/<collection>/<uid>.ics, name and colour in <collection>/.props
//   POST /feedback.php (the bug report form), kept as <data>/feedback/<time>.txt
//   GET  /v1/weather/forecast?city=&station=&country=&latitude=&longitude= : seven days from today
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyncServer
{
    public static class Program
    {
        // The test account
        const string OpenId = "test-openid";
        const string UnionId = "test-unionid";
        const string Token = "test-token";

        static readonly XNamespace D = "DAV:";
        static readonly XNamespace C = "urn:ietf:params:xml:ns:caldav";
        static readonly XNamespace I = "http://apple.com/ns/ical/";

        static string dataPath;
        static string baseUrl;
        static int lastScene = 0;

        public static void Main(string[] args)
        {
            dataPath = Path.GetFullPath(args[1]);
            baseUrl = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Console.WriteLine("SyncServer (stand-in) listening on " + baseUrl + ", data in " + dataPath);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url + ": " + ex);
                    try
                    {
                        Reply(context, 500, "text/plain", ex.Message);
                    }
                    catch
                    {
                    }
                }
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string method = request.HttpMethod;
            string path = request.Url.AbsolutePath;
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            bool signedIn = request.Headers["Authorization"] == Token;

            if (method == "GET" && path == "/v1/wechat/login_qr_code")
            {
                int scene = ++lastScene;
                string ticket = "stand-in-ticket-" + scene;
                ReplyJson(context, new { ticket, expire_seconds = "600", url = baseUrl + "cgi-bin/showqrcode?ticket=" + ticket, scene_id = scene.ToString() });
            }
            else if (method == "GET" && path == "/v1/wechat/get_openid")
            {
                // The test account "scans" every code at once
                int scene;
                if (int.TryParse(request.QueryString["scene_id"], out scene) && scene >= 1 && scene <= lastScene)
                    ReplyJson(context, new { openid = OpenId });
                else
                    Reply(context, 404, "text/plain", "unknown scene_id");
            }
            else if (method == "GET" && path == "/cgi-bin/showqrcode")
            {
                ReplyCodePicture(context, request.QueryString["ticket"]);
            }
            else if (method == "POST" && path == "/v1/auth/login")
            {
                if ((string)JObject.Parse(body)["openid"] == OpenId)
                    ReplyJson(context, new { accessToken = Token, unionid = UnionId });
                else
                    Reply(context, 401, "text/plain", "unknown openid");
            }
            else if (method == "GET" && path == "/v1/members/me")
            {
                if (signedIn)
                    ReplyJson(context, MeInfo());
                else
                    Reply(context, 401, "text/plain", "not signed in");
            }
            else if (method == "POST" && path == "/feedback.php")
            {
                KeepFeedback(HttpUtility.ParseQueryString(body));
                Reply(context, 200, "text/plain", "OK");
            }
            else if (method == "GET" && path == "/v1/weather/forecast")
            {
                ReplyJson(context, Enumerable.Range(0, 7).Select(i => DayWeather(DateTime.Today.AddDays(i))).ToArray());
            }
            else if (parts.Length >= 3 && parts[0] == "v1" && parts[1] == "radicale")
            {
                if (signedIn && parts[2] == UnionId)
                    CalDav(context, method, parts, body);
                else
                    Reply(context, 401, "text/plain", "not signed in");
            }
            else if (method == "DELETE" && parts.Length == 3 && parts[0] == "v1" && parts[1] == "subscribe")
            {
                // A subscription is a read-only collection of the signed-in account
                string dir = Path.Combine(dataPath, "radicale", UnionId, parts[2]);
                if (!signedIn)
                    Reply(context, 401, "text/plain", "not signed in");
                else if (!Directory.Exists(dir))
                    Reply(context, 404, "text/plain", "no such subscription");
                else
                {
                    Directory.Delete(dir, true);
                    Reply(context, 204, null, "");
                }
            }
            else
            {
                Reply(context, 404, "text/plain", "not served by the stand-in");
            }
        }

        #region CalDAV

        // parts: v1, radicale, <unionid>[, <collection>[, <item>.ics]]
        static void CalDav(HttpListenerContext context, string method, string[] parts, string body)
        {
            string home = Path.Combine(dataPath, "radicale", parts[2]);
            string collection = parts.Length > 3 ? Path.Combine(home, parts[3]) : null;
            string item = parts.Length > 4 ? Path.Combine(collection, parts[4]) : null;

            if (method == "PROPFIND" && parts.Length == 3)
            {
                // CalDavServer.GetCalendars takes the id from the href as href.Replace(unionid, "").Trim('/')
                XElement multistatus = new XElement(D + "multistatus", new XAttribute(XNamespace.Xmlns + "D", D), new XAttribute(XNamespace.Xmlns + "I", I),
                    Response("/" + parts[2] + "/", new XElement(D + "resourcetype", new XElement(D + "collection"))));
                if (context.Request.Headers["Depth"] != "0" && Directory.Exists(home))
                {
                    foreach (string dir in Directory.GetDirectories(home).OrderBy(d => d))
                    {
                        XElement props = XElement.Load(Path.Combine(dir, ".props"));
                        multistatus.Add(Response("/" + parts[2] + "/" + Path.GetFileName(dir) + "/",
                            new XElement(D + "displayname", (string)props.Element("displayname")),
                            new XElement(I + "calendar-color", (string)props.Element("calendar-color"))));
                    }
                }
                ReplyXml(context, multistatus);
            }
            else if (method == "REPORT" && parts.Length == 4)
            {
                if (!Directory.Exists(collection))
                {
                    Reply(context, 404, "text/plain", "no such collection");
                    return;
                }
                // calendar-query: the component named inside the VCALENDAR comp-filter
                XElement query = XElement.Parse(body);
                string component = query.Descendants(C + "comp-filter").Select(f => (string)f.Attribute("name")).LastOrDefault(n => n != "VCALENDAR");
                bool withEtag = query.Descendants(D + "getetag").Any();
                XElement multistatus = new XElement(D + "multistatus", new XAttribute(XNamespace.Xmlns + "D", D), new XAttribute(XNamespace.Xmlns + "C", C));
                foreach (string file in Directory.GetFiles(collection, "*.ics").OrderBy(f => f))
                {
                    string ics = File.ReadAllText(file, Encoding.UTF8);
                    if (component != null && !ics.Contains("BEGIN:" + component))
                        continue;
                    multistatus.Add(Response("/" + parts[2] + "/" + parts[3] + "/" + Path.GetFileName(file),
                        withEtag ? new XElement(D + "getetag", Etag(file)) : null,
                        new XElement(C + "calendar-data", ics)));
                }
                ReplyXml(context, multistatus);
            }
            else if (method == "MKCOL" && parts.Length == 4)
            {
                if (Directory.Exists(collection))
                {
                    Reply(context, 405, "text/plain", "collection exists");
                    return;
                }
                XElement mkcol = XElement.Parse(body);
                Directory.CreateDirectory(collection);
                new XElement("props",
                    new XElement("displayname", (string)mkcol.Descendants(D + "displayname").FirstOrDefault() ?? parts[3]),
                    new XElement("calendar-color", (string)mkcol.Descendants(I + "calendar-color").FirstOrDefault() ?? "")).Save(Path.Combine(collection, ".props"));
                Reply(context, 201, null, "");
            }
            else if (method == "PUT" && parts.Length == 5)
            {
                // Of the HTTP preconditions only If-None-Match: * is checked here; an If-Match
                // ETag, which servers honour under RFC 7232, is ignored on PUT and DELETE, so
                // writes always go through.
                if (!Directory.Exists(collection))
                    Reply(context, 409, "text/plain", "no such collection");
                else if (context.Request.Headers["If-None-Match"] == "*" && File.Exists(item))
                    Reply(context, 412, "text/plain", "item exists");
                else
                {
                    bool created = !File.Exists(item);
                    File.WriteAllText(item, body, new UTF8Encoding(false));
                    context.Response.AddHeader("ETag", Etag(item));
                    Reply(context, created ? 201 : 204, null, "");
                }
            }
            else if (method == "GET" && parts.Length == 5)
            {
                if (!File.Exists(item))
                    Reply(context, 404, "text/plain", "no such item");
                else
                {
                    context.Response.AddHeader("ETag", Etag(item));
                    Reply(context, 200, "text/calendar; charset=utf-8", File.ReadAllText(item, Encoding.UTF8));
                }
            }
            else if (method == "DELETE" && parts.Length == 5)
            {
                if (!File.Exists(item))
                    Reply(context, 404, "text/plain", "no such item");
                else
                {
                    File.Delete(item);
                    Reply(context, 200, null, "");
                }
            }
            else if (method == "DELETE" && parts.Length == 4)
            {
                if (!Directory.Exists(collection))
                    Reply(context, 404, "text/plain", "no such collection");
                else
                {
                    Directory.Delete(collection, true);
                    Reply(context, 200, null, "");
                }
            }
            else
            {
                Reply(context, 405, "text/plain", method + " is not served here by the stand-in");
            }
        }

        static XElement Response(string href, params XElement[] props)
        {
            return new XElement(D + "response",
                new XElement(D + "href", href),
                new XElement(D + "propstat",
                    new XElement(D + "prop", props),
                    new XElement(D + "status", "HTTP/1.1 200 OK")));
        }

        static string Etag(string file)
        {
            return "\"" + File.GetLastWriteTimeUtc(file).Ticks.ToString("x") + "-" + new FileInfo(file).Length + "\"";
        }

        #endregion

        #region Sign-in, feedback, weather

        static object MeInfo()
        {
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            return new
            {
                status = "active",
                roles = new[] { new { name = "member", id = "1" } },
                firstSignIn = "false",
                bindings = new
                {
                    wechat = new
                    {
                        basicInfo = new { nickname = "Test user", gender = "0", province = "", country = "", city = "", avatarUrl = "" },
                        unionid = UnionId,
                        gongzhonghao = new { openid = OpenId }
                    }
                },
                created_at = now,
                updated_at = now,
                id = UnionId
            };
        }

        // Stands where WeChat's QR code would be: nobody needs to scan it
        static void ReplyCodePicture(HttpListenerContext context, string ticket)
        {
            using (Bitmap bmp = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 4, 4, 191, 191);
                g.DrawString("Stand-in sign-in\nTest account, no scan needed\n\n" + ticket, font, Brushes.Black, new RectangleF(12, 12, 176, 176));
                bmp.Save(ms, ImageFormat.Png);
                Reply(context, 200, "image/png", ms.ToArray());
            }
        }

        static void KeepFeedback(NameValueCollection fields)
        {
            string dir = Path.Combine(dataPath, "feedback");
            Directory.CreateDirectory(dir);
            StringBuilder text = new StringBuilder();
            foreach (string key in fields.AllKeys)
                text.Append(key + ": " + fields[key] + "\r\n");
            File.WriteAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + ".txt"), text.ToString(), new UTF8Encoding(false));
        }

        // Not a forecast: the weather of a day is worked out from its date alone (a yearly swing of
        // the temperature and a sky picked by the day), so that every run shows the same.
        static object DayWeather(DateTime date)
        {
            string[] skies = { "Sunny", "Cloudy", "Overcast", "Rain", "Sunny", "Cloudy", "Showers" };
            int day = (int)(date - new DateTime(2000, 1, 1)).TotalDays;
            int high = (int)Math.Round(18 - 12 * Math.Cos(2 * Math.PI * (date.DayOfYear - 15) / 365.25)) + day % 5 - 2;
            int low = high - 6 - day % 4;
            string sky = skies[day % skies.Length];
            if (high <= 2 && (sky == "Rain" || sky == "Showers"))
                sky = "Snow";
            return new { date = date.ToString("yyyy-MM-dd"), low, high, text = sky, icon = sky.ToLowerInvariant() };
        }

        #endregion

        #region Replies

        static void ReplyJson(HttpListenerContext context, object value)
        {
            Reply(context, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(value));
        }

        static void ReplyXml(HttpListenerContext context, XElement root)
        {
            MemoryStream ms = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                root.Save(writer);
            }
            Reply(context, 207, "application/xml; charset=utf-8", ms.ToArray());
        }

        static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            Reply(context, status, contentType, Encoding.UTF8.GetBytes(text));
        }

        static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + status);
            context.Response.StatusCode = status;
            if (contentType != null)
                context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        #endregion
    }
}
