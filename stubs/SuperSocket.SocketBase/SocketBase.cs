// Stand-in for SuperSocket.SocketBase: the server settings, session delegates and close reasons that
// the SuperWebSocket stand-in is set up and reports with.
namespace SuperSocket.SocketBase
{
    public delegate void SessionHandler<TAppSession>(TAppSession session);
    public delegate void SessionHandler<TAppSession, TParam>(TAppSession session, TParam value);
    public enum CloseReason { Unknown, ServerShutdown, ClientClosing, ServerClosing, SocketError, ProtocolError }
    public enum SocketMode { Tcp, Udp }
}

namespace SuperSocket.SocketBase.Config
{
    public class RootConfig { }

    public class ServerConfig
    {
        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public int MaxConnectionNumber { get; set; } = 100;
        public SocketMode Mode { get; set; }
    }
}

namespace SuperSocket.SocketBase.Protocol
{
    // The program names this namespace without using a type from it.
    public interface IRequestInfo { }
}
