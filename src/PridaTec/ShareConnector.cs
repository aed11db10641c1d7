/*
 * Shares images, screenshots or web links to WeChat through a Java class called via Unity's
 * Android bridge. Image sharing expects the file under persistentDataPath; if it is missing, a
 * coroutine run on GameManager copies it from streamingAssets first and then shares. Screen
 * sharing waits for the end of the frame, reads the screen into a PNG in the temporary cache, and
 * shares that path. In the editor the bridge calls are skipped and return false. CBShareSuccess
 * reports a completed share to the server.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class ShareConnector : MonoBehaviour
    {
        /// <summary>  
        /// 分享到微信  
        /// </summary>  
        /// <param name="desc">分享的文本内容</param>  
        /// <param name="image">分享的图片</param>   
        const string SDK_JAVA_CLASS = "com.obvatra.share.ShareConnector";
        public static void ShareImage(string desc, string image, int targetScene)
        {
            // Location of the cached copy, reused by later shares of the same image name.
            string path = string.Format("{0}/{1}", Application.persistentDataPath, image);

            if(!File.Exists(path))
            {
                // The copy runs asynchronously, so this returns before the share happens.
                GameManager.GetSingleton().StartCoroutine(CopyAndShareImageImp(desc, image, targetScene));
            }
            else
            {
                ShareToWeiXin(desc, path, targetScene);
            }      
        }

        static IEnumerator CopyAndShareImageImp(string desc, string image, int targetScene)
        {
            string path = string.Format("{0}/{1}", Application.persistentDataPath, image);
            string oriPath = string.Format("{0}/{1}",Application.streamingAssetsPath, image);

            // WWW is used because streamingAssets on Android sits inside the APK and cannot be
            // read with File APIs.
            WWW www = new WWW(oriPath);
            yield return www;

            // A load error is only logged; the write and the share still proceed.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("加载错误:" + www.error);
            }

            if (www.isDone)
            {
                // Writing to persistentDataPath lets the next ShareImage for this image skip the
                // copy.
                File.WriteAllBytes(path, www.bytes);
            }

            ShareToWeiXin(desc, path, targetScene);
        }

        /// <summary>  
        /// 截屏分享  
        /// </summary>  
        /// <param name="desc">分享时的文本</param>  
        /// <param name="targetScene">分享到那个平台:1微信好友,2朋友圈</param>  
        public static void ShareScreen(string desc, int targetScene = 1)
        {
            GameManager.GetSingleton().StartCoroutine(ShareScreenImp(desc, targetScene));
        }

        static IEnumerator ShareScreenImp(string desc, int targetScene = 1)
        {
            // ReadPixels must run after rendering has finished, which is why the coroutine waits
            // for the end of the frame.
            yield return new WaitForEndOfFrame();

            try
            {
                int width = Screen.width;
                int height = Screen.height;
                //创建2d贴图用来接受屏幕剪裁  
                Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
                // Reads the whole screen into the texture, starting at its origin.
                tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, true);

                // The PNG bytes are taken before Compress, so compression does not affect the
                // saved image.
                byte[] bytes = tex.EncodeToPNG();
                tex.Compress(false);
                tex.Apply();
                Object.Destroy(tex);

                // The file name is fixed, so each screenshot overwrites the previous one.
                string fullPath = Application.temporaryCachePath + "/ScreenShort.png";

                //保存到一个文件  
                File.WriteAllBytes(fullPath, bytes);
                ShareToWeiXin(desc, fullPath, targetScene);
            }
            catch (System.Exception ex)
            {
                // Any capture or write failure is logged and the share is skipped.
                Debug.Log("CaptureScreen Error:" + ex);
            }
        }

        /// <summary>  
        /// 微信分享图片  
        /// </summary>  
        /// <param name="desc">分享的文本</param>  
        /// <param name="image">分享的图片的地址</param>  
        /// <param name="targetScene">分享到的平台:1微信好友,2朋友圈</param>  
        public static bool ShareToWeiXin(string desc, string image, int targetScene)
        {
            bool result = false;
            // Editor platforms return false without calling Java; every other platform goes
            // through AndroidJavaClass.
            if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            {
                using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
                {
                    // Returns the Java method's boolean result.
                    result = classType.CallStatic<bool>("ShareToWeiXin", desc, image, targetScene);
                }
            }
            else
            {
                return false;
            }
            return result;
        }

        public static bool ShareWebToWeiXin(string url, string title, string desc, string image, int targetScene)
        {
            bool result = false;
            if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            {
                using (AndroidJavaClass classType = new AndroidJavaClass(SDK_JAVA_CLASS))
                {
                    // Argument order is url, title, desc, image, then targetScene, and it must
                    // match the Java method's parameters.
                    result = classType.CallStatic<bool>("ShareWebToWeiXin", url, title, desc, image, targetScene);
                }
            }
            else
            {
                return false;
            }
            return result;
        }

        
        public void CBShareSuccess()
        {            
            // Sends the same share notification to the server as FacebookConnector's share
            // callback.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgFenXiangGame
                        ,null, ENetSession.ENS_C2S);
        }       
    }
}
