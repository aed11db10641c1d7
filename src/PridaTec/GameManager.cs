/*
 * Persistent MonoBehaviour singleton that boots the game's manager singletons, drives their frame
 * updates and performs scene changes. Start finds the "UI Root" progress widgets and starts the
 * Init coroutine. Init fetches each manager, then initialises them in order, yielding a frame
 * after each stage so UpdateInitProgress can redraw the bar. It sets isInited only at the very
 * end, and FixedUpdate, Update, LateUpdate and OnApplicationFocus all wait on that flag. A scene
 * change runs LoadScene, then _LoadScene, which may pass through "Scene_NULL". SceneLoaded then
 * either starts __LoadScene for the real scene or posts the finish event to the stored receiver.
 */
using UnityEngine;
using System.Collections;
using ResourceControl;
using NetProto;
using System.Collections.Generic;
using System;
using ProtoBuf;

namespace PridaTec
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake outside editor mode and returned by GetSingleton. It stays null
        /// while isEditor is true.
        /// </summary>
        public static GameManager instance = null;
        
        //assets是否存在
        public bool isFileExist = false;

        //全局管理器
        private SystemOptimizationManager systemOptManager = null;
        /// <summary>
        /// Filled from the singletons during Init. Update, LateUpdate and OnDestroy call through
        /// these fields, so each stays null until Init reaches the stage that assigns it.
        /// </summary>
        private UserCfgManager userCfgManager = null;
        private FriendChatCacheManager friendChatCacheManager = null;
        private VipManager vipManager = null;
        private NetworkManager networkManager = null;
        private InputManager inputManager = null;
        private GameStateManager gameStateManager = null;
        private UnitManager unitManager = null;
        private EventManager eventManager = null;
        private UIManager uiManager = null;
        private LuaManager luaManager = null;
        private AiManager aiManager = null;
        private UIModulesManager modulesManager = null;
        private SceneEffectManager sceenEffectManager = null;
        private PreLoadManager preLoadManager = null;
        private WaveHpPoolManager waveHpPoolManager = null;
        private HeadInfoPoolManager headInfoPoolManager = null;
        private DynamicGameModelPoolManager dynGameModelPoolManager = null;
        private ParticlePoolManager particlePoolManager = null;
        private SkillBeiDongManager skillBeiDongManager = null;
        private CameraManager camMgr = null;
        private BuffManager buffManager = null;
        private IOSFakeManager iosFakeManager = null;
        private FxEffectEnviromentManager fxEffectEnviromentManager = null;
        private TeamManager teamManager = null;
        /// <summary>
        /// When true, Awake, Start, FixedUpdate and Update return at once, and OnDestroy only
        /// uninitialises the scene effect manager. LateUpdate has no such check but stays idle
        /// because Init never runs, so isInited stays false.
        /// </summary>
        public bool isEditor = false;
        /// <summary>
        /// Stored by LoadScene and consumed once by SceneLoaded, which posts the finish event to it
        /// and then clears it.
        /// </summary>
        private EventReceiver loadSceneReceiver = null;
        /// <summary>
        /// Index given to LoadScene. The same value is passed to LoadingUI.Open.
        /// </summary>
        public uint mCurLoadSceneId = 0;
        public bool mIsReadyController = false;

        private bool mIsRealPVPFightBegin = true;
        public float mRealPVPSpeedModify = 0.75f;

        /// <summary>
        /// Set partway through Init, once every manager field has been assigned. OnDestroy runs the
        /// UnInit calls only when it is true, so duplicates destroyed in Awake skip them.
        /// </summary>
        private bool realGameManager = false;

        public bool isDebug = false;
        public bool isMySon = false;
        /// <summary>
        /// Copied from PublicInfo.mIOSFake at the start of Init.
        /// </summary>
        public bool isIOSFake = false;
        private bool mIsSeverRealPVP = false;
        /// <summary>
        /// Set as the last step of Init. Until then the update callbacks and the focus handler do
        /// nothing.
        /// </summary>
        public bool isInited = false;
        private GameObject mInitProgressObj = null;
        public Transform mInitProgressAnimation = null;
        /// <summary>
        /// Created in Init and marked DontDestroyOnLoad. Objects parented under it survive scene
        /// loads.
        /// </summary>
        public GameObject DontDestroyOnLoadRootNode = null;
        /// <summary>
        /// True from the start of _LoadScene until SceneLoaded receives a scene other than
        /// "Scene_NULL". The intermediate empty scene does not clear it.
        /// </summary>
        public bool IsInLoadingUnityScene = false;
        public float UnitySceneLoadProgress = 0.0f;

        public bool IsServerRealPVP
        {
            get
            {
                return mIsSeverRealPVP;
            }

            set
            {
                mIsSeverRealPVP = value;
            }
        }

        public bool IsRealPVPFightBegin
        {
            get
            {
                return mIsRealPVPFightBegin;
            }

            set
            {
                mIsRealPVPFightBegin = value;
            }
        }

        /// <summary>
        /// The stored modifier applies only while IsServerRealPVP is true. Otherwise the getter
        /// returns 1.0. For example, after setting 0.5 with the server flag false, the getter still
        /// gives 1.0, and it gives 0.5 once the flag is set.
        /// </summary>
        public float RealPVPSpeedModify
        {
            get
            {
                if (mIsSeverRealPVP)
                {
                    return mRealPVPSpeedModify;
                }
                return 1.0f;
            }

            set
            {
                mRealPVPSpeedModify = value;
            }
        }

        /// <summary>
        /// The clone is parented under the persistent root so it survives scene loads. If the root
        /// does not exist yet, the clone stays at scene level and is unloaded with the scene like
        /// any other object.
        /// </summary>
        public GameObject InstanceDontDestroyOnLoadGameObject(GameObject prefab)
        {
            GameObject clone = Instantiate(prefab) as GameObject;
            if (null!= DontDestroyOnLoadRootNode)
            {
                clone.transform.parent = DontDestroyOnLoadRootNode.transform;
            }
            return clone;
        }

        /// <summary>
        /// The first instance persists across scenes and becomes the singleton. A later copy in a
        /// newly loaded scene destroys its own GameObject. The culture is forced to invariant on
        /// the current thread and as the default for new threads, so number and date formatting and
        /// parsing do not follow the device locale.
        /// </summary>
        private void Awake()
        {
            if (isEditor)
            {
                return;
            }

            if(instance == null)
            {
                DontDestroyOnLoad(gameObject);
                instance = this;
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            }
            else if(instance != this)
            {
                Destroy (gameObject);
            }
        }

        /// <summary>
        /// Called near the end of Init. It binds two server message IDs to the handlers below, and
        /// only the first binding also passes a message type. UnregisterNetMsg, run from OnDestroy
        /// on the live instance, removes both bindings.
        /// </summary>
        public void RegisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgInfoToCli, new ClientNetMsgHandler(OnMsgInfoToCli), typeof(CCMsgInfoToCli));
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAskQQPayInfo, new ClientNetMsgHandler(OnAskQQPayInfo));
        }

        public void UnregisterNetMsg()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgInfoToCli);
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NET_MSG_S2C.NET_CCMsgAskQQPayInfo);
        }

        /// <summary>
        /// Needs a "UI Root" object with Progress, TiShi and Progress/Animation children. It shows
        /// the progress and tip widgets and caches the animation transform that UpdateInitProgress
        /// moves. Init is then started as a coroutine so each stage can yield a frame.
        /// </summary>
        void Start()
        {
            if (isEditor)
            {
                return;
            }

            mInitProgressObj = GameObject.Find("UI Root").gameObject;
            mInitProgressObj.transform.FindChild("Progress").gameObject.SetActive(true);
            mInitProgressObj.transform.FindChild("TiShi").gameObject.SetActive(true);
            mInitProgressAnimation = mInitProgressObj.transform.FindChild("Progress/Animation").transform;
            StartCoroutine(Init());
        }

        /// <summary>
        /// Only the game state manager gets fixed-step updates, using the fixed timestep rather
        /// than frame time.
        /// </summary>
        public void FixedUpdate()
        {
            if (isEditor)
            {
                return;
            }

            if (!isInited)
            {
                return;
            }

            float frameTime = Time.fixedDeltaTime;

            gameStateManager.FixedUpdate(frameTime);
        }

        /// <summary>
        /// Advances every manager once per frame in a fixed order. Input, events and units update
        /// before game state, skills, UI and effects. Most managers get scaled Time.deltaTime,
        /// while sound and background music get unscaled time.
        /// </summary>
        void Update()
        {
            if (isEditor)
            {
                return;
            }

            if (!isInited)
            {
                return;
            }

            float frameTime = Time.deltaTime;
            Singleton<SystemOptimizationManager>.GetSingleton().UpdateInPlayState();
            ScreenAdapterSystem.Update();
            systemOptManager.Update();
            networkManager.Update();
            Singleton<DelegateSendNetMsgManager>.GetSingleton().Update();
            inputManager.Update(frameTime);
            Singleton<MovieScriptManager>.GetSingleton().Update();
            Singleton<CountDownManager>.GetSingleton().Update();
            eventManager.Update(frameTime);
            Singleton<UnitManager>.GetSingleton().Update(frameTime);
            gameStateManager.Update(frameTime);
            Singleton<RegionServerManager>.GetSingleton().Update(frameTime);
            Singleton<SceneHeadInfoPoolManager>.GetSingleton().Update();
            FxSkillManager.Instance().Update(frameTime);
            Singleton<RoleVoiceManager>.GetSingleton().Update();
            FxDyanmcModelManager.Instance().Update(frameTime);
            FxEffectManager.Instance().Update(frameTime);
            Singleton<SkillManager>.GetSingleton().Update(frameTime);
            teamManager.Update(frameTime);
            uiManager.Update();
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().Update();
            Singleton<UIButtonDelayMgr>.GetSingleton().Update();
            Singleton<DelegateOpenUIMgr>.GetSingleton().Update();
            modulesManager.update(frameTime);
            Singleton<NewUIModulesManager>.GetSingleton().Update(frameTime);
            Singleton<SceneGoodsManager>.GetSingleton().Update(frameTime);
            Singleton<UISoundManager>.GetSingleton().Update();
            particlePoolManager.Update(frameTime);
            waveHpPoolManager.Update();
            skillBeiDongManager.Update(frameTime);
            buffManager.Update(frameTime);
            luaManager.Update();
            Singleton<StateTriggerMgr>.GetSingleton().Update();
            Singleton<CoroutineScriptManager>.GetSingleton().Update();
            // Pending effect and skill deletions are processed after both managers' Update calls
            // in this frame, so removals queued during the frame take effect before the next one.
            FxEffectManager.Instance().HandleDelete();
            FxSkillManager.Instance().HandleDelete();
            Singleton<ShortPromptInDaTingSystem>.GetSingleton().Update();
            Singleton<EnergyConsumePrompt>.GetSingleton().Update();
            Singleton<MovieManager>.GetSingleton().Update();
            Singleton<ConnectDetectSystem>.GetSingleton().Update();
            // Unscaled time keeps audio timing independent of Time.timeScale, for example while
            // the game is slowed or paused.
            Singleton<SoundManager>.GetSingleton().Update(Time.unscaledDeltaTime);
            Singleton<RegionBackGroundMusic>.GetSingleton().Update(Time.unscaledDeltaTime);
            Singleton<GuideManager>.GetSingleton().Update();
            Singleton<UIModelManager>.GetSingleton().Update();
            Singleton<TweenAniUtils>.GetSingleton().Update();
            sceenEffectManager.Update(frameTime);
            Singleton<GuideLineManager>.GetSingleton().Update();

            preLoadManager.Update(frameTime);
            Singleton<MovieTimeManager>.GetSingleton().Update();
            TimeInvokeManager.Update();
            fxEffectEnviromentManager.Update();

            Debug.DoThreadLog();
        }

        /// <summary>
        /// Runs after every Update call in the frame, so the camera follows units moved in Update.
        /// camMgr is null-checked, unlike the other managers used here.
        /// </summary>
        void LateUpdate()
        {
            if (!isInited)
            {
                return;
            }

            float frameTime = Time.deltaTime;
            if (camMgr != null)
            {
                camMgr.Update(frameTime);
            }
            sceenEffectManager.LateUpdate(frameTime);
            Singleton<UnitManager>.GetSingleton().LateUpdate(frameTime);
            Singleton<UIModulesManager>.GetSingleton().LateUpdate(frameTime);
            Singleton<MovieManager>.GetSingleton().LateUpdate();
        }

        /// <summary>
        /// In editor mode only the scene effect manager is uninitialised. For a fully initialised
        /// manager, each subsystem is shut down. The scene-load hook, the message bindings and the
        /// label table flag are reset only by the live singleton, so a duplicate destroyed in Awake
        /// leaves them alone.
        /// </summary>
        void OnDestroy()
        {
            if (isEditor)
            {
                if (null != sceenEffectManager)
                {
                    sceenEffectManager.UnInit();
                }

                return;
            }
            if (realGameManager)
            {
                vipManager.UnInit();
                Singleton<MovieScriptManager>.GetSingleton().UnInit();
                Singleton<GuideManager>.GetSingleton().UnInit();
                Singleton<CoroutineScriptManager>.GetSingleton().UnInit();
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().UnInit();
                Singleton<EnergyConsumePrompt>.GetSingleton().UnInit();
                Singleton<ConnectDetectSystem>.GetSingleton().UnInit();
                Singleton<UIModelManager>.GetSingleton().UnInit();
                Singleton<SkillBeiDongManager>.GetSingleton().UnInit();
                uiManager.UnInit();
                networkManager.UnInit();

                luaManager.UnInit();
                modulesManager.UnInit();
                Singleton<NewUIModulesManager>.GetSingleton().UnInit();
                Singleton<SceneGoodsManager>.GetSingleton().UnInit();
                aiManager.UnInit();

                sceenEffectManager.UnInit();

                Singleton<UISoundManager>.GetSingleton().Uninit();
                Singleton<MatchPlayerManager>.GetSingleton().UnInit();
            }

            if (instance != this)
            {
                return;
            }

            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneLoaded;
            UnregisterNetMsg();

            UILabelStrTable.mIsUILabelStrTableEnable = false;
        }

        /// <summary>
        /// `&amp;` on two bools gives the same result as `&amp;&amp;`. On regaining focus after
        /// init, it broadcasts a focus-change event and resets the joystick and the optimisation
        /// manager, if present.
        /// </summary>
        void OnApplicationFocus(bool focusStatus)
        {
            if (isInited & focusStatus)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_APPLICATION_FOCUSCHANGE);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
                if (null != Singleton<InputManager>.GetSingleton().mJoyStick)
                {
                    Singleton<InputManager>.GetSingleton().mJoyStick.Reset();
                }

                if (null != systemOptManager)
                {
                    systemOptManager.Reset();
                }
            }
        }

        /// <summary>
        /// Once initialised, both pausing and resuming are forwarded to the network manager.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if (isInited && !pauseStatus)
            {
                Singleton<NetworkManager>.GetSingleton().HeartBeatTimeOut = Singleton<NetworkManager>.GetSingleton().HeartBeatTimeOut;
            }

            if(isInited)
            {
                Singleton<NetworkManager>.GetSingleton().OnApplicationPause(pauseStatus);
            }
        }

        public static GameManager GetSingleton() { return instance; }

        /// <summary>
        /// The bar starts at 50 percent, and this value is also the span that maps progress onto
        /// the tip list in UpdateInitProgress.
        /// </summary>
        private int mInitProgressValue = 50;
        private int mCurInitProgress = 50;
        /// <summary>
        /// Launcher string IDs shown as tips, one per band of progress between 50 and 100.
        /// </summary>
        private uint[] mInitPrompt = new uint[14] { 4500100, 4500101, 4500102, 4500103, 4500104, 4500105, 
            4500106, 4500107, 4500108, 4500109, 4500110, 4500111, 4500112, 4500113 };
        /// <summary>
        /// Each call adds 1 percent; with end set, it first jumps to 99 so the result is exactly
        /// 100. Init makes 33 plain calls, taking the bar from 51 to 83, and then one end call. The
        /// tip index is (current - 50) / 50 * 14, clamped to 0..13. For example, 51 gives 0, 75
        /// gives 7 and 100 gives 14, clamped to 13. At 99 or more a fixed finishing string replaces
        /// the tip. Init yields the returned bool, which Unity treats as waiting one frame.
        /// </summary>
        public bool UpdateInitProgress(bool end = false)
        {
            if (end)
            {
                mCurInitProgress = 99;
            }
            mCurInitProgress++;
            if (mCurInitProgress > 100)
                Debug.Log("进度值超上限,需要降低初值或降低粒度");
 
            //设置进度提示文本
            int tiShiValue = (int)(((float)(mCurInitProgress - mInitProgressValue) / ((float)mInitProgressValue))*mInitPrompt.Length);
            tiShiValue = Mathf.Clamp(tiShiValue, 0, mInitPrompt.Length - 1);
            string strInfo = PublicInfo.GetLauncherStrHandle(mInitPrompt[tiShiValue]);

            if (mCurInitProgress >= 99)
            {
                strInfo = PublicInfo.GetLauncherStrHandle(4500040u);
            }

            mInitProgressObj.transform.FindChild("TiShi").gameObject.GetComponent<UILabel>().text = strInfo;

            //设置进度值文本
            mInitProgressObj.transform.FindChild("Progress/ProgressText").gameObject.GetComponent<UILabel>().text = string.Format ("{0}%", mCurInitProgress);

            //设置进度内容
            float f = (float)(((float)mCurInitProgress)/100.0f);
            mInitProgressObj.transform.FindChild("Progress").gameObject.GetComponent<UISlider>().value = f;

            // The animation grows near 0 percent and shrinks near 100 percent. Since progress
            // starts above 50, only the final call (f = 1.0) enters a branch, placing it at y 61
            // with scale 0.
            if (f <= 0.025)
            {
                mInitProgressAnimation.localPosition = new Vector3(mInitProgressAnimation.localPosition.x, 41 + 400 * f, mInitProgressAnimation.localPosition.z);
                mInitProgressAnimation.localScale = new Vector3(f * 40,  f * 40, 1);
            }

            if (f > 0.975)
            {
                mInitProgressAnimation.localPosition = new Vector3(mInitProgressAnimation.localPosition.x, 61 - 400 * (1 - f), mInitProgressAnimation.localPosition.z);
                mInitProgressAnimation.localScale = new Vector3((1 - f) * 40, (1 - f) * 40, 1);
            }

            return true;
        }
        
        public void SetTargeFrameRate(int fr)
        {
            Application.targetFrameRate = fr;
        }

        /// <summary>
        /// Arena-like regions and the main city return early. Every branch sets 30, so the rate is
        /// 30 whatever the region or quality level.
        /// </summary>
        public void ReSetTargeFrameRate()
        {
            if(GetSingleton().IsJJCLike() || Region.getCurRegionType() == PublicEnum.ERegionType.ERT_MainCity)
            {
                Application.targetFrameRate = 30;
                return;
            }

            switch(Singleton<SystemOptimizationManager>.GetSingleton().mCurGameQuality)
            {
                case GameQuality.HIGHT:
                case GameQuality.PERFECT:
                {
                    Application.targetFrameRate = 30;
                    break;
                }
                case GameQuality.LOW:
                case GameQuality.Middle:
                {
                    Application.targetFrameRate = 30;
                    break;
                }
                default:
                {
                    Application.targetFrameRate = 30;
                    break;
                }
            }
        }
        
        //防止调用MonoBehavior在构造函数之前而导致Singleton相关的东西出错
        IEnumerator Init()
        {
            // The body runs only outside editor mode. The first half fetches the manager
            // singletons, with a few also initialised early. After realGameManager is set, the
            // second half calls Init on them in dependency order, yielding a frame between stages
            // so the bar redraws.
            if (!isEditor)
            {
                // Subscribed before any scene load so SceneLoaded sees every load, including the
                // intermediate empty scene.
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneLoaded;
                isIOSFake = PublicInfo.mIOSFake;

                DontDestroyOnLoadRootNode = new GameObject("DontDestroyOnLoadRootNode");
                GameObject.DontDestroyOnLoad(DontDestroyOnLoadRootNode);

                yield return UpdateInitProgress();
                
                GetSingleton().ReSetTargeFrameRate();
                
                Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.NeverSleep;
                // ResourceManager is added as a component on this object and initialised before
                // the config singleton is first touched.
                gameObject.AddComponent<ResourceManager>().Init();

                Singleton<GameCfg>.GetSingleton();
                yield return UpdateInitProgress();

                yield return UpdateInitProgress();

                iosFakeManager = Singleton<IOSFakeManager>.GetSingleton();
                fxEffectEnviromentManager = Singleton<FxEffectEnviromentManager>.GetSingleton();
                fxEffectEnviromentManager.Init(false);

                eventManager = Singleton<EventManager>.GetSingleton();
                yield return UpdateInitProgress();

                userCfgManager = Singleton<UserCfgManager>.GetSingleton();
                userCfgManager.Init();
                
                friendChatCacheManager = Singleton<FriendChatCacheManager>.GetSingleton();
                friendChatCacheManager.Init();

                StrTable.Init();

                vipManager = Singleton<VipManager>.GetSingleton();
                teamManager = Singleton<TeamManager>.GetSingleton();
                yield return UpdateInitProgress();

                systemOptManager = Singleton<SystemOptimizationManager>.GetSingleton();
                buffManager = Singleton<BuffManager>.GetSingleton();
                yield return UpdateInitProgress();

                networkManager = Singleton<NetworkManager>.GetSingleton();
                inputManager = Singleton<InputManager>.GetSingleton();
                yield return UpdateInitProgress();

                gameStateManager = Singleton<GameStateManager>.GetSingleton();
                unitManager = Singleton<UnitManager>.GetSingleton();
                yield return UpdateInitProgress();

                uiManager = Singleton<UIManager>.GetSingleton();
                Singleton<UISoundManager>.GetSingleton().Init();
                yield return UpdateInitProgress();

                luaManager = Singleton<LuaManager>.GetSingleton();
                aiManager = Singleton<AiManager>.GetSingleton();
                yield return UpdateInitProgress();

                modulesManager = Singleton<UIModulesManager>.GetSingleton();
                camMgr = Singleton<CameraManager>.GetSingleton();
                yield return UpdateInitProgress();

                sceenEffectManager = Singleton<SceneEffectManager>.GetSingleton();

                preLoadManager = Singleton<PreLoadManager>.GetSingleton();
                yield return UpdateInitProgress();

                waveHpPoolManager = Singleton<WaveHpPoolManager>.GetSingleton();

                headInfoPoolManager = Singleton<HeadInfoPoolManager>.GetSingleton();
                yield return UpdateInitProgress();

                dynGameModelPoolManager = Singleton<DynamicGameModelPoolManager>.GetSingleton();
                particlePoolManager = Singleton<ParticlePoolManager>.GetSingleton();
                yield return UpdateInitProgress();

                Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton();
                skillBeiDongManager = Singleton<SkillBeiDongManager>.GetSingleton();
                yield return UpdateInitProgress();

                // From here every field used by OnDestroy's UnInit calls has been assigned.
                realGameManager = true;
                yield return UpdateInitProgress();

                eventManager.Init();

                vipManager.Init();
                yield return UpdateInitProgress();

                buffManager.Init();
                yield return UpdateInitProgress();

                FxDyanmcModelManager.Instance().Init();
                FxEffectManager.Instance().Init();
                yield return UpdateInitProgress();

                particlePoolManager.Init();
                dynGameModelPoolManager.Init();
                yield return UpdateInitProgress();

                preLoadManager.Init();
                // Init waits for the skill-level loading coroutine to finish before moving on.
                yield return StartCoroutine(FxSkillManager.Instance().LoadAllSkillLevels()); //防止报错
                yield return UpdateInitProgress();
                
                networkManager.Init();
                inputManager.Init();
                yield return UpdateInitProgress();

                Singleton<SoundManager>.GetSingleton().Init();
                gameStateManager.Init();
                Singleton<RegionBackGroundMusic>.GetSingleton();
                yield return UpdateInitProgress();

                unitManager.Init();
                //为了给GlobalSetup的预加载资料赋值，提前到modulesManager.Init()之前执行
                Singleton<NewUIModulesManager>.GetSingleton().PreLoadBaseUIAssets();
                uiManager.Init();
                yield return UpdateInitProgress();

                luaManager.Init();
                aiManager.Init();
                yield return UpdateInitProgress();

                modulesManager.Init();
                Singleton<NewUIModulesManager>.GetSingleton().Init();
                Singleton<SceneGoodsManager>.GetSingleton().Init();
                Singleton<UIPromptManager>.GetSingleton().Init();
                
                camMgr.Init();
                yield return UpdateInitProgress();
                sceenEffectManager.Init();
                Singleton<CoroutineScriptManager>.GetSingleton().Init();
                yield return UpdateInitProgress();
                Singleton<GuideManager>.GetSingleton().Init();
                waveHpPoolManager.Init();
                headInfoPoolManager.Init();
                yield return UpdateInitProgress();
                Singleton<UIModelManager>.GetSingleton().Init();
                Singleton<SkillBeiDongManager>.GetSingleton().Init();
                Singleton<ConnectDetectSystem>.GetSingleton().Init();
                Singleton<DelegateOpenUIMgr>.GetSingleton();
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().Init();
                Singleton<EnergyConsumePrompt>.GetSingleton().Init();
                yield return UpdateInitProgress();
                Singleton<MovieScriptManager>.GetSingleton().Init();
                Singleton<MovieManager>.GetSingleton().Init();
                yield return UpdateInitProgress();

                yield return UpdateInitProgress();
                RegisterNetMsg();
                ScreenAdapterSystem.Init();
                yield return UpdateInitProgress();
                ScreenAdapterSystem.RegisterCamera(GameObject.Find("UI Root/Camera").gameObject.GetComponent<Camera>());
                yield return UpdateInitProgress();
                ScreenAdapterSystem.UnRegisterCamera(GameObject.Find("UI Root/Camera").gameObject.GetComponent<Camera>());

                // The end flag takes the bar to 100 percent with the finishing tip.
                yield return UpdateInitProgress(true);
                
                // The default state is entered only after every manager is initialised. The
                // progress UI references are then dropped, and isInited is set last, so the
                // per-frame updates begin with everything ready.
                gameStateManager.EnterDefaultState();
                gameObject.AddComponent<FixedNotificationManager>();
                gameObject.AddComponent<ShareConnector>();
                gameObject.AddComponent<AndroidSdkConnector>().Init();
                global::Crasheye.StartInitCrasheye("YOUR_CRASHEYE_APP_KEY");
                mInitProgressObj = null;
                mInitProgressAnimation = null;

                GetSingleton().ReSetTargeFrameRate();

                isInited = true;
            }
            // Reached in editor mode too, ending the coroutine after one frame.
            yield return null;
        }

        /// <summary>
        /// Records the index and receiver that SceneLoaded uses, and sets the camera position mode.
        /// It optionally opens the loading UI; both branches then start the same load coroutine.
        /// </summary>
        public void LoadScene(string name, EventReceiver receiver, uint index = 0, bool openLoadUI = false, bool useMainCamera = false)
        {
            //只要开始加载场景，强行结束所有引导
            Singleton<GuideManager>.GetSingleton().ForceCloseAllGuide();

            mCurLoadSceneId = index;
            loadSceneReceiver = receiver;
            Singleton<CameraManager>.GetSingleton().UseMainCameraPos = useMainCamera;
            if (openLoadUI)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Open((int)index, LoadingUI.DuoQiLeiXing.NorMal);
                StartCoroutine(_LoadScene(name));
            }
            else
            {
                StartCoroutine(_LoadScene(name));
            }
        }

        /// <summary>
        /// Flags the load and waits a frame, then broadcasts the begin event. It unloads prefabs,
        /// disposed objects, unused preloads, camera effects and unused assets, and waits three
        /// more frames before changing scene. UnitySceneLoadProgress becomes 1 right after the
        /// LoadScene call, because SceneManager.LoadScene finishes in a later frame.
        /// </summary>
        IEnumerator _LoadScene(string name)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(0.05f, true);
            UnitySceneLoadProgress = 0.0f;
            IsInLoadingUnityScene = true;
            yield return null;

            eventManager.SendEvent(eventManager.CreateEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN));
            ResourceManager.UnLoadAllPrefab();
            Singleton<DisposeManager>.GetSingleton().DisposeAll();
            Singleton<PreLoadManager>.GetSingleton().ClearUnusedPreload();
            Singleton<CameraManager>.GetSingleton().ClearAllEffect();
            Resources.UnloadUnusedAssets();
            yield return null;
            yield return null;
            yield return null;

            // Kept in a field because SceneLoaded needs the target name after the empty scene has
            // loaded.
            mNeedLoadSceneName = name;

            // When PlayState.firstEnterGame is false, the load goes through "Scene_NULL" first and
            // SceneLoaded chains on to the real scene. Otherwise the target loads directly.
            if (!PlayState.firstEnterGame)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_NULL");
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(mNeedLoadSceneName);
            }
            
            UnitySceneLoadProgress = 1.0f;
            
        }

        /// <summary>
        /// Waits one frame after the empty scene loads, then loads the real target.
        /// </summary>
        IEnumerator __LoadScene(string name)
        {
     
            yield return null;
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>
        /// The empty scene only triggers the second hop, so the finish handling runs once, for the
        /// real scene. The receiver is notified once and then cleared, so a later load without a
        /// receiver sends no stale notification. The main city also gets its hall effect applied.
        /// </summary>
        void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
        {
            if(scene.name.Equals("Scene_NULL"))
            {
                StartCoroutine(__LoadScene(mNeedLoadSceneName));
                return;
            }
            IsInLoadingUnityScene = false;
            Singleton<CameraManager>.GetSingleton().DestroyUnusedCamera();

            if (loadSceneReceiver != null)
            {
                Event evt = eventManager.CreateEvent(EEventName.EN_UNITY_SCENE_LOAD_FINISH);
                eventManager.PostEvent(evt, loadSceneReceiver);
                loadSceneReceiver = null;
            }
            
            if(Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_MainCity)
            {
                Singleton<SceneEffectManager>.GetSingleton().SetDaTingEffect(Singleton<GlobalSetup>.GetSingleton().mDaTingEffect);
            }
        }

        /// <summary>
        /// True for three region types: arena, real-time sparring and arena-for-fun.
        /// </summary>
        public bool IsJJCLike()
        {
            PublicEnum.ERegionType regionType = Region.getCurRegionType();

            if (regionType == PublicEnum.ERegionType.ERT_ARENA ||
               regionType == PublicEnum.ERegionType.ERT_RealTime_QIE_CUO ||
               regionType == PublicEnum.ERegionType.ERT_ARENA_FOR_FUN)
                return true;

            return false;
        }
        public static bool isAndroidPublish()
        {
            return true;
        }

        void invokeCanGetFixedTime()
        {
            sceenEffectManager.canGetFixedTime();
        }

        /// <summary>
        /// The message's type field selects the display. 1 shows a one-button message box whose two
        /// callbacks both just hide it. 2 posts a short-prompt event. 3 posts a tip event, adding
        /// PosIndex "up" when any of three battle UIs is open. Other values are ignored, and the
        /// handler always returns true.
        /// </summary>
        public bool OnMsgInfoToCli(object inputStream)
        {
            Event evt;
            CCMsgInfoToCli msg = inputStream as CCMsgInfoToCli;
            int showType = (int)msg.type;
            switch (showType)
            {
                case 1: //弹窗显示
                    {
                        string title = StrTable.getStr(100026);//提示
                        string okStr = StrTable.getStr(100028);// 确定
                        Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(title, msg.infoMsg, "", okStr,
                            (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                        break;
                    }
                case 2: //弹幕显示
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", msg.infoMsg);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    break;
                case 3:
                    {
                        {
                            evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                            evt.AddParam("Value", msg.infoMsg);
                          
                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mState == UIModulesState.open
                                || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().mState == UIModulesState.open
                                || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mState == UIModulesState.open )
                            {
                                evt.AddParam("PosIndex", "up");
                            }
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        }
                        break;
                    }
            }
            return true;
        }

        public bool OnAskQQPayInfo(object inputStream)
        {
            // Reads the pay parameters from the AndroidSdkConnector that Init adds to this object.
            // Each indexer throws KeyNotFoundException if its key is missing from the returned
            // dictionary. The five values are copied into the reply, which is sent back to the
            // server.
            Dictionary<string, string> resultDic = GetSingleton().GetComponent<AndroidSdkConnector>().GetPayParams();

            CCMsgGiveQQPayInfo payMsg = new CCMsgGiveQQPayInfo();
            payMsg.openid = resultDic["openId"];
            payMsg.openkey = resultDic["openKey"];
            payMsg.pay_token = resultDic["payToken"];
            payMsg.pf = resultDic["pf"];
            payMsg.pfkey = resultDic["pfKey"];
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGiveQQPayInfo, payMsg);
            return true;
        }

        public void OnApplicationQuit()
        {

        }

        public void TestLoadAllAssetUseBundle()
        {
            StartCoroutine(ArchiveManager.GetSingleton().TestLoadAllAssetUseBundle());
        }

        /// <summary>
        /// Calls the static RestartGame method on the Java connector class. The using block
        /// disposes the Java class reference afterwards.
        /// </summary>
        public void Restart()
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.obvatra.sdkconnector.Connector"))
            {
                Debug.Log("RestartGame ");
                javaClass.CallStatic("RestartGame");
            }
        }

        /// <summary>
        /// Target scene name, written by _LoadScene and read by SceneLoaded to continue after
        /// "Scene_NULL".
        /// </summary>
        string mNeedLoadSceneName = "";
    }
}
