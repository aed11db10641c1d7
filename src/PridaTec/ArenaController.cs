/*
 * Runs one arena battle as a phase machine. Map load starts an optional begin Lua queue, then the
 * entry animation, the player info and countdown UI, and a ready message; the EN_CAN_FIGHT event
 * starts the fight. Update advances mBattlePhase each frame. A decided result or a time-out leads
 * through a slowed pause, an optional exit Lua queue and an idle wait, and then EndBattle
 * registers the result message. OnEvent handles input, deaths and EN_Battle_Result, which opens
 * the result screen. Each side has five slots: slot 0 gets the commander setup, and slots 3 and 4
 * are left out of the camera and wall checks.
 */
using NetProto;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyTouch = HedgehogTeam.EasyTouch.EasyTouch;

namespace PridaTec
{
    public class ArenaController : PVPBaseController
    {
        /// <summary>
        /// Current step of the battle. Update branches on it every frame, and both Update and
        /// CalculateBattleResult rely on the declared order of the BattlePhase values.
        /// </summary>
        public ArenaController.BattlePhase mBattlePhase;
        /// <summary>
        /// Set by CalculateBattleResult during the fight and overwritten by EN_Battle_Result. Any
        /// value other than BTRST_NONE makes Update leave the fighting phase.
        /// </summary>
        public BattleResult mBattleResult;
        /// <summary>
        /// Set only by the time-out event, and sent as time_end in the result message that
        /// EndBattle registers.
        /// </summary>
        public bool mIsTimeOut;
        /// <summary>
        /// Collects frame time for BackUpRestore, which takes off 3 seconds per heal tick so the
        /// remainder carries over to the next tick.
        /// </summary>
        public float mHpDeltaTime;
        /// <summary>
        /// Holds the same list object as the region's exit Lua function list, so the Clear in Exit
        /// also empties the region's list.
        /// </summary>
        List<CoroutineData> mExistLuaFunName;
        /// <summary>
        /// Built in BTPH_HOOK_Begin. Its InstanceID picks out the matching
        /// EN_COROUTINE_QUEUE_FINISH event.
        /// </summary>
        private CoroutineQueue mExistLuaQueue;
        /// <summary>
        /// Holds the same list object as the region's enter Lua function list. It is run in
        /// BTPH_HOOK_Begin_Begin and cleared by Exit.
        /// </summary>
        List<CoroutineData> mBeginLuaFunName;
        /// <summary>
        /// Built in BTPH_HOOK_Begin_Begin. The finish event of this queue triggers
        /// PlayBornForBattle.
        /// </summary>
        private CoroutineQueue mBeginLuaQueue;
        /// <summary>
        /// Real seconds, counted with Time.unscaledDeltaTime, spent in BTPH_ZHIDAN before the exit
        /// hook phase. It is never reset, so each controller uses it once.
        /// </summary>
        public float showZhiDanTimeLong = 2;
        /// <summary>
        /// Real seconds spent in BTPH_IDLE before EndBattle runs. It is set to 0.5 when an exit Lua
        /// queue was started.
        /// </summary>
        public float showIdleTimeLong = 2.5f;
        /// <summary>
        /// Id returned when the ready message is registered with DelegateSendNetMsgManager; -1
        /// means nothing is registered. Exit and any new registration unregister a live id first.
        /// </summary>
        public int m321MsgDelegateID = -1;
        /// <summary>
        /// Uses the same -1 convention, for the result message registered by EndBattle.
        /// </summary>
        public int mEndMsgDelegateID = -1;

        /// <summary>
        /// Seconds, counted with scaled frame time in BTPH_WuJiang_Born, before the front units are
        /// activated and put into their born state.
        /// </summary>
        public float wjEnterPauseTime = 0.5f;
        /// <summary>
        /// Seconds counted after the units are activated, before PrepareBattle moves the battle to
        /// BTPH_PREPARE.
        /// </summary>
        public float wjEnterTime = 1;
        /// <summary>
        /// Multi-target track camera set by CreateBattleCamera. Update uses it directly in the
        /// fighting phase, so CreateBattleCamera has to run before the fight starts.
        /// </summary>
        public CameraMultiSmoothTrackCtrl mCameraCtrl;
        /// <summary>
        /// Team id taken from the arena formation. A value of 1 turns the camera by 180 degrees.
        /// </summary>
        public int mTeamID;
        /// <summary>
        /// Step counter for the entry animation. Step 0 plays the come-out effects, step 1 waits
        /// out wjEnterPauseTime, and step 2 or higher counts down wjEnterTime. It keeps rising
        /// every frame after that.
        /// </summary>
        public int isShowWuJiangEnter = 0;

        /// <summary>
        /// Ensures the player info UI is activated only on the first BTPH_PREPARE frame.
        /// </summary>
        private bool isPlayPlayerInfoUI = false;
        /// <summary>
        /// Becomes true once the camera finishes its first approach. After that the offset
        /// smoothing time is raised from 2 to 5.
        /// </summary>
        private bool isPlayCameraAni = false;
        /// <summary>
        /// Gate for UpdateRayJiHuo, switched by EN_SHOW_JIHUO and EN_HIDE_JIHUO.
        /// </summary>
        private bool JiHuoEnable = false;
        /// <summary>
        /// Scene collision walls looked up at construction. Update activates both once every front
        /// unit is inside the field, then drops the references so the check stops.
        /// </summary>
        private GameObject mLeftWall;
        private GameObject mRightWall;

        /// <summary>
        /// The numeric order matters. Values run from NONE = 0 to END = 11; for example
        /// BTPH_BATTLEING is 5, BTPH_ZHIDAN is 6 and BTPH_WAITSERVER is 10. CalculateBattleResult
        /// treats any phase above 5 as time over, and Update skips 10 and 11.
        /// </summary>
        public enum BattlePhase
        {
            BTPH_NONE,
            BTPH_HOOK_Begin_Begin,
            BTPH_HOOK_Begin_End,
            BTPH_WuJiang_Born,
            BTPH_PREPARE,
            BTPH_BATTLEING,
            BTPH_ZHIDAN,
            BTPH_IDLE,
            BTPH_HOOK_Begin,
            BTPH_HOOK_End,
            BTPH_WAITSERVER,
            BTPH_END,
        }

        /// <summary>
        /// Set by EN_MOVIE_PVE_EXIT_UIANI. When true, PlayBornForBattle also opens
        /// PVEPVPTypePromptUI.
        /// </summary>
        private bool mPlayPVEExitAni;//是否已经播放了PVE退出的UI动画

        /// <summary>
        /// Compared throughout with BTTYPE_ARENA_O and BTTYPE_ARENA_L to choose the UI and AI. This
        /// class itself reports BTTYPE_ARENA, so those branches apply only to controllers that
        /// report another type.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_ARENA;
        }


        /// <summary>
        /// Registers every event the arena handles; Exit unregisters the same set. Also resets the
        /// per-battle flags, finds the two walls by scene path (each is null if missing, which
        /// turns off the wall check) and decides whether the battle is server-driven.
        /// </summary>
        public ArenaController(Region region)
            : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_KILL_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.RegisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_LastTime);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_UpdateRayJiHuo_STATE);
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_STOP_AI);
            eventReceiver.RegisterEvent(EEventName.EN_HIDE_JIHUO);
            eventReceiver.RegisterEvent(EEventName.EN_SHOW_JIHUO);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_MOVIE_PVE_EXIT_UIANI);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);

            GameManager.GetSingleton().IsRealPVPFightBegin = false;

            // The statistics list lives on BaseController and is shared, so entries from an
            // earlier battle are dropped here.
            BaseController.listBattleTongJi.Clear();

            mLeftWall = GameObject.Find("Scene_arena_01coll/qiang/LeftWall");
            mRightWall = GameObject.Find("Scene_arena_01coll/qiang/RightWall");

            Singleton<StateTriggerMgr>.GetSingleton().Enter();
            #region  if else
            // A nonzero mJiaoXueGuanKaId makes the battle run locally. Kill notices, last-time
            // buffs, back-up healing and local kill counts are all used only when IsServerRealPVP
            // is false.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId != 0)
            {
                GameManager.GetSingleton().IsServerRealPVP = false;
            }
            else
            {
                GameManager.GetSingleton().IsServerRealPVP = true;
            }
            #endregion

            // Both casts assume the current game state is a PlayState that has a Region.
            mExistLuaFunName = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mExistLuaFunName;
            mBeginLuaFunName = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mEnterLuaFunName;
        }

        /// <summary>
        /// Undoes the constructor and the battle set-up. It closes the battle UI, clears the PVP
        /// flags and the enemy edge display, drops any registered ready or result message, resets
        /// the camera yaw and empties the shared Lua lists, then calls base.Exit.
        /// </summary>
        public override void Exit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_KILL_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.UnregisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_LastTime);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_UpdateRayJiHuo_STATE);
            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_AI);
            eventReceiver.UnregisterEvent(EEventName.EN_HIDE_JIHUO);
            eventReceiver.UnregisterEvent(EEventName.EN_SHOW_JIHUO);
            eventReceiver.UnregisterEvent(EEventName.EN_MOVIE_PVE_EXIT_UIANI);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);


            #region if else
            if (GetType() == BattleType.BTTYPE_ARENA_O)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().Close();
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Close();
            }
            #endregion
            
            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
            SetShowEnemyEdge(false);

            // Unregistering and resetting the id to -1 keeps a later registration or Exit from
            // acting on a stale id.
            if (-1 != m321MsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(m321MsgDelegateID);
                m321MsgDelegateID = -1;
            }

            if (-1 != mEndMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mEndMsgDelegateID);
                mEndMsgDelegateID = -1;
            }

            mCameraCtrl.setOffSetYaw(0);
            // These Clear calls change the region's own lists, because the fields point at them.
            mExistLuaFunName.Clear();
            mExistLuaQueue = null;
            mBeginLuaFunName.Clear();
            mBeginLuaQueue = null;

            base.Exit();
        }

        /// <summary>
        /// Stores the player's five units and prepares them hidden, with AI off, for the entry
        /// animation. Slot 0 gets the green bar, the commander effect and, except in
        /// BTTYPE_ARENA_O, the commander icon. Every other filled slot gets AI type EAI_3 built
        /// around slot 0, and a blue bar. An empty slot 3 is then filled from slot 4, the back-up
        /// position is stored, and the battle, last-time and player info UIs open.
        /// </summary>
        public void SetMyWuJiang(WuJiang wj1, WuJiang wj2 = null, WuJiang wj3 = null,
            WuJiang wj4 = null, WuJiang wj5 = null)
        {
            myWuJiang[0] = wj1;
            myWuJiang[1] = wj2;
            myWuJiang[2] = wj3;
            myWuJiang[3] = wj4;
            myWuJiang[4] = wj5;

            // This loop runs before the slot shift below, so a unit that later moves from slot 4
            // to slot 3 was prepared as index 4. Both get the same non-commander setup.
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].ResetPostion();

                    UISprite sprite = myWuJiang[i]._headHp.HeadHpSilder.foregroundWidget as UISprite;
                    if (i != 0)
                    {
                        (myWuJiang[i].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(myWuJiang[0]);

                        sprite.spriteName = "ZDJM_xuetiao_lan";
                    }
                    else
                    {
                        if (GetType() != BattleType.BTTYPE_ARENA_O)
                        {
                            myWuJiang[i]._headHp.ShowMainCommanderIcon(true);
                        }
                        sprite.spriteName = "ZDJM_xuetiao_lv";
                        FxEffectManager.Instance().AttachCommanderEffectToGameObj(myWuJiang[i].GetDynamicModel().GetGameObject());
                    }
                    // The unit stays hidden with AI off until the entry animation, which activates
                    // only slots 0 to 2, and until BeginBattle turns its AI on.
                    myWuJiang[i].GetAI().Enable = false;
                    myWuJiang[i].SetActive(false);
                    myWuJiang[i].AlwalysShowHeadPanel = true;
                    myWuJiang[i]._headHp.SetHeadIcon(myWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadAtalsName,
                                myWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadSpriteName);
                    Singleton<SceneEffectManager>.GetSingleton().AddGrayEffectExceptHeadInfo(myWuJiang[i]._headHp);
                    myWuJiang[i].AddNavAgentAndObstacle();
                    myWuJiang[i].GetDynamicModel().EnableRevceiveShadow(false);
                    myWuJiang[i].GetDynamicModel().mPreGameObj.AlwaysAnimation();
                }
            }

            // 如果将魂位置上没有英雄，则将后备英雄移到该位置上
            if (myWuJiang[3] == null && myWuJiang[4] != null)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = null;
            }

            // Position and rotation of the first back-up slot are stored on ChangeWuJiangComponent
            // as the player's change point.
            if (myWuJiang[3] != null)
            {
                GetComponent<ChangeWuJiangComponent>().myChangePos = myWuJiang[3].GetPosition();
                GetComponent<ChangeWuJiangComponent>().myChangeRotation = myWuJiang[3].GetRotation();
            }
            else if (myWuJiang[4] != null)
            {
                GetComponent<ChangeWuJiangComponent>().myChangePos = myWuJiang[4].GetPosition();
                GetComponent<ChangeWuJiangComponent>().myChangeRotation = myWuJiang[4].GetRotation();
            }

            if (GetType() == BattleType.BTTYPE_ARENA_O)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().Open(myWuJiang);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Open(myWuJiang, GetType());
            }
            // BTTYPE_ARENA_L opens the normal battle UI and then stops its control.
            if (GetType() == BattleType.BTTYPE_ARENA_L)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().StopControl();
            }

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LastTimeNoLimitJiHuo>().Open();
            // Opens with the main player and the first matched player. Update later activates its
            // game object in BTPH_PREPARE.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPShowInfoUI>().Open(PlayState.mainPlayer,
                Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0], UI2DBase.DepthLevel.Level_1900);

        }

        /// <summary>
        /// Opponent version of SetMyWuJiang. Units are hidden with AI off and a plain head bar, and
        /// no AI is rebuilt. Slot 4 moves into an empty slot 3, and the back-up position is stored
        /// as the match change point.
        /// </summary>
        public void SetMatchWuJiang(WuJiang wj1, WuJiang wj2 = null, WuJiang wj3 = null, WuJiang wj4 = null, WuJiang wj5 = null)
        {
            matchWuJiang[0] = wj1;
            matchWuJiang[1] = wj2;
            matchWuJiang[2] = wj3;
            matchWuJiang[3] = wj4;
            matchWuJiang[4] = wj5;

            for (int i = 0; i < matchWuJiang.Length; ++i)
            {
                if (matchWuJiang[i] != null)
                {
                    matchWuJiang[i].ResetPostion();    // 武将布阵展示效果
                    matchWuJiang[i].GetAI().Enable = false;
                    matchWuJiang[i].SetActive(false);

                    matchWuJiang[i]._headHp.ChangeHeadType(EHeadType.HEAD_BAR);
                    matchWuJiang[i].AlwalysShowHeadPanel = true;
                    matchWuJiang[i].AddNavAgentAndObstacle();
                    matchWuJiang[i].GetDynamicModel().EnableRevceiveShadow(false);
                    matchWuJiang[i].GetDynamicModel().mPreGameObj.AlwaysAnimation();
                }
            }

            // 如果将魂位置上没有英雄，则将后备英雄移到该位置上
            if (matchWuJiang[3] == null && matchWuJiang[4] != null)
            {
                matchWuJiang[3] = matchWuJiang[4];
                matchWuJiang[4] = null;
            }

            // The enemy edge display follows the user's setting; Exit turns it off.
            SetShowEnemyEdge(Singleton<UserCfgManager>.GetSingleton().ShowEnemyEdge);

            if (matchWuJiang[3] != null)
            {
                GetComponent<ChangeWuJiangComponent>().matchChangePos = matchWuJiang[3].GetPosition();
                GetComponent<ChangeWuJiangComponent>().matchChangeRotation = matchWuJiang[3].GetRotation();
            }
            else if (matchWuJiang[4] != null)
            {
                GetComponent<ChangeWuJiangComponent>().matchChangePos = matchWuJiang[4].GetPosition();
                GetComponent<ChangeWuJiangComponent>().matchChangeRotation = matchWuJiang[4].GetRotation();
            }
        }

        /// <summary>
        /// Turns on the NavMesh obstacle for every living, non-back-up unit on both sides except
        /// excepteOne, compared by reference. Passing null includes all of them.
        /// </summary>
        public void OpenNavMeshObstacle(Unit excepteOne)
        { //是排除自己
            foreach (WuJiang wuJiang in myWuJiang)
            {
                if (wuJiang != null && !wuJiang.IsDie && !wuJiang.mIsBackUp && !ReferenceEquals(excepteOne, wuJiang))
                {
                    wuJiang.SetNavMeshObstacle(true);
                }
            }

            for (int i = 0; i < matchWuJiang.Length; ++i)
            {
                if (matchWuJiang[i] != null && !matchWuJiang[i].IsDie && !matchWuJiang[i].mIsBackUp && !ReferenceEquals(excepteOne, matchWuJiang[i]))
                {
                    matchWuJiang[i].SetNavMeshObstacle(true);
                }
            }
        }

        #region 演戏阶段组建的AI
        /// <summary>
        /// Adds PVPBattleAI when the opponent is a robot or the type is L or O. Adds
        /// PVPBattleMainPlayerAI in test mode or for L and O. Update ticks whichever of them
        /// exists, and only while fighting. Both are given un.mBlinkPos when created.
        /// </summary>
        public void CreateBattleAI()
        {
            if (Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mIsRobotPlayer ||
                GetType() == BattleType.BTTYPE_ARENA_L ||
                GetType() == BattleType.BTTYPE_ARENA_O)
            {
                AddComponent(new PVPBattleAI(this, un.mBlinkPos));
            }

            if(Singleton<GameCfg>.GetSingleton().ArenaTestMode || 
                GetType() == BattleType.BTTYPE_ARENA_L ||
                GetType() == BattleType.BTTYPE_ARENA_O)
            {
                AddComponent(new PVPBattleMainPlayerAI(this, un.mBlinkPos));
            }
        }
        #endregion

        /// <summary>
        /// Activates the multi-target camera on the two slot-0 units, with zoom 20 and centre
        /// focus, so slot 0 must be filled on both sides. Team 1 gets a 180 degree yaw, hides
        /// canHidden1 and sets IsRotateCamera on MoveMainCommanderComponent. Any other team keeps
        /// yaw 0 and hides canHidden2. BeginBattle later replaces the zoom with the global setup
        /// value.
        /// </summary>
        public virtual void CreateBattleCamera()   // 创建战斗相机
        {
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_MULTISMOOTHTRACK)
                as CameraMultiSmoothTrackCtrl;
            mCameraCtrl.Init(Singleton<CameraManager>.GetSingleton(), null);
            mCameraCtrl.ClearTarget();
            mCameraCtrl.AddTrackTarget(myWuJiang[0].GetDynamicModel().GetTransform());
            mCameraCtrl.AddTrackTarget(matchWuJiang[0].GetDynamicModel().GetTransform());
            Singleton<CameraManager>.GetSingleton().CameraDummy.m_MultiSmooth_Zoom = 20;
            mCameraCtrl.edgeOffset = 1.2f;
            mCameraCtrl.mOffsetSmoothTime = 2;
            mCameraCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.center;
            mCameraCtrl.Refresh();
            SetTrackWJ(null);

            // The team id comes from the player's FORMATION_TYPE_ARENA_1 battle formation.
            mTeamID = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1)].mTeamID;
            if (mTeamID == 1)
            {
                mCameraCtrl.setOffSetYaw(180);
                GameObject canHidden = GameObject.Find("canHidden1");
                if (canHidden != null)
                {
                    canHidden.SetActive(false);
                }
                GetComponent<MoveMainCommanderComponent>().IsRotateCamera = true;
            }
            else
            {
                mCameraCtrl.setOffSetYaw(0);
                GameObject canHidden = GameObject.Find("canHidden2");
                if (canHidden != null)
                {
                    canHidden.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Rebuilds the target list on each call and switches focus to the centroid of every living
        /// unit in slots 0 to 2 on each side, so back-ups are never tracked. It runs on each death
        /// and on every fighting frame, and does nothing before the camera exists.
        /// </summary>
        public void UpdateMultiTrackCamera()
        {
            if (mCameraCtrl == null)
            {
                return;
            }
            mCameraCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.centroid;
            mCameraCtrl.ClearTarget();
            for (int i = 0; i < 3; i++)
            {
                if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                {
                    mCameraCtrl.AddTrackTarget(myWuJiang[i].GetDynamicModel().GetTransform());
                }
            }

            for (int i = 0; i < 3; i++)
            {
                if (matchWuJiang[i] != null && !matchWuJiang[i].IsDie)
                {
                    mCameraCtrl.AddTrackTarget(matchWuJiang[i].GetDynamicModel().GetTransform());
                }
            }
        }

        /// <summary>
        /// 竞技场开始战斗的时候，需要重置所有的技能CD
        /// </summary>
        public void BothTeamStartSkillCD()
        {
            // Every skill with a positive fEnterJJCStarCD starts a cooldown of that length. Empty
            // skill entries and values of zero or less leave the skill ready. For example, a value
            // of 5 starts a cooldown of 5, and a value of 0 leaves the skill untouched.
            foreach (var wj in myWuJiang)
            {
                if (wj != null)
                {
                    foreach (Player.SkillCD sc in wj.AllSkills)
                    {
                        if (sc != null && sc.Skill.fEnterJJCStarCD > 0)
                        {
                            sc.StartCD(sc.Skill.fEnterJJCStarCD);
                        }
                    }
                }
            }

            foreach (var wj in matchWuJiang)
            {
                if (wj != null)
                {
                    foreach (Player.SkillCD sc in wj.AllSkills)
                    {
                        if (sc != null && sc.Skill.fEnterJJCStarCD > 0)
                        {
                            sc.StartCD(sc.Skill.fEnterJJCStarCD);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called by Update once wjEnterTime runs out. Update then activates the player info UI one
        /// time.
        /// </summary>
        public override void PrepareBattle()
        {
            mBattlePhase = BattlePhase.BTPH_PREPARE;
        }

        #region 开场动画
        // 开场动画:

        public virtual void PlayBornForBattle()
        {
            // Reached when the begin Lua queue finishes, or directly when there is none. Update
            // then plays the entry animation in this phase.
            mBattlePhase = BattlePhase.BTPH_WuJiang_Born;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();

            if (mPlayPVEExitAni)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEPVPTypePromptUI>().Open();
            }

        }

        #endregion

        /// <summary>
        /// Runs on EN_CAN_FIGHT. Slots 0 to 2 get AI, their formation job by index and an idle
        /// reset; slots 3 and 4 get AI and their job but keep their current state. Then the opening
        /// cooldowns start for both sides, and the battle UI turns on (the normal UI also receives
        /// the opponents). Finally the zoom moves to the global value and mIsPauseEnergy is
        /// cleared.
        /// </summary>
        public override void BeginBattle()    // 某些模块开始战斗时候调用
        {
            NGUITools.mOptimalRebuild = true;
            un.enter();
            base.BeginBattle();

            for (int i = 0; i < 3; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].GetAI().Enable = true;
                    myWuJiang[i].setFormationJobOnBattle(i);
                    myWuJiang[i].ResetToIdle();
                }
            }

            if (myWuJiang[3] != null)
            {
                myWuJiang[3].GetAI().Enable = true;
                myWuJiang[3].setFormationJobOnBattle(3);
            }
            if (myWuJiang[4] != null)
            {
                myWuJiang[4].GetAI().Enable = true;
                myWuJiang[4].setFormationJobOnBattle(4);
            }

            BothTeamStartSkillCD();

            if (GetType() == BattleType.BTTYPE_ARENA_O)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().BeginBattle(true);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().BeginBattle(true);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().SetMatchWuJiang(matchWuJiang);
            }

            Singleton<CameraManager>.GetSingleton().CameraDummy.m_MultiSmooth_Zoom = Singleton<GlobalSetup>
                .GetSingleton().camera_smooth_Zoom;
          mCameraCtrl.AdjustCameraZoom();

          BaseController.mIsPauseEnergy = false;
        }

        /// <summary>
        /// Driven by EN_STOP_AI. Only the player's five slots have their AI switched here; this
        /// override does not touch the opponents' AI.
        /// </summary>
        public override void PauseBattle(bool isPause)           // 暂停战斗
        {
            base.PauseBattle(isPause);

            if (isPause)
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (myWuJiang[i] != null)
                    {
                        // 战斗暂停, 应该让我方的武将都停下来
                        myWuJiang[i].GetAI().Enable = false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (myWuJiang[i] != null)
                    {
                        // 战斗恢复, 应该让我方的武将开始战斗
                        myWuJiang[i].GetAI().Enable = true;

                    }
                }
            }
        }

        /// <summary>
        /// Stops the player's units in idle with AI off, turns the battle UI off and force-closes
        /// guides. It is reached from a decided result in Update, from time-out, from
        /// EN_Battle_Result and from ExitGame, so it can run more than once per battle.
        /// </summary>
        public override void StopBattle()             // 结束战斗
        {
            base.StopBattle();
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].GetAI().Enable = false;
                    myWuJiang[i].ResetToIdle();
                }
            }
            #region if else
            if (GetType() == BattleType.BTTYPE_ARENA_O)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().BeginBattle(false);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().BeginBattle(false);
            }
            #endregion
            
            Singleton<GuideManager>.GetSingleton().ForceCloseAllGuide();
        }

        /// <summary>
        /// Stops the battle and sends a result message that names the main player as exiter, gives
        /// both slot-0 owners as the two players and sets no winner. An EN_Battle_Result whose
        /// exiter is the player's slot-0 owner ends the battle without a result screen.
        /// </summary>
        public override void ExitGame()
        {
            StopBattle();

            MsgActResult msgAR = new MsgActResult();
            msgAR.act_type = eActType.AT_ARENA;
            msgAR.arena = new MsgArenaResult();
            msgAR.arena.exiter = (uint)PlayState.mainPlayer.Attribute.mGuid;
            msgAR.arena.pla = new MsgArenaResultPlayerInfo();
            msgAR.arena.pla.act_data = new MsgPlayerBase();
            msgAR.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
            msgAR.arena.plb = new MsgArenaResultPlayerInfo();
            msgAR.arena.plb.act_data = new MsgPlayerBase();
            msgAR.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, msgAR, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Called from Update once the idle wait ends. It posts EN_Battle_Finsh, with Win true only
        /// for a victory, and registers the result message keyed to EN_Battle_Result, replacing any
        /// earlier one. The delegate body runs when it is invoked, so it reads mBattleResult and
        /// mIsTimeOut at that moment.
        /// </summary>
        public override void EndBattle()
        {
            NGUITools.mOptimalRebuild = false;
            #region 战斗结束事件
            Event ar = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Finsh);
            ar.AddParam("Win", mBattleResult == BattleResult.BTRST_VICTORY);
            Singleton<EventManager>.GetSingleton().PostEvent(ar);
            #endregion

            //演戏阶段应该发送结束战斗通知消息
            if (-1 != mEndMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mEndMsgDelegateID);
                mEndMsgDelegateID = -1;
            }
            mEndMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate()
            {
                MsgActResult msgAR = new MsgActResult();
                msgAR.act_type = eActType.AT_ARENA;
                msgAR.arena = new MsgArenaResult();
                msgAR.arena.time_end = mIsTimeOut;
                // A winner of 0 marks a draw. A victory names the owner of the main commander. A
                // failure, or any other result, names the owner of the opponent's slot 0.
                if (mBattleResult == BattleResult.BTRST_DOGFALL)
                {
                    msgAR.arena.winer = 0;
                }
                else if (mBattleResult == BattleResult.BTRST_VICTORY)
                {
                    msgAR.arena.winer = (uint)GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;
                }
                else
                {
                    msgAR.arena.winer = (uint)matchWuJiang[0].ParentPlayerGUID;
                }
                msgAR.arena.pla = new MsgArenaResultPlayerInfo();
                msgAR.arena.pla.act_data = new MsgPlayerBase();
                msgAR.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
                msgAR.arena.plb = new MsgArenaResultPlayerInfo();
                msgAR.arena.plb.act_data = new MsgPlayerBase();
                msgAR.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_MSG_RESULT, msgAR, ENetSession.ENS_C2S);
            },
            null, EEventName.EN_Battle_Result);

            BaseController.mIsPauseEnergy = true;
        }

        /// <summary>
        /// A side with no living front or back-up units decides the result. The player's side is
        /// checked first, so if both are wiped out in the same frame the result is a failure. After
        /// BTPH_BATTLEING the kill counts decide: mKillCount 3 against mBeKillCount 2 is a victory,
        /// and 2 against 2 is a draw. Otherwise mBattleResult is left as it is.
        /// </summary>
        public override void CalculateBattleResult()  // 计算战斗结果
        {
            base.CalculateBattleResult();
            if (myLiveCount == 0 && myLiveBackupCount == 0)
            {
                mBattleResult = BattleResult.BTRST_FAIL;     // 失败 
                return;
            }
            if (matchLiveCount == 0 && matchLiveBackupCount == 0)
            {
                mBattleResult = BattleResult.BTRST_VICTORY;  // 成功
                return;
            }
            if (mBattlePhase > BattlePhase.BTPH_BATTLEING) // 如果战斗时间结束了(战斗时间到了)
            {
                if (mBeKillCount < mKillCount)
                {
                    mBattleResult = BattleResult.BTRST_VICTORY;
                }
                else if (mBeKillCount > mKillCount)
                {
                    mBattleResult = BattleResult.BTRST_FAIL;
                }
                else
                {
                    mBattleResult = BattleResult.BTRST_DOGFALL;
                }
            }
        }

        /// <summary>
        /// 战斗统计
        /// </summary>
        public void ZhanDouTongJi()
        {
            // Rebuilds the shared statistics list from the filled slots of both sides, the
            // player's side first, taking attack damage and portrait data from each unit.
            BaseController.listBattleTongJi.Clear();
            for (int i = 0; i < 5; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    BattleUnitStatItem BattleTongJiItem = new BattleUnitStatItem();
                    BattleTongJiItem.UnitId = myWuJiang[i].Id;
                    BattleTongJiItem.Type = myWuJiang[i].GetType();
                    BattleTongJiItem.mWuJiangCfg = myWuJiang[i].Attribute.mWuJiangPropertyCfg;
                    BattleTongJiItem.UnitTeam = myWuJiang[i].mTeam;

                    BattleTongJiItem.UnitStarLevel = myWuJiang[i].WuJiangInfo.Stars;

                    BattleTongJiItem.UnitAttackDamage = myWuJiang[i].Attribute.mAllAttackDamage;
                    BattleTongJiItem.strUnitHeadAtlas = myWuJiang[i].Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                    BattleTongJiItem.strUnitHeadSprite = myWuJiang[i].Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                    BattleTongJiItem.mPinZhi = myWuJiang[i].Attribute.mWuJiangPropertyCfg.mPinZhi;

                    BaseController.listBattleTongJi.Add(BattleTongJiItem);
                }
            }

            for (int i = 0; i < 5; ++i)
            {
                if (matchWuJiang[i] != null)
                {
                    BattleUnitStatItem BattleTongJiItem = new BattleUnitStatItem();
                    BattleTongJiItem.UnitId = matchWuJiang[i].Id;
                    BattleTongJiItem.Type = matchWuJiang[i].GetType();
                    BattleTongJiItem.mWuJiangCfg = matchWuJiang[i].Attribute.mWuJiangPropertyCfg;
                    BattleTongJiItem.UnitTeam = matchWuJiang[i].mTeam;

                    BattleTongJiItem.UnitStarLevel = matchWuJiang[i].WuJiangInfo.Stars;

                    BattleTongJiItem.UnitAttackDamage = matchWuJiang[i].Attribute.mAllAttackDamage;
                    BattleTongJiItem.strUnitHeadAtlas = matchWuJiang[i].Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                    BattleTongJiItem.strUnitHeadSprite = matchWuJiang[i].Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                    BattleTongJiItem.mPinZhi = matchWuJiang[i].Attribute.mWuJiangPropertyCfg.mPinZhi;

                    BaseController.listBattleTongJi.Add(BattleTongJiItem);
                }
            }
        }

        /// <summary>
        /// Calls base handling, then branches on the event name. It returns false early for a null
        /// battle result and for the player's own exit, and returns UseSkill's result for attack
        /// input; each of these skips the statistics block. The two damage update events are not
        /// switch cases, so they reach the statistics code, which finds or creates the unit's
        /// entry. Otherwise it returns true.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);

            switch (evt.GetName())
            {
                case EEventName.EN_MOVIE_PVE_EXIT_UIANI:
                    mPlayPVEExitAni = true;
                    break;
                // The fight starts only once, because the event is unregistered after its first
                // delivery.
                case EEventName.EN_CAN_FIGHT:
                    BeginBattle();
                    mBattlePhase = BattlePhase.BTPH_BATTLEING;
                    eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                    break;
                // Starts the begin hook phase. The event is unregistered, so a second load event
                // is ignored.
                case EEventName.EN_MapLoadFinish:
                    mBattlePhase = BattlePhase.BTPH_HOOK_Begin_Begin;
                    PlayState.LoadEnd();
                    eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
                    break;

                case EEventName.EN_STOP_AI:
                    PauseBattle((bool)evt.GetParam("isPause"));
                    break;
                // A death removes the unit's buffs, drops it from the camera targets and updates
                // the kill counts. A DeathUnit that is not a WuJiang still refreshes the camera
                // and passes null to UpdateKillCount.
                case EEventName.EN_WUJIANG_DIED:          // 某个武将死亡
                    {
                        WuJiang tmp_WuJiang = evt.GetParam("DeathUnit") as WuJiang;
                        if (tmp_WuJiang != null)
                        {
                            tmp_WuJiang.RemoveAllBuff();
                        }
                        UpdateMultiTrackCamera();

                        UpdateKillCount(tmp_WuJiang);
                    }
                    break;
                // The kill notice appears only in locally run battles, and only when both attacker
                // and target are WuJiang.
                case EEventName.EN_KILL_WUJIANG:          // 杀死某个武将
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        WuJiang attacker = evt.GetParam("attacker") as WuJiang;
                        WuJiang target = (evt.GetParam("target") == null ? null : evt.GetParam("target")) as WuJiang;
                        if (attacker != null && target != null)
                        {
                            ShowKillInfo(attacker, target);
                        }
                    }
                    break;
                // Finish events are matched by InstanceID. The begin queue starts the entry
                // animation, and the exit queue moves the battle to idle.
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    if (mBeginLuaQueue != null && Convert.ToInt32(evt.GetParam("InstanceID")) == mBeginLuaQueue.InstanceID)
                    {
                        PlayBornForBattle();
                    }
                    else if (mExistLuaQueue != null && Convert.ToInt32(evt.GetParam("InstanceID")) == mExistLuaQueue.InstanceID)
                    {
                        mBattlePhase = BattlePhase.BTPH_IDLE;
                    }
                    break;
                // minjiang counts from 1, so 1 selects slot 0 and 5 selects slot 4. The skill is
                // used only while fighting with IsRealPVPFightBegin set, for a unit that is not
                // IsInDead and whose MINJIANG skill is off cooldown. It is triggered by sending
                // EN_ENTER_MINGJIANG to that unit.
                case EEventName.EN_USE_MINGJIANGSKILL:
                    {
                        if (GameManager.GetSingleton().IsRealPVPFightBegin && mBattlePhase == BattlePhase.BTPH_BATTLEING)
                        {
                            int minjiang = (int)evt.GetParam("minjiang");
                            WuJiang willUseMingJiangSkillWJ = myWuJiang[minjiang - 1];
                            if (willUseMingJiangSkillWJ != null && !willUseMingJiangSkillWJ.IsInDead && !willUseMingJiangSkillWJ.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
                            {
                                Event ar = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
                                Singleton<EventManager>.GetSingleton().SendEvent(ar, willUseMingJiangSkillWJ.eventReceiver);
                            }
                        }
                    }
                    break;
                // Outside the fighting phase the change input is ignored. Inside it,
                // ChangeWuJiangComponent gets the slot-0 owner and the WJGuid from the input.
                case EEventName.EN_INPUT_CHANGE_PIONEER:
                    if (GameManager.GetSingleton().IsRealPVPFightBegin
                        && mBattlePhase == BattlePhase.BTPH_BATTLEING)
                    {
                        GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(myWuJiang[0].ParentPlayerGUID, (int)evt.GetParam("WJGuid"));
                    }
                    break;

                // Needs a WJIndex and no Selecting flag. After the request, every living unit of
                // the player shows its head icon again.
                case EEventName.EN_INPUT_JIHUO_CMD:
                    if (GameManager.GetSingleton().IsRealPVPFightBegin
                        && mBattlePhase == BattlePhase.BTPH_BATTLEING
                        && !evt.HasParam("Selecting")
                        && evt.HasParam("WJIndex") == true)
                    {
                        RequestJiHuo(myWuJiang[0].ParentPlayerGUID,
                            (int)evt.GetParam("WJIndex"));

                        for (int i = 0; i < myWuJiang.Length; ++i)
                        {
                            if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                            {
                                myWuJiang[i]._headHp.HeadIcon.gameObject.SetActive(true);
                            }
                        }
                    }
                    break;
                // mUpdateRayJiHuoState is the second gate checked by UpdateRayJiHuo.
                case EEventName.EN_UpdateRayJiHuo_STATE:
                    mUpdateRayJiHuoState = Convert.ToBoolean(evt.GetParam("State"));
                    break;
                // Time-out follows the same path as a decided result in Update: TimeControl
                // slowdown, BTPH_ZHIDAN and StopBattle. It also plays the time-out music and sets
                // mIsTimeOut for the result message.
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT: // 战斗时间到了
                    Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                    Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/TimeOut", 1.0f, false, 1.0f);
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.1f, true, false);
                    mBattlePhase = BattlePhase.BTPH_ZHIDAN;
                    mIsTimeOut = true;
                    StopBattle();
                    break;
                // Plays the countdown and registers the ready message keyed to EN_CAN_FIGHT. Any
                // earlier registration is removed first, so repeated events never leave two.
                case EEventName.EN_ShowPlayerInfo_Finish:
                    if (GetType() == BattleType.BTTYPE_ARENA_O)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().Play321();
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Play321();
                    }
                    //演戏阶段应该发送通知消息已准备好
                    if (-1 != m321MsgDelegateID)
                    {
                        Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(m321MsgDelegateID);
                        m321MsgDelegateID = -1;
                    }
                    m321MsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate()
                    {
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, null, ENetSession.ENS_C2S);
                    },
                    null, EEventName.EN_CAN_FIGHT);

                    break;
                // In locally run battles, every living unit on both sides gets the FightCfg
                // mLostNoLimitBuff at its own level, with itself as the source.
                case EEventName.EN_Battle_LastTime:
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LastTimeNoLimitJiHuo>().Play();
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < myWuJiang.Length; ++i)
                        {
                            if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                            {
                                myWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mLostNoLimitBuff, 0,
                                    (int)myWuJiang[i].Attribute.mLevel, myWuJiang[i]);
                            }
                        }

                        for (int i = 0; i < matchWuJiang.Length; ++i)
                        {
                            if (matchWuJiang[i] != null && !matchWuJiang[i].IsDie)
                            {
                                matchWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mLostNoLimitBuff, 0,
                                    (int)matchWuJiang[i].Attribute.mLevel, matchWuJiang[i]);
                            }
                        }
                    }
                    break;
                // The final result. After StopBattle, time is restored if the slowed phase was
                // active. If the player is the exiter, the battle just ends. If the opponent left,
                // a prompt is shown and the result is still processed. For arena results the
                // winner guid sets mBattleResult: the player means victory, 0 means a draw, and
                // anything else means failure.
                case EEventName.EN_Battle_Result:
                    {
                        MsgActResult result = evt.GetParam("info") as MsgActResult;

                        if (result == null)
                        {
                            return false;
                        }


                        StopBattle();
                        if (mBattlePhase == BattlePhase.BTPH_ZHIDAN)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);
                        }
                        if ((long)result.arena.exiter == myWuJiang[0].ParentPlayerGUID)
                        {
                            mBattlePhase = BattlePhase.BTPH_END;
                            return false;
                        }
                        else if ((long)result.arena.exiter == matchWuJiang[0].ParentPlayerGUID)
                        {
                            mBattlePhase = BattlePhase.BTPH_END;
                            Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100002, "Code.txt"));
                        }
                        if (result.act_type == eActType.AT_ARENA)
                        {
                            if ((long)result.arena.winer == myWuJiang[0].ParentPlayerGUID)
                            {
                                mBattleResult = BattleResult.BTRST_VICTORY;
                            }
                            else if (result.arena.winer == (uint)0)
                            {
                                mBattleResult = BattleResult.BTRST_DOGFALL;
                            }
                            else
                            {
                                mBattleResult = BattleResult.BTRST_FAIL;
                            }

                            int nKillCount = 0;
                            int nBeKillCount = 0;

                            // In server PVP, each side's kills are the other side's dead_count. If
                            // pla is the player, kills = plb.dead_count and deaths =
                            // pla.dead_count. Local battles use mKillCount and mBeKillCount.
                            if (GameManager.GetSingleton().IsServerRealPVP)
                            {
                                if ((int)result.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                                {
                                    nKillCount = (int)result.arena.plb.dead_count;
                                    nBeKillCount = (int)result.arena.pla.dead_count;
                                }
                                else
                                {
                                    nKillCount = (int)result.arena.pla.dead_count;
                                    nBeKillCount = (int)result.arena.plb.dead_count;
                                }
                            }
                            else
                            {
                                nKillCount = mKillCount;
                                nBeKillCount = mBeKillCount;
                            }


                            #region if else
                            if (GetType() == BattleType.BTTYPE_ARENA_O)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().Close();
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Close();
                            }
                            #endregion

                            // The reward fields come from whichever of pla and plb is the player.
                            // The score change is new_score minus the stored mJJCScore, for
                            // example 1230 - 1200 = 30. The win streak passed on is the stored
                            // mContinueWin plus one, whatever the outcome.
                            if ((int)result.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                            {
                                OpenResultUI((int)(result.arena.pla.new_score - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore),
                                            (int)result.arena.pla.add_exp,
                                            (int)result.arena.pla.day_win_count,
                                            nKillCount,
                                            nBeKillCount,
                                            PlayState.mainPlayer.mCompleteMember.mArenaInfo.mContinueWin + 1,
                                            (int)result.arena.pla.arena_team);
                            }
                            else
                            {
                                OpenResultUI((int)(result.arena.plb.new_score - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCScore),
                                            (int)result.arena.plb.add_exp,
                                            (int)result.arena.plb.day_win_count,
                                            nKillCount,
                                            nBeKillCount,
                                            PlayState.mainPlayer.mCompleteMember.mArenaInfo.mContinueWin + 1,
                                            (int)result.arena.plb.arena_team);
                            }

                        }
                        break;
                    }
                case EEventName.EN_HIDE_JIHUO:
                    JiHuoEnable = false;
                    break;
                // With no open parameter, the show event turns picking on.
                case EEventName.EN_SHOW_JIHUO:
                    bool open = true;
                    if (evt.HasParam("open"))
                    {
                        open = (bool)evt.GetParam("open");
                    }
                    JiHuoEnable = open;
                    break;
                // Returns UseSkill's result directly, so attack input never reaches the statistics
                // code below.
                case EEventName.EN_INPUT_ATTACK_CMD:
                    return myWuJiang[MainCommandIndex].UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
            }

            // Finds the unit's entry by UnitId and creates it on first sight. Monster and WuJiang
            // entries get their portrait and config fields; any other unit type gets an entry with
            // only the fields set after creation.
            if (evt.GetName() == EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE)
            {
                Unit tmp_Attacker = (Unit)evt.GetParam("BE_ATTACKER");
                BattleUnitStatItem BattleTongJiItem = BaseController.listBattleTongJi.Find(x =>
                    {
                        return x.UnitId == tmp_Attacker.Id;
                    });

                #region 如果为空就创建战斗统计项目
                if (BattleTongJiItem == null)
                {
                    BattleTongJiItem = new BattleUnitStatItem();

                    if (tmp_Attacker.GetType() == UnitType.UT_Monster)
                    {
                        BattleTongJiItem.UnitId = tmp_Attacker.Id;
                        BattleTongJiItem.Name = tmp_Attacker.GetName();
                        BattleTongJiItem.Type = tmp_Attacker.GetType();
                        BattleTongJiItem.mMonsterCfg = ((Monster)tmp_Attacker).Attribute.mMonsterProperty;
                        BattleTongJiItem.UnitTeam = tmp_Attacker.mTeam;

                        BattleTongJiItem.UnitStarLevel = 0;
                        BattleTongJiItem.UnitLevel = (int)((Monster)tmp_Attacker).Attribute.mLevel;
                        BattleTongJiItem.strUnitHeadAtlas = ((Monster)tmp_Attacker).Attribute.mMonsterProperty.HeadIconAtlasName;
                        BattleTongJiItem.strUnitHeadSprite = ((Monster)tmp_Attacker).Attribute.mMonsterProperty.HeadIconSpriteNmae;
                        BattleTongJiItem.mPinZhi = (NetProto.PinZhi)((Monster)tmp_Attacker).Attribute.mMonsterProperty.PinJiel;
                    }
                    else if (tmp_Attacker.GetType() == UnitType.UT_WuJiang)
                    {
                        BattleTongJiItem.UnitId = tmp_Attacker.Id;
                        BattleTongJiItem.Name = tmp_Attacker.GetName();
                        BattleTongJiItem.Type = tmp_Attacker.GetType();
                        BattleTongJiItem.mWuJiangCfg = ((WuJiang)tmp_Attacker).WuJiangInfo.WuJiangCfg;
                        BattleTongJiItem.mHeroJob = (int)((WuJiang)tmp_Attacker).WuJiangInfo.WuJiangCfg.mJob;
                        BattleTongJiItem.UnitTeam = tmp_Attacker.mTeam;

                        BattleTongJiItem.UnitStarLevel = ((WuJiang)tmp_Attacker).WuJiangInfo.Stars;
                        BattleTongJiItem.strUnitHeadAtlas = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                        BattleTongJiItem.strUnitHeadSprite = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                        BattleTongJiItem.mSelectSelf = ((WuJiang)tmp_Attacker).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                        BattleTongJiItem.mPinZhi = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.mPinZhi;
                    }

                    BaseController.listBattleTongJi.Add(BattleTongJiItem);
                }
                #endregion

                // Copies totals instead of adding to them, so each update overwrites the entry
                // with the unit's current values.
                BattleTongJiItem.mAllBeAttackDamage = tmp_Attacker.Attribute.mAllBeAttackDamage;
                BattleTongJiItem.mCurHp = tmp_Attacker.Attribute.mCurHp;
                BattleTongJiItem.mMaxHp = tmp_Attacker.Attribute.mMaxHp;
            }
            else if (evt.GetName() == EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE)
            {
                // The same find-or-create, written as a loop. It then copies the unit's attack,
                // damage-type, cure and skill totals, plus its current and maximum HP.
                Unit tmp_Attacker = (Unit)evt.GetParam("ATTACKER");
                BattleUnitStatItem BattleTongJiItem = null;

                #region 能否找到已经存储的战斗统计项目
                foreach (BattleUnitStatItem item in BaseController.listBattleTongJi)
                {
                    if (item.UnitId == tmp_Attacker.Id)
                    {
                        BattleTongJiItem = item;
                        break;
                    }
                }
                #endregion

                #region 如果为空就创建战斗统计项目
                if (BattleTongJiItem == null)
                {
                    BattleTongJiItem = new BattleUnitStatItem();

                    if (tmp_Attacker.GetType() == UnitType.UT_Monster)
                    {
                        BattleTongJiItem.UnitId = tmp_Attacker.Id;
                        BattleTongJiItem.Name = tmp_Attacker.GetName();
                        BattleTongJiItem.Type = tmp_Attacker.GetType();
                        BattleTongJiItem.mMonsterCfg = ((Monster)tmp_Attacker).Attribute.mMonsterProperty;
                        BattleTongJiItem.UnitTeam = tmp_Attacker.mTeam;

                        BattleTongJiItem.UnitStarLevel = 0;
                        BattleTongJiItem.UnitLevel = (int)((Monster)tmp_Attacker).Attribute.mLevel;
                        BattleTongJiItem.strUnitHeadAtlas = ((Monster)tmp_Attacker).Attribute.mMonsterProperty.HeadIconAtlasName;
                        BattleTongJiItem.strUnitHeadSprite = ((Monster)tmp_Attacker).Attribute.mMonsterProperty.HeadIconSpriteNmae;
                        BattleTongJiItem.mPinZhi = (NetProto.PinZhi)((Monster)tmp_Attacker).Attribute.mMonsterProperty.PinJiel;
                    }
                    else if (tmp_Attacker.GetType() == UnitType.UT_WuJiang)
                    {
                        BattleTongJiItem.UnitId = tmp_Attacker.Id;
                        BattleTongJiItem.Name = tmp_Attacker.GetName();
                        BattleTongJiItem.Type = tmp_Attacker.GetType();
                        BattleTongJiItem.mWuJiangCfg = ((WuJiang)tmp_Attacker).WuJiangInfo.WuJiangCfg;
                        BattleTongJiItem.mHeroJob = (int)((WuJiang)tmp_Attacker).WuJiangInfo.WuJiangCfg.mJob;
                        BattleTongJiItem.UnitTeam = tmp_Attacker.mTeam;

                        BattleTongJiItem.UnitStarLevel = ((WuJiang)tmp_Attacker).WuJiangInfo.Stars;
                        BattleTongJiItem.strUnitHeadAtlas = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                        BattleTongJiItem.strUnitHeadSprite = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                        BattleTongJiItem.mSelectSelf = ((WuJiang)tmp_Attacker).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                        BattleTongJiItem.mPinZhi = ((WuJiang)tmp_Attacker).Attribute.mWuJiangPropertyCfg.mPinZhi;
                    }

                    BaseController.listBattleTongJi.Add(BattleTongJiItem);
                }
                #endregion

                BattleTongJiItem.UnitAttackDamage = tmp_Attacker.Attribute.mAllAttackDamage;
                BattleTongJiItem.mAllPhyDamage = tmp_Attacker.Attribute.mAllPhyDamage;
                BattleTongJiItem.mAllMagDamage = tmp_Attacker.Attribute.mAllMagDamage;
                BattleTongJiItem.mAllRealDamage = tmp_Attacker.Attribute.mAllRealDamage;
                BattleTongJiItem.mAllCureValue = tmp_Attacker.Attribute.mAllCureValue;
                BattleTongJiItem.mAllSkillDamageOrCure = tmp_Attacker.Attribute.mAllSkillDamageOrCure;
                BattleTongJiItem.mCurHp = tmp_Attacker.Attribute.mCurHp;
                BattleTongJiItem.mMaxHp = tmp_Attacker.Attribute.mMaxHp;
            }

            return true;
        }

        /// <summary>
        /// For a teaching dungeon (IsFBJiaoXue), a win grants three stars, moves the last cleared
        /// region forward, merges the drops into a CCSMsgFBInfo and opens WinUI; a loss opens
        /// FailUI. Otherwise PVPResult receives the controller's result, both line-ups and the
        /// passed arena figures. Both branches read the controller from the current PlayState
        /// rather than from this instance.
        /// </summary>
        public void OpenResultUI(int nJiangBei, int nExp, int nDayWinCount,
            int killCount, int beKillCount, int nLianShen, int stage)
        {
            #region PVE教学打赢
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.IsFBJiaoXue)
            {
                Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();

                if (((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaController).mBattleResult == BattleResult.BTRST_VICTORY)
                {
                    // bIsGuangQuan marks a first clear, found by the level id missing from
                    // mFBStarList. An existing entry is only raised to 3 stars.
                    bool bIsGuangQuan = false;

                    int nGuanMen = ChapterGuanKaControl.GetGlobalSelectedRegionLevelID();
                    if (!PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(nGuanMen))
                    {
                        bIsGuangQuan = true;
                        PlayState.mainPlayer.Attribute.mFBStarList[nGuanMen] = new FBStarInfo(nGuanMen, 3);
                    }
                    else if (PlayState.mainPlayer.Attribute.mFBStarList[nGuanMen].Stars < 3)
                    {
                        PlayState.mainPlayer.Attribute.mFBStarList[nGuanMen].Stars = 3;
                    }

                    // The last cleared region only moves forward: a lower nGuanKa leaves
                    // LastMainFBNormal or LastMainFBDifficult unchanged.
                    int nGuanKa = ChapterGuanKaControl.GetGlobalSelectedRegionID();
                    if (ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL)
                    {
                        if (nGuanKa > PlayState.mainPlayer.Attribute.LastMainFBNormal)
                        {
                            PlayState.mainPlayer.Attribute.LastMainFBNormal = nGuanKa;
                        }
                    }
                    else if (ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_DIFFICET)
                    {
                        if (nGuanKa > PlayState.mainPlayer.Attribute.LastMainFBDifficult)
                        {
                            PlayState.mainPlayer.Attribute.LastMainFBDifficult = nGuanKa;
                        }
                    }

                    NetProto.CCSMsgFBInfo FBInfo = new NetProto.CCSMsgFBInfo();

                    //获得战斗结果
                    RegionDropPropertyCfg tmp_Cfg = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(ChapterGuanKaControl.GetGlobalSelectedRegionLevelID());
                    // Experience starts from the level's mYuanFaShiEXP, and matching currency
                    // rewards add to it below.
                    FBInfo.Exp += tmp_Cfg.mYuanFaShiEXP;

                    List<RewardLibrary.RewardInfo> rewardInfoList = new List<RewardLibrary.RewardInfo>();
                    // The normal drop library applies unless this is a first clear with a
                    // first-drop library; in that case only the first-drop items are given. A
                    // library id of 0 adds nothing.
                    if (!bIsGuangQuan || (bIsGuangQuan && tmp_Cfg.mFirstDropLibraryID == 0))
                    {
                        if (tmp_Cfg.mDropLibraryID != 0)
                        {
                            rewardInfoList = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(tmp_Cfg.mDropLibraryID);
                        }
                    }

                    if (bIsGuangQuan && tmp_Cfg.mFirstDropLibraryID != 0)
                    {
                        List<RewardLibrary.RewardInfo> rlist = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(tmp_Cfg.mFirstDropLibraryID);
                        for (int rCount = 0; rCount < rlist.Count; rCount++)
                        {
                            rewardInfoList.Add(rlist[rCount]);    // 用第一次掉落的物品
                        }
                    }
                    // Rewards are merged by id. Two Goods entries with the same mID and counts 2
                    // and 3 become one dropGoods entry of 5, and WuJiang rewards merge by role id.
                    // DaiBi ids add to JinBi or Exp, while other ids and types are skipped.
                    for (int rewardCount = 0; rewardCount < rewardInfoList.Count; rewardCount++)
                    {
                        RewardLibrary.RewardInfo rInfo = rewardInfoList[rewardCount];

                        switch (rInfo.mType)
                        {
                            case RewardLibrary.AnyItemType.WuJiang:
                                {
                                    bool bIsAdd = true;
                                    int tmpID = Convert.ToInt32(rInfo.mID);
                                    for (int i = 0; i < FBInfo.dropRoles.Count; i++)
                                    {
                                        if (FBInfo.dropRoles[i].roleid == tmpID)
                                        {
                                            FBInfo.dropRoles[i].count += rInfo.mNum;
                                            bIsAdd = false;
                                            break;
                                        }
                                    }
                                    if (bIsAdd)
                                    {
                                        NetProto.CMsgDropRoles tmp_DropRole = new NetProto.CMsgDropRoles();
                                        tmp_DropRole.roleid = tmpID;
                                        tmp_DropRole.count = rInfo.mNum;
                                        FBInfo.dropRoles.Add(tmp_DropRole);
                                    }
                                }
                                break;
                            case RewardLibrary.AnyItemType.Goods:
                                {
                                    bool bIsAdd = true;
                                    for (int i = 0; i < FBInfo.dropGoods.Count; i++)
                                    {
                                        if (FBInfo.dropGoods[i].oriName == rInfo.mID)
                                        {
                                            FBInfo.dropGoods[i].count += rInfo.mNum;
                                            bIsAdd = false;
                                            break;
                                        }
                                    }
                                    if (bIsAdd)
                                    {
                                        NetProto.CMsgDropGoods tmp_DropGood = new NetProto.CMsgDropGoods();
                                        tmp_DropGood.oriName = rInfo.mID;
                                        tmp_DropGood.count = rInfo.mNum;
                                        FBInfo.dropGoods.Add(tmp_DropGood);
                                    }
                                }
                                break;
                            case RewardLibrary.AnyItemType.DaiBi:
                                switch (Convert.ToInt32(rInfo.mID))
                                {
                                    case 1: //金币
                                        FBInfo.JinBi += rInfo.mNum;
                                        break;
                                    case 15: //声望
                                        FBInfo.Exp += rInfo.mNum;
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // The portrait shown is the first living unit in slot order. If none is alive,
                    // it falls back to the main commander.
                    WuJiang mainCommand = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                    for (int i = 0; i < myWuJiang.Length; i++)
                    {
                        if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                        {
                            mainCommand = myWuJiang[i];
                            break;
                        }
                    }

                    Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Victory_01", 1f, false, 1f);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WinUI>().Open(new object[] { "Win", WinUI.UIType.Star, mainCommand.WuJiangInfo.WuJiangCfg, FBInfo, 3, WinUI.ContinueType.BackMainCity });
                }
                else
                {
                    Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Fail_01", 1f, false, 1f);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FailUI>().Open(new object[] { WinUI.ContinueType.BackMainCity });
                }
            }
            #endregion
            else
            {
                ArenaController tmp_Controller = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaController;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(tmp_Controller.mBattleResult, tmp_Controller.myWuJiang, tmp_Controller.matchWuJiang, nJiangBei, nExp, nDayWinCount, killCount, beKillCount, nLianShen, BattleType.BTTYPE_ARENA, stage);
            }
        }

        /// <summary>
        /// Picks a JiHuo target from a finished tap or mouse release, but only when JiHuoEnable and
        /// mUpdateRayJiHuoState are both set. The screen point is adjusted for UI scaling and cast
        /// as a ray through four unit layers. Hits are then tried nearest first until JiHuo accepts
        /// one.
        /// </summary>
        public void UpdateRayJiHuo()
        {
            if (!JiHuoEnable)
            {
                return;
            }

            if (!mUpdateRayJiHuoState)
            {
                return;
            }

            Vector3 screenPos = Vector3.zero;
            // A touch takes priority over the mouse. Frames with neither release return without
            // casting a ray.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                screenPos = Input.GetTouch(0).position;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
            {
                screenPos = Input.mousePosition;
            }
            else
            {
                return;
            }

            #region 考虑UI缩放情况下的点击坐标调整
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref screenPos);
            #endregion


            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(screenPos);
            int layerMask = 1 << LayerMask.NameToLayer("EffectRole") | // LayerMask.NameToLayer     图层转成int型
                1 << LayerMask.NameToLayer("Role") |
                1 << LayerMask.NameToLayer("EgdeRole") |
                1 << LayerMask.NameToLayer("Pick");
            // The ray length is the far clip minus the near clip, for example 1000 - 0.3 = 999.7.
            float distance = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            RaycastHit[] objs = Physics.RaycastAll(ray, distance, layerMask); // Physics.RaycastAll   返回所有碰撞到的结果
            // RaycastAll does not guarantee any order of hits, so they are sorted by distance
            // first.
            System.Array.Sort(objs, (a, b) => a.distance.CompareTo(b.distance));
            // Stops at the nearest hit that is a valid target.
            foreach (RaycastHit hit in objs)
            {
                if (JiHuo(hit.collider.gameObject))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Accepts a collider whose own object or direct parent holds a GameObjectHolder for a
        /// living, targetable WuJiang owned by the opponent's slot-0 player. It then sets that unit
        /// as the JiHuo target for the main commander's team and sends MsgJiHuo with the main
        /// commander's owner guid. For anything else it returns false, so the caller tries the next
        /// hit.
        /// </summary>
        private bool JiHuo(GameObject obj)
        {
            GameObjectHolder holder = obj.GetComponent<GameObjectHolder>();

            if (holder == null && obj.transform.parent != null)
            {
                holder = obj.transform.parent.GetComponent<GameObjectHolder>();
            }

            if (holder != null && holder.model != null && holder.model.mUnit != null)
            {
                WuJiang wuJiang = holder.model.mUnit as WuJiang;
                if (wuJiang != null && wuJiang.mCanBeTarget &&
                    wuJiang.ParentPlayerGUID == matchWuJiang[0].ParentPlayerGUID &&
                    !wuJiang.IsDie)
                {
                    WuJiang mainWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                    Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(mainWj.mTeam, wuJiang);
                    MsgJiHuo jihuo = new MsgJiHuo();
                    jihuo.type = NetProto.MsgJiHuo.Type.JIHUO;
                    jihuo.player_guid = (uint)GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;
                    jihuo.target = Skill.FillMessageData(wuJiang);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, jihuo, ENetSession.ENS_C2S);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every 3 collected seconds, heals the player's EFJ_BackUp_1 and EFJ_BackUp_2 units and
        /// the opponent's slots 3 and 4, when alive and below ChangePioneerHPRestoreLimitRatio. The
        /// ratio step is clamped to stop at the limit, but the player's units also get
        /// GetHPRestoreValue, so they can end above it. Example with limit 0.5: max 1000, current
        /// 400 and restore 0.2 clamp to 0.1, giving 100 HP plus the flat value.
        /// </summary>
        private void BackUpRestore(float deltaTime)
        {
            mHpDeltaTime += deltaTime;
            // Only one tick runs per call. A 7-second frame leaves 4 seconds, which later calls
            // use.
            if (mHpDeltaTime >= 3.0f)
            {
                mHpDeltaTime -= 3.0f;
                WuJiang pioneerWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_1);
                if (pioneerWj != null && !pioneerWj.IsDie)
                {
                    // Casting to float keeps the ratio fractional: 400 of 1000 gives 0.4 rather
                    // than 0.
                    float ratio = (float)pioneerWj.Attribute.mCurHp / pioneerWj.Attribute.mMaxHp;
                    if (ratio < Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                    {
                        float addRatio = pioneerWj.GetHPRestoreRatio();
                        if (addRatio + ratio > Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                        {
                            addRatio = Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio - ratio;
                        }
                        int addHp = (int)(addRatio * pioneerWj.Attribute.mMaxHp + pioneerWj.GetHPRestoreValue());
                        pioneerWj.Attribute.mCurHp += addHp;
                    }
                }
                pioneerWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_2);
                if (pioneerWj != null && !pioneerWj.IsDie)
                {
                    float ratio = (float)pioneerWj.Attribute.mCurHp / pioneerWj.Attribute.mMaxHp;
                    if (ratio < Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                    {
                        float addRatio = pioneerWj.GetHPRestoreRatio();
                        if (addRatio + ratio > Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                        {
                            addRatio = Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio - ratio;
                        }
                        int addHp = (int)(addRatio * pioneerWj.Attribute.mMaxHp + pioneerWj.GetHPRestoreValue());
                        pioneerWj.Attribute.mCurHp += addHp;
                    }
                }
                for (int i = 3; i < 5; ++i)
                {
                    if (matchWuJiang[i] != null && !matchWuJiang[i].IsDie)
                    {
                        float ratio = (float)matchWuJiang[i].Attribute.mCurHp / matchWuJiang[i].Attribute.mMaxHp;
                        if (ratio < Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                        {
                            float addRatio = matchWuJiang[i].GetHPRestoreRatio();
                            if (addRatio + ratio > Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                            {
                                addRatio = Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio - ratio;
                            }
                            int addHp = (int)(addRatio * matchWuJiang[i].Attribute.mMaxHp);
                            matchWuJiang[i].Attribute.mCurHp += addHp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame phase machine. HOOK_Begin_Begin starts the begin Lua queue, WuJiang_Born plays
        /// the entry, PREPARE shows the player info, and BATTLEING fights until a result or a
        /// time-out sets ZHIDAN. ZHIDAN waits, HOOK_Begin starts the exit Lua queue, and IDLE waits
        /// and then calls EndBattle. HOOK_Begin_End and HOOK_End wait for a queue's finish event,
        /// while NONE, WAITSERVER and END do nothing.
        /// </summary>
        public override void Update(float deltaTime)  // 竞技场每frame的刷新
        {
            // Relies on the enum order: BTPH_WAITSERVER and BTPH_END are the only values at or
            // above this one.
            if (mBattlePhase >= BattlePhase.BTPH_WAITSERVER)
            {
                return;
            }
            if (mBattlePhase == BattlePhase.BTPH_IDLE)
            {
                // Counts with Time.unscaledDeltaTime, so Time.timeScale does not stretch it.
                // EndBattle runs once, and then the phase moves to BTPH_WAITSERVER.
                showIdleTimeLong -= Time.unscaledDeltaTime;
                if (showIdleTimeLong <= 0.0f)
                {
                    EndBattle();
                    mBattlePhase = BattlePhase.BTPH_WAITSERVER;
                }
            }
            else if (mBattlePhase == BattlePhase.BTPH_HOOK_Begin)
            {
                if (mExistLuaFunName.Count > 0)
                {
                    // The list is copied into a new Queue, so the region's list itself stays
                    // intact.
                    mExistLuaQueue = new CoroutineQueue(eventReceiver);

                    Queue<CoroutineData> TmpQ = new Queue<CoroutineData>();
                    for (int i = 0; i < mExistLuaFunName.Count; i++)
                    {
                        TmpQ.Enqueue(mExistLuaFunName[i]);
                    }

                    mExistLuaQueue.Push(TmpQ);
                    mExistLuaQueue.Go();

                    mBattlePhase = BattlePhase.BTPH_HOOK_End;
                    showIdleTimeLong = 0.5f;
                }
                else
                {
                    // With no exit hooks, idle starts at once with the full 2.5 seconds of
                    // showIdleTimeLong.
                    mBattlePhase = BattlePhase.BTPH_IDLE;
                }
            }
            else if (mBattlePhase == BattlePhase.BTPH_ZHIDAN)
            {
                // Counts real time, so the TimeControl slowdown does not lengthen the 2-second
                // pause. Normal time is restored when the pause ends.
                showZhiDanTimeLong -= Time.unscaledDeltaTime;
                if (showZhiDanTimeLong <= 0.0f)
                {
                    mBattlePhase = BattlePhase.BTPH_HOOK_Begin;
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);
                }
            }
            else if (mBattlePhase == BattlePhase.BTPH_BATTLEING)
            {
                base.Update(deltaTime);
                // Until the camera first reaches its targets, the offset smoothing stays at the 2
                // set in CreateBattleCamera. After that it is 5 for the rest of the battle.
                if (!isPlayCameraAni)
                {
                    if (mCameraCtrl.IsAdjacenceFinish())
                    {
                        mCameraCtrl.mOffsetSmoothTime = 5f;
                        isPlayCameraAni = true;
                    }
                }

                //回血分支
                if (!GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Back-up healing runs only in locally run battles.
                    BackUpRestore(deltaTime);
                }
                UpdateMultiTrackCamera();
                // The result is recalculated on every fighting frame, after the camera update.
                CalculateBattleResult();

                //换人分支
                if (myLiveCount == 0 && myLiveBackupCount != 0)
                {
                    // When all of the player's front units are down but a back-up lives, a change
                    // is requested on each frame with slot 0's owner and server guid, until the
                    // live counts change.
                    GetComponent<ChangeWuJiangComponent>().RequestChangeWJ(myWuJiang[0].ParentPlayerGUID, myWuJiang[0].GuidFromServer);
                }

                // Any decided result slows time, moves to BTPH_ZHIDAN and stops the battle, so
                // this branch runs no more.
                if (mBattleResult != BattleResult.BTRST_NONE)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.1f, true, false);

                    mBattlePhase = BattlePhase.BTPH_ZHIDAN;
                    StopBattle();
                }

                #region 战场墙壁
                // The walls turn on only in a frame where every filled slot 0 to 2 on both sides
                // stands within x -9 to 9; a single unit at x 9.5 delays it. bIsOutField stays
                // true only when every unit is inside. Nulling the references afterwards makes
                // this happen one time.
                if (mLeftWall != null && mRightWall != null)
                {
                    bool bIsOutField = true;
                    for (int k = 0; k < 3; k++)
                    {
                        if (myWuJiang[k] != null)
                        {
                            if (myWuJiang[k].GetPosition().x < -9 || myWuJiang[k].GetPosition().x > 9)
                            {
                                bIsOutField = false;
                            }
                        }

                        if (matchWuJiang[k] != null)
                        {
                            if (matchWuJiang[k].GetPosition().x < -9 || matchWuJiang[k].GetPosition().x > 9)
                            {
                                bIsOutField = false;
                            }
                        }
                    }

                    if (bIsOutField)
                    {
                        mLeftWall.SetActive(true);
                        mRightWall.SetActive(true);
                        mLeftWall = null;
                        mRightWall = null;
                    }
                }
                #endregion

                #region 演戏AI
                // These components exist only if CreateBattleAI added them.
                PVPBattleAI AI = GetComponent<PVPBattleAI>();
                if (AI != null)
                {
                    AI.Update();
                }

                PVPBattleMainPlayerAI MainAI = GetComponent<PVPBattleMainPlayerAI>();
                if (MainAI != null)
                { 
                    MainAI.Update();
                }
                #endregion
            }
            else if (mBattlePhase == BattlePhase.BTPH_PREPARE)
            { // 展现玩家信息UI 演戏阶段触发玩家信息UI点击事件
                if (!isPlayPlayerInfoUI)
                {
                    // Activated once. The EN_ShowPlayerInfo_Finish event then leads on to the
                    // countdown.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPShowInfoUI>().mUI2DBase.GameObject.SetActive(true);
                    isPlayPlayerInfoUI = true;
                }
            }
            else if (mBattlePhase == BattlePhase.BTPH_WuJiang_Born)
            {// 演戏阶段的武将入场动画
                // From step 2 onwards, wjEnterTime is counted with scaled time, and PrepareBattle
                // ends this phase.
                if (isShowWuJiangEnter >= 2)
                {
                    wjEnterTime -= deltaTime;
                    if (wjEnterTime <= 0.0f)
                    {
                        PrepareBattle();
                    }
                    isShowWuJiangEnter++;
                }
                else
                {
                    // Step 0 plays the come-out effects for slots 0 to 2, with side 0 for the
                    // player and side 1 for the opponent. The pause countdown below also starts in
                    // the same frame.
                    if (isShowWuJiangEnter == 0)
                    {
                        isShowWuJiangEnter++;
                        for (int i = 0; i < 3; i++)
                        {
                            if (myWuJiang[i] != null)
                            {
                                PlayWuJiangComeOutEffect(myWuJiang[i], 0);
                            }
                            if (matchWuJiang[i] != null)
                            {
                                PlayWuJiangComeOutEffect(matchWuJiang[i], 1);
                            }
                        }
                    }

                    wjEnterPauseTime -= deltaTime;
                    // When the pause ends, the front units are activated and switched to
                    // STATE_BORN using an EN_BORN_CMD event, which is handed back through
                    // RetreiveEvent right after. FxSkillManager is then updated once with zero
                    // time.
                    if (wjEnterPauseTime <= 0.0f)
                    {
                        isShowWuJiangEnter++;
                        for (int i = 0; i < 3; i++)
                        {
                            if (myWuJiang[i] != null)
                            {
                                myWuJiang[i].SetActive(true);

                                Event ar = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BORN_CMD);
                                myWuJiang[i].ChangeState((int)WuJiang.STATE.STATE_BORN, ar, true);
                                Singleton<EventManager>.GetSingleton().RetreiveEvent(ar);
                            }
                            if (matchWuJiang[i] != null)
                            {
                                matchWuJiang[i].SetActive(true);

                                Event ar = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BORN_CMD);
                                matchWuJiang[i].ChangeState((int)WuJiang.STATE.STATE_BORN, ar, true);
                                Singleton<EventManager>.GetSingleton().RetreiveEvent(ar);
                            }
                        }
                        FxSkillManager.Instance().Update(0);
                    }

                }
            }
            else if (mBattlePhase == BattlePhase.BTPH_HOOK_Begin_Begin)
            {
                // With enter hooks, the queue runs and the phase waits in BTPH_HOOK_Begin_End for
                // the queue's finish event. Without them, the entry animation starts at once.
                if (mBeginLuaFunName.Count > 0)
                {
                    mBeginLuaQueue = new CoroutineQueue(eventReceiver);

                    Queue<CoroutineData> TmpQ = new Queue<CoroutineData>();
                    for (int i = 0; i < mBeginLuaFunName.Count; i++)
                    {
                        TmpQ.Enqueue(mBeginLuaFunName[i]);
                    }

                    mBeginLuaQueue.Push(TmpQ);
                    mBeginLuaQueue.Go();

                    mBattlePhase = BattlePhase.BTPH_HOOK_Begin_End;
                }
                else
                {
                    PlayBornForBattle();
                }
            }
        }
    }
}
