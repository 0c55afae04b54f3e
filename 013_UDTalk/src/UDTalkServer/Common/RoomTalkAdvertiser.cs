using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using UDTalk;

namespace UDTalkServer.Common
{
	internal class RoomTalkAdvertiser : IDisposable
	{
		private UdpClient udpClient;
		private System.Timers.Timer sendHostsTimer;
		/// <summary>
		/// Each host is a dictionary of name, hostName, addressString, portNo and password. Because
		/// none of these values is a byte array, the whole list goes into the JSON part of every
		/// frame.
		/// </summary>
		private List<Dictionary<string, object>> hosts = new List<Dictionary<string, object>>();
		private string publishToken = "";
		public string Protocol = "";
		private bool disposed = false; // 重複する呼び出しを検出するには

		#region IDisposable Support
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Dispose releases the timer and socket under a lock and ignores repeat calls. Unlike
		/// Stop, it sends no final empty-list frame.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			lock (this)
			{
				// 重複する呼び出しを検出する
				if (disposed)
				{
					return;
				}
				this.disposed = true;
				if (disposing)
				{
					if (sendHostsTimer != null)
					{ 
					sendHostsTimer.Dispose();
					}
					if (udpClient != null)
					{ 
						udpClient.Close();
					}
				}
			}
		}
		#endregion


		public void Regist(string name, string hostName, string addressString, int portNo, string password)
		{
			Dictionary<string, object> host = new Dictionary<string, object>();
			host.Add("name", name);
			host.Add("hostName", hostName);
			host.Add("addressString", addressString);
			host.Add("portNo", portNo);
			host.Add("password", password);
			hosts.Add(host);
		}

		public void DeleteAll()
		{
			hosts.Clear();
		}

		public void Start(IPAddress ipAddress)
		{
			// Calling Start again while running does nothing and keeps the existing publishToken.
			if (udpClient != null)
				return;
			this.publishToken = System.Guid.NewGuid().ToString();
			sendHostsTimer = new System.Timers.Timer();
			sendHostsTimer.Enabled = true;
			sendHostsTimer.AutoReset = true;
			sendHostsTimer.Interval = 1000;
			sendHostsTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnSendHostsTimerEvent);
			try
			{
				udpClient = new UdpClient(System.Net.Sockets.AddressFamily.InterNetwork);
				// With no address, the OS chooses the interface for the group; otherwise the given
				// local address is used.
				if (ipAddress == null)
					udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"));
				else
					udpClient.JoinMulticastGroup(IPAddress.Parse("239.0.0.0"), ipAddress);
				udpClient.MulticastLoopback = true;
			}
			catch
			{
				// udpClient is reset to null so a later Start is not stopped by the early return
				// above, and the exception is rethrown to the caller.
				udpClient = null;
				throw;
			}
		}

		public void Stop()
		{
			if (udpClient != null)
			{
				if (this.sendHostsTimer != null)
				{
					this.sendHostsTimer.Stop();
					this.sendHostsTimer = null;
				}
				// The final frame has an empty host list and the same publishToken as the periodic
				// frames.
				Dictionary<string, object> schema = new Dictionary<string, object>();
				List<Dictionary<string, object>> hosts = new List<Dictionary<string, object>>();
				schema["phase"] = "hosts";
				schema["protocol"] = this.Protocol;
				schema["hosts"] = hosts;
				schema["publishToken"] = publishToken;
				byte[] data = CommandArchiver.archiveCommand(schema);
				if (udpClient != null)
				{
					udpClient.Send(data, data.Length, "239.0.0.0", 51947);

					udpClient.Close();
					udpClient = null;
				}
			}

		}

		private void OnSendHostsTimerEvent(object source, ElapsedEventArgs e)
		{
			if (udpClient != null)
			{
				Dictionary<string, object> schema = new Dictionary<string, object>();
				schema["phase"] = "hosts";
				schema["protocol"] = this.Protocol;
				schema["hosts"] = this.hosts;
				schema["publishToken"] = publishToken;
				byte[] data = CommandArchiver.archiveCommand(schema);
				udpClient.Send(data, data.Length, "239.0.0.0", 51947);
			}
		}

	}
}
