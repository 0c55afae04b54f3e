// Stand-in for Mono.Nat, the UPnP router (NAT device) library: the router is a device outside this
// project, so only the types the program handles a found device with are here; nothing discovers one.
using System;
using System.Net;

namespace Mono.Nat
{
    public enum Protocol { Tcp, Udp }

    public class Mapping
    {
        public Protocol Protocol { get; }
        public int PrivatePort { get; }
        public int PublicPort { get; }
        public Mapping(Protocol protocol, int privatePort, int publicPort) { Protocol = protocol; PrivatePort = privatePort; PublicPort = publicPort; }
    }

    public interface INatDevice
    {
        IPAddress GetInternalIP();
        IPAddress GetExternalIP();
        void CreatePortMap(Mapping mapping);
        void DeletePortMap(Mapping mapping);
    }

    public class DeviceEventArgs : EventArgs
    {
        public INatDevice Device { get; }
        public DeviceEventArgs(INatDevice device) { Device = device; }
    }
}
