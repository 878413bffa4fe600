/*
 * Sends GET and POST requests through HttpWebRequest and returns the body of a 200 response
 * through a ref string. postForm and postXML choose a content type and pass the encoded body to
 * post, which writes it and then calls response; getRequest calls response directly. The result is
 * true only for status OK; otherwise the ref argument keeps the value the caller set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace Utils
{
    public static class Http
    {

        //post url-encoded form
        //    www-form-urlencoded
        private const string ctForm = "application/x-www-form-urlencoded";
        private const string ctXML = "text/xml; charset=utf-8";

        /// <summary>
        /// Only '+' is escaped, as %2B; keys and all other characters are sent as given, so callers
        /// must encode anything else themselves.
        /// </summary>
        private static string FormToString(Dictionary<string, string> form)
        {
            List<string> arr = new List<string>();
            if (form != null)
            {
                foreach (var k in form.Keys)
                {
                    arr.Add(k + "=" + form[k].Replace("+", "%2B"));
                }
            }
            return string.Join("&", arr);
        }

        private static CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// A chunk of zero or less reads the whole body at once. A positive chunk reads that many
        /// characters per block, and an exception during the read is logged while the text read so
        /// far is kept.
        /// </summary>
        private static bool response(HttpWebRequest req, ref string response, int chunk = 0)
        {
            bool res = false;
            var r = (HttpWebResponse)req.GetResponse();

            string resp = "";
            Stream s = r.GetResponseStream();
            StreamReader sr = new StreamReader(s, Encoding.GetEncoding(r.CharacterSet));
            if (chunk <= 0)
                resp = sr.ReadToEnd();
            else
            {
                resp = "";
                char[] b = new char[chunk];
                int len = sr.ReadBlock(b, 0, chunk);
                try
                {
                    for (; len > 0; len = sr.ReadBlock(b, 0, chunk))
                    {
                        resp += new string(b, 0, len);
                        b = new char[chunk];
                    }
                }
                catch (Exception e)
                {
                    string s1 = resp.Length.ToString() + "-";
                    s1 += string.Format("Exception: {0}", e.Message);
                    //after exception
                    Logger.Log(s1);
                }
            }
            // Closing the reader closes the response stream, which frees the connection.
            sr.Close();
            if (r.StatusCode == HttpStatusCode.OK)
            {
                res = true;
                response = resp;
            }
            return res;
        }

        private static bool post(string url, string contentType, string data, ref string resp, int chunk = 0)
        {
            bool res = false;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = contentType;
            try
            {
                var requestString = data;
                byte[] postByte = System.Text.Encoding.UTF8.GetBytes(requestString);
                // The length has to be set before the request stream is opened.
                req.ContentLength = postByte.Length;
                Stream rs = req.GetRequestStream();
                rs.Write(postByte, 0, postByte.Length);
                rs.Close();
                // post catches every exception, including a failed connection or an error status,
                // and reports it as false.
                res = response(req, ref resp, chunk);
            }
            catch (Exception)
            {
                res = false;
            }
            return res;
        }


        /// <summary>
        /// pp is read as name, value pairs, and the last value for a repeated name wins. An empty
        /// or odd-length pp posts an empty form. For example, "q", "1+2" sends "q=1%2B2".
        /// </summary>
        public static bool postForm(string url, ref string resp, params string[] pp)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (pp.Length > 0 && pp.Length % 2 == 0)
            {
                for (int i = 0; i < pp.Length; i += 2)
                    form[pp[i]] = pp[i + 1];
            }
            return post(url, ctForm, FormToString(form), ref resp);
        }

        public static bool postXML(string url, string xml, ref string resp, int chunk = 0)
        {
            return post(url, ctXML, xml, ref resp, chunk);
        }

        /// <summary>
        /// Unlike the POST helpers, this method catches nothing, so failures reach the caller as
        /// exceptions.
        /// </summary>
        public static bool getRequest(string url, ref string resp, int chunk = 0)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";

            return response(req, ref resp, chunk);
        }
    }
}
