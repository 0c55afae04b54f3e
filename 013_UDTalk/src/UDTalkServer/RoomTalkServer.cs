/*
 * Runs a TCP server that accepts RoomTalkClient connections and relays commands between them.
 * StartRoomTalkServer binds a listening socket and starts an async accept loop. Each accepted
 * socket is wrapped, added to RoomTalkClientList and wired up: received frames are unarchived and
 * offered to ReceiveData, then, unless handled, re-archived and forwarded to the other non-private
 * clients. StopRoomTalkServer closes the listener and every client. GetInterfaces and
 * GetIPAddressWithInterface find active IPv4 interfaces for choosing a bind address.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using UDTalk;

namespace UDTalkServer
{
	internal class RoomTalkServer : IDisposable
	{
		public string Protocol = "_roomtalk._tcp.";
		public string Domain = "local.";
		public string Name;
		public int Port = 9999;

		/// <summary>
		/// Taken around list changes and relaying in the per-client receive and close handlers.
		/// </summary>
		private object syncObject = new Object();

		/// <summary>
		/// Created by StartRoomTalkServer and set to null by StopRoomTalkServer, so SendData and
		/// StopRoomTalkServer need a prior start.
		/// </summary>
		public List<RoomTalkClient> RoomTalkClientList;
		private Socket listenSocket = null;

		public delegate void AccepteClientDelegate(RoomTalkClient client);
		public AccepteClientDelegate AcceptClient;

		/// <summary>
		/// Returning true marks the command as handled, and the server then does not relay it.
		/// </summary>
		public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);
		public ReceiveDataDelegate ReceiveData;

		public delegate void ClientHandleClosedDelegate(RoomTalkClient client);
		public ClientHandleClosedDelegate HandleClosed;

		public RoomTalkServer()
		{
		}

		#region IDisposable Support

		private bool disposed = false; // 重複する呼び出しを検出するには

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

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
					if (listenSocket != null)
					{
						listenSocket.Dispose();
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// A null address binds to every IPv4 address on Port, with a backlog of 100. Any exception
		/// during setup returns false instead of throwing.
		/// </summary>
		public bool StartRoomTalkServer(IPAddress ipAddress)
		{
			this.RoomTalkClientList = new List<RoomTalkClient>();
			try
			{
				listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				if (ipAddress == null)
					listenSocket.Bind(new IPEndPoint(IPAddress.Any, Port));
				else
					listenSocket.Bind(new IPEndPoint(ipAddress, Port));
				listenSocket.Listen(100);
				listenSocket.BeginAccept(new AsyncCallback(AcceptCallback), this);
			}
			catch (Exception e)
			{
				return false;
			}
			return true;
		}

		public void StopRoomTalkServer()
		{
			if (listenSocket != null)
			{
				listenSocket.Close();
			}
			listenSocket = null;
			// Each client is removed before Close. If Close raises CloseSocket, that handler's
			// Remove finds nothing, and after this method it sees the null list and skips removal.
			for (int i = this.RoomTalkClientList.Count() - 1; i >= 0; i--)
			{
				RoomTalkClient client = this.RoomTalkClientList[i];
				this.RoomTalkClientList.Remove(client);
				client.Close();
			}
			this.RoomTalkClientList = null;
		}

		public void SendData(byte[] data)
		{
			// Private clients are skipped, the same rule used when relaying received commands.
			foreach (RoomTalkClient client in this.RoomTalkClientList)
			{
				if (!client.IsPrivate)
				{
					client.SendData(data);
				}
			}
		}

		/// <summary>
		/// A name is added once for each non-loopback IPv4 address it has, so an interface with two
		/// such addresses appears twice.
		/// </summary>
		public static List<string> GetInterfaces()
		{
			List<string> result = new List<string>();
			System.Net.NetworkInformation.NetworkInterface[] networkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
			foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaces)
			{
				if (networkInterface.OperationalStatus.Equals(System.Net.NetworkInformation.OperationalStatus.Up) == false)
					continue;
				System.Net.NetworkInformation.UnicastIPAddressInformationCollection unicasts = networkInterface.GetIPProperties().UnicastAddresses;
				foreach (System.Net.NetworkInformation.UnicastIPAddressInformation unicast in unicasts)
				{
					IPAddress ipAddress = unicast.Address;
					if (IPAddress.IsLoopback(ipAddress))
						continue;
					if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
						continue;
					result.Add(networkInterface.Name);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first non-loopback IPv4 address of the named interface if it is up, or null
		/// if there is none. Passing null to StartRoomTalkServer binds to any address.
		/// </summary>
		public static IPAddress GetIPAddressWithInterface(string name)
		{
			System.Net.NetworkInformation.NetworkInterface[] networkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
			foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaces)
			{
				if (networkInterface.Name.Equals(name) == false)
					continue;
				if (networkInterface.OperationalStatus.Equals(System.Net.NetworkInformation.OperationalStatus.Up) == false)
					continue;
				System.Net.NetworkInformation.UnicastIPAddressInformationCollection unicasts = networkInterface.GetIPProperties().UnicastAddresses;
				foreach (System.Net.NetworkInformation.UnicastIPAddressInformation unicast in unicasts)
				{
					IPAddress ipAddress = unicast.Address;
					if (IPAddress.IsLoopback(ipAddress))
						continue;
					if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
						continue;
					return ipAddress;
				}
			}
			return null;
		}

		/// <summary>
		/// The accept is re-armed only after each connection has been handled. An exception from
		/// EndAccept or from setting up the client ends the loop, as does listenSocket being null
		/// after StopRoomTalkServer.
		/// </summary>
		private static void AcceptCallback(IAsyncResult ar)
		{
			RoomTalkServer server = (RoomTalkServer)ar.AsyncState;
			if (server != null)
			{
				if (server.listenSocket != null)
				{ 
					try
					{
						Socket clientSocket;
						clientSocket = server.listenSocket.EndAccept(ar);
						if (clientSocket != null)
						{
							server.AcceptCallback(clientSocket);
						}
					}
					catch (Exception e)
					{
						return;
					}

					server.listenSocket.BeginAccept(new AsyncCallback(AcceptCallback), server);
				}
			}
		}

		private void AcceptCallback(Socket clientSocket)
		{
			RoomTalkClient client = new RoomTalkClient(clientSocket);
			Monitor.Enter(syncObject);
			this.RoomTalkClientList.Add(client);
			Monitor.Exit(syncObject);
			// A malformed frame unarchives to an empty dictionary. ReceiveData still sees it, but
			// it is never relayed because of the Count check.
			client.ReceiveData += delegate (UDTalk.RoomTalkClient socket, byte[] data){
				Dictionary<string, object> command = CommandUnarchiver.unarchiveCommand(data);
				bool isSendCore = true;
				if (this.ReceiveData != null && this.ReceiveData(client, command))
				{
					isSendCore = false;
				}
				if (isSendCore && command.Count() > 0)
				{
					Monitor.Enter(syncObject);
					// The frame is rebuilt from the parsed dictionary rather than forwarding the
					// received bytes, and the sending client is excluded.
					data = CommandArchiver.archiveCommand(command);
					foreach (RoomTalkClient _client in this.RoomTalkClientList)
					{
						if (_client.IsPrivate == false && _client != client)
						{
							_client.SendData(data);
						}
					}
					Monitor.Exit(syncObject);
				}
			};
			// HandleClosed runs under the lock before the client is removed. The null check covers
			// a close arriving after StopRoomTalkServer has cleared the list.
			client.CloseSocket += delegate (RoomTalkClient socket){
				Monitor.Enter(syncObject);
				if (this.HandleClosed != null)
				{
					this.HandleClosed(client);
				}
				if (this.RoomTalkClientList != null)
				{
					this.RoomTalkClientList.Remove(client);
				}
				Monitor.Exit(syncObject);
			};
			// Receiving begins only after both handlers are attached, so no frame arrives
			// unhandled. AcceptClient is notified last.
			client.BeginReceive();
			if (this.AcceptClient != null)
			{
				this.AcceptClient(client);
			}
		}

	}
}
