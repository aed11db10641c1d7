/*
 * Bridges game code to one static Java class through AndroidJavaClass, and skips every SDK call
 * when running in the Windows or macOS editor. Init reads key/value settings from GetSdkInfo into
 * static fields and sets LoginSystem's SdkId. The public login, role, logout, exit, account and
 * payment methods each forward to a Java static method through the two callSdkApi overloads.
 * Strings passed between the two sides use one format: SplitStringToDic parses it and
 * CreateParamByHashMap builds it. A GooglePlay payment result is kept in mInfo and resent every
 * five seconds from Update until the server reply handler, registered in Start and removed in
 * OnDestroy, clears it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using NetProto;

namespace PridaTec
{
    //特化实现的安卓端U3D-Java桥接示范.
    //.请参考http://answers.unity3d.com/questions/387125/sample-android-plugin-project-with-jar-library-for.html(for U3D4).
    //.拷贝模版工程(StandAloneDemo)内所有文件至你的U3D工程,然后按照下面的介绍对应新书你的U3D工程：
    //.重写工程名:
    //.com.obvatra.customconnector
    //.重写覆盖 Main-Controller/HelloWorld.java
    //.调整更改其他函数
    public class AndroidSdkConnector : MonoBehaviour
    {
        /// <summary>
        /// Fully qualified Java class name; each callSdkApi call creates a new AndroidJavaClass for
        /// it and disposes it when the call returns.
        /// </summary>
        private const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.Connector";
        //当前sdk的名字
        public static string g_SdkName = "";

        /// <summary>
        /// Set in Init only when the SDK name is not "NONE" and the key is present; otherwise they
        /// keep the empty string.
        /// </summary>
        private static string g_CpId = "";
        private static string g_GameId = "";
        private static string g_AppId = "";
        private static string g_AppKey = "";
        /// <summary>
        /// Init sets these true when the key merely exists in GetSdkInfo, whatever its value;
        /// nothing in this class sets them back to false.
        /// </summary>
        public static bool isCanShowUserCenter = false;
        public static bool isCanLogout = false;
        /// <summary>
        /// When true, StartLogin returns at once. CBDidLogout clears it and sets it again only when
        /// the logout result has ignoreLogin equal to "1".
        /// </summary>
        public bool ignoreLogin = false;

        /// <summary>
        /// Pending GooglePlay payment message. While it is non-null, Update resends it;
        /// GiveGooglePayInfoRet sets it back to null.
        /// </summary>
        private CCMsgGiveGooglePayInfo mInfo = null;
        /// <summary>
        /// Unscaled seconds since mInfo was last sent; reset to zero on each send.
        /// </summary>
        private float fTime = 0f;
        /// <summary>
        /// Pairs are split by "#&amp;#and#&amp;#" and key from value by "#=#equal#=#". For example,
        /// "SdkName#=#equal#=#NONE#&amp;#and#&amp;#CpId#=#equal#=#7" gives SdkName=NONE and CpId=7.
        /// An empty input returns an empty dictionary.
        /// </summary>
        private static Dictionary<string, string> SplitStringToDic(string result)
        {
            Dictionary<string, string> tmpDict = new Dictionary<string, string>();

            if (result != "")
            {
                string[] keyvalue = result.Split(new string[] { "#&#and#&#" }, StringSplitOptions.None);

                for (int i = 0; i < keyvalue.Length; ++i)
                {
                    string[] dataSingle = keyvalue[i].Split(new string[] { "#=#equal#=#" }, StringSplitOptions.None);

                    // A piece that does not split into exactly two parts is dropped, for example
                    // one with no separator or one whose value contains the separator again.
                    if (dataSingle.Length == 2)
                    {
                        // Add throws ArgumentException if the same key appears twice in one
                        // string.
                        tmpDict.Add(dataSingle[0], dataSingle[1]);
                    }
                }
            }

            return tmpDict;
        }

        // Use this for initialization
        void Start()
        {
            // Routes the server's GiveGooglePayInfo reply to GiveGooglePayInfoRet, with the
            // message decoded as CCMsgGiveGooglePayInfo_Ret.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGiveGooglePayInfo_Ret, GiveGooglePayInfoRet, typeof(CCMsgGiveGooglePayInfo_Ret));
        }

        void OnDestroy()
        {
            // Removes the handler registered in Start, so no reply is delivered to a destroyed
            // component.
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgGiveGooglePayInfo_Ret);
        }

        public void Init()
        {
            // Java calls are made only outside the Windows and macOS editors; in the editor Init
            // leaves every static field unchanged.
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                Dictionary<string, string> sdkInfoDict = SplitStringToDic(callSdkApi<string>("GetSdkInfo"));
                // Read with the indexer, so a GetSdkInfo result without SdkName throws
                // KeyNotFoundException before any other field is set.
                g_SdkName = sdkInfoDict["SdkName"];
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkId = Singleton<SdkInfoProperty>.GetSingleton().GetSDKId(g_SdkName);
                if (g_SdkName != "NONE")
                {                    
                    if (sdkInfoDict.ContainsKey("CpId"))
                    {
                        g_CpId = sdkInfoDict["CpId"];
                    }

                    if (sdkInfoDict.ContainsKey("GameId"))
                    {
                        g_GameId = sdkInfoDict["GameId"];
                    }

                    if (sdkInfoDict.ContainsKey("AppId"))
                    {
                        g_AppId = sdkInfoDict["AppId"];
                    }

                    if (sdkInfoDict.ContainsKey("AppKey"))
                    {
                        g_AppKey = sdkInfoDict["AppKey"];
                    }


                    if (sdkInfoDict.ContainsKey("UserCenter"))
                    {
                        isCanShowUserCenter = true;
                    }

                    if (sdkInfoDict.ContainsKey("CanLogout"))
                    {
                        isCanLogout = true;
                    }
                }

                // The UC_ANDROID SDK also forces the screen to landscape-right.
                if (g_SdkName == "UC_ANDROID")
                {
                    Screen.orientation = ScreenOrientation.LandscapeRight;
                }
            }
        }

        /// <summary>
        /// Polls IsInitFinished once per frame, which is one Java call per frame, until it returns
        /// true. It then waits for the end of the frame before calling OpenLogin.
        /// </summary>
        IEnumerator Login()
        {
            while (!callSdkApi<bool>("IsInitFinished"))
            {
                yield return null;
            }

            //wait for several frame to make sure U3D do not hold lock anymore.
            yield return new WaitForEndOfFrame();

            callSdkApi("OpenLogin");

            Debug.Log("U3DSDK Login");
        }

        //由游戏调用（一般在login界面开始登陆时调用）
        public void StartLogin()
        {
            if (ignoreLogin)
                return;
            //ios登陆和安卓不一样，ios的登陆是调用设置中的登陆框来实现
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                Debug.Log("U3DSDK StartLogin");

                // Each call starts a new coroutine, so two calls before the first finishes lead to
                // OpenLogin being called twice.
                StartCoroutine(Login());
            }
        }

        //进入游戏调用
        public void GameRoleInfo(string playerid, string playername, string playerlevel, string userParam1 = "")
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                // Arguments are passed as strings in this order, and the Java method must accept
                // that signature.
                callSdkApi("GameRoleInfo", playerid, playername, playerlevel, userParam1);
            }
        }
        //登陆成功之后调用
        public void GameLoginSuccess(string account, string severId, string severName, string userParam1 = "", string userParam2 = "")
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("GameLoginSuccess", account, severId, severName, userParam1, userParam2);
            }
        }

        //开始登出
        public void StartLogout()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("Logout");
                Debug.Log("U3DSDK StartLogout");
            }
        }

        //在Escape按键退出前调用
        public void OnEscape()
        {			
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("OnExit");
                Debug.Log("U3DSDK Exit");
            }
        }	
        
        public void SwitchAccount()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("SwitchAccount");
                Debug.Log("U3DSDK SwitchAccount");
            }	
        }
		
        public bool IsLogined()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                return callSdkApi<bool>("IsLogin");
            }
            // In the editor this reports not logged in, and the two getters below return empty
            // strings.
            return false;
        }

        public string GetUserId()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                return callSdkApi<string>("GetUserId");
            }
            return "";
        }
		
        public string GetUserName()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                return callSdkApi<string>("GetUserName");
            }
            return "";
        }

        public void ShowUserCenter()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("ShowUserCenter");
            }
        }
        //======================================================================================================

        public void PayStartOrder(string orderId, string productName, double productPrice, string userParam1 = "", string userParam2 = "")
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                // productPrice is boxed as a double, so the Java PayStartOrder must take a double
                // in that position.
                callSdkApi("PayStartOrder", orderId, productName, productPrice, userParam1, userParam2);
            }
        }

        public void PayCheckOrder(string orderId)
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                callSdkApi("PayCheckOrder", orderId);
            }
        }
        //======================================================================================================

        public Dictionary<string, string> GetPayParams()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                return SplitStringToDic(callSdkApi<string>("GetPayParams"));
            }

            // The editor gets an empty dictionary, so callers that index keys such as openId will
            // throw there.
            return new Dictionary<string, string>(0);
        }

        //--------------------------------------------------------------------------
        //======================================================================================================
        //以下是$$$程序$$$提供的 接口方法
        //======================================================================================================
        //

        //Callback
        private void CBUserLoginSuccess(string result)
        {
            // A missing uid or token becomes an empty string, and a missing pwd becomes "0".
            Dictionary<string, string> userInfo = SplitStringToDic(result);

            Debug.Log("U3D Login Success");
            string uid = userInfo.ContainsKey("uid") ? userInfo["uid"] : "";
            string pwd = userInfo.ContainsKey("pwd") ? userInfo["pwd"] : "0";
            string token = userInfo.ContainsKey("token") ? userInfo["token"] : "";

            Debug.Log("token is empty:" + string.IsNullOrEmpty(token));

            // An empty token with a real SDK is only logged as an exception; the credentials are
            // still stored below.
            if (string.IsNullOrEmpty(token) && g_SdkName != "NONE")
            {
                UnityEngine.Debug.LogException(new Exception("empty token login"));
            }

            // Reads SdkName again and recomputes SdkId before storing credentials, so both reflect
            // the SDK at login rather than at Init.
            g_SdkName = SplitStringToDic(callSdkApi<string>("GetSdkInfo"))["SdkName"];
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkId = Singleton<SdkInfoProperty>.GetSingleton().GetSDKId(g_SdkName);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount = uid;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserPassword = pwd;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkToKen = token;
        }
        public bool GiveGooglePayInfoRet(object inputStream)
        {
            // Clearing mInfo first stops Update's resend even if a later line throws.
            mInfo = null;

            CCMsgGiveGooglePayInfo_Ret ret = inputStream as CCMsgGiveGooglePayInfo_Ret;

            PayCheckOrder(ret.payId);

            string[] strArr = ret.payId.Split('|');
            AppsFlyerConnector.TrackPurchase(strArr[0], strArr[1], "USD");
            FacebookConnector.Instance.LogPurchase(Convert.ToDouble(strArr[1]));

            return true;
        }

        void Update()
        {
            // Resending happens only while a payment is pending and the SDK name contains
            // "GooglePlay".
            if (mInfo != null && g_SdkName.Contains("GooglePlay"))
            {
                fTime += Time.unscaledDeltaTime;

                // Unscaled time keeps the five-second interval when Time.timeScale is zero. At 60
                // fps this is about 300 frames per resend.
                if (fTime >= 5)
                {     
                    fTime = 0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGiveGooglePayInfo, mInfo, ENetSession.ENS_C2S);
                }
            }
        }
           

        //debug
        private void CBLog(string log)
        {
            Debug.Log(log);
        }

        //支付结果回调
        private void CBPayOrderResult(string result)
        {
            // orderId and isSuccess are read with the indexer, so both keys must be present. Any
            // isSuccess value other than "YES" does nothing.
            Dictionary<string, string> dict = SplitStringToDic(result);

            string orderId = dict["orderId"];
            
            
            if (dict["isSuccess"] == "YES")
            {
                if (g_SdkName.Contains("YINGYONGBAO") || g_SdkName.Contains("YSDK_QQ_Android") || g_SdkName.Contains("YSDK_WX_Android"))
                {
                    Debug.Log("CBPayOrderResult");

                    // Pay parameters come from the AndroidSdkConnector component on GameManager
                    // rather than from this instance. The five keys must all be present or the
                    // indexer throws.
                    Dictionary<string, string> sdkParamsDict = GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().GetPayParams();

                    CCMsgGiveQQPayInfo req = new CCMsgGiveQQPayInfo();
                    req.openid = sdkParamsDict["openId"];
                    req.openkey = sdkParamsDict["openKey"];
                    req.pay_token = sdkParamsDict["payToken"];
                    req.pf = sdkParamsDict["pf"];
                    req.pfkey = sdkParamsDict["pfKey"];
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGiveQQPayInfo, req, ENetSession.ENS_C2S);
                }
                else if (g_SdkName.Contains("GooglePlay"))
                {
                    string verify = dict["verify"];

                    // Stores the message for Update and resets the timer. It is sent once now,
                    // then every five seconds until the server replies.
                    mInfo = new CCMsgGiveGooglePayInfo();
                    mInfo.payId = orderId;
                    mInfo.verify = verify;
                    fTime = 0;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGiveGooglePayInfo, mInfo, ENetSession.ENS_C2S);
                }
            }
        }
        
        //没有调用此方法必须调用callback通知支付方支付结果
        private void CBCheckOrderResult(string result)
        {
            SplitStringToDic(result);
        }

        private void CBDidLogout(string result)
        {
            // Cleared before parsing, so a logout result without ignoreLogin=1 always re-enables
            // StartLogin.
            ignoreLogin = false;
            Dictionary<string, string> dict = SplitStringToDic(result);
            if (dict.ContainsKey("ignoreLogin"))
            {
                string iValue = dict["ignoreLogin"];
                if (iValue == "1")
                {
                    ignoreLogin = true;
                }
            }

            //ChannelSdk清空UserSys
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount = "";
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserPassword = "";
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkToKen = "";

            // The default state is entered only when the game is not already in the login state,
            // so a logout at the login screen does not restart it.
            if (Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType() != GameStateType.GS_Login)
                Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
        }
        
        private void CBExit()
        {
            // Notifications are pushed before Application.Quit.
            FixedNotificationManager.PushAllNotification();
            Application.Quit();
        }

        private void CBViewIn()
        {
            Debug.Log("SDK ViewIn!");
        }

        private void CBViewOut()
        {
            Debug.Log("SDK ViewOut!");
        }

        /// <summary>
        /// Used for Java methods whose result is not needed; args are passed through unchanged to
        /// CallStatic.
        /// </summary>
        private void callSdkApi(string apiName, params object[] args)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                Debug.Log("callSdkApi " + apiName);
                jc.CallStatic(apiName, args);
            }
        }

        /// <summary>
        /// Returns the Java static method's result, converted by AndroidJavaClass to ReturnType
        /// (bool and string are used here).
        /// </summary>
        private ReturnType callSdkApi<ReturnType>(string apiName, params object[] args)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                Debug.Log("callSdkApi<ReturnType> " + apiName);
                return jc.CallStatic<ReturnType>(apiName, args);
            }
        }

        /// <summary>
        /// Builds the format that SplitStringToDic reads. For example, {a:1, b:2} gives
        /// "a#=#equal#=#1#&amp;#and#&amp;#b#=#equal#=#2". Pair order follows the dictionary's
        /// enumeration, and a null or empty dictionary gives "".
        /// </summary>
        public static string CreateParamByHashMap(Dictionary<string, string> paramDict)
        {
            string paramStr = "";

            if (paramDict != null)
            {
                foreach (var key in paramDict.Keys)
                {
                    if (paramStr.Length == 0)
                    {
                        paramStr += key + "#=#equal#=#" + paramDict[key];
                    }
                    else
                    {
                        paramStr += "#&#and#&#" + key + "#=#equal#=#" + paramDict[key];
                    }
                }
            }

            return paramStr;
        }
    }
}
