/*
 * Runs one parkour (running) stage for the local player. The constructor collects respawn points
 * and the end point from the region's triggers and registers the finish modules. After that,
 * events move the stage along: map load starts a 3-2-1 countdown, the countdown end enables input
 * and either runs the region's entry Lua coroutines or registers a ready-for-fight request, and
 * EN_CAN_FIGHT switches the phase to running. Once running, Update ticks the finish modules,
 * tracks the hero's position and teleports a fallen hero to the nearest respawn point. After a win
 * it waits five seconds before showing the result UI built from server messages that earlier
 * events stored. Result messages report progress as z distances measured from the born position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using NetProto;
using ProtoBuf;

namespace PridaTec

{
    /// <summary>
    /// Controller for a parkour stage, built from a Region and driven by its event receiver and by
    /// Update.
    /// </summary>
    public class ParkourController : BaseController
    {
        /// <summary>
        /// Only PARKOUR_NONE (the default value of mBattlePhase) and PARKOUR_RUNING are used here;
        /// Update does nothing while the phase is PARKOUR_NONE.
        /// </summary>
        public enum ParkourPhase
        {
            PARKOUR_NONE = 0,
            PARKOUR_PREPARE = 1,
            PARKOUR_RUNING = 2,
            PARKOUR_END = 3
        }
        /// <summary>
        /// Outcome flag chosen when a result UI is shown: 1 after the win UI, -1 after the fail UI,
        /// 0 before either. Update uses it to decide which UI receives the record result.
        /// </summary>
        private int tf = 0; 
        private bool mControllerPaused;
        /// <summary>
        /// Created in the constructor, ticked by Update once running, and destroyed and set to null
        /// in Exit.
        /// </summary>
        private BattleFinish mBattleFinish;
        private bool mBattleFinishPost;

        public Vector3 NowPosition;//记录奔向终点的部将坐标
        /// <summary>
        /// Id of the pending ready-for-fight delegate; -1 means none is registered.
        /// </summary>
        private int ReadyToFightDelegateID = -1;
        private ParkourPhase mBattlePhase;
        private CameraSmoothTrackCtrl mCameraCtrl;
        /// <summary>
        /// Holds the region's entry Lua coroutine list; it is copied into a queue when the
        /// countdown ends and cleared in Exit.
        /// </summary>
        private List<CoroutineData> mBeginLuaFunName;
        private CoroutineQueue mBeginLuaQueue;
        public Vector3 endposition;//记录终点坐标
        /// <summary>
        /// Field initializers run before the constructor body, so this reads the born position of
        /// the current PlayState's region. It is the baseline for z progress and for the fall
        /// threshold of 30 units below it.
        /// </summary>
        public Vector3 mBornPosition = (GameStateManager.GetSingleton().CurrentState as PlayState).Region.mBornBos;
        /// <summary>
        /// Positions of region triggers with ids 60 to 69, filled in the constructor; Update
        /// searches it for the closest respawn point.
        /// </summary>
        public List<Vector3> FuHuoDianList = new List<Vector3>();
        public float distance;
        public bool isJieSuan;//true为已经发送给服务器结算
        /// <summary>
        /// Accumulates unscaled seconds while isJieShu is set; once it passes 1.5, BattleEnd(false)
        /// runs.
        /// </summary>
        public float yanchijieshuan;
        public bool isJieShu;//判断是否开始延迟结束
        public bool isDiaoXia;//是否掉下去了，为true时玩家不可使用技能
        public bool canJieSuan;//为true时开始结算界面

        public bool winJieSunDaoJiShi;//是否需要进行结算界面前的5秒钟
        public float timecontrol;//站到终点的5秒计时

        /// <summary>
        /// Server result from EN_Battle_Result; Update sets it back to null after showing it, so it
        /// is displayed only once.
        /// </summary>
        public CCMsgResultDailyActToclinet mInfo;

        /// <summary>
        /// Record result from EN_NIER_POJILU, shown by Update after mInfo and then set to null.
        /// </summary>
        public MsgDailyActOverRecord mPoJiLuJieGuo;

        /// <summary>
        /// Registers the stage events, sets up finish modules and respawn points from the region,
        /// and finds the end point. Input events are not registered here but when the countdown
        /// ends.
        /// </summary>
        public ParkourController(Region region) : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_NIER_POJILU);
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD_ALL);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.RegisterEvent(EEventName.EN_DEATH_OVER);
           
            eventReceiver.RegisterEvent(EEventName.EN_PAOKUDIAOXIAOVER);
            eventReceiver.RegisterEvent(EEventName.EN_321Fight_Finish);

            mBattleFinish = new BattleFinish(this);
            // The trigger id range is inclusive at 60 and exclusive at 70: for example, id 65
            // becomes a respawn point and id 70 does not.
            foreach (var kv in region.mRegionTriggers)
            {
                if (kv.Value.mId >= 60 && kv.Value.mId < 70)
                {
                    FuHuoDianList.Add(kv.Value.mPos);

                }

            }
            // A finish type whose property lookup returns null is skipped without registering a
            // module.
            for(int i=0;i<region.mFinishTypeInfos.Count;i++)
            {
                FinishTypeInfo info=region.mFinishTypeInfos[i];
                FinishTypeProperty prop = Singleton<GuanKaTypePropertyMgr>.GetSingleton().GetFinishTypeProperty(info.mID);
                if(prop != null)
                {
                    mBattleFinish.RegisterFinishModule(prop.mFinishType,info.mWin,info.mParam);
                }
            }

            // The end trigger comes from the first entry of mRoomList.Values; Enumerable.First
            // throws if that collection is empty.
            int endTriggerId = System.Linq.Enumerable.First((GameStateManager.GetSingleton().CurrentState as PlayState).Region.mRoomList.Values).mTriggerId;
            RegionTrigger endTrigger = (GameStateManager.GetSingleton().CurrentState as PlayState).Region.getRegionTrigger(endTriggerId);
            endposition = endTrigger.mPos;

            isDiaoXia = false;
            mInfo = null;
            mBeginLuaFunName = (GameStateManager.GetSingleton().CurrentState as PlayState).Region.mEnterLuaFunName;
            Singleton<StateTriggerMgr>.GetSingleton().Enter();
        }

        

        /// <summary>
        /// Reports this controller's battle type to code that works through BaseController.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_PARKOUR;
        }

        /// <summary>
        /// Activates the smooth-track camera mode and keeps its controller, then refreshes it so it
        /// starts from the current target.
        /// </summary>
        public void CreateParkourCamera()
        {
            
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK) as CameraSmoothTrackCtrl;
            mCameraCtrl.Refresh();
        }

        /// <summary>
        /// Offline, applies AddBuff(18, ...) at each living hero's level directly to every non-null
        /// slot. In server real PVP it registers a delayed send of NET_CCMsgAddBuffByClientFB with
        /// guid 1, tied to EN_REGION_WUJIANG_ADD_SPEEDUP2, and its predicate always accepts.
        /// </summary>
        private void SpeedBuff2()
        {
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                for (int i = 0; i < myWuJiang.Length; ++i)
                {
                    if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                    {
                        myWuJiang[i].AddBuff(18, 0, (int)myWuJiang[i].Attribute.mLevel, myWuJiang[i]);
                    }
                }
            }
            else
            {
                DelegateSendNetMsgManager.GetSingleton().Register(() => {
                    MsgCommonRet p = new MsgCommonRet();
                    p.guid = 1;
                    
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgAddBuffByClientFB, p);

                },
                (Event _evt) => {
                    return true;
                }, EEventName.EN_REGION_WUJIANG_ADD_SPEEDUP2);
            }
        }

        /// <summary>
        /// Slot 0 is the hero that Update teleports after a fall, so the tracked unit and slot 0
        /// are set together.
        /// </summary>
        public void SetParkour(WuJiang wujiang)
        {
            myWuJiang[0] = wujiang;
            SetTrackWJ(wujiang);
        }

        /// <summary>
        /// Removes both the constructor's events and the input events added at countdown end, and
        /// cancels any pending ready-for-fight delegate. mBattleFinish is null afterwards, so
        /// Update would throw if it ran past the NONE check after Exit.
        /// </summary>
        public override void Exit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_NIER_POJILU);
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_DEATH_OVER);
            eventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD_ALL);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.UnregisterEvent(EEventName.EN_PAOKUDIAOXIAOVER);
            eventReceiver.UnregisterEvent(EEventName.EN_321Fight_Finish);
            if (ReadyToFightDelegateID != -1)
            {
                DelegateSendNetMsgManager.GetSingleton().UnRegister(ReadyToFightDelegateID);
                ReadyToFightDelegateID = -1;
            }
            mBattleFinish.Destory();
            mBattleFinish = null;
            mBeginLuaFunName.Clear();
            mBeginLuaQueue = null;
        }


        /// <summary>
        /// The base class handles the event first. The method returns false when a payload is
        /// missing or input is blocked by a fall, returns the skill result for attacks, and returns
        /// true otherwise.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);

            EEventName eName = evt.GetName();

            switch (eName)
            {
                // The fall-recovery animation has ended, so skill input is allowed again.
                case EEventName.EN_PAOKUDIAOXIAOVER:
                    isDiaoXia = false;
                    break;
                // Rewraps joystick input as a move command for the main commander's unit.
                case EEventName.EN_INPUT_MOVE_CMD:
                    Event moveEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                    moveEvent.AddParam("rightMove", evt.GetParam("rightMove"));
                    moveEvent.AddParam("forwardMove", evt.GetParam("forwardMove"));
                    Singleton<EventManager>.GetSingleton().PostEvent(moveEvent, GetMyWuJiang(eFormationJob.EFJ_MainCommander).eventReceiver);
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    Event moveEvent1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(moveEvent1, GetMyWuJiang(eFormationJob.EFJ_MainCommander).eventReceiver);
                    break;

                // Input events are registered only now, so the hero cannot move or attack during
                // the countdown. Both IsServerRealPVP branches take the same steps.
                case EEventName.EN_321Fight_Finish:
                    eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
                    eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
                    eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
                    eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
                    un.enter();
                    //判断是否进入lua，判断回合数
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        // With EnterDailyActCount at zero or less and entry coroutines present,
                        // those coroutines run in list order instead of LuaFight; in every other
                        // case LuaFight is called directly.
                        if (PlayState.mainPlayer.Attribute.EnterDailyActCount <= 0)
                        {
                            //执行lua      
                            if (mBeginLuaFunName.Count > 0)
                            {
                                // The queue reports through this controller's event receiver.
                                mBeginLuaQueue = new CoroutineQueue(eventReceiver);

                                Queue<CoroutineData> luaFuncName = new Queue<CoroutineData>();
                                for (int i = 0; i < mBeginLuaFunName.Count; ++i)
                                {
                                    luaFuncName.Enqueue(mBeginLuaFunName[i]);
                                }

                                mBeginLuaQueue.Push(luaFuncName);
                                mBeginLuaQueue.Go();

                            }
                            else
                            {
                                LuaFight();
                            }
                        }
                        else
                        {
                            LuaFight();
                        }


                    }
                    else
                    {
                        if (PlayState.mainPlayer.Attribute.EnterDailyActCount <= 0)
                        {
                            //执行lua      
                            if (mBeginLuaFunName.Count > 0)
                            {
                                mBeginLuaQueue = new CoroutineQueue(eventReceiver);

                                Queue<CoroutineData> luaFuncName = new Queue<CoroutineData>();
                                for (int i = 0; i < mBeginLuaFunName.Count; ++i)
                                {
                                    luaFuncName.Enqueue(mBeginLuaFunName[i]);
                                }

                                mBeginLuaQueue.Push(luaFuncName);
                                mBeginLuaQueue.Go();

                            }
                            else
                            {
                                LuaFight();
                            }
                        }
                        else
                        {
                            LuaFight();

                        }
                    }
                    break;
                // Unregistered straight away so the loading UI closes and the countdown plays only
                // once.
                case EEventName.EN_MapLoadFinish:
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().Play321();
                    eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
                    break;
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    break;
                // Unregistered before starting, so a repeated EN_CAN_FIGHT cannot restart the run.
                case EEventName.EN_CAN_FIGHT:
                    eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                    BeingFight();
                    break;
                case EEventName.EN_SkillEND_CMD_ALL:
                    break;
                // A missing payload returns false and leaves mInfo unchanged. A failed result
                // (result != 1) shows the fail UI immediately with tf = -1. A successful result
                // waits in mInfo until Update's five-second delay ends.
                case EEventName.EN_Battle_Result:
                    CCMsgResultDailyActToclinet info = evt.GetParam("info")as CCMsgResultDailyActToclinet;
                    if(info==null)
                    {
                        return false;
                    }
                    mInfo = info;
                    if(info.result!=1)
                    {
                        tf = -1;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYFailUI>().refresh(info, DailyActivityType.E_DAT_PAOKU);
                    }
                 
                    break;
                // Stored only; Update passes it to the win or fail UI once canJieSuan is set.
                case EEventName.EN_NIER_POJILU:
                   MsgDailyActOverRecord info2 = evt.GetParam("info") as MsgDailyActOverRecord;

                    if (info2 == null)
                    {
                        return false;
                    }
                    mPoJiLuJieGuo = info2;
                    break;

                // Skills are refused while isDiaoXia is set, that is, between a fall and
                // EN_PAOKUDIAOXIAOVER.
                case EEventName.EN_INPUT_ATTACK_CMD:
                    {
                        if (isDiaoXia == true)
                        {
                            return false;
                        }

                        return GetMyWuJiang(eFormationJob.EFJ_MainCommander).UseSkill(
                            (EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"));
                    }
                

                // Refused during a fall; otherwise true is returned whether or not
                // UseMinJiangSkill succeeded.
                case EEventName.EN_USE_MINGJIANGSKILL:
                    if (isDiaoXia == true)
                    {
                        return false;
                    }
                        UseMinJiangSkill((int)evt.GetParam("minjiang"));

                    break;
                // Reports a loss (result 2) with progress values. For example, born z 0, hero z
                // 120 and end z 400 give ExParam2 = 120 and ExParam3 = 400.
                case EEventName.EN_DEATH_OVER:
                    Unit owner = evt.GetParam("Player") as Unit;
                    CCMsgResultDailyAct p = new CCMsgResultDailyAct();
                    p.type = DailyActivityType.E_DAT_PAOKU;
                    p.result = (uint)2;
                    p.ExParam2 = NowPosition.z-mBornPosition.z;
                    p.ExParam3 = endposition.z-mBornPosition.z;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultDailyActRegion, p);
                    isJieSuan = true;
                    break;
                // A main UI timeout sends the same loss payload as death and marks the result as
                // sent.
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                    CCMsgResultDailyAct p1 = new CCMsgResultDailyAct();
                    p1.type = DailyActivityType.E_DAT_PAOKU;
                    p1.result = (uint)2;
                    p1.ExParam2 = NowPosition.z-mBornPosition.z;
                    p1.ExParam3 = endposition.z-mBornPosition.z;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultDailyActRegion, p1);
                    isJieSuan = true;
                    break;


            }



            return true;
        }
        /// <summary>
        /// Registers a delegated NET_CSMsgIsReadyForFight send that ends with EN_CAN_FIGHT. In real
        /// PVP, that first registration is removed and replaced by an identical one, so a single
        /// registration remains in both modes.
        /// </summary>
        public void LuaFight()
        {
            ReadyToFightDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(() =>
            {
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgIsReadyForFight);
            },
            null, EEventName.EN_CAN_FIGHT);
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (ReadyToFightDelegateID != -1)
                {
                    DelegateSendNetMsgManager.GetSingleton().UnRegister(ReadyToFightDelegateID);
                    ReadyToFightDelegateID = -1;
                }
                ReadyToFightDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(() =>
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgIsReadyForFight);
                },
                null, EEventName.EN_CAN_FIGHT);
            }

        }

        /// <summary>
        /// Casts the index to a formation job to find the hero. It returns false if no hero is
        /// found or the skill is on cooldown; otherwise it sends EN_ENTER_MINGJIANG to that hero.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            WuJiang minjiang = GetMyWuJiang((eFormationJob)index);
            if (minjiang == null || minjiang.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
            {
                return false;
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
            Singleton<EventManager>.GetSingleton().SendEvent(evt, minjiang.eventReceiver);
             minjiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            return true;
        }
       

        /// <summary>
        /// Setting the phase to running is what lets Update go past its early return; the fight UI,
        /// the real-PVP begin flag and energy gain are enabled together.
        /// </summary>
        private void BeingFight()
        {

            mBattlePhase = ParkourPhase.PARKOUR_RUNING;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().BeginFight(true);

            GameManager.GetSingleton().IsRealPVPFightBegin = true;
            mIsPauseEnergy = false;
        }

        /// <summary>
        /// Input events are removed first so the hero cannot act after the end. Only a call made
        /// while isJieSuan is false sends a loss or starts the win countdown, so later calls only
        /// pause energy.
        /// </summary>
        public void BattleEnd(bool win)
        {
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            if (isJieSuan == false)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().BeginFight(false);
                if (win == false)
                {
                    // Same loss payload as death and timeout: result 2 with z progress from the
                    // born position.
                    CCMsgResultDailyAct p = new CCMsgResultDailyAct();
                    p.type = DailyActivityType.E_DAT_PAOKU;
                    p.result = (uint)2;
                    p.ExParam2 = NowPosition.z-mBornPosition.z;
                    p.ExParam3 = endposition.z-mBornPosition.z;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultDailyActRegion, p);
                    isJieSuan = true;

                }
                if (win == true)
                {
                    // Starts the five-second wait that Update measures before showing results, and
                    // sends EN_NIER_CNTOUI.
                    winJieSunDaoJiShi = true;
                    Event m = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_CNTOUI);
                    Singleton<EventManager>.GetSingleton().SendEvent(m);
                    isJieSuan = true;
                }

            }
            mIsPauseEnergy = true;
        }


        /// <summary>
        /// Each frame, in order: finish modules, win countdown, result display, position tracking,
        /// fall handling and the delayed loss.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (mBattlePhase == ParkourPhase.PARKOUR_NONE)
            {
                return;
            }
            mBattleFinish.Update();
		
            // At 60 fps (about 0.0167 s per frame), timecontrol passes 5 after roughly 301 frames.
            // It is then set to -10000 and the flag is cleared, so the countdown fires once.
            if (winJieSunDaoJiShi == true)
            {
                timecontrol = timecontrol+deltaTime ;
                if (timecontrol > 5)
                {
                    canJieSuan = true;
                    timecontrol = -10000;
                    winJieSunDaoJiShi = false;
                }
            }

            // canJieSuan stays true, but both results are set to null after display, so each one
            // is shown once even if it arrives after the countdown.
            if (canJieSuan == true)
            {
                if (mInfo != null)
                {
                    if (mInfo.result == 1)
                    {
                        tf = 1;

                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYWinUI>().refresh(mInfo, DailyActivityType.E_DAT_PAOKU);


                    }
                    else
                    {
                        tf = -1;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYFailUI>().refresh(mInfo, DailyActivityType.E_DAT_PAOKU);


                    }
                    mInfo = null;
                }
                // With tf still 0 (no result shown yet), neither UI receives the record, and it is
                // dropped anyway because it is set to null below.
                if (mPoJiLuJieGuo != null)
                {
                    if (tf == 1)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYWinUI>().refresh1(mPoJiLuJieGuo);
                    }
                    else if (tf == -1)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYFailUI>().refresh1(mPoJiLuJieGuo);
                    }
                    mPoJiLuJieGuo = null;
                }
            }

            // NowPosition ends up as the position of the last WuJiang unit in the enumeration of
            // GetAroundUnit.
            foreach (var wujiang in UnitManager.GetSingleton().GetAroundUnit())
            {
                if (wujiang.Value.GetType() == UnitType.UT_WuJiang)
                {
                    NowPosition = wujiang.Value.GetPosition();
                }
            }

            foreach (var wujiang in UnitManager.GetSingleton().GetAroundUnit())
            {
                // A unit counts as fallen when its y drops more than 30 below the born y; for
                // example, born y 10 gives a threshold of -20.
                if (wujiang.Value.GetType() == UnitType.UT_WuJiang && wujiang.Value.GetPosition().y < mBornPosition.y - 30)
                {
                    NowPosition = wujiang.Value.GetPosition();
                    List<Vector3> list = FuHuoDianList;
                    // The search starts at 10000, and <= lets a later equally close point win.
                    // With no point within 10000, or an empty list, the target stays Vector3.zero.
                    float min = 10000;
                    Vector3 vv = Vector3.zero;
                    for(int i=0;i<list.Count;i++)
                    {
                        if(Vector3.Distance(list[i],NowPosition )<=min)
                        {
                            min = Vector3.Distance(list[i],NowPosition);
                            vv = list[i];                               
                        }

                    }
                    // Moves slot 0's model transform to the chosen point, then sends
                    // NET_CCMsgDailyActAddTime and plays the fall UI; isDiaoXia blocks skills
                    // until EN_PAOKUDIAOXIAOVER.
                    myWuJiang[0].GetDynamicModel().GetGameObject().transform.position = vv;

                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgDailyActAddTime);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().playDiaoXia();
                    isDiaoXia = true;
                }
            }
            // Unscaled time keeps this 1.5-second delay independent of Time.timeScale; after it,
            // BattleEnd(false) runs once and the flag is cleared.
            if(isJieShu)
            {
                yanchijieshuan = yanchijieshuan+Time.unscaledDeltaTime;
                if(yanchijieshuan>1.5f)
                {
                    BattleEnd(false);
                    isJieShu = false;
                }
                
            }
        }

    }
}
