/*
 * Wraps one TCP connection that carries length-framed messages. Outgoing bytes get a four-byte
 * big-endian length and are queued for a dedicated send thread woken by a ManualResetEvent, so
 * callers never block on the socket. Incoming bytes gather in receiveBuffer, and each complete
 * frame is handed to ReceiveData on the receive callback thread. Set the delegates, then call
 * BeginReceive on a connected socket; Close stops both directions and raises CloseSocket.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Linq;

namespace UDTalk
{
	class RoomTalkClient : IDisposable
	{
		private static readonly int BUFFER_SIZE = 1024*4;
		private Socket currentSocket;
		private byte[] buffer = new byte[BUFFER_SIZE];
		private List<Byte> receiveBuffer;
		/// <summary>
		/// Body length of the frame being assembled, where 0 means the next four bytes are a
		/// header. It is kept across callbacks, so one frame can span several reads.
		/// </summary>
		private int currentDataLength;
		private Thread sendDataThread;
		private bool abortSendDataThread;
		private ManualResetEvent sendDataEvent = new ManualResetEvent( false );
		private object sendDataListSyncObject = new object();
		private List<Dictionary<string, object>> sendDataList;
		public ReceiveDataDelegate ReceiveData;
		public CloseSocketDelegate CloseSocket;
		
		public bool IsPrivate = false;
		
		public RoomTalkClient( Socket socket )
		{
			receiveBuffer = new List<byte>();
			sendDataList = new List<Dictionary<string, object>>();
			this.currentSocket = socket;
		}
		
		public RoomTalkClient()
		{
			receiveBuffer = new List<byte>();
			sendDataList = new List<Dictionary<string, object>>();
		}
		
		public bool Connect( String IPAddress, int Port)
		{
			// Any earlier socket is closed first. A failed connect leaves currentSocket null and
			// returns false.
			if(currentSocket != null) {
				currentSocket.Close();
				currentSocket = null;
			}
			try
			{
				currentSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
				currentSocket.Connect(IPAddress, Port);
			}
			catch ( Exception ) {
				currentSocket = null;
				return false;
			}
			return true;
		}

		public void BeginReceive()
		{
			// Each call starts a new send thread, and errors from starting the receive are
			// ignored.
			sendDataEvent.Reset();
			abortSendDataThread = false;
			sendDataThread = new Thread( new ThreadStart(loop) );
			sendDataThread.Start();
			
			try {
				// 非同期受信を開始
				currentSocket.BeginReceive( buffer, 0, BUFFER_SIZE, SocketFlags.None, OnReadSocket, this );
			}
			catch( Exception ) {
			}
		}

		public void Close()
		{
			try
			{
				if( currentSocket != null ) {
					currentSocket.Shutdown(SocketShutdown.Both);
					currentSocket.Close();
				}
				
				if(CloseSocket != null) {
					CloseSocket(this);
				}
				currentSocket = null;
			}
			catch( Exception ) {
			}
			
			// Setting the event after the abort flag wakes loop so it sees the flag and exits.
			// Nulling the event afterwards turns SendData's Set into a no-op.
			abortSendDataThread = true;
			if(sendDataEvent != null) {
				sendDataEvent.Set();
			}
			sendDataEvent = null;
		}

		public void SendData( byte[] data )
		{
			if(abortSendDataThread == false)
			{
				//BigEndianに変換してArrayを保存
				MemoryStream uploadData = new MemoryStream();
				byte[] dataSize = BitConverter.GetBytes(data.Length);
				dataSize = dataSize.Reverse().ToArray();
				uploadData.Write( dataSize, 0, dataSize.Length);
				uploadData.Write( data, 0, data.Length );
				
				byte[] value = new byte[uploadData.Length];
				// GetBuffer returns the whole internal buffer, which can be longer than the data,
				// so only Length bytes are copied.
				Buffer.BlockCopy(uploadData.GetBuffer(), 0, value, 0, (int)uploadData.Length);
				
				Dictionary<string, object> dictData = new Dictionary<string, object>();
				dictData[ "data" ] = value;
				// The queue is changed and the event set under the same lock that loop uses. So no
				// item can be added between loop emptying the queue and resetting the event.
				Monitor.Enter( this.sendDataListSyncObject );
				sendDataList.Add( dictData );
				sendDataEvent?.Set();
				Monitor.Exit( this.sendDataListSyncObject );
			}
		}

		private void OnReadSocket(IAsyncResult ar)
		{
			int length = 0;
			//ソケットからの読み込み開始を待機
			try
			{
				if(currentSocket == null) return;
				length = currentSocket.EndReceive(ar);
			}
			catch (Exception) {
				return;
			}
			if( length > 0 )
			{
				// Example: a header of 00 00 01 00 sets currentDataLength to 256. If only 100 body
				// bytes are buffered, the loop breaks and waits for the next read.
				receiveBuffer.AddRange( buffer.Take( length ) );
				while( receiveBuffer.Count >= 4 )
				{
					if(currentDataLength == 0)
					{
						byte[] dataSizeArray = new byte[ 4 ];
						Buffer.BlockCopy( receiveBuffer.ToArray(), 0, dataSizeArray, 0, 4 );

						dataSizeArray = dataSizeArray.Reverse().ToArray();
						currentDataLength = BitConverter.ToInt32(dataSizeArray, 0);
						receiveBuffer.RemoveRange( 0, 4 );
						if(currentDataLength < 0) {
							currentDataLength = 0;
							receiveBuffer.Clear();
							this.Close();
							return;
						}
					}

					if(receiveBuffer.Count < currentDataLength) {
						break;
					}

					// A zero-length frame passes through here as an empty array.
					byte[] commandData = new byte[ currentDataLength ];
					Buffer.BlockCopy( receiveBuffer.ToArray(), 0, commandData, 0, currentDataLength );

					if(ReceiveData != null) {
						ReceiveData( this, commandData );
					}

					receiveBuffer.RemoveRange( 0, currentDataLength );
					currentDataLength = 0;
				}
				try {
					// Receiving is re-armed only after the buffered frames are handled, so
					// ReceiveData calls for one client never overlap.
					currentSocket?.BeginReceive( buffer, 0, BUFFER_SIZE, SocketFlags.None, OnReadSocket, this );
				}
				catch( Exception ) {
					currentSocket?.Close();
				}
			}
			else
			{
				//切断された場合
				this.Close();
				// CloseSocket is raised here as well as inside Close, so handlers must tolerate
				// being called twice.
				if(CloseSocket != null) {
					CloseSocket( this );
				}
			}
		}
		
		private void loop()
		{
			while(abortSendDataThread == false)
			{
				// The event is read into a local because Close may null the field meanwhile.
				ManualResetEvent waitEvent = sendDataEvent;
				if(waitEvent == null) break;
				waitEvent.WaitOne();
				if(abortSendDataThread == true) break;
				Monitor.Enter( sendDataListSyncObject );
				Dictionary<string, object> item = sendDataList[ 0 ];
				sendDataList.RemoveAt( 0 );
				// The event is reset only once the queue is empty, so WaitOne returns at once
				// while items remain.
				if(sendDataList.Count() == 0) {
					waitEvent.Reset();
				}
				Monitor.Exit( sendDataListSyncObject );
				
				byte[] value = (byte[])item[ "data" ];
				try {
					currentSocket.Send( value );
				} catch( Exception ) {
				}
			}
		}
		
		public delegate void ReceiveDataDelegate( RoomTalkClient client, byte[] data );
		public delegate void CloseSocketDelegate( RoomTalkClient client );
		
		private bool disposed = false;
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}
		/// <summary>
		/// lock(this) together with the flag turns repeat calls into no-ops; only the event and the
		/// socket are released.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			lock( this ) {
				// 2重に呼ばれるのを防ぐ
				if( disposed ) {
					return;
				}
				disposed = true;

				if( disposing ) {
					if( sendDataEvent != null ) {
						sendDataEvent.Dispose();
						sendDataEvent = null;
					}
					if( currentSocket != null ) {
						currentSocket.Dispose();
						currentSocket = null;
					}
				}
			}
		}
	}
}
