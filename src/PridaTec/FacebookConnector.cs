/*
 * Singleton MonoBehaviour that forwards Facebook sharing, invites and analytics events to a static
 * Java class through Unity's Android bridge. Each call opens a fresh AndroidJavaClass handle and
 * disposes it when its using block ends. The instance is created lazily as a component on the
 * GameManager's object. CBFbShareSuccess reports a completed share to the server.
 */
using UnityEngine;

namespace PridaTec
{
    public class FacebookConnector : MonoBehaviour
    {
        const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.FacebookConnector";

        private static FacebookConnector _instance; 
        public static FacebookConnector Instance
        {
            get
            {
                if (_instance == null)
                {
                   // Created on first access by adding the component to the GameManager's
                   // GameObject; later accesses reuse the same component.
                   _instance = GameManager.GetSingleton().gameObject.AddComponent<FacebookConnector>();
                }
                return _instance;
            }
        }

        public void FacebookFeed(string feedInfo, string url, string imageUrl)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // The arguments are passed as an explicit object array, which has the same effect
                // as the params form the other calls use.
                classType.CallStatic("FacebookFeed",new object[]{feedInfo, url, imageUrl});
            }
        }

        void CBFbShareSuccess()
        {
            Debug.Log("facebook分享成功");
            // Sends the share message to the server with no payload over the client-to-server
            // session.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgFenXiangGame
                , null, ENetSession.ENS_C2S);
        }

        public void Invite(string appLinkUrl, string previewImageUrl)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("Invite", appLinkUrl, previewImageUrl);
            }
        }

        public void LogPurchase(double money)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogPurchase", money);
            }
        }

        public void LoggerLevel(int level)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LoggerLevel", level);
            }
        }

        public void LoggerTutorial()
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LoggerTutorial");
            }
        }

        public void LogEvent(string sEvent)
        {
            using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                classType.CallStatic("LogEvent", sEvent);
            }
        }
    }
}
