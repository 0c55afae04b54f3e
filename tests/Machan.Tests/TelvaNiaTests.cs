using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TelvaNia;
using TelvaNia.Net;
using Xunit;

namespace Machan.Tests
{
    public class TelvaNiaTests
    {
        static bool Within5s(Action a)
        {
            var t = new Thread(() => a()) { IsBackground = true };
            t.Start();
            return t.Join(5000);
        }

        [Fact]
        public void JsonMessageRoundTrip()
        {
            var comm = new JsonConverter();
            comm.Add("Method", "TEXT");
            comm["MsgTxt"] = "こんにちは";
            comm["AlreadyFinalized"] = false;
            var recv = new JsonConverter { Text = comm.Text };
            Assert.Equal("TEXT", (string)recv["Method"]);
            Assert.Equal("こんにちは", (string)recv["MsgTxt"]);
            Assert.False((bool)((Dictionary<string, object>)recv)["AlreadyFinalized"]);
            Assert.Throws<ArgumentException>(() => recv.Add("Method", "INPUT"));
        }

        [Fact]
        public void KanaAndWidthConversions()
        {
            Assert.Equal("がっこう　ａｂｃ", Minovel_Components.Han2ZenHira("ｶﾞｯｺｳ abc").TrimEnd(' '));
            Assert.Equal("ガッコウＡ", Minovel_Components.Zen2ZanKata("ｶﾞｯｺｳA").TrimEnd(' '));
            Assert.Equal("ｶﾞｯｺｳｶﾅ", Minovel_Components.Zen2HanKata("がっこうカナ").TrimEnd(' '));
            Assert.Equal("ＡＢ１ア", Minovel_Components.Han2Zen("AB1ｱ").TrimEnd(' '));
        }

        [Fact]
        public void SettingsFileSaveAndLoad()
        {
            string file = System.IO.Path.GetTempFileName();
            try
            {
                var saved = new Minovel_Components.ConfigDataManager();
                saved.SetValue("LogFolder", @"C:\Users\a\log");
                saved.SaveSetingFile(file);
                var loaded = new Minovel_Components.ConfigDataManager();
                loaded.LoadSetingFile(file);
                Assert.Equal(@"C:\Users\a\log", loaded.GetValue("LogFolder"));
            }
            finally { System.IO.File.Delete(file); }
        }

        [Fact]
        public void UdpBroadcastSendAndReceive()
        {
            var rx = new UDPService { Port = 47311 };
            var tx = new UDPService { Port = 47312, BroadcastAddr = "127.255.255.255" };
            string got = null;
            rx.Receive += (ep, data) => got = data;
            rx.Start(); tx.Start();
            try
            {
                tx.Transmit(null, 47311, "こんにちは", true);
                Assert.True(SpinWait.SpinUntil(() => got != null, 5000));
                Assert.Equal("こんにちは", got);
                // A port already held (by a socket that, unlike Mono's, does not share it) is reported to the starter, not dropped.
                using (var held = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    held.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                    held.Bind(new IPEndPoint(IPAddress.Any, 47310));
                    Assert.Throws<SocketException>(() => new UDPService { Port = 47310 }.Start());
                }
            }
            finally { rx.Stop(); tx.Stop(); }
        }

        [Fact]
        public void MulticastReceiveAndStop()
        {
            var mc = new MultiCastService { LocalAddr = "0.0.0.0", Port = 47313, TransAddr = "239.0.1.1" };
            string got = null;
            mc.Receive += (ep, data) => got = data;
            mc.Start();
            using (var s = new UdpClient())
                Assert.True(SpinWait.SpinUntil(() => { s.Send(new byte[] { 0x41 }, 1, "239.0.1.1", 47313); Thread.Sleep(50); return got != null; }, 5000));
            Assert.Equal("A", got);
            Assert.True(Within5s(mc.Stop));
        }

        [Fact]
        public void TcpExchange()
        {
            var server = new TCPService { Port = 47314, UseAllAddr = false };
            var client = new TCPClientControl { Addr = "127.0.0.1", Port = 47314 };
            string atServer = null, atClient = null;
            server.Receive += (c, s, data) => { atServer = data; server.Transmit(c, "pong\n"); };
            client.OnReceive += data => { if (data != "") atClient = data; };
            server.Start();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => { try { new TcpClient("127.0.0.1", 47314).Close(); return true; } catch (SocketException) { return false; } }, 5000));
                client.Start();
                Assert.True(SpinWait.SpinUntil(() => { try { client.Send("ping\n"); return true; } catch (Exception) { return false; } }, 5000));
                Assert.True(SpinWait.SpinUntil(() => atClient != null, 5000));
                Assert.Equal("ping\n", atServer);
                Assert.Equal("pong\n", atClient);
            }
            finally
            {
                client.Stop();
                Assert.True(Within5s(server.Stop));
            }
        }
    }
}
