// Stand-in for the game's server: the console entry.
// Usage: GameServer [port] [player file]. The port defaults to the `port` key of
// Resources/GameData/game.txt (where the client looks for its server), the player file to the
// Player.xml beside the program. Requests that change the player are saved back to that file.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length > 0)
            {
                port = int.Parse(args[0]);
            }
            else
            {
                string gameTxt = FindGameTxt();
                if (gameTxt == null)
                {
                    Console.Error.WriteLine("Resources/GameData/game.txt not found; give the port: GameServer [port] [player file]");
                    return 1;
                }
                port = int.Parse(ReadKey(gameTxt, "port"));
            }
            string playerFile = args.Length > 1 ? args[1] : StandInServer.DefaultPlayerFile;

            StandInServer server = new StandInServer(playerFile, port);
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
