/*
 * Runs a team flag-capture battle on the client. The constructor subscribes to battle events, and
 * EN_MapLoadFinish registers a ready-for-fight send with DelegateSendNetMsgManager. EN_CAN_FIGHT
 * then runs BeginBattle, which places the player, creates the flag and arrow objects and enables
 * input. From then on Update runs until a timeout or EN_FLAG_MAX_OF_WIN calls StopBattle, and Exit
 * tears the battle down. OnEvent turns input events into commands for the player's WuJiang and
 * turns flag events into effects, minimap icons and the public static flag fields. zhunbei must
 * run before EN_CAN_FIGHT and CreateBattleCamera before Exit, because those two methods fill
 * fields that the later steps read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 战场控制类
    /// </summary>
    public class BattlefieldController : BaseController
    {
        /// <summary>
        /// Static state that any code can read. The EN_DISPLAY_FLAG handler points mAI_QiZhi at the
        /// flag object, and EN_DESTORY_FLAG or the end of the Dead animation in Update sets it back
        /// to null. Because these fields are static, their values outlive this controller and
        /// change only through the handlers here.
        /// </summary>
        public static UnityEngine.GameObject mAI_QiZhi = null;
        /// <summary>
        /// Start point of the flag, copied from mFlagPosition[0] in BeginBattle.
        /// </summary>
        public static UnityEngine.Vector3 mAI_QiZhi_Pos;
        /// <summary>
        /// True from EN_GETFLAG_PLAYER_INFO until EN_REFRESH_FLAG or EN_DISPLAY_FLAG sets it back
        /// to false. BeginBattle also resets it to false.
        /// </summary>
        public static bool mAI_QiZhi_OnPlayer = false;
        /// <summary>
        /// -1 means no carrier team is known. EN_GETFLAG_PLAYER_INFO first resets it to -1, then
        /// sets a team id only when the carrier is the main player or is found in
        /// MatchPlayerManager.
        /// </summary>
        public static int mAI_QiZhi_TeamID = -1;
        /// <summary>
        /// Player id of the latest carrier, as given in EN_GETFLAG_PLAYER_INFO. No handler here
        /// clears it when the flag is dropped.
        /// </summary>
        public static int mQIZhi_Player_Guid = -1;
        public List<int> mCanGetBaoXiang;
        public List<int> mNotCanGetBaoXiang;
        /// <summary>
        /// Keyed by team id 0 or 1. BeginBattle adds a key only when it is absent, so the positions
        /// from the first battle stay in place for later controllers.
        /// </summary>
        public static Dictionary<int, UnityEngine.Vector3> mAI_Portal_Pos = new Dictionary<int, UnityEngine.Vector3>();//AI的传送门位置
        /// <summary>
        /// Keyed by team id. Team 0 maps to mFlagPosition[1] and team 1 to mFlagPosition[2], the
        /// same two areas that Update checks when that team's carrier arrives.
        /// </summary>
        public static Dictionary<int, UnityEngine.Vector3> mAI_QiZhi_Point = new Dictionary<int, UnityEngine.Vector3>();
        /// <summary>
        /// Set when EN_DISPLAY_FLAG arrives before BeginBattle has created mQiZhi. BeginBattle then
        /// re-sends EN_DISPLAY_FLAG so the request is not lost. Being static, a pending request
        /// also carries over into the next controller.
        /// </summary>
        private static bool isFlagRefresh = false;
        /// <summary>
        /// Unscaled seconds since the last heartbeat was sent. Update resets it to 0 after each
        /// send.
        /// </summary>
        float mRealTimeTimeDelat = 0f;
        public bool dianji;
        public static bool isYourselfRegion = false;
        /// <summary>
        /// True from EN_DESTORY_FLAG until Update hides the flag object. EN_DISPLAY_FLAG clears it
        /// so that a flag shown again is not hidden by a leftover timer.
        /// </summary>
        public static bool flagIsDeath = false;
        /// <summary>
        /// Once EN_STOP_MAINAIHEART sets this, Update stops sending heartbeats. Nothing in this
        /// class sets it back.
        /// </summary>
        public bool StopHeartBeat = false;

        /// <summary>
        /// Identifies this controller's mode as BTTYPE_DUOQI to code that holds it as a
        /// BaseController.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_DUOQI;
        }

        /// <summary>
        /// Other fighters' WuJiang keyed by player id, the value that handlers compare with
        /// ParentPlayerGUID and MatchPlayerManager TargetGuid. Update reads DicTeamMapRegeiser[key]
        /// for every key in this dictionary, so both dictionaries must hold the same keys.
        /// </summary>
        public Dictionary<int, WuJiang> DicTeamWuJiang = new Dictionary<int, WuJiang>();
        /// <summary>
        /// For each key of DicTeamWuJiang, records whether that WuJiang's minimap icon is
        /// registered. Update flips the value as the unit crosses mAxiOfYOffect.
        /// </summary>
        public Dictionary<int, bool> DicTeamMapRegeiser = new Dictionary<int, bool>();
        private NetProto.CMsgAllRegionObjcet regionList = new NetProto.CMsgAllRegionObjcet();
        public float distance = 1f;
        public UnityEngine.Vector3 mubiao = new UnityEngine.Vector3(1000f, 1000f, 1000f);
        private NetProto.CMsgRequestGetRegionObject dianjiRegion = new NetProto.CMsgRequestGetRegionObject();


        /// <summary>
        /// Flag object instantiated in BeginBattle. It is null before that, which is why the
        /// EN_DISPLAY_FLAG handler checks it and defers through isFlagRefresh.
        /// </summary>
        UnityEngine.GameObject mQiZhi;
        /// <summary>
        /// Arrow effect created hidden in BeginBattle. Only the main-player branch of
        /// EN_GETFLAG_PLAYER_INFO shows it, and EN_GETFLAG_PLAYER_INFO and EN_MISSFLAG_PLAYER_INFO
        /// hide it.
        /// </summary>
        UnityEngine.GameObject mJianTou;
        /// <summary>
        /// WuJiang of the latest carrier matched in MatchPlayerManager, or null when the main
        /// player picked the flag up. Update acts on it only when its mIsRobotWuJiang is set.
        /// </summary>
        WuJiang mRobotWujiang;
        /// <summary>
        /// Effect attached above the current carrier's head. Each handler destroys the old effect
        /// before creating a new one, so this field holds at most one.
        /// </summary>
        FxEffect buffEffect;

        /// <summary>
        /// True while the main player is the carrier. It chooses between the player branch and the
        /// robot branch of the area check in Update.
        /// </summary>
        bool isFlagMan;

        /// <summary>
        /// Set by EN_REALTIMEClientIsMainAI. It decides whether robot and monster AI run on this
        /// client and which synchronous type they use.
        /// </summary>
        bool is_main_ai;

        /// <summary>
        /// Seconds since the flag's Dead animation started. Update hides the flag after 1.3 s even
        /// if the animator has not reached the end of Dead.
        /// </summary>
        float mUpdateTime;

        /// <summary>
        /// Cleared by Update when the commander's target dies.
        /// </summary>
        Unit mLastTargetUnit;

        public BattlefieldController(Region region)
            : base(region)
        {
            // 注册事件
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.RegisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);
            eventReceiver.RegisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.RegisterEvent(EEventName.EN_FLAG_MAX_OF_WIN);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_STOP_MAINAIHEART);
            eventReceiver.RegisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.RegisterEvent(EEventName.EN_DESTORY_FLAG);
            eventReceiver.RegisterEvent(EEventName.EN_DISPLAY_FLAG);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            eventReceiver.RegisterEvent(EEventName.EN_DEATH_EXIT);

            eventReceiver.RegisterEvent(EEventName.EN_GETFLAG_PLAYER_INFO);
            eventReceiver.RegisterEvent(EEventName.EN_MISSFLAG_PLAYER_INFO);
            eventReceiver.RegisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_REFRESH_FLAG);


            if (ReadyToFightDelegateID != -1)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(ReadyToFightDelegateID);
                ReadyToFightDelegateID = -1;
            }

            // Keeps the region; BeginBattle, PrepareBattle, EN_DEATH_EXIT and Update read its
            // spawn points, portals and flag positions through this field.
            un = region;      

            // Clears scene goods and turns off SceneEffectManager's blank and time control for
            // this mode. Exit turns the control back on.
            Singleton<SceneGoodsManager>.GetSingleton().DestroyAll();
            SceneEffectManager.mEnableBlankAndTimeControl = false;

            // Target selection component; Update calls its Update at the start of every tick.
            mSelectTargetComponet = AddComponent<SelectTargetComponet>(new SelectTargetComponet(this));
        }
        /// <summary>
        /// Also unregisters the four input events that BeginBattle or PrepareBattle add, so input
        /// stops reaching this controller whichever of the two ran.
        /// </summary>
        public override void Exit()
        {
            //退出事件
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.UnregisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);
            eventReceiver.UnregisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.UnregisterEvent(EEventName.EN_FLAG_MAX_OF_WIN);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_MAINAIHEART);
            eventReceiver.UnregisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.UnregisterEvent(EEventName.EN_DESTORY_FLAG);
            eventReceiver.UnregisterEvent(EEventName.EN_DISPLAY_FLAG);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            eventReceiver.UnregisterEvent(EEventName.EN_DEATH_EXIT);

            eventReceiver.UnregisterEvent(EEventName.EN_MISSFLAG_PLAYER_INFO);
            eventReceiver.UnregisterEvent(EEventName.EN_GETFLAG_PLAYER_INFO);
            eventReceiver.UnregisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_FLAG);

            // mCameraCtrl is assigned only in CreateBattleCamera, so that method must have run
            // before Exit.
            mCameraCtrl.setOffSetYaw(0f, true);
            // Clearing both dictionaries together keeps their keys in step, which the loop at the
            // end of Update needs.
            DicTeamWuJiang.Clear();
            DicTeamMapRegeiser.Clear();
            // Undoes the constructor's switch so other modes get blank and time control back.
            SceneEffectManager.mEnableBlankAndTimeControl = true;

            // The BattlefieldFuHuo 2D UI is hidden, destroyed and its reference set to null, so a
            // later battle has to build a fresh one.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI = null;
            }

            // The base Exit runs last, after this mode's events and UI are released.
            base.Exit();
        }

        /// <summary>
        /// Stores the player's WuJiang in slot 0 and makes the camera track it. BeginBattle,
        /// PrepareBattle, Update and the input handlers all read myWuJiang[0], so this must run
        /// before EN_CAN_FIGHT arrives.
        /// </summary>
        public void zhunbei(WuJiang wujiang)
        {
            myWuJiang[0] = wujiang;

            SetTrackWJ(wujiang);
        }

        /// <summary>
        /// Starts the fight. OnEvent calls it from EN_CAN_FIGHT after unregistering that event, so
        /// it runs once per controller. It places the player, sets up the static flag data and
        /// robot AI, and creates the arrow, the flag and the minimap markers.
        /// </summary>
        private void BeginBattle()
        {
            un.enter();

            // Movement, stop and attack input are registered only now, so input sent before the
            // fight starts is ignored.
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);

            // Range with int arguments excludes its upper bound, so team 0 spawns at one of
            // mOtherBornBos[0..3] and the other team at one of [5..8]. For example, if Range(5, 9)
            // returns 7, a non-zero team is placed at index 7.
            int form_randomItemMoveMapVB = UnityEngine.Random.Range(0, 4);
            int to_randomItemMoveMapVB = UnityEngine.Random.Range(5, 9);
            
            //判断我是哪一方
            if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
            {
                myWuJiang[0].SetPosition(un.mOtherBornBos[form_randomItemMoveMapVB]);

            }
            else
            {
                myWuJiang[0].SetPosition(un.mOtherBornBos[to_randomItemMoveMapVB]);
            }
            
            // The player's own WuJiang AI is turned off, so it moves only through the input events
            // below.
            myWuJiang[0].GetAI().Enable = false;


            mAI_QiZhi = mQiZhi;
            // Portal start positions by team: team 0 gets mRegionPortalList[2] and team 1 gets
            // mRegionPortalList[1].
            if (!mAI_Portal_Pos.ContainsKey(0))
            {
                mAI_Portal_Pos.Add(0, un.mRegionPortalList[2].mBeginPos);
            }
            if (!mAI_Portal_Pos.ContainsKey(1))
            {
                mAI_Portal_Pos.Add(1, un.mRegionPortalList[1].mBeginPos);
            }

            if (!mAI_QiZhi_Point.ContainsKey(0))
            {
                mAI_QiZhi_Point.Add(0, un.mFlagPosition[1].pos);
            }
            if (!mAI_QiZhi_Point.ContainsKey(1))
            {
                mAI_QiZhi_Point.Add(1, un.mFlagPosition[2].pos);
            }

            // mFlagPosition[0] is also where the flag object is placed further down, so both
            // values describe the same start point.
            mAI_QiZhi_Pos = un.mFlagPosition[0].pos;

            mAI_QiZhi_OnPlayer = false;

            // Robot WuJiang get AI type EAI_11. Their AI runs only when this client is the main
            // AI, with running sync on the main AI client and lazy sync otherwise.
            // EN_REALTIMEClientIsMainAI repeats the same choice when the main AI changes.
            foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
            {
                if (wj.Value.mIsRobotWuJiang)
                {
                    wj.Value.SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_RUNNINGSYNCHRONOUS : RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_LAZYSYNCHRONOUS);

                    wj.Value.ChangeAI(EAiType.EAI_11);
                    wj.Value.GetAI().Enable = is_main_ai;
                }
            }

            // Sends the ready message directly as well, in addition to the send registered on
            // EN_MapLoadFinish.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, null, ENetSession.ENS_C2S);

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().DongHua();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().BeginBattle(true);
            ///--创建箭头
            UnityEngine.GameObject prefab = ResourceControl.ResourceManager.LoadPrefab("eff_scene_dld_jt_y");
            // The arrow starts at the origin, unrotated and inactive. EN_GETFLAG_PLAYER_INFO later
            // sets its rotation and shows it.
            mJianTou = UnityEngine.GameObject.Instantiate(prefab) as UnityEngine.GameObject;
            mJianTou.transform.position = new UnityEngine.Vector3(0f, 0f, 0f);
            mJianTou.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
            mJianTou.transform.gameObject.SetActive(false);

            /////--创建旗子
            UnityEngine.GameObject prefab1 = ResourceControl.ResourceManager.LoadPrefab("Scene_DLD_qizi01");
            // The flag is placed at the start point and shown on the minimap as qizhi_yellow.
            mQiZhi = UnityEngine.GameObject.Instantiate(prefab1) as UnityEngine.GameObject;
            mQiZhi.transform.position = un.mFlagPosition[0].pos;
            mQiZhi.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mQiZhi, MapUnitType.qizhi_yellow);//小地图生成

            // These two bare GameObjects exist only to place markers on the minimap at
            // mFlagPosition[1] and [2], the two areas checked in Update. They are not kept in
            // fields.
            UnityEngine.GameObject miao = new UnityEngine.GameObject();
            miao.transform.position = un.mFlagPosition[1].pos;
            UnityEngine.GameObject nan = new UnityEngine.GameObject();
            nan.transform.position = un.mFlagPosition[2].pos;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(miao, MapUnitType.judian_yellow);//小地图生成
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(nan, MapUnitType.judian_yellow);//小地图生成

            mQiZhi.AddComponent<OnDuoQiTrigger>();

            // The flag is shown when the persistent state is MFST_TILADING or MFST_PREPARE, and
            // otherwise the destroy path runs so the Dead animation plays.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mPersistenLogicMember.mNowState == (uint)MULTIFB_STATE.MFST_TILADING
                || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mPersistenLogicMember.mNowState == (uint)MULTIFB_STATE.MFST_PREPARE)
            {
                Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DISPLAY_FLAG));
            }
            else
            {
                Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DESTORY_FLAG));
            }
            // Energy runs while the fight is on; StopBattle pauses it again.
            mIsPauseEnergy = false;

            // A nonzero mDuoQiFlagTargetGuid is forwarded as EN_GETFLAG_PLAYER_INFO and then reset
            // to 0, so the same carrier is forwarded only once.
            if (PlayState.mainPlayer.Attribute.mDuoQiFlagTargetGuid != 0)
            {
                Event evt_battle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETFLAG_PLAYER_INFO);
                evt_battle.AddParam("info", PlayState.mainPlayer.Attribute.mDuoQiFlagTargetGuid);
                Singleton<EventManager>.GetSingleton().PostEvent(evt_battle);
                PlayState.mainPlayer.Attribute.mDuoQiFlagTargetGuid = 0;
            }

            // Replays an EN_DISPLAY_FLAG that arrived while mQiZhi was still null.
            if (isFlagRefresh)
            {
                Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DISPLAY_FLAG));
            }
        }
        /// <summary>
        /// Called on EN_NORMAL_FB_MAINUI_TIMEOUT and EN_FLAG_MAX_OF_WIN. It ends the real-time PVP
        /// flags, stops robot AI and reports the result.
        /// </summary>
        public void StopBattle()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().BeginBattle(false);
            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
            foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
            {
                if (wj.Value.mIsRobotWuJiang)
                {
                    wj.Value.GetAI().Enable = false;
                }
            }
            // The result message carries only act_type AT_BATTLE_DUOQI; no score fields are set
            // here.
            NetProto.MsgActResult actResult = new NetProto.MsgActResult();
            actResult.act_type = NetProto.eActType.AT_BATTLE_DUOQI;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, actResult, ENetSession.ENS_C2S);

            mIsPauseEnergy = true;
        }

        /// <summary>
        /// Lets the base class handle the event first. Returns true in every case except the attack
        /// and skill paths, which return the result of UseSkill.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_CAN_FIGHT:
                    // Unregistering before BeginBattle means a repeated EN_CAN_FIGHT cannot start
                    // the fight twice.
                    eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                    BeginBattle();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
                    break;

                case EEventName.EN_MapLoadFinish:
                    // Any earlier registration is dropped before a new one is made, so this
                    // controller holds at most one ready-for-fight registration in
                    // ReadyToFightDelegateID.
                    eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
                    
                    if(ReadyToFightDelegateID != -1)
                    {
                        Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(ReadyToFightDelegateID);
                        ReadyToFightDelegateID = -1;
                    }
                    // The delegate only sends NET_CSMsgIsReadyForFight and is registered together
                    // with EN_CAN_FIGHT. The returned id is kept so the registration can be
                    // released.
                    ReadyToFightDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(
                        delegate()
                        {
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, null, ENetSession.ENS_C2S);
                        },
                        null, EEventName.EN_CAN_FIGHT);
                    break;

                // Forwards the rightMove and forwardMove values unchanged as EN_MOVE_CMD to the
                // main commander's own receiver.
                case EEventName.EN_INPUT_MOVE_CMD:
                    int my_battle_Team = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;

                    {
                        Event evt_battle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        evt_battle.AddParam("rightMove", evt.GetParam("rightMove"));
                        evt_battle.AddParam("forwardMove", evt.GetParam("forwardMove"));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt_battle, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;

                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {
                        Event evt_battle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt_battle, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                // A skill played by the player makes the main commander reset its WuJiang AI
                // state.
                case EEventName.EN_PLAYER_PLAY_SKILL:
                    {
                        Event evt_t = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESET_WJ_AI_STATE);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt_t, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_ATTACK_CMD:
                    // While the AI is attacking a picked target, a normal attack input is dropped
                    // because the attack is already running, and any other skill is used at once.
                    if ((myWuJiang[0].GetAI() as AiWuJiang_1).mState == WJ_AI_STATE.AttackPickedTarget)
                    {
                        if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            break;
                        }
                        return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                    }

                    // A normal attack without a picked-target attack in progress selects a target
                    // and sends EN_ATTACK_PICKTARGET_CMD to the WuJiang instead of calling
                    // UseSkill.
                    if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        Unit targetUnt = null;
                        // With no target, the nearest attackable unit inside the
                        // normalSkillAutoAngle cone is tried first, then a full 360-degree search.
                        // If both find nothing the input is dropped.
                        if (myWuJiang[0].Target == null)
                        {//当前没有选中的目标
                            float angle = GlobalSetup.GetSingleton().normalSkillAutoAngle;
                            float dis = GlobalSetup.GetSingleton().normalSkillAutoDistance;
                            // The search takes a squared radius: with normalSkillAutoDistance 5,
                            // Pow(5, 2) passes 25.
                            Unit target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], angle, UnityEngine.Mathf.Pow(dis, 2), false);
                            if (target == null)
                            {
                                target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360f, UnityEngine.Mathf.Pow(dis, 2), false);
                            }
                            if (target == null)
                            {
                                break;
                            }
                            targetUnt = target;
                            Event evt_t = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                            evt_t.AddParam("Target", targetUnt);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt_t, myWuJiang[0].eventReceiver);
                            break;
                        }
                        else
                        {
                            float dis1 = GlobalSetup.GetSingleton().normalSkillAutoDistance;
                            UnityEngine.Vector3 distance = myWuJiang[0].GetDynamicModel().GetTransform().position - myWuJiang[0].Target.GetDynamicModel().GetTransform().position;
                            // Compares squared lengths to avoid a square root. With dis1 3 and the
                            // target 2 units away, 4 <= 9, so the current target is picked again.
                            if (distance.sqrMagnitude <= dis1 * dis1)
                            {
                                Event evt_near = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                evt_near.AddParam("Target", myWuJiang[0].Target);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt_near, myWuJiang[0].eventReceiver);
                                break;
                            }
                            // A target that is out of range is replaced by the same cone-then-360
                            // search used when no target exists.
                            float angle = GlobalSetup.GetSingleton().normalSkillAutoAngle;
                            float dis = GlobalSetup.GetSingleton().normalSkillAutoDistance;
                            Unit target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], angle, UnityEngine.Mathf.Pow(dis, 2), false);
                            if (target == null)
                            {
                                target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360f, UnityEngine.Mathf.Pow(dis, 2), false);
                            }
                            if (target == null)
                            {
                                break;
                            }
                            targetUnt = target;
                            Event evt_t = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                            evt_t.AddParam("Target", targetUnt);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt_t, myWuJiang[0].eventReceiver);
                            break;
                        }
                    }
                    // Any non-normal skill goes straight to UseSkill on the main commander.
                    return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);

                case EEventName.EN_USE_MINGJIANGSKILL:
                    // The minjiang parameter is a one-based slot passed on to UseMinJiangSkill.
                    // This case returns true whatever that call returns.
                    UseMinJiangSkill((int)evt.GetParam("minjiang"));
                    return true;
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                    {
                        // On timeout the scene music is replaced by the timeout track and time
                        // control is applied before StopBattle runs.
                        Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                        Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/TimeOut", 1f, false, 1f, true, null);
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.1f, true, false);
                        StopBattle();
                    }
                    break;

                case EEventName.EN_FLAG_MAX_OF_WIN:
                    Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                    StopBattle();
                    break;

                case EEventName.EN_Battle_Result:
                    // With UseYaoGan false, Update turns the joystick off on its next tick.
                    Region.UseYaoGan = false;
                    break;

                case EEventName.EN_STOP_MAINAIHEART:
                    StopHeartBeat = true;
                    break;

                case EEventName.EN_DESTORY_FLAG:
                    // Animator state 3 and an immediate Dead replay start the death sequence.
                    // flagIsDeath then lets Update deactivate the object when Dead ends or after
                    // 1.3 s.
                    mQiZhi.GetComponent<UnityEngine.Animator>().SetInteger("state", 3);
                    mQiZhi.GetComponent<UnityEngine.Animator>().Play("Dead", 0, 0f);
                    flagIsDeath = true;
                    mAI_QiZhi = null;
                    break;
                case EEventName.EN_DISPLAY_FLAG:
                    {
                        // The flag is marked as pending first; if mQiZhi does not exist yet the
                        // handler stops here and BeginBattle replays the event.
                        isFlagRefresh = true;
                        if(null == mQiZhi)
                        {
                            break;
                        }
                        isFlagRefresh = false;
                        flagIsDeath = false;
                        // Resetting mUpdateTime and flagIsDeath stops a running death timer from
                        // hiding the flag that was just shown.
                        mUpdateTime = 0;
                        mQiZhi.transform.gameObject.SetActive(true);
                        mAI_QiZhi = mQiZhi;
                        mAI_QiZhi_OnPlayer = false;
                        mQiZhi.GetComponent<UnityEngine.Animator>().SetInteger("state", 0);
                        // Minimap tip ID 2 marks the flag as back in play; the pick-up handler
                        // uses ID 1.
                        Event evt_map = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                        evt_map.AddParam("ID", 2);
                        evt_map.AddParam("MapUnitKey", mQiZhi.GetInstanceID());
                        Singleton<EventManager>.GetSingleton().PostEvent(evt_map);
                    }
                    break;
                case EEventName.EN_WUJIANG_DIED:
                    {
                        // DeathUnit is cast to Player only to read mGuidFromServer, which is then
                        // matched against slot 0 and every WuJiang in DicTeamWuJiang to remove its
                        // minimap icon.
                        int tmp = (evt.GetParam("DeathUnit") as Player).mGuidFromServer;
                        if (tmp == myWuJiang[0].mGuidFromServer)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                        }
                        else
                        {
                            foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
                            {
                                if (tmp == wj.Value.mGuidFromServer)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(wj.Value.GetDynamicModel().GetGameObject().GetInstanceID());
                                }
                            }
                        }
                    }
                    break;
                case EEventName.EN_DELET_FIGHTER:
                    {
                        MsgDeleteFighter msg = evt.GetParam("info") as MsgDeleteFighter;
                        // id is a player id and indexes DicTeamWuJiang directly, so it must
                        // already be a key there. wj_id is the WuJiang's server guid used to find
                        // its Unit.
                        int id = msg.playerid;
                        int temp_id = 0;
                        int wj_id = DicTeamWuJiang[id].mGuidFromServer;
                        System.Collections.Generic.Dictionary<int, Unit> us = UnitManager.GetSingleton().GetAllUnits();
                        // A guid of 0 is logged, and the unit search below then skips every unit.
                        if (wj_id == 0)
                        {
                            Debug.LogWarning("没找到玩家 " + msg.playerid + "的武将id");
                        }
                        // The loop variable un is local and hides the region field inside this
                        // loop. The last unit whose guid matches is the one destroyed.
                        foreach (KeyValuePair<int, Unit> un in us)
                        {
                            if (wj_id != 0 && wj_id == un.Value.mGuidFromServer)
                            {
                                temp_id = un.Key;
                            }
                        }

                        if (temp_id != 0)
                        {
                            UnitManager.GetSingleton().DestoryUnit(temp_id);
                        }
                        // The break after Remove is needed, because changing a Dictionary
                        // invalidates its enumerator and the next iteration would throw.
                        foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
                        {
                            if (wj.Value.mGuidFromServer == wj_id)
                            {
                                wj.Value.ResetToIdle();
                                DicTeamWuJiang.Remove(wj.Key);
                                break;
                            }
                        }
                        // Removes the MatchPlayerManager entry whose TargetGuid equals the player
                        // id.
                        for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                        {
                            //guid不是从服务器发过来的，所以一致
                            if (id == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid)
                            {
                                Singleton<MatchPlayerManager>.GetSingleton().mPlayers.RemoveAt(i);
                            }
                        }

                    }
                    break;
                case EEventName.EN_DEATH_EXIT:
                    {
                        // The player's own WuJiang respawns through PrepareBattle. Other WuJiang
                        // are placed by team: when battleTeamid is 0, MAINPLAYER_TEAM units go to
                        // mOtherBornBos[0] and the rest to [5]. When battleTeamid is 1, these are
                        // swapped, so teammates always share the main player's side.
                        WuJiang dead = evt.GetParam("Player") as WuJiang;
                        int battleTeamid = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;

                        if (dead != null)
                        {
                            if (dead.ParentPlayerGUID == PlayState.mainPlayer.Id)
                            {
                                PrepareBattle();
                            }
                            else
                            {
                                // DicTeamWuJiang is indexed by ParentPlayerGUID here, so the dead
                                // WuJiang's parent must be a key.
                                if (DicTeamWuJiang[dead.ParentPlayerGUID].mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                {
                                    if (battleTeamid == 0)
                                    {
                                        dead.SetPosition(un.mOtherBornBos[0]);
                                    }
                                    else
                                    {
                                        dead.SetPosition(un.mOtherBornBos[5]);
                                    }
                                }
                                else
                                {
                                    if (battleTeamid == 0)
                                    {
                                        dead.SetPosition(un.mOtherBornBos[5]);
                                    }
                                    else
                                    {
                                        dead.SetPosition(un.mOtherBornBos[0]);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case EEventName.EN_GETFLAG_PLAYER_INFO:
                    {
                        // info is the carrier's player id. Old carrier visuals (arrow, head
                        // effect) are cleared before the new carrier is set up.
                        int mInfo = (int)evt.GetParam("info");
                        mJianTou.transform.gameObject.SetActive(false);

                        if (buffEffect != null)
                        {
                            FxEffectManager.Instance().DestroyEffect(buffEffect);
                        }

                        // The carrier team is reset to -1 and mRobotWujiang to null, so a carrier
                        // that is not found below leaves no stale team behind.
                        mAI_QiZhi_OnPlayer = true;
                        mAI_QiZhi_TeamID = -1;
                        mRobotWujiang = null;
                        mQIZhi_Player_Guid = mInfo;
                        // When the main player is the carrier, it gets the lan head effect, the
                        // qizhi_bule minimap icon, tip ID 1 and the arrow.
                        if (mInfo == PlayState.mainPlayer.Id)
                        {
                            isFlagMan = true;
                            mAI_QiZhi_TeamID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;

                            if (buffEffect != null)
                            {
                                FxEffectManager.Instance().DestroyEffect(buffEffect);
                            }

                            // The effect is attached to the commander's model at HeadheightLocal +
                            // 1.1 in local Y, so a head height of 2.0 puts it at 3.1.
                            buffEffect = FxEffectManager.Instance().CreateEffectToModel(
                                "eff_hx_buff_duoqi_lan", GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject(),
                                new UnityEngine.Vector3(0f, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).HeadheightLocal + 1.1f, 0f),
                                UnityEngine.Quaternion.identity, UnityEngine.Vector3.one, true, null, true);

                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(myWuJiang[0].GetDynamicModel().GetGameObject(), MapUnitType.qizhi_bule);

                            Event evt_map = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                            evt_map.AddParam("ID", 1);
                            evt_map.AddParam("MapUnitKey", myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                            Singleton<EventManager>.GetSingleton().PostEvent(evt_map);


                            // The arrow's yaw depends on the player's team: 180 degrees for team 0
                            // and 0 otherwise.
                            if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
                            {
                                mJianTou.transform.localRotation = UnityEngine.Quaternion.Euler(0, 180, 0);
                            }
                            else
                            {
                                mJianTou.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                            }
                            mJianTou.transform.gameObject.SetActive(true);
                            // EN_GET_FLAG_WUJIANG is posted with the carrier WuJiang, here the
                            // player's own.
                            Event evt_buff = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_FLAG_WUJIANG);
                            evt_buff.AddParam("wujiang", myWuJiang[0]);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt_buff);
                        }
                        else
                        {
                            isFlagMan = false;
                            // The carrier must be a key of DicTeamWuJiang. Its team comes from the
                            // MatchPlayerManager entry whose TargetGuid equals the id.
                            WuJiang wj = DicTeamWuJiang[mInfo];
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                //guid不是从服务器发过来的，所以一致
                                if (mInfo == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid)
                                {
                                    mAI_QiZhi_TeamID = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.mTeamID;
                                    mRobotWujiang = wj;
                                    // A carrier on the player's battle team gets the lan effect
                                    // and qizhi_bule icon; a carrier on another team gets the hong
                                    // effect and qizhi_red icon. Either way the visuals are
                                    // applied only when the WuJiang's ParentPlayerGUID matches the
                                    // entry.
                                    if (Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.mTeamID == PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID)
                                    {
                                        if (wj.ParentPlayerGUID == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid)
                                        {
                                            if (buffEffect != null)
                                            {
                                                FxEffectManager.Instance().DestroyEffect(buffEffect);
                                            }

                                            buffEffect = FxEffectManager.Instance().CreateEffectToModel(
                                            "eff_hx_buff_duoqi_lan", wj.GetDynamicModel().GetGameObject(),
                                            new UnityEngine.Vector3(0f, wj.HeadheightLocal + 1.1f, 0f),
                                            UnityEngine.Quaternion.identity, UnityEngine.Vector3.one, true, null, true);

                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(wj.GetDynamicModel().GetGameObject().GetInstanceID());
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.GetDynamicModel().GetGameObject(), MapUnitType.qizhi_bule);
                                        }
                                    }
                                    else
                                    {
                                        if (wj.ParentPlayerGUID == Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid)
                                        {
                                            if (buffEffect != null)
                                            {
                                                FxEffectManager.Instance().DestroyEffect(buffEffect);
                                            }

                                            buffEffect = FxEffectManager.Instance().CreateEffectToModel(
                                            "eff_hx_buff_duoqi_hong", wj.GetDynamicModel().GetGameObject(),
                                            new UnityEngine.Vector3(0f, wj.HeadheightLocal + 1.1f, 0f),
                                            UnityEngine.Quaternion.identity, UnityEngine.Vector3.one, true, null, true);
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(wj.GetDynamicModel().GetGameObject().GetInstanceID());
                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.GetDynamicModel().GetGameObject(), MapUnitType.qizhi_red);
                                        }
                                    }
                                    // Tip ID 1 and EN_GET_FLAG_WUJIANG are posted for any matching
                                    // entry, even when the ParentPlayerGUID check above skipped
                                    // the visuals.
                                    Event evt_map = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                                    evt_map.AddParam("ID", 1);
                                    evt_map.AddParam("MapUnitKey", wj.GetDynamicModel().GetGameObject().GetInstanceID());
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt_map);

                                    Event evt_buff = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_FLAG_WUJIANG);
                                    evt_buff.AddParam("wujiang", wj);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt_buff);
                                }
                            }
                        }
                    }
                    break;

                case EEventName.EN_MISSFLAG_PLAYER_INFO:
                    // Removes the head effect and arrow and ends the main player's carrier state.
                    // mRobotWujiang and the static flag fields keep their values.
                    if (buffEffect != null)
                    {
                        FxEffectManager.Instance().DestroyEffect(buffEffect);
                    }
                    isFlagMan = false;
                    mJianTou.transform.gameObject.SetActive(false);
                    break;
                case EEventName.EN_REFRESH_FLAG:
                    {
                        // playerguid names the WuJiang that lost the flag. Its normal minimap icon
                        // comes back: ziji_green for the player, youfang_bule for MAINPLAYER_TEAM
                        // units, difang_red for others, each with tip ID 2.
                        CMsgDuoQiMissRet msg = evt.GetParam("info") as CMsgDuoQiMissRet;
                        mAI_QiZhi_OnPlayer = false;
                        if (msg.playerguid == myWuJiang[0].ParentPlayerGUID)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(myWuJiang[0].GetDynamicModel().GetGameObject(), MapUnitType.ziji_green);
                            Event evt_map = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                            evt_map.AddParam("ID", 2);
                            evt_map.AddParam("MapUnitKey", myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                            Singleton<EventManager>.GetSingleton().PostEvent(evt_map);
                        }
                        else
                        {
                            foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
                            {
                                if (wj.Value.ParentPlayerGUID == msg.playerguid)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(wj.Value.GetDynamicModel().GetGameObject().GetInstanceID());
                                    if (wj.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                    {
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.Value.GetDynamicModel().GetGameObject(), MapUnitType.youfang_bule);
                                    }
                                    else
                                    {
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.Value.GetDynamicModel().GetGameObject(), MapUnitType.difang_red);
                                    }
                                    Event evt_map = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                                    evt_map.AddParam("ID", 2);
                                    evt_map.AddParam("MapUnitKey", wj.Value.GetDynamicModel().GetGameObject().GetInstanceID());
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt_map);
                                }
                            }
                        }
                    }
                    break;
                case EEventName.EN_REALTIMEClientIsMainAI:
                    // Monsters and robot WuJiang follow the same rule. On the main AI client their
                    // AI is enabled with running sync; on other clients it is disabled with lazy
                    // sync.
                    is_main_ai = Convert.ToBoolean(evt.GetParam("is_main_ai"));
                    foreach (KeyValuePair<int, Unit> m_unit in UnitManager.GetSingleton().unitListByFighterGuid)
                    {
                        if (m_unit.Value.GetType() == UnitType.UT_Monster)
                        {
                            Unit player = m_unit.Value;
                            if (player != null)
                            {
                                // The sync component is rebuilt only when the AI flag is about to
                                // change or no component exists yet. A monster already matching
                                // is_main_ai and holding a component keeps its current one.
                                if (player.GetAI().Enable != is_main_ai
                                || (player as Monster).RealPVPsyncComponent == null)
                                {
                                    (player as Monster).SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_RUNNINGSYNCHRONOUS : RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_LAZYSYNCHRONOUS);
                                    if (is_main_ai)
                                    {
                                        (player as Monster).RealPVPsyncComponent.SetSynchronousTimeDelta(0.09f);
                                    }
                                }
                                if (player.GetAI().Enable != is_main_ai)
                                {
                                    player.GetAI().Enable = is_main_ai;
                                }
                            }
                        }
                    }
                    // Robot WuJiang get their sync component set again and their AI flag assigned
                    // on every call, with no check like the monster one.
                    foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
                    {
                        if (wj.Value.mIsRobotWuJiang)
                        {
                            wj.Value.SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_RUNNINGSYNCHRONOUS : RealPVPSynchronousComponent.ESynchronousType.EST_RUNTIME_LAZYSYNCHRONOUS);
                            wj.Value.GetAI().Enable = is_main_ai;
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// index is one-based: 1 selects myWuJiang[0]. Returns false for an empty slot or while the
        /// minjiang skill is on cooldown. Otherwise it sends EN_ENTER_MINGJIANG to that WuJiang
        /// before fetching the skill.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            WuJiang MyWuJiang = myWuJiang[index - 1];

            if (MyWuJiang == null || MyWuJiang.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
                return false;

            Event evt_battle = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);

            Singleton<EventManager>.GetSingleton().SendEvent(evt_battle, MyWuJiang.eventReceiver);

            //释放技能
            MyWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);

            return true;
        }
        /// <summary>
        /// Each tick runs these steps in order: target upkeep, flag death timeout, heartbeat,
        /// joystick state, the carrier area check, and minimap icons driven by height.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            mSelectTargetComponet.Update();

            // A dead target is cleared and the picked effect removed, so the range check below
            // sees no target on the same tick.
            if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie)
            {
                mLastTargetUnit = null;
                GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target = null;//设置为null  如果已经选中的已经死亡
                FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);//隐藏选人特效
            }
            // Beyond normalSkillAutoDistance the selection ring and picked effect are hidden, and
            // back inside they are attached again. A target is never dropped for range, only
            // hidden.
            if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && !GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie)
            {
                UnityEngine.Vector3 _pos = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetPosition();
                UnityEngine.Vector3 _target = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.GetPosition();
                bool isOutScope = UnityEngine.Vector3.Distance(_pos, _target) > Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                if (isOutScope)
                {
                    FxEffectManager.Instance().AttachPickedEffectToPos(UnityEngine.Vector3.zero);//隐藏选中光圈（如果已选人）
                    FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
                }
                else
                {
                    FxEffectManager.Instance().BattlefieldAttachPickedEffect(myWuJiang[0].Target.GetDynamicModel().GetGameObject());
                }
            }
            if (flagIsDeath)
            {
                if (null != mQiZhi)
                {
                    if (null != mQiZhi.transform.gameObject && mQiZhi.transform.gameObject.activeSelf)
                    {
                        mUpdateTime += deltaTime;
                        var tempState = mQiZhi.GetComponent<UnityEngine.Animator>().GetCurrentAnimatorStateInfo(0);
                        // && binds tighter than ||, so the flag is hidden either when Dead has
                        // reached normalized time 1 or when 1.3 s have built up in mUpdateTime.
                        if (tempState.IsName("Dead") && tempState.normalizedTime >= 1.0f || mUpdateTime >= 1.3f)
                        {
                            mQiZhi.transform.gameObject.SetActive(false);
                            mAI_QiZhi = null;
                            flagIsDeath = false;
                            mUpdateTime = 0;
                        }
                    }
                }
            }

            if (!StopHeartBeat)
            {
                // Uses unscaled time so the heartbeat keeps real-time pace while Time.timeScale is
                // changed. With 0.3 s frames the sum goes 0.3, 0.6, 0.9, 1.2, and the send happens
                // on the fourth frame.
                mRealTimeTimeDelat += Time.unscaledDeltaTime;
                if (mRealTimeTimeDelat > 1.0f)
                {
                    NetProto.MsgClientSpecialHeartHeat data = new MsgClientSpecialHeartHeat();

                    // TimeZero is the Unix epoch in local time, so the difference with
                    // DateTime.Now is seconds since the epoch. For example, 12.345 s gives a
                    // time_stamp of 12345 ms.
                    System.DateTime TimeZero = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                    data.time_stamp = (long)((System.DateTime.Now - TimeZero).TotalSeconds * 1000);
                    // fps is sent scaled by 1000 as a long: 59.94 fps becomes 59940.
                    data.fps = (long)(ShowFps.fps * 1000.0);

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgMultiFBHeartBeat, data, ENetSession.ENS_C2S);
                    mRealTimeTimeDelat = 0;
                }
            }

            // The joystick is shown only while UseYaoGan is set and the main commander is alive.
            // It is switched only when its active state differs, so repeated calls are avoided.
            if (Region.UseYaoGan)
            {
                if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) != null)
                {
                    if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).IsDie)
                    {
                        if (null != Singleton<InputManager>.GetSingleton().mEasyTouch && Singleton<InputManager>.GetSingleton().mEasyTouch.activeSelf)
                        {
                            Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(false);
                        }
                    }
                    else
                    {
                        if (null != Singleton<InputManager>.GetSingleton().mEasyTouch && !Singleton<InputManager>.GetSingleton().mEasyTouch.activeSelf)
                        {
                            Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(true);
                        }
                    }
                }
            }
            else
            {
                if (null != Singleton<InputManager>.GetSingleton().mEasyTouch && Singleton<InputManager>.GetSingleton().mEasyTouch.activeSelf)
                {
                    Singleton<InputManager>.GetSingleton().SetEasyTouchEnable(false);
                }
            }

            //红蓝夺旗  人工智能夺旗                
            if (isFlagMan)
            {
                // For the main player as carrier: team 0 checks mFlagPosition[1] and sends id 1,
                // and the other team checks [2] and sends id 2. The message is sent on every tick
                // while the player stays within the area's Radius.
                if (myWuJiang[0] != null && un != null)
                {
                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
                    {
                        if (UnityEngine.Vector3.Distance(myWuJiang[0].GetPosition(), un.mFlagPosition[1].pos) <= un.mFlagPosition[1].Radius)
                        {
                            NetProto.CMsgBattleQiZi blue = new CMsgBattleQiZi();
                            blue.id = 1;
                            blue.playerid = myWuJiang[0].ParentPlayerGUID;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMissBattleQiZi, blue, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Vector3.Distance(myWuJiang[0].GetPosition(), un.mFlagPosition[2].pos) <= un.mFlagPosition[2].Radius)
                        {
                            NetProto.CMsgBattleQiZi blue = new CMsgBattleQiZi();
                            blue.id = 2;
                            blue.playerid = myWuJiang[0].ParentPlayerGUID;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMissBattleQiZi, blue, ENetSession.ENS_C2S);
                        }
                    }
                }
            }
            //夺旗的ai夺旗
            else
            {
                // For a robot carrier, my_team is the opposite of the main player's team. A
                // MAINPLAYER_TEAM robot uses the main player's team and any other robot uses
                // my_team. For example, with the main player on team 1 and an enemy robot, my_team
                // is 0, so the robot is checked against mFlagPosition[1] and id 1 is sent.
                if (mRobotWujiang != null
                    && mRobotWujiang.mIsRobotWuJiang)
                {

                    int my_team;
                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
                    {
                        my_team = 1;
                    }
                    else
                    {
                        my_team = 0;
                    }
                    if ((mRobotWujiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM ? PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID : my_team) == 0)
                    {
                        if (UnityEngine.Vector3.Distance(mRobotWujiang.GetPosition(), un.mFlagPosition[1].pos) <= un.mFlagPosition[1].Radius)
                        {
                            NetProto.CMsgBattleQiZi blue = new CMsgBattleQiZi();
                            blue.id = 1;
                            blue.playerid = mRobotWujiang.ParentPlayerGUID;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMissBattleQiZi, blue, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Vector3.Distance(mRobotWujiang.GetPosition(), un.mFlagPosition[2].pos) <= un.mFlagPosition[2].Radius)
                        {
                            NetProto.CMsgBattleQiZi blue = new CMsgBattleQiZi();
                            blue.id = 2;
                            blue.playerid = mRobotWujiang.ParentPlayerGUID;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMissBattleQiZi, blue, ENetSession.ENS_C2S);
                        }
                    }
                }
            }

            //小地图，玩家血条显示
            if (myWuJiang[0].GetDynamicModel().GetGameObject().transform.position.y > mAxiOfYOffect)
            {
                // Above mAxiOfYOffect the player's minimap icon is unregistered, and below it is
                // registered again as ziji_green. myMapUnitRegeiser makes each switch happen once
                // per crossing.
                if (myMapUnitRegeiser)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(myWuJiang[0].GetDynamicModel().GetGameObject().GetInstanceID());
                    myMapUnitRegeiser = false;
                }
            }
            else
            {
                if (!myMapUnitRegeiser)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(myWuJiang[0].GetDynamicModel().GetGameObject(), MapUnitType.ziji_green);
                    myMapUnitRegeiser = true;
                }
            }
            // The same height rule applies to every WuJiang in DicTeamWuJiang, with youfang_bule
            // for MAINPLAYER_TEAM and difang_red for others. DicTeamMapRegeiser must hold each of
            // these keys.
            foreach (KeyValuePair<int, WuJiang> wj in DicTeamWuJiang)
            {
                if (wj.Value.GetDynamicModel().GetGameObject().transform.position.y > mAxiOfYOffect)
                {
                    if (DicTeamMapRegeiser[wj.Key])
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().UnRegister(wj.Value.GetDynamicModel().GetGameObject().GetInstanceID());
                        DicTeamMapRegeiser[wj.Key] = false;
                    }
                }
                else
                {
                    if (!DicTeamMapRegeiser[wj.Key])
                    {
                        if (wj.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.Value.GetDynamicModel().GetGameObject(), MapUnitType.youfang_bule);
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(wj.Value.GetDynamicModel().GetGameObject(), MapUnitType.difang_red);
                        }
                        DicTeamMapRegeiser[wj.Key] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Respawns the player after its own EN_DEATH_EXIT. It registers movement, stop and attack
        /// input again but not EN_USE_MINGJIANGSKILL, and places the player at a fixed spawn.
        /// </summary>
        private void PrepareBattle()
        {
            un.enter();

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);

            // Fixed respawn slots: index 0 for team 0 and index 5 for any other team, the first
            // slot of each range used at the start of the fight.
            int leftBornIndex = 0;
            int rightBornIndex = 5;

            //判断我是哪一方
            if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
            {
                myWuJiang[0].SetPosition(un.mOtherBornBos[leftBornIndex]);
                return;
            }
            myWuJiang[0].SetPosition(un.mOtherBornBos[rightBornIndex]);
        }

        public SelectTargetComponet mSelectTargetComponet;

        /// <summary>
        /// Maps a collider to its Unit through GameObjectHolder. It returns null for an inactive
        /// object, a missing holder or a holder without a model.
        /// </summary>
        protected Unit filtrate(UnityEngine.Collider collider)
        {
            if (!collider.gameObject.activeSelf)
            {
                return null;
            }
            GameObjectHolder _objholder = collider.gameObject.GetComponent<GameObjectHolder>();
            if (_objholder == null || _objholder.model == null)
            {
                return null;
            }
            return _objholder.model.mUnit;
        }

        /// <summary>
        /// Reports a kill to ZhanCalvaLinttleUI. A null attacker or target, or a summoned target,
        /// is ignored, and a summoned attacker is credited to its parent when that parent is a
        /// WuJiang. Nothing is reported while the UI is not open.
        /// </summary>
        public void ShowKillInfo(WuJiang attacker, WuJiang target)
        {
            if (attacker == null || target == null || target.mIsSummon)
            {
                return;
            }

            if (attacker.mIsSummon && attacker.mSummonParent != null)
            {
                attacker = attacker.mSummonParent as WuJiang;
                if (attacker == null)
                {
                    return;
                }
            }

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().GetKillInfo(attacker,target);
            }
        }
        /// <summary>
        /// Id returned by DelegateSendNetMsgManager.Register; -1 means no registration is held.
        /// </summary>
        private int ReadyToFightDelegateID = -1;
        CameraSmoothTrackCtrl mCameraCtrl;
        /// <summary>
        /// Starts true, so the first tick with the player above mAxiOfYOffect unregisters the icon.
        /// The first tick below it registers nothing until a crossing occurs.
        /// </summary>
        private bool myMapUnitRegeiser = true;

        /// <summary>
        /// Height limit used by Update: units whose model y is above 208 lose their minimap icon.
        /// </summary>
        private float mAxiOfYOffect = 208f;

        /// <summary>
        /// Activates the smooth-track camera and refreshes it. The control is stored in
        /// mCameraCtrl, which Exit uses to reset the yaw, then the canHidden1 object is deactivated
        /// if the scene has one.
        /// </summary>
        public void CreateBattleCamera()
        {
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK) as CameraSmoothTrackCtrl;
            mCameraCtrl.Refresh();

            int battlerID = PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID;
            UnityEngine.GameObject goP = UnityEngine.GameObject.Find("canHidden1");
            if (goP != null)
            {
                goP.SetActive(false);
            }
        }
    }
}
