/*
 * Runs the role-creation game state. Enter subscribes to load events, loads the scene for region
 * resource 98, closes the login UI and registers three server message handlers; Exit undoes the
 * subscriptions and handlers. After the scene loads, prefabs are preloaded and a coroutine drives
 * the loading bar until all three preload progress values reach 1. It then posts
 * EN_LEVEL_ALL_LOAD_FINISH, which OnEvent answers by opening the creation UI. A create-role reply
 * either reports a rejected name or plays the UI's enter animation, then posts
 * EN_CREATE_ROLE_SUC_ENTER_GAME. Update simply returns stateTo, so the state machine only leaves
 * this state after SetStateTo picks another target.
 */
using NetProto;
using ResourceControl;
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace PridaTec
{
    class RoleState : IGameState
    {
        /// <summary>
        /// Returned by every Update; Enter sets it to GS_Continue and OnAccountEnterRetPost
        /// switches it to GS_Play.
        /// </summary>
        GameStateType stateTo;
        /// <summary>
        /// Sends every subscribed event to OnEvent, and is also handed to LoadScene along with the
        /// region id.
        /// </summary>
        EventReceiver eventReceiver;

        //和谐后的创建角色场景
        public const uint RoleCreateRegionResourceID = 98;

        public RoleState()
        {
            eventReceiver = new EventReceiver(OnEvent);
        }

        public GameStateType GetStateType()
        {
            return GameStateType.GS_RoleCreate;
        }

        public void SetStateTo(GameStateType gs)
        {
            stateTo = gs;
        }

        public void RegisterNetMsg()
        {
            // These three handlers stay registered until Exit calls UnregisterNetMsg; the debug
            // message is registered with a null message type.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAccountEnterRet, OnAccountEnterRet, typeof(CSMsgAccountEnterRet));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestCreateRole_Ret, OnRequestCreateRole_Ret, typeof(CCMsgRequestCreateRole_Ret));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN, OnNET_CCMSG_S2C_DEBUG_OPEN, null);
        }

        public void UnregisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CSMsgAccountEnterRet);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgRequestCreateRole_Ret);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMSG_S2C_DEBUG_OPEN);
        }

        public void Enter()
        {
            // Reset on every entry so a target left from an earlier visit does not switch states
            // straight away.
            SetStateTo(GameStateType.GS_Continue);

            // Subscriptions come before LoadScene is called below, so the scene load events arrive
            // while OnEvent is listening.
            eventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_FINISH);
            eventReceiver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            eventReceiver.RegisterEvent(EEventName.EN_CREATE_ROLE_SUC_ENTER_GAME);

            GameManager.GetSingleton().LoadScene(Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(RoleCreateRegionResourceID).mResourceName, eventReceiver, RoleCreateRegionResourceID);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().Close();

            RegisterNetMsg();

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_ENTER);
            evt.AddParam("StateType", typeof(RoleState));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        public void Exit()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_EXIST);
            // Exit announces itself before dropping its subscriptions and network handlers, the
            // reverse of the order used in Enter.
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            eventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_FINISH);
            eventReceiver.UnregisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            eventReceiver.UnregisterEvent(EEventName.EN_CREATE_ROLE_SUC_ENTER_GAME);

            UnregisterNetMsg();
        }

        public void FixedUpdate(float fixedDeltaTime)
        {
            return;
        }

        public GameStateType Update(float fDeltaTime)
        {
            // Returning GS_Continue keeps this state active; any other value comes only from
            // SetStateTo.
            return stateTo;
        }

        //事件处理
        public bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_BEGIN)
            {

            }
            else if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_FINISH)
            {
                //场景加载完成 加载资源
                Singleton<PreLoadManager>.GetSingleton().ClearUnusedPreload();
                Singleton<PreLoadManager>.GetSingleton().PreloadPrefab();

                // RoleState is not a MonoBehaviour, so the wait coroutine runs on the GameManager
                // instance.
                GameManager.GetSingleton().StartCoroutine(waitLoadCompleted());
            }
            else if (evt.GetName() == EEventName.EN_LEVEL_ALL_LOAD_FINISH)
            {
                // Reached after waitLoadCompleted posts EN_LEVEL_ALL_LOAD_FINISH, so the creation
                // UI opens only once preloading is done; the loading UI is closed with a delay of
                // 2.
                Event createRole_evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_CREATE_ROLE_UI);
                Singleton<EventManager>.GetSingleton().PostEvent(createRole_evt);

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().DelayClose(2);
            }

            // Every event returns false, including those with no branch here.
            return false;
        }

        /// <summary>
        /// The bar value is 0.1 plus particle progress times 0.4, model progress times 0.35 and
        /// particle-texture progress times 0.15, so the weights sum to 1. Example: particle 0.5,
        /// model 1, texture 0 gives 0.1 + 0.2 + 0.35 + 0 = 0.65. Looping continues while any of the
        /// three is below 1.
        /// </summary>
        IEnumerator waitLoadCompleted()
        {
            //等待进度条完成
            while (Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress < 1f ||
                    Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress < 1f ||
                    Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress < 1f)
            {
                //场景加载      进度0.1  
                //资源预加载    进度0.4 
                //模型材质加载  进度0.35       
                //粒子贴图预加载进度0.15       
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(0.1f + Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress * 0.4f + Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress * 0.35f + Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress * 0.15f);

                // Waits one frame per iteration so the bar updates while preloading advances.
                yield return null;
            }
            // Set to 1 after the loop, since the last value shown inside it was computed while
            // some progress was still below 1.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(1f);

            // Progress counters, including the sound preload one, are zeroed so the next load
            // starts its bar from the beginning.
            Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress = 0;
            Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress = 0;
            Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress = 0;
            Singleton<SoundPreLoadManager>.GetSingleton().progress = 0;
            Event eventLoadFinish = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            // OnEvent handles this event to open the role creation UI.
            Singleton<EventManager>.GetSingleton().PostEvent(eventLoadFinish);


        }

        //*******************************
        public bool OnRequestCreateRole_Ret(object inputStream)
        {
            CCMsgRequestCreateRole_Ret msg = inputStream as CCMsgRequestCreateRole_Ret;
            // retCode 1 shows a one-button message box and posts the fail event; 0 plays the entry
            // animation; any other code falls through with no action. All paths return true.
            if (1 == msg.retCode)
            {
                //弹出不允许名字
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100227), StrTable.getStr(100228), "", StrTable.getStr(100028), delegate (UI2DBase self) { Singleton<MsgBox>.GetSingleton().Hide(self); }, delegate (UI2DBase self) { Singleton<MsgBox>.GetSingleton().Hide(self); });


                //广播创建角色RET_FAIL 事件
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RequestCreateRole_Ret_Fail);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                return true;
            }
            else if (0 == msg.retCode)
            {
                //先让创角界面播放入场动画
                Singleton<UIModulesManager>.GetSingleton().CreateRoleSystem.ShowEnterAni(this.EnterGame);

                return true;
            }

            return true;
        }

        //检查是否是管理员
        public bool OnNET_CCMSG_S2C_DEBUG_OPEN(object inputStream)
        {
            // The tool is found by object name, so it is instantiated only once; a second message
            // shows a different prompt string and creates nothing.
            GameObject debugObj = GameObject.Find("DebugTool");
            if (null == debugObj)
            {
                GameObject debugObjSrc = Resources.Load("DebugTool") as GameObject;

                GameObject go;
                go = GameObject.Instantiate(debugObjSrc);
                // Renaming the clone to "DebugTool" is what lets the Find above detect it next
                // time.
                go.name = "DebugTool";

                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100147));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100148));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }

            return true;
        }

        //无角色时登陆
        public bool OnAccountEnterRet(object inputStream)
        {
            // Stores the magic number, syncs the clock to the server time, copies the debug flag
            // and sets the region to the main city with no previous region.
            CSMsgAccountEnterRet msg = inputStream as CSMsgAccountEnterRet;

            MainPlayer.magic_num = msg.magic_num;

            CommonUtils.SyncServerTime(msg.svrCurTime);
            GameManager.GetSingleton().isDebug = msg.debug;
            PlayState.regionResId = PlayState.MainCityResId;
            PlayState.preRegionResId = 0;

            // Whether the first-game flag is set follows the global mNewUserFBActive setting.
            PlayState.firstEnterGame = Singleton<GlobalSetup>.GetSingleton().mNewUserFBActive;

            // The role creation UI is closed before the next UI is opened.
            Singleton<UIModulesManager>.GetSingleton().CreateRoleSystem.Close();

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuaZhiXuanZeUI>().Open();

            return true;
        }

        public void OnAccountEnterRetPost()
        {
            // Sets the only target other than GS_Continue in this class; the next Update returns
            // GS_Play.
            SetStateTo(GameStateType.GS_Play);
        }

        public void EnterGame()
        {
            //广播 进入游戏世界
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CREATE_ROLE_SUC_ENTER_GAME);
            // Posted once the create-role enter animation has finished, via the callback given in
            // OnRequestCreateRole_Ret.
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }
}
