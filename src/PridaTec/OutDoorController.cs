/*
 * Mirrors an outdoor region on this client, including other players' fighters, server-owned
 * monsters and collectable scene goods. The constructor registers events and Exit unregisters
 * them. OnEvent turns server messages and input into unit creation, team changes, scene goods and
 * move or attack commands. Update sends a heartbeat, updates units near the local fighters and
 * steps the battle phase. EN_MapLoadFinish sets the preparation phase and registers a
 * ready-for-fight sender, then EN_CAN_FIGHT starts the battle. MonsterState, teamWuJiangs and
 * is_main_ai are shared by handlers and Update; is_main_ai decides whether this client runs
 * monster AI and sends sync, or only receives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Outdoor battle controller. The fields below hold the server state it mirrors (MonsterState,
    /// regionList, mChangZhuBaoXiang). The counters UpdateMonsterCount, ChuangJianCaiJiWuList and
    /// CloseLoading make a first call behave differently from later calls.
    /// </summary>
    public class OutDoorController : BaseController
    {
        /// <summary>
        /// Entry Lua coroutine data, taken in the constructor from the current PlayState region.
        /// EN_CAN_FIGHT copies it, in list order, into a queue and runs it. Exit clears it.
        /// </summary>
        private List<CoroutineData> mBeginLuaFunName;
        /// <summary>
        /// Created only on EN_CAN_FIGHT and only when mBeginLuaFunName has entries, so it stays
        /// null otherwise. Exit sets it back to null.
        /// </summary>
        private CoroutineQueue mBeginLuaQueue;
        /// <summary>
        /// The region passed to the constructor. BeginBattle enters it and opens its dynamic walls.
        /// Its mBornBos, mBornYaw, ID and mBaoXiangInfos feed respawn, player creation and chest
        /// creation.
        /// </summary>
        public Region mRegion;
        /// <summary>
        /// WuJiang units that UpdateFighter creates for other match players, one per player
        /// TargetGuid, because UpdateFighter skips players already listed here. ChangeMoShi and
        /// EN_GET_TARGEANDSOURCE move them between teams, and Update on the main AI client uses
        /// them as extra centres for the monster update range.
        /// </summary>
        public List<WuJiang> teamWuJiangs = new List<WuJiang>();
        /// <summary>
        /// Accumulated server monster states. EN_UPDATE_MonsterState adds entries with opt 1 or 2
        /// and removes them with opt 3. EN_RESET_TO_INITPOS looks up a monster's initpos here.
        /// </summary>
        private NetProto.MsgRegionMonsterState MonsterState = new NetProto.MsgRegionMonsterState();
        /// <summary>
        /// Last full region object list from the server. EN_UPDATE_ALLREGION replaces it, and
        /// UpdateRegionList rebuilds every scene good from it.
        /// </summary>
        private NetProto.CMsgAllRegionObjcet regionList = new NetProto.CMsgAllRegionObjcet();
        public List<int> mCanGetBaoXiang;
        /// <summary>
        /// Set by CreatChangZhuBaoxiang to the BaoXiangID list of mChangZhuBaoXiang. Chests whose
        /// id is in this list are created in the ROS_AFTERGET state.
        /// </summary>
        public List<int> mNotCanGetBaoXiang;
        /// <summary>
        /// Unscaled seconds since the last heartbeat. Update sends a heartbeat once this passes 1,
        /// then sets it back to 0.
        /// </summary>
        private float mRealTimeTimeDelat;
        public bool dianji;
        /// <summary>
        /// Scene good matched by the last click in updateScenceGoods. The type 4 branch reads its
        /// oriName to find the YWRegionObject config entry.
        /// </summary>
        private SceneGoods dianjiSceneGoods;
        /// <summary>
        /// Set true by EN_STOP_MAINAIHEART and never set back in this class. While it is true,
        /// Update sends no heartbeat and calls Update on no unit, but the delayed death effects and
        /// the phase logic still run.
        /// </summary>
        public bool StopHeartBeat;
        /// <summary>
        /// Chest states and position groups received with EN_INIT_CHANGZHUBAOXIANG.
        /// CreatChangZhuBaoxiang reads this field at that point, and again on every
        /// UpdateRegionList call after the first.
        /// </summary>
        public NetProto.MsgUpdateOutDoorBaoXiangStateAndPosGroup mChangZhuBaoXiang;
        private Unit mLastTargetUnit;
        static bool nowTarget;
        /// <summary>
        /// Counter for players without a union. UpdateFighter decrements it and writes the result
        /// as that player's union name, so the first such player gets "-1" and the next "-2", and
        /// no two of them share a union name.
        /// </summary>
        public int JiaDeUnionName;
        /// <summary>
        /// With value 1, every other player's fighter sits in MAINPLAYER_TEAM. With any other
        /// value, players of a different union move to WUJIANG_TEAM_1. EN_CHANGE_MOSHI sets it, and
        /// EN_GET_TARGEANDSOURCE acts only while it is 1.
        /// </summary>
        public int moshi = 1;
        public float distance = 1f;
        /// <summary>
        /// Position of the scene good hit by the last click. (1000, 1000, 1000) is the reset value,
        /// written again after an in-range click has been handled without an early return.
        /// </summary>
        public Vector3 mubiao = new Vector3(1000, 1000, 1000);
        /// <summary>
        /// Number of UpdateMonsterState calls that got past the type 1 early return. A value of 0
        /// marks the first full monster sync, which places the local fighter and starts the
        /// loading-close countdown. UpdateFighter also reads it to decide how models are preloaded.
        /// </summary>
        public int UpdateMonsterCount;
        /// <summary>
        /// Frame countdown. UpdateMonsterState sets it to 4; Update decrements it each frame and
        /// closes LoadingUI when it reaches 1. The close therefore happens on the third Update
        /// after it is set (4 to 3, 2, then 1) and only once.
        /// </summary>
        public int CloseLoading;
        /// <summary>
        /// Counts UpdateRegionList calls. From the second call on, the chests from
        /// mChangZhuBaoXiang are recreated after the goods list has been cleared.
        /// </summary>
        public int ChuangJianCaiJiWuList;
        /// <summary>
        /// A single request object reused for every click on a scene good. Its type, id and
        /// fighterid are overwritten before each send or before it is handed to OutDoorRewardUI.
        /// </summary>
        private NetProto.CMsgRequestGetRegionObject dianjiRegion = new NetProto.CMsgRequestGetRegionObject();
        /// <summary>
        /// Non-summon monsters that died. Each waits until more than 2 unscaled seconds have passed
        /// in Update; then its death effect plays, it is deactivated and it leaves the list.
        /// </summary>
        public List<DeleteMonster> mDeleteMonster = new List<DeleteMonster>();
        /// <summary>
        /// Auto-battle flag saved before the constructor turns auto battle off, and restored in
        /// Exit. EN_AUTO_BATTLE overwrites it on every toggle, so Exit restores the value last
        /// chosen in this region, not the one from before it.
        /// </summary>
        private bool mOldAutoBattleEnable;
        public SelectTargetComponet mSelectTargetComponet;
        /// <summary>
        /// Models already queued for preload after the first full monster sync, so each model is
        /// queued only once. During the first sync (UpdateMonsterCount 0), preloads are queued
        /// without being added here.
        /// </summary>
        public List<string> WJModelList = new List<string>();
        /// <summary>
        /// Read in a field initializer, which C# runs before the base constructor and the
        /// constructor body. It therefore holds the camera clear flags from before the constructor
        /// switches them to Skybox; Exit writes them back.
        /// </summary>
        public CameraClearFlags mOldCamera = Singleton<CameraManager>.GetSingleton().Camera.clearFlags;

        /// <summary>
        /// Range passed to InMyDistance in Update: only monsters within it get their Update call.
        /// On every client the local fighter counts; on the main AI client the team fighters count
        /// too. The value is converted from entry 11 of YWChangJingMgr.xinxi when the controller is
        /// built.
        /// </summary>
        public float mJieShouJuLi = Convert.ToSingle(Singleton<YWChangJingMgr>.GetSingleton().xinxi[11]);
        /// <summary>
        /// Seconds left in the BTPH_ZHIDAN phase, counted down with unscaled time in Update. It
        /// starts at 2 and is never reset in this class, so the countdown runs once per controller.
        /// </summary>
        float showZhiDanTimeLong = 2;
        /// <summary>
        /// Outcome of the last EN_Battle_Result: 1 for result 1 and -1 for result 2. Other results
        /// leave it unchanged.
        /// </summary>
        int tf;
        /// <summary>
        /// ID of the ready-for-fight delegate registered on EN_MapLoadFinish. -1 means no delegate
        /// is registered.
        /// </summary>
        private int m321MsgDelegateID = -1;
        /// <summary>
        /// Current battle phase. Update relies on the enum order, skipping its phase logic for
        /// BTPH_WAITSERVER and every later value.
        /// </summary>
        private DaZhuangPhase mBattlePhase;
        /// <summary>
        /// Smooth-track camera controller set by CreateParkourCamera. The first full
        /// UpdateMonsterState calls Update on it, so CreateParkourCamera must have run before that
        /// call.
        /// </summary>
        private CameraSmoothTrackCtrl mCameraCtrl;
        /// <summary>
        /// Battle phases in declaration order: preparation, fighting, the timed BTPH_ZHIDAN phase
        /// after StopBattle, waiting for the server, and end. Update compares phases with &gt;=, so
        /// the order of these values matters.
        /// </summary>
        public enum DaZhuangPhase
        {
            BTPH_NONE = 0,
            BTPH_ZHUNBEI,
            BTPH_BATTLEING,
            BTPH_ZHIDAN,
            BTPH_WAITSERVER,
            BTPH_END
        }
        /// <summary>
        /// Whether this client runs monster AI. Set by EN_REALTIMEClientIsMainAI and read when
        /// monsters are created, reset or reborn. When true, monsters have AI and send sync data;
        /// when false, AI is off and sync data is received.
        /// </summary>
        public bool is_main_ai;
        /// <summary>
        /// Registers the events handled from the start, saves and disables auto battle, switches
        /// the camera to Skybox, clears leftover scene goods and adds the target selection
        /// component. Input events (move, stop, attack, EN_USE_MINGJIANGSKILL and EN_AUTO_BATTLE)
        /// are registered only later in BeginBattle, so input before EN_CAN_FIGHT is not handled
        /// here.
        /// </summary>
        public OutDoorController(Region region)
            : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.RegisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);

            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);
            eventReceiver.RegisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_YWInfoAndState);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_INITWJINFOANDSTATE);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_MonsterState);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_ALLREGION);
            eventReceiver.RegisterEvent(EEventName.EN_CREAT_ONEREGIONPOS);
            eventReceiver.RegisterEvent(EEventName.EN_CREAT_ONEREGION);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_ONEREGIONSTATE);
            eventReceiver.RegisterEvent(EEventName.EN_CHANGE_MOSHI);
            eventReceiver.RegisterEvent(EEventName.EN_GET_TARGEANDSOURCE);
            eventReceiver.RegisterEvent(EEventName.EN_NAVIGATION_END);
            eventReceiver.RegisterEvent(EEventName.EN_STOP_MAINAIHEART);

            eventReceiver.RegisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_REBORN);
            eventReceiver.RegisterEvent(EEventName.EN_INIT_CHANGZHUBAOXIANG);

            eventReceiver.RegisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.RegisterEvent(EEventName.EN_RESET_TO_INITPOS);
            eventReceiver.RegisterEvent(EEventName.EN_GetJinBiInOutDoor);



            // Auto battle stays off until the player toggles it through EN_AUTO_BATTLE. The saved
            // value is put back in Exit.
            mOldAutoBattleEnable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
            PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = false;
            Singleton<CameraManager>.GetSingleton().Camera.clearFlags = CameraClearFlags.Skybox;
            mRegion = region;

            // Removes scene goods left from a previous scene before this region's goods are built
            // by UpdateRegionList, CreatOneRegion or CreatChangZhuBaoxiang.
            Singleton<SceneGoodsManager>.GetSingleton().DestroyAll();

            // Exit turns this back on.
            SceneEffectManager.mEnableBlankAndTimeControl = false;

            // The Lua list comes from the region of the current PlayState, not from the region
            // argument. The cast assumes the current state is a PlayState.
            mBeginLuaFunName = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mEnterLuaFunName;
            // Exit destroys this component before base.Exit runs. Update drives it only in the
            // BTPH_BATTLEING phase.
            mSelectTargetComponet = AddComponent<SelectTargetComponet>(new SelectTargetComponet(this));

            // Kept so that EN_AUTO_BATTLE can reach the AttackControlUI component on it.
            mBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>();
        }
        /// <summary>
        /// Reports this controller as the outdoor battle type to code that works through
        /// BaseController.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_OUTDOOR;
        }
        /// <summary>
        /// Makes the smooth-track control the active camera control and refreshes it. The stored
        /// controller is later updated once by the first full UpdateMonsterState.
        /// </summary>
        public void CreateParkourCamera()
        {
            //跑酷视角设定
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK) as CameraSmoothTrackCtrl;
            mCameraCtrl.Refresh();
        }
        public void ZhanDouTongJi()
        {
            
        }
        /// <summary>
        /// Undoes the constructor and BeginBattle. It restores the camera flags, unregisters every
        /// event (including the input events from BeginBattle, and EN_CAN_FIGHT, which that handler
        /// may already have removed), restores the auto-battle flag and time control, and empties
        /// the team and Lua lists. base.Exit runs last.
        /// </summary>
        public override void Exit()
        {
            Singleton<CameraManager>.GetSingleton().Camera.clearFlags = mOldCamera;
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.UnregisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);
            eventReceiver.UnregisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_YWInfoAndState);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_INITWJINFOANDSTATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_MonsterState);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_ALLREGION);
            eventReceiver.UnregisterEvent(EEventName.EN_CREAT_ONEREGIONPOS);
            eventReceiver.UnregisterEvent(EEventName.EN_CREAT_ONEREGION);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_ONEREGIONSTATE);
            eventReceiver.UnregisterEvent(EEventName.EN_CHANGE_MOSHI);
            eventReceiver.UnregisterEvent(EEventName.EN_GET_TARGEANDSOURCE);
            eventReceiver.UnregisterEvent(EEventName.EN_NAVIGATION_END);
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_MAINAIHEART);


            eventReceiver.UnregisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_REBORN);
            eventReceiver.UnregisterEvent(EEventName.EN_INIT_CHANGZHUBAOXIANG);

            eventReceiver.UnregisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_RESET_TO_INITPOS);

            eventReceiver.UnregisterEvent(EEventName.EN_GetJinBiInOutDoor);
            PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = mOldAutoBattleEnable;

            // Only drops the references to the other players' fighters; the units themselves are
            // not destroyed here.
            teamWuJiangs.Clear();
            SceneEffectManager.mEnableBlankAndTimeControl = true;
            mBeginLuaFunName.Clear();
            mBeginLuaQueue = null;


            // Removes the target selection component added in the constructor.
            GetComponent<SelectTargetComponet>().Destroy();
            base.Exit();
        }
        /// <summary>
        /// Installs the given fighter in slot 0, which every handler here treats as the local
        /// fighter. It points camera tracking at that fighter and enters the preparation phase.
        /// </summary>
        public void zhunbei(WuJiang wujiang)
        {
            myWuJiang[0] = wujiang;
            SetTrackWJ(wujiang);
            ZhunbeiBattle();
        }
        /// <summary>
        /// Only sets the preparation phase. EN_MapLoadFinish calls it too, so a map reload puts the
        /// phase back to preparation.
        /// </summary>
        public void ZhunbeiBattle()
        {
            mBattlePhase = DaZhuangPhase.BTPH_ZHUNBEI;
        }
        /// <summary>
        /// Starts the fight on EN_CAN_FIGHT: enters the region, registers the input events, starts
        /// the battle UI and its animation, turns off the local fighter's AI, resumes energy and
        /// opens the dynamic walls.
        /// </summary>
        void BeginBattle()
        {

            mRegion.enter();

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().BeginBattle(true);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().DongHua();
            // The local fighter is player-driven until EN_AUTO_BATTLE sets its AI from the
            // auto-battle flag, which the constructor turned off.
            myWuJiang[0].GetAI().Enable = false;
            // Energy runs only between BeginBattle and StopBattle, which pauses it again.
            BaseController.mIsPauseEnergy = false;
            // The region's dynamic walls open when the fight starts.
            mRegion.OpenAllDynamicWall();


        }
        /// <summary>
        /// Ends the fight. It enters BTPH_ZHIDAN, which Update counts down with showZhiDanTimeLong
        /// before moving on to BTPH_WAITSERVER. It also closes the battle UI, clears both real-time
        /// PVP flags and pauses energy.
        /// </summary>
        public void StopBattle()
        {
            mBattlePhase = DaZhuangPhase.BTPH_ZHIDAN;
            ZhanDouTongJi();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().BeginBattle(false);
            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
            BaseController.mIsPauseEnergy = true;
        }


        /// <summary>
        /// Runs the base handler first, then dispatches on the event name. It returns true, except
        /// when EN_Battle_Result carries no usable data (false) and for non-normal attack skills,
        /// where it returns UseSkill's result.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);

            switch (evt.GetName())
            {
                // Puts a fighter back at its start point. On the main AI client, a matching
                // monster moves to the initpos stored in MonsterState. Separately, on every
                // client, if the GUID is the local fighter's server guid, the local fighter moves
                // to the region's born position.
                case EEventName.EN_RESET_TO_INITPOS:
                    {
                        int GUID = (int)evt.GetParam("GUID");
                        if (is_main_ai)
                        {
                            // The loop does not stop at the first match, so every MonsterState
                            // entry with this guid moves the unit again. A guid with no live unit
                            // is skipped.
                            for (int i = 0; i < MonsterState.region_monster_state.Count; i++)
                            {
                                if (GUID == MonsterState.region_monster_state[i].fighter_guid)
                                {
                                    Unit resetUnit = Singleton<UnitManager>.GetSingleton().GetUnitByGuid(GUID);
                                    if (resetUnit != null)
                                    {
                                        resetUnit.SetPosition(new Vector3(MonsterState.region_monster_state[i].initpos.x, MonsterState.region_monster_state[i].initpos.y, MonsterState.region_monster_state[i].initpos.z));
                                    }
                                }
                            }
                        }
                        // Checked on every client, not only on the main AI one.
                        if (myWuJiang[0] != null && GUID == myWuJiang[0].GuidFromServer)
                        {
                            myWuJiang[0].SetPosition(mRegion.mBornBos);
                        }
                    }
                    break;
                case EEventName.EN_INIT_CHANGZHUBAOXIANG:
                    {
                        // Stored before the call because CreatChangZhuBaoxiang reads the field
                        // rather than a parameter, and UpdateRegionList reuses it later.
                        NetProto.MsgUpdateOutDoorBaoXiangStateAndPosGroup t = evt.GetParam("info") as NetProto.MsgUpdateOutDoorBaoXiangStateAndPosGroup;
                        mChangZhuBaoXiang = t;
                        CreatChangZhuBaoxiang();
                    }
                    break;
                // Toggles auto battle. Any union task follow is stopped first. The flag is then
                // flipped and copied into the local fighter's AI. Switching off while the main
                // commander is in the auto-attack state also sends it back to idle.
                case EEventName.EN_AUTO_BATTLE:
                    {
                        if (UnionTaskFollow.isUnionTaskFollow)
                        {
                            // Stops the navigation the follow started and clears the follow.
                            // UnionTaskFollowID becomes -1, so EN_NAVIGATION_END no longer
                            // continues it.
                            Event seekCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_STOP);
                            Singleton<EventManager>.GetSingleton().PostEvent(seekCommand, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                            UnionTaskFollow.isUnionTaskFollow = false;
                            UnionTaskFollow.UnionTaskFollowID = -1;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Clear();
                        }


                        PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = !PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                        myWuJiang[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                        // Only switching off resets the state. Switching on leaves the current
                        // state to the AI.
                        if (PlayState.mainPlayer.mCompleteMember.AutoBattleEnable == false && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetFSM().CurrentState().StateType() == (int)Player.PlayerStateType.PST_AUTOATTACK)
                        {
                            GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ResetToIdle();
                        }
                        // Recorded so that Exit restores the value the player last chose.
                        mOldAutoBattleEnable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
    
                        AttackControlUI _attackControl = mBattleUI.GetComponent<AttackControlUI>();
                        // Without an AttackControlUI on the battle UI, only the display switch is
                        // skipped; the flag change above still stands.
                        if (_attackControl == null)
                        {
                            break;
                        }
                        _attackControl.SwitchDisplayMode(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable);
                    }
                    break;
                // Starts the battle once: EN_CAN_FIGHT is unregistered straight after, so a
                // repeated message does nothing. BeginBattle runs before the phase becomes
                // BTPH_BATTLEING. The entry Lua data then runs in list order through a
                // CoroutineQueue bound to this controller's event receiver.
                case EEventName.EN_CAN_FIGHT:
                    BeginBattle();
                    mBattlePhase = DaZhuangPhase.BTPH_BATTLEING;
                    eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                    if (mBeginLuaFunName.Count > 0)
                    {
                        mBeginLuaQueue = new CoroutineQueue(eventReceiver);
                        Queue<CoroutineData> lua = new Queue<CoroutineData>();
                        for (int i = 0; i < mBeginLuaFunName.Count; ++i)
                        {
                            lua.Enqueue(mBeginLuaFunName[i]);
                        }
                        mBeginLuaQueue.Push(lua);
                        mBeginLuaQueue.Go();
                    }

                    break;





                // Moves the main commander. An active union task follow is cancelled first, and
                // the UI fighter's AI is set back to the auto-battle flag. The rightMove and
                // forwardMove values are passed on unchanged in an EN_MOVE_CMD event.
                case EEventName.EN_INPUT_MOVE_CMD:
                    {
                        Unit target = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target;

                        if (UnionTaskFollow.isUnionTaskFollow)
                        {
                            Event seekCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_STOP);
                            Singleton<EventManager>.GetSingleton().PostEvent(seekCommand, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                            UnionTaskFollow.isUnionTaskFollow = false;
                            UnionTaskFollow.UnionTaskFollowID = -1;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].mFirstAttack.Clear();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;

                        }
                        Event moveCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        moveCommand.AddParam("rightMove", evt.GetParam("rightMove"));
                        moveCommand.AddParam("forwardMove", evt.GetParam("forwardMove"));
                        Singleton<EventManager>.GetSingleton().PostEvent(moveCommand, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {


                        // Stopping is forwarded to the main commander as EN_STOP_MOVE_CMD, and any
                        // union task follow is left running.
                        Event stopCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(stopCommand, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                // Handles the attack buttons. While the local fighter's AI is already attacking a
                // picked target, the normal attack button does nothing and only other skills go
                // through. Otherwise the normal attack picks a target, and other skills call
                // UseSkill, whose result becomes the return value.
                case EEventName.EN_INPUT_ATTACK_CMD:
                    {
                        if ((myWuJiang[0].GetAI() as AiWuJiang_1).mState != WJ_AI_STATE.AttackPickedTarget)
                        {
                            if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                Unit target = null;
                                // No current target: search for the nearest attackable unit inside
                                // the configured angle and distance. If none is found, search
                                // again in every direction (angle 360) at the same distance. If
                                // still nothing is found, the button does nothing.
                                if (myWuJiang[0].Target == null)
                                {
                                    float radian = (Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle);
                                    float radius = (Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance);
                                    // The distance is passed squared; for example, a
                                    // normalSkillAutoDistance of 5 is passed as 25.
                                    Unit newTarget = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], radian, Mathf.Pow(radius, 2), false);
                                    if (newTarget == null)
                                    {
                                        newTarget = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(radius, 2), false);
                                    }
                                    if (newTarget == null)
                                    {
                                        break;
                                    }
                                    target = newTarget;
                                    Event attackCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    attackCommand.AddParam("Target", target);
                                    Singleton<EventManager>.GetSingleton().SendEvent(attackCommand, myWuJiang[0].eventReceiver);

                                    break;
                                }
                                // The current target is kept only if it is within
                                // normalSkillAutoDistance, compared with squared lengths. With a
                                // distance of 3, a target 2.5 away (6.25 ≤ 9) is attacked again,
                                // while one 4 away (16) triggers a new search.
                                float radius1 = (Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance);
                                Vector3 dist = myWuJiang[0].GetDynamicModel().GetTransform().position - myWuJiang[0].Target.GetDynamicModel().GetTransform().position;
                                if (dist.sqrMagnitude <= radius1 * radius1)
                                {
                                    Event attackCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    attackCommand.AddParam("Target", myWuJiang[0].Target);
                                    Singleton<EventManager>.GetSingleton().SendEvent(attackCommand, myWuJiang[0].eventReceiver);

                                    break;
                                }
                                else
                                {
                                    // The current target is too far away, so the same
                                    // angle-then-full-circle search runs as when there is no
                                    // target.
                                    float radian = (Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle);
                                    float radius = (Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance);
                                    Unit newTarget = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], radian, Mathf.Pow(radius, 2), false);
                                    if (newTarget == null)
                                    {
                                        newTarget = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(radius, 2), false);
                                    }
                                    if (newTarget == null)
                                    {
                                        break;
                                    }
                                    target = newTarget;
                                    Event attackCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    attackCommand.AddParam("Target", target);
                                    Singleton<EventManager>.GetSingleton().SendEvent(attackCommand, myWuJiang[0].eventReceiver);
                                    break;
                                }

                            }
                            else
                            {
                                //其他技能
                                return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                            }
                        }
                        else
                        {
                            // While the AI state is AttackPickedTarget, normal attack presses are
                            // ignored.
                            if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                {
                                    //其他技能
                                    return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                                }

                            }

                            break;
                        }
                    }

                // Returns true even when UseMinJiangSkill refuses because the slot is empty or the
                // skill is on cooldown.
                case EEventName.EN_USE_MINGJIANGSKILL:
                    {
                        UseMinJiangSkill((int)evt.GetParam("minjiang"));
                        return true;
                    }
                // A map load puts the phase back to preparation and registers a delegate with
                // DelegateSendNetMsgManager, tied to EN_CAN_FIGHT, that sends
                // NET_CSMsgIsReadyForFight with no body. Any delegate from an earlier load is
                // unregistered first, so only one stays registered.
                case EEventName.EN_MapLoadFinish:
                    ZhunbeiBattle();
                    if (-1 != m321MsgDelegateID)
                    {
                        Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(m321MsgDelegateID);
                        m321MsgDelegateID = -1;
                    }
                    m321MsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(new DelegateSendNetMsgManager.HandleDelegate(() =>
                    {
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, (ProtoBuf.IExtensible)null);
                    }), null, EEventName.EN_CAN_FIGHT);
                    break;
                case EEventName.EN_Battle_Result:
                    {
                        // Missing or wrongly typed data makes the handler return false without
                        // changing the phase.
                        NetProto.CCMsgResultDailyActToclinet data = evt.GetParam("info") as NetProto.CCMsgResultDailyActToclinet;
                        if (data == null) { return false; }
                        // Time control is turned off here when the result arrives during the
                        // BTPH_ZHIDAN countdown. Once the phase becomes BTPH_END, Update no longer
                        // runs that countdown, which would otherwise have turned it off.
                        if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN) Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                        mBattlePhase = DaZhuangPhase.BTPH_END;
                        // Result 1 shows the win UI and result 2 the fail UI, both for the
                        // E_DAT_DAZHUANG activity. Any other value only ends the phase.
                        if (data.result == 1)
                        {
                            tf = 1;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYWinUI>().refresh(data, NetProto.DailyActivityType.E_DAT_DAZHUANG);

                        }
                        else if (data.result == 2)
                        {
                            tf = -1;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYFailUI>().refresh(data, NetProto.DailyActivityType.E_DAT_DAZHUANG);
                        }
                    }
                    break;
                case EEventName.EN_UPDATE_INITWJINFOANDSTATE:
                    // Creates fighters for match players that do not have one yet.
                    UpdateFighter();
                    break;
                // Brings a dead monster back. It becomes blockable and alive, is activated at the
                // server position and loses its target, and that position becomes its
                // InitPosition. Only the main AI client enables its AI and resets it to idle;
                // other clients keep its AI off.
                case EEventName.EN_MONSTER_REBORN:
                    {

                        // The monster is looked up through PlayState.GetUnit by the message's
                        // fighter guid.
                        NetProto.CCMsgSyncPos info = evt.GetParam("info") as NetProto.CCMsgSyncPos;
                        Monster monster = PlayState.GetUnit(info.fighterguid) as Monster;
                        monster.GetDynamicModel().SetCanBeBlocked(true);
                        monster.IsDie = false;
                        Vector3 curPos = new Vector3(info.curPos.x, info.curPos.y, info.curPos.z);
                        if (is_main_ai)
                        {
                            monster.GetAI().Enable = true;
                            monster.ResetToIdle();
                        }
                        else
                        {
                            monster.GetAI().Enable = false;
                        }
                        monster.SetActive(true);
                        monster.HeadPanelUpdate();
                        monster.GetDynamicModel().SetPosition(curPos);
                        monster.Target = null;
                        monster.InitPosition = curPos;

                    }
                    break;
                case EEventName.EN_UPDATE_MonsterState:
                    {
                        // opt 1 and opt 2 add server monsters; opt 3 removes them. For adds, only
                        // entries not yet in MonsterState are recorded there and copied into
                        // rmonster, which is what UpdateMonsterState receives.
                        NetProto.MsgRegionMonsterState msg = evt.GetParam("info") as NetProto.MsgRegionMonsterState;

                        NetProto.MsgRegionMonsterState rmonster = new NetProto.MsgRegionMonsterState();
                        if (msg.opt == 1)
                        {
                            for (int i = 0; i < msg.region_monster_state.Count; i++)
                            {
                                if (!MonsterState.region_monster_state.Contains(msg.region_monster_state[i]))
                                {
                                    MonsterState.region_monster_state.Add(msg.region_monster_state[i]);
                                    rmonster.region_monster_state.Add(msg.region_monster_state[i]);
                                }
                            }
                            UpdateMonsterState(rmonster, 1);
                        }
                        if (msg.opt == 2)
                        {
                            for (int i = 0; i < msg.region_monster_state.Count; i++)
                            {
                                if (!MonsterState.region_monster_state.Contains(msg.region_monster_state[i]))
                                {
                                    MonsterState.region_monster_state.Add(msg.region_monster_state[i]);
                                    rmonster.region_monster_state.Add(msg.region_monster_state[i]);
                                }
                            }
                            // Type 2 makes UpdateMonsterState also destroy every monster whose
                            // guid is not in rmonster, and count the call as a full sync.
                            UpdateMonsterState(rmonster, 2);
                            Debug.Log("更新");
                        }
                        // opt 3 removes each listed monster's MonsterState entry and destroys its
                        // unit.
                        if (msg.opt == 3)
                        {
                            for (int i = 0; i < msg.region_monster_state.Count; i++)
                            {
                                // A removed monster of boss type 2 also takes down the boss HP
                                // bar.
                                if (MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(msg.region_monster_state[i].origname, true).mBossType == 2)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().DestroyBossHP();
                                }
                                MonsterState.region_monster_state.Remove(msg.region_monster_state[i]);
                                // Finds the unit key whose server guid matches. A key of 0 is
                                // treated as not found, and then nothing is destroyed.
                                Dictionary<int, Unit> units = Singleton<UnitManager>.GetSingleton().GetAllUnits();
                                int GUID = 0;
                                foreach (KeyValuePair<int, Unit> p in units)
                                {
                                    if (msg.region_monster_state[i].fighter_guid == p.Value.mGuidFromServer)
                                    {
                                        GUID = p.Key;
                                    }
                                }
                                if (GUID != 0)
                                {
                                    Singleton<UnitManager>.GetSingleton().DestoryUnit(GUID);
                                }
                            }
                        }
                        // Runs for every opt value, including unknown ones, so the boss UI checks
                        // again after any monster message.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().HaveBoss();
                    }
                    break;
                case EEventName.EN_UPDATE_ALLREGION:
                    {
                        // The list is replaced, not merged, and UpdateRegionList rebuilds all
                        // goods from it.
                        regionList = evt.GetParam("info") as NetProto.CMsgAllRegionObjcet;
                        UpdateRegionList();
                    }
                    break;
                case EEventName.EN_CREAT_ONEREGIONPOS:
                    {
                        // Asks the server to create a region object near the given position.
                        // CommonUtils.GetAroundRandomPos picks a point, using the received
                        // position as both reference and centre. A new message with the same id
                        // and yaw but the picked position is sent; the received message is left
                        // unchanged.
                        NetProto.CMsgCreateRegionObjectPos info = evt.GetParam("info") as NetProto.CMsgCreateRegionObjectPos;
                        NetProto.CMsgCreateRegionObjectPos _pos = new NetProto.CMsgCreateRegionObjectPos();
                        _pos.id = info.id;
                        _pos.yaw = info.yaw;
                        Vector3 PorPos = new Vector3(info.pos.x, info.pos.y, info.pos.z);
                        Vector3 PonPOS = Vector3.zero;
                        Vector3 yuanxinpos = PorPos;
                        float chuushui = 0;
                        float chuicha = 4;
                        float chuishui = 0;
                        Vector3 facedir = new Vector3();
                        CommonUtils.GetAroundRandomPos(PorPos, yuanxinpos, ref PonPOS, chuushui, chuicha, chuishui, facedir, 180f);
                        _pos.pos = new NetProto.CCMsgVector3();
                        _pos.pos.x = PonPOS.x;
                        _pos.pos.y = PonPOS.y;
                        _pos.pos.z = PonPOS.z;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestCreateRegionObject, _pos);
                    }
                    break;
                case EEventName.EN_CREAT_ONEREGION:
                    {
                        NetProto.CMsgCreateRegionObject info = evt.GetParam("info") as NetProto.CMsgCreateRegionObject;
                        // Creates the single object the server sent.
                        CreatOneRegion(info);
                    }
                    break;
                case EEventName.EN_UPDATE_ONEREGIONSTATE:
                    {
                        NetProto.CMsgRegionObject info = evt.GetParam("info") as NetProto.CMsgRegionObject;
                        UpdateOneRegionState(info);
                    }
                    break;
                // Changes moshi. The local fighter's target is cleared, and the field is set
                // before ChangeMoShi reads it. The server is sent mode 1 for moshi 1 and mode 2
                // for any other value.
                case EEventName.EN_CHANGE_MOSHI:
                    {
                        myWuJiang[0].Target = null;
                        moshi = (int)evt.GetParam("info");
                        ChangeMoShi(moshi);

                        NetProto.MsgChangeTeamIDInOutDoor msg = new NetProto.MsgChangeTeamIDInOutDoor();

                        if (moshi == 1)
                        {
                            msg.mode = 1;
                        }
                        else
                        {
                            msg.mode = 2;
                        }
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SChangeTeamIDInOutDoor, msg);
                    }
                    break;
                // Continues a union task follow after navigation ends, only for UnionTaskFollowID
                // 1 or 2. With a follow target, the get request is sent once the local fighter is
                // within 2 units, or navigation starts again towards the target. Without a target,
                // the follow ends and the UI fighter's AI goes back to the auto-battle flag.
                case EEventName.EN_NAVIGATION_END:

                    if (UnionTaskFollow.UnionTaskFollowID == 1 || UnionTaskFollow.UnionTaskFollowID == 2)
                    {
                        NetProto.CMsgRequestGetRegionObject mingling = new NetProto.CMsgRequestGetRegionObject();
                        NetProto.CCMsgFightWJ chuangjianUUID_A = new NetProto.CCMsgFightWJ();
                        chuangjianUUID_A.fighter_guid = myWuJiang[0].GuidFromServer;
                        mingling.fighterid = chuangjianUUID_A;

                        if (UnionTaskFollow.UnionTaskFollowCaiJiGood != null)
                        {

                            mingling.type = (NetProto.eRegionObjectType)UnionTaskFollow.UnionTaskFollowCaiJiGood.type;
                            mingling.id = UnionTaskFollow.UnionTaskFollowCaiJiGood.guid;
                            // The model position overrides the mCaiJi position when both exist. A
                            // zero position means neither was found, and nothing happens.
                            Vector3 lowUIpos = UnityEngine.Vector3.zero;
                            if (UnionTaskFollow.UnionTaskFollowCaiJiGood.mCaiJi != null)
                            {
                                lowUIpos = UnionTaskFollow.UnionTaskFollowCaiJiGood.mCaiJi.transform.position;
                            }
                            if (UnionTaskFollow.UnionTaskFollowCaiJiGood.mModel != null)
                            {
                                lowUIpos = UnionTaskFollow.UnionTaskFollowCaiJiGood.mModel.mGameObject.transform.position;
                            }
                            if (lowUIpos != UnityEngine.Vector3.zero)
                            {
                                // Within 2 units the get request is sent. Otherwise a new
                                // navigation is posted, and when it ends this handler runs again.
                                if (UnityEngine.Vector3.Distance(lowUIpos, myWuJiang[0].GetDynamicModel().GetTransform().position) <= 2)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(UnionTaskFollow.UnionTaskFollowCaiJiGood.oriName);
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, mingling);
                                }
                                else
                                {
                                    Event seekCommand = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_PICKPOS_CMD);
                                    seekCommand.AddParam("Destination", lowUIpos);
                                    Singleton<EventManager>.GetSingleton().PostEvent(seekCommand, myWuJiang[0].eventReceiver);
                                }
                            }
                        }
                        else
                        {
                            UnionTaskFollow.isUnionTaskFollow = false;
                            UnionTaskFollow.UnionTaskFollowID = -1;
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().mNonPersistenLogicMember.wjs[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                        }
                    }
                    break;
                // In moshi 1, other players start in the local team; this handler moves an
                // attacker out of it. When the target is the local fighter and the source, or its
                // summon parent, is one of teamWuJiangs belonging to a match player of another
                // union, the source moves to WUJIANG_TEAM_1 and a name tag gets the [FF0505FF]
                // colour.
                case EEventName.EN_GET_TARGEANDSOURCE:

                    {
                        if (moshi != 1)
                        {
                            break;
                        }
                        Unit target = evt.GetParam("target") as Unit;
                        Unit source = evt.GetParam("source") as Unit;
                        // Only hits on the local fighter count.
                        if (target.mGuidFromServer != myWuJiang[0].mGuidFromServer)
                        {
                            break;
                        }
                        for (int i = 0; i < teamWuJiangs.Count; i++)
                        {
                            if (source.mGuidFromServer == teamWuJiangs[i].mGuidFromServer || (source.mSummonParent != null && source.mSummonParent.GuidFromServer == teamWuJiangs[i].mGuidFromServer))
                            {
                                for (int j = 0; j < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; j++)
                                {
                                    for (int d = 0; d < Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].mEnBattle.mFighterGuidList.Length; d++)
                                    {
                                        if (source.mGuidFromServer == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].mEnBattle.mFighterGuidList[d] || (source.mSummonParent != null && source.mSummonParent.GuidFromServer == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].mEnBattle.mFighterGuidList[d]))
                                        {
                                            // Attackers from the local player's own union are left
                                            // where they are.
                                            if (Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].Attribute.mUnionName != PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Name)
                                            {
                                                // For a summon, both the summon and its owner's
                                                // fighter move to WUJIANG_TEAM_1, and the owner's
                                                // name tag is recoloured.
                                                if (source.mIsSummon == true)
                                                {
                                                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, source, true);//召唤物主人是红，召唤物就变成红色
                                                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, teamWuJiangs[i], true);
                                                    teamWuJiangs[i]._headHp.HeadName.text = string.Format("[FF0505FF]{0}[-]", teamWuJiangs[i].Attribute.mName);

                                                }
                                                else
                                                {
                                                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, source, true);
                                                    source._headHp.HeadName.text = string.Format("[FF0505FF]{0}[-]", source.Attribute.mName);

                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    break;
                // Applies the main AI role to every monster. A monster whose AI flag differs from
                // the new role, or that has no sync component yet, gets a new component: sending
                // on the main AI client, receiving otherwise, with a send interval of 0.09 for the
                // sender. Its AI flag is aligned afterwards, so the mismatch check sees the old
                // flag.
                case EEventName.EN_REALTIMEClientIsMainAI:
                    {
                        is_main_ai = Convert.ToBoolean(evt.GetParam("is_main_ai"));
                        foreach (KeyValuePair<int, Unit> item in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
                        {
                            if (item.Value != null && item.Value.GetType() == UnitType.UT_Monster)
                            {
                                if (item.Value.GetAI().Enable != is_main_ai || (item.Value as Monster).RealPVPsyncComponent == null)
                                {
                                    (item.Value as Monster).SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_SEND : RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                    if (is_main_ai)
                                    {
                                        (item.Value as Monster).RealPVPsyncComponent.SetSynchronousTimeDelta(1f * 0.09f);
                                    }
                                }
                                if (item.Value.GetAI().Enable != is_main_ai)
                                {
                                    item.Value.GetAI().Enable = is_main_ai;
                                }
                            }
                        }
                        break;
                    }
                case EEventName.EN_STOP_MAINAIHEART:
                    // Stops the heartbeat and all unit updates in Update from now on.
                    StopHeartBeat = true;
                    break;

                // Summons skip the delayed death queue, so Update never plays their death effect.
                // A boss death also updates the battle UI.
                case EEventName.EN_MONSTER_DIED:
                    {
                        Monster monster = evt.GetParam("DeathUnit") as Monster;
                        if (!monster.mIsSummon)
                        {
                            DeleteMonster delm = new DeleteMonster();
                            delm.guaiwu = monster;
                            mDeleteMonster.Add(delm);
                        }
                        if (monster.Attribute.mMonsterProperty.IsBoss)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().BossDie();
                        }
                    }
                    break;
                // Removes a player who left. The match player with this TargetGuid is removed,
                // together with its fighter unit and its teamWuJiangs entry. Then every summon
                // whose ParentPlayerGUID is this player is destroyed.
                case EEventName.EN_DELET_FIGHTER:
                    {
                        //删除玩家  ，同时把建立的人物删除
                        int playerid = (evt.GetParam("info") as NetProto.MsgDeleteFighter).playerid;

                        for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
                        {
                            if (playerid == MatchPlayerManager.GetSingleton().mPlayers[i].TargetGuid)
                            {
                                for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mEmWuJiang.Length; j++)
                                {
                                    // An mEmWuJiang slot value of 0 is skipped.
                                    if (MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mEmWuJiang[j] != 0)
                                    {
                                        int DELEGUID = MatchPlayerManager.GetSingleton().mPlayers[i].WuJiangData[0].mFighterGuid;
                                        Dictionary<int, Unit> units = Singleton<UnitManager>.GetSingleton().GetAllUnits();
                                        int GUID = 0;
                                        foreach (KeyValuePair<int, Unit> p in units)
                                        {
                                            // A DELEGUID of 0 never matches, so a player without a
                                            // fighter guid destroys nothing.
                                            if (DELEGUID != 0 && DELEGUID == p.Value.mGuidFromServer)
                                            {
                                                GUID = p.Key;
                                            }
                                        }
                                        if (GUID != 0)
                                        {
                                            Singleton<UnitManager>.GetSingleton().DestoryUnit(GUID);
                                        }
                                        for (int k = 0; k < teamWuJiangs.Count; k++)
                                        {
                                            if (teamWuJiangs[k].mGuidFromServer == DELEGUID)
                                            {
                                                teamWuJiangs[k].ResetToIdle();
                                                teamWuJiangs.RemoveAt(k);
                                            }
                                        }
                                    }
                                }
                                MatchPlayerManager.GetSingleton().mPlayers.RemoveAt(i);
                            }
                        }
                        // Summon keys are collected first and destroyed after the foreach ends, so
                        // no unit is destroyed while GetAllUnits is being enumerated.
                        Dictionary<int, Unit> monsteres = Singleton<UnitManager>.GetSingleton().GetAllUnits();
                        List<int> ints = new List<int>();
                        foreach (KeyValuePair<int, Unit> p in monsteres)
                        {
                            if (p.Value.mIsSummon && (p.Value as WuJiang).ParentPlayerGUID == playerid)
                            {
                                ints.Add(p.Key);
                            }
                        }
                        for (int i = 0; i < ints.Count; i++)
                        {
                            Singleton<UnitManager>.GetSingleton().DestoryUnit(ints[i]);
                        }
                        

                        break;
                    }
                // Gold prompts. Type 1 with a positive addJinBi shows a message formatted with the
                // amount, plus the gold icon at 34 by 36 with an x offset of 3. Type 2 shows a
                // fixed message. Other types, and type 1 with zero gold, show nothing.
                case EEventName.EN_GetJinBiInOutDoor:
                    {
                        NetProto.MsgGetJinBiInOutDoor info = evt.GetParam("info") as NetProto.MsgGetJinBiInOutDoor;
                        if (info.type == 1 && info.addJinBi > 0)
                        {
                            HuoBiList jinBi = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_JinBi);
                            ShortPromptInDaTingSystem.IconInfo iconInfo = new ShortPromptInDaTingSystem.IconInfo();
                            iconInfo.mAtlasName = new string[] { jinBi.mIconAtlasName };
                            iconInfo.mSpriteName = new string[] { jinBi.mIconSpriteName };
                            iconInfo.SizeWidth = new int[] { 34 };
                            iconInfo.SizeHight = new int[] { 36 };
                            iconInfo.mPosX = new float[] { 3f };
                            Event jinBiPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            jinBiPrompt.AddParam("MSG", string.Format(StrTable.getStr(100004), info.addJinBi));
                            jinBiPrompt.AddParam("IconInfo", iconInfo);
                            Singleton<EventManager>.GetSingleton().PostEvent(jinBiPrompt);
                        }
                        if (info.type == 2)
                        {
                            Event fullPrompt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            fullPrompt.AddParam("MSG", StrTable.getStr(100005));
                            Singleton<EventManager>.GetSingleton().PostEvent(fullPrompt);
                        }
                    }
                    break;
            }

            return true;
        }
        /// <summary>
        /// index is 1-based, so index 1 uses myWuJiang[0]; it must be at least 1. Returns false for
        /// an empty slot or a skill on cooldown. Otherwise it sends EN_ENTER_MINGJIANG to that
        /// fighter, calls GetSkill for the MINJIANG slot and returns true.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            WuJiang player = myWuJiang[index - 1];
            if (player == null || player.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) == true)
            {
                return false;
            }
            Event enterMingJiang = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
            Singleton<EventManager>.GetSingleton().SendEvent(enterMingJiang, player.eventReceiver);
            player.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            return true;
        }

        //点击显示UI
        public void updateScenceGoods()
        {
            // Handles a tap or click on a scene good; Update calls it every BTPH_BATTLEING frame.
            // Only a touch that ended this frame or a released left mouse button counts; on any
            // other frame the method returns at once.
            Vector3 pos = new Vector3();
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                pos = Input.GetTouch(0).position;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
            {
                pos = Input.mousePosition;
            }
            else
            {
                return;
            }

            bool haveUnion = PlayState.mainPlayer.Attribute.mHaveUnion;
            // SystemOptimizationManager adjusts the screen position before the ray is built. The
            // ray covers the camera's whole clip depth on the EffectRole, Role and EgdeRole
            // layers.
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref pos);
            Ray inputRay = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(pos);

            int layer = 1 << LayerMask.NameToLayer("EffectRole") | 1 << LayerMask.NameToLayer("Role") | 1 << LayerMask.NameToLayer("EgdeRole");
            float dist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;

            RaycastHit[] hits = Physics.RaycastAll(inputRay, dist, layer);
            // Hits are sorted nearest first, and the method returns after the first hit that has a
            // BoxCollider, so only the closest such object is handled.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            foreach (RaycastHit hit in hits)
            {
                BoxCollider box = hit.collider.gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {

                    if (Singleton<SceneGoodsManager>.GetSingleton().allGoods != null)
                    {
                        for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
                        {
                            // A good matches when the hit BoxCollider belongs to its mCaiJi, or
                            // when the hit object's GameObjectHolder model is its mModel.
                            if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null && box == Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi.GetComponent<BoxCollider>() || hit.collider.gameObject.GetComponent<GameObjectHolder>() != null && hit.collider.gameObject.GetComponent<GameObjectHolder>().model == Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel)
                            {
                                int uidservice = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid;
                                dianjiRegion.type = (NetProto.eRegionObjectType)Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type;
                                // Chests are created with negated guids in CreatChangZhuBaoxiang,
                                // so negating again sends the positive id: a chest with id 7 has
                                // guid -7 and is requested as 7.
                                if (dianjiRegion.type == NetProto.eRegionObjectType.eRot_PermanentBaoXiang)
                                {
                                    dianjiRegion.id = -Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid;
                                }
                                else
                                {
                                    dianjiRegion.id = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid;
                                }
                                mubiao = hit.collider.gameObject.transform.position;
                                dianjiSceneGoods = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i];
                                // Within 4 units the good is handled now. Farther away, the
                                // fighter navigates to it with a stop distance of 4, so a click
                                // after arriving passes this check.
                                if (Vector3.Distance(mubiao, myWuJiang[0].GetDynamicModel().GetTransform().position) <= 4)
                                {
                                    // Only ROS_NOMRAL goods can start a collection here.
                                    // ROS_GETING shows a prompt, and other states go either to the
                                    // type 3 checks or to a generic prompt.
                                    if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mState == NetProto.RegionObjectState.ROS_NOMRAL)
                                    {
                                        // Type 3 needs a union and a matching union task. The task
                                        // state becomes 1 when a matching task is unfinished and 2
                                        // when it is finished. The request goes out when the
                                        // good's unionid is 0 or the player's union guid;
                                        // otherwise a prompt shows the owning union's name.
                                        if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type == 3)
                                        {
                                            if (!haveUnion)
                                            {
                                                return;
                                            }
                                            int state = 0;
                                            NetProto.CMsgUnionTaskList UnionTaskList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                                            List<PrizeDialog.PrizeItemInfo> info = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].goodsPropertyCfg;
                                            // Later matches overwrite earlier ones, so the last
                                            // matching task decides. For example, an unfinished
                                            // match followed by a finished one ends with state 2.
                                            for (int j = 0; j < info.Count; j++)
                                            {
                                                for (int k = 0; k < UnionTaskList.tasklist.Count; k++)
                                                {
                                                    if (info[j].mID == UnionTaskList.tasklist[k].targetName)
                                                    {
                                                        if (UnionTaskList.tasklist[k].count < UnionTaskList.tasklist[k].maxcount)
                                                        {
                                                            state = 1;
                                                        }
                                                        else
                                                        {
                                                            state = 2;
                                                        }
                                                    }
                                                }
                                            }
                                            // State 0 means no union task names any item in this
                                            // good's config.
                                            if (state == 0)
                                            {
                                                Event openeventttt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                openeventttt.AddParam("MSG", StrTable.getStr(100006));
                                                Singleton<EventManager>.GetSingleton().PostEvent(openeventttt);
                                                return;
                                            }
                                            else if (state == 2)
                                            {
                                                Event openevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                openevent.AddParam("MSG", StrTable.getStr(100007));
                                                Singleton<EventManager>.GetSingleton().PostEvent(openevent);
                                                return;
                                            }
                                            else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionid == 0)
                                            {
                                                // unionid 0 lets the request go, after the local
                                                // fighter's server guid is put into it.
                                                NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                                chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                                dianjiRegion.fighterid = chuangjianUUID_B;
                                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                                return;
                                            }
                                            else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionid == (long)PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid)
                                            {
                                                NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                                chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                                dianjiRegion.fighterid = chuangjianUUID_B;
                                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                                return;
                                            }
                                            else
                                            {
                                                Event op = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                op.AddParam("MSG", string.Format(StrTable.getStr(100871), Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionname));
                                                Singleton<EventManager>.GetSingleton().PostEvent(op);
                                                return;
                                            }

                                        }
                                        else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type == 4)
                                        {
                                            // Type 4 with a jiesuoxiaohao other than "0" opens
                                            // OutDoorRewardUI with the prepared request instead of
                                            // sending it. Otherwise the request is sent directly.
                                            YWRegionObject obj = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(dianjiSceneGoods.oriName);
                                            if (obj.jiesuoxiaohao != "0")
                                            {
                                                NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                                chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                                dianjiRegion.fighterid = chuangjianUUID_B;
                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorRewardUI>().Open(obj, dianjiRegion, myWuJiang[0]);
                                            }
                                            else
                                            {
                                                NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                                chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                                dianjiRegion.fighterid = chuangjianUUID_B;
                                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                            }
                                        }
                                        else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type == 2)
                                        {
                                            // Type 2 only needs a union.
                                            if (!haveUnion) { return; }
                                            NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                            chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                            dianjiRegion.fighterid = chuangjianUUID_B;
                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                        }
                                        else
                                        {
                                            // Any other type needs a union and a matching
                                            // unfinished task. State 0 and state 2 show different
                                            // prompts and send nothing.
                                            if (!haveUnion) { return; }
                                            int state = 0;
                                            NetProto.CMsgUnionTaskList UnionTaskList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                                            List<PrizeDialog.PrizeItemInfo> info = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].goodsPropertyCfg;
                                            for (int j = 0; j < info.Count; j++)
                                            {
                                                for (int k = 0; k < UnionTaskList.tasklist.Count; k++)
                                                {
                                                    if (info[j].mID == UnionTaskList.tasklist[k].targetName)
                                                    {
                                                        if (UnionTaskList.tasklist[k].count < UnionTaskList.tasklist[k].maxcount)
                                                        {
                                                            state = 1;
                                                        }
                                                        else
                                                        {
                                                            state = 2;
                                                        }

                                                    }
                                                }
                                            }
                                            if (state == 1)
                                            {
                                                NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                                chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                                dianjiRegion.fighterid = chuangjianUUID_B;
                                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                            }
                                            else if (state == 0)
                                            {
                                                Event openevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                openevent.AddParam("MSG", StrTable.getStr(100006));
                                                Singleton<EventManager>.GetSingleton().PostEvent(openevent);
                                            }
                                            else
                                            {
                                                Event open = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                open.AddParam("MSG", StrTable.getStr(100008));
                                                Singleton<EventManager>.GetSingleton().PostEvent(open);
                                            }
                                        }

                                    }
                                    else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mState == NetProto.RegionObjectState.ROS_GETING)
                                    {
                                        // A good that is already being collected only shows a
                                        // prompt.
                                        Event opens = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        opens.AddParam("MSG", StrTable.getStr(100870));
                                        Singleton<EventManager>.GetSingleton().PostEvent(opens);
                                    }
                                    else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type == 3)
                                    {
                                        // A type 3 good in any other state goes through the union
                                        // and task checks again before its request.
                                        if (!haveUnion) { return; }

                                        int state = 0;
                                        NetProto.CMsgUnionTaskList UnionTaskList = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
                                        List<PrizeDialog.PrizeItemInfo> info = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].goodsPropertyCfg;
                                        for (int j = 0; j < info.Count; j++)
                                        {
                                            for (int k = 0; k < UnionTaskList.tasklist.Count; k++)
                                            {
                                                if (info[j].mID == UnionTaskList.tasklist[k].targetName)
                                                {
                                                    if (UnionTaskList.tasklist[k].count < UnionTaskList.tasklist[k].maxcount)
                                                    {
                                                        state = 1;
                                                    }
                                                    else
                                                    {
                                                        state = 2;
                                                    }

                                                }
                                            }
                                        }
                                        if (state == 0)
                                        {
                                            Event openevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                            openevent.AddParam("MSG", StrTable.getStr(100006));
                                            Singleton<EventManager>.GetSingleton().PostEvent(openevent);
                                        }
                                        else if (state == 2)
                                        {
                                            Event openevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                            openevent.AddParam("MSG", StrTable.getStr(100007));
                                            Singleton<EventManager>.GetSingleton().PostEvent(openevent);
                                            return;
                                        }
                                        if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionid == 0)
                                        {
                                            NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                            chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                            dianjiRegion.fighterid = chuangjianUUID_B;
                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                            return;
                                        }
                                        else if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionid == (long)PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Guid)
                                        {
                                            NetProto.CCMsgFightWJ chuangjianUUID_B = new NetProto.CCMsgFightWJ();
                                            chuangjianUUID_B.fighter_guid = myWuJiang[0].GuidFromServer;
                                            dianjiRegion.fighterid = chuangjianUUID_B;
                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestGetRegionObject, dianjiRegion);
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().SetCaiJiName(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName);
                                            return;
                                        }
                                        else
                                        {
                                            Event op = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                            op.AddParam("MSG", string.Format(StrTable.getStr(100871), Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].unionname));
                                            Singleton<EventManager>.GetSingleton().PostEvent(op);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Any other state and type combination shows a generic
                                        // prompt.
                                        Event openevent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        openevent.AddParam("MSG", StrTable.getStr(100009));
                                        Singleton<EventManager>.GetSingleton().PostEvent(openevent);
                                    }
                                    // Reset after an in-range click that did not return early,
                                    // ready for the next click.
                                    mubiao = new Vector3(1000, 1000, 1000);
                                    dianji = false;
                                }
                                else
                                {
                                    // Out of range: navigate to the good, stopping 4 units away.
                                    Event Navigate = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    Navigate.AddParam("Destination", hit.collider.gameObject.transform.position);
                                    Navigate.AddParam("StopDist", 4f);
                                    Singleton<EventManager>.GetSingleton().PostEvent(Navigate, myWuJiang[0].eventReceiver);
                                }

                            }
                        }
                    }
                    return;
                }
            }
            return;
        }

        /// <summary>
        /// Creates a fighter for each match player that has none in teamWuJiangs, matched by
        /// TargetGuid, and tells the server which players were created. Each fighter gets
        /// receive-only sync, a name tag, a team and map marker based on union and moshi, and the
        /// action and skill changes from its stored state. Always returns true.
        /// </summary>
        public bool UpdateFighter()
        {
            NetProto.MsgInitPlayerFighterInClinet objmsg = new NetProto.MsgInitPlayerFighterInClinet();

            for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
            {
                // isPlayer stays true only when no team fighter has this player's TargetGuid.
                bool isPlayer = true;
                for (int j = 0; j < teamWuJiangs.Count; j++)
                {
                    if (teamWuJiangs[j].WuJiangInfo.TargetGuid == MatchPlayerManager.GetSingleton().mPlayers[i].TargetGuid)
                    {
                        isPlayer = false;
                        break;
                    }
                }
                if (isPlayer)
                {

                    MatchPlayer _wchuang = MatchPlayerManager.GetSingleton().mPlayers[i];
                    Vector3 wchuang_pos = new Vector3(_wchuang.Attribute.mWuJiangStateInfo.pos.x, _wchuang.Attribute.mWuJiangStateInfo.pos.y, _wchuang.Attribute.mWuJiangStateInfo.pos.z);
                    float wchuang_yaw = _wchuang.Attribute.mWuJiangStateInfo.yaw;
                    // A stored position of exactly (0, 0, 0) is treated as unset: the fighter is
                    // placed at (0, 9999, 0) and faces the region's born yaw instead.
                    if (_wchuang.Attribute.mWuJiangStateInfo.pos.x == 0 && _wchuang.Attribute.mWuJiangStateInfo.pos.y == 0 && _wchuang.Attribute.mWuJiangStateInfo.pos.z == 0)
                    {
                        wchuang_pos = new Vector3(0f, 9999f, 0f);
                        wchuang_yaw = mRegion.mBornYaw;
                    }
                    // The player's TargetGuid is copied into the first fighter data entry, which
                    // is passed to CreateUnit below.
                    _wchuang.WuJiangData[0].TargetGuid = _wchuang.TargetGuid;
                    // Before the first full monster sync, every player's model is queued for
                    // preload. Afterwards a model is queued only if WJModelList does not have it
                    // yet.
                    if (UpdateMonsterCount == 0)
                    {
                        WuJiangPropertyCfg wjProto = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex());
                        PreLoadManager.GetSingleton().AddOnePreloadOneUnit(wjProto.strModel);
                    }
                    else if (UpdateMonsterCount > 0)
                    {
                        WuJiangPropertyCfg wjProto = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex());
                        if (!WJModelList.Contains(wjProto.strModel))
                        {
                            PreLoadManager.GetSingleton().AddOnePreloadOneUnit(wjProto.strModel);
                            WJModelList.Add(wjProto.strModel);
                        }
                    }

                    // The created fighter is the first one in the player's formation. It is placed
                    // at the chosen position and yaw and carries the player's TargetGuid, server
                    // id and first WuJiangData entry.
                    WuJiang user = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang, (uint)MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex(), wchuang_pos, Quaternion.Euler(0, wchuang_yaw, 0), _wchuang.TargetGuid, MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingeFormationJob(), false, 1u, true, _wchuang.TargetServerID, false, -1, _wchuang.WuJiangData[0], false, false, MapUnitType.none, false) as WuJiang;
                    user.mGuidFromServer = _wchuang.WuJiangData[0].mFighterGuid;
                    // Collected into the message sent after the loop.
                    objmsg.playerguid.Add(user.ParentPlayerGUID);

                    Singleton<UnitManager>.GetSingleton().AddUnitByGuid(user);
                    user.AlwalysShowHeadPanel = true;
                    user._headHp.HeadName.text = string.Format("[FFFFFFFF]{0}[-]", _wchuang.Attribute.mName);

                    // Non-empty union names go into a union tag. An empty name gets the generated
                    // name below, which is not shown, because this check runs first.
                    if (_wchuang.Attribute.mUnionName != null && _wchuang.Attribute.mUnionName != "")
                    {
                        user._headHp.UnionName.text = string.Format("[02E3FFFF]<{0}>[-]", _wchuang.Attribute.mUnionName);
                    }
                    // An empty union name is replaced by the decremented JiaDeUnionName (for
                    // example -1, then -2) before the union comparisons below, so two players
                    // without a union are not treated as one union.
                    if (_wchuang.Attribute.mUnionName == "")
                    {
                        JiaDeUnionName -= 1;
                        _wchuang.Attribute.mUnionName = JiaDeUnionName.ToString();
                    }
                    user.Attribute.mName = _wchuang.Attribute.mName;
                    // Other players' fighters only receive sync, and SyncImmdiately is called
                    // right after the component is set.
                    user.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                    user.RealPVPsyncComponent.SyncImmdiately();
                    teamWuJiangs.Add(user);



                    // Every new fighter starts in MAINPLAYER_TEAM; the moshi check below may move
                    // it.
                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, user, true);


                    MapUnitType mMapUnitType = MapUnitType.none;

                    // Map marker: difang_red for another union, youfang_bule for the local
                    // player's own union.
                    if (PlayState.mainPlayer.Attribute.UnionName != _wchuang.Attribute.mUnionName)
                    {
                        mMapUnitType = MapUnitType.difang_red;
                    }
                    else
                    {
                        mMapUnitType = MapUnitType.youfang_bule;
                    }
                    



                    if (MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect != null && MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect.Count > 0)
                    {
                        // For each buff effect that has actions, the replacement ids of its first
                        // action are applied, so the last such buff wins.
                        for (int zxc = MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect.Count, el = 0; el < zxc; ++el)
                        {
                            if (MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect[el].action != null && MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect[el].action.Count > 0)
                            {
                                user.mActionTiHuanID = MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect[el].action[0].new_action_normal;
                                user.mActionIdleTiHuanID = MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect[el].action[0].new_action_idle;
                                user.mActionRunTiHuanID = MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.bufeffect[el].action[0].new_action_run;
                            }
                        }
                    }
                    int Sakills = MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills.Count;
                    for (int z = 0; z < Sakills; z++)
                    {
                        // When the stored skill type differs from the type the fighter gives for
                        // that skill id, the skill in that slot is replaced. The new id is also
                        // recorded for the NORMAL, SKILLA, SKILLB and MINJIANG slots.
                        EUNIT_SKILL_INDEX index = (EUNIT_SKILL_INDEX)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skilltype;
                        if (index != user.GetSkillType((uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid))
                        {
                            (user.GetSkill(index) as Player.SkillCD).ChangeSkill((uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid);
                            if (index == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                user.WuJiangInfo.mSkillNormalNew = (uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid;
                            }
                            if (index == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA)
                            {
                                user.WuJiangInfo.mSkillANew = (uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid;

                            }
                            if (index == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
                            {
                                user.WuJiangInfo.mSkillBNew = (uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid;
                            }
                            if (index == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
                            {
                                user.WuJiangInfo.mSkillMJNew = (uint)MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mWuJiangStateInfo.skills[z].skillid;
                            }
                        }

                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(user.GetDynamicModel().GetGameObject(), mMapUnitType);
                    // In moshi 1 the fighter stays in MAINPLAYER_TEAM with the [FFFFFFFF] tag.
                    // Otherwise a player of another union moves to WUJIANG_TEAM_1 with the
                    // [FF0505FF] tag, and a same-union player stays where it is.
                    if (moshi == 1)
                    {
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, user, true);
                        user._headHp.HeadName.text = string.Format("[FFFFFFFF]{0}[-]",user.Attribute.mName);
                    }
                    else
                    {
                        // Finds this fighter's match player again by TargetGuid to read its union
                        // and name.
                        for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers.Count; j++)
                        {
                            if (user.WuJiangInfo.TargetGuid == MatchPlayerManager.GetSingleton().mPlayers[j].TargetGuid)
                            {
                                if (PlayState.mainPlayer.Attribute.UnionName != MatchPlayerManager.GetSingleton().mPlayers[j].Attribute.mUnionName)
                                {
                                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, user, true);
                                    user._headHp.HeadName.text = string.Format("[FF0505FF]{0}[-]", MatchPlayerManager.GetSingleton().mPlayers[j].Attribute.mName);
                                }
                            }
                        }
                    }
                }
            }
            // Nothing is sent when no fighter was created.
            if (objmsg.playerguid.Count > 0)
            {
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgInitPlayerFighterInClinet, objmsg);
            }
            return true;

        }
        /// <summary>
        /// Creates a monster for each state whose fighter guid is not yet in unitListByFighterGuid,
        /// restoring boss HP, cooldowns, role-based AI and sync, and a dead state when curHp is 0.
        /// With type 1 it stops there. Otherwise every monster whose guid is missing from
        /// addmonster is destroyed, and the first such call also finishes loading. Always returns
        /// true.
        /// </summary>
        public bool UpdateMonsterState(NetProto.MsgRegionMonsterState addmonster, int type = 2)
        {
            for (int i = 0; i < addmonster.region_monster_state.Count; i++)
            {
                // Monsters already known by fighter guid are left untouched, so repeated states
                // create no duplicates.
                if (!Singleton<UnitManager>.GetSingleton().unitListByFighterGuid.ContainsKey(addmonster.region_monster_state[i].fighter_guid))
                {
                    MonsterPropertyCfg Monstername = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(addmonster.region_monster_state[i].origname, true);
                    Vector3 GuaiWuPos = new Vector3(addmonster.region_monster_state[i].pos.x, addmonster.region_monster_state[i].pos.y, addmonster.region_monster_state[i].pos.z);
                    Monster Lowmonster = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAMonsterID(), UnitType.UT_Monster, Monstername.ID, GuaiWuPos, Quaternion.Euler(0, addmonster.region_monster_state[i].yaw, 0), 0, NetProto.eFormationJob.EFJ_NONE, false, 1u, false, 0, false, addmonster.region_monster_state[i].wj_index, null, false, false, MapUnitType.none, false) as Monster;
                    Lowmonster.mGuidFromServer = addmonster.region_monster_state[i].fighter_guid;
                    Singleton<UnitManager>.GetSingleton().unitListByFighterGuid.Add(Lowmonster.mGuidFromServer, Lowmonster);

                    // Only monsters that have blood layers and are alive get their HP set, the
                    // boss HP UI and the boss appear prompt.
                    if (Monstername.mBossBloodLayer > 0 && addmonster.region_monster_state[i].curHp > 0)
                    {

                        // Looked up with GetUnit first, then with GetUnitByGuid. If neither finds
                        // it, the HP is not set, but the UI and prompt still appear.
                        Unit boss = Singleton<UnitManager>.GetSingleton().GetUnit(addmonster.region_monster_state[i].fighter_guid);
                        if (boss == null)
                        {
                            boss = Singleton<UnitManager>.GetSingleton().GetUnitByGuid(addmonster.region_monster_state[i].fighter_guid);
                        }
                        if (boss != null)
                        {
                            boss.Attribute.mCurHp = addmonster.region_monster_state[i].curHp;
                        }
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().RestroyBossHp();
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);
                        evt.AddParam("BossID", addmonster.region_monster_state[i].fighter_guid);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }

                    Lowmonster.IsDelete = true;
                    // InitPosition comes from the server initpos, not from the spawn position.
                    Lowmonster.InitPosition = new Vector3(addmonster.region_monster_state[i].initpos.x, addmonster.region_monster_state[i].initpos.y, addmonster.region_monster_state[i].initpos.z);

                    // Each skill slot whose skill id matches a server skill starts its cooldown
                    // from the server's cd value.
                    for (int j = 0; j < Lowmonster.mSkillCDs.Length; j++)
                    {
                        if (Lowmonster.mSkillCDs[j] != null)
                        {
                            for (int k = 0; k < addmonster.region_monster_state[i].skills.Count; k++)
                            {
                                if (Lowmonster.mSkillCDs[j].Skill.uId == addmonster.region_monster_state[i].skills[k].skillid)
                                {
                                    Lowmonster.mSkillCDs[j].StartCD(addmonster.region_monster_state[i].skills[k].cd);
                                }
                            }
                        }
                    }
                    // On the main AI client the monster runs its AI and sends its state with an
                    // interval of 0.09. Other clients turn AI off and only receive.
                    if (is_main_ai)
                    {
                        Lowmonster.GetAI().Enable = true;
                        Lowmonster.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        Lowmonster.RealPVPsyncComponent.SetSynchronousTimeDelta(1f * 0.09f);
                    }
                    else
                    {
                        Lowmonster.GetAI().Enable = false;
                        Lowmonster.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                    }

                    // curHp 0 creates the monster already dead: not blocking, with AI off and
                    // inactive.
                    if (addmonster.region_monster_state[i].curHp == 0)
                    {
                        Lowmonster.GetDynamicModel().SetCanBeBlocked(false);
                        Lowmonster.IsDie = true;
                        if (Lowmonster.GetAI().Enable)
                        {
                            Lowmonster.GetAI().Enable = false;
                        }
                        Lowmonster.SetActive(false);
                    }
                }
            }
            // Type 1 only adds monsters. Only type 2 (the default) removes missing monsters and
            // counts as a full sync.
            if (type == 1)
            {
                return true;
            }
            List<int> destroyIds = new List<int>();
            // Monster ids to destroy are gathered first and destroyed after the foreach over
            // unitListByFighterGuid ends.
            foreach (KeyValuePair<int, Unit> item in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
            {
                if (item.Value.GetType() == UnitType.UT_Monster)
                {
                    bool IsEqual = true;

                    for (int i = 0; i < addmonster.region_monster_state.Count; i++)
                    {
                        if (item.Value.GuidFromServer == addmonster.region_monster_state[i].fighter_guid)
                        {
                            IsEqual = false;
                        }
                    }
                    if (IsEqual)
                    {
                        // A removed monster of boss type 2 also takes down the boss HP bar.
                        if (Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(item.Value.ResId).mBossType == 2)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().DestroyBossHP();
                        }
                        for (int i = 0; i < addmonster.region_monster_state.Count; i++)
                        {
                            if (item.Value.GuidFromServer == addmonster.region_monster_state[i].fighter_guid)
                            {
                                MonsterState.region_monster_state.Remove(addmonster.region_monster_state[i]);
                            }
                        }
                        destroyIds.Add(item.Value.Id);
                    }

                }
            }
            for (int i = 0; i < destroyIds.Count; i++)
            {
                Singleton<UnitManager>.GetSingleton().DestoryUnit(destroyIds[i]);
            }
            // First full sync: opens the target tips UI, moves the local fighter to the born
            // position, forces a garbage collection, updates the camera once and starts the
            // CloseLoading countdown.
            if (UpdateMonsterCount == 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MuBiaoTipsObjUI>().Open();
                myWuJiang[0].SetPosition(mRegion.mBornBos);
                System.GC.Collect();
                mCameraCtrl.Update(1f);
                CloseLoading = 4;
            }
            // Incremented after the first-sync check, so that block runs only once.
            UpdateMonsterCount += 1;
            return true;
        }
        /// <summary>
        /// Builds the region's permanent chests from mChangZhuBaoXiang. Chests whose id is in
        /// BaoXiangID are created in ROS_AFTERGET and the rest in ROS_NOMRAL, each at the
        /// mBaoXiangPos entry chosen by its group id and with guid -id. For example, chests 1, 2
        /// and 3 with BaoXiangID [2] and groups (1, 0) and (2, 1) give chest 2 after-get at
        /// position 1, chest 1 normal at position 0, and no chest 3.
        /// </summary>
        public void CreatChangZhuBaoxiang()
        {
            YWChangJing changyuan = Singleton<YWChangJingMgr>.GetSingleton().GetByGKID((int)mRegion.ID);
            List<BaoXiang> jishubaoxiang = new List<BaoXiang>();
            // A separate list, so removing claimed chests below leaves the region's own list
            // unchanged.
            jishubaoxiang.AddRange(mRegion.mBaoXiangInfos);

            NetProto.MsgUpdateOutDoorBaoXiangStateAndPosGroup baoxiang = mChangZhuBaoXiang;
            List<NetProto.MsgOutDoorBaoXiangGroup> Group = baoxiang.Group;
            List<int> BaoXiangID = new List<int>();
            BaoXiangID = baoxiang.BaoXiangID;
            mNotCanGetBaoXiang = BaoXiangID;
            for (int xuan = 0; xuan < jishubaoxiang.Count; xuan++)
            {
                for (int d = 0; d < mNotCanGetBaoXiang.Count; d++)
                {
                    if (jishubaoxiang[xuan].id == mNotCanGetBaoXiang[d])
                    {
                        YWRegionObject obj = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(jishubaoxiang[xuan].name);

                        for (int g = 0; g < Group.Count; g++)
                        {
                            if (mNotCanGetBaoXiang[d] == Group[g].id)
                            {
                                // Group ids index mBaoXiangPos directly, so each one must fall
                                // inside that chest's position list.
                                Singleton<SceneGoodsManager>.GetSingleton().CreateGoods(jishubaoxiang[xuan].mBaoXiangPos[Group[g].groupid].pos, jishubaoxiang[xuan].mBaoXiangPos[Group[g].groupid].yaw, obj.model, -jishubaoxiang[xuan].id, jishubaoxiang[xuan].name, 0, "", NetProto.RegionObjectState.ROS_AFTERGET);
                            }
                        }
                    }
                }
            }
            // Removes the first chest with each claimed id, so the next loop creates only
            // unclaimed chests.
            for (int w = 0; w < mNotCanGetBaoXiang.Count; w++)
            {
                for (int h = 0; h < jishubaoxiang.Count; h++)
                {
                    if (jishubaoxiang[h].id == mNotCanGetBaoXiang[w])
                    {
                        jishubaoxiang.Remove(jishubaoxiang[h]);
                        break;
                    }
                }
            }
            for (int o = 0; o < jishubaoxiang.Count; o++)
            {
                YWRegionObject obj = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(jishubaoxiang[o].name);

                // A chest with no matching group entry is not created.
                for (int jk = 0; jk < Group.Count; jk++)
                {
                    if (Group[jk].id == jishubaoxiang[o].id)
                    {
                        Singleton<SceneGoodsManager>.GetSingleton().CreateGoods(jishubaoxiang[o].mBaoXiangPos[Group[jk].groupid].pos, jishubaoxiang[o].mBaoXiangPos[Group[jk].groupid].yaw, obj.model, -jishubaoxiang[o].id, jishubaoxiang[o].name, 0, "", NetProto.RegionObjectState.ROS_NOMRAL);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds all scene goods from regionList. Existing goods objects are destroyed
        /// immediately and the list is cleared; from the second call on, chests are recreated. Each
        /// region object is then created, and names and particle marks are set from the union task
        /// list. Always returns true.
        /// </summary>
        public bool UpdateRegionList()
        {
            ChuangJianCaiJiWuList += 1;
            for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
            {
                if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
                {
                    // DestroyImmediate removes the objects at once, before the new goods are
                    // created in the same call.
                    GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
                }
                if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
                {
                    GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
                }
            }
            Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();

            if (ChuangJianCaiJiWuList > 1)
            {
                CreatChangZhuBaoxiang();
            }

            // Each object is created with its config model and name and the server's id, position,
            // yaw, union and state.
            for (int i = 0; i < regionList.objects.Count; i++)
            {
                YWRegionObject obj = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(regionList.objects[i].oriname);
                string zidan = obj.model;
                Vector3 lowpos = new Vector3(regionList.objects[i].pos.x, regionList.objects[i].pos.y, regionList.objects[i].pos.z);
                Singleton<SceneGoodsManager>.GetSingleton().CreateGoods(lowpos, regionList.objects[i].yaw, zidan, regionList.objects[i].id, obj.origename, regionList.objects[i].unionid, regionList.objects[i].unionname, regionList.objects[i].state);
            }
            NetProto.CMsgUnionTaskList tasklist;
            tasklist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;

            for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
            {
                // Every good except type 4 gets HideName(false), and every good with mCaiJi has
                // its particle children switched off.
                if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].type != 4)
                {
                    Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].HideName(false);
                }


                ParticleSystem[] MarkArray = null;
                if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
                {
                    MarkArray = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi.GetComponentsInChildren<ParticleSystem>();
                    for (int r = 0; r < MarkArray.Length; r++)
                    {
                        MarkArray[r].gameObject.SetActive(false);
                    }
                }


                // A good that is a source of an unfinished task and has mCaiJi gets HideName(true)
                // and its particles back on. MarkArray is set whenever mCaiJi exists, so it is
                // never null here.
                for (int j = 0; j < tasklist.tasklist.Count; j++)
                {
                    for (int k = 0; k < tasklist.tasklist[j].sourceName.Count; k++)
                    {
                        if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName == tasklist.tasklist[j].sourceName[k] && Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null && tasklist.tasklist[j].count < tasklist.tasklist[j].maxcount)
                        {

                            Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].HideName(true);

                            for (int r = 0; r < MarkArray.Length; r++)
                            {
                                MarkArray[r].gameObject.SetActive(true);
                            }
                        }
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Creates one region object in the normal state with no union. If its name is a source of
        /// a finished task, it then calls HideName(false) on it and turns off its particle marks.
        /// Always returns true.
        /// </summary>
        public bool CreatOneRegion(NetProto.CMsgCreateRegionObject one)
        {
            YWRegionObject obj = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(one.Name);
            string zidan = obj.model;

            Vector3 lowpos = new Vector3(one.pos.x, one.pos.y, one.pos.z);
            Singleton<SceneGoodsManager>.GetSingleton().CreateGoods(lowpos, one.yaw, zidan, one.id, one.Name, 0, "", NetProto.RegionObjectState.ROS_NOMRAL);
            SceneGoods dangqi = null;
            // Picks the last good in allGoods with this name.
            for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
            {
                if (one.Name == Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].oriName)
                {
                    dangqi = Singleton<SceneGoodsManager>.GetSingleton().allGoods[i];
                }
            }
            NetProto.CMsgUnionTaskList tasklist;
            tasklist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
            for (int j = 0; j < tasklist.tasklist.Count; j++)
            {
                for (int k = 0; k < tasklist.tasklist[j].sourceName.Count; k++)
                {
                    if (one.Name == tasklist.tasklist[j].sourceName[k] && tasklist.tasklist[j].count >= tasklist.tasklist[j].maxcount)
                    {
                        dangqi.HideName(false);
                        if (dangqi != null && dangqi.mCaiJi != null)
                        {
                            ParticleSystem[] MarkArray = dangqi.mCaiJi.GetComponentsInChildren<ParticleSystem>();

                            for (int r = 0; r < MarkArray.Length; r++)
                            {
                                MarkArray[r].gameObject.SetActive(false);
                            }
                        }
                    }

                }
            }

            return true;
        }
        /// <summary>
        /// Applies one object's new state. Objects whose config type is 4 are matched with a
        /// negated id, and the message's id is changed in place. ROS_Remove removes the good from
        /// the battle UI and from SceneGoodsManager; any other state goes to updateState.
        /// </summary>
        public bool UpdateOneRegionState(NetProto.CMsgRegionObject one)
        {
            if (Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(one.oriname).type == 4)
            {
                one.id = -one.id;
            }
            for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
            {
                if (one.id == Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid)
                {
                    if (one.state == NetProto.RegionObjectState.ROS_Remove)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().destroyOne(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid);
                        Singleton<SceneGoodsManager>.GetSingleton().DestroyOne(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid);
                    }
                    else
                    {
                        Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].updateState(one);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Regroups and renames teamWuJiangs based on the moshi field, not the ms argument;
        /// EN_CHANGE_MOSHI sets the field before calling. With moshi 1, every matched fighter joins
        /// MAINPLAYER_TEAM with the [FFFFFFFF] tag. Otherwise only players of another union move to
        /// WUJIANG_TEAM_1 with the [FF0505FF] tag, and same-union fighters keep their team.
        /// </summary>
        public void ChangeMoShi(int ms)
        {
            if (moshi == 1)
            {
                for (int i = 0; i < teamWuJiangs.Count; i++)
                {
                    for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers.Count; j++)
                    {
                        if (teamWuJiangs[i].WuJiangInfo.TargetGuid == MatchPlayerManager.GetSingleton().mPlayers[j].TargetGuid)
                        {
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, teamWuJiangs[i], true);
                            teamWuJiangs[i]._headHp.HeadName.text = string.Format("[FFFFFFFF]{0}[-]", MatchPlayerManager.GetSingleton().mPlayers[j].Attribute.mName);
                        }


                    }

                }
            }
            else
            {
                for (int i = 0; i < teamWuJiangs.Count; i++)
                {
                    for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers.Count; j++)
                    {
                        if (teamWuJiangs[i].WuJiangInfo.TargetGuid == MatchPlayerManager.GetSingleton().mPlayers[j].TargetGuid)
                        {
                            if (PlayState.mainPlayer.Attribute.UnionName != MatchPlayerManager.GetSingleton().mPlayers[j].Attribute.mUnionName)
                            {
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, teamWuJiangs[i], true);
                                teamWuJiangs[i]._headHp.HeadName.text = string.Format("[FF0505FF]{0}[-]", MatchPlayerManager.GetSingleton().mPlayers[j].Attribute.mName);
                            }
                        }


                    }

                }
            }

        }

        /// <summary>
        /// Each frame: base update, loading countdown, heartbeat and distance-limited unit updates,
        /// delayed monster death effects, then the phase logic, which is skipped from
        /// BTPH_WAITSERVER on.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime); 


            if (CloseLoading > 0)
            {
                CloseLoading--;
            }
            // Checked after the decrement, so the close fires once, on the frame the count steps
            // down to 1.
            if (CloseLoading == 1)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
            }
            if (StopHeartBeat == false)
            {
                mRealTimeTimeDelat += Time.unscaledDeltaTime;
                // The counter is set to 0 rather than reduced by 1, so any leftover time is
                // dropped: 1.02 seconds becomes 0.
                if (mRealTimeTimeDelat > 1)
                {
                    NetProto.MsgClientSpecialHeartHeat info = new NetProto.MsgClientSpecialHeartHeat();
                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                    // time_stamp is the milliseconds from the TimeZone.ToLocalTime conversion of
                    // the Unix epoch start up to now. fps is scaled by 1000, so 59.5 is sent as
                    // 59500.
                    info.time_stamp = (long)((DateTime.Now - startTime).TotalSeconds * 1000d);
                    info.fps = (long)(ShowFps.fps * 1000d);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgMultiFBHeartBeat, info);
                    mRealTimeTimeDelat = 0;
                }


                // Main AI client: a monster is updated if it is within mJieShouJuLi of the local
                // fighter or, failing that, of any team fighter. Every non-monster unit is always
                // updated. Monsters out of range get no Update call this frame.
                if (is_main_ai)
                {
                    foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().unitList)
                    {
                        if (pair.Value.GetType() == UnitType.UT_Monster)
                        {
                            bool isUpdated = false;

                            if (myWuJiang[0] != null)
                            {
                                if (myWuJiang[0].InMyDistance(pair.Value, mJieShouJuLi))
                                {
                                    pair.Value.Update(deltaTime);
                                    isUpdated = true;
                                }
                            }
                            // Team fighters are checked only when the local fighter was out of
                            // range. The first one in range ends the search, so the monster
                            // updates once.
                            if (isUpdated == false)
                            {
                                for (int i = 0; i < teamWuJiangs.Count; i++)
                                {
                                    if (teamWuJiangs[i] != null)
                                    {
                                        if (teamWuJiangs[i].InMyDistance(pair.Value, mJieShouJuLi))
                                        {
                                            pair.Value.Update(deltaTime);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            pair.Value.Update(deltaTime);
                        }
                    }
                }
                else
                {

                    // Other clients update monsters only within range of the local fighter, and
                    // always update non-monster units.
                    foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().unitList)
                    {
                        if (pair.Value.GetType() == UnitType.UT_Monster)
                        {
                            if (myWuJiang[0] != null)
                            {
                                if (myWuJiang[0].InMyDistance(pair.Value, mJieShouJuLi))
                                {
                                    pair.Value.Update(deltaTime);
                                }
                            }
                        }
                        else
                        {
                            pair.Value.Update(deltaTime);
                        }
                    }
                }
            }



            // Each queued monster gains unscaled time. After more than 2 seconds, the death effect
            // spawns at its Bip001 Spine bone (or at the model position when the bone is missing),
            // and the monster is deactivated and removed from the queue.
            for (int i = 0; i < mDeleteMonster.Count; i++)
            {
                mDeleteMonster[i].time += Time.unscaledDeltaTime;
                if (mDeleteMonster[i].time > 2)
                {
                    FxDynamicModel anim = mDeleteMonster[i].guaiwu.GetDynamicModel();
                    Transform boom = DynamicGameModelPoolManager.GetSingleton().GetBoneTransform(anim.GetGameObject(), "Bip001 Spine");
                    FxEffectManager.Instance().CreateEffectToScene("eff_hx_guaiwu_siwang_tongyong", anim.GetGameObject(), boom != null ? boom.position : anim.GetTransform().position, Quaternion.identity, Vector3.one, true);

                    mDeleteMonster[i].guaiwu.SetActive(false);
                    mDeleteMonster.Remove(mDeleteMonster[i]);
                }
            }
            // Everything above also runs after the battle; only the phase logic below stops.
            if (mBattlePhase >= DaZhuangPhase.BTPH_WAITSERVER)
            {
                return;
            }

            // BTPH_ZHIDAN lasts until showZhiDanTimeLong (2 unscaled seconds) runs out. Time
            // control is then turned off and the phase waits for the server.
            if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN)
            {
                showZhiDanTimeLong -= UnityEngine.Time.unscaledDeltaTime;
                if (showZhiDanTimeLong <= 0)
                {
                    mBattlePhase = DaZhuangPhase.BTPH_WAITSERVER;
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                }
            }
            else if (mBattlePhase == DaZhuangPhase.BTPH_BATTLEING)
            {
                // Target selection is updated only in BTPH_BATTLEING.
                mSelectTargetComponet.Update();

                // A dead target is dropped, and the picked effect is removed.
                if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie == true)
                {
                    //目标死亡
                    mLastTargetUnit = null;
                    GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target = null;
                    FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
                }

                if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie == false)
                {
                    // 2.显示攻击目标特效
                    Vector3 srcpos = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetPosition();
                    Vector3 dstpos = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.GetPosition();
                    // The picked effect is shown on the target only within
                    // normalSkillAutoDistance. A farther target stays selected but shows no
                    // effect.
                    if (Vector3.Distance(srcpos, dstpos) > Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
                    {
                        FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                        FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
                    }
                    else
                    {
                        FxEffectManager.Instance().BattlefieldAttachPickedEffect(myWuJiang[0].Target.GetDynamicModel().GetGameObject());
                    }
                }

                // Click handling on scene goods runs only while fighting.
                updateScenceGoods();

                ZhanDouTongJi();
               
            }
        }
    }
}
