/*
 * Polls an HTTP news gateway about once a minute and broadcasts each new news item to socket
 * clients as a JSON object. GetNews runs the loop. It logs in through Login, extracts a bearer
 * token with GetToken, sets the token on the shared HttpClient and renews it after an hour, then
 * calls PullNews. PullNews requests the latest items, filters them by time and against the shared
 * newsIds list, maps each remaining item to the client field names and sends it through
 * EasySocket. The account, password and services fields are static, so the last constructed
 * instance sets them for all calls.
 */
using EasySockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sentry;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Parser.DTO.DataStructs;
using Parser.Utils;

namespace Parser.DataFeed
{
    public class NewsPuller
    {
        private static String account;
        private static String password;
        private static String services;

        private Task getThread;

        private static readonly String url = Properties.Settings.Default.NewsGatewayUrl;
        private static readonly HttpClient clientAPI = new HttpClient();

        private const String messageStart = "News Puller Initialization";
        private const String messageiInitialized = "Successfully initialized News Puller";

        private const String messageLoginSuccess = "Login de noticias exitoso.";
        private const String messageLoginFail = "Login de noticias fallido.";

        private const String messageNewsNotId = "Noticia no contiene id.";
        private const String messageNewsNotData = "Noticias no contiene data.";

        private const String messageNewsErrorStatus = "Error consiguiendo noticias. Status: ";

        private const String messageGetTimeError = "Error consiguiendo noticias. Status: ";

        /// <summary>
        /// Ids already seen or sent; before each pull the list is trimmed to 200 by dropping
        /// entries from the front.
        /// </summary>
        public static readonly List<int> newsIds = new List<int>();
        /// <summary>
        /// False until the first successful list pull, which only records ids.
        /// </summary>
        private static bool started = false;

        public NewsPuller(String account_, String password_, String services_)
        {
            account = account_;
            password = password_;
            services = services_;
        }

        public void Start()
        {
            LSAdapterLoggerByDate.Instance.log(messageStart, ConsoleColor.DarkYellow, null);

            // Runs GetNews in the background, so Start returns without waiting for the loop.
            getThread = new Task(GetNews);
            getThread.Start();
        }

        private static bool Login(out HttpResponseMessage loginResult)
        {
            bool result = true;

            loginResult = null;

            try
            {
                // Posts the account and password as a JSON body to the gateway's login endpoint;
                // only HTTP 200 counts as success.
                var body = new Dictionary<string, string>
                {
                    { "username", account },
                    { "password", password }
                };

                string jsonBody = JsonConvert.SerializeObject(body);
                StringContent httpContent = new StringContent(jsonBody, Encoding.UTF8, "application/json");

                HttpRequestMessage loginRequest = new HttpRequestMessage(HttpMethod.Post, url +
                    "login")
                {
                    Content = httpContent
                };

                loginResult = clientAPI.SendAsync(loginRequest).Result;

                if (loginResult.StatusCode != HttpStatusCode.OK)
                {
                    LSAdapterLoggerByDate.Instance.log(messageLoginFail, ConsoleColor.White, null);
                    result = false;
                }
                else
                {
                    LSAdapterLoggerByDate.Instance.log(messageLoginSuccess, ConsoleColor.White, null);
                    result = true;
                }
            }
            catch (Exception e)
            {
                // Any exception during the request is logged, sent to Sentry and reported as a
                // failed login rather than thrown.
                LSAdapterLoggerByDate.Instance.log("Login de noticias fallido.. Exception: " + e.Message, ConsoleColor.White, null);
                SentrySdk.CaptureException(e);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Expects a response shaped like {"data":{"token":...}}; a missing data or token key
        /// returns an empty string, which is then used as the bearer value.
        /// </summary>
        private static string GetToken(string loginResponse)
        {
            JObject loginJson = JObject.Parse(loginResponse);

            if (!loginJson.ContainsKey("data"))
            {
                LSAdapterLoggerByDate.Instance.log("Login de noticias no contiene data.", ConsoleColor.White, null);
                return "";
            }

            JObject dataJson = JObject.Parse(loginJson["data"].ToString());

            if (!dataJson.ContainsKey("token"))
            {
                LSAdapterLoggerByDate.Instance.log("Login de noticias no contiene token.", ConsoleColor.White, null);
                return "";
            }

            LSAdapterLoggerByDate.Instance.log("Token conseguido.", ConsoleColor.White, null);
            return dataJson["token"].ToString();
        }

        private static async void GetNews()
        {
            // Requests the configured services with empty word and tag filters, 20 rows per
            // request.
            string parameters = "?services=" + services + "&words=\"\"&filter=0&tag=\"\"&period=3&listType=6&rows=20";

            // The reference time is an HHmmss integer; at 14:05 it is 140500.
            if (!int.TryParse(DateTime.Now.ToString("HHmm") + "00", out int time)) throw new Exception(messageGetTimeError);

            // MinValue forces a login on the first pass.
            DateTime timeLogin = DateTime.MinValue;

            LSAdapterLoggerByDate.Instance.log(messageiInitialized, ConsoleColor.Green, null);

            while (true)
            {
                if (timeLogin <= DateTime.Now)
                {
                    HttpResponseMessage loginResult;
                    // A failed login returns from GetNews, which ends polling.
                    if (!Login(out loginResult)) return;
                    string loginResponse = await loginResult.Content.ReadAsStringAsync();

                    string token = GetToken(loginResponse);

                    // The token goes on DefaultRequestHeaders of the shared client, so every later
                    // news request carries it.
                    clientAPI.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    timeLogin = DateTime.Now.AddHours(1);
                }

                while (newsIds.Count > 200) newsIds.RemoveAt(0);

                // PullNews is not awaited. The time for the next pull is taken now, before the
                // one-minute delay, so each pull compares against a time about a minute old.
                PullNews(time, parameters);
                if (!int.TryParse(DateTime.Now.ToString("HHmm") + "00", out time)) throw new Exception(messageGetTimeError);
                await Task.Delay(60000);
            }
        }



        private static async void PullNews(int time, string parameters)
        {
            try
            {
                HttpRequestMessage newsRequest = new HttpRequestMessage(HttpMethod.Get, url +
                    "news" + parameters);

                // Blocks until the response arrives; a non-200 response is logged and the pull is
                // skipped until the next minute.
                HttpResponseMessage newsResult = clientAPI.SendAsync(newsRequest).Result;

                if (newsResult.StatusCode != HttpStatusCode.OK)
                {
                    LSAdapterLoggerByDate.Instance.log(messageNewsErrorStatus + newsResult.StatusCode, ConsoleColor.White, null);
                    return;
                }

                string newsResponse = await newsResult.Content.ReadAsStringAsync();

                JObject newsJson = JObject.Parse(newsResponse);

                if (!newsJson.ContainsKey("data"))
                {
                    LSAdapterLoggerByDate.Instance.log(messageNewsNotData, ConsoleColor.White, null);
                    return;
                }

                // The gateway can put an object with a message key in data instead of a list; that
                // message is logged and nothing is broadcast.
                if (IsMessage(newsJson))
                {
                    JObject messageJson = JObject.Parse(newsJson["data"].ToString());
                    LSAdapterLoggerByDate.Instance.log(messageJson["message"].ToString(), ConsoleColor.White, null);
                    return;
                }

                // On the first pull every listed id is recorded without broadcasting, so items
                // already on the gateway at startup are not sent; the loop below then skips them
                // as already seen.
                if (!started)
                {
                    foreach (JObject item in newsJson["data"])
                    {
                        if (!int.TryParse(item["newsId"].ToString(), out int newsId)) continue;

                        newsIds.Insert(0, newsId);
                    }

                    started = true;
                }

                foreach (JObject item in newsJson["data"])
                {
                    if (!int.TryParse(item["newsId"].ToString(), out int newsId))
                    {
                        LSAdapterLoggerByDate.Instance.log(messageNewsNotId, ConsoleColor.White, null);
                        continue;
                    }

                    // A time of "14:03:10" becomes 140310 for comparison with the reference time;
                    // an unparsable time skips the item.
                    if (!int.TryParse(item["time"].ToString().Replace(":", ""), out int newTime))
                    {
                        LSAdapterLoggerByDate.Instance.log(messageNewsNotId, ConsoleColor.White, null);
                        continue;
                    }

                    // With a reference time of 140500, items stamped before 140000 are dropped, as
                    // are ids already in newsIds.
                    if (newTime < time - 500) continue;
                    if (newsIds.Contains(newsId)) continue;

                    JObject newItem = new JObject();

                    // Gateway fields are renamed to the keys clients read; header fills both
                    // header keys, and the id fills both NumNota and key.
                    newItem["UniqueKey"] = "NN." + item["serviceId"].ToString();

                    newItem["Encabezado"] = item["header"].ToString();

                    newItem["EncabezadoLargo"] = item["header"].ToString();

                    newItem["Resumen"] = item["abstract"].ToString();

                    newItem["Etiquetas"] = item["tags"].ToString();

                    newItem["Prioridad"] = item["priority"].ToString();

                    newItem["Hora"] = item["time"].ToString();

                    newItem["NumNota"] = newsId.ToString();

                    // Muestra carries the numeric value of StructuredDataType.Noticias.
                    newItem["Muestra"] = ((int)StructuredDataType.Noticias).ToString();

                    newItem["Servicio"] = item["serviceId"].ToString();

                    newItem["Fecha"] = item["date"].ToString();
                    newItem["key"] = newsId.ToString();

                    newItem["Operacion"] = "1";
                    newItem["TipoNota"] = "";
                    newItem["FormatoTexto"] = "0";
                    newItem["Fuente"] = "MELROVO";
                    newItem["ServicioFijo"] = "";
                    newItem["ReferenciaHTML"] = "";

                    // Fixed values mark each message as an added item.
                    newItem["command"] = "ADD";

                    EasySocket.Broadcast(JsonConvert.SerializeObject(newItem), EasySocket.clients);

                    // The id is recorded after broadcasting, so later pulls skip it.
                    newsIds.Add(newsId);
                }
            }
            catch (Exception e)
            {
                // Any failure in the pull is logged in red, the console colour is reset and the
                // exception is sent to Sentry; the loop in GetNews keeps running.
                Console.ForegroundColor = ConsoleColor.Red;
                LSAdapterLoggerByDate.Instance.log(e.Message + ". " + e.StackTrace, ConsoleColor.Red, null);
                Console.ForegroundColor = ConsoleColor.White;
                SentrySdk.CaptureException(e);
            }
        }

        private static bool IsMessage(JObject json)
        {
            JObject dataItem;

            try
            {
                // JObject.Parse throws JsonReaderException when data is an array, which is the
                // normal news list, and that case returns false.
                dataItem = JObject.Parse(json["data"].ToString());
            }
            catch (JsonReaderException e)
            {
                SentrySdk.CaptureException(e);
                return false;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
                // Other failures are rethrown wrapped, and the catch in PullNews handles them.
                throw new Exception(e.ToString());
            }

            return dataItem.ContainsKey("message");
        }
    }
}
