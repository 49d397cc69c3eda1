/*
 * Talks to the calendar server's HTTP API and to a QR-code image endpoint, turning JSON replies
 * into the nested entity classes at the end. The typed wrappers build a URL from
 * CalDavServer.Protocol and Domain and pass it to one of the generic helpers. Their parameters
 * line up with fields of earlier results: a QR ticket and scene id, then an openid, an access
 * token and the member profile. Each helper builds its own HttpClient, blocks on .Result, and
 * turns request failures into a SysLog entry and a null return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using DesktopiCalendar.Kernel;
using System.Windows.Forms;

namespace DesktopiCalendar.Core
{
    public class RestClient
    {
        /// <summary>
        /// Only PostResponse sends this User-Agent.
        /// </summary>
        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        /// <summary>
        /// GetQRCodesImage appends the ticket directly, unescaped.
        /// </summary>
        public static string QRCodeUrl = "https://mp.weixin.qq.com/cgi-bin/showqrcode?ticket=";

        public static Code GetQRCodes()
        {
            // Null on any failure, so callers must check it before reading the ticket or scene id.
            var uri = CalDavServer.Protocol + CalDavServer.Domain + "/v1/wechat/login_qr_code";
            return GetResponse<Code>(uri, "application/json");
        }

        public static OpenID GetOpenID(string sceneid)
        {
            var uri = CalDavServer.Protocol + CalDavServer.Domain + "/v1/wechat/get_openid?scene_id=" + sceneid;
            return GetResponse<OpenID>(uri, "application/json");
        }

        public static AccessToken GetAccessToken(string openid)
        {
            string postData = "{\"openid\":" + "\"" + openid + "\""  + ",\"factor\":" + "\"wpf\"" + ",\"version\":" + "\"" + Application.ProductVersion + "\"}";
            var uri = CalDavServer.Protocol + CalDavServer.Domain + "/v1/auth/login";
            return PostResponse<AccessToken>(uri, postData);
        }

        public static MeInfo GetMeInfo(string token)
        {
            var uri = CalDavServer.Protocol + CalDavServer.Domain + "/v1/members/me";
            Dictionary<string, string> headers = new Dictionary<string, string>();
            // The token is sent as the whole Authorization value, with no scheme prefix added
            // here.
            headers.Add("Authorization", token);
            return GetResponse<MeInfo>(uri, "application/json", headers);
        }

        public static Stream GetQRCodesImage(string ticket)
        {
            string url = QRCodeUrl + ticket;
            return GetResponse(url, "image/web");
        }

        /// <summary>
        /// GETs url and returns the body as a stream. After logging, it returns null when the
        /// status is not 2xx or the request throws. Accept is set only when given, and extra
        /// headers go on the client's default headers.
        /// </summary>
        public static Stream GetResponse(string url, string accept = null, Dictionary<string, string> headers = null)
        {
            // Automatic decompression is turned off, so the body is handed back as the server sent
            // it.
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.None,
            };

            using (var client = new HttpClient(handler))
            {
                //set Json
                client.DefaultRequestHeaders.Accept.Clear();
                if (!string.IsNullOrEmpty(accept))
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));
                }
                //set header
                if (headers != null && headers.Count > 0)
                {
                    // An invalid header name or value throws here, before the try, so it reaches
                    // the caller instead of the log.
                    foreach (var header in headers)
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
                //get Response
                try
                {
                    // .Result blocks the calling thread and wraps task failures in
                    // AggregateException. Most errors from GetAsync therefore land in the general
                    // catch rather than the HttpRequestException one.
                    var response = client.GetAsync(url).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        // GetAsync buffers the whole body by default, so the stream stays readable
                        // after the client is disposed.
                        return response.Content.ReadAsStreamAsync().Result;
                    }
                    else
                    {
                        // A non-2xx reply logs the method, the URI and the numeric status, for
                        // example a 404, then falls through to return null.
                        SysLog.AddLog(response.RequestMessage.Method + " " + response.RequestMessage.RequestUri + " " + (int)response.StatusCode);
                    }
                }
                catch(HttpRequestException hrex)
                {
                    SysLog.AddLog(hrex.Message);
                }
                catch (System.Exception ex)
                {
                    SysLog.AddLog(ex.Message + " # " + url);
                }
            }
            return null;
        }

        /// <summary>
        /// Same request path as the stream overload, but it reads the body as text and deserializes
        /// it into T with Json.NET. JSON names map through the entities' JsonProperty attributes.
        /// </summary>
        public static T GetResponse<T>(string url, string accept = null, Dictionary<string, string> headers = null)
            where T : class, new()
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.None,
            };

            using (var client = new HttpClient(handler))
            {
                //set Json
                client.DefaultRequestHeaders.Accept.Clear();
                if (!string.IsNullOrEmpty(accept))
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));
                }
                //set header
                if (headers != null && headers.Count > 0)
                {
                    foreach (var header in headers)
                        client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
                //get Response
                try
                {
                    var response = client.GetAsync(url).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        var resContent = response.Content.ReadAsStringAsync();
                        var json = resContent.Result;
                        // Malformed JSON throws here and the general catch logs it, so the caller
                        // sees null just as for a failed request.
                        return JsonConvert.DeserializeObject<T>(json);
                    }
                    else
                    {
                        SysLog.AddLog(response.RequestMessage.Method + " " + response.RequestMessage.RequestUri + " " + (int)response.StatusCode);
                    }
                }
                catch(HttpRequestException hrex)
                {
                    SysLog.AddLog(hrex.Message);
                }
                catch (System.Exception ex)
                {
                    SysLog.AddLog(ex.Message + " # " + url);
                }
            }
            return null;
        }

        /// <summary>
        /// POSTs postData as a UTF-8 JSON body with a JSON Accept header and the fixed User-Agent,
        /// then deserializes a 2xx reply into T; anything else is logged and gives null.
        /// </summary>
        public static T PostResponse<T>(string url, string postData)
            where T : class, new()
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.None,
            };

            using (var client = new HttpClient(handler))
            {
                //set message Content
                var content = new StringContent(postData);
                // Replaces StringContent's default text/plain type. StringContent already encodes
                // the string as UTF-8, matching the charset set next.
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                content.Headers.ContentType.CharSet = "utf-8";
                //set json
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                
                client.DefaultRequestHeaders.UserAgent.Clear();
                client.DefaultRequestHeaders.UserAgent.ParseAdd(DefaultUserAgent);
                try
                {
                    var response = client.PostAsync(url, content).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        var resContent = response.Content.ReadAsStringAsync();
                        var json = resContent.Result;
                        return JsonConvert.DeserializeObject<T>(json);
                    }
                    else
                    {
                        // Unlike the GET helpers, this logs the whole request description (method,
                        // URI, headers) rather than the status code.
                        SysLog.AddLog(response.RequestMessage.ToString());
                    }
                }
                catch(HttpRequestException hrex)
                {
                    SysLog.AddLog(hrex.Message);
                }
                catch (System.Exception ex)
                {
                    SysLog.AddLog(ex.Message + " # " + url);
                }
            }
            return null;
        }

        #region Method Request (ExecuteMethod)
        /// <summary>
        /// Sends any HTTP method and returns a 2xx body as a stream, or null after logging. The
        /// name is upper-cased, so "propfind" goes out as PROPFIND; a null name throws before the
        /// try.
        /// </summary>
        public static Stream ExecuteMethod2Stream(string url, string methodName, List<KeyValuePair<string, string>> headers = null, string content = null)
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.None,
            };

            using (var client = new HttpClient(handler))
            {
                var method = new HttpMethod(methodName.ToUpper());
                var requestMessage = new HttpRequestMessage(method, url);
                // Null, empty or whitespace-only content sends no body; any other text goes out as
                // UTF-8 bytes labelled application/xml.
                if (!string.IsNullOrWhiteSpace(content))
                {
                    var valueBytes = System.Text.Encoding.UTF8.GetBytes(content);
                    requestMessage.Content = new ByteArrayContent(valueBytes);
                    requestMessage.Content.Headers.Add("Content-Type", "application/xml");
                }
                // Each pair goes on the request headers, where a content header name such as
                // Content-Type throws. This runs before the try, so that error reaches the caller.
                headers?.ForEach(kvp =>
                {
                    requestMessage.Headers.Add(kvp.Key, kvp.Value);
                });

                try
                {
                    var response = client.SendAsync(requestMessage).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        return response.Content.ReadAsStreamAsync().Result;
                    }
                    else
                    {
                        SysLog.AddLog(response.RequestMessage.Method + " " + response.RequestMessage.RequestUri + " " + (int)response.StatusCode);
                    }
                }
                catch (HttpRequestException hrex)
                {
                    SysLog.AddLog(hrex.Message);
                }
                catch (System.Exception ex)
                {
                    SysLog.AddLog(ex.Message + " # " + url);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the whole response whatever its status, leaving status checks and disposal to
        /// the caller; the result is null only when sending throws.
        /// </summary>
        public static HttpResponseMessage ExecuteMethod(string url, string methodName, List<KeyValuePair<string, string>> headers = null, string content = null)
        {
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = System.Net.DecompressionMethods.None,
            };

            using (var client = new HttpClient(handler))
            {
                var method = new HttpMethod(methodName.ToUpper());
                var requestMessage = new HttpRequestMessage(method, url);
                if (!string.IsNullOrWhiteSpace(content))
                {
                    var valueBytes = System.Text.Encoding.UTF8.GetBytes(content);
                    // No Content-Type is attached here; a body gets one only from a caller header.
                    requestMessage.Content = new ByteArrayContent(valueBytes);
                }
                // Content-Type is matched case-insensitively and goes on the content headers when
                // a body exists. Without a body it falls to the request headers, which throw for
                // that name before the try.
                headers?.ForEach(kvp => 
                {
                    // content-type 需要特殊处理
                    if (kvp.Key.ToUpper() == "CONTENT-TYPE" && requestMessage.Content != null)
                        requestMessage.Content.Headers.Add(kvp.Key, kvp.Value);
                    else
                        requestMessage.Headers.Add(kvp.Key, kvp.Value);
                });

                try
                {
                    return client.SendAsync(requestMessage).Result;
                }
                catch(HttpRequestException hrex)
                {
                    SysLog.AddLog(hrex.Message);
                }
                catch (System.Exception ex)
                {
                    SysLog.AddLog(ex.Message + " # " + url);
                }
            }
            return null;
        }
        #endregion

        #region Entity
        /// <summary>
        /// Every scalar field in these entities, including expire_seconds and the timestamps, is
        /// read as a string.
        /// </summary>
        public class Code
        {
            [JsonProperty("ticket")]
            public string Ticket { get; set; }
            [JsonProperty("expire_seconds")]
            public string ExpireSeconds { get; set; }
            [JsonProperty("url")]
            public string URL { get; set; }
            [JsonProperty("scene_id")]
            public string SceneID { get; set; }
        }

        public class OpenID
        {
            [JsonProperty("openid")]
            public string ID { get; set; }
        }

        public class AccessToken
        {
            [JsonProperty("accessToken")]
            public string Token { get; set; }
            [JsonProperty("unionid")]
            public string UnionID { get; set; }
        }

        /// <summary>
        /// Profile returned by GetMeInfo; the nested classes follow the JSON nesting bindings,
        /// wechat, basicInfo and gongzhonghao.
        /// </summary>
        public class MeInfo
        {
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("roles")]
            public List<Role> Roles { get; set; }
            [JsonProperty("firstSignIn")]
            public string FirstSignin { get; set; }
            [JsonProperty("bindings")]
            public Bindings Binding { get; set; }
            [JsonProperty("created_at")]
            public string CreatedAt { get; set; }
            [JsonProperty("updated_at")]
            public string UpdatedAt { get; set; }
            [JsonProperty("id")]
            public string ID { get; set; }

            public class Role
            {
                [JsonProperty("name")]
                public string Name { get; set; }
                [JsonProperty("id")]
                public string ID { get; set; }
            }

            public class Bindings
            {
                [JsonProperty("wechat")]
                public Wechat WeChat { get; set; }

                public class Wechat
                {
                    [JsonProperty("basicInfo")]
                    public BasicInfor BasicInfo { get; set; }
                    [JsonProperty("unionid")]
                    public string UnionID { get; set; }
                    [JsonProperty("gongzhonghao")]
                    public Gongzhonghao GongZhongHao { get; set; }

                    public class BasicInfor
                    {
                        [JsonProperty("nickname")]
                        public string Nickname { get; set; }
                        [JsonProperty("gender")]
                        public string Gender { get; set; }
                        [JsonProperty("province")]
                        public string Province { get; set; }
                        [JsonProperty("country")]
                        public string Country { get; set; }
                        [JsonProperty("city")]
                        public string City { get; set; }
                        [JsonProperty("avatarUrl")]
                        public string AvatarUrl { get; set; }
                    }

                    public class Gongzhonghao
                    {
                        [JsonProperty("openid")]
                        public string OpenID { get; set; }
                    }
                }
            }
        }
        #endregion
    }
}
