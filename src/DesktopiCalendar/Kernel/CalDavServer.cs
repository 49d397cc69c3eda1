using DDay.iCal;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization.iCalendar.Components;

using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using DDay.iCal.Components;
using System.Text;

namespace DesktopiCalendar.Kernel
{
    public class CalDavServer
    {
        /// <summary>
        /// Static and public, but only read when an instance's fields are initialised, so changing
        /// it affects objects constructed afterwards, not existing ones.
        /// </summary>
        public static string Protocol = "https://";
        public static string Domain = "calendar-sync.example";
        string openID;
        /// <summary>
        /// Base URL for this account's collections; the constructor appends the account id, and
        /// several methods later append one trailing slash in place.
        /// </summary>
        string urlPath = Protocol + Domain + "/v1/radicale/"; 
        /// <summary>
        /// Base URL for subscription collections; DeleteSubscribe appends a trailing slash to it on
        /// first use.
        /// </summary>
        string subscribeUrlPath = Protocol + Domain + "/v1/subscribe/";

        /// <summary>
        /// The id is kept twice: as part of urlPath and on its own so GetCalendars can strip it out
        /// of returned hrefs.
        /// </summary>
        public CalDavServer(string openid)
        {
            this.openID = openid;
            this.urlPath += openid;
        }

        #region Search

        /// get principal
        /// <summary>
        /// Get Principal
        /// </summary>
        public string GetPrincipal(string url)
        {

            // Returns "" when the reply lacks a multistatus root or a current-user-principal href;
            // otherwise the href text with surrounding whitespace trimmed.
            string principal = "";
            HttpWebRequest request = GetHttpWebRequest(url, "PROPFIND", "text/xml; charset=utf-8", false, "", "1");

            string requestXml = "\r\n                <A:propfind xmlns:A='DAV:'>\r\n                <A:prop>\r\n                <A:current-user-principal/>\r\n                </A:prop>\r\n                </A:propfind>";

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXml);
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            using (WebResponse response = request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = new XmlDocument();
                doc.Load(stm);

                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("D", "DAV:");
                XmlNode multistatus = doc.SelectSingleNode("D:multistatus", manager);

                if (multistatus != null)
                {
                    string expr = "/D:multistatus/D:response/D:propstat/D:prop/D:current-user-principal/D:href";
                    XmlNode node = doc.SelectSingleNode(expr, manager);

                    if (node != null)
                        principal = node.InnerText;
                }
                return principal.Trim();
            }
        }

        /// Get collections
        /// <summary>
        /// Returns the list of calendar collections at the server.  
        /// Each element in the list is a URL to the collection.
        /// </summary>
        public List<Collection> GetCalendars()
        {
            // PROPFIND with Depth 1 on the account URL, asking for display name and colour of each
            // child; only responses with a non-empty href and display name become collections.
            List<Collection> collectionList = new List<Collection>();
            HttpWebRequest request = GetHttpWebRequest(urlPath, "PROPFIND", "text/xml; charset=utf-8", false, "", "1");

            //caldav xml
            string requestXml = "\r\n                    <A:propfind xmlns:A='DAV:' xmlns:I='http://apple.com/ns/ical/'>\r\n                    <A:prop>\r\n                    <A:displayname/>\r\n                    <A:posterImage/>\r\n                    <I:calendar-color/>\r\n                    </A:prop>\r\n                    </A:propfind>";

            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXml);
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            using (WebResponse response = request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = new XmlDocument();
                doc.Load(stm);

                XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
                manager.AddNamespace("D", "DAV:");
                manager.AddNamespace("I", "http://apple.com/ns/ical/");
                XmlNode multistatus = doc.SelectSingleNode("D:multistatus", manager);

                if (multistatus != null)
                {
                    // The loop bound counts every child node of multistatus, not just response
                    // elements, so indexes past the last response simply select nothing and are
                    // skipped by the null checks below.
                    for (int i = 1; i <= multistatus.ChildNodes.Count; i++)
                    {
                        //Series of statements to select exactly one response node given an index i (1-based)

                        //<D:href></D:href>
                        XmlNode href = multistatus.SelectSingleNode("/D:multistatus/D:response[" + i + "]/D:href", manager);

                        //Get name of collection
                        XmlNode name = multistatus.SelectSingleNode("/D:multistatus/D:response[" + i + "]/D:propstat/D:prop/D:displayname", manager);

                        //Get color of collection
                        XmlNode color = multistatus.SelectSingleNode("/D:multistatus/D:response[" + i + "]/D:propstat/D:prop/I:calendar-color", manager);

                        if (href != null && name != null && !string.IsNullOrEmpty(href.InnerText) && !string.IsNullOrEmpty(name.InnerText))
                        {
                           
                            Collection collection = new Collection();
                            collection.Name = name.InnerText;
                            // The id is the href with the account id removed and slashes trimmed
                            // from both ends, e.g. href "/abc/work/" with openID "abc" gives
                            // "//work/" and then "work".
                            collection.ID = href.InnerText.Replace(openID, "").Trim('/');
                            if (name.InnerText.Contains(";"))
                            {
                                string[] nameParts = name.InnerText.Split(';');
                                // Only a name with exactly three semicolon-separated parts is
                                // shortened to its first part: "Work;x;y" becomes "Work", while
                                // "A;B" or "A;B;C;D" keep the whole text.
                                if(nameParts.Length == 3)
                                {
                                    collection.Name = nameParts[0];
                                }
                            }

                            if (color != null) collection.Color = color.InnerText;
                            collectionList.Add(collection);
                        }
                    }
                }
            }

            return collectionList;
        }

        /// get events and todos from the calendar
        /// <summary>
        /// Retrieves all events and todos hosted at this collection.
        /// </summary>
        /// <returns>Calendar object containing all events and todos</returns>
        public iCalendar GetCalendarICS(string collection)
        {
            //読み込むカレンダーのパス
            string targetPath = urlPath + "/" + collection;
            // Two REPORT requests are made on the same collection URL, one filtered to VEVENT and
            // one to VTODO, and both results are joined inside a single VCALENDAR wrapper before
            // parsing.
            var depth = "1";
            HttpWebRequest request1 = GetHttpWebRequest(targetPath, "REPORT", "text/xml; charset=utf-8", false, "", depth);
            HttpWebRequest request2 = GetHttpWebRequest(targetPath, "REPORT", "text/xml; charset=utf-8", false, "", depth);

            //リクエスト1。VEVENT抽出用リクエストXML
            string requestXMLVEVENT = "<?xml version='1.0' encoding='utf-8' ?>\r\n                        <C:calendar-query xmlns:D='DAV:'\r\n                        xmlns:C='urn:ietf:params:xml:ns:caldav'>\r\n                            <D:prop>\r\n                                <C:calendar-data />\r\n                            </D:prop>\r\n                            <C:filter>\r\n                                <C:comp-filter name='VCALENDAR'>\r\n                                    <C:comp-filter name='VEVENT'/>\r\n                                </C:comp-filter>\r\n                            </C:filter>\r\n                        </C:calendar-query>";

            //リクエスト2。VTODO抽出用リクエストXML
            string requestXMLVTODO = "<?xml version='1.0' encoding='utf-8' ?>\r\n                        <C:calendar-query xmlns:D='DAV:'\r\n                        xmlns:C='urn:ietf:params:xml:ns:caldav'>\r\n                            <D:prop>\r\n                                \r\n                                <C:calendar-data />\r\n                            </D:prop>\r\n                            <C:filter>\r\n                                <C:comp-filter name='VCALENDAR'>\r\n                                    <C:comp-filter name='VTODO'/>\r\n                                </C:comp-filter>\r\n                            </C:filter>\r\n                        </C:calendar-query>";

            //抽出したアイテムを挿入する文字列
            string fullText = "BEGIN:VCALENDAR\r\nPRODID:-//Jalveren Inc//Desktop iCalendar//EN\r\nVERSION:2.0\r\n";

            #region リクエスト1
            //リクエストXMLのバイト配列取得
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXMLVEVENT);
            //リクエストストリームに書き込み
            request1.ContentLength = bytes.Length;
            Stream stream = request1.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // The second request's body is written only after the first response is obtained, so
            // the two queries run one after the other.
            using (WebResponse response = request1.GetResponse())
            {
                // レスポンスのストリームを取得
                Stream stm = response.GetResponseStream();

                //fullTextにレスポンスを追加
                fullText += GetUniqueComponentFromStream(stm);

                //リクエスト2設定
                bytes = System.Text.Encoding.UTF8.GetBytes(requestXMLVTODO);
                request2.ContentLength = bytes.Length;
                stream = request2.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }
            #endregion

            #region リクエスト2
            // If GetUniqueComponentFromStream returns null for either reply, the += adds nothing,
            // because C# string concatenation treats null as empty.
            using (WebResponse response = request2.GetResponse())
            {
                // レスポンスのストリームを取得
                Stream stm = response.GetResponseStream();

                //fullTextにレスポンスを追加
                fullText += GetUniqueComponentFromStream(stm);

                //FULLTEXTにテキスト追加
                fullText += "END:VCALENDAR";

                //iCalendarに変換して返す
                return BaseCalendar.LoadFromString(fullText);
            }
            #endregion
        }

        /// Get Etag in period.
        /// <summary>
        /// Retrieves all etags in defined perioid.
        /// </summary>
        /// <param name="start">period start</param>
        /// <param name="end">period end</param>
        /// <returns>sting containing all etags in defined period.</returns>
        public string GetEtag(DateTime start, DateTime end)
        {
            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                // Appended once and kept in the field, so later calls see the slash already
                // present.
                urlPath += "/";
            }
            HttpWebRequest request = GetHttpWebRequest(urlPath, "REPORT", "text/xml; charset=utf-8", false, "text/xml", "1");

            //Request XML
            string requestXMLVEVENT = "<?xml version='1.0' encoding='utf-8' ?>\r\n                        <C:calendar-query xmlns:D='DAV:'\r\n                        xmlns:C='urn:ietf:params:xml:ns:caldav'>\r\n                            <D:prop>\r\n                                <D:getetag />\r\n                             </D:prop>\r\n                            <C:filter>\r\n                                <C:comp-filter name='VCALENDAR'>\r\n                                    <C:comp-filter name='VEVENT'>\r\n                                        <C:time-range start='{0}' end='{1}'/>\r\n                                    </C:comp-filter>\r\n                                </C:comp-filter>\r\n                            </C:filter>\r\n                        </C:calendar-query>";
            // Both bounds are converted to UTC and written in the basic iCalendar form: four-digit
            // year, month, day, "T", hours, minutes, seconds and "Z", using the invariant culture
            // so digits and separators do not vary with locale.
            requestXMLVEVENT = string.Format(requestXMLVEVENT,
                                             start.ToUniversalTime().ToString("yyyyMMddTHHmmssZ", System.Globalization.CultureInfo.InvariantCulture),
                                             end.ToUniversalTime().ToString("yyyyMMddTHHmmssZ", System.Globalization.CultureInfo.InvariantCulture));

            //Send Complete Request
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXMLVEVENT);
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Response
            using (WebResponse response = request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = GetXMLFromStream(stm);
                // The returned value is every getetag text joined with no separator, so it can be
                // compared as a whole but not split back into single etags.
                return ParseEtags(doc);
            }
        }
        #endregion

        /// <summary>
        /// PROPFIND with Depth 0 asks only about the account collection itself for its getctag
        /// property; the result is the first getctag text found, or "" if none.
        /// </summary>
        public string GetCTag()
        {
            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            HttpWebRequest request = GetHttpWebRequest(urlPath, "PROPFIND", "text/xml; charset=utf-8", false, "text/xml", "0");

            //Request XML
            string requestXMLCTAG = "<?xml version='1.0' encoding='utf-8' ?>\r\n                        <D:propfind xmlns:D='DAV:'\r\n                        xmlns:CS='http://calendarserver.org/ns/'>\r\n                            <D:prop>\r\n                                <CS:getctag />\r\n                            </D:prop>\r\n                        </D:propfind>";
            //Send Complete Request
            byte[] bytes = Encoding.UTF8.GetBytes(requestXMLCTAG);
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Response
            using (WebResponse response = request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = GetXMLFromStream(stm);
                return ParseCTags(doc);
            }
        }

        
        #region Collection

        /// create collection
        /// <summary>
        /// Creates a new calendar collection at the desired URL. 
        /// Returns true if successful, otherwise returns an exception error.
        /// </summary>
        public bool CreateCollection(string collection, string name, string color)
        {
            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            // The new collection's URL is the account URL plus the given collection id.
            string targetPath = urlPath + collection;
            HttpWebRequest request = GetHttpWebRequest(targetPath, "MKCOL", "application/xml; charset=utf-8", false, "", "1");
            // Extended MKCOL body declaring a calendar collection that accepts VEVENT and VTODO;
            // name and colour go through SecurityElement.Escape so characters such as & and <
            // become XML entities instead of breaking the body.
            string requestXMLMKCOL = "<mkcol xmlns=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:caldav\" xmlns:CR=\"urn:ietf:params:xml:ns:carddav\" xmlns:I=\"http://apple.com/ns/ical/\" xmlns:INF=\"http://inf-it.com/ns/ab/\">\n  <set>\n    <prop>\n      <resourcetype>\n        <collection/>\n        <C:calendar/>\n      </resourcetype>\n      <C:supported-calendar-component-set>\n        <C:comp name=\"VEVENT\"/>\n        <C:comp name=\"VTODO\"/>\n      </C:supported-calendar-component-set>\n      <displayname>"+ System.Security.SecurityElement.Escape(name) + "</displayname>\n      <I:calendar-color>"+ System.Security.SecurityElement.Escape(color) + "</I:calendar-color>\n      <C:calendar-description></C:calendar-description>\n    </prop>\n  </set>\n</mkcol>";

            //リクエストXMLのバイト配列取得
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXMLMKCOL);
            request.ContentLength = bytes.Length; //Mono 发 MKCOL 的正文时不带 Content-Length
            //リクエストストリームに書き込み
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
                // HttpWebRequest throws WebException for error status codes, so this check only
                // separates success codes other than 200 and 201; such exceptions propagate to the
                // caller.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created) return false;
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
            return true;
        }

        /// delete collection & dele subscribe collection
        /// <summary>
        /// Deletes the calendar collection and all items contained within it. 
        /// Do not use this unless you are sure you want to delete the items at the collection.
        /// </summary>
        /// <returns>true if collection deleted</returns>
        public bool DeleteCollection(string collection)
        {
            // One fixed collection id is never deleted; the method returns false without
            // contacting the server.
            if ("f63f6721-5b6e-4760-8c85-231bf095ff6a-default" == collection)
            {
                return false;
            }

            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            string targetPath = urlPath + collection;
            // Sent as DELETE to the collection URL; the XML body written below goes with it.
            HttpWebRequest request = GetHttpWebRequest(targetPath, "DELETE", "application/xml; charset=utf-8", false, "", "1");

            string requestXML = "<?xml version='1.0' encoding='utf-8'?>\r\n                          <propfind xmlns='AV:'\r\n                                  xmlns:C='urn:ietf:params:xml:ns:caldav'\r\n                                  xmlns:CR='urn:ietf:params:xml:ns:carddav'\r\n                                  xmlns:I='http://apple.com/ns/ical/'\r\n                                  xmlns:INF='http://inf-it.com/ns/ab/'\r\n                                  xmlns:RADICALE='http://radicale.org/ns/' >\r\n                                <prop>\r\n                                    <resourcetype/>\r\n                                    <RADICALE:displayname/>\r\n                                    <I:calendar-color/>\r\n                                    <INF:addressbook-color/>\r\n                                    <C:calendar-description/>\r\n                                    <C:supported-calendar-component-set/>\r\n                                    <CR:addressbook-description/>\r\n                                </prop>\r\n                            </propfind>";

            //Send Complete Request
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestXML);
            request.ContentLength = bytes.Length;
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
                // Only status 200 counts as success; any other status, and any exception (logged
                // through SysLog), ends in false.
                if (response.StatusCode == HttpStatusCode.OK)
                    return true;
            }
            catch (WebException ex)
            {
                SysLog.AddLog(ex.Message);
            }
            catch (Exception ex)
            {
                SysLog.AddLog(ex.Message);
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
            return false;
        }
        /// <summary>
        /// Works on the subscription base URL rather than urlPath; one fixed subscription id is
        /// refused and returns false without a request.
        /// </summary>
        public bool DeleteSubscribe(string collection)
        {
            //購読削除
            if ("f63f6721-5b6e-4760-8c85-231bf095ff6a-subscribe" != collection)
            {
                //HttpWebRequest Set
                if (!subscribeUrlPath.EndsWith("/"))
                {
                    subscribeUrlPath += "/";
                }
                string targetPath = subscribeUrlPath + collection;
                // Empty content type means GetHttpWebRequest sets none, and no body is written
                // before GetResponse.
                HttpWebRequest request = GetHttpWebRequest(targetPath, "DELETE", "", false, "", "1");

                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                    // Here success is only status 204; every other outcome, including logged
                    // exceptions, returns false.
                    if (response.StatusCode == HttpStatusCode.NoContent)
                        return true;
                }
                catch (WebException ex)
                {
                    SysLog.AddLog(ex.Message);
                }
                catch (Exception ex)
                {
                    SysLog.AddLog(ex.Message);
                }
                finally
                {
                    if (response != null)
                        response.Close();
                }
            }
            return false;
        }

        #endregion
        #region Unique Component

        /// upd unique component
        /// <summary>
        /// Modifies an existing unique component (Event, Journal, or Todo) at the desired collection.
        /// Returns true if successful, otherwise returns an exception error.
        /// </summary>
        public bool ModifyUniqueComponent(string collection, UniqueComponent obj)
        {
            // A null component gives false, while a component with a missing or blank UID throws,
            // so callers see these two cases differently.
            if (obj == null)
            {
                return false;
            }
            else if (obj.UID.Value == null || obj.UID.Value.Trim() == "")
            {
                throw new Exception("Invalid UID.");
            }

            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            // Each item lives at collection/UID.ics, so the UID alone decides which resource is
            // overwritten.
            string targetPath = urlPath + collection + "/" + obj.UID.Value + ".ics";
            // Unlike AddUniqueComponent, no If-None-Match is sent, so the PUT replaces an existing
            // item as well as creating a missing one.
            HttpWebRequest request = GetHttpWebRequest(targetPath, "PUT", "text/plain; charset=utf-8", false, "", "1");

            // A TRIGGER whose duration is a bare "P" is rewritten as an explicit zero duration
            // "PT0S" before sending.
            string requestComponent = ParseUniqueComponentToString(obj);
            //To solve Google Calendar's 400 error
            requestComponent = requestComponent.Replace("TRIGGER:P\r\n", "TRIGGER:PT0S\r\n");

            //Send Complete Request
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestComponent);
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Get Response
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // 200, 201 and 204 are all accepted as success for a PUT; other success codes
                // return false, and error codes surface as WebException from GetResponse.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.NoContent)
                {
                    return true;
                }
                return false;
            }
        }

        /// del unique component
        /// <summary>
        /// Deletes an existing unique component (Event, Journal, or Todo) at the desired collection.
        /// Returns true if successful, otherwise returns an exception error.
        /// </summary>
        /// <param name="obj">The unique component to modify with an available UID</param>
        /// <returns>True if delete was successful, or an exception error</returns>
        public bool DeleteUniqueComponent(string collection, UniqueComponent obj)
        {
            // Validates the component, then delegates to the UID overload, which repeats the UID
            // and trailing-slash checks.
            if (obj == null)
            {
                return false;
            }
            else if (obj.UID.Value == null || obj.UID.Value.Trim() == "")
            {
                throw new Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            return DeleteUniqueComponent(collection, obj.UID.Value);
        }

        /// del unique component
        /// <summary>
        /// Deletes an existing unique component (Event, Journal, or Todo) at the desired collection.
        /// Returns true if successful, otherwise returns an exception error.
        /// </summary>
        /// <param name="UID">The unique componet uid</param> <returns>True if delete was successful, or an exception error</returns>
        public bool DeleteUniqueComponent(string collection, string UID)
        {
            // Builds the same collection/UID.ics URL as the upload methods, so an item is deleted
            // by the same path it was stored under.
            if (UID == null || UID.Trim() == "")
            {
                throw new Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            string targetPath = urlPath + collection + "/" + UID + ".ics";
            HttpWebRequest request = GetHttpWebRequest(targetPath, "DELETE", "text/plain; charset=utf-8", false, "", "1");

            // Get response
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // Only status 200 returns true; a 204 reply returns false and error codes throw
                // from GetResponse.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
        }

        /// add unique component
        /// <summary>
        /// Uploads a new unique component (Event, Journal, or Todo) to the desired collection.
        /// </summary>
        /// <param name="obj">The unique component to upload with an available UID</param>
        /// <returns>Returns true if successful, otherwise returns an exception error</returns>
        public bool AddUniqueComponent(string collection, UniqueComponent obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj.UID.Value == null || obj.UID.Value.Trim() == "")
            {
                throw new Exception("Invalid UID.");
            }

            //HttpWebRequest Set
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            string targetPath = urlPath + collection + "/" + obj.UID.Value + ".ics";
            // If-None-Match: * makes the PUT conditional on no resource existing at that URL, so
            // uploading a UID that already exists fails with an error status and GetResponse
            // throws.
            HttpWebRequest request = GetHttpWebRequest(targetPath, "PUT", "text/plain; charset=utf-8", true, "", "0");

            string requestComponent = ParseUniqueComponentToString(obj);
            //To solve Google Calendar's 400 error
            requestComponent = requestComponent.Replace("TRIGGER:P\r\n", "TRIGGER:PT0S\r\n");

            //Send Complete Request
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(requestComponent);
            Stream stream = request.GetRequestStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            // Get Response
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.NoContent)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion


        #region Client Task
        /// Get unique component by UID
        public string GetUniqueComponentByUid(string collection, string UID)
        {
            // Downloads one item by its UID and returns only its VEVENT or VTODO text, without
            // time zones or the VCALENDAR wrapper.
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            string targetPath = urlPath + collection + "/" + UID + ".ics";

            HttpWebRequest request = GetHttpWebRequest(targetPath, "GET", "text/calendar; charset=utf-8", false, "text/xml", "1");
            // response
            using (WebResponse response = request.GetResponse())
            {
                Stream stm = response.GetResponseStream();

                StreamReader sr = new StreamReader(stm);

                // The "Entity" response header value is passed as the etag to insert; if the
                // header is absent the inserted DCETAG line is left empty.
                return GetUniqueComponentFromString(sr.ReadToEnd(), response.Headers["Entity"]);
            }
        }
        #endregion

        #region Help Function
        /// fix createTime
        private string HandleInvalidCreatedTime(string icalString)
        {
            // Repairs a placeholder CREATED value; string.Replace changes every occurrence in the
            // whole text, so all components share the same substitute.
            if (icalString.Contains("CREATED:00001231T000000Z"))
            {
                string retVal;
                int stampIndex = icalString.IndexOf("DTSTAMP:");
                int stampStartPos = stampIndex + 8;

                if (stampIndex >= 0)
                {
                    // The 15 characters after the first "DTSTAMP:" are the date-time digits
                    // without the trailing Z, which is added back; fewer than 15 remaining
                    // characters makes Substring throw ArgumentOutOfRangeException.
                    string stamp = icalString.Substring(stampStartPos, 15) + "Z";
                    retVal = icalString.Replace("CREATED:00001231T000000Z", "CREATED:" + stamp);
                }
                else
                {
                    // With no DTSTAMP anywhere, a fixed fallback timestamp is used instead.
                    retVal = icalString.Replace("CREATED:00001231T000000Z", "CREATED:19801231T000000Z");
                }
                return retVal;
            }
            else
            {
                return icalString;
            }
        }

        /// HttpWebRequest setting
        private HttpWebRequest GetHttpWebRequest(string modifyUrl, string method, string contentType, bool ifNoneMatch, string accept, string depth)
        {
            // Builds a request but writes no body; callers write any body themselves and then call
            // GetResponse.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(modifyUrl);
            // Turning off Expect: 100-continue makes the body go out at once instead of waiting
            // for an interim 100 reply.
            request.ServicePoint.Expect100Continue = false;
            request.KeepAlive = true;
            // Keep-alive plus authenticated connection sharing and pre-authentication let
            // consecutive requests reuse one authenticated connection.
            request.UnsafeAuthenticatedConnectionSharing = true;
            request.PreAuthenticate = true;
            request.Method = method;
            if (!string.IsNullOrEmpty(contentType))
                request.ContentType = contentType;
            if (ifNoneMatch)
            {
                request.Headers.Set("If-None-Match", "*");
            }
            request.Headers.Set("Pragma", "no-cache");
            request.Headers.Set("Cache-Control", "no-cache");

            if (accept != "")
            {
                request.Accept = accept;
            }
            request.Headers.Add("Accept-Charset", "utf-8,*;q=0.1");
            request.Headers.Add("Accept-Language", "en-us,en;q=0.5");
            // The header is passed as a single "name:value" string, which WebHeaderCollection.Add
            // splits at the colon.
            request.Headers.Add("Depth:" + depth);
            // The token is read from LoginWindow on each call, so a replaced token is used by the
            // next request built.
            request.Headers.Add(HttpRequestHeader.Authorization, LoginWindow.AccessToken.Token);

            request.UserAgent = "Desktop iCalendar";

            return request;
        }

        /// iCalendarにparse
        private string ParseUniqueComponentToString(UniqueComponent component)
        {
            //Unique Component Serializer
            UniqueComponentSerializer serializer = new UniqueComponentSerializer(component);
            // Produces a complete VCALENDAR text: every time zone of the component's parent
            // calendar, then the component itself, between fixed header and END lines.
            string timezonestring = "";
            string componentstring = "";

            try
            {
                //Serialize the unique component's associated timezone objects
                List<iCalTimeZone> timeZones = component.iCalendar.TimeZones;
                foreach (iCalTimeZone itz in timeZones)
                {
                    ComponentBaseSerializer timeZoneSerializer = new ComponentBaseSerializer(itz);
                    timezonestring += timeZoneSerializer.SerializeToString();
                }
            }
            catch { }//Throws exception if no associated timezone serialized
            // Serialization errors are swallowed, so a failed component still yields a wrapper
            // containing only the time zones, which is then sent as is.
            try
            {
                //Serialize the component
                componentstring = serializer.SerializeToString();
            }
            catch { }
            return "BEGIN:VCALENDAR\r\nPRODID:-Nextocal//Desktop iCalendar\r\nVERSION:2.0\r\nCALSCALE:GREGORIAN\r\n" + timezonestring + componentstring + "END:VCALENDAR\r\n";
        }
        #endregion
        #region Parse
        /// <summary>
        /// Retrieves a uniquecomponent from calendar text
        /// </summary>
        /// <param name="pString">The calendar text</param>
        /// <param name="etag">The etag to insert when missing</param>
        /// <returns>The extracted unique component text</returns>
        private string GetUniqueComponentFromString(string pString, string etag)
        {
            // Tabs become spaces before searching; the result is "" when no VEVENT or VTODO is
            // present or when slicing fails.
            string replacementString = pString.Replace('\t', ' ');

            try
            {
                string simpleText = "";
                // VEVENT is checked first, so text holding both kinds yields only the events.
                if (replacementString.Contains("BEGIN:VEVENT"))
                {
                    int start = replacementString.IndexOf("BEGIN:VEVENT");
                    if (!replacementString.Contains("DCETAG:"))
                    {
                        // 12 is the length of "BEGIN:VEVENT", so the DCETAG line goes right after
                        // the first BEGIN line; it is skipped if DCETAG appears anywhere in the
                        // text.
                        replacementString = replacementString.Insert(start + 12, "\r\nDCETAG:" + etag);
                    }
                    // Taking the last END and adding its length (10) keeps everything from the
                    // first BEGIN through the last END, including several VEVENTs; with no END,
                    // the end becomes 9, Substring throws and the catch returns "".
                    int end = replacementString.LastIndexOf("END:VEVENT") + 10;
                    simpleText = replacementString.Substring(start, end - start);
                }
                else if (replacementString.Contains("BEGIN:VTODO"))
                {
                    int start = replacementString.IndexOf("BEGIN:VTODO");
                    if (!replacementString.Contains("DCETAG:"))
                    {
                        // Same insertion as above, with 11 being the length of "BEGIN:VTODO" and 9
                        // that of "END:VTODO".
                        replacementString = replacementString.Insert(start + 11, "\r\nDCETAG:" + etag);
                    }
                    int end = replacementString.LastIndexOf("END:VTODO") + 9;
                    simpleText = replacementString.Substring(start, end - start);
                }

                return simpleText;
            }
            catch
            {
                //何もしない
            }
            return "";
        }

        /// Get timezone from iCalendar
        private string GetTimeZoneFromString(string pString)
        {
            // Searching runs on an uppercased copy so lowercase BEGIN/END lines are found, but the
            // slice is taken from the original text to keep its casing.
            string originalString = pString.Replace('\t', '\r');
            string replacementString = originalString.ToUpper();

            try
            {
                if (replacementString.Contains("BEGIN:VTIMEZONE") && replacementString.Contains("END:VTIMEZONE"))
                {
                    int start = replacementString.IndexOf("BEGIN:VTIMEZONE");
                    int end = replacementString.IndexOf("END:VTIMEZONE") + 13;
                    // Only the first VTIMEZONE block is returned; null means no complete block was
                    // found or slicing failed.
                    return originalString.Substring(start, end - start);
                }
            }
            catch
            {
                //何もしない
            }

            return null;
        }

        /// xml to stream
        private XmlDocument GetXMLFromStream(Stream stm)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stm);
            return doc;
        }

        /// parseEtag
        private string ParseEtags(XmlDocument doc)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace("D", "DAV:");

            // Searches the whole document for getetag elements in the DAV: namespace, whichever
            // response they belong to.
            XmlNodeList eTagList = doc.SelectNodes("//D:getetag", manager);
            string strEtags = "";

            foreach (XmlNode eTag in eTagList)
            {
                // Concatenated in document order without separators.
                strEtags += eTag.InnerText;
            }
            return strEtags;
        }

        /// parseCTag
        private string ParseCTags(XmlDocument doc)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace("D", "DAV:");

            // Uses the first response's first prop element; its children are matched by name text
            // below, so any namespace prefix on getctag is accepted.
            XmlNode nodeList = doc.SelectSingleNode("//D:response/D:propstat/D:prop", manager);
            string strEtags = "";

            foreach (XmlNode node in nodeList.ChildNodes)
            {
                if (node.Name.Contains("getctag"))
                {
                    strEtags = node.InnerText;
                    break;
                }
            }
            return strEtags;
        }

        /// Unique Component
        private string GetUniqueComponentFromStream(Stream stm)
        {
            //すべてのカレンダー情報にタイムゾーンを補足しておく
            XmlDocument doc;
            // A body that is not well-formed XML is printed to the debug output and yields null.
            try
            {
                doc = new XmlDocument();
                doc.Load(stm);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                return null;
            }

            //Create NamespaceManager for XPath
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace("D", "DAV:");
            manager.AddNamespace("C", "urn:ietf:params:xml:ns;caldav");

            //Select root node
            XmlNode multistatus = doc.SelectSingleNode("D:multistatus", manager);

            // No multistatus root also yields null, which callers concatenating strings treat as
            // empty.
            if (multistatus == null)
                return null;

            string retString = "";

            //Select each response node
            for (int i = 1; i <= multistatus.ChildNodes.Count; i++)
            {
                //Series of statements to select exactly one response node given an index i (1-based)

                //<D:propstat></D:propstat> 
                string expr = "/D:multistatus/D:response[" + i + "]/D:propstat/D:prop";
                // Each response is addressed by a 1-based XPath index; indexes beyond the real
                // responses return null and are skipped.
                XmlNode node = doc.SelectSingleNode(expr, manager);

                XmlNode calData = null;//xmlの中からCalendarDataを探すための変数
                string XmlEtag = "";

                //<D:prop></D:prop> 
                if (node == null)
                {
                    continue;
                }

                // Children are matched by substring of their qualified name, so calendar-data and
                // getetag are found whatever prefix the server uses.
                foreach (XmlNode n in node.ChildNodes)
                {
                    if (n.Name.Contains("calendar-data"))
                    {
                        calData = n;
                    }
                    else if (n.Name.Contains("getetag"))
                    {
                        XmlEtag = n.InnerText;
                    }
                }
                // Responses without calendar data add nothing to the result.
                if (calData == null)
                {
                    continue;
                }

                //該当のVEVENTからタイムゾーンを抜き出す
                string timeZone = GetTimeZoneFromString(calData.InnerText);
                if (timeZone != null)
                {
                    // A time zone block is added only if its exact text is not already in the
                    // result, so a zone shared by many items appears once.
                    if (!retString.Contains(timeZone))
                    {
                        retString += timeZone + "\r\n";
                    }
                }
                // A response without getetag passes an empty etag, giving an empty DCETAG line
                // when one is inserted.
                retString += GetUniqueComponentFromString(calData.InnerText, XmlEtag) + "\r\n";
            }

            // The placeholder CREATED repair runs once over the combined text of all responses.
            return HandleInvalidCreatedTime(retString);
        }
        #endregion
    }
}
