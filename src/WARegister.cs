/*
 * Talks to the registration service over HTTP GET. RequestCode asks for a verification code,
 * derives a token from fixed constants plus the number, and takes region and language from the
 * current thread culture. Register then submits the code that was received. Both fill URL
 * templates whose base comes from application settings, send them through SendRequest with a fixed
 * user agent, and wrap the text reply in WARegResult.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;

namespace Wassapp
{
    public class WARegister
    {
        /// <summary>
        /// Combined with BUILD_HASH and the number to form the request token.
        /// </summary>
        static string TOKEN = "<registration-token>";
        static string BUILD_HASH = "1354754753509";
        static string USER_AGENT = "WhatsApp/2.3.53 S40Version/14.26 Device/Nokia302";
        /// <summary>
        /// Placeholders in order: country code, number, region, language, method, id, token; mcc
        /// and mnc stay fixed at 000.
        /// </summary>
        static string CODE_URL = Properties.Settings.Default.RegisterUrl + "code?cc={0}&in={1}&lc={2}&lg={3}&mcc=000&mnc=000&method={4}&id={5}&token={6}";
        /// <summary>
        /// Placeholders in order: country code, number, id, code.
        /// </summary>
        static string REGISTER_URL = Properties.Settings.Default.RegisterUrl + "register?cc={0}&in={1}&id={2}&code={3}";

        public static WARegResult RequestCode(string prefix, string number, string idx, string method = "sms")
        {
            // Do not send the HTTP Expect: 100-continue header
            // http://stackoverflow.com/questions/995678/resolving-417-expectation-failed-errors-when-doing-http-post-in-c-sharp
            ServicePointManager.Expect100Continue = false;

            // The hash covers both constants plus the number, and its text is lowercased before it
            // goes into the URL.
            string tokenData = MD5.GetString(TOKEN + BUILD_HASH + number);

            // CurrentCulture returns the current locale, Name returns xx-XX format, or xx alone for a
            // culture without a region
            string[] loc = Thread.CurrentThread.CurrentCulture.Name.Split('-');
            // Example: culture en-US gives region US and language en; a culture with no region
            // gives an empty region.
            string codeUrl = String.Format(CODE_URL, prefix, number, loc.Length > 1 ? loc[1] : string.Empty, loc[0], method, idx, tokenData.ToLower());
            // A failed HTTP request surfaces as a WebException from WebClient, not as a null
            // reply.
            string resp = SendRequest(codeUrl);

            if (resp == null) {
                return null;
            }

            return new WARegResult(resp);

        }

        public static WARegResult Register(string prefix, string number, string code, string idx)
        {
            // Do not send the HTTP Expect: 100-continue header
            // http://stackoverflow.com/questions/995678/resolving-417-expectation-failed-errors-when-doing-http-post-in-c-sharp
            ServicePointManager.Expect100Continue = false;

            // Only the code is URL-escaped; the other values are inserted as given.
            string registerUrl = String.Format(REGISTER_URL, prefix, number, idx, Uri.EscapeDataString(code));
            string resp = SendRequest(registerUrl);

            if (resp == null) {
                return null;
            }

            return new WARegResult(resp);
        }

        static string SendRequest(string url)
        {
            WebClient client = new WebClient();
            // Every request carries the fixed USER_AGENT.
            client.Headers.Add("User-Agent", USER_AGENT);
            // OpenRead issues a GET; the whole body is returned as text, and disposing the reader
            // closes the response stream.
            using (StreamReader reader = new StreamReader(client.OpenRead(url)))
                return reader.ReadToEnd();
        }
    }
}
