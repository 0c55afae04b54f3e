// Stand-in for NReco.PdfGenerator's HtmlToPdfConverter: hands the HTML to the wkhtmltopdf program
// (Debian's wkhtmltopdf; wkhtmltopdf.exe beside the program on Windows) and returns the PDF.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public byte[] GeneratePdf(string htmlContent)
        {
            string dir = Path.GetDirectoryName(typeof(HtmlToPdfConverter).Assembly.Location);
            string exe = Path.Combine(dir, "wkhtmltopdf.exe");
            var si = new ProcessStartInfo(File.Exists(exe) ? exe : "wkhtmltopdf", "-q --encoding utf-8 - -")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                RedirectStandardError = true, CreateNoWindow = true
            };
            using (var p = Process.Start(si))
            using (var pdf = new MemoryStream())
            {
                var err = p.StandardError.ReadToEndAsync();
                var copy = p.StandardOutput.BaseStream.CopyToAsync(pdf);
                byte[] html = Encoding.UTF8.GetBytes(htmlContent);
                p.StandardInput.BaseStream.Write(html, 0, html.Length);
                p.StandardInput.Close();
                copy.Wait();
                p.WaitForExit();
                if (pdf.Length == 0) throw new Exception("wkhtmltopdf failed: " + err.Result);
                return pdf.ToArray();
            }
        }
    }
}
