using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Data;
using System.Drawing;
using System.IO;
namespace UDTalk
{
    /// <summary>
    /// 대화방 참여인원과의 접속 Socket을 다루는 Class.
    /// </summary>
    /// <remarks>
    /// 대화방 참여인원과의 접속 Socket을 다루는 Class.
    /// </remarks>
    class RoomTalkClient : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag under this lock makes a second Dispose call return at once.
            lock (this) // protect against calling Dispose twice
            {
                if (disposed == true)
                {
                    return;
                }
                disposed = true;

                if (disposing == true)
                {
                    abortSendDataThread = true;
                    // The event is set before disposal so a waiting sender thread wakes and sees
                    // abortSendDataThread.
                    lock (sendDataListSyncObject)
                    {
                        if (sendDataEvent != null) { sendDataEvent.Set(); sendDataEvent.Dispose(); sendDataEvent = null; }
                    }
                    if (currentSocket != null) { currentSocket.Close(); currentSocket.Dispose(); currentSocket = null; }
                }
            }
        }



        /// <summary>
        /// 접속에 사용될 Socket.
        /// </summary>
        /// <remarks>
        /// 접속에 사용될 Socket.
        /// </remarks>
        private Socket currentSocket = null;



        /// <summary>
        /// TCP/IP 데이터 송신에 사용되는 Buffer Size 값.
        /// </summary>
        /// <remarks>
        /// TCP/IP 데이터 송신에 사용되는 Buffer Size 값.
        /// </remarks>
        private const int BUFFER_SIZE = 8192;

        /// <summary>
        /// TCP/IP 데이터 수신에 사용되는 Buffer.
        /// </summary>
        /// <remarks>
        /// TCP/IP 데이터 수신에 사용되는 Buffer.
        /// </remarks>
        private byte[] buffer = new byte[BUFFER_SIZE];

        /// <summary>
        /// 수신 데이터 Buffer.
        /// </summary>
        /// <remarks>
        /// 수신 데이터 Buffer.
        /// </remarks>
        private List<byte> receiveBuffer = new List<byte>();

        /// <summary>
        /// 현재 데이터 길이.
        /// </summary>
        /// <remarks>
        /// 현재 데이터 길이.
        /// </remarks>
        private int currentDataLength = 0;

        /// <summary>
        /// 송신 데이터를 처리하기 위한 Thread (각 참가자마다 하나씩).
        /// </summary>
        /// <remarks>
        /// 송신 데이터를 처리하기 위한 Thread (각 참가자마다 하나씩).
        /// </remarks>
        private Thread sendDataThread = null;

        /// <summary>
        /// Send Data Thread 종료 여부를 나타내는 boolean변수.
        /// </summary>
        /// <remarks>
        /// Send Data Thread 종료 여부를 나타내는 boolean변수.
        /// </remarks>
        private bool abortSendDataThread = false;



        /// <summary>
        /// 송신 Data를 임시로 담아 두는 List.
        /// </summary>
        /// <remarks>
        /// 송신 Data를 임시로 담아 두는 List.
        /// </remarks>
        private List<Dictionary<string,object>> sendDataList = new List<Dictionary<string,object>>();

        /// <summary>
        /// SendDataList에 대한 동기화 Object.
        /// </summary>
        /// <remarks>
        /// SendDataList에 대한 동기화 Object.
        /// </remarks>
        private object sendDataListSyncObject = new object();

        /// <summary>
        /// 송신 Data에 대한 Synchronization Event Object.
        /// </summary>
        /// <remarks>
        /// 송신 Data에 대한 Synchronization Event Object.
        /// </remarks>
        private ManualResetEvent sendDataEvent = new ManualResetEvent(false);



        /// <summary>
        /// Client(대화방에 참여하는 유저의 정보)Socket으로부터 Data 수신 시에 사용
    	/// 할 대리자.
        /// </summary>
        /// <remarks>
        /// Client(대화방에 참여하는 유저의 정보)Socket으로부터 Data 수신 시에 사용
    	/// 할 대리자.
        /// </remarks>
        public delegate void ReceiveDataDelegate(RoomTalkClient client, byte[] data);

        /// <summary>
        /// Client(대화방에 참여하는 유저의 정보)Socket과 연결 Close 시에 사용될 대리자.
        /// </summary>
        /// <remarks>
        /// Client(대화방에 참여하는 유저의 정보)Socket과 연결 Close 시에 사용될 대리자.
        /// </remarks>
        public delegate void CloseSocketDelegate(RoomTalkClient client);

        /// <summary>
        /// Client(대화방에 참여하는 유저의 정보)Socket으로부터 Data 수신 시에 사용
    	/// 할 대리자.
        /// </summary>
        /// <remarks>
        /// Client(대화방에 참여하는 유저의 정보)Socket으로부터 Data 수신 시에 사용
    	/// 할 대리자.
        /// </remarks>
        public ReceiveDataDelegate ReceiveData = null;

        /// <summary>
        /// Client(대화방에 참여하는 유저의 정보)Socket과 연결 Close 시에 사용될 대리자.
        /// </summary>
        /// <remarks>
        /// Client(대화방에 참여하는 유저의 정보)Socket과 연결 Close 시에 사용될 대리자.
        /// </remarks>
        public CloseSocketDelegate CloseSocket = null;



        /// <summary>
        /// 전달되는 데이터의 용도(귓속말 or 전체 전달)
        /// </summary>
        /// <remarks>
        /// 전달되는 데이터의 용도(귓속말 or 전체 전달)
        /// </remarks>
        public bool IsPrivate = false;



        /// <summary>
        /// 접속 여부를 나타내는 boolean 변수.
        /// </summary>
        /// <remarks>
        /// 접속 여부를 나타내는 boolean 변수.
        /// </remarks>
        private bool closed = true;


        /// <summary>
        /// UDTalk.RoomTalkClient 생성자.
        /// </summary>
        /// <remarks>
        /// UDTalk.RoomTalkClient 생성자.
        /// </remarks>
        public RoomTalkClient(Socket socket)
        {
            currentSocket = socket;
        }

        public RoomTalkClient()
        {
        }

        public bool Connect(string IPAddress, int Port)
        {
            // Any earlier socket is closed first. closed is set so that its pending receive
            // callback returns without handling data.
            if (currentSocket != null) { closed = true; currentSocket.Close(); currentSocket.Dispose(); currentSocket = null; }
            try
            {
                currentSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                currentSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 8);
                currentSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Debug, true);
                closed = false;
                currentSocket.Connect(IPAddress, Port);
            }
            catch
            {
                // On failure currentSocket is left null and callers get false instead of an
                // exception.
                currentSocket = null;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Socket으로 부터 데이터 수신을 시작한다.
        /// </summary>
        /// <remarks>
        /// Socket으로 부터 데이터 수신을 시작한다.
        /// </remarks>
        public void BeginReceive()
        {
            // The event is reset and the abort flag cleared before the thread starts, so the new
            // thread blocks until SendData queues something.
            sendDataEvent.Reset();
            abortSendDataThread = false;
            sendDataThread = new Thread(loop);
            sendDataThread.Start();
            try
            {
                currentSocket.BeginReceive(buffer, 0, BUFFER_SIZE, System.Net.Sockets.SocketFlags.None,
                    new AsyncCallback(OnReadSocket), this);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Socket 통신을 종료한다.
        /// </summary>
        /// <remarks>
        /// Socket 통신을 종료한다.
        /// </remarks>
        public void Close()
        {
            try
            {
                if (currentSocket != null)
                {
                    closed = true;
                    currentSocket.Close();
                    currentSocket.Dispose();
                }
                if (CloseSocket != null)
                {
                    CloseSocket(this);
                }
                currentSocket = null;
                CloseSocket = null;
            }
            catch (Exception)
            {

            }

            abortSendDataThread = true;
            // abortSendDataThread is set before the event is signalled, so the woken sender thread
            // sees the abort flag and exits.
            ManualResetEvent closeEvent = sendDataEvent;
            if (closeEvent != null && sendDataThread != null)
            {
                closeEvent.Set();
            }
            sendDataEvent = null;
        }


        /// <summary>
        /// 데이터를 송신한다.
        /// </summary>
        /// <remarks>
        /// 데이터를 송신한다.
        /// </remarks>
        public void SendData(byte[] data)
        {
            // Once the sender thread has been told to stop, outgoing data is silently dropped
            // instead of queued.
            if (!abortSendDataThread)
            {
                MemoryStream stream = new MemoryStream();
                // Each frame is a 4-byte length followed by the payload. On a little-endian host
                // the reversal gives network order: a 300-byte payload gets the prefix 00 00 01
                // 2C.
                byte[] bLengthData = BitConverter.GetBytes(data.Length);
                bLengthData = bLengthData.Reverse().ToArray();
                stream.Write(bLengthData, 0, bLengthData.Length);
                stream.Write(data, 0, data.Length);
                byte[] bsendData = new byte[stream.Length];
                // GetBuffer can return more bytes than were written, so only stream.Length bytes
                // are copied.
                Buffer.BlockCopy(stream.GetBuffer(), 0, bsendData, 0, (int)stream.Length);
                Dictionary<string, object> sendDataObject = new Dictionary<string, object>();
                sendDataObject["data"] = bsendData;
                // Adding the item and signalling under the same lock keeps loop from resetting the
                // event between the add and the Set.
                Monitor.Enter(sendDataListSyncObject);
                sendDataList.Add(sendDataObject);
                ManualResetEvent dataEvent = sendDataEvent;
                if (dataEvent != null) { dataEvent.Set(); }
                Monitor.Exit(sendDataListSyncObject);
            }
        }

        /// <summary>
        /// Socket에서 수신 후 호출될 Callback 함수.
        /// </summary>
        /// <remarks>
        /// Socket에서 수신 후 호출될 Callback 함수.
        /// </remarks>
        private void OnReadSocket(IAsyncResult ar)
        {
            int read = 0;
            try
            {
                // After Close the callback still fires; the closed flag stops it from touching a
                // disposed socket.
                if (currentSocket == null || closed) { return; }
                read = currentSocket.EndReceive(ar);
            }
            catch (Exception) { return; }

            if (read > 0)
            {
                receiveBuffer.AddRange(buffer.Take(read));
                // receiveBuffer may hold part of a frame or several frames. currentDataLength is 0
                // while the next 4-byte header is still unread, and otherwise holds the length of
                // the body still awaited.
                while (receiveBuffer.Count >= 4)
                {
                    if (currentDataLength == 0)
                    {
                        byte[] bLength = new byte[4];
                        Buffer.BlockCopy(receiveBuffer.ToArray(), 0, bLength, 0, 4);
                        // This undoes the byte order written by SendData before the length is
                        // read.
                        bLength = bLength.Reverse().ToArray();
                        currentDataLength = BitConverter.ToInt32(bLength, 0);
                        receiveBuffer.RemoveRange(0, 4);
                        // A negative length cannot be framed, so the buffer is dropped and the
                        // connection closed rather than kept in step with a broken stream.
                        if (currentDataLength < 0)
                        {
                            currentDataLength = 0;
                            receiveBuffer.Clear();
                            Close();
                            return;
                        }
                    }
                    // The header stays consumed and currentDataLength stays set, so the next
                    // callback resumes waiting for this body.
                    if (receiveBuffer.Count < currentDataLength) { break; }
                    byte[] bData = new byte[currentDataLength];
                    Buffer.BlockCopy(receiveBuffer.ToArray(), 0, bData, 0, currentDataLength);
                    if (ReceiveData != null)
                    {
                        ReceiveData(this, bData);
                    }
                    receiveBuffer.RemoveRange(0, currentDataLength);
                    currentDataLength = 0;
                }

                try
                {
                    // A new receive is posted only after the buffered frames have been handled.
                    // Callbacks therefore never overlap on buffer or receiveBuffer.
                    currentSocket.BeginReceive(buffer, 0, BUFFER_SIZE, System.Net.Sockets.SocketFlags.None,
                    new AsyncCallback(OnReadSocket), this);
                }
                catch
                {
                    Close();
                }
            }
            else
            {
                Close();
                if (CloseSocket != null)
                {
                    CloseSocket(this);
                }
            }
        }

        /// <summary>
        /// Data 송신 시에 사용되는 함수.
        /// </summary>
        /// <remarks>
        /// Data 송신 시에 사용되는 함수.
        /// </remarks>
        private void loop()
        {
            while (!abortSendDataThread)
            {
                // A local copy is used because Close sets sendDataEvent to null while this thread
                // may still be running.
                ManualResetEvent waitEvent = sendDataEvent;
                if (waitEvent == null) { return; }
                // Dispose disposes the event, which can surface here as ObjectDisposedException
                // and ends the thread.
                try { waitEvent.WaitOne(); }
                catch (ObjectDisposedException) { return; }
                // Close and Dispose set abortSendDataThread before signalling, so a wake-up caused
                // by them exits here without reading the list.
                if (abortSendDataThread) { return; }
                Monitor.Enter(sendDataListSyncObject);
                // One item is sent per wake-up. The event stays set until the list is empty, so
                // queued frames are drained one by one.
                Dictionary<string, object> tData = sendDataList[0];
                sendDataList.RemoveAt(0);
                if (sendDataList.Count() == 0 && !abortSendDataThread) { waitEvent.Reset(); }
                Monitor.Exit(sendDataListSyncObject);
                byte[] bsendData = (byte[])tData["data"];
                try
                {
                    currentSocket.Send(bsendData);
                }
                catch (Exception)
                {

                }
            }
        }
    }
}
