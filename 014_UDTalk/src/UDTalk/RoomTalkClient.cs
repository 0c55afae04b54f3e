/*
 * Wraps one TCP socket that carries frames made of a 4-byte big-endian length followed by a
 * payload. Incoming bytes arrive through BeginReceive and OnReadSocket, which appends them to
 * receiveBuffer, cuts out complete frames and raises ReceiveData with each payload. SendData
 * frames outgoing payloads and queues them under a lock, and a background thread running loop
 * sends them in order. A socket must come from the constructor or Connect, and BeginReceive must
 * run before SendData, because SendData drops data while the send thread is not running.
 * CloseSocket is raised from several close paths and can fire more than once for one disconnect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace UDTalk
{
    public class RoomTalkClient
    {
        private Socket currentSocket;
        /// <summary>
        /// Filled by each BeginReceive; OnReadSocket copies out only the byte count that EndReceive
        /// reports.
        /// </summary>
        private byte[] buffer = new byte[BUFFER_SIZE];

        private const int BUFFER_SIZE = 8192;

        /// <summary>
        /// Bytes received but not yet delivered; may hold a partial header or payload across
        /// callbacks.
        /// </summary>
        private List<byte> receiveBuffer;

        /// <summary>
        /// Payload length of the frame being assembled; zero means the next four buffered bytes are
        /// a header.
        /// </summary>
        int currentDataLength;

        private Thread sendDataThread;
        private object sendDataListSyncObject = new object();
        /// <summary>
        /// Set by Close or by a fatal send error; loop checks it after every wake-up.
        /// </summary>
        private bool abortSendDataThread = false;
        ManualResetEventSlim sendDataEvent = new ManualResetEventSlim(false);

        private readonly List<Dictionary<string, object>> sendDataList;

        public delegate void ReceiveDataDelegate(RoomTalkClient client, byte[] data);

        public ReceiveDataDelegate ReceiveData;

        public delegate void CloseSocketDelegate(RoomTalkClient client);

        public CloseSocketDelegate CloseSocket;

        public bool IsPrivate;

        public RoomTalkClient(Socket socket)
        {
            receiveBuffer = new List<byte>();

            sendDataList = new List<Dictionary<string, object>>();

            currentSocket = socket;
        }

        public RoomTalkClient()
        {
            receiveBuffer = new List<byte>();
            sendDataList = new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Closes any current socket first. If connecting fails for any reason, the socket is left
        /// null and false is returned, so BeginReceive must not be called.
        /// </summary>
        public bool Connect(String IPAddress, Int32 Port)
        {
            if (currentSocket != null)
            {
                currentSocket.Close();
                currentSocket = null;
            }

            try
            {
                currentSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                currentSocket.Connect(IPAddress, Port);
            }
            catch (Exception)
            {
                currentSocket = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The send thread starts before the first read is posted. An exception from BeginReceive
        /// is swallowed, which leaves the send thread running with no read pending; a null socket
        /// throws at the first property set.
        /// </summary>
        public void BeginReceive()
        {
            currentSocket.SendBufferSize = BUFFER_SIZE;
            currentSocket.ReceiveBufferSize = BUFFER_SIZE;
            // The value is in milliseconds (100 seconds) and applies to the blocking Send calls in
            // loop.
            currentSocket.SendTimeout = 100000;

            sendDataEvent.Reset();
            abortSendDataThread = false;
            sendDataThread = new Thread(loop);
            sendDataThread.IsBackground = true;
            sendDataThread.Priority = ThreadPriority.AboveNormal;
            sendDataThread.Start();

            try
            {
                currentSocket.BeginReceive(buffer, 0, BUFFER_SIZE, SocketFlags.None, new AsyncCallback(OnReadSocket), this);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Setting the event wakes a waiting loop, which sees the flag, exits, calls Close again
        /// and raises CloseSocket. This method raises CloseSocket itself only when Shutdown or
        /// Close throws.
        /// </summary>
        public void Close()
        {
            abortSendDataThread = true;
            if (sendDataThread?.IsAlive == true)
            {
                sendDataEvent.Set();
            }

            try
            {
                if (currentSocket != null)
                {
                    currentSocket.Shutdown(SocketShutdown.Both);
                    currentSocket.Close();
                    currentSocket = null;
                }
            }
            catch (Exception)
            {
                if (CloseSocket != null)
                    CloseSocket(this);
            }
        }

        public void SendData(byte[] data)
        {
            if (sendDataThread?.IsAlive != true)
            {
                return;
            }

            MemoryStream stream = new MemoryStream();
            byte[] lengthByte = BitConverter.GetBytes(data.Length);
            // The reversal runs unconditionally, which gives big-endian on little-endian hosts;
            // OnReadSocket also reverses unconditionally.
            lengthByte = lengthByte.Reverse().ToArray();
            stream.Write(lengthByte, 0, lengthByte.Length);
            stream.Write(data, 0, data.Length);

            // This local shadows the receive buffer field. GetBuffer can return more bytes than
            // were written, so only stream.Length bytes are copied.
            var buffer = new byte[stream.Length];
            Buffer.BlockCopy(stream.GetBuffer(), 0, buffer, 0, (int)stream.Length);

            var packet = new Dictionary<string, object>();
            packet["data"] = buffer;
            // Decoding runs on the caller's thread before queuing, so an exception from
            // unarchiveCommand reaches the caller and nothing is queued.
            packet["str"] = CommandUnarchiver.unarchiveCommand(data);

            lock (sendDataListSyncObject)
            {
                sendDataList.Add(packet);
            }
            sendDataEvent.Set();
        }

        private void OnReadSocket(IAsyncResult ar)
        {
            var bytesCount = 0;
            try
            {
                if (currentSocket != null)
                {
                    bytesCount = currentSocket.EndReceive(ar);
                }
                else
                {
                    throw new SocketException();
                }
            }
            catch (Exception)
            {
                try
                {
                    Close();

                    if (CloseSocket != null)
                        CloseSocket(this);
                }
                catch (Exception)
                {
                }
                return;
            }

            // A completed read of zero bytes means the peer closed the connection.
            if (bytesCount <= 0)
            {
                Close();
                CloseSocket?.Invoke(this);
                return;
            }

            receiveBuffer.AddRange(buffer.Take(bytesCount));

            // Example: if 00 00 00 03 41 42 is buffered, the header sets currentDataLength to 3
            // and two bytes remain. The loop then stops and keeps 3 for a later callback.
            while (receiveBuffer.Count >= 4)
            {
                if (currentDataLength == 0)
                {
                    byte[] lengthByte = new byte[4];
                    Buffer.BlockCopy(receiveBuffer.ToArray(), 0, lengthByte, 0, 4);
                    lengthByte = lengthByte.Reverse().ToArray();
                    currentDataLength = BitConverter.ToInt32(lengthByte, 0);

                    receiveBuffer.RemoveRange(0, 4);

                    // A negative length cannot be framed, so the buffered data is discarded and
                    // the connection is closed.
                    if (currentDataLength < 0)
                    {
                        currentDataLength = 0;
                        receiveBuffer.Clear();
                        try
                        {
                            Close();

                            if (CloseSocket != null)
                                CloseSocket(this);
                        }
                        catch (Exception)
                        {
                        }
                        return;
                    }
                }

                if (receiveBuffer.Count < currentDataLength)
                {
                    break;
                }

                byte[] data = new byte[currentDataLength];
                Buffer.BlockCopy(receiveBuffer.ToArray(), 0, data, 0, currentDataLength);

                // ReceiveData runs on the receive callback thread before the next read is posted,
                // so a slow handler delays further reads.
                if (ReceiveData != null)
                {
                    ReceiveData(this, data);
                }

                receiveBuffer.RemoveRange(0, currentDataLength);
                currentDataLength = 0;
            }

            // If posting the next read fails, the socket is closed without raising CloseSocket.
            try
            {
                currentSocket?.BeginReceive(buffer, 0, BUFFER_SIZE, SocketFlags.None,
                                            new AsyncCallback(OnReadSocket), this);
            }
            catch (Exception)
            {
                currentSocket?.Close();
            }
        }

        /// <summary>
        /// Send thread body: waits for the event, takes the queued packets under the lock and sends
        /// them one at a time with blocking Send.
        /// </summary>
        void loop()
        {
            while (!abortSendDataThread)
            {
                sendDataEvent.Wait();
                if (abortSendDataThread)
                {
                    break;
                }

                List<Dictionary<string, object>> dataList = null;
                lock (sendDataListSyncObject)
                {
                    // Copying and clearing under the lock lets SendData keep queuing while this
                    // batch is sent outside the lock.
                    dataList = new List<Dictionary<string, object>>(sendDataList);
                    sendDataList.Clear();
                }
                sendDataEvent.Reset();

                while (dataList.Count > 0)
                {
                    var tempPacket = dataList[0];
                    dataList.RemoveAt(0);

                    if (tempPacket != null)
                    {
                        var tempData = (byte[])tempPacket["data"];
                        try
                        {
                            currentSocket.Send(tempData);
                        }
                        catch (SocketException)
                        {
                            // Socket errors and a disposed socket end the thread. Any other
                            // exception drops the rest of this batch, and the thread waits for the
                            // next signal.
                            abortSendDataThread = true;
                            break;
                        }
                        catch (ObjectDisposedException)
                        {
                            abortSendDataThread = true;
                            break;
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                }

                dataList = null;
            }

            // Reached once the flag is set, whether by Close or by a send failure; CloseSocket is
            // raised here in both cases.
            Close();
            if (CloseSocket != null)
                CloseSocket(this);
        }
    }
}
