// Stand-in for Mono.Nat, the UPnP router (NAT device) library: the router is a device outside this
// project, so discovery "finds" one plain stand-in router on this machine (inside 127.0.0.1, outside 127.0.0.2) that keeps its port maps.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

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

    public static class NatUtility
    {
        public static event EventHandler<DeviceEventArgs> DeviceFound, DeviceLost;
        static DeviceEventArgs found;
        public static void StartDiscovery()
        {
            if (found == null) found = new DeviceEventArgs(new Router());
            var f = found;
            ThreadPool.QueueUserWorkItem(_ => Raise(DeviceFound, f));
        }
        public static void StopDiscovery() { if (found != null) Raise(DeviceLost, found); found = null; }
        // Each listener on its own: one that throws does not keep the others from hearing of the device.
        static void Raise(EventHandler<DeviceEventArgs> h, DeviceEventArgs a)
        {
            foreach (EventHandler<DeviceEventArgs> d in h?.GetInvocationList() ?? new Delegate[0]) try { d(null, a); } catch (Exception) { }
        }
    }

    public class Router : INatDevice
    {
        public readonly List<Mapping> Mappings = new List<Mapping>();
        public IPAddress GetInternalIP() => IPAddress.Loopback;
        public IPAddress GetExternalIP() => IPAddress.Parse("127.0.0.2");
        public void CreatePortMap(Mapping m) { lock (Mappings) Mappings.Add(m); }
        public void DeletePortMap(Mapping m) { lock (Mappings) Mappings.RemoveAll(x => x.Protocol == m.Protocol && x.PublicPort == m.PublicPort); }
    }
}
