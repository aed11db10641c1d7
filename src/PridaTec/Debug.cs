/*
 * A static logging front end over UnityEngine.Debug. Every public logging method carries
 * Conditional("DEBUG_LOG"), so calls to them are compiled away unless that symbol is defined.
 * LogError groups calls by a key built from the first four stack frames. It prints the full frame
 * list, and sends it to the crash reporter, only the first time a key is seen. Later calls with
 * the same key print just the message.
 */
using System.Diagnostics;
using System.Reflection;
using UnityEngine;

using System;
using System.Collections.Generic;

using PridaTec;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using StackTrace = System.Diagnostics.StackTrace;

namespace PridaTec
{
    public static class Debug
    {
        public static void ThreadLog(Type type)
        {
        }

        public static void DoThreadLog()
        {
        }

        /// <summary>
        /// Call-site keys seen by LogError. It gains one entry per new key and is never cleared
        /// here.
        /// </summary>
        private static HashSet<string> ErrorValue = new HashSet<string>();

        public static string ErorrProtobufMs
        {
            get
            {
                return "";
            }
        }

        public static float ErorrProtobufMsTime
        {
            get
            {
                return 0;
            }
        }

        [Conditional("DEBUG_LOG")]
        public static void Log(System.Object msg)
        {
        }

        [Conditional("DEBUG_LOG")]
        public static void LogWarning(System.Object msg)
        {
        }

        [Conditional("DEBUG_LOG")]
        public static void LogError(System.Object msg)
        {
            string strDetail = "";
            string baseStack = "";

            // Frame 0 is LogError itself. The key joins the method names of frames 0 to 3 with no
            // separator, so two call sites with the same four names share a key.
            StackTrace st1 = new StackTrace(true);
            for (int i = 0; i < st1.FrameCount; i++)
            {
                string str1 = st1.GetFrame(i).GetMethod().Name;
                if (i >= 4)
                {
                    break;
                }
                baseStack += str1;
            }

            // Repeat call site: only the message is printed, with no stack and no report.
            if (ErrorValue.Contains(baseStack))
            {
                UnityEngine.Debug.LogError(msg.ToString());
                return;
            }
            else
            {
                ErrorValue.Add(baseStack);
            }

            for (int i = 0; i < st1.FrameCount; i++)
            {
                string str1 = st1.GetFrame(i).GetMethod().Name;
                strDetail += str1 + "\n";
            }
            string strCheteye = msg.ToString() + "\nDetailStack : \n" + strDetail;
            // Count already includes the key just added, so only the first 49 distinct keys are
            // reported. The 50th gives Count 50, which fails the test. Local printing still
            // happens for every key.
            if (ErrorValue.Count < 50)
            {
                global::Crasheye.SendScriptException("LogError", strCheteye, "");
            }
            UnityEngine.Debug.LogError(strCheteye);
        }

        [Conditional("DEBUG_LOG")]
        public static void LogException(System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }

        [Conditional("DEBUG_LOG")]
        public static void Assert(bool condition)
        {
            UnityEngine.Debug.Assert(condition);
        }
    }
}
