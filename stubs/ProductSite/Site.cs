// Stand-in for the product's web site the main program calls: the user registration service (POST of a JSON
// {appName, uniqueIdentifier, email, version}: kept in registrations.txt in its folder, 200 when an e-mail is given,
// 400 otherwise) and the download page the start-up version check reads (links to the Machan(VERSION).zip files in
// its folder, newest first). Run: mono ProductSite.exe http://127.0.0.1:58090/ FOLDER, then set UserRegistURL to
// http://127.0.0.1:58090/api/registration.php and VersionCheckURL to http://127.0.0.1:58090/download/
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ProductSite
{
    public class Site
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;

        public Site(string prefix, string folder) { listener.Prefixes.Add(prefix); this.folder = folder; }
        public void Start() { listener.Start(); listener.BeginGetContext(Next, null); }
        public void Stop() => listener.Close();

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            string body = "";
            if (c.Request.HttpMethod == "POST")
            {
                string email = null, id = null;
                try { var j = JObject.Parse(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd()); email = (string)j["email"]; id = (string)j["uniqueIdentifier"]; }
                catch (Exception) { }
                if (string.IsNullOrWhiteSpace(email)) c.Response.StatusCode = 400;
                else lock (this) File.AppendAllText(Path.Combine(folder, "registrations.txt"), id + "\t" + email + "\n");
                body = c.Response.StatusCode == 200 ? "{\"result\":\"OK\"}" : "{\"result\":\"NG\"}";
            }
            else
                body = "<html><body>" + string.Concat(new DirectoryInfo(folder).GetFiles("*.zip").OrderByDescending(f => f.LastWriteTimeUtc)
                    .Select(f => "<a href=\"/files/" + WebUtility.HtmlEncode(f.Name) + "\">" + WebUtility.HtmlEncode(f.Name) + "</a><br>")) + "</body></html>";
            var b = Encoding.UTF8.GetBytes(body);
            c.Response.ContentType = c.Request.HttpMethod == "POST" ? "application/json" : "text/html; charset=utf-8";
            c.Response.OutputStream.Write(b, 0, b.Length);
            c.Response.Close();
        }

        static void Main(string[] args)
        {
            var s = new Site(args.Length > 0 ? args[0] : "http://127.0.0.1:58090/", args.Length > 1 ? args[1] : ".");
            s.Start();
            Console.WriteLine("ProductSite listening; Enter stops it.");
            Console.ReadLine();
            s.Stop();
        }
    }
}
