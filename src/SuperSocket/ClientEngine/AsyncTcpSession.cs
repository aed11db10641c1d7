using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetProto;
using PridaTec;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// TCP session. Frames both ways are a 12-byte header in machine (little-endian) order, as
    /// NetworkManager writes it: int32 total length including the header, uint16 message id,
    /// uint32 crc, uint16 serial; then the protobuf body. A receive thread cuts the frames and
    /// deserializes each body with the type NetMsgGlobalHandler registered for its id.
    /// </summary>
    public class AsyncTcpSession : IClientSession
    {
        private const int HeaderLength = 12;
        // A longer frame is taken as a broken stream and ends the session with Error.
        private const int MaxPackageLength = 1024 * 1024;

        private EndPoint mRemoteEndPoint;
        private Socket mSocket;
        private volatile bool mConnected = false;
        private int mClosed = 0;
        // Holds at most one unfinished frame at its front, so MaxPackageLength bytes always fit.
        private byte[] mRecvBuffer = new byte[MaxPackageLength];
        private int mRecvCount = 0;
        private IBatchQueue<ArraySegment<byte>> mSendCache = new BatchQueue<ArraySegment<byte>>();
        private IBatchQueue<KeyValuePair<EventType, EventArgs>> mEventQueue = new BatchQueue<KeyValuePair<EventType, EventArgs>>();

        public AsyncTcpSession(EndPoint remoteEndPoint)
        {
            mRemoteEndPoint = remoteEndPoint;
            mSocket = new Socket(remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            IsNeedReConnectWhenClose = true;
        }

        public bool IsConnected
        {
            get { return mConnected; }
        }

        /// <summary>
        /// Set by Close; a close coming from the server leaves it false, so the messages queued
        /// before it (a kick notice) are still dispatched.
        /// </summary>
        public bool IsClosing { get; set; }

        public bool IsNeedSafeEvent { get; set; }

        /// <summary>
        /// True until the owner clears it, so a close or error it did not ask for leads to a
        /// reconnect.
        /// </summary>
        public bool IsNeedReConnectWhenClose { get; set; }

        public bool IsSyncConnect { get; set; }

        public bool NoDeplay
        {
            get { return mSocket.NoDelay; }
            set { mSocket.NoDelay = value; }
        }

        public int user_data { get; set; }

        public event EventHandler Connected;

        public event EventHandler Closed;

        public event EventHandler<ErrorEventArgs> Error;

        public event EventHandler<ErrorEventArgs> ConnectError;

        public event EventHandler<DataEventArgs> DataReceived;

        /// <summary>
        /// Synchronous: blocks and returns whether the connection is up, without ConnectError.
        /// Asynchronous: returns true once started; Connected or ConnectError follows.
        /// </summary>
        public bool Connect()
        {
            if (IsSyncConnect)
            {
                try
                {
                    mSocket.Connect(mRemoteEndPoint);
                }
                catch (Exception)
                {
                    Shutdown(null);
                    return false;
                }
                OnConnected();
                return true;
            }

            ConnectedCallback callback = ProcessConnect;
            SocketAsyncEventArgs e = new SocketAsyncEventArgs();
            e.RemoteEndPoint = mRemoteEndPoint;
            e.Completed += delegate (object sender, SocketAsyncEventArgs args) { callback(mSocket, null, args); };
            try
            {
                if (!mSocket.ConnectAsync(e))
                {
                    callback(mSocket, null, e);
                }
            }
            catch (Exception)
            {
                Shutdown(null);
                return false;
            }
            return true;
        }

        private void ProcessConnect(Socket socket, object state, SocketAsyncEventArgs e)
        {
            // Closed while the connect was under way.
            if (mClosed == 1)
            {
                return;
            }
            if (e.SocketError != SocketError.Success)
            {
                Shutdown(null);
                FireEvent(EventType.ET_ConnectError, new ErrorEventArgs(new SocketException((int)e.SocketError)));
                return;
            }
            OnConnected();
        }

        private void OnConnected()
        {
            mConnected = true;
            // Queued before the receive thread starts, so Connected comes before any data.
            FireEvent(EventType.ET_Connected, EventArgs.Empty);
            Thread thread = new Thread(ReceiveLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Close()
        {
            IsClosing = true;
            Shutdown(null);
        }

        /// <summary>
        /// Runs once, from Close, the receive thread or a failed send. Only a session that was
        /// connected raises Closed, or Error when there is an exception.
        /// </summary>
        private void Shutdown(Exception error)
        {
            if (Interlocked.Exchange(ref mClosed, 1) == 1)
            {
                return;
            }
            bool wasConnected = mConnected;
            mConnected = false;
            try
            {
                // Wakes the receive thread out of a blocking Receive.
                mSocket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            mSocket.Close();

            if (!wasConnected)
            {
                return;
            }
            if (error == null)
            {
                FireEvent(EventType.ET_Closed, EventArgs.Empty);
            }
            else
            {
                FireEvent(EventType.ET_Error, new ErrorEventArgs(error));
            }
        }

        private void ReceiveLoop()
        {
            Exception error = null;
            try
            {
                while (true)
                {
                    int count = mSocket.Receive(mRecvBuffer, mRecvCount, mRecvBuffer.Length - mRecvCount, SocketFlags.None);
                    // 0 bytes: the server closed the connection.
                    if (count <= 0)
                    {
                        break;
                    }
                    mRecvCount += count;
                    ParseFrames();
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // After a Close this does nothing, so its exception is not reported.
            Shutdown(error);
        }

        /// <summary>
        /// Queues every complete frame in the buffer and moves an unfinished one to the front.
        /// The crc and serial of received frames are not checked.
        /// </summary>
        private void ParseFrames()
        {
            int offset = 0;
            while (mRecvCount - offset >= HeaderLength)
            {
                int length = BitConverter.ToInt32(mRecvBuffer, offset);
                if (length < HeaderLength || length > MaxPackageLength)
                {
                    throw new InvalidDataException("bad package length " + length);
                }
                if (mRecvCount - offset < length)
                {
                    break;
                }

                DataEventArgs args = new DataEventArgs();
                args.MsgType = BitConverter.ToUInt16(mRecvBuffer, offset + 4);
                // Read on this thread, which is why NetMsgGlobalHandler keeps it synchronized.
                Type type = NetMsgGlobalHandler.GetSingleton().mProtoBufType[(NET_MSG_S2C)args.MsgType] as Type;
                if (type != null)
                {
                    args.ProtoData = ProtoBufConnector.Deserialize(new MemoryStream(mRecvBuffer, offset + HeaderLength, length - HeaderLength, false), type);
                }
                FireEvent(EventType.ET_DataReceived, args);
                offset += length;
            }
            Buffer.BlockCopy(mRecvBuffer, offset, mRecvBuffer, 0, mRecvCount - offset);
            mRecvCount -= offset;
        }

        /// <summary>
        /// Only caches the bytes (the array is not copied); DoRealSend sends them.
        /// </summary>
        public void Send(byte[] data, int offset, int length)
        {
            mSendCache.Enqueue(new ArraySegment<byte>(data, offset, length));
        }

        public void DoRealSend()
        {
            if (!mConnected || mSendCache.IsEmpty)
            {
                return;
            }
            List<ArraySegment<byte>> segments = new List<ArraySegment<byte>>();
            mSendCache.TryDequeue(segments);
            try
            {
                mSocket.Send(segments);
            }
            catch (Exception ex)
            {
                Shutdown(ex);
            }
        }

        public void ClearSendCache()
        {
            mSendCache.TryDequeue(new List<ArraySegment<byte>>());
        }

        private void FireEvent(EventType type, EventArgs e)
        {
            if (IsNeedSafeEvent)
            {
                mEventQueue.Enqueue(new KeyValuePair<EventType, EventArgs>(type, e));
            }
            else
            {
                RaiseEvent(type, e);
            }
        }

        public void DealEvents()
        {
            if (mEventQueue.IsEmpty)
            {
                return;
            }
            List<KeyValuePair<EventType, EventArgs>> events = new List<KeyValuePair<EventType, EventArgs>>();
            mEventQueue.TryDequeue(events);
            foreach (KeyValuePair<EventType, EventArgs> evt in events)
            {
                RaiseEvent(evt.Key, evt.Value);
            }
        }

        private void RaiseEvent(EventType type, EventArgs e)
        {
            switch (type)
            {
                case EventType.ET_Connected:
                    if (Connected != null)
                    {
                        Connected(this, e);
                    }
                    break;
                case EventType.ET_Closed:
                    if (Closed != null)
                    {
                        Closed(this, e);
                    }
                    break;
                case EventType.ET_Error:
                    if (Error != null)
                    {
                        Error(this, (ErrorEventArgs)e);
                    }
                    break;
                case EventType.ET_ConnectError:
                    if (ConnectError != null)
                    {
                        ConnectError(this, (ErrorEventArgs)e);
                    }
                    break;
                case EventType.ET_DataReceived:
                    if (DataReceived != null)
                    {
                        DataReceived(this, (DataEventArgs)e);
                    }
                    break;
            }
        }
    }
}
