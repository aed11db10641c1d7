/*
 * Runs a scripted tutorial battle between the main player's five generals and five generals of one
 * computer-controlled match player. The controller registers its battle events when constructed.
 * CreateNewUserFB then builds the region, the units, the preloads, the camera and the arena UI.
 * When the countdown-finished event arrives, BeginBattle enters the region, enables the player's
 * frontline AI and starts NewUserFBRobotAI. Each Update ticks the camera manager, rebuilds the
 * camera targets from living, active generals, and ticks the robot AI. The robot AI reads the
 * controller's public fields to decide when to send a focus-fire (JiHuo) message and when to mark
 * a substitution.
 */
using ProtoBuf;
using NetProto;
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

//功能：新手引导副本
namespace PridaTec
{
    /// <summary>
    /// Battle controller for the tutorial dungeon. CreateNewUserFB must run before BeginBattle,
    /// UpdateMultiTrackCamera or Exit, because those use mRegion, the generals and the camera it
    /// sets up.
    /// </summary>
    public class NewUserFBController : BaseController
    {
        /// <summary>
        /// Phases of the tutorial battle. Within this class only BTPH_NONE (the initial value) and
        /// BTPH_BATTLEING (set when the countdown ends) are ever assigned.
        /// </summary>
        public enum BattlePhase : int
        {
            BTPH_NONE = 0,
            BTPH_PREPARE = 1,//倒计时阶段
            BTPH_BATTLEING = 2,//正式战斗阶段
            BTPH_ZHIDAN = 3,//自爆结算阶段
            BTPH_IDLE = 4,//播放动画阶段
            BTPH_WAITSERVER = 5,//请求后台胜负
            BTPH_END = 6,//结束战斗退出场景阶段
        };

        /// <summary>
        /// Switched to BTPH_BATTLEING in OnEvent, right after BeginBattle returns.
        /// </summary>
        public BattlePhase mBattlePhase = BattlePhase.BTPH_NONE;
        BattleResult mBattleResult = BattleResult.BATTLE_RESULT_DOING;

        public int mKillCount = 0;//玩家杀敌数
        public int mBeKillCount = 0;//玩家被敌人杀总数
        public int myLiveCount = 0;//剩余还活着的我方武将数
        public int myLiveBackupCount = 0;//剩余还活着的我方替补数
        /// <summary>
        /// Read by NewUserFBRobotAI.Update: when this is zero while matchLiveBackupCount is
        /// nonzero, the robot marks its first substitution slot as sent.
        /// </summary>
        public int matchLiveCount = 0;//剩余还活着的对方武将数
        public int matchLiveBackupCount = 0;//剩余还活着的对方替补数

        /// <summary>
        /// Passed to the Region constructor in CreateNewUserFB; the region must supply at least ten
        /// OtherBornPos and OtherBornYaw entries, because indices 0 through 9 are read.
        /// </summary>
        private readonly uint regionId = 99;//地域的ID
        /// <summary>
        /// Spawn point of the main player unit, which is created facing 180 degrees about the Y
        /// axis.
        /// </summary>
        private readonly Vector3 bornPos = new Vector3(10.66f, 192.44f, 0.07f); //主角出生地

        bool mIsMyJiHuoSelect = false;
        float mMyJiHuoSelectTime = 0f;
        /// <summary>
        /// Public so outside code can set it; the robot AI's first branch needs it false and its
        /// firing branch needs it true.
        /// </summary>
        public bool mIsMatchJiHuoSelect = false;

        /// <summary>
        /// Slot order: 0 main commander, 1 and 2 pioneer commanders, 3 and 4 backups. Filled in
        /// CreateNewUserFB and read by the camera update and the robot AI.
        /// </summary>
        public WuJiang[] matchWuJiang = new WuJiang[5] { null, null, null, null, null };//敌方武将
        public WuJiang mBlinkWuJiang = null;
        public GameObject mMatchTalkUI = null;

        private int changeIndex = 0;

        private CameraMultiSmoothTrackCtrl mCameraCtrl;
        public NewUserFBRobotAI mNewUserFBRobotAI;
        private Region mRegion;

        /// <summary>
        /// Registers every event this battle listens for, then clears both real-time PVP flags. As
        /// a result, the GUID-registration loops in CreateNewUserFB are skipped unless the flag is
        /// set again in between.
        /// </summary>
        public NewUserFBController(Region region) : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.RegisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_BLINK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);

            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
        }

        /// <summary>
        /// Unconditionally reports false.
        /// </summary>
        public static bool IsNeedPlayNewUserFB()
        {
            return false;
        }

        /// <summary>
        /// Coroutine that posts this device's ID as the "device" form field to the configured pass
        /// URL, waits for the reply, logs any error and disposes the request.
        /// </summary>
        private static System.Collections.IEnumerator GetInfoFromURL()
        {
            string deviceID = AndroidConnector.GetAndroidDeviceID();

            WWWForm form = new WWWForm();
            form.AddField("device", deviceID);
            WWW www = new WWW(Singleton<XXXURLProperty>.GetSingleton().newUserFBPassURL, form);

            // Suspends the coroutine until the request completes, so the error check below sees
            // the final result.
            yield return www;

            if (www.error != null)
            {
                Debug.Log("PassNewUserFB URL Error: " + www.error);
            }

            // Reached whether or not an error was logged, so the request is released in both
            // cases.
            www.Dispose();
        }

        /// <summary>
        /// Identifies this controller as the tutorial-dungeon battle type.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_NEWUSER_FB;
        }
        //创建场景数据,在Controller的Begin里用来创建系统运行所必须的东西
        public void CreateNewUserFB()
        {
            // The region owns the spawn points used below, so it must be created and initialised
            // before any unit is placed.
            mRegion = new Region(regionId);
            //地图的初始化把地图里能一开始就加载的东西加载好
            Region.IsRealTimeTeam = false;
            // The static real-time team flag is cleared before init so the region initialises for
            // a non-team battle.
            mRegion.init(1);

            //初始化输入管理器
            Singleton<InputManager>.GetSingleton().InitTouchInput();

            Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;

            Singleton<CameraManager>.GetSingleton().ModifyCameraZoom(16);


            // Later code reads mPlayers[0] as the opponent, so this entry is expected to be the
            // first in the list.
            Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Add(new MatchPlayer());

            Dictionary<string, int> needModel = new Dictionary<string, int>();
            // needModel accumulates model names from the player, the opponent and the region;
            // needSkill is filled only by the region.
            Dictionary<string, int> needSkill = new Dictionary<string, int>();

            //创建主角
            PlayState.mainPlayer = (MainPlayer)Singleton<UnitManager>.GetSingleton().CreateUnit(1000000, UnitType.UT_MainPlayer, 1, bornPos, Quaternion.Euler(0, 180, 0), 0, eFormationJob.EFJ_NONE, false, 1, true);
            // Default data must be filled before EmBattles[0] is read on the next lines.
            PlayState.mainPlayer.InitDefaultData();


            // Only the player's formation models are collected at this point, so the first sound
            // request covers just those names.
            PlayState.mainPlayer.mCompleteMember.EmBattles[0].GetAllNeedModel(ref needModel);

            Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(needModel.Keys));


            //创建AI
            Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mEnBattle.GetAllNeedModel(ref needModel);

            // preloadBegin stays true only while the effects below are warmed and is cleared once
            // they are done.
            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
            //预加载特效
            PreParticleGameObject goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian", false, 1);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse", false, 1);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan", false, 1);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            goPPG = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji", false, 1);
            Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(goPPG.ParticleGO, false);

            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;

            Singleton<InputManager>.GetSingleton().mJoyStick.oneThird = false;
            //预加载资源
            mRegion.GetPreCreateMonsterModelName(ref needModel, ref needSkill);
            // The prefab preload receives the combined dictionary, and the second sound request
            // repeats the player names together with the opponent and region names. The two
            // preload passes start only after everything is queued.
            Singleton<PreLoadManager>.GetSingleton().AddPreloadPrefab(needModel, needSkill);
            Singleton<SoundPreLoadManager>.GetSingleton().AddPreLoadSound(new List<string>(needModel.Keys));
            Singleton<PreLoadManager>.GetSingleton().PreloadPrefab();
            Singleton<SoundPreLoadManager>.GetSingleton().PreLoadSound();
            
            //创建武将
            myWuJiang[0] = PlayState.mainPlayer.CreateWuJiangByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[1], mRegion.OtherBornPos[2], Quaternion.Euler(0, mRegion.OtherBornYaw[2], 0), eFormationJob.EFJ_MainCommander);

            // Formation entries 1 through 5 map to myWuJiang 0 through 4, and entry 0 is not read.
            // Born points 2, 1, 3, 0 and 4 are used for main commander, pioneer 1, pioneer 2,
            // backup 1 and backup 2.
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, myWuJiang[0], true);

            myWuJiang[1] = PlayState.mainPlayer.CreateWuJiangByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[2], mRegion.OtherBornPos[1], Quaternion.Euler(0, mRegion.OtherBornYaw[1], 0), eFormationJob.EFJ_PioneerCommander_1);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, myWuJiang[1], true);

            myWuJiang[2] = PlayState.mainPlayer.CreateWuJiangByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[3], mRegion.OtherBornPos[3], Quaternion.Euler(0, mRegion.OtherBornYaw[3], 0), eFormationJob.EFJ_PioneerCommander_2);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, myWuJiang[2], true);

            myWuJiang[3] = PlayState.mainPlayer.CreateWuJiangByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[4], mRegion.OtherBornPos[0], Quaternion.Euler(0, mRegion.OtherBornYaw[0], 0), eFormationJob.EFJ_BackUp_1);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, myWuJiang[3], true);
            //将替补都死掉
            myWuJiang[3].SetActive(false);

            myWuJiang[4] = PlayState.mainPlayer.CreateWuJiangByIndex(PlayState.mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[5], mRegion.OtherBornPos[4], Quaternion.Euler(0, mRegion.OtherBornYaw[4], 0), eFormationJob.EFJ_BackUp_2);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, myWuJiang[4], true);
            // Backups are added to the team but deactivated. UpdateMultiTrackCamera skips inactive
            // units, so they do not affect the framing until they are activated.
            myWuJiang[4].SetActive(false);

            //RTPVP下，添加成员GUID
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                // Runs only under server real-time PVP, registering all five generals, backups
                // included, in the formation's fighter GUID list.
                for (int i = 0; i < 5; i++)
                {
                    PlayState.mainPlayer.mCompleteMember.EmBattles[0].AddWJToFighterGuidList(myWuJiang[i]);
                }
            }


            //创建电脑武将(因为是新手指引，所以不需要从配置出取数据)
            MatchPlayer matchPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
            // The opponent uses the same slot-to-job order as the player, with born points 7, 6,
            // 8, 5 and 9.
            matchWuJiang[0] = matchPlayer.CreateWuJiangByIndex(matchPlayer.mEnBattle.mEmWuJiang[1], mRegion.OtherBornPos[7], Quaternion.Euler(0, mRegion.OtherBornYaw[7], 0), eFormationJob.EFJ_MainCommander);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, matchWuJiang[0], true);

            matchWuJiang[1] = matchPlayer.CreateWuJiangByIndex(matchPlayer.mEnBattle.mEmWuJiang[2], mRegion.OtherBornPos[6], Quaternion.Euler(0, mRegion.OtherBornYaw[6], 0), eFormationJob.EFJ_PioneerCommander_1);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, matchWuJiang[1], true);

            matchWuJiang[2] = matchPlayer.CreateWuJiangByIndex(matchPlayer.mEnBattle.mEmWuJiang[3], mRegion.OtherBornPos[8], Quaternion.Euler(0, mRegion.OtherBornYaw[8], 0), eFormationJob.EFJ_PioneerCommander_2);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, matchWuJiang[2], true);

            matchWuJiang[3] = matchPlayer.CreateWuJiangByIndex(matchPlayer.mEnBattle.mEmWuJiang[4], mRegion.OtherBornPos[5], Quaternion.Euler(0, mRegion.OtherBornYaw[5], 0), eFormationJob.EFJ_BackUp_1);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, matchWuJiang[3], true);
            //将替补都死掉
            matchWuJiang[3].SetActive(false);

            matchWuJiang[4] = matchPlayer.CreateWuJiangByIndex(matchPlayer.mEnBattle.mEmWuJiang[5], mRegion.OtherBornPos[9], Quaternion.Euler(0, mRegion.OtherBornYaw[9], 0), eFormationJob.EFJ_BackUp_2);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, matchWuJiang[4], true);
            // The opponent's second backup is hidden like the first, so only three enemy generals
            // appear on the field at the start.
            matchWuJiang[4].SetActive(false);

            //RTPVP下，添加成员GUID
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                for (int i = 0; i < 5; i++)
                {
                    matchPlayer.mEnBattle.AddWJToFighterGuidList(matchWuJiang[i]);
                }
            }

            // The robot AI stays idle here; it does nothing until BeginBattle calls Begin.
            mNewUserFBRobotAI = new NewUserFBRobotAI();

            // 镜头初始化
            CreateBattleCamera();

            // 系统优化初始化
            Singleton<SystemOptimizationManager>.GetSingleton().Init();

            //开启主界面
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Open(myWuJiang, BattleType.BTTYPE_ARENA);

            // 321开战通知界面
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Play321();
        }

        //镜头创建
        public void CreateBattleCamera()
        {
            // Needs myWuJiang[0] and matchWuJiang[0] to exist, because their transforms become the
            // first two track targets.
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_MULTISMOOTHTRACK)
            as CameraMultiSmoothTrackCtrl;

            mCameraCtrl.Init(Singleton<CameraManager>.GetSingleton(), null);
            mCameraCtrl.ClearTarget();
            mCameraCtrl.AddTrackTarget(myWuJiang[0].GetDynamicModel().GetTransform());
            mCameraCtrl.AddTrackTarget(matchWuJiang[0].GetDynamicModel().GetTransform());
            // The opening shot frames the two main commanders around their centre with a wide edge
            // offset of 4. From the first Update on, UpdateMultiTrackCamera switches to centroid
            // focus with an offset of 1.2.
            mCameraCtrl.edgeOffset = 4;

            mCameraCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.center;
            mCameraCtrl.Refresh();
            SetTrackWJ(null);
        }

        /// <summary>
        /// Rebuilds the target list from scratch every frame, adding only generals that exist, are
        /// alive and are active. At battle start that is 3 per side, so 6 targets, because the
        /// backups are inactive. A dead general drops out of the list on the next frame.
        /// </summary>
        public void UpdateMultiTrackCamera()
        {
            if (mCameraCtrl == null)
                return;

            mCameraCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.centroid;
            mCameraCtrl.edgeOffset = 1.2f;
            mCameraCtrl.ClearTarget();

            for (int i = 0; i < myWuJiang.Length; i++)
            {
                if (myWuJiang[i] != null && myWuJiang[i].IsDie == false && myWuJiang[i].GetActive() == true)
                {
                    mCameraCtrl.AddTrackTarget(myWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
            for (int i = 0; i < matchWuJiang.Length; i++)
            {
                if (matchWuJiang[i] != null && matchWuJiang[i].IsDie == false && matchWuJiang[i].GetActive() == true)
                {
                    mCameraCtrl.AddTrackTarget(matchWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
        }

        //场景数据释放,在控制器的析构函数里被调用
        public override void Exit()
        {
            // Destroys the main player unit through the unit manager and clears the static
            // reference before the region and base controller shut down.
            if (PlayState.mainPlayer != null)
            {
                Singleton<UnitManager>.GetSingleton().DestoryUnit(PlayState.mainPlayer.Id);
                PlayState.mainPlayer = null;
            }

            // Requires CreateNewUserFB to have set mRegion; the field is cleared afterwards.
            mRegion.exit();


            mRegion = null;


            base.Exit();
        }

        /// <summary>
        /// Only the player's side is searched, matching by general config uId, and the first match
        /// wins. The opponent team, or no match, yields null.
        /// </summary>
        public override WuJiang GetWuJiangByIndex(bool mainplayerTeam, int index, int playerGUID)
        {
            if (mainplayerTeam)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (myWuJiang[i] != null && myWuJiang[i].Attribute.mWuJiangPropertyCfg.uId == index)
                        return myWuJiang[i];
                }
            }
            return null;
        }

        //控制器监视事件响应,在此是所有发生在地域内的事件的入口，派发给地域，由地域进行下一步派发
        protected override bool OnEvent(Event evt)
        {
            // The base controller sees every event first; this override acts only on the
            // countdown-finished event and returns true in all cases.
            base.OnEvent(evt);

            EEventName name = evt.GetName();


            //系统完毕系统动作播放之后通知开始战斗
            if (name == EEventName.EN_321Fight_Finish)
            {
                // The region is entered and the AIs are enabled before the phase changes to
                // battling.
                BeginBattle();
                mBattlePhase = BattlePhase.BTPH_BATTLEING;
            }

            return true;
        }

        /// <summary>
        /// Enables AI only for the player's three frontline generals. Backups 3 and 4 get their
        /// formation-job index but keep their AI off. Every opponent general is handled by the
        /// robot AI's Begin.
        /// </summary>
        void BeginBattle()
        {
            mRegion.enter();

            for (int i = 0; i < 3; i++)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].GetAI().Enable = true;

                    myWuJiang[i].setFormationJobOnBattle(i);
                }
            }

            if (myWuJiang[3] != null)
            {
                myWuJiang[3].setFormationJobOnBattle(3);
            }
            if (myWuJiang[4] != null)
            {
                myWuJiang[4].setFormationJobOnBattle(4);
            }

            // 启动新手指引的AI
            if (mNewUserFBRobotAI != null)
            {
                // Begin enables AI for all five opponent generals, backups included.
                mNewUserFBRobotAI.Begin(this);
            }

            //给ui界面开战通知
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().BeginBattle(true);

            // A static flag, so resuming energy here affects whatever reads it through
            // BaseController.
            BaseController.mIsPauseEnergy = false;
        }

        /// <summary>
        /// Runs after the base update, in this order: camera manager tick, camera target rebuild,
        /// robot AI tick.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);


            // 镜头调整
            Singleton<CameraManager>.GetSingleton().Update(5);

            UpdateMultiTrackCamera();

            if (mNewUserFBRobotAI != null)
            {
                mNewUserFBRobotAI.Update();
            }
        }
    }

    /// <summary>
    /// Scripted opponent that measures its timers in unscaled time. It decides on focus fire and
    /// sends a JiHuo message at the player's lowest-HP living frontline general. It also keeps
    /// substitution state for the opponent's two backups and updates that state from server change
    /// messages.
    /// </summary>
    public class NewUserFBRobotAI
    {
        /// <summary>
        /// Hesitation before firing: 2 seconds for the first shot, then reset to 1.5 seconds after
        /// each shot.
        /// </summary>
        float mRobotJiHuoSelectTime = 2f;//机器人集火前的迟疑时间

        /// <summary>
        /// Per-backup substitution state: the server GUID it tracks, a cooldown timer and a sent
        /// flag.
        /// </summary>
        class QieJiangAIInfo
        {
            public float mQieJiangCDTime = 0f;
            public int guid = 0;
            public bool mIsSendToServer = false;

            public QieJiangAIInfo(int nGuid)
            {
                guid = nGuid;
            }

            public void Reset()
            {
                mIsSendToServer = false;
                mQieJiangCDTime = 0f;
            }
        }

        /// <summary>
        /// Slot 0 starts with matchWuJiang[3] and slot 1 with matchWuJiang[4]. A slot stays null if
        /// that general is missing at Begin.
        /// </summary>
        QieJiangAIInfo[] mQieJiangInfo = new QieJiangAIInfo[2];

        public NewUserFBRobotAI()
        {
        }

        bool mIsStart = false;
        NewUserFBController mController = null;

        //结果情况
        float mJiHuoCDTime = 0f;
        /// <summary>
        /// Two-step handshake: the select flag is set first, then the fire flag once the message
        /// goes out. Both are cleared together when the cycle resets.
        /// </summary>
        bool mIsSelectJiHuoSendToServer = false;
        bool mIsJiHuoSendToServer = false;
        //开始AI
        public void Begin(NewUserFBController controller)
        {
            // Starts the AI and keeps a reference to the controller so Update can read its public
            // fields.
            mIsStart = true;
            mController = controller;

            // Randomises the first cooldown so the first focus fire comes sooner. For example,
            // with mJiHuoCD of 10, the timer starts between 1 and 10, so it fires after 0 to 9
            // seconds.
            mJiHuoCDTime = Random.Range(1f, Singleton<FightCfg>.GetSingleton().mJiHuoCD);

            if (controller.matchWuJiang[3] != null)
                mQieJiangInfo[0] = new QieJiangAIInfo(controller.matchWuJiang[3].GuidFromServer);

            if (controller.matchWuJiang[4] != null)
                mQieJiangInfo[1] = new QieJiangAIInfo(controller.matchWuJiang[4].GuidFromServer);

            // Opponent generals get formation-job indices 0 to 4 matching their slots, and all
            // five get AI enabled.
            for (int i = 0; i < 5; i++)
            {
                if (controller.matchWuJiang[i] != null)
                {
                    controller.matchWuJiang[i].GetAI().Enable = true;

                    controller.matchWuJiang[i].setFormationJobOnBattle(i);
                }
            }
        }

        //AI运行
        public void Update()
        {
            // Idle before Begin and after End.
            if (!mIsStart)
            {
                return;
            }

            //集火触发(除非我方集火了，否则每隔一段时间触发一个集火，集火之前总会迟疑一下)
            mJiHuoCDTime += Time.unscaledDeltaTime;

            // Unscaled time keeps these timers running even when the game time scale is slowed or
            // paused.
            if (mQieJiangInfo[0] != null)
            {
                mQieJiangInfo[0].mQieJiangCDTime += Time.unscaledDeltaTime;
            }

            if (mQieJiangInfo[1] != null)
            {
                mQieJiangInfo[1].mQieJiangCDTime += Time.unscaledDeltaTime;
            }

            // Three-branch cycle, all of it gated on the cooldown. Branch 1 fires while the enemy
            // has not yet selected and the team is ready; it only sets the select flag. Branch 2
            // fires once mIsMatchJiHuoSelect is true; it counts down the hesitation and then
            // sends. Branch 3 resets the cycle. Because branch 1 also needs the selection flag
            // false, branch 3 runs only when IsJiHuoReady is false for the team.
            if (mJiHuoCDTime >= Singleton<FightCfg>.GetSingleton().mJiHuoCD
                && mController.mIsMatchJiHuoSelect == false
                && Singleton<TeamManager>.GetSingleton().IsJiHuoReady(mController.matchWuJiang[0].mTeam))//CD好了,敌方没开集火且我方集火读条
            {
                //需要集火，向服务器发送集火请求
                if (mIsSelectJiHuoSendToServer == false)
                {
                    mIsSelectJiHuoSendToServer = true;
                }
            }
            else if (mJiHuoCDTime >= Singleton<FightCfg>.GetSingleton().mJiHuoCD
                && mController.mIsMatchJiHuoSelect == true
                && Singleton<TeamManager>.GetSingleton().IsJiHuoReady(mController.matchWuJiang[0].mTeam)
                && mIsJiHuoSendToServer == false)
            {
                //已经选择集火，向后台发集火执行消息
                mRobotJiHuoSelectTime -= Time.unscaledDeltaTime;
                // For example, with the initial 2 seconds at 60 frames per second, the message
                // goes out after about 120 frames spent in this branch.
                if (mRobotJiHuoSelectTime <= 0f)
                {
                    mRobotJiHuoSelectTime = 1.5f;
                    //判断发送集火
                    mIsJiHuoSendToServer = true;
                    //选择集火目标，选择血量最少的
                    WuJiang selectMin = null;

                    // Scans only the player's three frontline slots, and the strict less-than
                    // keeps the earlier general on ties. For example, with HP values 300 (dead),
                    // 500 and 200, slot 1 is taken first and then replaced by slot 2.
                    for (int i = 0; i < 3; i++)
                    {
                        if (selectMin == null)
                        {
                            if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsDie)
                            {
                                selectMin = mController.myWuJiang[i];
                            }
                        }
                        else if (mController.myWuJiang[i] != null)
                        {
                            if (!mController.myWuJiang[i].IsDie && mController.myWuJiang[i].Attribute.mCurHp < selectMin.Attribute.mCurHp)
                            {
                                selectMin = mController.myWuJiang[i];
                            }
                        }
                    }

                    // If all three are dead, no message is sent, but the fire flag stays set from
                    // above.
                    if (selectMin != null)
                    {
                        MsgJiHuo c2sMsgData = new MsgJiHuo();
                        c2sMsgData.type = MsgJiHuo.Type.JIHUO;
                        // The opponent main commander's parent player GUID is cast to uint for the
                        // message.
                        c2sMsgData.player_guid = (uint)mController.matchWuJiang[0].ParentPlayerGUID;
                        c2sMsgData.target = Skill.FillMessageData(selectMin);
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, c2sMsgData, ENetSession.ENS_C2S);
                    }
                }
            }
            else if (mJiHuoCDTime >= Singleton<FightCfg>.GetSingleton().mJiHuoCD
                && mController.mIsMatchJiHuoSelect == false
                && !Singleton<TeamManager>.GetSingleton().IsJiHuo(mController.matchWuJiang[0])//非集火状态
                && mIsSelectJiHuoSendToServer == true
                && mIsJiHuoSendToServer == true)
            {
                mJiHuoCDTime = 0f;
                mIsSelectJiHuoSendToServer = false;
                mIsJiHuoSendToServer = false;
            }

            //AI切将, 如果退将战已经没有人了，且替补将可以上场，那么退将战退将
            if (mController.matchLiveCount == 0 && mController.matchLiveBackupCount != 0 && !mQieJiangInfo[0].mIsSendToServer)
            {
                mQieJiangInfo[0].mIsSendToServer = true;
            }
        }

        /// <summary>
        /// Handles a server substitution message whose backup GUID matches slot 0. Slot 1's state
        /// shifts into slot 0, and the commander that left becomes a fresh slot 1. For example,
        /// slots A and B, with backup A and commander C, become B and C. With no slot 1, slot 0 is
        /// reset to C instead.
        /// </summary>
        public void ChangeWJFromSrv(MsgChangeWJNew wjData)
        {
            if (wjData.backup.wj.fighter_guid == mQieJiangInfo[0].guid)
            {
                if (mQieJiangInfo[1] != null)
                {
                    //复制替补将信息到退将站信息
                    mQieJiangInfo[0].guid = mQieJiangInfo[1].guid;
                    mQieJiangInfo[0].mIsSendToServer = mQieJiangInfo[1].mIsSendToServer;
                    mQieJiangInfo[0].mQieJiangCDTime = mQieJiangInfo[1].mQieJiangCDTime;

                    //设替补将信息到退将站信息
                    mQieJiangInfo[1].Reset();
                    mQieJiangInfo[1].guid = wjData.commander.wj.fighter_guid;
                }
                else
                {
                    mQieJiangInfo[0].Reset();
                    mQieJiangInfo[0].guid = wjData.commander.wj.fighter_guid;
                }
            }
        }

        //结束
        public void End()
        {
            // Turns off the AI of all five opponent generals before stopping. Clearing the
            // controller reference then means Update must not run again until Begin is called.
            for (int i = 0; i < 5; i++)
            {
                if (mController.matchWuJiang[i] != null)
                {
                    mController.matchWuJiang[i].GetAI().Enable = false;
                }
            }
            mIsStart = false;
            mController = null;
        }

    }

    /// <summary>
    /// Pairs a Monster with a float timer that starts at zero.
    /// </summary>
    public class DeleteMonster
    {
        public Monster guaiwu;
        public float time;
        public DeleteMonster()
        {
            time = 0.0f;
        }
    }
}
