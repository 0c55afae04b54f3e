/*
 * Runs a TCP server that wraps each accepted socket in a RoomTalkClient and relays messages
 * between clients. Each received frame is unarchived and offered to ReceiveData. Unless that
 * handler returns true, the command is re-archived and sent to every other non-private client.
 * Closed clients leave RoomTalkClientList through their CloseSocket handler, and syncObject guards
 * the list across the accept, relay and close threads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Threading;
using System.Linq;

using UDTalk;
using System.Net;

namespace UDTalkServer
{
	class RoomTalkServer : IDisposable
	{
		private Socket listenSocket;
		private object syncObject = new object();
		public string Name;
		public string Protocol = "_roomtalk._tcp.";
		public string Domain = "local.";
		public int Port = 9999;
		public List<RoomTalkClient> RoomTalkClientList;
		public AccepteClientDelegate AcceptClient;
		public ReceiveDataDelegate ReceiveData;
		public ClientHandleClosedDelegate HandleClosed;
		public delegate void AccepteClientDelegate(RoomTalkClient client);
		public delegate bool ReceiveDataDelegate(RoomTalkClient client, Dictionary<string, object> dictionary);
		public delegate void ClientHandleClosedDelegate(RoomTalkClient client);
		public RoomTalkServer()
		{
		}
		public bool StartRoomTalkServer()
		{
			// Each start gets a fresh client list, and any bind or listen failure returns false.
			RoomTalkClientList = new List<RoomTalkClient>();
			try
			{
				listenSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );

				listenSocket.Bind( new IPEndPoint(IPAddress.Any, Port) );
				listenSocket.Listen(100);
				listenSocket.BeginAccept( AcceptCallback, this );
			}
			catch( Exception ) {
				return false;
			}
			return true;
		}

		public void StopRoomTalkServer()
		{
			listenSocket.Close();
			listenSocket = null;

			// A copy is iterated because each Close raises CloseSocket, which removes that client
			// from the list.
			foreach(RoomTalkClient RoomTalkClient in RoomTalkClientList.ToList()) {
				RoomTalkClient.Close();
			}
			RoomTalkClientList = null;
		}

		// 全てのクライアントへ送信
		public void SendData( byte[] data )
		{
			lock( syncObject ) {
				foreach(RoomTalkClient RoomTalkClient in RoomTalkClientList.ToList()) {
					if(RoomTalkClient.IsPrivate == false) {
						RoomTalkClient.SendData( data );
					}
				}
			}
		}

		/// <summary>
		/// Accepting is re-armed after each connection. Once EndAccept throws, as after the
		/// listener is closed, no more accepts are made.
		/// </summary>
		static void AcceptCallback(IAsyncResult ar)
		{
			RoomTalkServer currentRoomTalkServer = (RoomTalkServer)ar.AsyncState;
			if( currentRoomTalkServer == null || currentRoomTalkServer.listenSocket == null ) {
				return;
			}
			try
			{
				Socket clientSocket = currentRoomTalkServer.listenSocket.EndAccept(ar);
				if( clientSocket != null ) {
					currentRoomTalkServer.AcceptCallback( clientSocket );
				}
			}
			catch( Exception ) {
				return;
			}
			currentRoomTalkServer.listenSocket.BeginAccept( AcceptCallback, currentRoomTalkServer );
		}

		private void AcceptCallback( Socket clientSocket )
		{
			RoomTalkClient client = new RoomTalkClient( clientSocket );
			
			Monitor.Enter( syncObject );
			RoomTalkClientList.Add( client );
			Monitor.Exit( syncObject );
			
			// Handlers are attached before BeginReceive, so no frame can arrive before they are in
			// place.
			client.ReceiveData += ( client1, data ) => {
				Dictionary< string, object > dictionary = CommandUnarchiver.unarchiveCommand( data );
				
				bool shouldTransferData = true;
				if(ReceiveData != null && ReceiveData(client1, dictionary)) {
					shouldTransferData = false;
				}
				
				// An empty dictionary, which unarchiveCommand returns for malformed frames, is
				// never relayed. The sender and private clients are skipped.
				if(shouldTransferData == true && dictionary.Count()>0)
				{
					lock( syncObject ) {
					data = CommandArchiver.archiveCommand( dictionary );
					foreach(RoomTalkClient value in RoomTalkClientList) {
						if(value.IsPrivate == true) continue;
						if(value == client1) continue;
						value.SendData( data );
					}
					}
				}
			};

			//close
			client.CloseSocket += (RoomTalkClient client1 ) => {
				// HandleClosed runs under the list lock and before removal, so it still sees the
				// client in the list.
				lock( syncObject ) {
				if(HandleClosed != null) {
					HandleClosed(client1);
				}
				RoomTalkClientList.Remove( client1 );
				}
			};
			client.BeginReceive();
			
			if(AcceptClient != null) {
				AcceptClient(client);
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
			lock( this ) {
				// 2重に呼ばれるのを防ぐ
				if( disposed ) {
					return;
				}
				disposed = true;

				// Only the listening socket is released here; clients are closed by
				// StopRoomTalkServer.
				if( disposing && this.listenSocket != null ) {
					this.listenSocket.Dispose();
				}
			}
		}
	}
}
