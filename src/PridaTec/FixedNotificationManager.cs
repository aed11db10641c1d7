using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Local notifications at fixed times, handed to the phone's notification centre when the game
    /// goes to the background or quits. GameManager adds it once the game has started.
    /// </summary>
    public class FixedNotificationManager : MonoBehaviour
    {
        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                PushAllNotification();
            }
        }

        /// <summary>
        /// The client carries no notification list and a desktop run has no notification centre,
        /// so nothing is scheduled.
        /// </summary>
        public static void PushAllNotification()
        {
        }
    }
}
