// Stand-in for the game's server: the console entry.
// Usage: GameServer [port] [player file] [web port]. The port defaults to the `port` key of
// Resources/GameData/game.txt (where the client looks for its server), the player file to the
// Player.xml beside the program, the web port (the server list and the notice, Web.cs) to the
// port of game.txt's ServerListUrl. Requests that change the player are saved back to that file.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string gameTxt = FindGameTxt();
            if (args.Length == 0 && gameTxt == null)
            {
                Console.Error.WriteLine("Resources/GameData/game.txt not found; give the port: GameServer [port] [player file] [web port]");
                return 1;
            }
            int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(ReadKey(gameTxt, "port"));
            string playerFile = args.Length > 1 ? args[1] : StandInServer.DefaultPlayerFile;
            // No web side (-1) where game.txt's ServerListUrl names no port.
            string serverListUrl = gameTxt != null ? ReadKey(gameTxt, "ServerListUrl") : null;
            Uri serverList = serverListUrl != null ? new Uri(serverListUrl) : null;
            int webPort = args.Length > 2 ? int.Parse(args[2]) : serverList != null && !serverList.IsDefaultPort ? serverList.Port : -1;

            StandInServer server = new StandInServer(playerFile, port, webPort);
            server.Start();
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }

        /// <summary>Walks up from the working directory, then from the program's directory.</summary>
        private static string FindGameTxt()
        {
            foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "Resources", "GameData", "game.txt");
                    if (File.Exists(path))
                    {
                        return path;
                    }
                }
            }
            return null;
        }

        /// <summary>Lines `key = value`, trimmed; a later key overrides an earlier one, as in the client.</summary>
        private static string ReadKey(string path, string key)
        {
            string value = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('=');
                if (pair.Length >= 2 && pair[0].Trim() == key)
                {
                    value = pair[1].Trim();
                }
            }
            return value;
        }
    }
}
