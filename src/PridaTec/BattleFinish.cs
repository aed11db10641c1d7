/*
 * Watches the configured end-of-battle conditions each frame and, once one is met, runs the win or
 * fail wrap-up and reports the result to the server. Each condition module derives from the
 * abstract base and sets mFinish either by polling in Update (unit arrays, region monsters) or
 * from a posted event. BattleFinish keeps the modules added by RegisterFinishModule and polls them
 * in order until the first one finishes. It then runs the region's exit Lua coroutines, if any,
 * moving mExistLuaState from 1 to 2 to 3, and afterwards plays the timed win or fail sequence.
 * That sequence registers a send/receive pair with DelegateSendNetMsgManager; the reply handler
 * stores mFinishInfo and sets FinishState.FinishEnd. Destory unregisters that pair, destroys every
 * module and clears the shared Lua list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProto;

namespace PridaTec
{   
    //*-----------------BEGIN 战斗结束策划需求--------------------------------------*/
    public abstract class BattleFinishBaseMoudle
    {
        /// <summary>
        /// A subclass sets this to true once its condition holds, and nothing here resets it;
        /// BattleFinish.Update reads it right after calling the module's Update.
        /// </summary>
        public bool mFinish = false;
        /// <summary>
        /// Only the event-driven subclasses create a receiver; the base Destory just drops the
        /// reference.
        /// </summary>
        protected EventReceiver mEventReceiver;
        public PublicEnum.eFBEndType mFinishType;//结束条件类型
        protected object[] mParam;
        /// <summary>
        /// Copied from registration; it decides whether BattleFinish runs the win branch or the
        /// fail branch once this module fires.
        /// </summary>
        public bool mWin = true;
        /// <summary>
        /// Index 0 is the number of unscaled seconds, counted from the start of the win branch,
        /// before a cached server reply is applied.
        /// </summary>
        public float[] mWinDelayTime = new float[] { 3.0f };//胜利结算前延迟  秒
        /// <summary>
        /// Both entries are compared against the same running timer: with 2.0 and 4.5, normal time
        /// resumes after 2 s and the result request is registered 2.5 s later.
        /// </summary>
        public float[] mFailDelayTime = new float[] { 2.0f, 4.5f }; // 失败停顿时间秒, 结算UI前延迟时间

        public abstract void Update();
        /// <summary>
        /// param is not stored here; each subclass reads what it needs from it in its own
        /// constructor.
        /// </summary>
        public BattleFinishBaseMoudle(PublicEnum.eFBEndType finishType, bool win, object[] param)
        {
            mFinishType = finishType;
            mWin = win;
        }

        /// <summary>
        /// Subclasses that hold a receiver override this to unregister their event before calling
        /// the base.
        /// </summary>
        public virtual void Destory()
        {
            mEventReceiver = null;
        }
    }

    //己方上场武将全挂条件完成模块
    public class SelfShangChangWuJiangAllDeadFinishModule : BattleFinishBaseMoudle
    {
        /// <summary>
        /// The controller whose myWuJiang array is scanned each frame.
        /// </summary>
        private BaseController mController;
        public SelfShangChangWuJiangAllDeadFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_SelfShangChangWuJiangAllDead, win, param)
        {
            // RegisterFinishModule passes the owning controller as the only element.
            mController = param[0] as BaseController;
        }

        public override void Destory()
        {
            mController = null;
            base.Destory();
        }

        /// <summary>
        /// Called every frame by BattleFinish.Update until some module finishes.
        /// </summary>
        public override void Update()
        {
            if(AllDead())
            {
                mFinish = true;
            }
        }

        /// <summary>
        /// Null slots count as dead, so an array whose first five slots are all null returns true;
        /// one living unit in any of them returns false at once.
        /// </summary>
        public bool AllDead()
        {
            // Indexes 0 to 4, so myWuJiang needs at least five entries or the access throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 5; i++)
            {
                if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsDie)
                    return false;
            }
            return true;
        }

    }

    //阵营玩家全灭
    public class TeamDeadFinishModule : BattleFinishBaseMoudle
    {
        /// <summary>
        /// The BaseController from registration is cast here, so the team list is available only
        /// when the controller really is a BattleController.
        /// </summary>
        private BattleController mController;
        public TeamDeadFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_TeamDead, win, param)
        {
            mController = param[0] as BattleController;
        }

        public override void Destory()
        {
            mController = null;
            base.Destory();
        }

        public override void Update()
        {
            if (AllDead())
            {
                mFinish = true;
            }
        }

        /// <summary>
        /// True only when every non-null unit among the first three own slots and the whole
        /// teammate list is dead; an empty team list together with three null slots also counts as
        /// all dead.
        /// </summary>
        public bool AllDead()
        {
            for (int i = 0; i < 3; i++)
            {
                if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsDie)
                    return false;
            }

            for (int i = 0; i < mController.teamWuJiang.Count; i++)
            {
                if (mController.teamWuJiang[i] != null && !mController.teamWuJiang[i].IsDie)
                    return false;
            }
            return true;
        }
    }

    //时间到
    public class TimeOutFinishModule : BattleFinishBaseMoudle
    {
        public TimeOutFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_TimeOut, win, param)
        {
            // Nothing is polled for this condition; it finishes only when the main UI posts the
            // timeout event.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            // With both values at 2.0, the first frame past 2 s both restores normal time and
            // registers the fail request, because the two checks in BattleFinish.Update run one
            // after the other in the same frame.
            mFailDelayTime = new float[] { 2.0f, 2.0f };
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            mEventReceiver = null;
            base.Destory();
        }

        public override void Update()
        {

        }

        /// <summary>
        /// Only the timeout event name sets the flag.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT)
            {
                mFinish = true;
            }
            return false;
        }
    }

    //怪物全部死亡
    public class AllMonsterDeadFinishModule : BattleFinishBaseMoudle
    {
        /// <summary>
        /// Set from the region chosen by BattleFinish: the server-side region in team battles,
        /// otherwise the play state's region.
        /// </summary>
        private Region mRegion;
        public AllMonsterDeadFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_AllMonsterDead, win, param)
        {
            mRegion = param[0] as Region;
        }

        /// <summary>
        /// No receiver is created, so the base teardown is enough.
        /// </summary>
        public override void Destory()
        {
            base.Destory();
        }

        public override void Update()
        {
            // The region's own completion check decides when this condition is met.
            if (mRegion.isFinsh())
            {
                mFinish = true;
            }
        }
    }

    //到达目的地
    public class ReachDestinationModule : BattleFinishBaseMoudle
    {
        /// <summary>
        /// Finished only by the EN_PVE_UNIT_REACH_DEST event; Update does nothing.
        /// </summary>
        public ReachDestinationModule(bool win, object[] param) : base(PublicEnum.eFBEndType.eFBET_ReachDestination, win, param)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_PVE_UNIT_REACH_DEST);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_PVE_UNIT_REACH_DEST);
            mEventReceiver = null;
            base.Destory();
        }

        public override void Update()
        {

        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_PVE_UNIT_REACH_DEST)
            {
                mFinish = true;
            }
            return false;
        }
    }

    //指定全局怪物组全部死亡
    public class SpecifiedGKGlobalIDMonsterDeadFinishModule : BattleFinishBaseMoudle
    {
        private Region mRegion;
        /// <summary>
        /// Parsed from a comma-separated param, e.g. "101,102" becomes {101, 102}; Convert.ToInt32
        /// throws FormatException on a piece that is not a number, such as the empty piece produced
        /// by "101,".
        /// </summary>
        private int[] mRegionMonsterGKGlobalID;
        public SpecifiedGKGlobalIDMonsterDeadFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_SpecifiedGKGlobalIDMonsterDead, win, param)
        {
            mRegion = param[0] as Region;

            string[] splitStr = Convert.ToString(param[1]).Split(new char[] {','});
            mRegionMonsterGKGlobalID = new int[splitStr.Length];
            for (int i = 0; i < splitStr.Length; i++)
            {
                mRegionMonsterGKGlobalID[i] = Convert.ToInt32(splitStr[i]);
            }
        }

        public override void Destory()
        {
            base.Destory();
        }

        /// <summary>
        /// Finished when every monster in every listed group reports isFinish; a group with no
        /// monsters does not block. Example: group 101 has two finished monsters and group 102 has
        /// one unfinished, so isOver becomes false while scanning group 102.
        /// </summary>
        public override void Update()
        {
            bool isOver = true;
            for (int i = 0; i < mRegionMonsterGKGlobalID.Length; i++)
            {
                // Needed because the inner break leaves only the j loop; the flag then stops the
                // scan of the remaining groups.
                bool breakOuterLoop = false;
                List<RegionMonster> temp = mRegion.GetRegionMonsterByGKGlobalID(mRegionMonsterGKGlobalID[i]);
                for (int j = 0; j < temp.Count; j++)
                {
                    if (!temp[j].isFinish())
                    {
                        isOver = false;
                        breakOuterLoop = true;
                        break;
                    }
                }

                if (breakOuterLoop)
                {
                    break;
                }
            }

            if (isOver)
            {
                mFinish = true;
            }
        }
    }

    //击杀指定数量的怪物完成
    public class SpecifiedKillMonsterCountFinishModule : BattleFinishBaseMoudle
    {
        private Region mRegion;
        /// <summary>
        /// Target kill count, taken from param[1].
        /// </summary>
        private int mCount;
        public SpecifiedKillMonsterCountFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_NeedNumMonsterDead, win, param)
        {
            mRegion = param[0] as Region;
            mCount = Convert.ToInt32(param[1]);
        }

        public override void Destory()
        {
            base.Destory();
        }

        /// <summary>
        /// Counts the finished monsters in the whole region again on every frame. Example: mCount 5
        /// with 4 finished keeps waiting, and the fifth completes it; a count of 0 or less finishes
        /// on the first Update.
        /// </summary>
        public override void Update()
        {
            int deadCount = 0;
            for (int i = 0; i < mRegion.mAllRegionMonster.Count; i++)
            {
                if (mRegion.mAllRegionMonster[i].isFinish())
                {
                    ++deadCount;
                }
            }

            if (deadCount >= mCount)
            {
                mFinish = true;
            }
        }
        
        private bool OnEvent(Event evt)
        {
            return false;
        }
    }

    //指定全局怪物组血量比小于等于x%
    public class SpecifiedGlobalIDMonsterBloodRatioFinishModule : BattleFinishBaseMoudle
    {
        private Region mRegion;
        private int mRegionMonsterGKGlobalID;
        private float mHPRatio;
        public SpecifiedGlobalIDMonsterBloodRatioFinishModule(bool win, object[] param)
            : base(PublicEnum.eFBEndType.eFBET_SpecifiedGKGlobalIDMonsterHPRatio, win, param)
        {
            mRegion = param[0] as Region;

            // The param has the form "group|ratio", e.g. "205|0.3" gives group 205 and threshold
            // 0.3; the threshold uses whatever scale GetHPRatio returns.
            string[] splitStr = Convert.ToString(param[1]).Split(new char[] {'|'});
            mRegionMonsterGKGlobalID = Convert.ToInt32(splitStr[0]);
            mHPRatio = Convert.ToSingle(splitStr[1]);
        }

        public override void Destory()
        {
            base.Destory();
        }

        /// <summary>
        /// Only the first monster of the group is checked; an empty group or a missing mMonster
        /// keeps the condition waiting.
        /// </summary>
        public override void Update()
        {
            List<RegionMonster> temp = mRegion.GetRegionMonsterByGKGlobalID(mRegionMonsterGKGlobalID);
            if (temp.Count > 0 && temp[0].mMonster != null && temp[0].mMonster.GetHPRatio() <= mHPRatio)
            {
                mFinish = true;
            }
        }
    }

    //到达我方tbd[1]标记位置的完成条件
    public class ReachDestinationModule2 : BattleFinishBaseMoudle
    {
        /// <summary>
        /// Behaves like ReachDestinationModule but listens for EN_PVE_UNIT_REACH_DEST2.
        /// </summary>
        public ReachDestinationModule2(bool win, object[] param) : base(PublicEnum.eFBEndType.eFBET_ReachDestination2, win, param)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_PVE_UNIT_REACH_DEST2);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_PVE_UNIT_REACH_DEST2);
            mEventReceiver = null;
            base.Destory();
        }

        public override void Update()
        {

        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_PVE_UNIT_REACH_DEST2)
            {
                mFinish = true;
            }
            return false;
        }
    }
    //*-----------------END 战斗结束策划需求--------------------------------------*/
    public class BattleFinish
    {
        /// <summary>
        /// Read for IsTeam, the myWuJiang array and the battle type while choosing regions,
        /// messages and branches.
        /// </summary>
        private BaseController mController;
        private List<BattleFinishBaseMoudle> mBattleFinishBaseMoudle = new List<BattleFinishBaseMoudle>();
        /// <summary>
        /// The module that finished first; once this is non-null, no module is polled again and the
        /// finish sequence has started.
        /// </summary>
        public BattleFinishBaseMoudle mCurFinishModule;
        /// <summary>
        /// 0 means the branch's one-time start steps have not run. In the win branch, 1 means
        /// waiting out the delay and 2 means applying a cached reply. In the fail branch, 2 means
        /// waiting to send and 3 means the request is registered.
        /// </summary>
        private int mFinishStateMark = 0;
        /// <summary>
        /// Copy of the server reply caught by WinResultDelegateCatch, held until the win delay has
        /// passed.
        /// </summary>
        private Event mWinHandleCatchEvent;
        /// <summary>
        /// Seconds accumulated with unscaled delta time since the win or fail branch first ran.
        /// </summary>
        private float mDelayTimePostResult = 0;
        /// <summary>
        /// Handle returned by DelegateSendNetMsgManager.Register; -1 means nothing is registered.
        /// </summary>
        private int mMsgDelegateID = -1;
        public bool mWin = false;
        public FinishState mFinishState = FinishState.FinishNone;
        public int mStarCount;
        public int mExistLuaState = 1;//1 执行Lua 2 等待Lua 3 Lua完毕
        public object mFinishInfo = null;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// The same list object as the play state's Region.mExistLuaFunName, so clearing it in
        /// Destory also empties the region's list.
        /// </summary>
        private List<CoroutineData> mExistLuaFunName;
        private CoroutineQueue mExistLuaQueue;

        public BattleFinish(BaseController controller)
        {
            mController = controller;
            mEventReceiver = new EventReceiver(OnEvent);
            // The current game state is cast to PlayState, so constructing this outside a
            // PlayState throws InvalidCastException.
            mExistLuaFunName = ((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).Region.mExistLuaFunName;
        }

        public void Destory()
        {
            // Drops any pending send/receive registration so no reply handler runs on this
            // instance after teardown.
            if (-1 != mMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mMsgDelegateID);
                mMsgDelegateID = -1;
            }

            for (int i = 0; i < mBattleFinishBaseMoudle.Count;++i )
            {
                mBattleFinishBaseMoudle[i].Destory();
            }
            mBattleFinishBaseMoudle.Clear();

            mCurFinishModule = null;
            mController = null;
            mFinishInfo = null;

            if (mWinHandleCatchEvent != null)
            {
                mWinHandleCatchEvent.Reset();
                mWinHandleCatchEvent = null;
            }
            // Clears the list shared with the region, not a copy.
            mExistLuaFunName.Clear();
            mExistLuaQueue = null;
        }

        //策划需求战斗结束条件
        public void RegisterFinishModule(PublicEnum.eFBEndType type, bool win, string param)
        {
            // The three monster-group conditions receive the raw param string as the second
            // element, and every region-based case uses the server region when IsTeam is set. A
            // type with no case adds nothing.
            switch (type)
            {
                case PublicEnum.eFBEndType.eFBET_SelfShangChangWuJiangAllDead:
                    // The controller itself is passed; TeamDeadFinishModule later casts it to
                    // BattleController.
                    mBattleFinishBaseMoudle.Add(new SelfShangChangWuJiangAllDeadFinishModule(win, new object[] { mController}));
                    break;
                case PublicEnum.eFBEndType.eFBET_TeamDead:
                    mBattleFinishBaseMoudle.Add(new TeamDeadFinishModule(win, new object[]{ mController}));
                    break;
                case PublicEnum.eFBEndType.eFBET_TimeOut:
                    mBattleFinishBaseMoudle.Add(new TimeOutFinishModule(win, null));
                    break;
                case PublicEnum.eFBEndType.eFBET_AllMonsterDead:
                    mBattleFinishBaseMoudle.Add(new AllMonsterDeadFinishModule(win, 
                        new object[] {mController.IsTeam ? Singleton<RegionServerManager>.GetSingleton().mRegion : ((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).Region }));
                    break;
                case PublicEnum.eFBEndType.eFBET_ReachDestination:
                    mBattleFinishBaseMoudle.Add(new ReachDestinationModule(win, null));
                    break;
                case PublicEnum.eFBEndType.eFBET_SpecifiedGKGlobalIDMonsterDead:
                    mBattleFinishBaseMoudle.Add(new SpecifiedGKGlobalIDMonsterDeadFinishModule(win,
                        new object[2] { mController.IsTeam ? Singleton<RegionServerManager>.GetSingleton().mRegion : ((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).Region, param }));
                    break;
                case PublicEnum.eFBEndType.eFBET_NeedNumMonsterDead:
                    mBattleFinishBaseMoudle.Add(new SpecifiedKillMonsterCountFinishModule(win,
                        new object[2] { mController.IsTeam ? Singleton<RegionServerManager>.GetSingleton().mRegion : ((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).Region, param }));
                    break;
                case PublicEnum.eFBEndType.eFBET_SpecifiedGKGlobalIDMonsterHPRatio:
                    mBattleFinishBaseMoudle.Add(new SpecifiedGlobalIDMonsterBloodRatioFinishModule(win,
                        new object[2] { mController.IsTeam ? Singleton<RegionServerManager>.GetSingleton().mRegion : ((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).Region, param }));
                    break;
                case PublicEnum.eFBEndType.eFBET_ReachDestination2:
                    mBattleFinishBaseMoudle.Add(new ReachDestinationModule2(win, null));
                    break;
            }
        }

        /// <summary>
        /// Runs in three stages: poll the modules until one finishes, start the exit Lua queue
        /// once, then run the win or fail sequence every frame after the Lua stage reaches 3.
        /// </summary>
        public void Update()
        {
            //*-----------------BEGIN 战斗结束策划需求--------------------------------------*/
            if (mCurFinishModule == null)
            {
                // Modules are polled in registration order, so if several become finished in the
                // same frame, the earliest registered one decides win or fail.
                for (int i = 0; i < mBattleFinishBaseMoudle.Count; i++)
                {
                    mBattleFinishBaseMoudle[i].Update();
                    if (mBattleFinishBaseMoudle[i].mFinish)
                    {
                        mCurFinishModule = mBattleFinishBaseMoudle[i];
                        mWin = mCurFinishModule.mWin;
                        mFinishState = FinishState.FinishBegin;//判定战斗需要结算了，但是还有LUA脚本没走

                        Singleton<GuideManager>.GetSingleton().ForceCloseAllGuide();

                        // With no exit Lua functions, the waiting stage is skipped and the finish
                        // sequence starts on this same frame.
                        if (mExistLuaFunName.Count == 0)
                        {
                            //没有Lua， 直接走结算流程 跳过2
                            mExistLuaState = 3;
                        }

                        // The pre-finish event is posted here and again when the Lua queue starts,
                        // so listeners can receive it twice.
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_FinishModule_Done));
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pre_Finish));
                        break;
                    }
                }
            }

            // Runs once, because mExistLuaState leaves 1 at once. The queue gets mEventReceiver,
            // so its completion event comes back to OnEvent, which sets the state to 3.
            if (mCurFinishModule != null && mExistLuaFunName.Count > 0 && mExistLuaState == 1)
            {
                mExistLuaState = 2;//进入等待期
                mExistLuaQueue = new CoroutineQueue(mEventReceiver);
                Queue<CoroutineData> coroutineDataQueue = new Queue<CoroutineData>();
                // Every entry of the shared list is copied into a fresh queue, in list order.
                for(int i = 0; i < mExistLuaFunName.Count; i++) 
                {
                    coroutineDataQueue.Enqueue(mExistLuaFunName[i]);
                }
                
                mExistLuaQueue.Push(coroutineDataQueue);
                mExistLuaQueue.Go();
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pre_Finish));
            }

            // Runs every frame from here on; the win and fail branches step forward through
            // mFinishStateMark and the unscaled timer.
            if (mCurFinishModule != null && mExistLuaState == 3)
            {
                if (mCurFinishModule.mWin)
                {
                    //1、胜利停顿时间  2、走成功的消息 3、结算UI
                    if (mFinishStateMark == 0)
                    {
                        ClearBattleState();

                        Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                        
                        // The victory music and EN_VICTORY_CMD are skipped only for the new-user
                        // FB region type.
                        if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType != PublicEnum.ERegionType.ERT_NEWUSER_FB)
                        {
                            Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Victory_01", 1.0f, false, 1.0f);
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_VICTORY_CMD));
                        }

                        // In parkour battles the units are paused and the parkour controller ends
                        // the run as a win.
                        if(mController.GetType() == BattleType.BTTYPE_PARKOUR)
                        {
                            //暂停对象
                            Event evt_pause = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                            evt_pause.AddParam("Pause", true);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt_pause);

                            (mController as ParkourController).BattleEnd(true);
                        }

                        Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();

                        // Removes any earlier registration first, so only one send/receive pair is
                        // active.
                        if (-1 != mMsgDelegateID)
                        {
                            Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mMsgDelegateID);
                            mMsgDelegateID = -1;
                        }
                        // The event to wait for is the team result in team battles, the trial
                        // result in ETR_SHI_LIAN regions and the FB result otherwise. The catch
                        // handler only stores the reply; it is applied after the win delay.
                        mMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(WinHandDelegate, WinResultDelegateCatch,
                                                                                                      mController.IsTeam ? EEventName.EN_Client_Notice_Team_Result : Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN ? EEventName.EN_Client_Notice_Result_ShiLian : EEventName.EN_Client_Notice_FB_Result);

                        // In the new-user FB, an extra first-FB message is sent and the finish
                        // state is set to the end here, without waiting for a reply.
                        if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ERT_NEWUSER_FB)
                        {
                            MsgInt msg = new MsgInt();
                            msg.value = 1000;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2S_FirstFB_Result, msg, ENetSession.ENS_C2S);
                            mFinishState = FinishState.FinishEnd;
                        }

                        mFinishStateMark = 1;
                    }

                    // Unscaled time keeps the delay in real seconds whatever the time scale is.
                    mDelayTimePostResult += Time.unscaledDeltaTime;

                    // With the default 3.0, the mark moves to 2 on the first frame past 3 s.
                    if (mDelayTimePostResult > mCurFinishModule.mWinDelayTime[0] && mFinishStateMark == 1)
                    {
                        mFinishStateMark = 2;
                    }

                    // Checked every frame at mark 2; a reply cached before or after the delay is
                    // applied on the first frame it is present and then discarded.
                    if (mFinishStateMark == 2)
                    {
                        if (mWinHandleCatchEvent != null)
                        {
                            WinResultDelegate(mWinHandleCatchEvent);
                            if (mWinHandleCatchEvent != null)
                            {
                                mWinHandleCatchEvent.Reset();
                                mWinHandleCatchEvent = null;
                            }
                        }
                    }
                }
                else
                {
                    // Fail start steps, run once: clear the battle state, play the fail music,
                    // pause parkour runs and update their UI, then slow time to 0.1.
                    if (mFinishStateMark == 0)
                    {
                        ClearBattleState();

                        Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                        Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/Fail_01", 1.0f, false, 1.0f);

                        if (mController.GetType() == BattleType.BTTYPE_PARKOUR)
                        {
                            //暂停对象
                            Event evt_pause = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                            evt_pause.AddParam("Pause", true);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt_pause);

                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().BeginFight(false);
                        }

                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.1f, true);
                        mFinishStateMark = 1;
                    }

                    mDelayTimePostResult += Time.unscaledDeltaTime;

                    // After mFailDelayTime[0] seconds, normal time scale 1.0 is restored.
                    if (mDelayTimePostResult > mCurFinishModule.mFailDelayTime[0] && mFinishStateMark == 1)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f);
                        mFinishStateMark = 2;
                    }

                    // After mFailDelayTime[1] seconds, the fail request is registered; unlike the
                    // win branch, its reply handler applies the result directly. Mark 3 keeps this
                    // from running again.
                    if (mDelayTimePostResult > mCurFinishModule.mFailDelayTime[1] && mFinishStateMark == 2)
                    {
                        if (-1 != mMsgDelegateID)
                        {
                            Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mMsgDelegateID);
                            mMsgDelegateID = -1;
                        }
                        mMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(FailHandDelegate, FailResultDelegate,
                                                                                                      mController.IsTeam ? EEventName.EN_Client_Notice_Team_Result : Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN ? EEventName.EN_Client_Notice_Result_ShiLian : EEventName.EN_Client_Notice_FB_Result);
                        mFinishStateMark = 3;
                    }
                }
            }//*-----------------END 战斗结束策划需求--------------------------------------*/
        }

        /// <summary>
        /// Builds and sends the win report. A non-team parkour battle sends nothing; a trial sends
        /// an act message with is_win set; other single-player battles send the finish type and a
        /// star count; team battles send a team result.
        /// </summary>
        private void WinHandDelegate()
        {
            //*-----------------BEGIN 战斗结束策划需求--------------------------------------*/
            if (!mController.IsTeam)
            {
                if (mController.GetType() == BattleType.BTTYPE_PARKOUR) { return; }

                if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
                {
                    MsgActProtos actMsg = new MsgActProtos();
                    actMsg.act_type = eActType.AT_SHI_LIAN;
                    actMsg.shi_lian = new MsgShiLianClientProto();
                    actMsg.shi_lian.level_id = ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;
                    actMsg.shi_lian.shi_lian_result = new MsgShiLianResult();
                    actMsg.shi_lian.shi_lian_result.is_exit = false;
                    actMsg.shi_lian.shi_lian_result.is_win = true;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, actMsg, ENetSession.ENS_C2S);
                }
                else
                {
                    // Counts dead units across the whole array; null slots are not counted.
                    int deadCount = 0;
                    for (int i = 0; i < mController.myWuJiang.Length; i++)
                    {
                        if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsDie)
                        {
                            deadCount++;
                        }
                    }

                    CCMsgResultFB winMsg = new CCMsgResultFB();
                    winMsg.result = (int)mCurFinishModule.mFinishType;
                    // 0 dead gives 3 stars, 1 dead gives 2, and 2 or more give 1, so the value
                    // never falls below 1.
                    winMsg.starCount = Math.Max(1, 3 - deadCount);//根据策划需求修改
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultFB, winMsg, ENetSession.ENS_C2S);
                }
            }
            else
            {
                MsgActResult teamWinMsg = new MsgActResult();
                teamWinMsg.teamresult = new MsgTeamResult();
                // The winning finish type's numeric value is sent as the win field; the fail
                // report sends 0 in the same field.
                teamWinMsg.teamresult.win = (uint)mCurFinishModule.mFinishType;
                teamWinMsg.pl_guids.Add((uint)PlayState.mainPlayer.Attribute.mGuid);
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_MSG_RESULT, teamWinMsg, ENetSession.ENS_C2S);
            }
            /*-----------------END 战斗结束策划需求--------------------------------------*/
        }

        /// <summary>
        /// Copies the name and every parameter into a new Event owned by this class; Update later
        /// applies that copy and resets it.
        /// </summary>
        private bool WinResultDelegateCatch(Event evt)
        {
            mWinHandleCatchEvent = new Event(evt.GetName());
            foreach(KeyValuePair<int, object> var in evt.GetParamList())
            {
                mWinHandleCatchEvent.paramList[var.Key] = var.Value;
            }
            return true;
        }

        /// <summary>
        /// Applies the server's win reply. In team battles only the final two steps run: storing
        /// info and marking the finish as ended.
        /// </summary>
        private bool WinResultDelegate(Event evt)
        {
            if (!mController.IsTeam)
            {
                //*-----------------BEGIN 战斗结束策划需求1--------------------------------------*/
                if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
                {
                    // Only EN_Battle_ActProto replies are processed on the trial path.
                    if (evt.GetName() == EEventName.EN_Battle_ActProto)
                    {
                        var info = evt.GetParam("info") as MsgActProtos;
                        if (info.act_type == eActType.AT_SHI_LIAN && info.shi_lian.shi_lian_result != null && info.shi_lian.shi_lian_result.is_exit == false && info.shi_lian.shi_lian_result.is_win)
                        {
                            PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.new_level = info.shi_lian.shi_lian_result.new_level_data;
                            // Level numbers are treated as 1-based. Example: level 3 with 2
                            // entries appends a third entry, while level 3 with 5 entries replaces
                            // index 2.
                            if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Count > ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel - 1)
                            {
                                PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data[ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel - 1] = info.shi_lian.shi_lian_result.pass_level_data;
                            }
                            else
                            {
                                PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.level_data.Add(info.shi_lian.shi_lian_result.pass_level_data);
                            }

                            // The cleared level's pass list is reset to only the main player; if
                            // the list has no entry for this level, nothing changes.
                            if (PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data.Count > ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel - 1)
                            {
                                PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel - 1].pass_player_guid.Clear();
                                PlayState.mainPlayer.mCompleteMember.mMsgShiLianPlayerData.act_data.level_data[ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel - 1].pass_player_guid.Add((uint)PlayState.mainPlayer.Attribute.mGuid);
                            }
                        }
                    }
                }
                else
                {
                    CCMsgResultFB resultMsg = evt.GetParam("CCMsgResultFB") as CCMsgResultFB;
                    // The star count comes from the server reply, not from the value the client
                    // sent.
                    mStarCount = resultMsg.starCount;

                    int levelID = ChapterGuanKaControl.GetGlobalSelectedRegionLevelID();
                    int regionID = ChapterGuanKaControl.GetGlobalSelectedRegionID();
                    // A first clear records the stars and reports ThroughLevel; later clears only
                    // raise the stored stars. Example: stored 2 and new 3 gives 3, while new 1
                    // leaves 2.
                    if (!PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(levelID))
                    {
                        PlayState.mainPlayer.Attribute.mFBStarList[levelID] = new FBStarInfo(levelID, mStarCount);
                        GameStatistics.ThroughLevel(regionID);
                    }
                    else if (PlayState.mainPlayer.Attribute.mFBStarList[levelID].Stars < mStarCount)
                    {
                        PlayState.mainPlayer.Attribute.mFBStarList[levelID].Stars = mStarCount;
                    }

                    // The furthest cleared region per difficulty only ever increases.
                    if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
                    {
                        if (regionID > PlayState.mainPlayer.Attribute.LastMainFBNormal)
                        {
                            PlayState.mainPlayer.Attribute.LastMainFBNormal = regionID;
                        }
                    }
                    else if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET)
                    {
                        if (regionID > PlayState.mainPlayer.Attribute.LastMainFBDifficult)
                        {
                            PlayState.mainPlayer.Attribute.LastMainFBDifficult = regionID;
                        }
                    }
                }
                //*-----------------END 战斗结束策划需求--------------------------------------*/
            }

            mFinishInfo = evt.GetParam("info");//info对于普通副本 是我方获得的物品， 对于实例副本是 ExampleRegionResult 对于试炼是MsgShiLianPlayerData
            mFinishState = FinishState.FinishEnd;

            return true;
        }

        /// <summary>
        /// Sends the fail report. A non-team parkour battle sends nothing; otherwise the message
        /// follows the same trial, single-player and team split as the win report.
        /// </summary>
        private void FailHandDelegate()
        {
            //*-----------------BEGIN 战斗结束策划需求2--------------------------------------*/
            if (!mController.IsTeam)
            {
                if (mController.GetType() == BattleType.BTTYPE_PARKOUR) { return; }

                if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
                {
                    MsgActProtos actMsg = new MsgActProtos();
                    actMsg.act_type = eActType.AT_SHI_LIAN;
                    actMsg.shi_lian = new MsgShiLianClientProto();
                    actMsg.shi_lian.level_id = ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;
                    actMsg.shi_lian.shi_lian_result = new MsgShiLianResult();
                    actMsg.shi_lian.shi_lian_result.is_exit = false;
                    actMsg.shi_lian.shi_lian_result.is_win = false;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, actMsg, ENetSession.ENS_C2S);
                }
                else
                {
                    CCMsgResultFB resultMsg = new CCMsgResultFB();
                    resultMsg.result = 0;//客户端执行 所有规则都不满足 则判定为失败 且客户端永远不会收到策划需求成功的动作
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultFB, resultMsg, ENetSession.ENS_C2S);
                }
            }
            else
            {
                MsgActResult FailMsg = new MsgActResult();
                FailMsg.teamresult = new MsgTeamResult();
                FailMsg.teamresult.win = 0;
                FailMsg.pl_guids.Add((uint)PlayState.mainPlayer.Attribute.mGuid);
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_MSG_RESULT, FailMsg, ENetSession.ENS_C2S);
            }
            //*-----------------END 战斗结束策划需求2--------------------------------------*/
        }

        /// <summary>
        /// Applies the server's fail reply. For a trial, the level's used-attempt count is updated
        /// whenever the result is not an exit, win or loss.
        /// </summary>
        private bool FailResultDelegate(Event evt)
        {
            if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ETR_SHI_LIAN)
            {
                if (evt.GetName() == EEventName.EN_Battle_ActProto)
                {
                    var info = evt.GetParam("info") as MsgActProtos;
                    if (info.act_type == eActType.AT_SHI_LIAN && info.shi_lian.shi_lian_result != null && info.shi_lian.shi_lian_result.is_exit == false)
                    {
                        ShiLianMainUI.GetLevelPlayerData(info.shi_lian.level_id).already_change_cnt = info.shi_lian.shi_lian_result.use_cnt;
                    }
                }
            }

            mFinishInfo = evt.GetParam("info");//info对于普通副本 是我方获得的物品， 对于实例副本是 ExampleRegionResult 对于试炼是MsgShiLianPlayerData
            mFinishState = FinishState.FinishEnd;

            return true;
        }

        /// <summary>
        /// Announces the end of the battle with the win flag, then stops monster AI, buffs, unit
        /// voices and unit AI, and closes the guide UI.
        /// </summary>
        public void ClearBattleState()
        {
            Event evnt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Finsh);
            evnt.AddParam("Win", mWin);
            Singleton<EventManager>.GetSingleton().PostEvent(evnt);

            Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE));//关闭怪物AI
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLEAR_BUFF_CMD));
            Singleton<RoleVoiceManager>.GetSingleton().StopWuJiangVoice();
            Singleton<UnitManager>.GetSingleton().StopAllAI();
            GuideUI.Instance().Close(true, true);
        }

        /// <summary>
        /// Moves the Lua stage to 3 when a coroutine queue reports it has finished.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_COROUTINE_QUEUE_FINISH)
            {
                // Only this instance's queue counts; finish events from other coroutine queues are
                // ignored by comparing InstanceID.
                if (Convert.ToInt32(evt.GetParam("InstanceID")) == mExistLuaQueue.InstanceID)
                {
                    mExistLuaState = 3;
                }
            } 
            return true;
        }
    }
}
