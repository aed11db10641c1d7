// Starts the game as Unity's player did: the boot scene, then frames, driven by typed commands
// from standard input, one a line. Options: --data DIR (where persistent data and PlayerPrefs
// go), --resources DIR (the Resources folder, found by walking up from here when not given),
// --overlay DIR (text assets read before the Resources folder's, such as a GameData/game.txt
// pointing at another port), --frame-ms N (wall-clock milliseconds a frame lasts at least; 33).
using System;
using UnityEngine;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") Application.DataRoot = args[i + 1];
                else if (args[i] == "--resources") Resources.Root = args[i + 1];
                else if (args[i] == "--overlay") Resources.Overlay = args[i + 1];
                else if (args[i] == "--frame-ms") Host.FrameMilliseconds = int.Parse(args[i + 1]);
            }
            Host.BuildBootScene();
            string line;
            Prompt();
            while ((line = Console.ReadLine()) != null)
            {
                if (!Host.Execute(line, Console.Out)) break;
                Prompt();
            }
            return 0;
        }

        // Ready for the next command (the game's own log goes to standard error).
        static void Prompt()
        {
            Console.Out.Write("> ");
            Console.Out.Flush();
        }
    }
}
