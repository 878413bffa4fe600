/*
 * Tests the Http helper against a real HttpListener that each test instance starts on a free
 * loopback port. A background thread answers every request with one echo line: the request's
 * method, path with query, content type and body, separated by spaces. Paths under /missing get a
 * 404 status and all others get 200. The constructor must start the listener before any test sends
 * a request. Dispose closes the listener, which makes the blocked GetContext throw and ends the
 * serve loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Utils.Tests
{
    /// <summary>
    /// Against a listener on 127.0.0.1 that answers with what it got, and 404 under /missing
    /// </summary>
    public class HttpTests : IDisposable
    {
        readonly HttpListener listener_ = new HttpListener();
        readonly string url_;

        public HttpTests()
        {
            // Port 0 lets the OS pick an unused port. The TcpListener is stopped as soon as the
            // port number is read, so the HttpListener prefix can bind that same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url_ = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener_.Prefixes.Add(url_);
            listener_.Start();
            // The thread is a background thread, so a loop still blocked in GetContext never keeps
            // the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            // Any exception ends the loop without a report, including the one GetContext throws
            // once Dispose has closed the listener.
            try
            {
                while (true)
                {
                    var context = listener_.GetContext();
                    var request = context.Request;
                    string body = new StreamReader(request.InputStream).ReadToEnd();
                    // A null ContentType joins as empty text. For example, a GET of items?id=1
                    // yields "GET /items?id=1  ", with two trailing spaces for the missing type
                    // and body.
                    var answer = Encoding.UTF8.GetBytes(request.HttpMethod + " " + request.Url.PathAndQuery + " " + request.ContentType + " " + body);
                    // The status comes from the path without the query, so any path under /missing
                    // gives 404.
                    context.Response.StatusCode = request.Url.AbsolutePath.StartsWith("/missing") ? 404 : 200;
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            listener_.Close();
        }

        [Fact]
        public void Requests_SendAndReadBack()
        {
            string resp = null;
            Assert.True(Http.getRequest(url_ + "items?id=1", ref resp));
            Assert.Equal("GET /items?id=1  ", resp);
            // With the extra argument 3, the echoed request is still a plain GET of /chunks.
            Assert.True(Http.getRequest(url_ + "chunks", ref resp, 3));
            Assert.Equal("GET /chunks  ", resp);
            // Arguments alternate between names and values. The + in 1+2 must arrive encoded as
            // %2B, because in a form body a bare + decodes as a space.
            Assert.True(Http.postForm(url_ + "form", ref resp, "a", "1+2", "b", "x"));
            Assert.Equal("POST /form application/x-www-form-urlencoded a=1%2B2&b=x", resp);
            // A lone name with no value produces an empty body rather than an error.
            Assert.True(Http.postForm(url_ + "odd", ref resp, "a"));
            Assert.Equal("POST /odd application/x-www-form-urlencoded ", resp);
            // The é checks that the XML body is sent as UTF-8, matching the declared charset.
            Assert.True(Http.postXML(url_ + "xml", "<a>\u00e9</a>", ref resp));
            Assert.Equal("POST /xml text/xml; charset=utf-8 <a>\u00e9</a>", resp);
        }

        [Fact]
        public void Requests_ErrorStatusThrowsOnGetAndFailsAPost()
        {
            string resp = "unchanged";
            // On a 404, getRequest throws a WebException while both post helpers return false. In
            // every case resp keeps its earlier value.
            Assert.Throws<WebException>(() => Http.getRequest(url_ + "missing", ref resp));
            Assert.False(Http.postForm(url_ + "missing", ref resp, "a", "1"));
            Assert.False(Http.postXML(url_ + "missing", "<a/>", ref resp));
            Assert.Equal("unchanged", resp);
        }
    }
}
