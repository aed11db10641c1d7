/*
 * Plays scripted cutscenes that are defined as XML files under GameData/Movie. Play parses a
 * script into a list of timed events sorted by fire time and notes which scene-wide effects the
 * script asks for; PrePlay then freezes input, battle, AI and energy and, as needed, takes over
 * the camera, units and dynamic walls. Update must be called every frame during playback: it
 * advances an unscaled clock, sends each due event through EventManager, and calls PostPlay once
 * the script's total time has passed. PostPlay undoes PrePlay using the fields saved between the
 * two calls, resets per-script state, and then either starts a queued script or sends completion
 * events. Static helpers build and read index text files that map region IDs to script names and
 * to model resource names for preloading, and OnEvent lets dialogue and common events pause or
 * resume the timeline or stop playback.
 */
namespace PridaTec
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using UnityEngine;
    using ResourceControl;

    /// <summary>
    /// 剧本播放
    /// MovieScriptManager.GetSingleton().Play("test01");
    /// </summary>
    public class MovieScriptManager : Singleton<MovieScriptManager>
    {
        
        /// <summary>
        /// Timed events of the current script, re-sorted by fire time as Play adds each one; Update
        /// sends and removes the due ones, and PostPlay clears whatever is left.
        /// </summary>
        List<BaseEvent> mAllEvents = new List<BaseEvent>();

        /// <summary>
        /// Created and registered in Init, unregistered and nulled in UnInit; it routes the six
        /// registered event names to OnEvent.
        /// </summary>
        EventReceiver mEventReceiver = null;

        /// <summary>
        /// Maps a region ID to script file names; GetMovieFileName fills a dictionary of this shape
        /// from lines written as regionId|scriptName.
        /// </summary>
        public Dictionary<int, List<String>> MovieFileName = new Dictionary<int, List<string>>();
		/// <summary>
		/// Maps a region ID to model resource names for preloading; GetPreMovieMonsterModelNames
		/// fills it from PreMovieMonsterModelNames.txt and GetPreMonsterNames reads it.
		/// </summary>
		public Dictionary<int, List<String>> PreMovieMonsterNames = new Dictionary<int, List<string>>();
        /// <summary>
        /// 运行时需要填写
        /// </summary>
       public int mUserData = -1;
       
        /// <summary>
        /// 播放剧本
        /// </summary>
        string mScriptName = null;

        /// <summary>
        /// 是否处理战斗暂停
        /// </summary>
        public bool mDealBattlePause = true;

        /// <summary>
        /// 时间增量
        /// </summary>
        float mDeltaTime = 0;

        /// <summary>
        /// 剧情播放到的时间
        /// </summary>
        float mScriptTime;

        /// <summary>
        /// 剧情停止播放，TimeLine
        /// </summary>
        public bool mPauseTimeLine = false;

        /// <summary>
        /// 是否能到增量时间
        /// </summary>
        bool mHasDelty = false;

        /// <summary>
        /// 有摄像机的原有效果
        /// </summary>
        bool mHasCamera = false;
        /// <summary>
        /// Holds the Animator that PrePlay adds to the camera object when the script uses the
        /// camera; PostPlay nulls it and destroys the component.
        /// </summary>
        Animator mCameraAnimator = null;
        /// <summary>
        /// The camera's local position, local rotation and field of view are backed up here by
        /// PrePlay and written back by PostPlay, both only when mHasCamera is set.
        /// </summary>
        Vector3 mOldCameraPosition = Vector3.zero;
        Quaternion mOldCameraQuaternion = Quaternion.identity;
        float mOldCameraFileOfView = 30;

        /// <summary>
        /// 摇杆为激活状态
        /// </summary>
        bool mEasyTouchActive = false;

        /// <summary>
        /// 隐藏UI
        /// </summary>
        bool mHideSceneUI = false;

        /// <summary>
        /// 屏蔽点击
        /// </summary>
        UI2DBase mHoldCollider = null;

        /// <summary>
        /// 隐藏游戏内玩家
        /// </summary>
        bool mHideGameTeam = false;

        /// <summary>
        /// 隐藏游戏内玩家
        /// </summary>
        Dictionary<int, bool> mOldGameTeamVisible = new Dictionary<int, bool>();

        /// <summary>
        /// 由于游戏内有技能延迟释放和播放，造成的延迟判断。
        /// </summary>
        int mDelayCheckHideGameTeamCount = 0;

        /// <summary>
        /// 隐藏游戏内动态墙
        /// </summary>
        bool mHideDynamciWall = false;

        /// <summary>
        /// 原始的AI状态
        /// </summary>
        bool mOldPauseEnergy = false;

        //播放连续剧情使用变量
        Queue<string> mScriptNameQueue = new Queue<string>();

        /// <summary>
        /// 基本事件
        /// </summary>
        class BaseEvent
        {
            /// <summary>
            /// Resolved from the event node's EventName attribute through
            /// EventManager.GetEEventName, and used by Update to create the event that is sent.
            /// </summary>
            public EEventName mEventName;

            /// <summary>
            /// Seconds from the start of the script, compared against the unscaled clock in Update;
            /// Play forces camera events to 0 so they fire on the first frame.
            /// </summary>
            public float mFireOffTime = 0;

            /// <summary>
            /// The attributes of every child element of the event node, flattened into one map;
            /// Dictionary.Add throws if two children carry an attribute with the same name.
            /// </summary>
            public Dictionary<string, string> mAllParams = new Dictionary<string, string>();
        }


        /// <summary>
        /// 播放剧本前的准备
        /// </summary>
        void PrePlay(bool dealBattlePause = true)
        {
            // Play sets mHasCamera while parsing and calls PrePlay afterwards, so the flag is
            // already known here; user camera control is turned off so it cannot fight the script.
            if (mHasCamera)
            {
                // The component added here is the one PostPlay later looks up with GetComponent
                // and destroys.
                mCameraAnimator = Singleton<CameraManager>.GetSingleton().CameraGameObject.AddComponent<Animator>();

                //禁止操作摄像机
                if(Singleton<CameraManager>.GetSingleton().CurController != null)
                    Singleton<CameraManager>.GetSingleton().CurController.Enable = false;

                //备份摄像位置和视角
                mOldCameraPosition = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition;
                mOldCameraQuaternion = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation;
                // The backup has to happen before the field of view is forced to 60 below, or
                // PostPlay would restore 60.
                mOldCameraFileOfView = Singleton<CameraManager>.GetSingleton().Camera.fieldOfView;

                //重设摄像机位置设置
                Singleton<CameraManager>.GetSingleton().Camera.fieldOfView = 60;
            }

            //开启剧情播放UI
            Singleton<UIManager>.GetSingleton().OpenMovie();

            //点击屏蔽
            mHoldCollider = Singleton<UIManager>.GetSingleton().Create2DUI("HoldCollider", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // A new blocking collider at depth 1000 is created for every playback; PostPlay hides
            // and destroys it and nulls the field, so each PrePlay must be matched by exactly one
            // PostPlay.
            mHoldCollider.LogicUIName = GuideManager.ExcludeKeyName + "HoldCollider";
            mHoldCollider.Show("");

            //虚拟键盘
            if (null != InputManager.GetSingleton().mEasyTouch)
            {
                // Stores whether the joystick was active so that PostPlay turns it back on only if
                // it had been on; when mEasyTouch is null the flag keeps its reset value of false.
                mEasyTouchActive = InputManager.GetSingleton().mEasyTouch.activeSelf;
                Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(false);
            }

            //停止点击寻路
            Event evt0 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            // Sent before anything is paused, so a click-to-move already under way is cancelled
            // and does not carry on after playback.
            Singleton<EventManager>.GetSingleton().SendEvent(evt0);

            //战斗暂停
            if (dealBattlePause)
            {
                // Sent only when dealBattlePause is true; PostPlay tests the mDealBattlePause
                // field, which Play set to the same value, to decide whether to send the matching
                // unpause.
                Event gsevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                gsevt.AddParam("Pause", true);
                Singleton<EventManager>.GetSingleton().SendEvent(gsevt);
            }

            //停止AI
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE);
            // Sent on every playback and matched by EN_REGION_MONSTER_AI_RESUME in PostPlay.
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            //停止能量时间流动
            mOldPauseEnergy = BaseController.mIsPauseEnergy;
            // The previous energy-pause state is saved first; if energy was already paused,
            // neither this pause nor the resume in PostPlay is sent, so that state is left as it
            // was.
            if (false == mOldPauseEnergy)
            {
            	// In server real-time PvP the pause also goes to the server as a CCMsgClientPause,
            	// and PostPlay sends the matching unpause under the same condition.
            	if (GameManager.GetSingleton().IsServerRealPVP)
                {
                	NetProto.CCMsgClientPause pause = new NetProto.CCMsgClientPause();
                    pause.is_pause = true;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgClientPause, pause, ENetSession.ENS_C2S);
                }
                
                Event event0 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_ENERGY);
                event0.AddParam("isPause", true);
                Singleton<EventManager>.GetSingleton().SendEvent(event0);
            }

            // mHideGameTeam comes from an EN_MOVIE_GAMEMODELVIEW_STATE common event parsed in
            // Play. Units that are not already hidden get hidden for the movie and their Ids are
            // recorded, and PostPlay unhides by these Ids. The Skill layer is then dropped from
            // the camera culling mask.
            if(mHideGameTeam)
            {
                //隐藏游戏内玩家
                foreach (var kvp in UnitManager.GetSingleton().GetAroundUnit())
                {
                    if (false == kvp.Value.mHidden)
                    {
                        kvp.Value.GetDynamicModel().setHiddenForMovie(true);
                        // Dictionary.Add throws if the same unit Id turns up in both the
                        // around-unit and added-unit collections.
                        mOldGameTeamVisible.Add(kvp.Value.Id, kvp.Value.GetActive());
                    }
                }
                foreach (var kvp in UnitManager.GetSingleton().GetAddedUnit())
                {
                    if (false == kvp.Value.mHidden)
                    {
                        kvp.Value.GetDynamicModel().setHiddenForMovie(true);
                        mOldGameTeamVisible.Add(kvp.Value.Id, kvp.Value.GetActive());
                    }
                }

                //隐藏技能
                Singleton<CameraManager>.GetSingleton().Camera.cullingMask = Singleton<CameraManager>.GetSingleton().Camera.cullingMask & (~LayerMask.GetMask("Skill"));
            }


            // Runs only in the play state. The region is taken from the current PlayState for the
            // listed dungeon region types and for the new-user dungeon type; for any other type it
            // stays null.
            if (mHideDynamciWall && GameStateType.GS_Play == GameStateManager.GetSingleton().CurrentState.GetStateType())
            {
                PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
                Region region = null;
                if (regionType == PublicEnum.ERegionType.ERT_FB ||
                    regionType == PublicEnum.ERegionType.ERT_FB_2 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_3 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_5 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_6)
                {
                    region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                }

                if (PublicEnum.ERegionType.ERT_NEWUSER_FB == regionType)
                {
                    region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                }

                if (null == region)
                {
                    Debug.LogException(new Exception("这个场景中没有动态空气这种机制哦!!!"));
                }

                // Hides the region's dynamic walls; PostPlay shows them again under the same state
                // and region-type checks.
                region.SetViewDynamicWall(false);
            }

            // The wave HP pool root is turned off here and turned back on in PostPlay.
            WaveHpPoolManager.GetSingleton().WaveHpPoolRoot.SetActive(false);

            //设置阴影效果，避免主角齿轮时出现断控。
            QualitySettings.shadowDistance = 24f;
            // PostPlay does not restore these saved values; it re-applies shadows through
            // SystemOptimizationManager.ShadowEnable using the user's ShadowOpen setting.
            QualitySettings.shadowResolution = ShadowResolution.Medium;
            QualitySettings.shadowProjection = ShadowProjection.StableFit;

            //----------------------------------下面一旦有修改，需要打包客户端。

            //告诉底层程序，暂停npc基于时间轴的一切更新。
            Event EventPause = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PAUSE_NORMALBATTLE_TIME);
            // This event is posted, not sent like the others in this method; PostPlay posts the
            // matching EN_RESUME_NORMALBATTLE_TIME.
            Singleton<EventManager>.GetSingleton().PostEvent(EventPause);

            //设置当前正在播放剧情
            Singleton<MovieManager>.GetSingleton().PrePlay(mScriptName);
            // This flag gates Update, OnEvent, Stop, Play and PlayTwo; it is set here and cleared
            // near the end of PostPlay.
            MovieManager.mIsPlaing = true;

            Singleton<SceneEffectManager>.GetSingleton().CloseAllGrayEffect();
            Singleton<SceneEffectManager>.GetSingleton().CloseDeathSceneEffect();

            // Outside editor mode, NGUI particles and the post-draw UI are hidden and the scene
            // bloom is switched on; PostPlay reverses each of these under the same check.
            if (!MovieManager.mIsEditor)
            {
                NGUIParticle.HideAll();
                Singleton<UIPostDrawManager>.GetSingleton().Hide();
                Singleton<SceneEffectManager>.GetSingleton().OpenCurSceneBloomEffect();
            }

        }

        /// <summary>
        /// 剧本播放完
        /// </summary>
        void PostPlay()
        {
            //设置当前播放剧情结束
            Singleton<MovieManager>.GetSingleton().PostPlay();

            // Destroys the Animator that PrePlay added, gives camera control back, writes the
            // saved transform and field of view back, and then calls CameraManager.Update(10)
            // once.
            if (mHasCamera)
            {
                mCameraAnimator = null;
                UnityEngine.Object.DestroyImmediate(Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Animator>());


                //启动摄像机控制
                if (Singleton<CameraManager>.GetSingleton().CurController != null)
                    Singleton<CameraManager>.GetSingleton().CurController.Enable = true;

                //还原摄像位置和视角
                Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition = mOldCameraPosition;
                Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation = mOldCameraQuaternion;
                Singleton<CameraManager>.GetSingleton().Camera.fieldOfView = mOldCameraFileOfView;
                Singleton<CameraManager>.GetSingleton().Update(10);
            }

            //关闭剧情播放UI
            Singleton<UIManager>.GetSingleton().CloseMovie();

            // When mHideSceneUI is set, Update hid the 2D UI root on every frame, so here it is
            // shown again and NGUI particles are resumed.
            if (mHideSceneUI)
            {
                Singleton<UIManager>.GetSingleton().ShowUI2DRoot();
                NGUIParticle.ResumeAll();
            }
            //删除点击屏蔽
            mHoldCollider.Hide();
            // The collider is destroyed and the field nulled, so calling PostPlay twice without a
            // PrePlay in between would reach a null mHoldCollider.
            Singleton<UIManager>.GetSingleton().Destory2DUI(mHoldCollider);
            mHoldCollider = null;

            //虚拟键盘
            if (mEasyTouchActive)
            {
                InputManager.GetSingleton().mEasyTouch.SetActive(true);
            }

            //战斗开始
            if (mDealBattlePause)
            {
                Event gsevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                gsevt.AddParam("Pause", false);
                Singleton<EventManager>.GetSingleton().SendEvent(gsevt);
            }
            // Reset to its default after use; Play overwrites it from its own argument on the next
            // playback anyway.
            mDealBattlePause = true;

            //开始AI
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_RESUME);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            // Uses the same region lookup as PrePlay and shows the dynamic walls that PrePlay hid.
            if (mHideDynamciWall && GameStateType.GS_Play == GameStateManager.GetSingleton().CurrentState.GetStateType())
            {
                PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
                Region region = null;
                if (regionType == PublicEnum.ERegionType.ERT_FB ||
                    regionType == PublicEnum.ERegionType.ERT_FB_2 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_3 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_5 ||
                    regionType == PublicEnum.ERegionType.ERT_FB_6)
                {
                    region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                }

                if (PublicEnum.ERegionType.ERT_NEWUSER_FB == regionType)
                {
                    region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                }

                if (null == region)
                {
                    Debug.LogException(new Exception("这个场景中没有动态空气这种机制哦!!!"));
                }

                region.SetViewDynamicWall(true);
            }


            // Unhides each unit recorded by PrePlay or by Update; units that can no longer be
            // found by Id are skipped through the null check.
            if (mHideGameTeam)
            {
                foreach (var kvp in mOldGameTeamVisible)
                {
                    Unit unit = UnitManager.GetSingleton().GetUnit(kvp.Key);
                    if (unit != null)
                    {
                        unit.GetDynamicModel().setHiddenForMovie(false);
                    }
                }
                //开启技能，将因加载主角，而消失的技能显示出来
                if (GameStateType.GS_Play == GameStateManager.GetSingleton().CurrentState.GetStateType())
                {
                    // In the listed dungeon region types, slots 1 and 2 of myWuJiang get their
                    // collision ignores reset and their colliders passed to the region's
                    // InvalidDynamicWall; slot 0 is not touched.
                    PublicEnum.ERegionType regionType = Region.getRegionType(PlayState.regionResId);
                    if (regionType == PublicEnum.ERegionType.ERT_FB ||
                        regionType == PublicEnum.ERegionType.ERT_FB_2 ||
                        regionType == PublicEnum.ERegionType.ERT_FB_3 ||
                        regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                        regionType == PublicEnum.ERegionType.ERT_FB_4 ||
                        regionType == PublicEnum.ERegionType.ERT_FB_5 ||
                        regionType == PublicEnum.ERegionType.ERT_FB_6)
                    {
                        PlayState playState = (GameStateManager.GetSingleton().CurrentState as PlayState);
                        Region region = playState.Region;
                        for (int i = 1; i <= 2; i++)
                        {
                            if (null != playState.BattleController.myWuJiang[i])
                            {
                                TeamManager.GetSingleton().ResetIgnoreCollision(playState.BattleController.myWuJiang[i]);
                                region.InvalidDynamicWall(playState.BattleController.myWuJiang[i].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                            }
                        }
                    }
                }

                // Puts the Skill layer back into the culling mask that PrePlay removed it from.
                Singleton<CameraManager>.GetSingleton().Camera.cullingMask = Singleton<CameraManager>.GetSingleton().Camera.cullingMask | LayerMask.GetMask("Skill");
            }

            WaveHpPoolManager.GetSingleton().WaveHpPoolRoot.SetActive(true);

            //重新设置阴影参数
            Singleton<SystemOptimizationManager>.GetSingleton().ShadowEnable(Singleton<UserCfgManager>.GetSingleton().ShadowOpen);

            //----------------------------------下面一旦有修改，需要打包客户端

            //告诉底层程序，开始npc基于时间轴的一切更新。
            Event EventResume = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESUME_NORMALBATTLE_TIME);
            // Matches the pause that PrePlay posted, so the two must stay paired.
            Singleton<EventManager>.GetSingleton().PostEvent(EventResume);

            //重新设置AI状态
            if (false == mOldPauseEnergy)
            {
                // Mirrors PrePlay: energy, and the server pause in real-time PvP, are resumed only
                // when PrePlay was the one that paused them.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                	NetProto.CCMsgClientPause pause = new NetProto.CCMsgClientPause();
                    pause.is_pause = false;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgClientPause, pause, ENetSession.ENS_C2S);
                }
            	
                Event event0 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_ENERGY);
                event0.AddParam("isPause", false);
                Singleton<EventManager>.GetSingleton().SendEvent(event0);
            }

            //还原雾气
            if (false == RenderSettings.fog)
            {
                // Play may have turned fog off for an EN_MOVIE_COMMON_FOG_HIDE event; this step
                // turns fog on whenever it is off, whatever its state was before the script.
                RenderSettings.fog = true;
            }

            if (!MovieManager.mIsEditor)
            {
                NGUIParticle.ResumeAll();
                Singleton<UIPostDrawManager>.GetSingleton().Show();
                Singleton<SceneEffectManager>.GetSingleton().RestoreCurSceneBloomEffect();
            }

            // 还原特效模拟
            FxEffectManager.Instance().RestoreMovieEffectSimulate();

            //恢复默认状态
            mHasCamera = false;
            // These per-script flags must be reset before the queue check below, because Play for
            // the next script parses into the same fields and PrePlay reads them.
            mEasyTouchActive = false;
            mHideSceneUI = false;
            mHideGameTeam = false;
            mDelayCheckHideGameTeamCount = 0;
            mOldGameTeamVisible.Clear();
            mHideDynamciWall = false;
            mDeltaTime = 0;
            mAllEvents.Clear();
            MovieManager.mIsPlaing = false;
            mHasDelty = false;
            mPauseTimeLine = false;

            // For a chain started by PlayTwo, the next script starts at once and Update runs
            // immediately. Its clock starts from 0 plus one frame's unscaled delta, so for example
            // a 0.016 s step fires every event timed below 0.016. This path can run inside Update,
            // because Update calls PostPlay.
            if (mScriptNameQueue.Count > 0)
            {
                Play(mScriptNameQueue.Dequeue());
                mHasDelty = true;
                Update();
            }
            else
            {
                //带有回调的，要特殊处理

                if (-1 != mUserData)
                {
                    // The callback ID is copied into the event and mUserData is reset to -1 before
                    // sending, so the field is free again; this happens only after the last script
                    // of a chain.
                    Event evt0 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt0.AddParam("funID", mUserData);
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().SendEvent(evt0);
                }


                // Sent only once nothing is left in the queue, so a two-script chain produces one
                // EN_MOVIE_PLAY_POST.
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_PLAY_POST);
                Singleton<EventManager>.GetSingleton().SendEvent(evt1);
            }


        }


       /// <summary>
       /// Adds each preload name recorded for RegionID to Monsters with value 1 and skips names
       /// already present; an unknown region leaves Monsters unchanged.
       /// </summary>
       public void GetPreMonsterNames(int RegionID,ref Dictionary<string, int> Monsters)
        {
            if (PreMovieMonsterNames.ContainsKey(RegionID))
            {
                List<string> files = PreMovieMonsterNames[RegionID];
                for (int i = 0; i < files.Count;i++ )
                {
                    if (false == Monsters.ContainsKey(files[i]))
                    {
                        Monsters.Add(files[i], 1);
                    }
                }
            }
        }

        /// <summary>
        /// Goes through every script registered for RegionID and lets the per-file overload merge
        /// their model names into Monsters; an unknown region adds nothing.
        /// </summary>
        public static void GetPreCreateMonsterModelName(int RegionID,ref Dictionary<string, int> Monsters, Dictionary<int, List<String>> _MovieFileName)
        {
            if (_MovieFileName.ContainsKey(RegionID))
            {
                List<string> files = _MovieFileName[RegionID];
                for (int i = 0; i < files.Count; i++)
                {
                    GetPreCreateMonsterModelName(files[i],ref Monsters);
                }
            }
        }

        /// <summary>
        /// Opens GameData/Movie/ID.xml and collects the ResourceName attribute from every child of
        /// each event whose EventName is EN_MOVIE_DYNAMICMODEL_CREATE, adding each name once with
        /// value 1; it returns without changes when the file is absent.
        /// </summary>
        public static void GetPreCreateMonsterModelName(string ID, ref Dictionary<string, int> Monsters)
        {
            if (false == ResourceManager.Exist("GameData/Movie/" + ID + ".xml"))
            {
                return; 
            }     
            Stream stream = ResourceManager.Open("GameData/Movie/" + ID + ".xml");
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);

            XmlDocument xml = new XmlDocument();
            XmlReaderSettings sp = new XmlReaderSettings();
            sp.IgnoreComments = true;//忽略文档里面的注释
            XmlReader xmlreader = XmlReader.Create(reader, sp);

            xml.Load(xmlreader);

            XmlElement Root = xml.DocumentElement;


            foreach (XmlElement xmlEvent in Root)
            {
                if ("EN_MOVIE_DYNAMICMODEL_CREATE" == xmlEvent.GetAttribute("EventName"))
                {
                    //参数
                    foreach (XmlElement ParamNode in xmlEvent)
                    {
                        XmlAttributeCollection attributes = ParamNode.Attributes;
                        for (int i = 0; i < attributes.Count; ++i)
                        {
                            if ("ResourceName" == attributes[i].Name)
                            {
                                if (false == Monsters.ContainsKey(attributes[i].Value))
                                {
                                    Monsters.Add(attributes[i].Value, 1);
                                }
                            }
                        }
                    }
                }
            }
            // Reader and streams are closed in the reverse order of opening; an exception during
            // parsing skips these lines.
            xmlreader.Close();
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Reads MovieFileName.txt line by line as regionId|scriptName and appends names per
        /// region; for example "12|12_3" adds "12_3" under 12. Empty fields are dropped, so
        /// "12||12_3" parses the same, and a non-numeric first field makes Convert.ToInt32 throw.
        /// </summary>
        public static void GetMovieFileName(Dictionary<int, List<String>> _MovieFileName)
        {            
            string path = "GameData/Movie/MovieFileName.txt";
            if (false == ResourceManager.Exist(path))
            {
                Debug.LogError("找不到MovieFileName.txt");
            }
            Stream stream = ResourceManager.Open(path);
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            
            Char[] SplitChar = new Char[] { '|' };
            string s = null;
            while ((s = reader.ReadLine()) != null)
            {
                string[] temp = s.Split(SplitChar, StringSplitOptions.RemoveEmptyEntries);
                int _RegionID = Convert.ToInt32(temp[0]);
                if (!_MovieFileName.ContainsKey(_RegionID))
                {
                    _MovieFileName.Add(_RegionID, new List<string>());
                }
                _MovieFileName[_RegionID].Add(temp[1]);                
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Scans GameData/Movie under the game text path and rewrites MovieFileName.txt with one
        /// line for each file whose name, without its extension, starts with an integer followed by
        /// an underscore; then, by default, it regenerates the preload name table.
        /// </summary>
        public static void CollectAllMovieScript(bool needGenerateAllPreMonsterName = true)
        {
            //根据ID查找剧本资源
            string strPath = "GameData/Movie";
            string name = "MovieFileName";

            List<string> _list = new List<string>();
            GetFiles(ResourceManager.GetGameTextPath(strPath), _list, true);

            // FileMode.Create truncates any existing index; the index file itself also appears in
            // the scanned list and is skipped by the name check below.
            FileStream stream = new FileStream(ResourceManager.GetGameTextPath(strPath + "/" + name + ".txt"), FileMode.Create);
            StreamWriter w = new StreamWriter(stream);

            for (int i = 0; i < _list.Count; ++i)
            {
                if (_list[i].Contains(name))
                {
                    continue;
                }
                string curRegionName = MovieScriptManager.getFileName(_list[i], false);
                // Worked case: "GameData/Movie/12_3.xml" gives curRegionName "12_3", indexID 2 and
                // IDString "12", which parses, so the line "12|12_3" is written; a name such as
                // "intro.xml" has no underscore and is skipped.
                int indexID = curRegionName.IndexOf("_");
                if (-1 != indexID)
                {
                    string IDString = curRegionName.Substring(0, indexID);
                    int _RegionID = 0;
                    if (int.TryParse(IDString, out _RegionID))
                    {
                        w.WriteLine(IDString + "|" + curRegionName);
                    }
                }

            }
            w.Close();
            stream.Close();

            if(needGenerateAllPreMonsterName)
                MovieScriptManager.GenerateAllCreateMonsterModelNames();
        }

        /// <summary>
        /// Writes PreMovieMonsterModelNames.txt with one line per region, shaped like "12|a,b,"
        /// with a trailing comma after every name; GetPreMovieMonsterModelNames later removes the
        /// empty entry that this comma produces.
        /// </summary>
        public static void GenerateAllCreateMonsterModelNames()
        {
            //生成地图ID和怪物信息
            {
                string strPath = "GameData/Movie";

                string name = "PreMovieMonsterModelNames";
                FileStream stream = new FileStream(ResourceManager.GetGameTextPath(strPath + "/" + name + ".txt"), FileMode.Create);
                StreamWriter w1 = new StreamWriter(stream);

                Dictionary<int, List<String>> _MovieFileName = new Dictionary<int, List<string>>();
                // Reads MovieFileName.txt, so that index has to be current first;
                // CollectAllMovieScript closes its writer before calling this method.
                MovieScriptManager.GetMovieFileName(_MovieFileName);

                foreach (KeyValuePair<int, List<String>> kv in _MovieFileName)
                {
                    string line = kv.Key.ToString() + "|";

                    Dictionary<string, int> Monsters = new Dictionary<string, int>();
                    // Monsters is a fresh dictionary for each region, so every name appears once
                    // per line even if several scripts of that region create the same model.
                    MovieScriptManager.GetPreCreateMonsterModelName(kv.Key, ref Monsters, _MovieFileName);
                    foreach (KeyValuePair<string, int> k in Monsters)
                    {
                        line += k.Key + ",";
                    }

                    w1.WriteLine(line);
                }
                w1.Close();
                stream.Close();

            }
        }

        #region static tools

        /// <summary>
        /// Adds the files under path to list, subfolder files before the current folder's own files
        /// when recursion is on and skipping folders named .svn. .meta files are skipped,
        /// backslashes become slashes, and the streaming assets path prefix is removed. A file name
        /// without a dot makes getFileSuffix throw.
        /// </summary>
        public static void GetFiles(string path, List<string> list,bool recursion)
        {
            if (recursion)
            {
                foreach (string subDirectory in Directory.GetDirectories(path))
                {
                    if (getFolder(subDirectory) == ".svn")
                    {
                        continue;
                    }
                    GetFiles(subDirectory, list, recursion);

                }
            }

            foreach (string fileName in Directory.GetFiles(path))
            {
                if (getFileSuffix(fileName) == "meta")
                {
                    continue;
                }
                string path2 = fileName.Replace("\\", "/");
                path2 = path2.Replace(Application.streamingAssetsPath + "/", "");
                list.Add(path2);
            }
        }

        /// <summary>
        /// Returns the text after the last slash once backslashes are normalized, for example
        /// "Assets/Movie/.svn" gives ".svn"; a path with no slash throws.
        /// </summary>
        public static string getFolder(string path)
        {
            path = path.Replace("\\", "/");
            int endIndex = path.LastIndexOf("/");
            if (-1 == endIndex)
            {
                throw new Exception("can not find /!!!");
            }
            return path.Substring(endIndex + 1, path.Length - endIndex - 1);
        }

        /// <summary>
        /// Returns the text after the last dot, for example "Movie/12_3.xml" gives "xml"; a path
        /// with no dot throws.
        /// </summary>
        public static string getFileSuffix(string filePath)
        {
            int startIndex = filePath.LastIndexOf(".");
            if (-1 == startIndex)
            {
                throw new Exception("can not find Suffix!!! the filePath is : " + filePath);
            }

            return filePath.Substring(startIndex + 1, filePath.Length - startIndex - 1); ;
        }

        /// <summary>
        /// With suffix false, returns the text between the last slash and the last dot, so
        /// "GameData/Movie/12_3.xml" gives "12_3"; with suffix true, it returns everything after
        /// the last slash, "12_3.xml". Both branches throw when there is no slash.
        /// </summary>
        public static string getFileName(string filePath,bool suffix)
        {
            if (!suffix)
            {
                string filePath2 = filePath.Replace("\\", "/");
                int startIndex0 = filePath2.LastIndexOf("/");
                if (-1 == startIndex0)
                {
                    throw new Exception("can not find .!!!");
                }
                int startIndex = filePath2.LastIndexOf(".");
                if (-1 == startIndex)
                {
                    throw new Exception("can not find /!!!");
                }

                return filePath2.Substring(startIndex0 + 1, startIndex - startIndex0 - 1); ;
            }
            string filePath3 = filePath.Replace("\\", "/");
            int startIndex1 = filePath3.LastIndexOf("/");
            if (-1 == startIndex1)
            {
                throw new Exception("can not find /!!!");
            }
            return filePath3.Substring(startIndex1 + 1, filePath3.Length - startIndex1 - 1);
        }

        #endregion

        #region PreLoad

        /// <summary>
        /// Only for the main player in arena tutorial mode. The pairs (JiaoXuePass, GuanKaId) of
        /// (0,1), (1,2), (2,3) and (3,4) pick scripts 1_1 to 1_4, and any other pair loads nothing.
        /// </summary>
        public static void GetPreEffectForJJCJiaoXue(List<string> specialSkillsPreLoad)
        {
            if (null != PlayState.mainPlayer && null != specialSkillsPreLoad && true == PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
            {
                int JiaoXuePass = PlayState.mainPlayer.mCompleteMember.mArenaInfo.JiaoXuePass;
                int GuanKaId = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId;
                string ScirptName = null;
                if (JiaoXuePass == 0 && GuanKaId == 1)
                {
                    ScirptName = "1_1";
                }
                else if (JiaoXuePass == 1 && GuanKaId == 2)
                {
                    ScirptName = "1_2";
                }
                else if (JiaoXuePass == 2 && GuanKaId == 3)
                {
                    ScirptName = "1_3";
                }
                else if (JiaoXuePass == 3 && GuanKaId == 4)
                {
                    ScirptName = "1_4";
                }

                if (null != ScirptName)
                {
                    // A missing script file ends the method without adding entries.
                    if (false == ResourceManager.Exist("GameData/Movie/" + ScirptName + ".xml"))
                    {
                        return;
                    } 
                    Stream stream = ResourceManager.Open("GameData/Movie/" + ScirptName + ".xml");
                    StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);

                    XmlDocument xml = new XmlDocument();
                    XmlReaderSettings sp = new XmlReaderSettings();
                    sp.IgnoreComments = true;//忽略文档里面的注释
                    XmlReader xmlreader = XmlReader.Create(reader, sp);

                    xml.Load(xmlreader);
                    XmlElement Root = xml.DocumentElement;

                    foreach (XmlElement xmlEvent in Root)
                    {
                        if ("EN_MOVIE_DYNAMICMODEL_CREATE" == xmlEvent.GetAttribute("EventName"))
                        {
                            //参数
                            foreach (XmlElement ParamNode in xmlEvent)
                            {
                                string ResourceName = "";
                                string Action = "";
                                Region.GetGetAttribute(ParamNode, "ResourceName", ref ResourceName);
                                Region.GetGetAttribute(ParamNode, "Action", ref Action);
                                // Each child of a create event adds one "ResourceName/Action"
                                // entry, with no duplicate check, for example "hero01/run".
                                specialSkillsPreLoad.Add(ResourceName + "/" + Action);
                            }
                        }
                    }

                    xmlreader.Close();
                    reader.Close();
                    reader.Dispose();
                    stream.Close();
                    stream.Dispose();
                }
            }
        }
        #endregion

        

        /// <summary>
        /// Acts only while a movie is playing and returns false for every event it handles or
        /// ignores.
        /// </summary>
        bool OnEvent(Event evt)
        {
            // 当前播放剧情
            if (MovieManager.mIsPlaing)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_MOVIE_INTERACTCHAT:          // 对话弹出
                    case EEventName.EN_MOVIE_BOOK:                  // 打开话本 
                        {
                            bool pause = true;

                            // pause defaults to true, and an empty parameter keeps that value;
                            // otherwise bool.TryParse decides it, and text that is not a bool such
                            // as "abc" makes TryParse write false, so the timeline keeps running.
                            string str = Convert.ToString(evt.GetParam("PauseMovieTimeLine"));
                            if (str != "")
                            {
                                bool.TryParse(str, out pause);
                            }

                            mPauseTimeLine = pause;
                        }
                        break;

                    case EEventName.EN_INTERACT_CHAT_FINISH:        // 对话结束 
                        {
                            mPauseTimeLine = false;
                        }
                        break;

                    case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:      // 参数：scene名称（String）
                        {
                            // Loading a new Unity scene ends playback through Stop, which also
                            // drops any queued script.
                            Stop();
                        }
                        break;
                    case EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE: // 参数：无
                        {
                            mPauseTimeLine = true;
                        }
                        break;

                    case EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE:// 参数：无
                        {
                            mPauseTimeLine = false;
                        }
                        break;

                    default:
                        break;
                }
            }
            return false;
        }


        /// <summary>
        /// Reads the preload name table before registering events; UnInit unregisters the same six
        /// event names and then nulls the receiver.
        /// </summary>
        public void Init()
        {
            //注册事件
            GetPreMovieMonsterModelNames();

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_INTERACTCHAT);
            mEventReceiver.RegisterEvent(EEventName.EN_INTERACT_CHAT_FINISH);
            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_BOOK);
        }

        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_INTERACTCHAT);
            mEventReceiver.UnregisterEvent(EEventName.EN_INTERACT_CHAT_FINISH);
            mEventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_BOOK);
            mEventReceiver = null;
        }

        /// <summary>
        /// 剧本播放
        /// </summary>
        /// <param name="ScriptName">剧本名称</param>
        public void Play(string ScriptName,bool dealBattlePause = true)
        {
            // A script already playing is ended first, with the queue cleared so that PostPlay
            // does not start a queued script and instead sends its completion events.
            if (MovieManager.mIsPlaing)
            {
                mScriptNameQueue.Clear();
                PostPlay();
            }

            // If the script file is missing, the error is logged, any pending callback ID is
            // posted back and reset to -1, and the method returns before PrePlay; the playing flag
            // keeps its current value.
            if (false == ResourceManager.Exist("GameData/Movie/" + ScriptName + ".xml"))
            {
                Debug.LogError(string.Format("Movie找不到：{0}", ScriptName));
                if (-1 != mUserData)
                {                
                    Event evt0 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
                    evt0.AddParam("funID", mUserData);
                    mUserData = -1;
                    Singleton<EventManager>.GetSingleton().PostEvent(evt0);
                }

                return;
            }


            // mScriptName is handed to MovieManager.PrePlay inside PrePlay.
            mScriptName = ScriptName;

            mDealBattlePause = dealBattlePause;

            //加载剧本
            Stream stream = ResourceManager.Open("GameData/Movie/" + ScriptName + ".xml");
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);

            XmlDocument xml = new XmlDocument();
            XmlReaderSettings sp = new XmlReaderSettings();
            sp.IgnoreComments = true;//忽略文档里面的注释
            XmlReader xmlreader = XmlReader.Create(reader, sp);

            xml.Load(xmlreader);
            XmlElement Root = xml.DocumentElement;

            //获取总时间
            mScriptTime = Convert.ToSingle(Root.GetAttribute("Time"));

            // mScriptTime comes from the root's Time attribute; Convert.ToSingle throws on the
            // empty string that GetAttribute returns when the attribute is absent, and the same
            // applies to FireOffTime below.
            mAllEvents.Clear();
            //事件
            foreach (XmlElement xmlEvent in Root)
            {
                // Every child element of the root becomes one event, in document order, before
                // sorting.
                BaseEvent be = new BaseEvent();

                //名称
                be.mEventName = Singleton<EventManager>.GetSingleton().GetEEventName(xmlEvent.GetAttribute("EventName"));

                //触发时间
                be.mFireOffTime = Convert.ToSingle(xmlEvent.GetAttribute("FireOffTime"));

                //参数
                foreach (XmlElement ParamNode in xmlEvent)
                {
                    XmlAttributeCollection attributes = ParamNode.Attributes;
                    for (int i = 0; i < attributes.Count; ++i)
                    {
                        // Dictionary.Add throws when two child elements of one event share an
                        // attribute name.
                        be.mAllParams.Add(attributes[i].Name, attributes[i].Value);
                    }
                }
                // The list is re-sorted after every addition, so it is ordered by fire time once
                // the last event has been added.
                mAllEvents.Add(be);

                //升序排序所有事件，保证最早触发的时间在最前面
                mAllEvents.Sort(
                        delegate(BaseEvent a, BaseEvent b)
                        {
                            // Ascending comparator; List.Sort is not stable, so events with equal
                            // fire times may swap their relative order.
                            if (a.mFireOffTime > b.mFireOffTime)
                            {
                                return 1;
                            }
                            else if (a.mFireOffTime < b.mFireOffTime)
                            {
                                return -1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    );
                // A camera event switches on camera takeover in PrePlay and is moved to time 0,
                // which fires it on the first Update frame.
                if (EEventName.EN_MOVIE_CAMERA == be.mEventName)
                {
                    mHasCamera = true;
                    be.mFireOffTime = 0;
                }

                // A common event carries its real event name in EventStrName and its parameters in
                // ParamValue split on ';'. The first parameter sets mHideGameTeam or mHideSceneUI,
                // and text that is not a bool sets the flag to false.
                if (EEventName.EN_MOVIE_COMMON_EVENT == be.mEventName)
                {
                    string EventStrName = Convert.ToString(be.mAllParams["EventStrName"]);
                    string[] Params = Convert.ToString(be.mAllParams["ParamValue"]).Split(new char[] { ';' });
                    EEventName eEventStrName = Singleton<EventManager>.GetSingleton().GetEEventName(EventStrName);
                    if (eEventStrName == EEventName.EN_MOVIE_CAMERA_HELPMAXINFO)
                    {
                        mHasCamera = true;
                    }
                    else if (eEventStrName == EEventName.EN_MOVIE_GAMEMODELVIEW_STATE)
                    {
                        bool.TryParse(Params[0], out mHideGameTeam);
                    }
                    else if (eEventStrName == EEventName.EN_MOVIE_GAMEUIVIEW_STATE)
                    {
                        bool.TryParse(Params[0], out mHideSceneUI);
                    }
                }

                //剧情中创建动态模型
                if (EEventName.EN_MOVIE_DYNAMICMODEL_CREATE == be.mEventName)
                {
                    // Each model the script will create is made once, deactivated and removed
                    // again through RemoveDynamicModel(id, false) while the script is being
                    // parsed, before playback starts.
                    string ResourceName = Convert.ToString(be.mAllParams["ResourceName"]);
                    FxDynamicModel fdm = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_None, ResourceName, Vector3.one, Quaternion.identity, Vector3.one, "");
                    fdm.SetActive(false);
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(fdm.mID, false);
                }

                if (EEventName.EN_MOVIE_COMMON_DYNAMCIWALL_HIDE == be.mEventName)
                {
                    // Makes PrePlay hide and PostPlay restore the region's dynamic walls.
                    mHideDynamciWall = true;
                }

                //演戏的时候,关闭雾气
                if (EEventName.EN_MOVIE_COMMON_FOG_HIDE == be.mEventName)
                {
                    // Turned off during parsing; PostPlay turns fog back on if it is off.
                    RenderSettings.fog = false;
                }

                //演戏开始保持显示游戏的背景音乐
                if (EEventName.EN_MOVIE_AUDIO_KEEP_GAME_BACKGROUND == be.mEventName)
                {
                    // The flag is set on MovieAudioManager here and nothing in this class resets
                    // it.
                    Singleton<MovieAudioManager>.GetSingleton().mKeepBackGroundAudio = true;
                }
            }
            xmlreader.Close();
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
            // Must come after parsing, because PrePlay reads mHasCamera, mHideGameTeam and
            // mHideDynamciWall, which the loop above set.
            PrePlay(dealBattlePause);
        }

        /// <summary>
        /// Clears the queue first so that PostPlay ends the chain rather than starting the next
        /// script; does nothing when no movie is playing.
        /// </summary>
        public void Stop()
        {
            if (MovieManager.mIsPlaing)
            {
                mScriptNameQueue.Clear();
                PostPlay();
            }
        }

        public void Update()
        {
            if (MovieManager.mIsPlaing)
            {
                // Repeats the hide pass for at most 30 Update calls: the counter starts at 0 after
                // PostPlay, so frames 1 to 30 run it and later frames skip it. Units already
                // recorded or already hidden are left alone.
                if (mHideGameTeam && mDelayCheckHideGameTeamCount < 30)
                {
                    ++mDelayCheckHideGameTeamCount;
                    //隐藏游戏内玩家
                    foreach (var kvp in UnitManager.GetSingleton().GetAroundUnit())
                    {
                        if (false == mOldGameTeamVisible.ContainsKey(kvp.Value.Id) && false == kvp.Value.mHidden)
                        {
                            kvp.Value.GetDynamicModel().setHiddenForMovie(true);
                            mOldGameTeamVisible.Add(kvp.Value.Id, kvp.Value.GetActive());
                        }
                    }
                    foreach (var kvp in UnitManager.GetSingleton().GetAddedUnit())
                    {
                        if (false == mOldGameTeamVisible.ContainsKey(kvp.Value.Id) && false == kvp.Value.mHidden)
                        {
                            kvp.Value.GetDynamicModel().setHiddenForMovie(true);
                            mOldGameTeamVisible.Add(kvp.Value.Id, kvp.Value.GetActive());
                        }
                    }
                }

                // The clock uses unscaled time, so Time.timeScale does not slow the script, and
                // the clock stands still while mPauseTimeLine is set.
                if (false == mPauseTimeLine)
                {
                    mDeltaTime += Time.unscaledDeltaTime;
                }

                // MovieTimeManager gets the current clock value even on frames when the timeline
                // is paused.
                Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime = mDeltaTime;

                for (int i = 0; i < mAllEvents.Count; i++)
                {
                    BaseEvent be = mAllEvents[i];
                    // Both the firing test and the removal below use strict comparisons: with the
                    // clock at 0.5, every event timed below 0.5 is sent and removed, while an
                    // event timed exactly 0.5 is neither sent nor removed until the clock moves
                    // past it.
                    if (mDeltaTime > be.mFireOffTime)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(be.mEventName);
                        foreach (KeyValuePair<string, string> kvp in be.mAllParams)
                        {
                            evt.AddParam(kvp.Key, kvp.Value);
                        }
                        Singleton<EventManager>.GetSingleton().SendEvent(evt);
                    }
                }
                // Removing the due events after they are sent keeps each event from firing more
                // than once.
                mAllEvents.RemoveAll(x => x.mFireOffTime < mDeltaTime);

                // Once the clock passes the Time attribute, PostPlay ends the script and may start
                // a queued one; events still timed above the total are never sent.
                if (mDeltaTime > mScriptTime)
                {
                    PostPlay();
                }

                // Runs after PostPlay may have reset the flag, so after the last script ends the
                // UI is only hidden again if a newly started queued script set it.
                if (mHideSceneUI)
                {
                    //隐藏UI
                    Singleton<UIManager>.GetSingleton().HideUI2DRoot();
                }
            }
        }
        //播放连续剧情使用函数
        public void PlayTwo(string scriptName1, string scriptName2)
        {
            // Plays scriptName1 now and queues scriptName2; when the first script ends, PostPlay
            // dequeues the second and starts it right away.
            if (MovieManager.mIsPlaing)
            {
                mScriptNameQueue.Clear();
                PostPlay();
            }
            mScriptNameQueue.Clear();//以防万一,多个剧情管理器的修补
            mScriptNameQueue.Enqueue(scriptName2);
            // The playing flag is already cleared at this point, so Play does not clear the queue
            // that was just filled.
            Play(scriptName1);
        }
		#region 检查点
		/// <summary>
		/// 演戏之前获取需要预加载的模型配置信息。
		/// </summary>
		public void GetPreMovieMonsterModelNames()
		{
            // Reads lines shaped like "7|a,b,"; the trailing comma yields one empty name that
            // Remove("") deletes, leaving [a, b]. A line "7|" yields a single empty name, which is
            // also removed, and repeated region IDs accumulate into one list.
            if (false == ResourceManager.Exist("GameData/Movie/PreMovieMonsterModelNames.txt"))
            {
                Debug.LogError("找不到PreMovieMonsterModelNames.txt");
            }
			Stream stream3 = ResourceManager.Open("GameData/Movie/PreMovieMonsterModelNames.txt");
			StreamReader reader3 = new StreamReader(stream3, System.Text.Encoding.UTF8);
			string s3 = null;
			while ((s3 = reader3.ReadLine()) != null)
			{
				string[] temp = s3.Split(new char[] { '|' });
				int _RegionID = Convert.ToInt32(temp[0]);
				if (!PreMovieMonsterNames.ContainsKey(_RegionID))
				{
					PreMovieMonsterNames.Add(_RegionID, new List<string>());
				}
				// Split is called without RemoveEmptyEntries, and Remove deletes only the first
				// empty string, so a line such as "7|a,,b," keeps one empty entry.
				temp = temp[1].Split(new char[] { ',' });

				PreMovieMonsterNames[_RegionID].AddRange(temp);
				PreMovieMonsterNames[_RegionID].Remove("");
			}

			reader3.Close();
			reader3.Dispose();

			stream3.Close();
			stream3.Dispose();
		}
		#endregion
    }

}
