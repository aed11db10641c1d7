/*
 * Static helpers that report analytics events by calling same-named static methods on a Java class
 * through Unity's Android bridge. Each method builds a new AndroidJavaClass, makes one CallStatic
 * with its arguments in order, and disposes the handle when its using block ends. No state is kept
 * between calls, so they can be made in any order. Every call goes through AndroidJavaClass, so
 * the methods depend on the Android runtime.
 */
using UnityEngine;

namespace PridaTec
{
    public class FirebaseConnector
    {
        const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.FirebaseConnector";

        public static void LogJoinGroupEvent(string groupId)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogJoinGroupEvent", groupId);
            }
        }

        public static void LogLevelUpEvent(string playerId, int level)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // The player id is sent as a string and the level as an int, in that order.
                classType.CallStatic("LogLevelUpEvent", playerId, level);
            }
        }

        public static void LogPostScoreEvent(string playerId, int level, int score)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // Argument order is player id, level, then score, and it must match the Java
                // method's parameter order.
                classType.CallStatic("LogPostScoreEvent", playerId, level, score);
            }
        }

        public static void logSelectConEvent(string contentType, string itemId)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("logSelectConEvent", contentType, itemId);
            }
        }

        //spend 'value' virtual currency called 'virtualName' on 'itemName'
        public static void LogSpendVisualCurEvent(string itemName, string virtualName, long value)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // value is passed as a long, so the Java method must take a long parameter for the
                // call to resolve.
                classType.CallStatic("LogSpendVisualCurEvent", itemName, virtualName, value);
            }
        }

        public static void LogTutorialBeginEvent()
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogTutorialBeginEvent");
            }
        }

        public static void LogTutorialEndEvent()
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogTutorialEndEvent");
            }
        }

        public static void LogUnlockAchivEvent(string achievementId)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogUnlockAchivEvent", achievementId);
            }
        }

        public static void LogCustomEvent(string eventName)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // GameStatistics uses this for named milestones that have no dedicated method.
                classType.CallStatic("LogCustomEvent", eventName);
            }
        }
    }
}
