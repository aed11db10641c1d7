using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GameServer;

namespace Game.Tests
{
    // The program as its users run it: the stand-in server on a free loopback port (its web side
    // on another), and the Launcher as a process of its own, fed typed commands. Each run has its
    // own player file, data folder and game.txt (pointing at the server's ports).
    public sealed class GameRun : IDisposable
    {
        public readonly StandInServer Server;
        Process mLauncher;
        readonly string mDir;
        readonly string mRoot;
        readonly StringBuilder mLog = new StringBuilder();

        // changePlayer: what this run's player file differs in from the shipped one (playerFile,
        // the level-20 player unless another is named); changeGameTxt: what its game.txt does.
        public GameRun(Action<PlayerData> changePlayer = null, string playerFile = null, Func<string, string> changeGameTxt = null)
        {
            mDir = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N"));
            string overlay = Path.Combine(mDir, "overlay", "GameData");
            Directory.CreateDirectory(overlay);
            string player = Path.Combine(mDir, "Player.xml");
            File.Copy(playerFile ?? StandInServer.DefaultPlayerFile, player);
            if (changePlayer != null)
            {
                PlayerData data = PlayerData.Load(player);
                changePlayer(data);
                data.Save(player);
            }
            Server = new StandInServer(player, 0, 0);
            Server.Start();

            mRoot = RepoRoot();
            string gameTxt = File.ReadAllText(Path.Combine(mRoot, "Resources", "GameData", "game.txt"));
            gameTxt = Regex.Replace(gameTxt, @"(?m)^port=\d+", "port=" + Server.Port);
            gameTxt = Regex.Replace(gameTxt, @"(?m)^(ServerListUrl|NoticeUrl)=http://127\.0\.0\.1:\d+", "$1=http://127.0.0.1:" + Server.WebPort);
            File.WriteAllText(Path.Combine(overlay, "game.txt"), changeGameTxt != null ? changeGameTxt(gameTxt) : gameTxt);
            StartLauncher();
        }

        // Quits the game and starts it again, as a user does before a new login; the server and
        // the data folder stay.
        public void Restart()
        {
            Quit();
            StartLauncher();
        }

        void StartLauncher()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = mDir,
            };
            foreach (string arg in new[] { LauncherDll(mRoot), "--resources", Path.Combine(mRoot, "Resources"),
                "--data", Path.Combine(mDir, "data"), "--overlay", Path.Combine(mDir, "overlay"), "--frame-ms", "5" })
                start.ArgumentList.Add(arg);
            mLauncher = Process.Start(start);
            mLauncher.ErrorDataReceived += (sender, e) => { lock (mLog) mLog.AppendLine(e.Data); };
            mLauncher.BeginErrorReadLine();
            ReadToPrompt();
        }

        // The new player who still has the opening story and the first guide line to see.
        public static string NewPlayerFile
        {
            get { return Path.Combine(RepoRoot(), "stubs", "GameServer", "NewPlayer.xml"); }
        }

        // The game's own log so far (standard error), for failure messages.
        public string Log
        {
            get { lock (mLog) return mLog.ToString(); }
        }

        // Types one command and returns what it printed. A click, type, press, release or drag that
        // the Launcher reports as not delivered fails the test.
        public string Do(string command)
        {
            mLauncher.StandardInput.WriteLine(command);
            mLauncher.StandardInput.Flush();
            string output = ReadToPrompt();
            if (output.StartsWith("not delivered: ") || output.Contains("\nnot delivered: "))
                throw new InvalidOperationException(command + "\n" + output);
            return output;
        }

        // Runs frames until the screen shows the text (or gives up after maxFrames), and returns
        // that screen. Three frames more run after it, as the game binds a screen's buttons two
        // frames after showing it, so a click that follows is taken.
        public string Until(string text, int maxFrames = 1800)
        {
            return Until(ui => ui.Contains(text), maxFrames);
        }

        // The same, until the screen no longer shows the text.
        public string UntilGone(string text, int maxFrames = 1800)
        {
            return Until(ui => !ui.Contains(text), maxFrames);
        }

        string Until(Func<string, bool> reached, int maxFrames)
        {
            string ui = Do("ui");
            for (int frames = 0; frames < maxFrames && !reached(ui); frames += 10)
            {
                Do("frames 10");
                ui = Do("ui");
            }
            Do("frames 3");
            return ui;
        }

        public const string LoginWindow = "\"UI Root (2D)(Clone)/G|u|i|d|e|E|x|c|l|u|d|eLoginWindow/denglujiemian/1_3/";

        // Logs in with a typed account and password, as a user does, and waits for the main city
        // to take clicks.
        public string LogIn(string account = "tester", string password = "secret")
        {
            Until("LoginWindow/denglujiemian/1_3/Submit");
            Do("type " + LoginWindow + "Name\" " + account);
            Do("type " + LoginWindow + "Password\" " + password);
            Do("click " + LoginWindow + "Submit\"");
            Until("WanJiaMianBan/NameLabel");
            // The server pushes its waiting offer as the hall opens, and the hall shows it unless a
            // story plays: a walk that a hall button starts before it comes is stopped when it shows.
            if (Server.Data.TuiSong != null && Server.Data.TuiSong.ID != 0)
                Until(ui => ui.Contains("NewActLiBaoTuiSong/") || ui.Contains("UI Root (2D)_Movie(Clone)"), 1800);
            // The hall binds its buttons a couple of frames after it shows.
            Do("frames 5");
            return Do("ui");
        }

        string ReadToPrompt()
        {
            StringBuilder output = new StringBuilder();
            StreamReader reader = mLauncher.StandardOutput;
            while (true)
            {
                int c = reader.Read();
                if (c < 0) throw new InvalidOperationException("the Launcher stopped:\n" + output + "\n" + Log);
                output.Append((char)c);
                int n = output.Length;
                if (n >= 2 && output[n - 2] == '>' && output[n - 1] == ' ' && (n == 2 || output[n - 3] == '\n'))
                    return output.ToString(0, n - 2);
            }
        }

        static string RepoRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return d.FullName;
            throw new DirectoryNotFoundException("Game.sln");
        }

        // The Launcher's own build output, beside the test's (same configuration).
        static string LauncherDll(string root)
        {
            string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            return Path.Combine(root, "Launcher", "bin", configuration, "net10.0", "Launcher.dll");
        }

        void Quit()
        {
            try
            {
                if (!mLauncher.HasExited)
                {
                    mLauncher.StandardInput.WriteLine("quit");
                    if (!mLauncher.WaitForExit(5000)) mLauncher.Kill(true);
                }
            }
            catch (InvalidOperationException) { }
        }

        public void Dispose()
        {
            Quit();
            Server.Stop();
            try { Directory.Delete(mDir, true); } catch (IOException) { }
        }
    }
}
