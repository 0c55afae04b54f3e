// Stands in for the Julius speech-recognition server in module mode (julius -module), which UDGate reads
// on TCP 5530: waits for a client, then sends each line read from stdin as one recognition result
// (<RECOGOUT>, one WHYPO per space-separated word, then a "." line), in Shift_JIS. Use: JuliusServer [port]
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class JuliusServer
{
    static void Main(string[] args)
    {
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 5530);
        listener.Start();
        Console.Error.WriteLine("waiting for client at " + listener.LocalEndpoint);
        var clients = new List<NetworkStream> { listener.AcceptTcpClient().GetStream() };
        new Thread(() => { while (true) { var s = listener.AcceptTcpClient().GetStream(); lock (clients) clients.Add(s); } }) { IsBackground = true }.Start();
        Encoding sjis = Encoding.GetEncoding(932);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var sb = new StringBuilder("<RECOGOUT>\n  <SHYPO RANK=\"1\">\n");
            foreach (string w in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                sb.Append("    <WHYPO WORD=\"").Append(w).Append("\"/>\n");
            byte[] data = sjis.GetBytes(sb.Append("  </SHYPO>\n</RECOGOUT>\n.\n").ToString());
            lock (clients) clients.RemoveAll(s => { try { s.Write(data, 0, data.Length); return false; } catch { return true; } });
        }
    }
}
