/*
 * Sends HTTP requests through HttpWebRequest and returns the response body decoded as UTF-8.
 * HttpPost writes a JSON body. HttpGet1 builds the URL with an optional query and hands it to
 * HttpGet, which sets the method and reads the reply. Any exception inside their try blocks,
 * including the WebException raised for error statuses, is logged with the time, URL and message
 * when Func.LogErrorWrite is on, and then returned as "". Callers therefore cannot tell a failure
 * from an empty body.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace solnotra
{
    /// <summary>
    /// HTTP请求:POST JSON与GET,返回应答文本,失败返回""
    /// </summary>
    public static class http
    {
        /// <summary>
        /// POST一段UTF-8 JSON
        /// </summary>
        public static string HttpPost(string url, string json)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json;charset=UTF-8";
                byte[] data = Encoding.UTF8.GetBytes(json);
                // ContentLength is the byte count, not the character count, so non-ASCII JSON is
                // measured correctly; for example, "é" is 2 bytes.
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                // GetResponse throws WebException for 4xx and 5xx replies, which ends in the catch
                // below.
                return ReadResponse(request);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HttpPost:" + url + " " + ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// GET:request已由调用者按url?para建好
        /// </summary>
        public static string HttpGet(string url, string para, HttpWebRequest request)
        {
            try
            {
                request.Method = "GET";
                request.ContentType = "text/html;charset=UTF-8";
                return ReadResponse(request);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HttpGet:" + url + " " + ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// GET url?para
        /// </summary>
        public static string HttpGet1(string url, string para)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + (para == "" ? "" : "?") + para);
            return HttpGet(url, para, request);
        }

        /// <summary>
        /// The body is decoded as UTF-8 whatever charset the response declares, and both the
        /// response and the reader are disposed after reading.
        /// </summary>
        private static string ReadResponse(HttpWebRequest request)
        {
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
