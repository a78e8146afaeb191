/*
 * Wraps a parsed JSON server reply and reads its code, msg, details and details.id. Every lookup
 * goes through two helpers that log an exception and return a fallback instead of throwing, so a
 * null object or a bad key gives an empty string or empty object.
 */
using Newtonsoft.Json.Linq;
using System;

namespace ExPrD.Communication {
    internal class ExPrintServerResponse
    {
        private JObject _response;
        internal ExPrintServerResponse(JObject json) {
            _response = json;
        }
        /// <summary>
        /// A missing key makes obj[key] null and ToString then throws, which is caught, so the
        /// result is "". Nested objects come back as their JSON text.
        /// </summary>
        private string getContent(JObject obj, string key)
        {
            string val = "";
            if (obj != null)
            {
                try
                {
                    val = obj[key].ToString();
                }
                catch (Exception e)
                {
                    DebugClass.debugError("ExPrintServerResponse.getContent(" + key + ")", e);
                }
            }
            return val;
        }
        /// <summary>
        /// An absent key yields null, which the cast passes through, so the result can be null. A
        /// value that is not an object throws on the cast, and the empty object is kept.
        /// </summary>
        private JObject getSubContent(JObject obj, string key)
        {
            JObject val = new JObject();
            if (obj != null)
            {
                try
                {
                    val = (JObject)obj[key];
                }
                catch (Exception e)
                {
                    DebugClass.debugError("ExPrintServerResponse.getSubContent(" + key + ")", e);
                }
            }
            return val;
        }
        internal string Code {
            get {
                return getContent(_response, "code");
            }
        }
        internal string Message {
            get {
                return getContent(_response, "msg");
            }
        }
        internal JObject Details
        {
            get 
            {
                return getSubContent(_response, "details");
            }
        }
        internal string DetailsString
        {
            get
            {
                return getContent(_response, "details");
            }
        }
        internal string ID {
            get {
                // Details can be null when the key is absent, hence the check before reading "id".
                JObject det = this.Details;
                if (det != null) {
                    return getContent(det, "id");
                }
                return "";
            }
        }
        /// <summary>
        /// Returns "{}" when the response was constructed with null.
        /// </summary>
        internal string ToJson()
        {
            string val = "{}";
            if (_response != null)
            {
                val = _response.ToString();
            }
            return val;
        }
    }
}
