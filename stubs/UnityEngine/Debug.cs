// Stand-in for the Unity engine (UnityEngine.Debug): messages go to the console (errors to standard
// error) and to Application's log listeners.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }

        /// <summary>
        /// The context argument is ignored here and in the other context overloads, unlike Unity,
        /// whose console uses it to point at that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }

        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }

        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }

        public static void LogError(object message) { Write(LogType.Error, message, null); }

        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }

        public static void LogException(Exception exception)
        {
            // The causes follow the trace, as the editor's console shows them.
            string stackTrace = exception.StackTrace;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                stackTrace += "\n---> " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, stackTrace);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        static void Write(LogType type, object message, string stackTrace)
        {
            string messageText = message != null ? message.ToString() : "Null";
            if (stackTrace == null) stackTrace = "";
            if (type == LogType.Log) Console.Error.WriteLine(messageText);
            else Console.Error.WriteLine(type + ": " + messageText + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            Application.RaiseLog(messageText, stackTrace, type);
        }
    }
}
