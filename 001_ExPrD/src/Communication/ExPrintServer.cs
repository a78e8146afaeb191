/*
 * Reports this installation's licensing and status events to a remote HTTP server as JSON POST
 * requests. One lazily created instance builds the endpoint base from the configured server URL.
 * NotifyServer validates that URL, then sends each message by type to a handler that picks a URL
 * suffix, builds a JSON body from user, host, run-count and license data, and posts it through
 * PostRequest. The last request, reply and exception are kept in shared fields, so the public
 * properties only reflect the most recent call.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
namespace ExPrD.Communication {
    internal class ExPrintServer {
        /// <summary>
        /// Created on the first read of Instance and reused for the rest of the process.
        /// </summary>
        private static ExPrintServer _instance;
        private string serverURL = string.Empty;
        private string apiBasePath = string.Empty;
        private Exception _lastException = null;

        private ExPrintServer() {
            string apiPath = "exprint/wapi/licenses/";
            serverURL = ExPrD.Settings.ExPrintServerURL;
            if (!serverURL.EndsWith("/")) {
                serverURL = serverURL + "/";
            }
            serverURL = serverURL + apiPath;
        }


        internal static ExPrintServer Instance {
            get {
                if (_instance == null) {
                    _instance = new ExPrintServer();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns false on any failure rather than throwing, with the cause kept in LastException.
        /// The server id is read before sending, so s tells whether one existed beforehand.
        /// </summary>
        internal bool NotifyServer(ExPrintServerMessage msg) {
            bool ret = false;
            string s = ExPrD.Database.DBConnection.Instance.GetExPrintServerId();
            try {
                // Clears the previous call's state so LastRequest, LastResponse and LastException
                // cannot show stale values after this call.
                _lastException = null;
                _lastResponse = null;
                lastRequest = null;
                // An empty URL setting becomes "exprint/wapi/licenses/", which fails this check
                // and is reported as a malformed URL.
                if (!serverURL.StartsWith("http")
                    || !Uri.IsWellFormedUriString(serverURL, UriKind.Absolute)) {
                    throw new Exception(string.Format(Errors.MalformedServerURL, serverURL));
                }
                switch (msg.MessageType) {
                    case ExPrintMessageTypes.RegisterFreshInstallation:
                        ret = afterInstall(msg);
                        break;
                    case ExPrintMessageTypes.Heartbeat:
                        ret = heartbeatCheck(msg);
                        break;
                    case ExPrintMessageTypes.Error:
                        ret = sendError(msg);
                        break;
                    case ExPrintMessageTypes.LicenseUpdate:
                        ret = updateLicense(msg);
                        break;
                    default:
                        // Unknown types land in the catch below, so the caller gets false rather
                        // than an exception.
                        throw new NotImplementedException("[ExPrintServer.NotifyServer] The message type'" + msg.MessageType.ToString() + "' is not implemented.");
                }
                // Stores an id only when none existed before this call and the reply carried a
                // non-empty one, e.g. a heartbeat sent before registration.
                if (ret && s == "" && _lastResponse != null && _lastResponse.ID != "") {
                    ret = ExPrD.Database.DBConnection.Instance.SetExPrintServerId(_lastResponse.ID);
                }
            } catch (Exception objError) {
                DebugClass.debugError("ExPrintServer.NotifyServer", objError);
                ret = false;
                _lastException = objError;
            }

            return ret;
        }


        /// <summary>
        /// Returns the first IPv4 address in the host entry's order, or "?" when there is none. DNS
        /// failures are not caught here and reach the calling handler's catch.
        /// </summary>
        private string getLocalIP() {
            string ret = "?";
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList) {

                if (ip.AddressFamily == AddressFamily.InterNetwork) {
                    ret = ip.ToString();
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the envelope that every request shares. When no license object is passed, it uses
        /// the stored license tagged with the given action.
        /// </summary>
        private JObject getJSONrequest(string action, JObject lic = null) {
            if (lic == null) {
                lic = getLicenseJSON(ExPrD.Settings.LicenseItemFromDB, action);
            }
            JObject ret = new JObject(
                new JProperty("user", Environment.UserName + "@" + Environment.UserDomainName),
                new JProperty("hostname", Environment.MachineName),
                new JProperty("hostip", this.getLocalIP()),
                new JProperty("version", ExPrD.Settings.ProgramName),
                new JProperty("runs", ExPrD.Database.DBConnection.Instance.GetTotalRunsCount()),
                new JProperty("license", lic)
            );
            return ret;
        }

        /// <summary>
        /// A missing license yields an empty object, so the "license" property is still sent.
        /// </summary>
        private JObject getLicenseJSON(License.LicenseItem lic, string action) {
            if (lic == null) {
                return new JObject();
            }

            JObject ret = new JObject(
            new JProperty("sn", lic.SerialNumber),
            new JProperty("company", lic.Company),
            new JProperty("lic", lic.LicenseValue),
            new JProperty("licType", lic.LicType.License.ToString()),
            new JProperty("machineMode", lic.LicType.LicenseMode.ToString()),
            new JProperty("users", lic.LicType.LicensedUsersCount),
            new JProperty("modifiedBy", lic.ModifiedUser),
            new JProperty("action", action)
        );


            return ret;
        }
        /// <summary>
        /// Uses the common envelope tagged "ERR" and adds a "usrerr" object carrying the caller's
        /// error code and text.
        /// </summary>
        private JObject getErrorJSONrequest(ServerMessageError errMsg) {
            JObject ret;
            ret = getJSONrequest("ERR");
            ret.Add("usrerr", new JObject(
                new JProperty("errCode", errMsg.ErrorCode),
                new JProperty("errMsg", errMsg.ErrorMessage)
            ));
            return ret;
        }

        /// <summary>
        /// Passes the new license to getJSONrequest explicitly, so the stored license is not read.
        /// The old one is sent as an empty object when absent.
        /// </summary>
        private JObject getLicenseJSONrequest(ServerMessageLicUpdate licMsg) {
            JObject oldLic = new JObject();
            if (licMsg.OldLicense != null) {
                oldLic = getLicenseJSON(licMsg.OldLicense, "OLD");
            }
            JObject newLic = getLicenseJSON(licMsg.NewLicense, "UPD");
            JObject ret = getJSONrequest("UPD", newLic);
            ret.Add("oldLic", oldLic);
            return ret;
        }


        /// <summary>
        /// Registration posts to "new" without an id, because the server supplies one in its reply,
        /// which is saved here.
        /// </summary>
        private bool afterInstall(ExPrintServerMessage msg) {
            bool ret = false;
            try {
                string url = serverURL + "new";

                JObject jsonRequest = getJSONrequest("NEW");
                _lastResponse = this.PostRequest(url, jsonRequest);
                if (_lastResponse != null) {
                    ret = ExPrD.Database.DBConnection.Instance.SetExPrintServerId(_lastResponse.ID);
                }
            } catch (Exception objError) {
                DebugClass.debugError("ExPrintServer.afterInstall", objError);
                ret = false;
                _lastException = objError;
            }

            return ret;
        }
        /// <summary>
        /// The stored id is appended to the path. If none is stored yet, the URL simply ends in
        /// "hb/".
        /// </summary>
        private bool heartbeatCheck(ExPrintServerMessage msg) {
            bool ret = false;
            try {
                string url = serverURL + "hb/"
                    + ExPrD.Database.DBConnection.Instance.GetExPrintServerId();

                JObject jsonRequest = getJSONrequest("HB");
                _lastResponse = this.PostRequest(url, jsonRequest);
                ret = _lastResponse != null;
            } catch (Exception objError) {
                DebugClass.debugError("ExPrintServer.heartbeatCheck", objError);
                ret = false;
                _lastException = objError;
            }

            return ret;
        }

        private JObject lastRequest = null;
        private ExPrintServerResponse _lastResponse = null;
        internal Exception LastException { get { return _lastException; } }

        /// <summary>
        /// Success only means the server answered with HTTP 200 and a parseable JSON object. The
        /// reply's content is not checked.
        /// </summary>
        private bool sendError(ExPrintServerMessage msg) {
            bool ret = false;
            try {
                string url = serverURL + "err/"
                    + ExPrD.Database.DBConnection.Instance.GetExPrintServerId();

                // If msg is not a ServerMessageError, the cast throws and the catch below returns
                // false.
                JObject jsonRequest = getErrorJSONrequest((ServerMessageError)msg);
                _lastResponse = this.PostRequest(url, jsonRequest);
                ret = _lastResponse != null;
            } catch (Exception objError) {
                DebugClass.debugError("ExPrintServer.sendError", objError);
                ret = false;
                _lastException = objError;
            }

            return ret;
        }

        private bool updateLicense(ExPrintServerMessage msg) {
            bool ret = false;
            try {
                string url = serverURL + "update/"
                    + ExPrD.Database.DBConnection.Instance.GetExPrintServerId();

                // As in sendError, a message of the wrong class fails the cast and yields false.
                JObject jsonRequest = getLicenseJSONrequest((ServerMessageLicUpdate)msg);
                _lastResponse = this.PostRequest(url, jsonRequest);
                ret = _lastResponse != null;
            } catch (Exception objError) {
                DebugClass.debugError("ExPrintServer.updateLicense", objError);
                ret = false;
                _lastException = objError;
            }

            return ret;
        }

        /// <summary>
        /// Returns null on any failure instead of throwing. The body is stored before sending, so
        /// LastRequest still shows it when the connection fails.
        /// </summary>
        private ExPrintServerResponse PostRequest(string serverUrl, JObject jsonRequest) {
            try {
                lastRequest = jsonRequest;
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(serverUrl);
                httpWebRequest.ContentType = "application/json; charset=utf-8";
                httpWebRequest.Method = "POST";
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream())) {
                    // Sent as compact single-line JSON.
                    streamWriter.Write(jsonRequest.ToString(Newtonsoft.Json.Formatting.None, null));
                    streamWriter.Flush();
                    // Closing the request stream ends the body, which has to happen before
                    // GetResponse is called.
                    streamWriter.Close();

                    using (var httpResponse = httpWebRequest.GetResponse() as HttpWebResponse) {
                        // Any status other than 200, such as 201 or 204, is treated as an error
                        // here. Many error statuses already make GetResponse throw.
                        if (httpResponse.StatusCode != System.Net.HttpStatusCode.OK) {
                            throw new Exception(string.Format("Server error (HTTP {0}: {1}).",
                               httpResponse.StatusCode,
                               httpResponse.StatusDescription));
                        }
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8)) {
                            // The reply must be a JSON object, because JObject.Parse throws on
                            // arrays or plain text and the call then returns null.
                            _lastResponse = new ExPrintServerResponse(JObject.Parse(streamReader.ReadToEnd()));
                        }
                    }
                }
            } catch (Exception e) {
                DebugClass.debugError("ExPrintServer.PostRequest (" + serverUrl + ")", e);
                _lastResponse = null;
                _lastException = e;
            }
            return _lastResponse;
        }

        /// <summary>
        /// The body of the most recent post attempt, or null if the last NotifyServer call failed
        /// before posting.
        /// </summary>
        public JObject LastRequest {
            get { return lastRequest; }
        }

        /// <summary>
        /// Null after a failed post or a failed URL check.
        /// </summary>
        internal ExPrintServerResponse LastResponse { get { return _lastResponse; } }
    }
}
