// Stand-in for the HttpServer web-server library: a listener over System.Net.HttpListener that hands
// each request to RequestReceived and sends back what the handler wrote to the response body.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using HttpServer.Headers;

namespace HttpServer
{
    public class HttpListener
    {
        readonly System.Net.HttpListener listener = new System.Net.HttpListener();
        public event EventHandler<RequestEventArgs> RequestReceived;

        HttpListener(IPAddress address, int port, X509Certificate certificate)
        {
            string host = address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any) ? "+"
                : address.AddressFamily == AddressFamily.InterNetworkV6 ? "[" + address + "]" : address.ToString();
            listener.Prefixes.Add((certificate == null ? "http://" : "https://") + host + ":" + port + "/");
            // Mono's listener takes the certificate from this field; on Windows it is bound to the port outside (netsh).
            if (certificate != null)
                typeof(System.Net.HttpListener).GetField("certificate", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(listener, certificate);
        }

        public static HttpListener Create(IPAddress address, int port) => new HttpListener(address, port, null);
        public static HttpListener Create(IPAddress address, int port, X509Certificate certificate) => new HttpListener(address, port, certificate);

        public void Start(int backlog)
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Stop() => listener.Close();

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(OnContext, null); }
            catch (Exception) { return; } // stopped
            var res = new Response();
            try
            {
                try { RequestReceived?.Invoke(this, new RequestEventArgs(new Request(ctx.Request), res)); }
                catch (Exception) { ctx.Response.StatusCode = 500; }
                ctx.Response.ContentType = res.ContentType?.Value;
                byte[] body = res.Data.ToArray();
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { ctx.Response.Abort(); } // client gone
        }
    }

    public class RequestEventArgs : EventArgs
    {
        public IRequest Request { get; }
        public IResponse Response { get; }
        public RequestEventArgs(IRequest request, IResponse response) { Request = request; Response = response; }
    }

    public interface IRequest
    {
        Uri Uri { get; }
        NameValueCollection Parameters { get; }
    }

    public interface IResponse
    {
        Stream Body { get; }
        ContentTypeHeader ContentType { get; set; }
    }

    class Request : IRequest
    {
        public Uri Uri { get; }
        public NameValueCollection Parameters { get; }

        public Request(HttpListenerRequest r)
        {
            Uri = r.Url;
            Parameters = new NameValueCollection(r.QueryString);
            if (r.HasEntityBody && (r.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
                using (var sr = new StreamReader(r.InputStream, r.ContentEncoding))
                    Parameters.Add(HttpUtility.ParseQueryString(sr.ReadToEnd(), r.ContentEncoding));
        }
    }

    class Response : IResponse
    {
        public readonly MemoryStream Data = new MemoryStream();
        public Stream Body => Data;
        public ContentTypeHeader ContentType { get; set; } = new ContentTypeHeader("text/html");
    }

    public static class ContentTypeHelper
    {
        public static string GetType(string extension) => MimeMapping.GetMimeMapping("file." + (extension ?? "").TrimStart('.'));
    }
}

namespace HttpServer.Headers
{
    public class ContentTypeHeader
    {
        public string Value { get; set; }
        public ContentTypeHeader(string contentType) { Value = contentType; }
    }
}

namespace HttpServer.Exceptions
{
    // The program names this namespace (using HttpServer.Exceptions) without using a type from it.
    public class HttpException : Exception { }
}
