// Stand-in for the game's server: one player, loaded from an XML file, on 127.0.0.1.
// The connection and the framing; the replies are in the other files of this folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using NetProto;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Marks a method of StandInServer as the answer to a client request. The method takes the
    /// request's body type as its only parameter, or none for an empty body. Each job adds its
    /// answers in its own file this way, so no central list has to be edited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AnswersAttribute : Attribute
    {
        public NET_MSG_C2S Id;

        public AnswersAttribute(NET_MSG_C2S id)
        {
            Id = id;
        }
    }

    /// <summary>
    /// Both ways a frame is a 12-byte little-endian header (int32 length including the header,
    /// uint16 message id, uint32 crc, uint16 serial) and a protobuf body. The crc and serial of
    /// requests are not checked; replies carry 0 in both.
    /// </summary>
    public partial class StandInServer
    {
        private const int HeaderLength = 12;
        private const int MaxFrameLength = 1024 * 1024;

        private class Connection
        {
            public Socket Socket;
            public Thread Thread;
        }

        // The answer table: request id -> method, filled from the [Answers] methods.
        private static readonly Dictionary<NET_MSG_C2S, MethodInfo> sAnswers = FindAnswers();

        private readonly int mRequestedPort;
        private Socket mListener;
        private Thread mAcceptThread;
        // The client keeps one connection; a new one replaces it (a reconnect).
        private Connection mConnection;
        // Held while a request is answered, so the player is changed by one request at a time.
        private readonly object mLock = new object();
        // The connection whose request is being answered.
        private Connection mReplyTo;

        /// <summary>
        /// The player file is read here and written back to the same path whenever a request
        /// changes the player. Port 0 picks a free port (see Port after Start).
        /// </summary>
        public StandInServer(string playerFile, int port)
        {
            PlayerFile = playerFile;
            Data = PlayerData.Load(playerFile);
            mRequestedPort = port;
        }

        /// <summary>The player file that ships beside the program.</summary>
        public static string DefaultPlayerFile
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Player.xml"); }
        }

        public string PlayerFile { get; private set; }

        /// <summary>What the server holds of its player.</summary>
        public PlayerData Data { get; private set; }

        /// <summary>The port it listens on, once started.</summary>
        public int Port { get; private set; }

        /// <summary>
        /// After a Stop, starts again on the same port (where the client reconnects), with the
        /// player and the session it had; the web side (Web.cs), if any, on its same port.
        /// </summary>
        public void Start()
        {
            mListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // The dropped connections of a Stop wait out their close on this port.
            mListener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            mListener.Bind(new IPEndPoint(IPAddress.Loopback, Port != 0 ? Port : mRequestedPort));
            mListener.Listen(4);
            Port = ((IPEndPoint)mListener.LocalEndPoint).Port;
            mAcceptThread = new Thread(AcceptLoop);
            mAcceptThread.IsBackground = true;
            mAcceptThread.Name = "GameServer accept";
            mAcceptThread.Start();
            Log("listening on 127.0.0.1:" + Port + ", player file " + PlayerFile);
            StartWeb();
        }

        public void Stop()
        {
            if (mListener == null)
            {
                return;
            }
            StopWeb();
            mListener.Close();
            mAcceptThread.Join();
            mListener = null;
            Connection connection = mConnection;
            if (connection != null)
            {
                connection.Socket.Close();
                connection.Thread.Join();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = mListener.Accept();
                }
                catch (Exception)
                {
                    // The listener was closed by Stop.
                    return;
                }
                socket.NoDelay = true;
                Connection connection = new Connection();
                connection.Socket = socket;
                connection.Thread = new Thread(() => ReceiveLoop(connection));
                connection.Thread.IsBackground = true;
                connection.Thread.Name = "GameServer connection";
                Connection old;
                lock (mLock)
                {
                    old = mConnection;
                    mConnection = connection;
                }
                if (old != null)
                {
                    Log("a new connection replaces the old one");
                    old.Socket.Close();
                }
                Log("client connected from " + socket.RemoteEndPoint);
                connection.Thread.Start();
            }
        }

        private void ReceiveLoop(Connection connection)
        {
            byte[] buffer = new byte[MaxFrameLength];
            int count = 0;
            try
            {
                while (true)
                {
                    int read = connection.Socket.Receive(buffer, count, buffer.Length - count, SocketFlags.None);
                    if (read <= 0)
                    {
                        break;
                    }
                    count += read;
                    int offset = 0;
                    while (count - offset >= HeaderLength)
                    {
                        int length = BitConverter.ToInt32(buffer, offset);
                        if (length < HeaderLength || length > MaxFrameLength)
                        {
                            throw new InvalidDataException("bad frame length " + length);
                        }
                        if (count - offset < length)
                        {
                            break;
                        }
                        NET_MSG_C2S id = (NET_MSG_C2S)BitConverter.ToUInt16(buffer, offset + 4);
                        Dispatch(connection, id, new MemoryStream(buffer, offset + HeaderLength, length - HeaderLength, false));
                        offset += length;
                    }
                    Buffer.BlockCopy(buffer, offset, buffer, 0, count - offset);
                    count -= offset;
                }
            }
            catch (Exception ex)
            {
                if (!(ex is SocketException || ex is ObjectDisposedException))
                {
                    Log("connection dropped: " + ex);
                }
            }
            connection.Socket.Close();
            lock (mLock)
            {
                if (mConnection == connection)
                {
                    mConnection = null;
                }
            }
            Log("client disconnected");
        }

        private void Dispatch(Connection connection, NET_MSG_C2S id, Stream body)
        {
            MethodInfo answer;
            if (!sAnswers.TryGetValue(id, out answer))
            {
                Log("no answer for C2S " + (int)id + " " + id);
                return;
            }
            if (id != NET_MSG_C2S.NET_CCMsgHeartBeat)
            {
                Log("C2S " + (int)id + " " + id);
            }
            ParameterInfo[] parameters = answer.GetParameters();
            object[] args = new object[parameters.Length];
            lock (mLock)
            {
                mReplyTo = connection;
                try
                {
                    if (parameters.Length == 1)
                    {
                        args[0] = Serializer.NonGeneric.Deserialize(parameters[0].ParameterType, body);
                    }
                    answer.Invoke(this, args);
                }
                catch (Exception ex)
                {
                    // One bad request does not end the connection.
                    Log("answer to C2S " + (int)id + " failed: " + (ex.InnerException ?? ex));
                }
                finally
                {
                    mReplyTo = null;
                }
            }
        }

        /// <summary>
        /// Sends a message to the connection whose request is being answered. The body must be
        /// of the type the client registers for the id (null for an id registered without one).
        /// </summary>
        private void Reply(NET_MSG_S2C id, object body)
        {
            Send(mReplyTo, id, body);
        }

        /// <summary>Sends a message the client did not ask for to the current connection.</summary>
        private void Push(NET_MSG_S2C id, object body)
        {
            Send(mConnection, id, body);
        }

        private void Send(Connection connection, NET_MSG_S2C id, object body)
        {
            if (connection == null)
            {
                return;
            }
            MemoryStream stream = new MemoryStream();
            stream.Write(new byte[HeaderLength], 0, HeaderLength);
            if (body != null)
            {
                Serializer.NonGeneric.Serialize(stream, body);
            }
            byte[] frame = stream.ToArray();
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes((ushort)id).CopyTo(frame, 4);
            lock (connection)
            {
                try
                {
                    connection.Socket.Send(frame);
                }
                catch (Exception)
                {
                    // The receive thread sees the broken connection and ends it.
                }
            }
        }

        /// <summary>Writes the player back to its file.</summary>
        private void Save()
        {
            Data.Save(PlayerFile);
        }

        private static void Log(string text)
        {
            Console.WriteLine("[GameServer] " + text);
        }

        private static Dictionary<NET_MSG_C2S, MethodInfo> FindAnswers()
        {
            Dictionary<NET_MSG_C2S, MethodInfo> answers = new Dictionary<NET_MSG_C2S, MethodInfo>();
            foreach (MethodInfo method in typeof(StandInServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (AnswersAttribute attribute in method.GetCustomAttributes<AnswersAttribute>())
                {
                    // Add throws on an id answered twice.
                    answers.Add(attribute.Id, method);
                }
            }
            return answers;
        }
    }
}
