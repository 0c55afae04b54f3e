using System;
using System.Collections.Generic;

using UDTalk;
using System.Net.Sockets;
using System.Net;
using System.Timers;

namespace UDTalkServer.Common
{
	class RoomTalkAdvertiser : IDisposable
	{
		private UdpClient		udpClient;
		private Timer			sendHostsTimer;
		private List<Dictionary<string,object>>	hosts		= new List<Dictionary<string,object>>();
		private string			publishToken				= "";
		
		public string Protocol			= "";
		
		
		public RoomTalkAdvertiser()
		{
		}

		/// <summary>
		/// Each call adds another entry, duplicates included, and every field, password included,
		/// goes out in each announcement.
		/// </summary>
		public void Regist( string name, string hostName, string addressString, int portNo, string password)
		{
			Dictionary< string, object > host = new Dictionary<string, object>();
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

		public void Start()
		{
			// A running advertiser is left as it is. If the socket can't be created, the timer
			// still ticks but its handler sends nothing.
			if(udpClient != null) return;
			
			publishToken = Guid.NewGuid().ToString();
			
			sendHostsTimer = new Timer();
			sendHostsTimer.Enabled = true;
			sendHostsTimer.AutoReset = true;
			sendHostsTimer.Interval = 1000;
			sendHostsTimer.Elapsed += OnSendHostsTimerEvent ;
			
			try
			{
				udpClient = new UdpClient( 51948, AddressFamily.InterNetwork );
				udpClient.JoinMulticastGroup( IPAddress.Parse("239.0.0.0") );
				udpClient.MulticastLoopback = true;
			}
			catch( Exception ) {
				udpClient = null;
			}
		}
		public void Stop()
		{
			if(udpClient != null) {
				sendHostsTimer.Stop();
				sendHostsTimer = null;
				
				Dictionary< string, object > dict = new Dictionary<string, object>();
				// This local list shadows the field, so the final message carries no hosts under
				// the current token.
				List< Dictionary< string, object > > hosts = new List<Dictionary<string, object>>();
				dict["phase"] = "hosts";
				dict["protocol"] = Protocol;
				dict["hosts"] = hosts;
				dict["publishToken"] = publishToken;
				
				byte[] archivedData = CommandArchiver.archiveCommand( dict );
				udpClient.Send( archivedData, archivedData.Length, "239.0.0.0", 51947 );
				
				udpClient.Close();
				udpClient = null;
			}
		}

		private void OnSendHostsTimerEvent(object source, ElapsedEventArgs e)
		{
			// This runs on a thread-pool thread each second. The hosts list is not a byte array,
			// so archiveCommand puts it in the JSON record.
			if(udpClient != null) {
				Dictionary< string, object > dict = new Dictionary<string, object>()
				{
					{"phase", "hosts"},
					{"protocol", Protocol},
					{"hosts", hosts},
					{"publishToken", publishToken}
				};
				byte[] archivedData = CommandArchiver.archiveCommand( dict );
				udpClient.Send( archivedData, archivedData.Length, "239.0.0.0", 51947 );
			}
		}
		
		private bool disposed = false;
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		protected virtual void Dispose( bool disposing )
		{
			lock( this )
			{
				// 2重に呼ばれるのを防ぐ
				if( disposed ) {
					return;
				}
				disposed = true;

				if( disposing ) {
					if( this.sendHostsTimer != null ) {
						this.sendHostsTimer.Dispose();
					}
					if( this.udpClient != null ) {
						this.udpClient.Close();
					}
				}
			}
		}
	}
}
