using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DalnoRo
{
    /// <summary>
    /// Log writer (LogDir\LogFilename, one tab-separated line per entry) and the conversion of the ◤written|reading◢ ruby markup.
    /// </summary>
    public class YukariFunction
    {
        public string LogDir = "";
        public string LogFilename = "";

        public void LogRecoder(string Func, string Level, string Message, string Detail, Exception Ex)
        {
            try
            {
                lock (this)
                    File.AppendAllText(Path.Combine(LogDir, LogFilename), DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + Level + "\t" + Func + "\t" + Message + "\t" + Detail + (Ex != null ? "\t" + Ex : "") + Environment.NewLine);
            }
            catch (Exception) { }
        }

        /// <summary>The written text without its readings: "◤漢字|かんじ◢" → "漢字".</summary>
        public string Convert_DispayString_NormalText(string Msg) => Msg == null ? "" : Regex.Replace(Msg, @"◤(.*?)\|(.*?)◢", "$1");
    }
}
