/*
 * Performs one blocking HTTP exchange per Request call, using the current property values. The
 * body is sent as UTF-8 text and the reply is read whole as UTF-8. Failures propagate to the
 * caller, including non-success status codes, which HttpWebRequest raises as WebException.
 */
using System.IO;
using System.Net;
using System.Text;

namespace VelveTia.Common
{
    /// <summary>
    /// Sends Data to HttpUrl with Method and returns the reply text; errors throw.
    /// </summary>
    public class HttpHelper
    {
        public string HttpUrl { get; set; }
        public string Method { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// The value is in milliseconds, so 30000 is thirty seconds.
        /// </summary>
        public int Timeout { get; set; } = 30000;

        public string Request()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(HttpUrl);
            // An unset Method means POST. Every method except GET sends Data, and a null Data
            // becomes an empty body with ContentLength 0.
            request.Method = string.IsNullOrEmpty(Method) ? "POST" : Method;
            request.Timeout = Timeout;
            if (request.Method != "GET")
            {
                byte[] body = Encoding.UTF8.GetBytes(Data ?? string.Empty);
                request.ContentType = "text/plain; charset=utf-8";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
