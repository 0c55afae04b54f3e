// Stand-in for IrcDotNet: a small IRC client over TCP (registration, JOIN, PRIVMSG, PING/PONG, QUIT)
// raising the client, user and channel events the program handles, on its reading thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IrcDotNet
{
    public abstract class IrcRegistrationInfo
    {
        public string NickName { get; set; }
        public string Password { get; set; }
    }

    public class IrcUserRegistrationInfo : IrcRegistrationInfo
    {
        public string UserName { get; set; }
        public string RealName { get; set; }
    }

    public class IrcChannelEventArgs : EventArgs
    {
        public IrcChannel Channel { get; }
        public IrcChannelEventArgs(IrcChannel channel) { Channel = channel; }
    }

    public class IrcMessageEventArgs : EventArgs
    {
        public string Source { get; }
        public string Text { get; }
        public IrcMessageEventArgs(string source, string text) { Source = source; Text = text; }
    }

    public class IrcRawMessageEventArgs : EventArgs
    {
        public string RawContent { get; }
        public IrcRawMessageEventArgs(string rawContent) { RawContent = rawContent; }
    }

    public class IrcErrorEventArgs : EventArgs
    {
        public Exception Error { get; }
        public IrcErrorEventArgs(Exception error) { Error = error; }
    }

    public class IrcErrorMessageEventArgs : EventArgs
    {
        public string Message { get; }
        public IrcErrorMessageEventArgs(string message) { Message = message; }
        public override string ToString() => Message;
    }

    public class IrcChannel
    {
        public string Name { get; }
        public event EventHandler<IrcMessageEventArgs> MessageReceived;
        internal IrcChannel(string name) { Name = name; }
        internal void OnMessage(string source, string text) => MessageReceived?.Invoke(this, new IrcMessageEventArgs(source, text));
    }

    public class IrcChannelCollection : List<IrcChannel>
    {
        readonly StandardIrcClient client;
        internal IrcChannelCollection(StandardIrcClient client) { this.client = client; }
        public void Join(string channelName) => client.SendRaw("JOIN " + channelName);
    }

    public class IrcLocalUser
    {
        readonly StandardIrcClient client;
        public string NickName { get; internal set; }
        public event EventHandler<IrcChannelEventArgs> JoinedChannel;
        internal IrcLocalUser(StandardIrcClient client, string nickName) { this.client = client; NickName = nickName; }
        internal void OnJoined(IrcChannel channel) => JoinedChannel?.Invoke(this, new IrcChannelEventArgs(channel));

        public void SendMessage(IrcChannel target, string text)
        {
            foreach (var line in text.Split('\r', '\n'))
                if (line != "") client.SendRaw("PRIVMSG " + target.Name + " :" + line);
        }
    }

    public class StandardIrcClient : IDisposable
    {
        TcpClient tcp;
        StreamWriter writer;
        public IrcLocalUser LocalUser { get; private set; }
        public IrcChannelCollection Channels { get; }
        public bool IsConnected { get; private set; }
        public event EventHandler<EventArgs> Connected;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler<IrcErrorEventArgs> ConnectFailed;
        public event EventHandler<IrcErrorMessageEventArgs> ErrorMessageReceived;
        public event EventHandler<IrcRawMessageEventArgs> RawMessageReceived;

        public StandardIrcClient() { Channels = new IrcChannelCollection(this); }

        public void Connect(string hostName, int port, bool useSsl, IrcRegistrationInfo registrationInfo)
        {
            if (useSsl) throw new NotSupportedException("SSL");
            new Thread(() => Run(hostName, port, registrationInfo)) { IsBackground = true, Name = "IRC" }.Start();
        }

        void Run(string host, int port, IrcRegistrationInfo reg)
        {
            StreamReader reader;
            try
            {
                tcp = new TcpClient(host, port);
                var stream = tcp.GetStream();
                reader = new StreamReader(stream, new UTF8Encoding(false));
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                IsConnected = true;
                LocalUser = new IrcLocalUser(this, reg.NickName);
                if (!string.IsNullOrEmpty(reg.Password)) SendRaw("PASS " + reg.Password);
                SendRaw("NICK " + reg.NickName);
                var user = reg as IrcUserRegistrationInfo;
                SendRaw("USER " + (user?.UserName ?? reg.NickName) + " 0 * :" + (user?.RealName ?? reg.NickName));
            }
            catch (Exception ex)
            {
                ConnectFailed?.Invoke(this, new IrcErrorEventArgs(ex));
                return;
            }
            Connected?.Invoke(this, EventArgs.Empty);
            try
            {
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    RawMessageReceived?.Invoke(this, new IrcRawMessageEventArgs(line));
                    Handle(line);
                }
            }
            catch (Exception) { } // closed
            if (IsConnected)
            {
                Close();
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }

        // A line is "[:prefix] COMMAND params [:trailing]".
        void Handle(string line)
        {
            string prefix = "";
            if (line.StartsWith(":")) { int sp = line.IndexOf(' '); if (sp < 0) return; prefix = line.Substring(1, sp - 1); line = line.Substring(sp + 1); }
            int t = line.IndexOf(" :");
            var args = new List<string>((t < 0 ? line : line.Substring(0, t)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            if (t >= 0) args.Add(line.Substring(t + 2));
            if (args.Count == 0) return;
            string nick = prefix.Split('!')[0];
            switch (args[0].ToUpperInvariant())
            {
                case "PING": SendRaw("PONG :" + (args.Count > 1 ? args[1] : "")); break;
                case "001": if (args.Count > 1) LocalUser.NickName = args[1]; break;
                case "ERROR": ErrorMessageReceived?.Invoke(this, new IrcErrorMessageEventArgs(args.Count > 1 ? args[1] : "")); break;
                case "JOIN":
                    if (args.Count > 1 && nick == LocalUser.NickName && Find(args[1]) == null)
                    {
                        var ch = new IrcChannel(args[1]);
                        Channels.Add(ch);
                        LocalUser.OnJoined(ch);
                    }
                    break;
                case "PRIVMSG":
                    if (args.Count > 2) Find(args[1])?.OnMessage(nick, args[2]);
                    break;
            }
        }

        IrcChannel Find(string name) => Channels.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        internal void SendRaw(string line)
        {
            lock (this) writer?.WriteLine(line);
        }

        public void Disconnect()
        {
            if (!IsConnected) return;
            try { SendRaw("QUIT"); } catch (Exception) { }
            Close();
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        void Close()
        {
            IsConnected = false;
            tcp?.Close();
        }

        public void Dispose()
        {
            if (IsConnected) Close();
        }
    }
}
