// Stand-in for the news gateway, which cannot be had here: a small HTTP server on this machine
// with the gateway's login and news calls, serving the items of a JSON file.
//   dotnet run --project stubs/NewsGateway -- <port> <base path> <account> <password> <items file>
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace NewsGateway
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("usage: NewsGateway <port> <base path> <account> <password> <items file>");
                return;
            }
            Start(int.Parse(args[0]), args[1], args[2], args[3], args[4]);
            Console.WriteLine("News gateway listening on http://127.0.0.1:" + args[0] + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves POST base/login and GET base/news until the listener is stopped.
        /// </summary>
        public static HttpListener Start(int port, string basePath, string account, string password, string itemsFile)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + basePath);
            listener.Start();
            HashSet<string> tokens = new HashSet<string>();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Serve(listener.GetContext(), basePath, account, password, itemsFile, tokens);
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListenerContext context, string basePath, string account, string password, string itemsFile, HashSet<string> tokens)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Substring(basePath.Length);
            int status = 404;
            object body = new { data = new { message = "not found" } };
            if (request.HttpMethod == "POST" && path == "login")
            {
                JObject login = JObject.Parse(new StreamReader(request.InputStream).ReadToEnd());
                status = 401;
                body = new { data = new { message = "invalid credentials" } };
                if ((string)login["username"] == account && (string)login["password"] == password)
                {
                    string token = Guid.NewGuid().ToString("N");
                    tokens.Add(token);
                    status = 200;
                    body = new { data = new { token } };
                }
            }
            else if (request.HttpMethod == "GET" && path == "news")
            {
                string authorization = request.Headers["Authorization"] ?? "";
                status = 401;
                body = new { data = new { message = "invalid token" } };
                if (authorization.StartsWith("Bearer ") && tokens.Contains(authorization.Substring(7)))
                {
                    int rows = int.TryParse(request.QueryString["rows"], out int r) ? r : 20;
                    status = 200;
                    body = new { data = JArray.Parse(File.ReadAllText(itemsFile)).Take(rows) };
                }
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
