using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using TelvaNia;

namespace Minovel
{
    public enum FunctionResult { OK = 1, NO = 0, NG = -1 }

    /// <summary>
    /// Log writer, trace-window feed and the conversions of the ◤written|reading◢ ruby markup.
    /// </summary>
    public class MachanFunction : IDisposable
    {
        public class StringEventArgs : EventArgs
        {
            public string[] Message;
        }
        public delegate void LogData_Attach(object sender, StringEventArgs e);
        public event LogData_Attach OnTranceAttach;

        public Machan_MainWindow MainWindow;
        public string LogDir = "";
        public string LogFilename = "";
        public bool LogPause;
        public bool WindowPause;
        public bool HTMLremoveMode;

        static readonly Regex RubiMark = new Regex(@"◤(.*?)\|(.*?)◢");
        readonly object LockLog = new object();
        StreamWriter LogWriter;
        string LogOpened = "";

        public void LogRecoder(string Func, string Level, string Message, string Detail = "", Exception Ex = null)
        {
            string tail = Detail + (Ex != null ? "\t" + Ex.GetType().Name + ": " + Ex.Message + Environment.NewLine + Ex.StackTrace : "");
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + Level + "\t" + Func + "\t" + Message + "\t" + tail;
            lock (LockLog)
            {
                if (!LogPause && LogFilename != "")
                {
                    try
                    {
                        string path = Path.Combine(LogDir, LogFilename);
                        if (LogWriter == null || LogOpened != path)
                        {
                            LogWriter?.Dispose();
                            LogWriter = new StreamWriter(path, true, System.Text.Encoding.UTF8) { AutoFlush = true };
                            LogOpened = path;
                        }
                        // The file keeps the form the playback window's trace-log reader parses: a 10-character sort key, then
                        // "[Level] <Func> Message  [OP]->Detail".
                        LogWriter.WriteLine(DateTime.Now.ToString("HHmmssffff") + " [" + Level + "] <" + Func + "> " + Message + "  [OP]->" + tail);
                    }
                    catch (Exception) { }
                }
            }
            if (!WindowPause)
                OnTranceAttach?.Invoke(this, new StringEventArgs { Message = line.Replace("\r", "").Split('\n') });
        }

        public void LogClose()
        {
            lock (LockLog)
            {
                LogWriter?.Dispose();
                LogWriter = null;
            }
        }

        /// <summary>◤written|reading◢ → HTML ruby, line breaks → br.</summary>
        public string Convert_DispayString(string Msg)
        {
            if (string.IsNullOrEmpty(Msg)) return "";
            return RubiMark.Replace(Msg, "<ruby><rb>$1</rb><rt>$2</rt></ruby>").Replace("\r\n", "<br />").Replace("\n", "<br />");
        }

        /// <summary>The written text without ruby markup (and without tags when TagRemove).</summary>
        public string Convert_DispayString_NormalText(string Msg, bool TagRemove)
        {
            if (Msg == null) return "";
            string work = RubiMark.Replace(Msg, "$1");
            return TagRemove ? Regex.Replace(work, @"<.*?>", "") : work;
        }

        /// <summary>The readings given in the markup, as a Morpheme list.</summary>
        public List<Dictionary<string, string>> Convert_DispayString_MorphList(string Msg)
        {
            var list = new List<Dictionary<string, string>>();
            foreach (Match m in RubiMark.Matches(Msg ?? ""))
                list.Add(new Dictionary<string, string> { { "writtenForm", m.Groups[1].Value }, { "spokenForm", m.Groups[2].Value } });
            return list;
        }

        public string Convert_DispayString_Morph(string Msg)
        {
            var jl = new JsonListConverter();
            foreach (var d in Convert_DispayString_MorphList(Msg)) jl.Item.Add(d);
            return jl.ToString();
        }

        FunctionResult Open(string target)
        {
            try
            {
                Process.Start(target);
                return FunctionResult.OK;
            }
            catch (Exception ex)
            {
                LogRecoder("Open", "ERROR", ex.Message, target, ex);
                return FunctionResult.NG;
            }
        }

        public FunctionResult ShowLogFolder() => Directory.Exists(LogDir) ? Open(LogDir) : FunctionResult.NG;

        public FunctionResult ShowDocument()
        {
            string doc = Path.Combine(Path.GetDirectoryName(typeof(MachanFunction).Assembly.Location), "Manual.pdf");
            return File.Exists(doc) ? Open(doc) : FunctionResult.NG;
        }

        public FunctionResult ShowWebsite() => Open("http://support.example/");

        public static Image CreateNegativeImage(Image img)
        {
            Bitmap neg = new Bitmap(img.Width, img.Height);
            using (Graphics g = Graphics.FromImage(neg))
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(new ColorMatrix(new float[][] {
                    new float[] { -1, 0, 0, 0, 0 }, new float[] { 0, -1, 0, 0, 0 }, new float[] { 0, 0, -1, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 }, new float[] { 1, 1, 1, 0, 1 } }));
                g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            }
            return neg;
        }

        public static Color XorColor(Color c) => Color.FromArgb(c.A, c.R ^ 0xFF, c.G ^ 0xFF, c.B ^ 0xFF);

        public static double ConvertToUnixTimestamp(DateTime date) => (date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

        public void Dispose() => LogClose();
    }
}
