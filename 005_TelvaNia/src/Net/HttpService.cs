using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Net;

namespace TelvaNia.Net
{
    public class HttpService
    {
        public delegate void GetCommandHandler(HttpListenerContext context,bool KeepAlive, string [] URL);
        public event GetCommandHandler Receive;

        [DllImport("urlmon.dll", CharSet = CharSet.Ansi, EntryPoint = "UrlMkSetSessionOption")]
        private static extern int UrlMkSetSessionOption(int dwOption, string str, int nLength, int dwReserved);
        private const int URLMON_OPTION_USERAGENT = 0x10000001;

        private void SetUserAgent(string ua)
        {
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT,ua, ua.Length, 0);
        }


        HttpListener HttpServer = new HttpListener();
        private int CommPort = 80;
        public int Port
        {
            get { return CommPort; }
            set { CommPort = value; }
        }

        private string CommAddr = "127.0.0.1";
        public string Addr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        private bool bUseAllAddr = true;
        public bool UseAllAddr
        {
            get { return bUseAllAddr; }
            set { bUseAllAddr = value; }
        }

        bool UsePassword = false;
        string Password = "";
        string UserName = "";
        string Realm = "";

        public bool EnablePassword
        {
            get { return UsePassword; }
            set 
            {
                UsePassword = value;
                if(UsePassword)
                {
                    HttpServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
                    HttpServer.Realm = RealmIs;
                }
                else
                {
                    HttpServer.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                }
            }
        }

        public string PasswordIs
        {
            get { return Password; }
            set { Password = value; }
        }

        public string UserNameIs
        {
            get { return UserName; }
            set { UserName = value; }
        }

        public string RealmIs
        {
            get { return Realm; }
            set { Realm = value; }
        }

        public void Start()
        {
            String Port_str;

            Port_str = "http://" + (bUseAllAddr ? "*" : CommAddr) + ":" + CommPort + "/";
            HttpServer.Prefixes.Add(Port_str);

            if(UsePassword == true)
            {
                HttpServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
                HttpServer.Realm = Realm;
            }
            else
            {
                HttpServer.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
            }
            
            
            try
            {
                HttpServer.Start();
                HttpServer.BeginGetContext(EndGetContext, HttpServer);
            }
            catch(Exception ex)
            {
                throw new CommException(ex.Message);
            }

        }

        public void Stop()
        {
            HttpServer.Stop();
        }

        private void EndGetContext(IAsyncResult ar)
        {
            HttpListener listener = ar.AsyncState as HttpListener;
            if (!listener.IsListening)
                return;
            HttpListenerContext context = null;
            try
            {
                listener.BeginGetContext(EndGetContext, listener);
                context = listener.EndGetContext(ar);
                HandleRequest(context);
            }
            catch (Exception e)
            {
                if (context != null)
                    context.Response.Abort();
            }
            finally
            {
                if (context != null)
                    context.Response.Close();
            }
        }

        private void HandleRequest(HttpListenerContext context)
        {

            var request = context.Request;
            var response = context.Response;

            var keepAlive = request.KeepAlive;

            //Handle HTTP/1.1 Response
            if ((!string.IsNullOrEmpty(request.Headers["Connection"]) && 
                request.Headers["Connection"].IndexOf("keep-alive", StringComparison.InvariantCultureIgnoreCase) >= 0) ||
                (!string.IsNullOrEmpty(request.Headers["Proxy-Connection"])
                 && request.Headers["Proxy-Connection"].IndexOf("keep-alive", StringComparison.InvariantCultureIgnoreCase) >= 0))
                keepAlive = true;

            if (UsePassword == true)
            {
                string auth;
                string[] key;

                auth = request.Headers["Authorization"].Substring(6);
                key = Encoding.GetEncoding("EUC-JP").GetString(Convert.FromBase64String(auth)).Split(':');

                if (key[0] != UserName || key[1] != Password)
                {
                    context.Response.AddHeader("WWW-Authenticate", "BASIC");
                    SendResponse(context, 401, "Unauthorized", keepAlive, Encoding.Default.GetBytes("401  Unauthorized"), "text/plain");
                    return;
                }
                
            }
            string[] split = new[] { "&", "?" };
            string[] Splitted = request.RawUrl.Split(split,StringSplitOptions.None);

            string Query = Splitted[0];


            if (Receive != null)
            {
                Receive.Invoke(context , keepAlive,Splitted);
            }
            else
            {
                SendResponse(context, 403, "File not found.", keepAlive, Encoding.Default.GetBytes("403  File not found."), "text/plain");
            }

        }

        public void SendResponse(HttpListenerContext context, int code, string description, bool keepalive, byte[] body,string ContentType)
        {
            context.Response.StatusCode = code;
            context.Response.StatusDescription = description;
            context.Response.ProtocolVersion = HttpVersion.Version11;
            context.Response.KeepAlive = keepalive;


            if (body != null)
            {
                context.Response.ContentType = ContentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.OutputStream.Close();
            }
            else
            {
                context.Response.ContentLength64 = 0;
            }
        }
    }
}
