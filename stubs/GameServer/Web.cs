// Stand-in for the game's server: the web side that the login reads when game.txt's
// choice_server_login is on: the server list (ServerListUrl, LoginSystem.FetchServerList) and the
// update notice (NoticeUrl, NoticeSystem.FetchNotice), served over HTTP on 127.0.0.1 from the
// files of Web/ beside the program, a request's last path part naming the file. Every server of
// the list is this one: each is given the address it listens on.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string ServerListFile = "serverlist.xml";

        // -1: no web side.
        private readonly int mRequestedWebPort = -1;
        private Socket mWebListener;
        private Thread mWebThread;

        /// <summary>Also serves the web side on webPort (0 picks a free port, see WebPort after Start).</summary>
        public StandInServer(string playerFile, int port, int webPort)
            : this(playerFile, port)
        {
            mRequestedWebPort = webPort;
        }

        /// <summary>The port the web side listens on, once started (0 without one).</summary>
        public int WebPort { get; private set; }

        private void StartWeb()
        {
            if (mRequestedWebPort < 0)
            {
                return;
            }
            mWebListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            mWebListener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            mWebListener.Bind(new IPEndPoint(IPAddress.Loopback, WebPort != 0 ? WebPort : mRequestedWebPort));
            mWebListener.Listen(4);
            WebPort = ((IPEndPoint)mWebListener.LocalEndPoint).Port;
            mWebThread = new Thread(WebLoop);
            mWebThread.IsBackground = true;
            mWebThread.Name = "GameServer web";
            mWebThread.Start();
            Log("web side on http://127.0.0.1:" + WebPort + "/");
        }

        private void StopWeb()
        {
            if (mWebListener == null)
            {
                return;
            }
            mWebListener.Close();
            mWebThread.Join();
            mWebListener = null;
        }

        private void WebLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = mWebListener.Accept();
                }
                catch (Exception)
                {
                    // The listener was closed by Stop.
                    return;
                }
                try
                {
                    AnswerWeb(socket);
                }
                catch (Exception ex)
                {
                    Log("web request failed: " + ex.Message);
                }
                socket.Close();
            }
        }

        /// <summary>One GET, answered with the file its path names (or 404), and the connection closed.</summary>
        private void AnswerWeb(Socket socket)
        {
            socket.ReceiveTimeout = 5000;
            byte[] buffer = new byte[8192];
            int count = 0;
            string head = "";
            while (!head.Contains("\r\n\r\n") && count < buffer.Length)
            {
                int read = socket.Receive(buffer, count, buffer.Length - count, SocketFlags.None);
                if (read <= 0)
                {
                    break;
                }
                count += read;
                head = Encoding.ASCII.GetString(buffer, 0, count);
            }
            string[] request = head.Split('\r')[0].Split(' ');
            string path = request.Length > 1 ? request[1].Split('?')[0] : "";
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = Path.Combine(AppContext.BaseDirectory, "Web", name);
            byte[] body = null;
            if (request[0] == "GET" && name != "" && File.Exists(file))
            {
                body = name == ServerListFile ? ServerList(file) : File.ReadAllBytes(file);
            }
            Log("web GET " + path + (body != null ? "" : ": not found"));
            string status = body != null ? "200 OK" : "404 Not Found";
            body = body ?? Encoding.UTF8.GetBytes("not found");
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            socket.Send(header);
            socket.Send(body);
        }

        /// <summary>The server list's file with each server (Area/Sub) at this server's address.</summary>
        private byte[] ServerList(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement sub in doc.SelectNodes("//Area/Sub"))
            {
                sub.SetAttribute("IP", "127.0.0.1");
                sub.SetAttribute("Port", Port.ToString());
            }
            return Encoding.UTF8.GetBytes(doc.OuterXml);
        }
    }
}
