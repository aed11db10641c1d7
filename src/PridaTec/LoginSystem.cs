using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.IO;

using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 登陆系统UI控制类
    /// </summary>
    public class LoginSystem : BaseUI
	{
        /// <summary>
        /// 账户声明
        /// </summary>
        #region Account
	    
	    public string UserAccount;
        public string UserPassword;
	    private string mToken = "";
        #endregion

        /// <summary>
        /// 服务器
        /// </summary>
        #region SERVER

        public static bool mChoiceServerLogin = false;

	    public static List<ServerInfo> ServerInfoList = new List<ServerInfo>();

        private WWW mWWWServerList;

        private string mServerListXMLData;

        public static NetProto.CCMsg_RequestAccountQoneInfo_Ret sAccountQoneInfo = null;	

        /// <summary>
		/// 重新下载服务器列表
		/// </summary>
		private bool mDownLoadTryAgain;
	    #endregion

        /// <summary>
        /// SDK账户ID
        /// </summary>
        #region SDK
	    
	    public string SdkToKen
	    {
	        set { mToken = value; }
	    }
	    /// <summary>
	    /// SDK编号
	    /// </summary>
	    private int mSdkNumber;

	    /// <summary>
        /// SDK账号ID
        /// </summary>
        public int SdkId
        {
            get { return mSdkNumber; }
            set { mSdkNumber = value; }
        }

        #endregion
	
	    /// <summary>
        /// 获得游戏账户名
        /// </summary>
        public string GameUserAccount
        {
            get { return mSdkNumber.ToString() + "_" + UserAccount; }
        }
	
		#region 层级
	    //登陆界面层级
		private string mLoginWindowUIName = "LoginWindow";
	    private string mNameUIName = "denglujiemian/1_3/Name";
	    private string mPasswordUIName = "denglujiemian/1_3/Password";
	    private string mServerChoice = "denglujiemian/1_3/ServerChoice";
	    private string mCurServer = ("denglujiemian/1_3/ServerChoice/ServerText");
	    private string mSubmitUIName = "denglujiemian/1_3/Submit";
	    private string mWaitServerList = "denglujiemian/WaitServerList";
	    private string mWaitLogin = "denglujiemian/WaitLogin";
	    private string mErrorUIName = "denglujiemian/1_3/Error";
	    private string mLogoutName = "denglujiemian/1_3/Logout";
        private string mUserCenter = "denglujiemian/1_3/UserCenter";
	    
	    //语言选择
	    private string mLanguageUIName = "Language";
	    private string mLanguageChioceUIName = "LanguagePanel";
	    private string mSimplifiedCNUIName = "LanguagePanel/BackGround/Scroll View/Table/Simple";
	    private string mTraditionCNUIName = "LanguagePanel/BackGround/Scroll View/Table/Tradition";
	    private string mWindowTiShiPanelUIName = "TiShiPanel";
	    private string mWindowQueRenUIName = "TiShiPanel/QueRen";
	    private string mWindowCloseUIName = "TiShiPanel/Close";
	    private string mLanguageKeyUIName = "Language/LanguageKey";
	    private string mSimplifiedCNLabelUIName = "LanguagePanel/BackGround/Scroll View/Table/Simple/Label";
	    private string mTraditionCNLabelUIName = "LanguagePanel/BackGround/Scroll View/Table/Tradition/Label";
		
		public bool mShow_nonsdk_pwd_dlg;
		
		private GameObject mBeiJingModel;

        private string mVersion = "view/banbeng";
		#endregion
		#region 其它成员
	    private EventReceiver mEventHandle;

	    /// <summary>
	    /// 账号输入框
	    /// </summary>
	    private UIInput mAccountName;

	    /// <summary>
	    /// 密码输入框
	    /// </summary>
	    private UIInput mAccountPassword;

	    /// <summary>
	    /// 错误标签
	    /// </summary>
	    private UILabel mError;

	    /// <summary>
	    /// 提交按钮
	    /// </summary>
	    private UIButton mSubmitButton;
	    
	    /// <summary>
	    /// 语言选择按钮
	    /// </summary>
	    private UIButton mLanguageButton;
	    
	    /// <summary>
	    /// 语言选择面板
	    /// </summary>
	    private UIPanel mLanguageChiocePanel;
	    
	    /// <summary>
	    /// 简体中文
	    /// </summary>
	    private UISprite mSimplifiedCNSprite;

	    /// <summary>
	    /// 繁体中文
	    /// </summary>
	    private UISprite mTraditionCNSprite;
	    
	    /// <summary>
	    /// 提示面板
	    /// </summary>
	    private UIButton mWindowQueRenButton;
	    private UIButton mWindowCloseButton;
	    private UIPanel mWindowTiShiPanel;

		/// <summary>
	    /// 语言选择标签
	    /// </summary>
	    private UILabel mLanguageKeyLabel;

	    /// <summary>
	    /// 简体中文标签
	    /// </summary>
	    private UILabel mSimplifiedCNLabel;
	    
	    /// <summary>
	    /// 繁体中文标签
	    /// </summary>
	    private UILabel mTraditonCNLabel;
	    
	    /// <summary>
	    /// 摄像机变换
	    /// </summary>
	    private CameraChangeMoudle mCameraChangeMoudle;

		/// <summary>
		/// 是否提交账户验证过
		/// </summary>
		private bool mIsSubmit;

        /// <summary>
        /// 是否进行了初始化操作
        /// </summary>
        private bool mIsRecordId = true;
        
        /// <summary>
        /// 服务器列表的URL路径
        /// </summary>
        private string mServerListUrl = "";
	    #endregion

	    /// <summary>
	    /// 账户登陆实现
	    /// </summary>
	    #region AccountLogin

	    /// <summary>
		/// 开启登陆界面
		/// </summary>
		public override void Init()
        {
            mEventHandle = new EventReceiver(onEvent);
            mEventHandle.RegisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);
            mEventHandle.RegisterEvent(EEventName.EN_NET_CONNECT_ERROR);
            mEventHandle.RegisterEvent(EEventName.EN_NET_CLOESED);
            mEventHandle.RegisterEvent(EEventName.EN_NET_ERROR);
            mEventHandle.RegisterEvent(EEventName.EN_NET_CLOSED_BY_SERVER);
            mEventHandle.RegisterEvent(EEventName.EN_CURSEL_SERVERINFO_ITEM_REFRESH);
            mEventHandle.RegisterEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH);
            mEventHandle.RegisterEvent(EEventName.EN_QoneInfo_Ret);
            mEventHandle.RegisterEvent(EEventName.EN_OPEN_LOGIN_UI);
            
            mUI2DBase = null;

            mAccountName = null;
            mAccountPassword = null;
            mError = null;
            mIsSubmit = false;

            mState = UIModulesState.init;
        }

		public override void UnInit()
        {
            mEventHandle.UnregisterEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH);
            mEventHandle.UnregisterEvent(EEventName.EN_CURSEL_SERVERINFO_ITEM_REFRESH);           
            mEventHandle.UnregisterEvent(EEventName.EN_NET_CLOSED_BY_SERVER);
            mEventHandle.UnregisterEvent(EEventName.EN_NET_ERROR);
            mEventHandle.UnregisterEvent(EEventName.EN_NET_CLOESED);
            mEventHandle.UnregisterEvent(EEventName.EN_NET_CONNECT_ERROR);
            mEventHandle.UnregisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);
            mEventHandle.UnregisterEvent(EEventName.EN_QoneInfo_Ret);
            mEventHandle.UnregisterEvent(EEventName.EN_OPEN_LOGIN_UI);

            mState = UIModulesState.unInit;
        }
		
		public void Open()
        {
	        if(UIModulesState.open == mState)
	        {
	            return;
	        }
			
			//打开登陆界面需要把公告隐藏起来，进入游戏之后再显示出来
			NewUIModulesManager.GetSingleton().GetUIModules<SystemAnnouncement>().Close();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mLoginWindowUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mAccountName = mUI2DBase.GameObject.transform.FindChild(mNameUIName).GetComponent<UIInput>();
	        mAccountPassword = mUI2DBase.GameObject.transform.FindChild(mPasswordUIName).GetComponent<UIInput>();
	        mError = mUI2DBase.GameObject.transform.FindChild(mErrorUIName).GetComponent<UILabel>();
	        mSubmitButton = mUI2DBase.GameObject.transform.FindChild(mSubmitUIName).GetComponent<UIButton>();
	        mLanguageButton = mUI2DBase.GameObject.transform.FindChild(mLanguageUIName).GetComponent<UIButton>();
	        mLanguageButton.isEnabled = true;
	        mLanguageChiocePanel = mUI2DBase.GameObject.transform.FindChild(mLanguageChioceUIName).GetComponent<UIPanel>();
	        mLanguageChiocePanel.gameObject.SetActive(false);
	        mTraditionCNSprite = mUI2DBase.GameObject.transform.FindChild(mTraditionCNUIName).GetComponent<UISprite>();
	        mSimplifiedCNSprite = mUI2DBase.GameObject.transform.FindChild(mSimplifiedCNUIName).GetComponent<UISprite>();
	        mWindowQueRenButton = mUI2DBase.GameObject.transform.FindChild(mWindowQueRenUIName).GetComponent<UIButton>();
	        mWindowQueRenButton.isEnabled=true;
	        mWindowCloseButton = mUI2DBase.GameObject.transform.FindChild(mWindowCloseUIName).GetComponent<UIButton>();
	        mWindowCloseButton.isEnabled=true;
	        mWindowTiShiPanel = mUI2DBase.GameObject.transform.FindChild(mWindowTiShiPanelUIName).GetComponent<UIPanel>();
	        mWindowTiShiPanel.gameObject.SetActive(false);
	        mLanguageKeyLabel = mUI2DBase.GameObject.transform.FindChild(mLanguageKeyUIName).GetComponent<UILabel>();
	        //语言选择界面的标签赋值
	        mSimplifiedCNLabel = mUI2DBase.GameObject.transform.FindChild(mSimplifiedCNLabelUIName).GetComponent<UILabel>();
			mSimplifiedCNLabel.text = StrTable.getStr(100706);
	        mTraditonCNLabel = mUI2DBase.GameObject.transform.FindChild(mTraditionCNLabelUIName).GetComponent<UILabel>();
			mTraditonCNLabel.text = StrTable.getStr(100707);

	        mAccountName.value = UserCfgManager.GetSingleton().GetAcountName();

            mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0f, 0.17f, 273f), Quaternion.Euler(new Vector3(0f, 180f, 0f)), 1f, -1f);
            mCameraChangeMoudle.ChangeCamera();

            Stream stream = ResourceControl.ResourceManager.Open("GameData/game.txt");
			StreamReader sr = new StreamReader(stream, System.Text.Encoding.UTF8);

			string line = null;
			line = sr.ReadLine();
			
			while (line != null)
			{ 
                string[] pair = line.Split('=');
    
                if (pair[0] == "choice_server_login")
                {
                    mChoiceServerLogin = Convert.ToBoolean(pair[1]);
				}
				else if (pair[0] == "show_nonsdk_pwd_dlg")
				{
					mShow_nonsdk_pwd_dlg = Convert.ToBoolean(pair[1]);
				}
				else if (pair[0] == "ServerListUrl")
				{
					mServerListUrl = Convert.ToString(pair[1]);
				}
				else if (pair[0] == StrTable.mLanguage + "_ServerListUrl")
				{
					mServerListUrl = Convert.ToString(pair[1]);
				}
				else if (pair[0] == AndroidSdkConnector.g_SdkName+"_ServerListUrl")
				{
					if (RuntimePlatform.Android == Application.platform)
					{
						mServerListUrl = Convert.ToString(pair[1]);
					}
				}

				line = sr.ReadLine();
			}
			
			sr.Close();
			sr.Dispose();
			stream.Close();
			stream.Dispose();            

			
			mUI2DBase.GameObject.transform.FindChild(mNameUIName).gameObject.SetActive(!mChoiceServerLogin);
			mUI2DBase.GameObject.transform.FindChild(mPasswordUIName).gameObject.SetActive(!mChoiceServerLogin);
			mUI2DBase.GameObject.transform.FindChild(mServerChoice).gameObject.SetActive(mChoiceServerLogin);
			
			if (mShow_nonsdk_pwd_dlg)
			{
				mUI2DBase.GameObject.transform.FindChild(mNameUIName).gameObject.SetActive(true);
				mUI2DBase.GameObject.transform.FindChild(mPasswordUIName).gameObject.SetActive(true);
			}

            mUI2DBase.GameObject.transform.FindChild(mVersion).GetComponent<UILabel>().text = (StrTable.getStr(100708) + ResourceControl.ResourceManager.GetSingleton().mClientVersion);

            //监听按钮
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mSubmitUIName).gameObject).onClick += OnSubmit;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mServerChoice).gameObject).onClick += OnClickChoice;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLogoutName).gameObject).onClick += OnClickLogout;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mUserCenter).gameObject).onClick += OnClickUserCenter;
	        //监听者按钮
	        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLanguageUIName).gameObject).onClick += OnDisplayLanguageWnd;
	        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mSimplifiedCNUIName).gameObject).onClick += OnSimplifiedCN;
	        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mTraditionCNUIName).gameObject).onClick += OnTraditionalCN;
	        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWindowQueRenUIName).gameObject).onClick += OnCloseTis;
	        UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mWindowCloseUIName).gameObject).onClick += OnCloseTis;

            mUI2DBase.LogicUIName = GuideManager.ExcludeKeyName + mLoginWindowUIName;
            mUI2DBase.Show("");
	        
			//打开NoticeSystem界面
			NewUIModulesManager.GetSingleton().GetUIModules<NoticeSystem>().Open();

            if (RuntimePlatform.Android == Application.platform)
			{
				EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_PERFORMANCENOTICE_UI));
			}

			ServerInfo.strLastLoginServerId = UserCfgManager.GetSingleton().GetLastLoginServerId();

#if !UNITY_EDITOR_MOGU
            if (!mShow_nonsdk_pwd_dlg && mChoiceServerLogin)
			{
				mFetchServerListCoroutine = GameManager.GetSingleton().StartCoroutine(FetchServerList());
			}
#endif
            
	        EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_USERAGREEMENT_UI));

            mState = UIModulesState.open;

            var uiRoot = GameObject.Find("UI Root");
			if (null != uiRoot)
			{
				UnityEngine.Object.DestroyImmediate(uiRoot);
			}

			// 读取语言键值
			var language = UserCfgManager.GetSingleton().Language;
			if (language == STRINGTABLE_LANGUAGE.SimplifiedChinese)
			{
				mLanguageKeyLabel.text = StrTable.getStr(100706);
			}

            // 恢复状态
            if (NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mYuJiPiPeiShiJian = 0;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiShiJian = 0;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mOpenType = BattlefieldWaitingUI.OpenType.none;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.mTeamInfo = null;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.isTongYiEnter = false;
                NewUIModulesManager.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mPersistenLogicMember.isJuJueEnter = false;
            }

            //处理sdk 显示属性
            if (AndroidSdkConnector.isCanShowUserCenter)
            {
                mUI2DBase.GameObject.transform.FindChild(mUserCenter).gameObject.SetActive(true);
            }

            if (AndroidSdkConnector.isCanLogout)
            {
                mUI2DBase.GameObject.transform.FindChild(mLogoutName).gameObject.SetActive(true);
            }
            
            RegistUpdate();
		}

        /// <summary>
        /// 逻辑UI关闭
        /// </summary>
        public void CloseLogic()
        {
            if (UIModulesState.open == mState)
            {
                mServerListXMLData = null;

                sAccountQoneInfo = null;

                if (mFetchServerListCoroutine != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mFetchServerListCoroutine);
                    mFetchServerListCoroutine = null;
                }                

                mAccountName = null;
                mAccountPassword = null;
                mError = null;                
                mSubmitButton = null;
                mState = UIModulesState.close;
            }
        }

		/// <summary>
		/// 关闭界面
		/// </summary>
		public override void Close()
        {          
            if (null != mBeiJingModel)
            {
                UnityEngine.Object.DestroyImmediate(mBeiJingModel);
                mBeiJingModel = null;
            }

	        if(mUI2DBase != null)
	        {
		        mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
		        mUI2DBase = null;
	        }
            
            mCameraChangeMoudle.ResumeCamera();

            UnRegistUpdate();
         }

        public void OnClickChoice(GameObject obj)
        {
			if (mbCoroutineFinish)
			{
				mFetchServerListCoroutine = GameManager.GetSingleton().StartCoroutine(FetchServerList());
			}

            NewUIModulesManager.GetSingleton().GetUIModules<LoginChoiceServerUI>().Open();
        }

        /// <summary>
		/// 打开语言选择
		/// </summary>
		/// <param name="obj"></param>
	    private void OnDisplayLanguageWnd(GameObject obj)
	    {
	        mLanguageChiocePanel.gameObject.SetActive(true);
	    }

        /// <summary>
		/// 选择简体中文
		/// </summary>
		/// <param name="obj"></param>
	    private void OnSimplifiedCN(GameObject obj)
	    {
	        mLanguageKeyLabel.text = StrTable.getStr(100706);
	        if (UserCfgManager.GetSingleton().Language != STRINGTABLE_LANGUAGE.SimplifiedChinese)
	        {
	            mWindowTiShiPanel.gameObject.SetActive(true);
	        }
	        mLanguageChiocePanel.gameObject.SetActive(false);
	        UserCfgManager.GetSingleton().Language = STRINGTABLE_LANGUAGE.SimplifiedChinese;
	    }

        /// <summary>
		/// 选择繁体中文
		/// </summary>
		/// <param name="obj"></param>
	    private void OnTraditionalCN(GameObject obj)
	    {

	    }

        /// <summary>
		/// 选择英语
		/// </summary>
		/// <param name="obj"></param>
	    private void OnEnglish(GameObject obj)
	    {
	        
	    }

        /// <summary>
		/// 关闭提示窗口
		/// </summary>
		/// <param name="obj"></param>
	    private void OnCloseTis(GameObject obj)
	    {
	        mWindowTiShiPanel.gameObject.SetActive(false);
	        mLanguageChiocePanel.gameObject.SetActive(false);
	    }

        /// <summary>
		/// 网络提交
		/// </summary>
		/// <param name="obj"></param>
		public void OnSubmit(GameObject obj)
        {
            if (!mChoiceServerLogin)
            {
				SubmitUsingLocal();
            }
            else
            {
				SubmitUsingChoiceServer();
            }
        }
        
        public void ServerReturn()
        {
            if (mState == UIModulesState.open)
            {
                mSubmitButton.gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
            }
        }

        public void WaitServer()
        {
			if (mState == UIModulesState.open)
            {
                mSubmitButton.gameObject.GetComponent<UIWaitSeverButton>().WaitSever();
            }
        }

		#region 私有方法
		private void SubmitUsingLocal()
		{
			mError.text = "";
			if (null == mAccountName || mAccountName.value.Length <= 0)
			{
				mError.text = "name is nil";
				return;
			}

			if (null == mAccountPassword || mAccountPassword.value.Length <= 0)
			{
				mError.text = "password is nil";
				return;
			}

			UserAccount = mAccountName.value;
			UserPassword = mAccountPassword.value;

            if (NetworkManager.GetSingleton().Create_C2R_Client(true) == null)
            {
                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), StrTable.getStr(100709), "", StrTable.getStr(100028), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, null);                
				return;
            }

            WaitServer();
            mIsSubmit = true;
		}

		private void SubmitUsingChoiceServer()
		{
			if (null == ServerInfo.CurChoiceServerInfo)
            {
				if (mShow_nonsdk_pwd_dlg)
				{
					SubmitUsingLocal();
					return;
				}
				
                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), StrTable.getStr(100710), "", StrTable.getStr(100176), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, null);                
                
                return;
            }
			
			if (ServerInfo.CurChoiceServerInfo.InMaintain())
			{
				string strInfo = null;
				
				if ("" != ServerInfo.CurChoiceServerInfo.strServerOpenDateTime)
				{
					strInfo = string.Format(StrTable.getStr(100703), DateTime.Parse(ServerInfo.CurChoiceServerInfo.strServerOpenDateTime).ToString(StrTable.getStr(100704)));
				}
				else
				{
					strInfo = StrTable.getStr(100705);
				}
				
                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), strInfo, "", StrTable.getStr(100176), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, null);                
				
				return;
			}
			
			if (mShow_nonsdk_pwd_dlg && string.IsNullOrEmpty(UserAccount))
			{
				UserAccount = mAccountName.value;
				UserPassword = mAccountPassword.value;
			}
			
			//还没有连接上服务器的时候，重连尝试正确性传输为true
			if (NetworkManager.GetSingleton().Create_C2R_Client(true) == null)
            {
                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), StrTable.getStr(100709), "", StrTable.getStr(100028), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, null);                
                return;
            }

            WaitServer();
            mIsSubmit = true;
		}

        public void OnClickLogout(GameObject go)
        {
            GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().SwitchAccount();
        }

        public void OnClickUserCenter(GameObject go)
        {
            GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().ShowUserCenter();
        }

		#endregion

		/// <summary>
		/// 账户提交
		/// </summary>
		public void AccountSubmit()
        {
            if (!mIsSubmit)
            {
                return;
            }

			CCMsgAccountEnter msg = new CCMsgAccountEnter();
            msg.account = UserAccount;
            msg.password = UserPassword;
            msg.token = mToken;
            msg.sdkNo = mSdkNumber;
            msg.deviceId = AndroidConnector.GetAndroidDeviceID();

            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgAccountEnter, msg, ENetSession.ENS_C2S);

            if (mIsRecordId)
            {
                UserCfgManager.GetSingleton().SetAcountName(UserAccount);
            }

            if (ServerInfo.CurChoiceServerInfo != null)
            {
                UserCfgManager.GetSingleton().SetLastLoginServerId(ServerInfo.CurChoiceServerInfo.strServerId);
            }
        }

        #endregion
		
		#region 服务器处理
		private Coroutine mFetchServerListCoroutine;

		/// <summary>
        /// 通过框架接收服务器协程
        /// </summary>
        public IEnumerator FetchServerList()
        {
            //注销登陆提交按钮
            mUI2DBase.GameObject.transform.FindChild(mSubmitUIName).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mServerChoice).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mWaitServerList).gameObject.SetActive(true);
			
			mDownLoadTryAgain = false;
			mbCoroutineFinish = false;
			mTimeOut = 10.0f;
			
            mWWWServerList = new WWW(mServerListUrl + "?_t=" + Guid.NewGuid().ToString().Replace("-", ""));
            while (mWWWServerList != null && !mWWWServerList.isDone)
			{
				mTimeOut -= Time.deltaTime;
				if (mTimeOut <= 0.0f)
				{
					//下载超时，提示是否重新下载
					mWWWServerList.Dispose();
					mWWWServerList = null;
					break;
				}
				
                yield return null;
			}
                   
            if (mWWWServerList == null || !string.IsNullOrEmpty(mWWWServerList.error))
			{
				MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100711), StrTable.getStr(100712), "", StrTable.getStr(100713), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); mDownLoadTryAgain = true; }, null, null, true);
				if (mWWWServerList != null)
				{
					mWWWServerList.Dispose();
					mWWWServerList = null;
				}
			}

			if (mWWWServerList != null)
			{
				mServerListXMLData = mWWWServerList.text;
				mWWWServerList.Dispose();
				mWWWServerList = null;

				ServerInfoList.Clear();

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				mServerListXMLData = CommonUtils.TrimBomHeader(mServerListXMLData);
				try
				{
					doc.LoadXml(mServerListXMLData);
				}
				catch(System.Exception)
				{
					mDownLoadTryAgain = true;
				}
				XmlElement xmlRoot = doc.DocumentElement;
				if (!mDownLoadTryAgain)
                {
                foreach (XmlElement xmlChild in xmlRoot)
				{
					if ("Area" == xmlChild.Name)
					{
						foreach (XmlElement xmlInChild in xmlChild)
						{
							if ("Sub" == xmlInChild.Name)
							{
								ServerInfo serverInfo = new ServerInfo();
								serverInfo.strServerId = xmlInChild.GetAttribute("ID");
								serverInfo.strServerName = xmlInChild.GetAttribute("Name");
								serverInfo.strServerStatus = xmlInChild.GetAttribute("Status");
								serverInfo.strServerIsNew = xmlInChild.GetAttribute("New").ToLower();
								serverInfo.strServerIp = xmlInChild.GetAttribute("IP");
								serverInfo.strServerPort = xmlInChild.GetAttribute("Port");
								
                                if(xmlInChild.HasAttribute("Hot"))
                                {
                                    serverInfo.strServerIsHot = xmlInChild.GetAttribute("Hot").ToLower();
                                }
								
								if (xmlInChild.HasAttribute("OpenDateTime"))
								{
									serverInfo.strServerOpenDateTime = xmlInChild.GetAttribute("OpenDateTime");
								}
								
					            if (xmlInChild.HasAttribute("Testing"))
								{
									serverInfo.strServerTesting = xmlInChild.GetAttribute("Testing").ToLower();
								}
								
								if (xmlInChild.HasAttribute("ForbiddenSdkNumbers"))
								{
									string[] _sdk_number_Array =xmlInChild.GetAttribute("ForbiddenSdkNumbers").ToLower().Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
									foreach (string _sdk_number in _sdk_number_Array)
									{
										int result	= Convert.ToInt32(_sdk_number);
										serverInfo.forbiddenSdkNumberList.Add(result);
									}
								}					
								
								ServerInfoList.Add(serverInfo);
							}
						}
					}
					else if ("CenterServer" == xmlChild.Name)
					{
						//领号服
						string strip	= xmlChild.GetAttribute("IP");
						string strport = xmlChild.GetAttribute("Port");
						
						if (UserCfgManager.GetSingleton().GetAcountName() != ""
							||
							!string.IsNullOrEmpty(UserAccount))
						{
							if (NetworkManager.GetSingleton().Create_C2Center_Client(strip, strport) == null)
							{
                                MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), StrTable.getStr(100714), "", StrTable.getStr(100176), delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, delegate(UI2DBase self) { MsgBox.GetSingleton().Hide(self); }, null);                
							}
						}

					}
				}

                ServerInfoList.Sort(delegate(ServerInfo a, ServerInfo b)
                {
                    UInt32 idA = Convert.ToUInt32(a.strServerId);
                    UInt32 idB = Convert.ToUInt32(b.strServerId);
                    if (idA > idB)
                        return -1;
                    else if (idA < idB)
                        return 1;
                    else
                        return 0;
                });

                //刷新服务器列表
                EventManager.GetSingleton().SendEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH));
				}
			}
			mbCoroutineFinish = true;
            yield break;
        }

        /// <summary>
        /// 根据ID查找服务器。
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns>服务器名字</returns>
        public string GetServerNameById(string serverId)
        {
            ServerInfo tmpServer = ServerInfoList.Find(xxx => xxx.strServerId == serverId);
			if (null != tmpServer)
			{
				return tmpServer.strServerName;
			}
			return "";
		}		
		
		/// <summary>
		/// 下载完成
		/// </summary>
		private bool mbCoroutineFinish = true;

		/// <summary>
		/// 超时
		/// </summary>
		private float mTimeOut = 10.0f;
		
		#endregion

		public override void Update(float deltaTime)
        {
			//下载服务器列表失败，重新下载
			if (mState == UIModulesState.open && mDownLoadTryAgain)
			{
				mFetchServerListCoroutine = GameManager.GetSingleton().StartCoroutine( FetchServerList());
			}
        }
	    
		#region 事件处理
		private bool onEvent(Event evt)
        {
            EEventName nEventName = evt.GetName();
            switch (nEventName)
            {
                case EEventName.EN_NET_CONNECT_SUCCESS:
                #region 网络连接成功
					{
						NetworkManager.GetSingleton().IsInitWithSvr = true;
						
						uint uPort = (uint)(evt.GetParam("ConnectServerType"));
						if (uPort == 1u)
						{
							CCMsgAccount msg = new CCMsgAccount();
							msg.account = string.IsNullOrEmpty(UserAccount)?UserCfgManager.GetSingleton().GetAcountName():UserAccount;
                            msg.sdkNo = SdkId;
							sAccountQoneInfo = null;
							NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsg_RequestAccountQoneInfo, msg, ENetSession.ENS_C2Center);
						}
                        else if (uPort == 2u)
                        {
                            PlayState.isInitWithFightServer = false;
							AccountSubmit();
                        }
						break;
					}
                #endregion
                case EEventName.EN_NET_CONNECT_ERROR:
                #region 网络连接出错
                    {
                        ServerReturn();
                        mIsSubmit = false;
                        break;     
                    }
                #endregion
                case EEventName.EN_NET_CLOESED:
                #region 网络连接关闭
                    {
                        ServerReturn();
                        mIsSubmit = false;
                        break;      
                    }
                #endregion    
                case EEventName.EN_NET_ERROR:
                #region 网络出错
                    {
                        ServerReturn();
                        mIsSubmit = false;
                        break;
                    }
                #endregion
                case EEventName.EN_NET_CLOSED_BY_SERVER:
                #region 
                    {
                        ServerReturn();
                        mIsSubmit = false;
                        break;
                    }
                #endregion

                case EEventName.EN_SERVERINFO_ITEMS_REFRESH:
                case EEventName.EN_CURSEL_SERVERINFO_ITEM_REFRESH:
                #region  
                    {
						mUI2DBase.GameObject.transform.FindChild(mSubmitUIName).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(mServerChoice).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(mWaitServerList).gameObject.SetActive(false);                        

                        if (ServerInfo.CurChoiceServerInfo == null)
                        {
                            ServerInfo.CurChoiceServerInfo = ServerInfoList.Find(x => x.strServerId == ServerInfo.strLastLoginServerId);
                        }

                        if (ServerInfo.CurChoiceServerInfo == null)
                        {
                            var newServers = ServerInfoList.FindAll(x =>
                                !x.IsTesting() &&
                                !x.IsForbidden(mSdkNumber)
                                ).FindAll(x => x.IsNew());
                            if (newServers.Count > 0)
                            {
                                ServerInfo.CurChoiceServerInfo = newServers[UnityEngine.Random.Range(0, newServers.Count)];
                            }
                        }
                        
                        if (ServerInfo.CurChoiceServerInfo != null)
                        {
	                        ServerInfo.CurChoiceServerInfo = ServerInfoList.Find(x=>x.ServerId == ServerInfo.CurChoiceServerInfo.ServerId);
	                        if (ServerInfo.CurChoiceServerInfo != null)
	                        {
		                        if (ServerInfo.CurChoiceServerInfo.IsForbidden(mSdkNumber) ||
		                            ServerInfo.CurChoiceServerInfo.IsTesting() && !LoginChoiceServerUI.IsSecretVisible())
		                        {
			                        ServerInfo.CurChoiceServerInfo = null;
		                        }
	                        }
                        }

                        ServerInfo server = ServerInfo.CurChoiceServerInfo;
                        if (server != null)
                        {
                            var strInfo = string.Format(StrTable.getStr(100715), server.strServerId) +
                                          string.Format(" {0}{1}", server.strServerName, server.StatusDesc());
                            CommonUtils.SetLabel(mUI2DBase.GameObject, mCurServer, strInfo);
                        }
                        break;
                    }
                #endregion
                case EEventName.EN_QoneInfo_Ret:
                #region 收到位置
                    if (sAccountQoneInfo.QoneInfo.Count > 0)
                    {
                        ServerInfo.strLastLoginServerId = Convert.ToString(sAccountQoneInfo.QoneInfo[0]);
                        EventManager.GetSingleton().SendEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_SERVERINFO_ITEMS_REFRESH));
                    }
                    break;
                #endregion
                case EEventName.EN_OPEN_LOGIN_UI:
                #region 打开登陆界面
	            {
	                if(NewUIModulesManager.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
	                {
	                    NewUIModulesManager.GetSingleton().GetUIModules<ChatSystem>().Hide();
	                }
	                Open();
	            }
	                break;
                #endregion
                case EEventName.EN_CLOSE_LOGIN_UI:
                #region 关闭登陆界面
					{
						break;
					}
                #endregion
                case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
                #region 重连成功
					{
						break;
					}
                #endregion
            }
            return false;
        }
        #endregion
		}
    }
