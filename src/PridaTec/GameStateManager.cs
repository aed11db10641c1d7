/*
 * Runs the client's top-level state machine and its login state. GameStateManager keeps one
 * reusable instance per GameStateType, filled by Init, and forwards each frame's Update and
 * FixedUpdate to the current state. A state asks for a switch by returning a type above
 * GS_Continue from Update, and the manager then calls Exit on the old state and Enter on the new
 * one. LoginState loads the login scene and registers its server message handlers on Enter, and
 * removes them on Exit. Its handlers only record the next state in stateTo, so each switch takes
 * effect on the following Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class GameStateManager : Singleton<GameStateManager>
    {
        public GameStateManager()
        {
            gameStates = new Dictionary<GameStateType, IGameState>();
        }

        /// <summary>
        /// Holds one instance per state type, keyed by each state's GetStateType. The instances are
        /// reused on every entry, so their fields keep their values between visits.
        /// </summary>
        Dictionary<GameStateType, IGameState> gameStates;
        /// <summary>
        /// Stays null until the first successful switch, and until then Update and FixedUpdate do
        /// nothing.
        /// </summary>
        IGameState currentState;
        public IGameState CurrentState
        {
            get { return currentState; }
        }
        /// <summary>
        /// Set only when a state is left, so it stays null until a second state has been entered.
        /// </summary>
        IGameState prevState;
        public IGameState PrevState
        {
            get { return prevState; }
        }

        /// <summary>
        /// While this is true, EnterDefaultState only records the request in mEnterDefaultState,
        /// and UnHookEnterDefaultState carries it out later.
        /// </summary>
        bool mHookEnterDefaultState = false;
        bool mEnterDefaultState = false;

        /// <summary>
        /// Must run once before any switch. A second call throws ArgumentException, because
        /// Dictionary.Add rejects keys that already exist.
        /// </summary>
        public void Init()
        {
            LoginState loginState = new LoginState();
            gameStates.Add(loginState.GetStateType(), loginState);

            RoleState roleState = new RoleState();
            gameStates.Add(roleState.GetStateType(), roleState);

            PlayState playState = new PlayState();
            gameStates.Add(playState.GetStateType(), playState);
        }

        /// <summary>
        /// A type that Init never registered is ignored, and the current state keeps running.
        /// Switching to the type already running calls Exit and then Enter on the same object.
        /// </summary>
        void ChangeGameStateTo(GameStateType stateType)
        {
            if (!gameStates.ContainsKey(stateType))
            {
                return;
            }

            if (currentState != null)
            {
                prevState = currentState;
                currentState.Exit();
            }

            currentState = gameStates[stateType];
            currentState.Enter();
        }

        /// <summary>
        /// 回到初始界面
        /// </summary>
        public void EnterDefaultState()
        {
            // Several calls made while hooked collapse into one pending switch, because the flag
            // is only set to true.
            if (!mHookEnterDefaultState)
            {
                ChangeGameStateTo(GameStateType.GS_Login);
            }
            else
            {
                mEnterDefaultState = true;
            }

            // Message boxes are destroyed right away, even when the switch itself is deferred.
            Singleton<MsgBox>.GetSingleton().DestoryAllMsgBox();
        }

        public void HookEnterDefaultState()
        {
            mHookEnterDefaultState = true;
        }

        public void UnHookEnterDefaultState()
        {
            mHookEnterDefaultState = false;
            // Replays at most one deferred request and then clears it, so a later unhook does
            // nothing unless EnterDefaultState is called again.
            if (mEnterDefaultState)
            {
                ChangeGameStateTo(GameStateType.GS_Login);
                mEnterDefaultState = false;
            }
        }

        public void FixedUpdate(float fixedDeltaTime)
        {
            if (currentState != null)
            {
                currentState.FixedUpdate(fixedDeltaTime);
            }
        }

        public void Update(float fDeltaTime)
        {
            // Starts at GS_Continue, so with no current state no switch is requested.
            GameStateType stateTo = GameStateType.GS_Continue;
            if (currentState != null)
            {
                stateTo = currentState.Update(fDeltaTime);
            }

            // Depends on the enum order: only values greater than GS_Continue are treated as
            // switch requests. GS_Continue and anything below it mean stay in the current state.
            if (stateTo > GameStateType.GS_Continue)
            {
                ChangeGameStateTo(stateTo);
            }
        }

        /// <summary>
        /// Returns null for any type that Init did not register.
        /// </summary>
        public IGameState getState(GameStateType type)
        {
            if (!gameStates.ContainsKey(type))
                return null;
            return gameStates[type];
        }

        public bool isInState(GameStateType type)
        {
            IGameState tmpState = getState(type);
            if (tmpState == null)
                return false;

            // Compares references, so this is true only when the registered instance for the type
            // is the one running now.
            if (tmpState == currentState)
                return true;

            return false;
        }
    }

    /// <summary>
    /// 登录状态
    /// </summary>
    class LoginState : IGameState
    {
        public LoginState()
        {
            // Sends the events this state subscribes to into OnEvent.
            eventReceiver = new EventReceiver(OnEvent);
        }
        #region IGameState Members
        /// <summary>
        /// This is the value Update returns. Message handlers set it, and the manager acts on it at
        /// the next frame.
        /// </summary>
        private GameStateType stateTo;
        /// <summary>
        /// Becomes false after the first Enter, so LoadScene gets false as its last argument on the
        /// first entry and true on every later one.
        /// </summary>
        private bool mFirstEnter = true;
        private EventReceiver eventReceiver;
        public GameStateType GetStateType()
        {
            return GameStateType.GS_Login;
        }
        public void SetStateTo(GameStateType gs)
        {
            stateTo = gs;
        }

        #region 网络消息
        /// <summary>
        /// Each registration pairs a server message id with a handler, and most also give the
        /// payload type that the handler casts inputStream to. The seven ids here match the seven
        /// that UnregisterNetMsg removes.
        /// </summary>
        public void RegisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CSMsgAccountEnterRet, OnAccountEnterRet, typeof(NetProto.CSMsgAccountEnterRet));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CSMsgAccountEnterCheckRet, OnAccountEnterCheckRet, typeof(NetProto.CCSMsgAccountEnterCheckRet));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgNotifyCreateRole, OnNotifyCreateRole);
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsg_RequestAccountQoneInfo_Ret, OnRequestAccountQoneInfoRet, typeof(NetProto.CCMsg_RequestAccountQoneInfo_Ret));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN, OnNET_CCMSG_S2C_DEBUG_OPEN);
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_NotifyClient_Check_JiHuoMa, OnNotifyClient_Check_JiHuoMa, typeof(CCMsg_NotifyClient_Check_JiHuoMa));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_Account_Check_JiHuoMa_RetFail, OnAccount_Check_JiHuoMa_RetFail, typeof(CMsg_Account_Check_JiHuoMa_Ret));
        }

        public void UnregisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CSMsgAccountEnterRet);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgNotifyCreateRole);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CSMsgAccountEnterCheckRet);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsg_RequestAccountQoneInfo_Ret);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_NotifyClient_Check_JiHuoMa);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsg_Account_Check_JiHuoMa_RetFail);
        }
        #endregion

        public void Enter()
        {
            // The instance is reused, so after leaving for GS_Play the field would still hold
            // GS_Play. Without this reset, the first Update after coming back would switch away at
            // once.
            SetStateTo(GameStateType.GS_Continue);
            Singleton<NetworkManager>.GetSingleton().ReConnect = false;
            eventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            // This runs before mFirstEnter is cleared at the end of Enter, which is what makes the
            // first entry pass false.
            GameManager.GetSingleton().LoadScene("Scene_DL_01", eventReceiver, 0, !mFirstEnter);
            RegisterNetMsg();
            // 客户端 重用 连接 断开重连
            Singleton<NetworkManager>.GetSingleton().DestroyClients();
            // Announces the entry with the LoginState type as the "StateType" parameter.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_ENTER);
            evt.AddParam("StateType", typeof(LoginState));
            EventManager.GetSingleton().PostEvent(evt);
            mFirstEnter = false;
        }

        public void Exit()
        {
            // Announces the exit and closes the login UI logic before removing the scene-begin
            // subscription and the message handlers that Enter added. Because of this, a later
            // Enter registers them again.
            Singleton<SystemOptimizationManager>.GetSingleton().Init();
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_EXIST);
            EventManager.GetSingleton().SendEvent(evt);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().CloseLogic();
            eventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            UnregisterNetMsg();
        }

        bool mPlayOpenMove = false;
        public void FixedUpdate(float fixedDeltaTime)
        {
        }
        NewUserFBController mNewUserFBController;
        /// <summary>
        /// Advances the controller while one is held. When it reports BTPH_END, the controller is
        /// exited and dropped, so this cleanup runs only once, and the login scene is loaded again.
        /// The returned stateTo stays GS_Continue until a handler changes it.
        /// </summary>
        public GameStateType Update(float fDeltaTime)
        {
            if (mNewUserFBController != null)
            {
                mNewUserFBController.Update(fDeltaTime);
                if (mNewUserFBController.mBattlePhase == NewUserFBController.BattlePhase.BTPH_END)
                {
                    mNewUserFBController.Exit();
                    mNewUserFBController = null;
                    GameManager.GetSingleton().LoadScene("Scene_DL_01", eventReceiver);
                }
            }

            return stateTo;
        }

        public bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            // Nothing is done when a scene starts loading.
            if (eventName == EEventName.EN_UNITY_SCENE_LOAD_BEGIN)
            {
            }
            else if (eventName == EEventName.EN_UNITY_SCENE_LOAD_FINISH)
            {
                // When loading finishes, this plays the login music, opens the login UI, preloads
                // scene effects and starts the platform login. It then fills the loading bar to
                // 1.0 and asks it to close with a delay argument of 3.
                Singleton<RegionBackGroundMusic>.GetSingleton().PlayLoginMusic();

                if (!mPlayOpenMove)
                {
                    mPlayOpenMove = true;
                }

                Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_LOGIN_UI));
                Singleton<SceneEffectManager>.GetSingleton().PreLoadEffects();
                GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().StartLogin();

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(1.0f, true);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().DelayClose(3);
            }
            return false;
        }

        public bool OnAccountEnterRet(object inputStream)
        {
            // The cast uses as, so a payload of another type gives null and reading magic_num
            // throws.
            CSMsgAccountEnterRet result = (inputStream as CSMsgAccountEnterRet);
            MainPlayer.magic_num = result.magic_num;
            CommonUtils.SyncServerTime(result.svrCurTime);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().ResetTime();
            GameManager.GetSingleton().isDebug = result.debug;
            // Resets the region to the main city and clears the previous region, so play starts
            // from the main city.
            PlayState.regionResId = PlayState.MainCityResId;
            PlayState.preRegionResId = 0;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginChoiceServerUI>().Close();

            // Example: if result.ext is true, this is false whatever the global flag says. If ext
            // is false, it follows mNewUserFBActive.
            PlayState.firstEnterGame = !result.ext && Singleton<GlobalSetup>.GetSingleton().mNewUserFBActive;

            // The switch to play happens on the next Update, after Exit and Enter are run by the
            // manager.
            SetStateTo(GameStateType.GS_Play);
            return true;
        }

        public bool OnAccountEnterCheckRet(object inputStream)
        {
            CCSMsgAccountEnterCheckRet result = (inputStream as CCSMsgAccountEnterCheckRet);
            // Any code other than PLYR_NORMAL drops the network clients before the branches below
            // run.
            if (result.ResultInfoCode != (int)PlayerLoginResultInfoCode.PLYR_NORMAL)
            {
                Singleton<NetworkManager>.GetSingleton().DestroyClients();
            }

            // The event is created for every result, but it is posted only in the two error
            // branches. A code that matches no branch only drops the clients.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            if (result.ResultInfoCode == (int)PlayerLoginResultInfoCode.PLYR_FAIL)
            {
                // 重复登录
                GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().SwitchAccount();
            }
            else if (result.ResultInfoCode == (int)PlayerLoginResultInfoCode.PLYR_NORMAL)
            {
                // QONE平台登录成功
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount = result.account;
                // Stores the account returned by the server in the login module and in the user
                // config. It then reports the success to the SDK connector with the server id and
                // that server's name.
                Singleton<UserCfgManager>.GetSingleton().SetAcountName(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount);
                GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().GameLoginSuccess(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().GameUserAccount, result.serverId, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().GetServerNameById(result.serverId), result.extraParm, "");
            }
            else if (result.ResultInfoCode == (int)PlayerLoginResultInfoCode.PLYR_UNIONID_ERR)
            {
                evt.AddParam("MSG", StrTable.getStr(100143));
                EventManager.GetSingleton().PostEvent(evt);
                GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().SwitchAccount();
            }
            else if (result.ResultInfoCode == (int)PlayerLoginResultInfoCode.PLYR_FLAGS_ERR)
            {
                evt.AddParam("MSG", StrTable.getStr(100144));
                EventManager.GetSingleton().PostEvent(evt);
                GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().SwitchAccount();
            }
            else if(result.ResultInfoCode == (int)PlayerLoginResultInfoCode.PLYR_FORBIDDEN)
            {
                // Both callbacks only hide the box, and the state stays in login.
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), StrTable.getStr(100145), StrTable.getStr(100146), "oh no!",
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
            }

            return true;
        }

        public bool OnNotifyCreateRole(object inputStream)
        {
            // Closes the server choice UI and requests GS_RoleCreate for the next Update.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginChoiceServerUI>().Close();
            SetStateTo(GameStateType.GS_RoleCreate);
            return true;
        }

        public bool OnRequestAccountQoneInfoRet(object inputStream)
        {
            // Keeps the payload in a static field, which is null if the cast fails, and then sends
            // EN_QoneInfo_Ret so listeners can read it.
            LoginSystem.sAccountQoneInfo = inputStream as CCMsg_RequestAccountQoneInfo_Ret;
            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_QoneInfo_Ret));
            return true;
        }

        public bool OnNET_CCMSG_S2C_DEBUG_OPEN(object inputStream)
        {
            // The lookup is by name. The new instance is renamed so that later messages find it
            // and show the other prompt instead of creating a second copy.
            if (GameObject.Find("DebugTool") == null)
            {
                (GameObject.Instantiate(Resources.Load("DebugTool")) as GameObject).name = "DebugTool";
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100147));
                EventManager.GetSingleton().PostEvent(evt);
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100148));
                EventManager.GetSingleton().PostEvent(evt);
            }

            return true;
        }

        public bool OnRestoreVPByNormal(object inputStream)
        {
            // Resets the timer on the BuyTiLiZhiDialog held by UIModulesManager and reports the
            // message as handled.
            Singleton<UIModulesManager>.GetSingleton().BuyTiLiZhiDialog.ResetTime();
            return true;
        }

        public bool OnNotifyClient_Check_JiHuoMa(object inputStream)
        {
            // Passes the account from the message to the activation UI as the "Account" parameter.
            NetProto.CCMsg_NotifyClient_Check_JiHuoMa msg = inputStream as NetProto.CCMsg_NotifyClient_Check_JiHuoMa;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_ACTIVATION_UI);
            evt.AddParam("Account", msg.account);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return true;
        }

        public bool OnAccount_Check_JiHuoMa_RetFail(object inputStream)
        {
            NetProto.CMsg_Account_Check_JiHuoMa_Ret msg = inputStream as NetProto.CMsg_Account_Check_JiHuoMa_Ret;
            //ret：1：激活码无效   2：激活码已经被使用过了
            if (1 == msg.ret)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100149));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else if (2 == msg.ret)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100150));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            return true;
        }


        #endregion
    }
}
