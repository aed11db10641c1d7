/*
 * Holds the runtime tree that Region.LoadCfg builds. Area owns one RegionDifficulty per level,
 * which owns monster, chest and object waves; each wave owns its monsters and positions, and every
 * child keeps a link to its parent. Area, RegionDifficulty and MonsterWave step through
 * RegionState values (INIT, optional hook states, ENTER, EXIST), driven top-down from
 * Region.update one transition per call. Enter and exit Lua hooks run through CoroutineQueue,
 * whose finish event completes the move to ENTER or EXIST. Infinite monster waves rebuild batches
 * from templates, asking the server for IDs in real-PVP matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A chest entry from a BaoXiangExWave: an ID and name from the file, and one BaoXiangPos per
    /// ObjectPos child.
    /// </summary>
    public class BaoXiang
    {
        public int id;
        public BaoXiangWave mParentRegionBaoXiang;
        public string name = "";
        public List<BaoXiangPos> mBaoXiangPos = new List<BaoXiangPos>();

        public BaoXiang(BaoXiangWave baoxiangWave)
        {
            this.mParentRegionBaoXiang= baoxiangWave;
        }
    }

    /// <summary>
    /// A flag position from DuoQiList; Radius keeps 1 when the file gives none.
    /// </summary>
    public class FlagPosition
    {
        public int id;
        public int type;
        public Vector3 pos = Vector3.zero;
        public float Radius = 1.0f;
    }


    /// <summary>
    /// Object groups of one difficulty; init does nothing, and unInit only drops the parent link.
    /// </summary>
    public class ObjectWave
    {
        public RegionDifficulty mParentRegionDifficulty;

        public List<Objects> mObjects = new List<Objects>();

        public ObjectWave(RegionDifficulty regionDifficult)
        {
            mParentRegionDifficulty = regionDifficult;
        }

        public void init()
        {

        }

        public void unInit()
        {
  
            mParentRegionDifficulty = null;
        }

        bool OnEvent(Event evt)
        {
            return true;
        }
    }

    /// <summary>
    /// One named object with a count and its placement positions.
    /// </summary>
    public class Objects
    {
        public int num;
        public ObjectWave mParentObjectWave;
        public string name = "";
        public List<ObjectsPos> mObjectsPos = new List<ObjectsPos>();

        public Objects(ObjectWave mObjectWave)
        {
            this.mParentObjectWave = mObjectWave;
        }

        public void init()
        {

        }

        public void unInit()
        {

        }

        bool OnEvent(Event evt)
        {
            return true;
        }
    }

    public class ObjectsPos
    {
        public Vector3 pos = Vector3.zero;
        public float yaw;
        public Objects mParentObjects;

        public ObjectsPos(Objects mObjects)
        {
            this.mParentObjects = mObjects;
        }
    }


    /// <summary>
    /// One monster wave. It waits mDelayTime, runs its enter hooks and enters every monster, then
    /// exits through its exit hooks once all monsters finish. Infinite waves refill from templates
    /// before finishing.
    /// </summary>
    public class MonsterWave
    {
        public RegionDifficulty mParentRegionDifficulty;
        public int mMonsterWaveId;
        /// <summary>
        /// Seconds between the wave becoming DelayEnter and its enter hooks starting.
        /// </summary>
        public float mDelayTime = 0.0f;
        /// <summary>
        /// Time accumulated toward mDelayTime; once mDelayValidFinish is set, counting stops.
        /// </summary>
        public float mDelyaValidDeltaTime = 0.0f;
        public bool mDelayValidFinish = false;
        /// <summary>
        /// First-batch monsters kept as templates for infinite batches; each later batch has one
        /// monster per template.
        /// </summary>
        public List<RegionMonster> mTemplateRegionMonster = new List<RegionMonster>();
        public List<RegionMonster> mRegionMonsters = new List<RegionMonster>();
        public RegionState State { get { return mState; } }
        public bool mInfinite;
        /// <summary>
        /// Cap on refills: they happen while the monster count is below this value times the
        /// template count, so 3 templates and 4 give up to 12 monsters. Setting it to 0 stops
        /// refilling.
        /// </summary>
        public int mInfiniteTotalWaveCount = 1;
        public float mInfiniteIntervalTime;
        /// <summary>
        /// Set after a batch is created; the batch enters once mInfiniteDeltaTime exceeds
        /// mInfiniteIntervalTime.
        /// </summary>
        public bool mInfiniteIntervalEnable;
        public float mInfiniteDeltaTime;
       
        /// <summary>
        /// Set when the cap is reached; until then, isFinish(true) stays false for infinite waves.
        /// </summary>
        bool mInfiniteFinish = false;
        /// <summary>
        /// Handle of the pending create request registered with DelegateSendNetMsgManager, or -1
        /// when none. At most one request is outstanding.
        /// </summary>
        public int mCreateMonsterFromClientMsg = -1;
        /// <summary>
        /// Tag sent with the create request and compared with the reply's client_guid.
        /// </summary>
        private string mCreateMonsterFromClientMsgGUID = "";
        /// <summary>
        /// Handle of the pending kill request, or -1 when none.
        /// </summary>
        public int mOperateCurMonstersToFinishMsg = -1;
        //准备阶段钩子
        public List<CoroutineData> mEnterLuaFunName = new List<CoroutineData>();
        //结束阶段钩子
        public List<CoroutineData> mExistLuaFunName = new List<CoroutineData>();
        CoroutineQueue mEnterLuaQueue;
        CoroutineQueue mExistLuaQueue;
        RegionState mState;
        EventReceiver mEventReceiver;

        public MonsterWave(RegionDifficulty regionDifficult)
        {
            mParentRegionDifficulty = regionDifficult;
        }

        /// <summary>
        /// Both coroutine queues share this wave's receiver, and OnEvent tells their finish events
        /// apart by InstanceID. Monsters are initialised here but entered later.
        /// </summary>
        public void init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_CCMsgKillMonsterFromClient_Ret);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
			mEventReceiver.RegisterEvent(EEventName.EN_REGIONWAVE_INFINITE_STOP);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_FinishModule_Done);
            mEnterLuaQueue = new CoroutineQueue(mEventReceiver);
            mExistLuaQueue = new CoroutineQueue(mEventReceiver);
            for (int i = 0; i < mRegionMonsters.Count; ++i)
                mRegionMonsters[i].init();
            mState = RegionState.INIT;
        }

        /// <summary>
        /// Uninitialises and drops every monster and template, removes event handlers and clears
        /// hooks; the parent and receiver links become null.
        /// </summary>
        public void unInit()
        {
            mTemplateRegionMonster.Clear();
            mTemplateRegionMonster = null;

            for (int i = 0; i < mRegionMonsters.Count; ++i)
                mRegionMonsters[i].unInit();
            mRegionMonsters.Clear();
            mState = RegionState.UNINIT;
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_CCMsgKillMonsterFromClient_Ret);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
			mEventReceiver.UnregisterEvent(EEventName.EN_REGIONWAVE_INFINITE_STOP);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_FinishModule_Done);
            mEventReceiver = null;
            mParentRegionDifficulty = null;
            mEnterLuaFunName.Clear();
            mExistLuaFunName.Clear();
            mEnterLuaQueue = null;
            mExistLuaQueue = null;
        }

        /// <summary>
        /// On the client side, posts EN_REGIONWAVE_ENTER with the delay truncated to whole seconds,
        /// so 2.7 becomes 2. The wave then waits in DelayEnter while update counts the delay.
        /// </summary>
        public void enter()
        {
            if (!mParentRegionDifficulty.mParentArea.mRegion.mSycServer)
            {
                Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONWAVE_ENTER);
                evt_.AddParam("AreaID", mParentRegionDifficulty.mParentArea.mId);
                evt_.AddParam("DelayTime", (int)mDelayTime);
                Singleton<EventManager>.GetSingleton().PostEvent(evt_); // 延迟通知
            }
            mState = RegionState.DelayEnter;
        }

        /// <summary>
        /// Without force, configured exit hooks run first and RealExist follows when their queue
        /// finishes. With force, or with no hooks, the wave exits at once.
        /// </summary>
        public void exist(bool force = false)
        {
            if (!force)
            {
                if (mExistLuaFunName.Count > 0)
                {
                    Queue<CoroutineData> queue = new Queue<CoroutineData>();
                    for (int i = 0; i < mExistLuaFunName.Count; i++)
                    {
                        queue.Enqueue(mExistLuaFunName[i]);
                    }
                    mState = RegionState.HOOKEXIST;
                    mExistLuaQueue.Push(queue);
                    mExistLuaQueue.Go();
                }
                else
                {
                    RealExist();
                }
            }
            else
            {
                RealExist();
            }
        }

        /// <summary>
        /// Enters every monster currently in the wave, including any added since init.
        /// </summary>
        public void RealEnter()
        {
            //把配置表里的编号wave的怪全创建
            for (int i = 0; i < mRegionMonsters.Count; ++i)
                mRegionMonsters[i].enter();
            mState = RegionState.ENTER;
        }

        /// <summary>
        /// Marks the wave EXIST before forcing out monsters still in ENTER. On the client side it
        /// posts EN_REGIONWAVE_EXIT, and it unregisters any pending create or kill request.
        /// </summary>
        public void RealExist()
        {
            mState = RegionState.EXIST;
            for (int i = 0; i < mRegionMonsters.Count; ++i)
            {
                if (RegionState.ENTER == mRegionMonsters[i].State)
                    mRegionMonsters[i].forceExist();
            }

            if (!mParentRegionDifficulty.mParentArea.mRegion.mSycServer)
            {
                //发出通知销毁所有npc
                Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONWAVE_EXIT);
                evt_.AddParam("AreaID", mParentRegionDifficulty.mParentArea.mId);
                Singleton<EventManager>.GetSingleton().PostEvent(evt_);
            }

            if (-1 != mCreateMonsterFromClientMsg)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mCreateMonsterFromClientMsg);
                mCreateMonsterFromClientMsg = -1;
            }

            if (-1 != mOperateCurMonstersToFinishMsg)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mOperateCurMonstersToFinishMsg);
                mOperateCurMonstersToFinishMsg = -1;
            }
        }

        /// <summary>
        /// Called by RegionDifficulty in DelayEnter and ENTER. The delay uses Time.deltaTime, not
        /// fDeltaTime, and the &gt;= test makes a zero delay fire on the first call.
        /// </summary>
        public void update(float fDeltaTime)
        {
            if (mState == RegionState.DelayEnter && !mDelayValidFinish)
            {
                if (mDelyaValidDeltaTime >= mDelayTime)
                {
                    mDelayValidFinish = true;
                    Queue<CoroutineData> queue = new Queue<CoroutineData>();
                    for (int i = 0; i < mEnterLuaFunName.Count; i++)
                    {
                        queue.Enqueue(mEnterLuaFunName[i]);
                    }
                    mEnterLuaQueue.Push(queue);
                    mEnterLuaQueue.Go();
                    // With no enter hooks, the state stays DelayEnter; RealEnter then runs from
                    // OnEvent when the enter queue reports it has finished.
                    if (mEnterLuaFunName.Count > 0)
                    {
                        mState = RegionState.HOOKENTER;
                    }
                }
                else
                {
                    mDelyaValidDeltaTime += Time.deltaTime;
                }
            }
            if (RegionState.ENTER != mState)
                return;

            // Dead monsters still in ENTER are exited, and unfinished monsters are updated except
            // in outdoor regions.
            for (int i = 0; i < mRegionMonsters.Count; ++i)
            {
                if (mRegionMonsters[i].IsDead && RegionState.ENTER == mRegionMonsters[i].State)
                    mRegionMonsters[i].exist(false);
                var regionType = Region.getRegionType(PlayState.regionResId);
                if (!mRegionMonsters[i].isFinish() && regionType != PublicEnum.ERegionType.ETR_OUTDOOR)
                {
                    mRegionMonsters[i].update(fDeltaTime);
                }
            }

            // 进入 第一波怪开始启动无限刷怪
            if (mInfinite)
            {
                // isFinish(false) ignores the cap, so a refill starts as soon as the current
                // monsters have all finished. New IDs continue the index: area 1, level 1, wave 2
                // with 3 monsters and 3 templates gives indexes 4 to 6, the first being
                // 11,020,004.
                if (isFinish(false)) {
                    if (mRegionMonsters.Count < mInfiniteTotalWaveCount * mTemplateRegionMonster.Count) {
                        if (GameManager.GetSingleton().IsServerRealPVP) {
                            if (-1 == mCreateMonsterFromClientMsg) {
                                NetProto.MsgCreateMonsterFromClient msg = new NetProto.MsgCreateMonsterFromClient();
                                // One request item per template; user_data carries the template's
                                // sync ID, and the reply's user_data values are passed on as the
                                // copy-from IDs.
                                for (int i = 0; i < mTemplateRegionMonster.Count; ++i) {
                                    var msgItem = new NetProto.MsgCreateMonsterFromClientItem();
                                    msgItem.monster_id = Region.GenerateSycServerID(mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId, mRegionMonsters.Count + i + 1);
                                    msgItem.monster_ori_name = mTemplateRegionMonster[i].mOriName;
                                    msgItem.can_be_killed = mTemplateRegionMonster[i].mCanBeKill;
									msgItem.mainplayerteam =  mTemplateRegionMonster[i].mMainPlayerTeam ;

                                    msgItem.user_data = mTemplateRegionMonster[i].mSycServerID;
                                    msg.monster_list.Add(msgItem);
                                }
                                // The GUID has the form area_level_wave_count, such as 1_1_2_3. A
                                // reply is used only when both its MsgID and client_guid match.
                                mCreateMonsterFromClientMsgGUID = string.Format("{0}_{1}_{2}_{3}", mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId, mRegionMonsters.Count);
                                // The send delegate copies the GUID into the message at send time.
                                // The reply handler returns true only when it consumed the reply.
                                mCreateMonsterFromClientMsg = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate {
                                    msg.client_guid = mCreateMonsterFromClientMsgGUID;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgCreateMonsterFromClient, msg, ENetSession.ENS_C2S);
                                }, delegate(Event _evt) {
                                    if (Convert.ToInt32(_evt.GetParam("MsgID")) == mCreateMonsterFromClientMsg) {
                                        NetProto.MsgCreateMonsterFromClient info = _evt.GetParam("info") as NetProto.MsgCreateMonsterFromClient;
                                        if (info.client_guid == mCreateMonsterFromClientMsgGUID) {
                                            var sycServerID = new List<int>();
                                            var copyFromSycServerID = new List<int>();
                                            for (int i = 0; i < info.monster_list.Count; ++i) {
                                                var monsterInfo = info.monster_list[i];
                                                sycServerID.Add(monsterInfo.monster_id);
                                                copyFromSycServerID.Add(monsterInfo.user_data);
                                                // Fighter GUIDs are stored per sync ID so that later
                                                // kill requests can name these monsters.
                                                Singleton<RegionServerManager>.GetSingleton().mMonsterFighterGuidList[monsterInfo.monster_id] = monsterInfo.fighter_guid;
                                            }
                                            CreateInfiniteMonster(sycServerID, copyFromSycServerID);
                                            Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mCreateMonsterFromClientMsg);
                                            mCreateMonsterFromClientMsg = -1;
                                            mCreateMonsterFromClientMsgGUID = "";
                                            return true;
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                }, EEventName.EN_CreateMonsterFromClient);
                            }
                        } else {
                            var sycServerID = new List<int>();
                            var copyFromSycServerID = new List<int>();
                            for (int i = 0; i < mTemplateRegionMonster.Count; ++i) {
                                sycServerID.Add(Region.GenerateSycServerID(mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId, mRegionMonsters.Count + i + 1));
                                copyFromSycServerID.Add(mTemplateRegionMonster[i].mSycServerID);
                            }
                            CreateInfiniteMonster(sycServerID, copyFromSycServerID);
                        }
                    } else {
                        // No refill remains below the cap, so the wave may now finish.
                        mInfiniteFinish = true;
                    }
                }

                // After the interval, monsters still in INIT are entered, walking back from the
                // end of the list. The walk stops at the first non-INIT monster, so only the
                // trailing run of INIT monsters enters.
                if (mInfiniteIntervalEnable)
                {
                    mInfiniteDeltaTime += Time.deltaTime;
                    if (mInfiniteDeltaTime > mInfiniteIntervalTime)
                    {
                        for (int i = mRegionMonsters.Count - 1; i >= 0; --i)
                        {
                            if (RegionState.INIT != mRegionMonsters[i].State)
                                break;
                            else if (RegionState.INIT == mRegionMonsters[i].State)
                                mRegionMonsters[i].enter();
                        }
                        mInfiniteIntervalEnable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the new IDs, and the template IDs they derive from, to RegionServerManager. Each
        /// returned monster is initialised and added to the wave and region lists.
        /// </summary>
        void CreateInfiniteMonster(List<int> sycServerID, List<int> copyFromSycServerID)
        {
            var rms = Singleton<RegionServerManager>.GetSingleton().CreateRegionMonsterSyncServer(sycServerID, copyFromSycServerID);
            for (int i = 0; i < rms.Count; ++i) {
                var rm = rms[i];
                rm.init();
                mRegionMonsters.Add(rm);
                mParentRegionDifficulty.mParentArea.mRegion.mAllRegionMonster.Add(rm);
            }
            // New monsters stay in INIT until the interval elapses.
            mInfiniteIntervalEnable = true;
            mInfiniteDeltaTime = 0.0f;
        }

        /// <summary>
        /// Returns true for every event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // When the enter queue completes, EN_MONSTERWAVEBEGIN is sent and the monsters
                // enter. When the exit queue completes, EN_MONSTERWAVEEND is sent and the exit
                // finishes.
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) == mEnterLuaQueue.InstanceID)
                    {
                        Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTERWAVEBEGIN);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt_);
                        RealEnter();
                    }
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) == mExistLuaQueue.InstanceID)
                    {
                        Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTERWAVEEND);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt_);
                        RealExist();
                    }
                    break;
                // A kill reply counts only while the wave is in ENTER and its tag equals
                // area_level_wave. It then stops refilling and releases the pending kill handle,
                // except on a real-time team client.
                case EEventName.EN_NET_CCMsgKillMonsterFromClient_Ret: {
                        if (mState == RegionState.ENTER) {
                            NetProto.MsgKillMonsterFromClient info = evt.GetParam("info") as NetProto.MsgKillMonsterFromClient;
                            if (String.Format("{0}_{1}_{2}", mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId).Equals(info.tag)) {
                                if (!Region.IsRealTimeTeam || mParentRegionDifficulty.mParentArea.mRegion.mSycServer) {
                                    if (mInfinite && !mInfiniteFinish)
                                        mInfiniteTotalWaveCount = 0;
                                    if (-1 != mOperateCurMonstersToFinishMsg) {
                                        Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mOperateCurMonstersToFinishMsg);
                                        mOperateCurMonstersToFinishMsg = -1;
									}

                                }
							
                            }
                        }
                        break;
                    }
                // Battle finish kills the wave's remaining killable monsters.
                case EEventName.EN_Battle_FinishModule_Done:
                case EEventName.EN_Battle_Finsh:
                    OperateCurMonstersToFinish(true);
                    break;
				// Every initialised wave of that area receives this and stops refilling.
				case EEventName.EN_REGIONWAVE_INFINITE_STOP:
				{
					int areaId = System.Convert.ToInt32(evt.GetParam("AreaID"));
					if(mParentRegionDifficulty.mParentArea.mId == areaId)
					{
						mInfiniteTotalWaveCount = 0;
					}
					break;
				}
            }
            return true;
        }

        public void AddSummonMonster(Monster monster)
        {
            // The ID index follows the current monster count, skipping the IDs already sent for a
            // pending infinite batch. The count grows right after, which keeps later IDs distinct.
            int sycServerID = Region.GenerateSycServerID(mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId, mRegionMonsters.Count + 1 + (-1 != mCreateMonsterFromClientMsg ? mTemplateRegionMonster.Count : 0));
            monster.mSycServerID = sycServerID;
            // The new RegionMonster wraps the already spawned monster, is entered at once and is
            // marked killable, and the monster is pointed back at it.
            RegionMonster rm = new RegionMonster(this, sycServerID, monster);
            rm.init();
            rm.enter();
            rm.mCanBeKill = true;
            monster.mParentRegionMonster = rm;
            mRegionMonsters.Add(rm);
            mParentRegionDifficulty.mParentArea.mRegion.mAllRegionMonster.Add(rm);

            // 大乱斗服务器召唤的小怪需要在客户端上也加一份，因为现阶段客户端大乱斗场景为瞬间召唤，所以只有当召唤小怪时才添加自己客户端的小怪（非瞬间召唤，需要进客户端逻辑）
            if (Region.IsRealTimeTeam) {
                // The second record has no Monster object and goes into the wave found by area ID,
                // level and wave ID in the current PlayState region.
                var playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                var areaDict = playState.Region.mAreas;
                Area area;
                RegionDifficulty rd;
                MonsterWave mw;
                if (areaDict.TryGetValue(mParentRegionDifficulty.mParentArea.mId, out area) &&
                    area.mRegionDifficultys.TryGetValue(mParentRegionDifficulty.mLevel, out rd) &&
                    rd.mMonsterWaves.TryGetValue(mMonsterWaveId, out mw)) {
                    rm = new RegionMonster(mw, sycServerID, null);
                    rm.init();
                    rm.enter();
                    mw.mRegionMonsters.Add(rm);
                    playState.Region.mAllRegionMonster.Add(rm);
                }
            }
        }

        /// <summary>
        /// True when every monster is finished; with careInfinite, an infinite wave also needs its
        /// cap reached. For a batch that is all dead below the cap, false gives true and true gives
        /// false. An empty non-infinite wave counts as finished.
        /// </summary>
        public bool isFinish(bool careInfinite = true)
        {
            for (int i = 0; i < mRegionMonsters.Count; ++i)
                if (!mRegionMonsters[i].isFinish())
                    return false;
            if (careInfinite && mInfinite && !mInfiniteFinish)
                return false;
            return true;
        }

        /// <summary>
        /// Forces out entered monsters, then exits the wave without hooks if it is in ENTER.
        /// </summary>
        public void forceExist()
        {
            for (int i = 0; i < mRegionMonsters.Count; ++i)
                if (RegionState.ENTER == mRegionMonsters[i].State)
                    mRegionMonsters[i].forceExist();
            if (RegionState.ENTER == mState)
                exist(true);
        }

        /// <summary>
        /// In server real-PVP this does nothing while a kill request is pending. Otherwise it stops
        /// refilling and, when kill is set, sends the fighter GUIDs of killable, unfinished, living
        /// monsters. Locally it stops refilling and marks those monsters with mCanBeKillToOperate.
        /// With kill false, only refilling stops.
        /// </summary>
        public void OperateCurMonstersToFinish(bool kill)
        {
            if (GameManager.GetSingleton().IsServerRealPVP) {
                if (-1 == mOperateCurMonstersToFinishMsg) {
                    if (mInfinite && !mInfiniteFinish)
                        mInfiniteTotalWaveCount = 0;
                    if (kill) {
                        NetProto.MsgKillMonsterFromClient msg = new NetProto.MsgKillMonsterFromClient();
                        msg.tag = String.Format("{0}_{1}_{2}", mParentRegionDifficulty.mParentArea.mId, mParentRegionDifficulty.mLevel, mMonsterWaveId);
                        for (int i = 0; i < mRegionMonsters.Count; ++i) {
                            if (mRegionMonsters[i].mCanBeKill && !mRegionMonsters[i].isFinish())
                            {
                                if (mRegionMonsters[i].mMonster == null || !mRegionMonsters[i].mMonster.IsDie)
                                {
                                    NetProto.CCMsgFightWJ item = new NetProto.CCMsgFightWJ();
                                    item.fighter_guid = Singleton<RegionServerManager>.GetSingleton().GetMonsterFighterGUID(mRegionMonsters[i].mSycServerID);
                                    msg.kill_wj_list.Add(item);
                                }
                            }
                        }
                        // No reply handler is given here; the reply arrives through the
                        // EN_NET_CCMsgKillMonsterFromClient_Ret registration made in init.
                        mOperateCurMonstersToFinishMsg = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate {
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKillMonsterFromClient, msg, ENetSession.ENS_C2S);
                        }, null, EEventName.EN_NET_CCMsgKillMonsterFromClient_Ret);
                    }
                }
            } else {
                if (mInfinite && !mInfiniteFinish)
                    mInfiniteTotalWaveCount = 0;
                if (kill) {
                    for (int i = 0; i < mRegionMonsters.Count; ++i) {
                        if (mRegionMonsters[i].mCanBeKill && !mRegionMonsters[i].isFinish())
                        {
                            if (mRegionMonsters[i].mMonster == null || !mRegionMonsters[i].mMonster.IsDie)
                            {
                                mRegionMonsters[i].mCanBeKillToOperate = true;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// One difficulty of an area: its waves and its progress through the monster waves in ID order.
    /// </summary>
    public class RegionDifficulty //普通，困难，噩梦
    {
        public Area mParentArea;
        public int mLevel;
        private EventReceiver mEventReceiver;
        RegionState mState;
        public RegionState State
        {
            get { return mState; }
            set{mState = value;}
        }
        //各阶段怪物波次
        public Dictionary<int, MonsterWave> mMonsterWaves = new Dictionary<int, MonsterWave>();

        public List<BaoXiangWave> mBaoXiangWaves = new List<BaoXiangWave>();

        public List<ObjectWave> mObjectWaves = new List<ObjectWave>();

        /// <summary>
        /// Key of the wave being run; enter resets it to 1, and update advances it after the
        /// current wave reaches EXIST.
        /// </summary>
        int mCurrentMonsterWave = 1; //当前波数从1开始

        public RegionDifficulty(Area area)
        {
            mParentArea = area;
        }

        /// <summary>
        /// Waves are looked up by keys 1 to Count, so IDs must be consecutive from 1 or the indexer
        /// throws.
        /// </summary>
        public void init()
        {
            for (int i = 1; i <= mMonsterWaves.Count; i++)
            {
                mMonsterWaves[i].init();
            }
            
            for(int i = 0;i< mBaoXiangWaves.Count;i++)
            {
                mBaoXiangWaves[i].init();
            }

            for (int i = 0; i < mObjectWaves.Count; i++)
            {
                mObjectWaves[i].init();
            }
            mState = RegionState.INIT;

        }

        /// <summary>
        /// Uninitialises and clears every wave list and drops the parent link; the same key rule as
        /// init applies.
        /// </summary>
        public void unInit()
        {
            for (int i = 1; i <= mMonsterWaves.Count; i++)
            {
                mMonsterWaves[i].unInit();

            }
            mMonsterWaves.Clear();

            for (int i = 0; i < mBaoXiangWaves.Count; i++)
            {
                mBaoXiangWaves[i].unInit();
            }
            mBaoXiangWaves.Clear();

            for (int i = 0; i < mObjectWaves.Count; i++)
            {
                mObjectWaves[i].unInit();
            }
            mObjectWaves.Clear();

            mParentArea = null;
            mEventReceiver = null;
            mState = RegionState.UNINIT;
        }

        /// <summary>
        /// Only a receiver is created here; waves are entered lazily by update.
        /// </summary>
        public void enter()
        {
            mCurrentMonsterWave = 1;
            mEventReceiver = new EventReceiver(OnEvent);
            mState = RegionState.ENTER;
        }

        /// <summary>
        /// Forces out any wave still in ENTER.
        /// </summary>
        public void exist()
        {
            mEventReceiver = null;
            foreach (var monsterWave in mMonsterWaves)
            {
                if (RegionState.ENTER == monsterWave.Value.State)
                    monsterWave.Value.forceExist();
            }
            mState = RegionState.EXIST;
        }

        /// <summary>
        /// Moves the current wave one step per call: INIT enters it, DelayEnter updates its delay,
        /// ENTER updates it or exits it once finished, and EXIST advances the key. Hook states
        /// wait. With 3 waves, once wave 3 reaches EXIST the key becomes 4 and nothing more runs.
        /// </summary>
        public void update(float fDeltaTime)
        {
            if (RegionState.ENTER != mState)
                return;

            if (mMonsterWaves.Count > 0 && mCurrentMonsterWave <= mMonsterWaves.Count)
            {
                // Only the wave under the current key is driven; later waves stay in INIT until
                // they are reached.
                MonsterWave mw = mMonsterWaves[mCurrentMonsterWave];
                switch (mw.State)
                {
                    case RegionState.NONE:
                        Debug.LogError("state error!!!");
                        break;
                    case RegionState.INIT:
                        {
                            mw.enter();
                            break;
                        }
                    case RegionState.DelayEnter:
                        mw.update(fDeltaTime);
                        break;
                    case RegionState.ENTER:
                        {
                            if (mw.isFinish(true))
                            {
                                //当前波数退出->进入下一波数
                                mw.exist();
                                return;
                            }
                            else
                            {
                                mw.update(fDeltaTime);
                            }
                            break;
                        }
                    case RegionState.EXIST:
                        {
                            // Advancing and entering the next wave take separate calls. After
                            // battle finish the key stops advancing.
                            if (!mParentArea.mRegion.mBattleFinish)
                                ++mCurrentMonsterWave;
                            break;
                        }
                    case RegionState.HOOKENTER:
                    case RegionState.HOOKEXIST:
                    case RegionState.UNINIT:
                        break;
                }
            }
        }

        /// <summary>
        /// True only when every wave is in EXIST, so waves not yet reached keep it false; an empty
        /// wave table counts as finished.
        /// </summary>
        public bool isFinish()
        {
            foreach (var monsterWave in mMonsterWaves)
            {
                if (RegionState.EXIST != monsterWave.Value.State)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Forces out entered waves, and exits this difficulty if it is in ENTER.
        /// </summary>
        public void forceExist()
        {
            foreach (var monsterWave in mMonsterWaves)
            {
                if (RegionState.ENTER == monsterWave.Value.State)
                    monsterWave.Value.forceExist();
            }
            if (RegionState.ENTER == mState)
                exist();
        }

        /// <summary>
        /// The current wave key, or -1 when there are no waves. After the last wave exits it is
        /// Count + 1, unless the battle had already finished.
        /// </summary>
        public int GetLastMonsterWaveID()
        {
            if (mMonsterWaves.Count == 0)
                return -1;
            return mCurrentMonsterWave;
        }

        bool OnEvent(Event evt)
        {
            return true;
        }
    }


    /// <summary>
    /// One area of a region. Entered through its trigger, it runs its current difficulty and exits
    /// when that difficulty has finished.
    /// </summary>
    public class Area
    {
        public int mId;
        public int mTriggerId;
        public bool mSpecial;
        private CoroutineQueue mEnterLuaQueue;
        private CoroutineQueue mExistLuaQueue;
        public Region mRegion = null;
        public RegionDifficulty mCurrentRegionDifficulty = null;
        public Dictionary<int, RegionDifficulty> mRegionDifficultys = new Dictionary<int, RegionDifficulty>();
        public List<CoroutineData> mEnterLuaFunName = new List<CoroutineData>();
        public List<CoroutineData> mExistLuaFunName = new List<CoroutineData>();
        RegionState mState;
        public RegionState State { get { return mState; } }
        EventReceiver mEventReceiver;

        /// <summary>
        /// Static: the last area entered outside the sync server. It is cleared by unInit or
        /// dispose of any area and by client-side exit, and CurIsFinish reads it.
        /// </summary>
        private static Area CurArea;

		/// <summary>
		/// Sent with EN_REGIONAREA_ENTER as ProgressType.
		/// </summary>
		public string mProgressType = "nil";
        public Unit mTriggeredUnit;

        public Area(Region region)
        {
            mRegion = region;
        }

        /// <summary>
        /// Chooses the difficulty by key, so the region difficulty must be present in
        /// mRegionDifficultys. The trigger is set up only outside the sync server.
        /// </summary>
        public void init(int level)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEnterLuaQueue = new CoroutineQueue(mEventReceiver);
            mExistLuaQueue = new CoroutineQueue(mEventReceiver);

            // The indexer throws KeyNotFoundException when the level is missing.
            mCurrentRegionDifficulty = mRegionDifficultys[level];
            if(!mRegion.mSycServer)
                mRegion.InitRegionTrigger(mTriggerId);
            mCurrentRegionDifficulty.init();
            mState = RegionState.INIT;
        }

        /// <summary>
        /// Releases the trigger on the client side and the current difficulty, then clears links,
        /// hooks and the shared CurArea.
        /// </summary>
        public void unInit()
        {
			if(!mRegion.mSycServer)
            	mRegion.UninitRegionTrigger(mTriggerId);
			mCurrentRegionDifficulty.unInit();

            mCurrentRegionDifficulty = null;
            mRegionDifficultys.Clear();

            mState = RegionState.UNINIT;
            mEventReceiver = null;
            mRegionDifficultys.Clear();
            mRegion = null;
            mCurrentRegionDifficulty = null;
            mEventReceiver = null;
            CurArea = null;
            mEnterLuaFunName.Clear();
            mExistLuaFunName.Clear();
            mEnterLuaQueue = null;
            mExistLuaQueue = null;
        }

        /// <summary>
        /// Like unInit, but it accepts a missing difficulty and does not touch the trigger.
        /// </summary>
        public void dispose()
        {
            if (mCurrentRegionDifficulty != null)
            {
                mCurrentRegionDifficulty.unInit();
                mCurrentRegionDifficulty = null;
            }
            mRegionDifficultys.Clear();

            if (mEventReceiver != null)
            {
                mEventReceiver = null;
            }
            mRegionDifficultys.Clear();

            mRegion = null;
            mCurrentRegionDifficulty = null;
            mEventReceiver = null;
            CurArea = null;
            mEnterLuaFunName.Clear();
            mExistLuaFunName.Clear();
            mEnterLuaQueue = null;
            mExistLuaQueue = null;
            mTriggeredUnit = null;
        }

		/// <summary>
		/// Runs only from INIT. In a real-time team, the sync side ignores local triggers and the
		/// client ignores remote ones. With enter hooks the area waits in HOOKENTER until they
		/// finish; otherwise it enters at once.
		/// </summary>
		public void enter(bool local, Unit triggeredUnit)
		{
            if (RegionState.INIT != mState)
                return;
            if (Region.IsRealTimeTeam)
            {
                if (mRegion.mSycServer && local)
                    return;
                if (!mRegion.mSycServer && !local)
                    return;
            }
            mTriggeredUnit = triggeredUnit;

            if (!mRegion.mSycServer)
                CurArea = this;
            if (mEnterLuaFunName.Count > 0)
			{
				Queue<CoroutineData> queue = new Queue<CoroutineData>();
                for (int i = 0; i < mEnterLuaFunName.Count; i++)
                {
                    queue.Enqueue(mEnterLuaFunName[i]);
                }
                
				mEnterLuaQueue.Push(queue);

				mEnterLuaQueue.Go();

				mState = RegionState.HOOKENTER;
			}
			else
			{
				RealEnter();
			}

            if (!mRegion.mSycServer)
            {
                Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONAREA_ENTER);
                evt_.AddParam("AreaID", mId);
                evt_.AddParam("ProgressType", mProgressType);
                // FixedWave is the number of monster waves in the current difficulty.
                evt_.AddParam("FixedWave", mCurrentRegionDifficulty.mMonsterWaves.Count);
                Singleton<EventManager>.GetSingleton().PostEvent(evt_);
            }
		}

        /// <summary>
        /// CurArea is cleared even while exit hooks are still running.
        /// </summary>
        public void exist(bool force = false)
        {
            if (!force)
            {
                if (mExistLuaFunName.Count > 0)
                {
                    Queue<CoroutineData> queue = new Queue<CoroutineData>();
                    for (int i = 0; i < mExistLuaFunName.Count; i++)
                    {
                        queue.Enqueue(mExistLuaFunName[i]);
                    }
                    mState = RegionState.HOOKEXIST;
                    mExistLuaQueue.Push(queue);
                    mExistLuaQueue.Go();
                }
                else
                {
                    RealExist();
                }
            }
            else
            {
                RealExist();
            }

            if (!mRegion.mSycServer)
                CurArea = null;
        }

        public void RealEnter()
        {
            mState = RegionState.ENTER;
        }

        /// <summary>
        /// Forces out the difficulty if it is still entered, and posts EN_REGIONAREA_EXIT on the
        /// client side.
        /// </summary>
        public void RealExist()
        {
            mState = RegionState.EXIST;
            if (RegionState.ENTER == mCurrentRegionDifficulty.State)
                mCurrentRegionDifficulty.forceExist();
            if (!mRegion.mSycServer)
            {
                Event evt_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONAREA_EXIT);
                evt_.AddParam("AreaID", mId);
                Singleton<EventManager>.GetSingleton().PostEvent(evt_);
            }
        }

        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // Completion of the matching queue finishes the pending enter or exit.
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) == mEnterLuaQueue.InstanceID)
                    {
                        RealEnter();
                    }
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) == mExistLuaQueue.InstanceID)
                    {
                        RealExist();
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// While the area is in ENTER, moves the difficulty one step per call. INIT enters it,
        /// ENTER updates it or exits it once its waves are done, and EXIST exits the area itself.
        /// </summary>
        public void update(float fDeltaTime)
        {
            if (RegionState.ENTER != mState)
                return;

            switch (mCurrentRegionDifficulty.State)
            {
                case RegionState.NONE:
                    Debug.LogError("state error!!!");
                    break;
                case RegionState.INIT:
                    mCurrentRegionDifficulty.enter();
                    break;
                case RegionState.ENTER:
                    if (mCurrentRegionDifficulty.isFinish())
                        mCurrentRegionDifficulty.exist();
                    else
                        mCurrentRegionDifficulty.update(fDeltaTime);
                    break;
                case RegionState.EXIST:
                    exist();
                    break;
                case RegionState.DelayEnter:
                case RegionState.HOOKENTER:
                case RegionState.HOOKEXIST:
                case RegionState.UNINIT:
                    break;
            }
        }

        public bool isFinish()
        {
            return RegionState.EXIST == mState;
        }

        /// <summary>
        /// Does nothing for finished areas. Otherwise it forces out the difficulty and exits
        /// without hooks if the area is in ENTER.
        /// </summary>
        public void forceExist()
        {
            if (isFinish())
                return;
            if (RegionState.ENTER == mCurrentRegionDifficulty.State)
                mCurrentRegionDifficulty.forceExist();
            if (RegionState.ENTER == mState)
                exist(true);
        }

        /// <summary>
        /// True when no client area is current, when the current one has finished, or when it is
        /// Special.
        /// </summary>
        public static bool CurIsFinish() { return null == CurArea || CurArea.isFinish() || CurArea.mSpecial; }
    }
}
