// Stand-in for the Unity engine (UnityEngine.Application, RuntimePlatform). The platform is a desktop
// editor run, so the mobile SDK branches stay off. The data folders all lie under one root, which
// the host may set (default: "AppData" under the current directory).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string sRoot;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        // The folder under which dataPath, persistentDataPath, streamingAssetsPath and
        // temporaryCachePath lie (each made on first use).
        public static string DataRoot
        {
            get { return sRoot ?? (sRoot = Path.Combine(Directory.GetCurrentDirectory(), "AppData")); }
            set { sRoot = value; }
        }

        static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return true; } }

        public static string dataPath { get { return Folder("Data"); } }

        public static string persistentDataPath { get { return Folder("Persistent"); } }

        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }

        public static string temporaryCachePath { get { return Folder("Temp"); } }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { }

        // Asks the host to stop; OnApplicationQuit goes out at the end of the frame.
        public static void Quit() { EngineLoop.QuitRequested = true; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback threaded = logMessageReceivedThreaded;
            LogCallback main = logMessageReceived;
            try
            {
                if (threaded != null) threaded(condition, stackTrace, type);
                if (main != null) main(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("log listener failed: " + e.Message);
            }
        }
    }
}
