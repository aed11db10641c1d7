/*
 * Owns the client's TCP sessions, one slot per ENetSession, along with the heartbeat, timeout and
 * reconnect logic driven from Update. Outgoing protobuf messages either serialize inline or go
 * through a background thread. On the threaded path Send queues them, the thread serializes them
 * into mSendQueue, and RealSend drains that queue on a later Update, so their socket writes happen
 * on the main thread in FIFO order. Each frame Update flushes the queues, lets each session send
 * and process events, sends heartbeats, checks for a reply timeout and, once a reconnect is
 * requested, opens a new session to the stored address. Close, error and data callbacks act only
 * for the current ENS_C2S session; incoming data is handed to NetMsgGlobalHandler.
 */
using System;
using System.Security;
using System.Net;
using System.Text;
using System.IO;
using UnityEngine;
using NetProto;
using ProtoBuf;
using SuperSocket.ClientEngine;
// System.IO has an ErrorEventArgs too (FileSystemWatcher), which the Unity profile lacked.
using ErrorEventArgs = SuperSocket.ClientEngine.ErrorEventArgs;
using System.Collections.Generic;
using System.Threading;
using PridaTec;

namespace PridaTec
{
    public class NetworkManager : Singleton<NetworkManager>
    {
        public class SendInfo
        {
            public NET_MSG_C2S type;
            public ENetSession sessionType;
            public IExtensible protoObj;
            public MemoryStream stream;
        };

        /// <summary>
        /// Seconds since the last heartbeat was sent; OnHeartBeat resets it.
        /// </summary>
        private float mHeartBeatTotalDeltaTime = 0.0f;
        /// <summary>
        /// realtimeSinceStartup of the last heartbeat reply, connect or timeout change; Update
        /// measures the timeout from it.
        /// </summary>
        private float mLastRecvHeartBeatTime = 0;
        /// <summary>
        /// Seconds since the last heartbeat reply; once past mHeartBeatRecv, Update overwrites
        /// mDelay.
        /// </summary>
        private float mRecvHeartBeat = 0f;
       
        /// <summary>
        /// Set when a reconnect is wanted, and cleared by OnConnected once the new ENS_C2S session
        /// connects.
        /// </summary>
        private bool mReConnect = false;
        /// <summary>
        /// True while a reconnect attempt is outstanding, so Update starts no second one; it is
        /// cleared on connect or on connect error.
        /// </summary>
        private bool mReConnecting = false;
        /// <summary>
        /// Seconds since the last reconnect attempt started, which keeps attempts at least one
        /// second apart.
        /// </summary>
        private float mReconnectTotalDeltaTime = 0.0f;
        /// <summary>
        /// Indexed by (int)ENetSession; DestroyClients, ClearSendCache and Update loop over exactly
        /// two slots.
        /// </summary>
        private IClientSession[] mClients = new IClientSession[2];
        /// <summary>
        /// Until this is true, the stream Send drops everything except NET_CCMSG_INIT.
        /// </summary>
        private bool mIsInitWithSvr = false;
        private bool mIsNeedSendReconnctMsg = false;
        /// <summary>
        /// The address reused by Create_C2S_Client and by reconnects.
        /// </summary>
        private string mIp = "";
        private string mPort = "";
        public bool IsNeedSendReconnctMsg { get { return mIsNeedSendReconnctMsg; } set { mIsNeedSendReconnctMsg = value; } }
        public bool IsInitWithSvr { get { return mIsInitWithSvr; } set { mIsInitWithSvr = value; } }

        private float mHeartBeatDeltaTime = 2.0f;
        private float mHeartBeatTimeOut = 20.0f;
        public float mHeartBeatRecv = 5.0f;
        /// <summary>
        /// Snapshots taken in Init that FitHeartBeat restores outside real PvP.
        /// </summary>
        public float mOldHeartBeatDeltaTime = 0.0f;
        public float mOldHeartBeatTimeOut = 0.0f;
        /// <summary>
        /// Per-type counts of messages sent by RealSend in the current three-second window.
        /// </summary>
        private  Dictionary<NET_MSG_C2S, int> msgCounts = new Dictionary<NET_MSG_C2S, int>();
        /// <summary>
        /// One-way delay in milliseconds, averaged over two heartbeat replies.
        /// </summary>
        public float mDelay = 0.0f;
        /// <summary>
        /// Running sum of one-way delays in milliseconds for the current pair of replies.
        /// </summary>
        public float _mDelay = 0.0f;
        public int DeLayCount = 0;
        private CCMsgFightC2SSyncPack mC2SSyncPack;
        /// <summary>
        /// Static queues shared between the main thread and the serialize thread: mSerializeQueue
        /// holds unserialized messages, and mSendQueue holds serialized ones waiting for RealSend.
        /// </summary>
        private static ConcurrentLinkedQueue<SendInfo> mSerializeQueue = new ConcurrentLinkedQueue<SendInfo>();
        private static ConcurrentLinkedQueue<SendInfo> mSendQueue = new ConcurrentLinkedQueue<SendInfo>();

        /// <summary>
        /// Largest number of messages RealSend has drained in a single frame.
        /// </summary>
        public static int mMaxCount = 0;
        /// <summary>
        /// Average sends per second over the last three-second window.
        /// </summary>
        public static int mOneSecondCount = 0;
        public static NET_MSG_C2S mMaxMSG1 = NET_MSG_C2S.NET_C2SMsgBlink;
        /// <summary>
        /// Counts for the two most-sent message types; they are never reset, so they keep the
        /// highest window counts seen.
        /// </summary>
        public static int mMaxMSG1Count = 0;
        public static int mMaxMSG2Count = 0;
        public static NET_MSG_C2S mMaxMSG2 = NET_MSG_C2S.NET_C2SMsgBlink;

        //心跳检测时间间隔
        public float HeartBeatTimeOut
        {
            get
            {
                return mHeartBeatTimeOut;
            }
            set
            {
                mHeartBeatTimeOut = value;
                // Changing the timeout also restarts the timeout window from now, so a shorter
                // value does not expire at once against an old reply time.
                mLastRecvHeartBeatTime = Time.realtimeSinceStartup;
            }
        }

        //心跳收取最大间隔
        public float HeartBeatDeltaTime
        {
            get
            {
                return mHeartBeatDeltaTime;
            }
            set
            {
                mHeartBeatDeltaTime = value;
            }
        }

        //是否开启重连
        public bool   ReConnect
        {
            get
            {
                return mReConnect;
            }
            set
            {
                mReConnect = value;
            }
        }

        //是否正在重连
        public bool   ReConnecting
        {
            get
            {
                return mReConnecting;
            }
            set
            {
                mReConnecting = value;
            }
        }

        //处理服务器连接断开逻辑
        public bool OnRecvDisConnectMsgBySvr(object inputStream)
        {
            // Sessions are closed before the event is posted, and DestroyClients turns off
            // reconnect-on-close, so a server-side disconnect does not itself request a reconnect.
            DestroyClients();

            // The payload is the CMsgErrorCode type registered for this message in Init.
            CMsgErrorCode errcodpm = inputStream as CMsgErrorCode;

            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_CLOSED_BY_SERVER);
            evt.AddParam("CLOSEDBYSERVER_ErrorCode", errcodpm.errcode);
            EventManager.GetSingleton().PostEvent(evt);
            return true;
        }

        //收到心跳应答
        public bool OnRecvHeartBeatMsgFromSvr(object inputStream)
        {
            DeLayCount ++;
            MsgHeartBeat msg = inputStream as MsgHeartBeat;
            float timeNow = Time.realtimeSinceStartup;
            float delay = timeNow - msg.time;
            // The gap since msg.time is treated as a round trip and halved into milliseconds: a
            // heartbeat sent at 10.00 s and answered at 10.10 s adds 50 ms.
            _mDelay += delay * 1000f / 2;

            // Every second reply averages the pair into mDelay, so 50 ms and 70 ms give 60 ms.
            if (DeLayCount == 2)
            {
                mDelay = _mDelay / (float)DeLayCount;
                DeLayCount = 0;
                _mDelay = 0;
            }
         
            // Any reply restarts both the missing-reply counter and the timeout window.
            mRecvHeartBeat = 0;
            mLastRecvHeartBeatTime = Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>
        /// Registers the disconnect, heartbeat-reply and init handlers, snapshots the heartbeat
        /// settings, and starts the serialize thread except on an Android emulator. Call it before
        /// FitHeartBeat, which otherwise restores the initial zero snapshots.
        /// </summary>
        public void Init()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMSG_DISCONNECT, this.OnRecvDisConnectMsgBySvr, typeof(CMsgErrorCode));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgHeartBeat_Ret, this.OnRecvHeartBeatMsgFromSvr, typeof(MsgHeartBeat));

            mOldHeartBeatDeltaTime = HeartBeatDeltaTime;
            mOldHeartBeatTimeOut = HeartBeatTimeOut;
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMSG_INIT, this.OnInitNetWork, typeof(CMSG_INIT_TOClient));


           if (!AndroidConnector.IsEmulatorDevice())
           {
               try
               {
                   // The thread sets mSerializeThreadIsRun itself, so Send keeps serializing
                   // inline until the thread has actually started.
                   mSerializeThread = new Thread(SerializeThreadStart);
                   mSerializeThread.IsBackground = true;
                   mSerializeThread.Start();
               }
               catch (System.Exception ex)
               {
                   Debug.Log(ex.ToString());
                   mSerializeThread = null;
                   // On failure the flag is forced back to 0 so that Send serializes inline.
                   Interlocked.Exchange(ref mSerializeThreadIsRun, 0);
               }
               Debug.Log("真机上,protobuf序列化在多线程");
           }
           else
           {
               Debug.Log("Android模拟器上，protobuf序列化在主线程");
           }
           
        }
        public void UnInit()
        {
            Debug.Log("NetworkManager UnInit");
            // Clearing the flag lets the thread leave its loop after its current sleep and drain.
            Interlocked.Exchange(ref mSerializeThreadIsRun, 0);
            mSerializeThread = null;
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMSG_DISCONNECT);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgHeartBeat_Ret);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMSG_INIT);

            foreach (var v in mClients)
            {
                if (v != null)
                {
                    v.Close();
                }
            }
        }

        //初始化客户端
        public IClientSession Create_C2R_Client(bool sync = true)
        {
            // Without a chosen server, the address comes from GameData/game.txt as key=value
            // lines. Lines without '=' are skipped, keys and values are trimmed, and a later ip or
            // port line overrides an earlier one.
            if (!LoginSystem.mChoiceServerLogin || ServerInfo.CurChoiceServerInfo == null)
            {

                StreamReader xmlReader = new StreamReader(ResourceControl.ResourceManager.Open("GameData/game.txt"), Encoding.UTF8);
                string line = xmlReader.ReadLine();
                while (line != null)
                {
                    string[] item = line.Split('=');
                    if (item.Length < 2)
                    {
                        line = xmlReader.ReadLine();
                        continue;
                    }
                    item[0] = item[0].Trim();
                    item[1] = item[1].Trim();
                    if (item[0] == "ip")
                    {
                        mIp = item[1];
                    }
                    else if (item[0] == "port")
                    {
                        mPort = item[1];
                    }
                    line = xmlReader.ReadLine();
                }
                xmlReader.Close();
                xmlReader.Dispose();
            }
            else
            {
                mIp = ServerInfo.CurChoiceServerInfo.strServerIp;
                mPort = ServerInfo.CurChoiceServerInfo.strServerPort;
            }
            // With no port line and no earlier port, mPort is empty and int.Parse throws
            // FormatException.
            return CreateOneClient(ENetSession.ENS_C2S, mIp, int.Parse(mPort), sync);
        }

        public IClientSession Create_C2Center_Client(string ip, string port)
        {
            // The center address is not stored, so Create_C2S_Client and reconnects keep targeting
            // the last C2S or fight address.
            return CreateOneClient(ENetSession.ENS_C2Center, ip, int.Parse(port), true);
        }

        public IClientSession Create_C2Fight_Client(string ip, string port)
        {
            // The fight server uses the ENS_C2S slot and becomes the reconnect target.
            mIp = ip;
            mPort = port;
            return CreateOneClient(ENetSession.ENS_C2S, ip, int.Parse(port), true);
        }

        public IClientSession Create_C2S_Client()
        {
            return CreateOneClient(ENetSession.ENS_C2S, mIp, int.Parse(mPort), true);
        }

	public void DestroyClients()
	{
		for (int i = 0; i < 2; ++i)
		{
			if (mClients[i] != null)
			{
				// These flags are set before Close so that this session's close does not request a
				// reconnect through OnClosed or OnError.
				mClients[i].IsClosing = true;
				mClients[i].IsNeedSafeEvent = false;
				mClients[i].IsNeedReConnectWhenClose = false;
				mClients[i].Close();
				mClients[i] = null;
			}
		}

	}

	public IClientSession CreateOneClient(ENetSession type, string ipAddress, int port, bool IsSyncConnect)
	{
		int sessionIdx = (int)type;
		UnityEngine.Debug.Log("CreateOneClient");
		// Every slot is torn down first, so at most one session exists at a time.
		DestroyClients();
		if (mClients[sessionIdx] != null)
		{
			throw new Exception("fuck, The socket is connecting, cannot connect again!");
		}

		// IPAddress.Parse needs a literal address; a host name throws FormatException.
		IClientSession client = new AsyncTcpSession(new IPEndPoint(IPAddress.Parse(ipAddress), port));
		client.IsNeedSafeEvent = true;
		client.IsSyncConnect = IsSyncConnect;
		// user_data carries the slot index back to the callbacks, which cast it to ENetSession.
		client.user_data = sessionIdx;
		client.NoDeplay = true;
		client.Connected += OnConnected;
		client.Closed += OnClosed;
		client.DataReceived += OnDataReceived;
		client.Error += OnError;
		client.ConnectError += OnConnectError;
		mClients[sessionIdx] = client;

		// If Connect returns false, the slot is cleared and null is returned.
		if (!client.Connect())
		{
			mClients[sessionIdx] = null;
			client = null;
		}
		return client;
	}

        public void OnHeartBeat()
        {

            // In the login state this returns before resetting the timer, so Update calls it every
            // frame there without sending anything.
            if (GameStateType.GS_Login == GameStateManager.GetSingleton().CurrentState.GetStateType())
            {
                return ;
            }

            // Resetting the accumulator here makes the interval run from this send.
            mHeartBeatTotalDeltaTime = 0;

            MsgHeartBeat msg = new MsgHeartBeat();
            // The send time is stamped here, and OnRecvHeartBeatMsgFromSvr reads msg.time from the
            // reply to measure delay.
            msg.time = Time.realtimeSinceStartup;

            Send(NET_MSG_C2S.NET_CCMsgHeartBeat, msg);
        }

        public void ClearSendCache()
        {
            for (int i = 0; i < 2; ++i)
            {
                if (mClients[i] != null)
                {
                    mClients[i].ClearSendCache();
                }
            }
        }
        public void Update()
        {
            float dt = Time.unscaledDeltaTime;

            // Drains mSendQueue into the sessions before each session's DoRealSend and DealEvents
            // run.
            RealSend();
            for (int i = 0; i < 2; ++i)
            {
                if (mClients[i] != null)
                {
                    mClients[i].DoRealSend();
                    mClients[i].DealEvents();
                }
            }

            //心跳包
            mHeartBeatTotalDeltaTime += dt;
            // With the default 2 s interval, a heartbeat goes out on the first frame after more
            // than 2 s of unscaled time.
            if (mHeartBeatTotalDeltaTime > mHeartBeatDeltaTime)
            {
                OnHeartBeat();
            }

            mRecvHeartBeat += dt;
            if (mRecvHeartBeat > mHeartBeatRecv)
            {
                // mDelay is overwritten with a fixed value while no reply has arrived for
                // mHeartBeatRecv seconds; the next completed pair of replies recomputes it.
                mDelay = 10001f;
            }

            //检测服务器心跳回应包
            float curTime = Time.realtimeSinceStartup;
            // Only slot 0 is checked. With the default 20 s timeout and more than 20 s of real
            // time without a reply, the session is reported closed, destroyed and marked for
            // reconnect.
            if (mClients[0] != null && mClients[0].IsConnected && (curTime - mLastRecvHeartBeatTime > mHeartBeatTimeOut))
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_CLOESED);
                EventManager.GetSingleton().PostEvent(evt);
                DestroyClients();
                mReConnect = true;
                mIsInitWithSvr = false;
            }

            //处理重连
            mReconnectTotalDeltaTime += dt;
            // A reconnect needs a pending request, no attempt in flight, more than one second
            // since the last attempt, and a game state other than login or role creation.
            if (mReConnect && !mReConnecting && mReconnectTotalDeltaTime > 1.0f &&
                GameStateType.GS_Login != GameStateManager.GetSingleton().CurrentState.GetStateType() &&
                GameStateType.GS_RoleCreate != GameStateManager.GetSingleton().CurrentState.GetStateType())
            {
                mReconnectTotalDeltaTime = 0;
                mReConnecting = true;
                // The reconnect connects asynchronously to the stored ENS_C2S address; OnConnected
                // or OnConnectError ends the attempt.
                CreateOneClient(ENetSession.ENS_C2S, mIp, int.Parse(mPort), false);
            }
        }

        public void OnConnected(object sender, EventArgs e)
        {
            Debug.Log("connect success.");
            IClientSession client = sender as IClientSession;

            // Every connected session first sends NET_CCMSG_INIT with no body, the only message
            // the stream Send lets through before IsInitWithSvr is set.
            Send(NetProto.NET_MSG_C2S.NET_CCMSG_INIT, (MemoryStream)null, (ENetSession)client.user_data);

            if (client.user_data == (int)ENetSession.ENS_C2S)
            {
                // The timeout window starts at connect, so a stale reply time cannot expire the
                // new session at once.
                mLastRecvHeartBeatTime = Time.realtimeSinceStartup;

                if (mReConnect)
                {
                    // A connect that ends a reconnect raises IsNeedSendReconnctMsg and clears both
                    // reconnect flags.
                    mIsNeedSendReconnctMsg = true;
                    mReConnect = false;
                    mReConnecting = false;
                }
            }
        }

        //发送包功能
        //这种Send方法只能在主线程使用
        public void Send(NET_MSG_C2S type, IExtensible protoObj = null, ENetSession sessionType = ENetSession.ENS_C2S)
        {
            // With the worker running, the message is only queued. The null, connection and init
            // checks happen later in the stream Send, when RealSend dequeues it, so a message
            // queued while disconnected is dropped at that point.
            if (mSerializeThreadIsRun == 1)
            {
                SendInfo info = new SendInfo();
                info.type = type;
                info.sessionType = sessionType;
                info.protoObj = protoObj;
                mSerializeQueue.Enqueue(info);
                return;
            }

            // Inline path: serialize on the calling thread and write at once.
            Send(type, ProtoBufConnector.Serialize(protoObj), sessionType);
        }


        //这种Send方法可以在多线程使用
        private void Send(NET_MSG_C2S type, MemoryStream stream, ENetSession sessionType = ENetSession.ENS_C2S)
        {
            // Messages for an empty slot, an unconnected session or, before init, any type but
            // NET_CCMSG_INIT are dropped silently and use up no serial number.
            IClientSession client = mClients[(int)sessionType];

            if (null == client)
            {
                return;
            }

            if (!client.IsConnected)
            {
                return;
            }

            if (!mIsInitWithSvr && type != NET_MSG_C2S.NET_CCMSG_INIT)
            {
                return;
            }

            uint crc32 = CRC32.Crc32.GetStreamCRC32(stream);

            // The 12-byte header is a 4-byte total length including the header, a 2-byte message
            // type, a 4-byte CRC32 and a 2-byte serial number, each in BitConverter's byte order;
            // a 20-byte body gives a length of 32.
            byte[] sendBytes = new byte[12];
            if (null == stream)
            {
                // With no body, the length field is just the header size.
                Buffer.BlockCopy(BitConverter.GetBytes(12), 0, sendBytes, 0, 4);
                Buffer.BlockCopy(BitConverter.GetBytes((int)type), 0, sendBytes, 4, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(crc32), 0, sendBytes, 6, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(mSerialNumber), 0, sendBytes, 10, 2);
				client.Send(sendBytes, 0, sendBytes.Length);
            }
            else
            {
                // stream.Length + 12 is a long, and only its first 4 bytes are copied, which on a
                // little-endian device are the low-order bytes.
                Buffer.BlockCopy(BitConverter.GetBytes(stream.Length + 12), 0, sendBytes, 0, 4);
                Buffer.BlockCopy(BitConverter.GetBytes((int)type), 0, sendBytes, 4, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(crc32), 0, sendBytes, 6, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(mSerialNumber), 0, sendBytes, 10, 2);
                client.Send(sendBytes, 0, sendBytes.Length);
                // GetBuffer can be longer than the data, so stream.Length bounds what is sent.
                client.Send(stream.GetBuffer(), 0, (int)stream.Length);
            }
            // Heartbeats reuse the current serial number, so they do not shift the numbering of
            // other messages.
            if(type != NET_MSG_C2S.NET_CCMsgHeartBeat)
                mSerialNumber++;
           
            // Reaching 65534 resets the counter to 15.
            if (mSerialNumber >= 65534)
            {
                mSerialNumber = 15;
            }
        }

        public void OnConnectError(object sender, ErrorEventArgs e)
        {
            Debug.Log("connect failed.");
            IClientSession client = sender as IClientSession;

            // Only the current ENS_C2S session counts; connect errors from a replaced or other
            // session are ignored.
            if (client.user_data == (int)ENetSession.ENS_C2S && client == mClients[client.user_data])
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_CONNECT_ERROR);
                EventManager.GetSingleton().PostEvent(evt);
                mReConnecting = false;
                // Clearing mReConnecting while mReConnect stays set lets Update retry after
                // another second.
                mClients[client.user_data] = null;
            }

        }

        public void OnClosed(object sender, EventArgs e)
        {
            Debug.Log("connection is closed..");
            IClientSession client = sender as IClientSession;
            if (client.user_data == (int)ENetSession.ENS_C2S && client == mClients[client.user_data])
            {
                // Unlike DestroyClients, this path can request a reconnect, depending on the
                // session's IsNeedReConnectWhenClose. ClearSendCache also clears the other slot's
                // cache.
                mClients[client.user_data] = null;
                mIsInitWithSvr = false;

                ClearSendCache();

                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_CLOESED);
                EventManager.GetSingleton().PostEvent(evt);

                if (client.IsNeedReConnectWhenClose)
                {
                    mReConnect = true;
                }
            }
        }

        public void OnDataReceived(object sender, DataEventArgs e)
        {
            IClientSession client = sender as IClientSession;
            // Data from a session that is closing or no longer current is discarded before
            // dispatch.
            if (client.user_data == (int)ENetSession.ENS_C2S && mClients[client.user_data] != null && client == mClients[client.user_data] && !mClients[client.user_data].IsClosing)
            {
                // e.ProtoData is passed on as the message object that the registered handlers cast
                // to their type.
                Singleton<NetMsgGlobalHandler>.GetSingleton().OnRecvMsg((ENetSession)client.user_data, (NET_MSG_S2C)e.MsgType, e.ProtoData);
            }
        }

        public void OnError(object sender, ErrorEventArgs e)
        {
            Debug.Log("connection had a error..");
            IClientSession client = sender as IClientSession;

            // Handled like OnClosed, but posts EN_NET_ERROR.
            if (client.user_data == (int)ENetSession.ENS_C2S && client == mClients[client.user_data])
            {
                mClients[client.user_data] = null;
                mIsInitWithSvr = false;
                ClearSendCache();

                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_ERROR);
                EventManager.GetSingleton().PostEvent(evt);
                if (client.IsNeedReConnectWhenClose)
                {
                    mReConnect = true;
                }
            }
        }

        public bool OnInitNetWork(object inputStream)
        {
            CMSG_INIT_TOClient msg = inputStream as CMSG_INIT_TOClient;
            uint connectSvrType = (uint)ENetConnectServerTpye.EnumConnect_CreateRequest;

            // Serial 0 reports EnumConnect_CreateRequest. Any other value is adopted as
            // mSerialNumber, with 1 to 100 reporting EnumConnect_Reopen_CreateRepose and larger
            // values EnumConnect_Reopen_NoCreateRepose; 57 gives mSerialNumber 57 and
            // EnumConnect_Reopen_CreateRepose.
            if (msg.SerialNumber == 0)
            {
                connectSvrType = (uint)ENetConnectServerTpye.EnumConnect_CreateRequest;
            }
            else
            {
                mSerialNumber = (ushort)msg.SerialNumber;
                if (msg.SerialNumber <= 100)
                {
                    connectSvrType = (uint)ENetConnectServerTpye.EnumConnect_Reopen_CreateRepose;
                }
                else
                {
                    connectSvrType = (uint)ENetConnectServerTpye.EnumConnect_Reopen_NoCreateRepose;
                }
            }

            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NET_CONNECT_SUCCESS);
            evt.AddParam("ConnectServerType", connectSvrType);
            EventManager.GetSingleton().PostEvent(evt);
            return true;
        }
        public void FitHeartBeat()
        {
            // Real PvP uses a 1 s interval, a 5 s timeout and a 3 s reply window; the timeout
            // setter also restarts the timeout window.
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                HeartBeatDeltaTime = 1f;
                HeartBeatTimeOut = 5f;
                mHeartBeatRecv = 3f;
            }
            else
            {
                HeartBeatDeltaTime = mOldHeartBeatDeltaTime;
                HeartBeatTimeOut = mOldHeartBeatTimeOut;
                mHeartBeatRecv = 5f;
            }
        }
        public void OnApplicationPause(bool pauseStatus)
        {
        }

        /// <summary>
        /// 1 while the serialize thread runs; it is written with Interlocked and read as a plain
        /// int by Send and by the thread loop.
        /// </summary>
        private static int mSerializeThreadIsRun = 0;
        private static int mSleepTime = 20;
        //序列化线程:在发送包传入大包时，会出卡
        private static void SerializeThreadStart()
        {
            System.Threading.Interlocked.Exchange(ref mSerializeThreadIsRun, 1);
            // Each pass sleeps 20 ms, then serializes everything queued and moves it to mSendQueue
            // in order.
            while (mSerializeThreadIsRun == 1)
            {
                try
                {
                    Thread.Sleep(mSleepTime);
                    while (true)
                    {
                        SendInfo info = null;
                        if (!mSerializeQueue.TryDequeue(out info)) break;
                        // Serialization runs here, off the main thread, so a caller should not
                        // change protoObj after Send has queued it.
                        info.stream = ProtoBufConnector.Serialize(info.protoObj);
                        mSendQueue.Enqueue(info);
                    }
                }
                catch (ThreadInterruptedException)
                {

                }
            }
        }

        //真正发包
        private void RealSend()
        {
            int sendCount = 0;
            // Drains everything present, including items the worker adds while the loop runs.
            while (!mSendQueue.IsEmpty)
            {
                SendInfo info = null;
                if (!mSendQueue.TryDequeue(out info))
                    break;
                sendCount++;
                Send(info.type, info.stream, info.sessionType);

                if (msgCounts.ContainsKey(info.type))
                {
                    msgCounts[info.type]++;
                }
                else
                    msgCounts.Add(info.type, 1);
            }

            tempCount += sendCount;
            mCurTime += Time.unscaledDeltaTime;
            // The window is three seconds of unscaled time, so 90 sends in it gives
            // mOneSecondCount 30.
            if (mCurTime > 3)
            {
                mOneSecondCount = tempCount / 3;
                tempCount = 0;
                mCurTime = 0;
                foreach (var v in msgCounts)
                {
                    // Two passes pick the top types. The first takes any count above mMaxMSG1Count
                    // whose type is not mMaxMSG2, and the second does the same for mMaxMSG2,
                    // excluding the new mMaxMSG1.
                    if (v.Value > mMaxMSG1Count && v.Key != mMaxMSG2)
                    {
                        mMaxMSG1 = v.Key;
                        mMaxMSG1Count = v.Value;
                    }
                }

                foreach (var v in msgCounts)
                {
                    if (v.Value > mMaxMSG2Count && v.Key != mMaxMSG1)
                    {
                        mMaxMSG2 = v.Key;
                        mMaxMSG2Count = v.Value;
                    }
                }

                msgCounts.Clear();
            }
            if (sendCount > mMaxCount)
            {
                mMaxCount = sendCount;
            }
        }

        private int tempCount = 0;
        private float mCurTime = 0;
        //序列化相关
        private Thread mSerializeThread;

        private ushort mSerialNumber = 0;
        /// <summary>
        /// OnInitNetWork can overwrite this from the server's init reply.
        /// </summary>
        public ushort SerialNumber { get { return mSerialNumber; } set { mSerialNumber = value; } }
    }
}
