// Stand-in for SuperWebSocket: a WebSocket server (RFC 6455: handshake, text frames, close, ping/pong)
// on a TcpListener, raising the session events the program handles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;

namespace SuperWebSocket
{
    public class WebSocketServer : IDisposable
    {
        ServerConfig config;
        TcpListener listener;
        readonly List<WebSocketSession> sessions = new List<WebSocketSession>();
        public event SessionHandler<WebSocketSession> NewSessionConnected;
        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;
        public event SessionHandler<WebSocketSession, string> NewMessageReceived;

        public bool Setup(RootConfig rootConfig, ServerConfig config)
        {
            this.config = config;
            return config.Mode == SocketMode.Tcp;
        }

        public bool Start()
        {
            var ip = string.IsNullOrEmpty(config.Ip) || config.Ip == "Any" ? IPAddress.Any : IPAddress.Parse(config.Ip);
            listener = new TcpListener(ip, config.Port);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = config.Name }.Start();
            return true;
        }

        void Accept()
        {
            var l = listener;
            try
            {
                while (true)
                {
                    var client = l.AcceptTcpClient();
                    lock (sessions)
                        if (sessions.Count >= config.MaxConnectionNumber) { client.Close(); continue; }
                    new Thread(() => Run(new WebSocketSession(client))) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // stopped
        }

        void Run(WebSocketSession s)
        {
            var reason = CloseReason.ClientClosing;
            try
            {
                if (!s.Handshake()) { s.Close(); return; }
                lock (sessions) sessions.Add(s);
                NewSessionConnected?.Invoke(s);
                var text = new MemoryStream();
                while (true)
                {
                    int op = s.ReadFrame(out byte[] data, out bool fin);
                    if (op == 8) { s.SendFrame(8, data); break; }
                    if (op == 9) s.SendFrame(10, data);
                    if (op == 1 || op == 0 && text.Length > 0) text.Write(data, 0, data.Length);
                    if (fin && (op == 1 || op == 0) && text.Length > 0)
                    {
                        string msg = Encoding.UTF8.GetString(text.ToArray());
                        text.SetLength(0);
                        NewMessageReceived?.Invoke(s, msg);
                    }
                }
            }
            catch (ObjectDisposedException) { reason = CloseReason.ServerShutdown; }
            catch (Exception) { reason = s.Closed ? CloseReason.ServerShutdown : CloseReason.SocketError; }
            s.Close();
            bool was;
            lock (sessions) was = sessions.Remove(s);
            if (was) SessionClosed?.Invoke(s, reason);
        }

        public void Stop()
        {
            listener?.Stop();
            WebSocketSession[] all;
            lock (sessions) all = sessions.ToArray();
            foreach (var s in all)
            {
                try { s.SendFrame(8, new byte[] { 3, 233 }); } catch (Exception) { } // 1001: going away
                s.Close();
            }
        }

        public void Dispose() => Stop();
    }

    public class WebSocketSession
    {
        readonly TcpClient client;
        readonly Stream stream;
        internal bool Closed;

        internal WebSocketSession(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        internal bool Handshake()
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0 || head.Length > 16384) return false;
                head.Append((char)b);
            }
            string key = null;
            foreach (var line in head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None))
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
            if (key == null)
            {
                Write(Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nConnection: close\r\n\r\n"));
                return false;
            }
            string accept;
            using (var sha = SHA1.Create())
                accept = Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            Write(Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
            return true;
        }

        internal int ReadFrame(out byte[] data, out bool fin)
        {
            byte[] h = ReadN(2);
            fin = (h[0] & 0x80) != 0;
            long len = h[1] & 0x7F;
            if (len == 126) { var l = ReadN(2); len = l[0] << 8 | l[1]; }
            else if (len == 127) { var l = ReadN(8); len = 0; foreach (var b in l) len = len << 8 | b; }
            if (len > 16 << 20) throw new IOException("frame too large");
            byte[] mask = (h[1] & 0x80) != 0 ? ReadN(4) : null;
            data = ReadN((int)len);
            if (mask != null) for (int i = 0; i < data.Length; i++) data[i] ^= mask[i & 3];
            return h[0] & 0x0F;
        }

        byte[] ReadN(int n)
        {
            var buf = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = stream.Read(buf, got, n - got)) <= 0) throw new EndOfStreamException();
            return buf;
        }

        internal void SendFrame(int opcode, byte[] data)
        {
            var f = new MemoryStream();
            f.WriteByte((byte)(0x80 | opcode));
            if (data.Length < 126) f.WriteByte((byte)data.Length);
            else if (data.Length <= 0xFFFF) { f.WriteByte(126); f.WriteByte((byte)(data.Length >> 8)); f.WriteByte((byte)data.Length); }
            else { f.WriteByte(127); for (int i = 7; i >= 0; i--) f.WriteByte((byte)((long)data.Length >> 8 * i)); }
            f.Write(data, 0, data.Length);
            Write(f.ToArray());
        }

        void Write(byte[] b)
        {
            lock (stream) stream.Write(b, 0, b.Length);
        }

        public void Send(string message)
        {
            if (Closed) return;
            try { SendFrame(1, Encoding.UTF8.GetBytes(message)); }
            catch (IOException) { Close(); }
        }

        internal void Close()
        {
            Closed = true;
            client.Close();
        }
    }
}
