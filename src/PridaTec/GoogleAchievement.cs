/*
 * Static wrappers that unlock a Google Play Games achievement or open the achievements screen by
 * calling a Java class through Unity's Android bridge, creating and disposing one class handle per
 * call.
 */
using UnityEngine;

namespace PridaTec
{
    public class GoogleAchievement
    {

        const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.GoogleAchievement";

        /// <summary>
        /// AchievementUnlock the specified achievementId.GPG成就触发脚本
        /// </summary>
        /// <param name="achievementId">Achievement identifier.</param>
        public static void AchievementUnlock(string achievementId)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("AchievementUnlock", achievementId);
            }
        }

        public static void ShowAchievements()
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("ShowAchievements");
            }
        }
    }

}
