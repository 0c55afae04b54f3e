// Stand-in for the text-summary web service the roll editor's auto summary posts to (POST sent_limit=N&text=…, answer
// {"summary":[sentences]}): an extractive summary that keeps the N sentences whose character pairs recur most in the text,
// in their first order. Run: mono SummaryService.exe http://127.0.0.1:40890/  (then set SummaryServiceURL_RollWnd to
// http://127.0.0.1:40890/summarize)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;

namespace SummaryService
{
    public class Service
    {
        readonly HttpListener listener = new HttpListener();

        public Service(string prefix) { listener.Prefixes.Add(prefix); }
        public void Start() { listener.Start(); listener.BeginGetContext(Next, null); }
        public void Stop() => listener.Close();

        void Next(IAsyncResult ar)
        {
            HttpListenerContext c;
            try { c = listener.EndGetContext(ar); listener.BeginGetContext(Next, null); }
            catch (Exception) { return; }
            var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd());
            int.TryParse(form["sent_limit"], out int n);
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { summary = Summarize(form["text"] ?? "", n) }));
            c.Response.ContentType = "application/json; charset=utf-8";
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        public static string[] Summarize(string text, int n)
        {
            var sentences = Regex.Split(text, @"(?<=[。．！？!?])|\r?\n").Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            var pairs = sentences.SelectMany(Pairs).GroupBy(p => p).ToDictionary(g => g.Key, g => g.Count());
            return sentences.Select((s, i) => (s, i, score: Pairs(s).Sum(p => pairs[p]) / (double)Math.Max(1, s.Length)))
                .OrderByDescending(x => x.score).Take(n).OrderBy(x => x.i).Select(x => x.s).ToArray();
        }

        static string[] Pairs(string s) => Enumerable.Range(0, Math.Max(0, s.Length - 1)).Select(i => s.Substring(i, 2)).ToArray();

        static void Main(string[] args)
        {
            var s = new Service(args.Length > 0 ? args[0] : "http://127.0.0.1:40890/");
            s.Start();
            Console.WriteLine("summary service on " + (args.Length > 0 ? args[0] : "http://127.0.0.1:40890/") + "; Enter stops it");
            Console.ReadLine();
            s.Stop();
        }
    }
}
