/*
 * Owns the NGUI roots for 2D, 3D and movie UI, and keeps a registry of every 2D panel created
 * through it, each paired with a UIBool flag. Init must run first: it instantiates the roots and
 * cameras that the Create2DUI overloads parent new panels to. Update, called from outside once per
 * frame, advances timed states that other calls start: the notify block from KillNotify, the
 * full-screen block from OpenFullScreenBlock, and delayed destruction queued by Destory2DUIDelay.
 * HideAll and RestoreHideAll share a counted hide list, and the nested API_UIManager class exposes
 * a subset of these calls to Lua scripts.
 */
using System.Collections.Generic;
using UnityEngine;

using ResourceControl;
using System;
using UniLua;

namespace PridaTec
{
    public class UIManager : Singleton<UIManager>
    {
        /// < 定义UI的根GameObject，One 2D UI must have a 2D UI Root node

        private EventReceiver mEventReceiver;
        private GameObject mUIRoot2D;
        private UIRoot mNGUIRoot2D;
        private GameObject mUIRoot2D_Movie;
        private GameObject mBottomEventObject;

        private GameObject mUIRoot3D;
        private Camera     m2DCamera;
        private UICamera   mUI2DCamera;

        /// < 记录所有打开的2DUI
        public class UIBool
        {
            public bool value = false;
        }
        /// <summary>
        /// Each Create2DUI overload adds its panel here and Destory2DUI removes it. The UIBool
        /// starts false and is read by the Lua WaitUIOpened and WaitUIClosed functions as the
        /// panel's open flag.
        /// </summary>
        private Dictionary<UI2DBase, UIBool> mAll2DUIs = new Dictionary<UI2DBase, UIBool>();
        /// <summary>
        /// Panels queued by Destory2DUIDelay, mapped to the child path whose tween Update waits on
        /// before destroying them.
        /// </summary>
        private Dictionary<UI2DBase, string> mDelayDestory = new Dictionary<UI2DBase, string>();

        // 最下层的事件捕获类
        private string mBottomEvent = "DiCengShiJian";

        /// <summary>
        /// Static, so the single exclusive notify target is shared by every instance. Null means no
        /// restriction.
        /// </summary>
        private static GameObject mOnlyWidgetNotify = null;

        // kill notify
        float mKillNotifyTime = 0;
        /// <summary>
        /// Time accumulated since KillNotify, in scaled or unscaled seconds depending on
        /// mKillNotifyCareTimeScale.
        /// </summary>
        float mKillNotifyTimeDelta = 0;
        bool mKillNotifyCareTimeScale = false;
        /// <summary>
        /// Set once the accumulated time passes the limit. The following Update then clears
        /// UICamera.KillNotify, so the block lasts one frame past the limit.
        /// </summary>
        bool mKillNotifyMoreOneFrame = false;

        /// <summary>
        /// 异步UI加载
        /// </summary>
        Dictionary<int, string> mWaitOpenUI = new Dictionary<int, string>();
        Dictionary<int, string> mCloseOpenUI = new Dictionary<int, string>();
        List<int> mUIIDHelp = new List<int>();
        /// <summary>
        /// Coroutine function IDs that ResumeFun resumes during Update. mNeedResumeFunHelp filters
        /// out duplicates within one pass.
        /// </summary>
        List<int> mNeedResumeFun = new List<int>();
        List<int> mNeedResumeFunHelp = new List<int>();

        /// <summary>
        /// 遮罩层
        /// </summary>
        int mFullScreenBlockCheck = int.MaxValue;
        /// <summary>
        /// Together with mFullScreenBlockCheck (int.MaxValue means idle, otherwise a frame counter
        /// that OpenFullScreenBlock starts at 0), these drive the block's two exits in Update: a
        /// frame-based check and an eight-second unscaled timeout.
        /// </summary>
        bool mFullScreenBlockCheckTime = false;
        float mFullScreenBlockCheckDelta = 0;

        /// <summary>
        /// 录制场景
        /// </summary>
        public List<UI2DBase> mRecordSceneAllHideUI = new List<UI2DBase>();

        /// <summary>
        /// HideAll
        /// </summary>
        List<UI2DBase> mAllHideByAlpha = new List<UI2DBase>();
        /// <summary>
        /// helper
        /// </summary>
        List<UI2DBase> hideAllHelp = new List<UI2DBase>();

        public GameObject  UIRoot2D
        {
            get { return mUIRoot2D; }
        }
        public GameObject UIRoot3D
        {
            get { return mUIRoot3D; }
        }

        public GameObject  UIRoot2D_Movie
        {
            get { return mUIRoot2D_Movie; }
        }

        public Camera _2DCamera
        {
            get{ return m2DCamera; }
        }

        public UICamera UI2DCamera
        {
            get{ return mUI2DCamera; }
        }


        public Dictionary<UI2DBase, UIBool> All2DUIs
        {
            get { return mAll2DUIs; }
        }
        public GameObject BottomEventObject
        {
            get { return mBottomEventObject; }
        }

        public float activeHeight
        {
            get
            {
                return mNGUIRoot2D.activeHeight;
            }
        }
        // Ngui的bug，activeWidth在320x480下，返回的为640，现在重新调整一下
        public float activeWidth
        {
            get
            {
                // Width is derived from the root's active height times the screen ratio. For
                // example, height 640 with ratio 1.5 gives 960.
                return activeHeight * ScreenAdapterSystem.ScreenRadio;
            }
        }
        public float activeScale
        {
            get
            {
                return mNGUIRoot2D.pixelSizeAdjustment;
            }
        }
        public float rootScaleValue
        {
            get
            {
                // The inverse of the 2D root's x scale. For example, a local scale of 0.0025
                // yields 400.
                return (1f / mUIRoot2D.gameObject.transform.localScale.x);
            }
        }

        #region 特效      
        /// <summary>
        /// 战斗结算
        /// </summary>
        public string mEffect_StarFinished = "eff_ui_shengli";

        /// <summary>
        /// 宝箱
        /// </summary>
        public string[] mEffect_TreasureOpen = new string[] { "eff_ui_baoxiang_tong", "eff_ui_baoxiang_yin", "eff_ui_baoxiang_jin" };

        /// <summary>
        /// 战斗结算金币
        /// </summary>
        public string mFightAccount = "eff_ui_pve_zhandoujiesuan";

        /// <summary>
        /// 大厅充值按钮发光
        /// </summary>
        public string mDaTingChongZhi = "eff_ui_dating_chongzhi";

        /// <summary>
        /// 大厅招唤按钮发光
        /// </summary>
        public string mDaTingZhaoHuang = "eff_ui_dating_zhaohuan";

        /// <summary>
        /// 大厅VIP按钮发光
        /// </summary>
        public string mDaTingVIP = "eff_ui_vip_saoguang";

        /// <summary>
        /// 时空碎片宝石特效
        /// </summary>
        public string mTimeRockHongSe = "eff_ui_baoshi_hongse";
        public string mTimeRockLanSe = "eff_ui_baoshi_lanse";
        public string mTimeRockLvSe = "eff_ui_baoshi_lvse";
        public string mTimeRockZiSe = "eff_ui_baoshi_zise";
        public string mTimeRockHuangSe = "eff_ui_baoshi_huangse";

        /// <summary>
        /// 名将技能
        /// </summary>
        public string mEffect_MingJiangSkillActive = "eff_ui_guangyun";
        public string mEffect_MingJiangSkillOnClick = "eff_ui_dianji";

        #endregion

        public UIManager()
        {
        }

        ~UIManager()
        {
        }

        /// <summary>
        /// Must run before any Create2DUI call or any property that reads the roots, since those
        /// all dereference the objects created here.
        /// </summary>
        public void             Init()
        {
            NGUIParticle.mEditor    = false;
            // Gives NGUIParticle the resource manager's prefab loader and loaded-check, so
            // particle effects in UI load through the same path.
            NGUIParticle.LoadTool   = ResourceManager.LoadPrefab;
            NGUIParticle.HasLoadedTool  = ResourceManager.PrefabLoaded;

            mEventReceiver = new EventReceiver(OnEvent);
            
            // 2D UI
            GameObject mUIroot = ResourceManager.LoadPrefabCareLocal("UI Root (2D)");
            mUIRoot2D = GameObject.Instantiate(mUIroot) as GameObject;
            mNGUIRoot2D = mUIRoot2D.GetComponent<UIRoot>();
            if (Application.isPlaying)
            {
                // DontDestroyOnLoad only works in play mode. Here it keeps the root alive across
                // scene loads.
                GameObject.DontDestroyOnLoad(mUIRoot2D);
            }
            // Takes the first Camera and the first UICamera under the root, inactive ones
            // included. Indexing [0] requires the prefab to contain at least one of each.
            m2DCamera = mUIRoot2D.GetComponentsInChildren<Camera>(true)[0];
            mUI2DCamera = mUIRoot2D.GetComponentsInChildren<UICamera>(true)[0];


            // 3D UI
            GameObject uiRoot = ResourceManager.LoadPrefabCareLocal("UI Root (3D)");
            mUIRoot3D = GameObject.Instantiate(uiRoot) as GameObject;
            if (Application.isPlaying)
            {
                GameObject.DontDestroyOnLoad(mUIRoot3D);
            }

            // The prefab must contain a direct child named as in mBottomEvent for this lookup to
            // succeed.
            mBottomEventObject = mUIRoot2D.transform.FindChild(mBottomEvent).gameObject;

            // 加入屏幕适配系统
            ScreenAdapterSystem.RegisterCamera(m2DCamera);

            // Routes PublicInfo's icon-setting callbacks to the two CommonUtils.SetIcon overloads.
            PublicInfo.SetIconTwoParamHandle    = CommonUtils.SetIcon;
            PublicInfo.SetIconThreeParamHandle  = CommonUtils.SetIcon;
        }

        public void             UnInit()
        {
            GameObject.Destroy(mUIRoot3D);
            mUIRoot3D = null;
            mEventReceiver = null;
        }

        /// <summary>
        /// The prefab is loaded here only to check that it exists. A missing resource is logged,
        /// but the panel is still constructed from the name and registered. Dictionary.Add throws
        /// on a duplicate key, which cannot happen for a freshly built instance.
        /// </summary>
        public UI2DBase         Create2DUI(string resourceName, UI2DBase.DepthLevel depthType = UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType intractiveWhitSceneType = UI2DBase.IntractiveWhitSceneType.Default)
        {
            GameObject tmpobject = ResourceManager.LoadPrefabCareLocal(resourceName);
            if (null == tmpobject )
            {
                Debug.LogError("can not find : " + resourceName + " in Create2DUI");
            }

            UI2DBase ret = new UI2DBase(resourceName);
            ret.Init(mUIRoot2D, depthType, intractiveWhitSceneType);
            mAll2DUIs.Add(ret, new UIBool());
            return ret;
        }

        /// <summary>
        /// Wraps an existing GameObject instead of loading one by name. The panel is parented under
        /// the 2D root and registered the same way.
        /// </summary>
        public UI2DBase Create2DUI(GameObject instance, UI2DBase.DepthLevel depthType = UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType intractiveWhitSceneType = UI2DBase.IntractiveWhitSceneType.Default)
        {
            UI2DBase ret = new UI2DBase(instance);
            ret.Init(mUIRoot2D, depthType, intractiveWhitSceneType);
            mAll2DUIs.Add(ret, new UIBool());
            return ret;
        }

        /// <summary>
        /// Same as the name-based Create2DUI, but parents the panel to the movie root. That root
        /// exists only between OpenMovie and CloseMovie; outside that window the parent passed to
        /// ret.Init is null.
        /// </summary>
        public UI2DBase         Create2DUI_Movie(string resourceName, UI2DBase.DepthLevel depthType = UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType intractiveWhitSceneType = UI2DBase.IntractiveWhitSceneType.Default)
        {
            GameObject tmpobject = ResourceManager.LoadPrefabCareLocal(resourceName);
            if ( null == tmpobject )
            {
                Debug.LogError("can not find : " + resourceName + " in Create2DUI_Movie");
            }

            UI2DBase ret = new UI2DBase(resourceName);
            ret.Init(mUIRoot2D_Movie, depthType, intractiveWhitSceneType);
            mAll2DUIs.Add(ret, new UIBool());
            return ret;
        }

        public bool Contain(UI2DBase ui)
        {
            return mAll2DUIs.ContainsKey(ui);
        }

        /// <summary>
        /// Calls UnInit on the panel, unregisters it, then has NGUI release draw calls that are no
        /// longer used. It does not hide the panel, so callers in this file call Hide first.
        /// </summary>
        public void Destory2DUI(UI2DBase ui)
        {
            ui.UnInit();
            mAll2DUIs.Remove(ui);
            UIDrawCall.ReleaseInactive();
        }

        public void Destory2DUIDelay(UI2DBase ui, string aniNode)
        {
            // Dictionary.Add throws if the same panel is already queued. Update destroys the panel
            // once the tween on the named child has finished.
            mDelayDestory.Add(ui, aniNode);
        }

        /// <summary>
        /// The order within a frame is fixed: notify block, then full-screen block checks, then at
        /// most one delayed destruction, then coroutine resumes.
        /// </summary>
        public void Update()
        {
            if (UICamera.KillNotify)
            {
                // Scaled time makes the notify block follow slow motion or pause. Unscaled time
                // counts real seconds.
                if (mKillNotifyCareTimeScale)
                {
                    mKillNotifyTimeDelta += Time.deltaTime;
                }
                else
                {
                    mKillNotifyTimeDelta += Time.unscaledDeltaTime;
                }

                // Runs one frame after the flag below is set, so the limit check and the clear
                // never happen in the same frame. For example, a 0.5 s limit with 0.2 s frames
                // sets the flag on the third frame (0.6 s) and clears KillNotify on the fourth.
                if (mKillNotifyMoreOneFrame)
                {
                    UICamera.KillNotify = false;
                }

                if (mKillNotifyTimeDelta > mKillNotifyTime && !mKillNotifyMoreOneFrame)
                {
                    mKillNotifyMoreOneFrame = true;
                }
            }

            

            // int.MaxValue marks the frame check as idle. OpenFullScreenBlock sets the counter to
            // 0, so it reaches 3 on the third Update after opening, and only then is the player's
            // state examined, once.
            if (mFullScreenBlockCheck != int.MaxValue)
            {
                ++mFullScreenBlockCheck;
                if (mFullScreenBlockCheck > 2)
                {
                    bool close = false;
                    // The block stays open only while the main player exists and its state machine
                    // is in Navigation. Otherwise it is closed.
                    if (PlayState.mainPlayer == null)
                    {
                        close = true;
                    }
                    else
                    {
                        EPlayerState pst = (EPlayerState)PlayState.mainPlayer.GetFSM().CurrentState().StateType();
                        if (pst != EPlayerState.Navigation)
                        {
                            close = true;
                        }
                    }

                    if (close)
                    {
                        CloseFullScreenBlock();
                    }

                    // The counter returns to idle whether or not the block was closed, so this
                    // check runs once per OpenFullScreenBlock.
                    mFullScreenBlockCheck = int.MaxValue;
                }
            }

            if (mFullScreenBlockCheckTime)
            {
                mFullScreenBlockCheckDelta += Time.unscaledDeltaTime;
                // Timeout: once more than 8 unscaled seconds have passed since opening, the block
                // is closed regardless of the frame check. CloseFullScreenBlock clears the timer
                // flag, so this fires once.
                if (mFullScreenBlockCheckDelta > 8)
                {
                    CloseFullScreenBlock();
                }
            }


            // Each queued panel waits while its TweenScale, or its TweenAlpha if it has no
            // TweenScale, is still enabled. The first panel whose tween has finished is hidden,
            // destroyed and removed. The loop then breaks at once, because removing an entry
            // invalidates the dictionary's enumerator, so other finished panels wait for later
            // frames.
            foreach (var value in mDelayDestory)
            {
                TweenScale ac;
                TweenAlpha acTwA;
                // The child path is searched under the panel's root transform. A child with
                // neither tween component is passed over each frame and stays queued.
                GameObject ga = value.Key.GameObject.transform.FindChild(value.Value).gameObject;
                if (ga != null)
                {
                    ac = ga.GetComponent<TweenScale>();
                    acTwA = ga.GetComponent<TweenAlpha>();
                    if (ac != null)
                    {
                        //无Alpha情况
                        if (ac.enabled)
                        {
                            continue;
                        }
                        value.Key.Hide();
                        Destory2DUI(value.Key);
                        mDelayDestory.Remove(value.Key);
                        break;
                    }
                    else if(acTwA != null)
                    {
                        //无显示情况
                        if (acTwA.enabled)
                        {
                            continue;
                        }
                        value.Key.Hide();
                        Destory2DUI(value.Key);
                        mDelayDestory.Remove(value.Key);
                        break;
                    }
                }
            }
            ResumeFun();
        }


        /// <summary>
        /// Resumes each distinct coroutine ID queued in mNeedResumeFun once, then empties both
        /// lists so the next pass starts fresh.
        /// </summary>
        void ResumeFun()
        {
            for ( int i = 0; i < mNeedResumeFun.Count; ++i )
            {
                if ( !mNeedResumeFunHelp.Contains(mNeedResumeFun[i]))
                {
                    mNeedResumeFunHelp.Add(mNeedResumeFun[i]);
                    Singleton<CoroutineScriptManager>.GetSingleton().Resume(mNeedResumeFun[i]);
                }
            }
            mNeedResumeFun.Clear();
            mNeedResumeFunHelp.Clear();
        }

        /// <summary>
        /// 签署权
        /// </summary>
        public bool         Notify(GameObject go)
        {
            // With no exclusive widget set, every object may receive notifications. Otherwise only
            // the object given to BeginOnlyWidgetNotify may, until EndOnlyWidgetNotify clears it.
            if (null == mOnlyWidgetNotify)
            {
                return true;
            }
            if (go == mOnlyWidgetNotify)
            {
                return true;
            }
            return false;
        }

        public void BeginOnlyWidgetNotify(GameObject obj)
        {
            mOnlyWidgetNotify = obj;
        }

        public void EndOnlyWidgetNotify()
        {
            mOnlyWidgetNotify = null;
        }

        /// <summary>
        /// Creates the movie root at most once and registers its first camera with the screen
        /// adapter. Repeated calls do nothing while the root exists, and CloseMovie undoes both
        /// steps.
        /// </summary>
        public void OpenMovie()
        {
            if (null == mUIRoot2D_Movie)
            {
                mUIRoot2D_Movie = (GameObject)GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal("UI Root (2D)_Movie"));
                ScreenAdapterSystem.RegisterCamera(mUIRoot2D_Movie.GetComponentsInChildren<Camera>(true)[0]);
            }
        }

        public void CloseMovie()
        {
            if (null != mUIRoot2D_Movie)
            {
                ScreenAdapterSystem.UnRegisterCamera(mUIRoot2D_Movie.GetComponentsInChildren<Camera>(true)[0]);
                GameObject.DestroyImmediate(mUIRoot2D_Movie);
                mUIRoot2D_Movie = null;
            }
        }

        /// <summary>
        /// Sets the 2D root panel's alpha to 0.002 rather than 0 and records the state in
        /// mHideUI2DRoot. ShowUI2DRoot restores alpha 1.
        /// </summary>
        public void HideUI2DRoot()
        {
            mHideUI2DRoot = true;
            Singleton<UIManager>.GetSingleton().UIRoot2D.GetComponent<UIPanel>().alpha = 0.002f;
        }

        public void ShowUI2DRoot()
        {
            mHideUI2DRoot = false;
            Singleton<UIManager>.GetSingleton().UIRoot2D.GetComponent<UIPanel>().alpha = 1.0f;
        }

        public bool GetUI2DRootVisible()
        {
            // The root counts as visible only when alpha is exactly 1, so both the hidden alpha of
            // 0.002 and any partial fade read as not visible.
            if (1 == Singleton<UIManager>.GetSingleton().UIRoot2D.GetComponent<UIPanel>().alpha)
            {
                return true;
            }
            return false;
        }


        public bool mHideUI2DRoot = false;

        /// <summary>
        /// 切到战斗场景前
        /// </summary>
        public void RecordScene(bool enable)
        {
            // With true, hides every active panel except FullTargetPanel and remembers it, along
            // with the head info pool and the FPS display. With false, reactivates the remembered
            // panels (skipping null entries) and clears the list.
            if ( enable )
            {
                // Restores any previous recording first. Otherwise panels hidden by an earlier
                // call would now be inactive, would not be recorded again, and would not be shown
                // again.
                RecordScene(false);

                foreach (var ui in mAll2DUIs)
                {
                    if (ui.Key.LogicUIName.Equals("FullTargetPanel"))
                    {
                        continue;
                    }
                    if (ui.Key.GameObject.activeSelf)
                    {
                        mRecordSceneAllHideUI.Add(ui.Key);
                        ui.Key.SetActive(false);
                    }
                }

                Singleton<HeadInfoPoolManager>.GetSingleton().HeadInfoPoolRoot.SetActive(false);

                ShowFps fps = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<ShowFps>();
                if (fps != null)
                {
                    fps.enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < mRecordSceneAllHideUI.Count; ++i)
                {
                    if (mRecordSceneAllHideUI[i] != null)
                    {
                        mRecordSceneAllHideUI[i].SetActive(true);
                    }
                }

                mRecordSceneAllHideUI.Clear();
                
                Singleton<HeadInfoPoolManager>.GetSingleton().HeadInfoPoolRoot.SetActive(true);

                ShowFps fps = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<ShowFps>();
                if (fps != null)
                {
                    fps.enabled = true;
                }
            }
        }

        public void     WaitUIOpened(int id, string name)
        {
            // Stores the coroutine ID waiting on the named panel. Dictionary.Add throws if that ID
            // is already waiting.
            mWaitOpenUI.Add(id, name);
        }

        public void WaitUIClosed(int id, string name)
        {
            // Same as WaitUIOpened but for closing. A duplicate ID also throws here.
            mCloseOpenUI.Add(id, name);
        }

        public void     KillDrag()
        {
            UICamera.KillDrag = true;
        }

        public void     ResumeDrag()
        {
            UICamera.KillDrag = false;
        }

        /// <summary>
        /// Blocks UI notifications through UICamera.KillNotify for the given number of seconds,
        /// capped at 3 with an error log. Update ends the block, and calling again restarts the
        /// count.
        /// </summary>
        public void     KillNotify(float time, bool careTimeScale)
        {
            mKillNotifyTime = time;
            if (mKillNotifyTime > 3)
            {
                mKillNotifyTime = 3;
                Debug.LogError(string.Format("KillNotify设置的time为：{0}超过了3秒，强制设置为3s", time));
            }
            mKillNotifyCareTimeScale = careTimeScale;
            mKillNotifyTimeDelta = 0;
            mKillNotifyMoreOneFrame = false;

            UICamera.KillNotify = true;
        }

        /// <summary>
        /// Asks listeners to show the full-screen block by sending an event, then starts both exits
        /// checked in Update: the third-frame player-state check and the 8-second timeout.
        /// </summary>
        public void     OpenFullScreenBlock()
        {
            Event ufsieevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_FULLSCREENBLOCK_UI);
            Singleton<EventManager>.GetSingleton().SendEvent(ufsieevt);

            mFullScreenBlockCheck = 0;
            mFullScreenBlockCheckTime = true;
            mFullScreenBlockCheckDelta = 0;
        }

        /// <summary>
        /// Sends the close event and stops the timeout. The frame counter is left as it is; Update
        /// idles it after its single check.
        /// </summary>
        void            CloseFullScreenBlock()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_FULLSCREENBLOCK_UI);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            mFullScreenBlockCheckTime = false;
            mFullScreenBlockCheckDelta = 0;
        }

        /// <summary>
        /// Hides every registered panel except the listed exceptions and a fixed set of
        /// always-visible panels (the lobby short prompt and several modules). Nested calls are
        /// counted in each panel's mHideAllWeight, so each HideAll needs its own RestoreHideAll.
        /// For example, two HideAll calls on an active panel raise its weight to 2 and add it to
        /// mAllHideByAlpha once; the first RestoreHideAll drops the weight to 1 and keeps the panel
        /// hidden, and the second reaches 0 and shows it.
        /// </summary>
        public void HideAll(params UI2DBase[] except)
        {
            foreach (var ui in All2DUIs)
            {
                if (ui.Key == Singleton<ShortPromptInDaTingSystem>.GetSingleton().mUI2DBase)continue;
                if (ui.Key.GameObject == null) continue;

                if (ui.Key == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase)
                        continue;
                if(ui.Key == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().mUI2DBase)
                        continue;
                if(ui.Key == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SystemAnnouncement>().mUI2DBase)
                        continue;
                if(ui.Key == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().mUI2DBase)
                        continue;
                if(ui.Key == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mUI2DBase)
                    continue;

                // bmark records whether the panel is already in the hide list from an earlier
                // HideAll.
                bool bmark = false;
                for (int i = 0; i < mAllHideByAlpha.Count; ++i)
                {
                    if ( mAllHideByAlpha[i] == ui.Key )
                    {
                        bmark = true;
                        break;
                    }
                }

                bool needhide = true;
                for (int i = 0; i < except.Length; i++)
                {
                    if (except[i] == ui.Key)
                    {
                        // An excepted panel that is already in the hide list still gets its weight
                        // raised, so this call's matching RestoreHideAll does not reveal it early.
                        if (bmark)
                        {
                            ui.Key.mHideAllWeight += 1;
                        }
                        needhide = false;
                        break;
                    }
                }

                if (needhide)
                { 
                    // A panel that is already inactive is counted only if this manager hid it. A
                    // panel hidden by other code is left alone and not added to the list.
                    if ( !ui.Key.GameObject.activeSelf )
                    {
                        if ( bmark )
                        {
                            ui.Key.mHideAllWeight += 1;
                        }
                        continue;
                    }
                    ui.Key.SetActive(false);
                    ui.Key.mHideAllWeight += 1;
                    if (!bmark)
                    {
                        mAllHideByAlpha.Add(ui.Key);
                    }
                }
                
            }
        }

        /// <summary>
        /// Lowers each listed panel's weight and reactivates those that reach zero. Null entries
        /// and panels whose GameObject is gone are skipped and stay listed.
        /// </summary>
        public void RestoreHideAll()
        {
            for (int i = 0; i < mAllHideByAlpha.Count; ++i)
            {
                if (mAllHideByAlpha[i] != null && null != mAllHideByAlpha[i].GameObject )
                {
                    mAllHideByAlpha[i].mHideAllWeight -= 1;
                    if (mAllHideByAlpha[i].mHideAllWeight <= 0)
                    {
                        hideAllHelp.Add(mAllHideByAlpha[i]);
                        mAllHideByAlpha[i].SetActive(true);
                    }
                }

            }

            // Removal happens after the loop because removing from mAllHideByAlpha while indexing
            // through it would skip elements.
            for (int i = 0; i < hideAllHelp.Count; ++i)
            {
                mAllHideByAlpha.Remove(hideAllHelp[i]);
            }

            hideAllHelp.Clear();

            // Called after every restore, even when no panel was reactivated.
            UI2DBase.AdjustIntractiveWhitScene();
        }

        // 事件处理
        private bool    OnEvent(Event evt)
        {
            // 新手引导中就取消事件响应
            if (PlayState.mainPlayer == null || !PlayState.mainPlayer.mCompleteMember.mYingDaoOpen)
            {
                return false;
            }

            evt.GetName();
            return true;
        }




        /// <summary>
        /// Spawns the effect at the origin with identity rotation and unit scale, reparents it
        /// under parent, and returns its effect ID.
        /// </summary>
        public int CreateLoopEffect(string resourceName, GameObject parent)
        {
            FxEffect es = FxEffectManager.Instance().CreateEffectToScene(resourceName, null, Vector3.zero, Quaternion.identity, Vector3.one);
            CommonUtils.AddChild(parent, es.GetEffectObj());
            return es.mID;
        }

        /// <summary>
        /// Like CreateLoopEffect, but marks the effect to ignore time control and returns the
        /// lifetime from its EffectScript. The effect object must carry an EffectScript component.
        /// </summary>
        public float CreateOnceEffect(string resourceName, GameObject parent)
        {
            FxEffect es = FxEffectManager.Instance().CreateEffectToScene(resourceName, null, Vector3.zero, Quaternion.identity, Vector3.one);
            es.SetIgnoreTimeControl();
            CommonUtils.AddChild(parent, es.GetEffectObj());
            return es.GetEffectObj().GetComponent<EffectScript>().lifeTime;
        }

        /// <summary>
        /// A Lua library of UI functions. Each static function reads its arguments from the Lua
        /// stack starting at index 1 and returns the number of values it pushed.
        /// </summary>
        public class API_UIManager
        {
            public const string LIB_NAME = "API_UIManager";

            public static int OpenLib(ILuaState lua)
            {
                NameFuncPair[] uiMgrFuncs = { new NameFuncPair("WaitUIOpened", WaitUIOpened),
                                              new NameFuncPair("WaitUIClosed", WaitUIClosed),
                                              new NameFuncPair("KillDrag", KillDrag),
                                              new NameFuncPair("ResumeDrag", ResumeDrag),
                                              new NameFuncPair("DaTingMenuType", DaTingMenuType),
                                              new NameFuncPair("DisableGongNueZuLevelUpUI", DisableGongNueZuLevelUpUI),
                                              new NameFuncPair("KillUINotify", KillUINotify),
                                              new NameFuncPair("OpenFullScreenBlock", OpenFullScreenBlock),
                                              new NameFuncPair("CloseFullScreenBlock", CloseFullScreenBlock),
                                              new NameFuncPair("CreateUI", CreateUI),
                                              new NameFuncPair("DeleteUI", DeleteUI),
                                              new NameFuncPair("IsOpen", IsOpen),
                                              new NameFuncPair("DaTingSlideMenuState", DaTingSlideMenuState),
                                              new NameFuncPair("HideProecressText", HideProecressText), 
                                              new NameFuncPair("EndLoadingUI", EndLoadingUI),
                };
                    
                // Builds a new table of these functions and leaves it on the stack, hence the
                // return of 1.
                lua.L_NewLib(uiMgrFuncs);
                return 1;
            }

            /// <summary>
            /// If no registered panel with the given logic name has its UIBool set, the running
            /// coroutine's ID is queued and the Lua coroutine yields. Otherwise it returns at once.
            /// </summary>
            static private int WaitUIOpened(ILuaState lua)
            {
                string uiLogic = lua.ToString(1);
                bool isOpend = false;
                foreach (var ui in Singleton<UIManager>.GetSingleton().All2DUIs)
                {
                    if (ui.Key.LogicUIName == uiLogic && ui.Value.value == true)
                    {
                        isOpend = true;
                        break;
                    }
                }

                if (!isOpend)
                {
                    Singleton<UIManager>.GetSingleton().WaitUIOpened(Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua), uiLogic);
                    lua.Yield(0);
                }
                return 0;
            }

            /// <summary>
            /// The mirror of WaitUIOpened: it yields only while some panel with that logic name is
            /// flagged open.
            /// </summary>
            static private int WaitUIClosed(ILuaState lua)
            {
                string uiLogic = lua.ToString(1);
                bool isClosed = true;
                foreach (var ui in Singleton<UIManager>.GetSingleton().All2DUIs)
                {
                    if (ui.Key.LogicUIName == uiLogic && ui.Value.value == true)
                    {
                        isClosed = false;
                        break;
                    }
                }

                if (!isClosed)
                {
                    Singleton<UIManager>.GetSingleton().WaitUIClosed(Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua), uiLogic);
                    lua.Yield(0);
                }
                return 0;
            }

            static int KillDrag(ILuaState lua)
            {
                Singleton<UIManager>.GetSingleton().KillDrag();
                return 0;
            }

            static int ResumeDrag(ILuaState lua)
            {
                Singleton<UIManager>.GetSingleton().ResumeDrag();
                return 0;
            }

            static int DaTingMenuType(ILuaState lua)
            {
                lua.PushBoolean(Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.mQieHuanType);
                return 1;
            }

            static int DisableGongNueZuLevelUpUI(ILuaState lua)
            {
                GongLueZuShengJiUI.mDisable = lua.ToBoolean(1);
                return 0;
            }

            static int KillUINotify(ILuaState lua)
            {
                // Argument 1 is the duration in seconds; argument 2 selects whether scaled time is
                // used.
                float time = (float)lua.ToNumber(1);
                bool careTimeScale = lua.ToBoolean(2);

                Singleton<UIManager>.GetSingleton().KillNotify(time, careTimeScale);

                return 0;
            }

            static int OpenFullScreenBlock(ILuaState lua)
            {
                Singleton<UIManager>.GetSingleton().OpenFullScreenBlock();
                return 0;
            }

            static int CloseFullScreenBlock(ILuaState lua)
            {
                Singleton<UIManager>.GetSingleton().CloseFullScreenBlock();
                return 0;
            }

            /// <summary>
            /// Panels created from Lua. DeleteUI and CloseAllUIInScriptCreate act only on entries
            /// in this list.
            /// </summary>
            static List<UI2DBase> mAllUI2DBase = new List<UI2DBase>();
            static int CreateUI(ILuaState lua)
            {
                string uiName = lua.ToString(1);
                // Script panels use the InValid interaction type and get
                // GuideManager.ExcludeKeyName prepended to their logic name. The UI2DBase is
                // returned to Lua as light userdata.
                UI2DBase ui2d = Singleton<UIManager>.GetSingleton().Create2DUI(uiName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
                ui2d.LogicUIName = GuideManager.ExcludeKeyName + uiName;
                ui2d.Show("");
                mAllUI2DBase.Add(ui2d);
                lua.PushLightUserData(ui2d);
                return 1;
            }

            static int DeleteUI(ILuaState lua)
            {
                // Objects not created by CreateUI, including null, are ignored.
                UI2DBase ui2d = lua.ToObject(1) as UI2DBase;
                if (mAllUI2DBase.Contains(ui2d))
                {
                    mAllUI2DBase.Remove(ui2d);
                    ui2d.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(ui2d);
                    ui2d = null;
                }
                return 0;
            }

            static int IsOpen(ILuaState lua)
            {
                string logicName = lua.ToString(1);
                // Checks UI2DBase's list of shown panels rather than mAll2DUIs, so the result
                // reflects visibility, not registration.
                bool ret = UI2DBase.mAllShowUI2DBase.Find(x => { return x.LogicUIName == logicName; }) != null;
                lua.PushBoolean(ret);
                return 1;
            }

            static int DaTingSlideMenuState(ILuaState lua)
            {
                bool ret = false;
                // True only when the lobby main UI is open, the child DiBuAnNiuPanel/DiBan exists,
                // and its widget width is exactly 797.
                if (UIModulesState.open == Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.mState)
                {
                    Transform factTransform = Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.mDaTingMainUI.GameObject.transform.FindChild("DiBuAnNiuPanel/DiBan");
                    if (null != factTransform)
                    {
                        ret = factTransform.GetComponent<UIWidget>().width == 797;
                    }
                }
                lua.PushBoolean(ret);
                return 1;
            }

            public static int HideProecressText(ILuaState lua)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().HideProecressText();
                return 0;
            }

            public static int EndLoadingUI(ILuaState lua)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
                return 0;
            }

            /// <summary>
            /// Hides and destroys every Lua-created panel, then empties the list.
            /// </summary>
            public static void CloseAllUIInScriptCreate()
            {
                for ( int i = 0; i < mAllUI2DBase.Count; ++i )
                {
                    mAllUI2DBase[i].Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mAllUI2DBase[i]);
                    mAllUI2DBase[i] = null;
                }
                mAllUI2DBase.Clear();
            }
        }
    }
}
