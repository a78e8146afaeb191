/*
 * Stand-in for the licence-notice server that ExPrD.Communication.ExPrintServer posts JSON to
 * (<server>/exprint/wapi/licenses/new, hb/{id}, err/{id}, update/{id}). It listens on
 * http://127.0.0.1:<port>/ (the port is the one command-line argument) and refuses every request:
 * the reply is HTTP 403 with a JSON body in the form ExPrintServerResponse reads,
 * {"code": "403", "msg": ..., "details": {"method": ..., "path": ...}}, naming the refused
 * request. It registers nothing and hands out no server id. Runs and tests point the server URL
 * setting (DB key ExPrint.Server.URL, Properties.Settings.ServerURL) at http://127.0.0.1:<port>,
 * so no request reaches the vendor's host. Each request is logged on standard output; the
 * program runs until it is stopped.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LicenseServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: LicenseServer.exe <port>");
                return 2;
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Licence server stand-in: refusing every request on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                refuse(context);
            }
        }

        /// <summary>
        /// Reads the request body to its end and answers 403 with the JSON refusal.
        /// </summary>
        private static void refuse(HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest request = context.Request;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    reader.ReadToEnd();
                }
                Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + request.HttpMethod + " " + request.Url.AbsolutePath + " -> 403");
                string json = "{\"code\":\"403\",\"msg\":\"Refused: licence notices are not accepted here.\","
                    + "\"details\":{\"method\":\"" + jsonEscape(request.HttpMethod) + "\",\"path\":\"" + jsonEscape(request.Url.AbsolutePath) + "\"}}";
                byte[] body = Encoding.UTF8.GetBytes(json);
                HttpListenerResponse response = context.Response;
                response.StatusCode = 403;
                response.StatusDescription = "Forbidden";
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.OutputStream.Close();
            }
            catch (Exception e)
            {
                // A client that went away must not stop the server.
                Console.Error.WriteLine("request failed: " + e.Message);
            }
        }

        private static string jsonEscape(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '"' || c == '\\')
                {
                    escaped.Append('\\').Append(c);
                }
                else if (c < ' ')
                {
                    escaped.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }
    }
}
