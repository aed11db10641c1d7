/*
 * Tracks one monster spawn inside a region wave, from its spawn settings to the unit's death, and
 * drives it through RegionState values: init creates the event receiver and two coroutine queues,
 * enter moves to ENTER, update requests the unit after a delay and then binds and configures it,
 * and exist or forceExist tear it down. Setup, the kill checks and death handling branch on
 * Region.IsRealTimeTeam and on whether the owning region syncs with the server, which together
 * decide whether this client creates, counts and destroys the unit itself. The static
 * CurRegionMonsterCount and CurRegionMonsterDied are shared by every instance so that the death of
 * the last counted monster can trigger a slow-motion pause before the exist Lua hooks run.
 * BaoXiangWave and BaoXiangPos are small holders that link chests to their parent difficulty and
 * chest.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// States advance INIT (init), ENTER (enter), then HOOKEXIST while slow motion or exist hooks
    /// are pending, then EXIST (RealExist); unInit sets UNINIT. enter can also jump straight to
    /// EXIST when the server already reports this monster dead.
    /// </summary>
    public class RegionMonster
    {
        /// <summary>
        /// Copied from the region's mSycServer in the constructor and left false when no wave is
        /// given. The repeated test `!IsRealTimeTeam || (IsRealTimeTeam &amp;&amp;
        /// regionSycServer)` reduces to "not a real-time team, or this region syncs with the
        /// server"; only then does this instance count monsters, register events and create or
        /// destroy units.
        /// </summary>
        private bool regionSycServer;
        /// <summary>
        /// Shared by all instances and not reset in this class. exist compares CurRegionMonsterDied
        /// with CurRegionMonsterCount - 1 to spot the final death: with Count 5 and Died 4, the
        /// dying monster is the fifth, because RealExist has not yet incremented Died.
        /// </summary>
        public static int CurRegionMonsterCount = 0;
        public static int CurRegionMonsterDied = 0;

        /// <summary>
        /// The constructor and update walk
        /// mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion to reach region state, so
        /// update and exist need this to be non-null.
        /// </summary>
        public MonsterWave mParentMonsterWave;
        public string mOriName;
        /// <summary>
        /// Key for RegionServerManager lookups: the server death flag in IsDead and enter, and the
        /// fighter GUID in server real PVP.
        /// </summary>
        public int mSycServerID = -1;
        /// <summary>
        /// Copied onto the created Monster, used as the key in the region's mGlobalIDDeadCount,
        /// passed to API_Map.MonsterTip, and compared with 10 or 20 in the ETR_XIAGU team branch.
        /// </summary>
        public int mGKGlobalID = -1;

        /// <summary>
        /// mPos and mYaw go into the DelayCreateUnit request when update creates the unit.
        /// </summary>
        public Vector3 mPos;
        public int mRadius;
        public float mYaw;
        /// <summary>
        /// Unscaled seconds that update waits in ENTER before requesting the unit; the wait is over
        /// only once the accumulated time is strictly greater than this value.
        /// </summary>
        public float mDelayTime;

        /// <summary>
        /// A value above zero switches the be-hit prompt on: init registers EN_UNIT_BEHIT_PROMPT,
        /// the bound Monster gets mBeHitPrompt, and update accumulates mBeHitPromptDeltaTime so
        /// that prompts show at most once per interval.
        /// </summary>
        public float mBeHitPromptIntervalTime = 0;
        public int mBeHitPromptMapTipID = 0;
        /// <summary>
        /// Either a numeric string-table id looked up in RegionLogic.txt or literal text shown as
        /// is; see the EN_UNIT_BEHIT_PROMPT handler.
        /// </summary>
        public string mBeHitPromptMsg = "";
        public float mBeHitPromptDeltaTime = 0;

        /// <summary>
        /// Chooses which parameter class mAiParam must hold, both in Clone and when update applies
        /// parameters to the created AI.
        /// </summary>
        public EAiType mAiType = EAiType.EAI_1;
        /// <summary>
        /// When both mCanBeKill and mCanBeKillToOperate are true, update kills the monster every
        /// frame it is alive, provided mNeedKillWhenFinish is true and it is a region monster.
        /// </summary>
        public bool mCanBeKill = false;
        public bool mCanBeKillToOperate = false;
        public bool mNeedKillWhenFinish = true;

        /// <summary>
        /// Marks monsters on the main player's side: they get the yellow map marker, go to a player
        /// team and, outside ETR_XIAGU, get a protection mark effect.
        /// </summary>
        public bool mMainPlayerTeam = false;
        /// <summary>
        /// Must match mAiType: EAI_1 takes MonsterAI1Param, EAI_5 MonsterAI5Param, EAI_15
        /// MonsterAI15Param, EAI_9 MonsterAI9Param, EAI_12 and EAI_13 MonsterAI12Param, EAI_16
        /// MonsterAI16Param. The direct casts in Clone and update throw InvalidCastException on a
        /// mismatch.
        /// </summary>
        public object mAiParam = null;

        /// <summary>
        /// Unscaled seconds spent in ENTER before the unit is requested; compared against
        /// mDelayTime.
        /// </summary>
        private float mDelayTimeDelat = 0;
        /// <summary>
        /// Set once the unit has been requested, or in the constructor when a Monster is passed in,
        /// switching update from waiting to polling for the unit.
        /// </summary>
        private bool mDelayCreateFinish = false;
        /// <summary>
        /// Null until update finds the created unit, and cleared again by RealExist and unInit.
        /// </summary>
        public Monster mMonster;

        /// <summary>
        /// Locally the answer comes from the bound Monster: with a dead summon it needs IsDie,
        /// otherwise IsInDead, and with no Monster yet (or after RealExist) it is false. In
        /// real-time team mode the server's record for mSycServerID decides instead.
        /// </summary>
        public bool IsDead
        {
            get
            {
                if (!Region.IsRealTimeTeam)
                {
                    if (mMonster == null)
                        return false;
                    else
                        return (!mMonster.HasDeadSummon && mMonster.IsInDead) || (mMonster.HasDeadSummon && mMonster.IsDie);
                }
                else
                    return RegionServerManager.GetSingleton().MonsterDead(mSycServerID);
            }
        }

        /// <summary>
        /// Lua hooks run through mCreatedCreatedLuaFunNameQueue once the unit is bound; entries are
        /// queued in list order.
        /// </summary>
        public List<CoroutineData> mCreatedLuaFunName = new List<CoroutineData>();
        /// <summary>
        /// Lua hooks run through mMonsterDiedLuaFunNameQueue on death; the finish event of that
        /// queue is what lets RealExist complete the exit.
        /// </summary>
        public List<CoroutineData> mExistLuaFunName = new List<CoroutineData>();
        /// <summary>
        /// Unit id used with UnitManager.GetUnit and DestoryUnit; taken from the Monster passed in
        /// or reserved by UnitManager.CreateAMonsterID in update.
        /// </summary>
        private int mId;
        
        //------------------------------- 逻辑接口  ------------------------------- start
        private CoroutineQueue mCreatedCreatedLuaFunNameQueue;
        /// <summary>
        /// OnEvent matches its InstanceID against the EN_COROUTINE_QUEUE_FINISH event to know the
        /// exist hooks have finished and call RealExist.
        /// </summary>
        private CoroutineQueue mMonsterDiedLuaFunNameQueue;
        /// <summary>
        /// Passing a Monster marks the unit as already created: mDelayCreateFinish becomes true and
        /// mId is taken from it, so update never requests another unit and enter runs
        /// MonsterCreatePost at once. A null wave leaves regionSycServer false.
        /// </summary>
        public RegionMonster(MonsterWave monsterWave, int sycServerID, Monster monster = null)
        {
            if (monsterWave != null)
            {
                regionSycServer = monsterWave.mParentRegionDifficulty.mParentArea.mRegion.mSycServer;
            }
            // Counted before anything else, so Clone, which goes through this constructor, also
            // adds to CurRegionMonsterCount; update later subtracts one when the bound unit is not
            // a region monster.
            if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                CurRegionMonsterCount++;
            mSycServerID = sycServerID;

            mParentMonsterWave = monsterWave;
            mMonster = monster;
            if (mMonster != null)
            {
                mDelayCreateFinish = true;
                mId = mMonster.Id;
            }
        }

        /// <summary>
        /// Builds a fresh spawn from the same wave and server id with no Monster attached, so the
        /// clone goes through delayed creation itself. The mRadius, be-hit prompt fields and
        /// mCanBeKillToOperate are not copied, and the clone's state fields start at their
        /// defaults.
        /// </summary>
        public RegionMonster Clone()
        {
            RegionMonster copyMonster = new RegionMonster(mParentMonsterWave, mSycServerID, null);

            copyMonster.mOriName = mOriName;
            copyMonster.mGKGlobalID = mGKGlobalID;
            copyMonster.mPos = mPos;
            copyMonster.mYaw = mYaw;
            copyMonster.mDelayTime = mDelayTime;
            copyMonster.mCanBeKill = mCanBeKill;
            copyMonster.mAiType = mAiType;
            copyMonster.mMainPlayerTeam = mMainPlayerTeam;
            copyMonster.mNeedKillWhenFinish = mNeedKillWhenFinish;

            // Each known AI type gets a new parameter object with copied fields so the clone can
            // be edited without touching this instance; any AI type not listed leaves the clone's
            // mAiParam null.
            if (mAiParam != null)
            {
                switch (mAiType)
                {
                    case EAiType.EAI_1:
                        {
                            MonsterAI1Param aiParam = (MonsterAI1Param)mAiParam;
                            MonsterAI1Param param = new MonsterAI1Param();
                            param.mExcludeMonsterGID = aiParam.mExcludeMonsterGID;
                            copyMonster.mAiParam = param;
                        }
                        break;
                    case EAiType.EAI_5:
                        {
                            MonsterAI5Param aiParam = (MonsterAI5Param)mAiParam;
                            MonsterAI5Param param = new MonsterAI5Param();
                            param.mUseDestPos = aiParam.mUseDestPos;
                            param.mDestPos = aiParam.mDestPos;
                            copyMonster.mAiParam = param;
                        }
                        break;
                    case EAiType.EAI_15:
                        {
                            MonsterAI15Param aiParam = (MonsterAI15Param)mAiParam;
                            MonsterAI15Param param = new MonsterAI15Param();
                            param.mUseDestPos = aiParam.mUseDestPos;
                            param.mDestPos = aiParam.mDestPos;
                            copyMonster.mAiParam = param;
                        }
                        break;
                    case EAiType.EAI_9:
                        {
                            MonsterAI9Param aiParam = (MonsterAI9Param)mAiParam;
                            MonsterAI9Param param = new MonsterAI9Param();
                            param.mDestPos = aiParam.mDestPos;
                            copyMonster.mAiParam = param;
                        }
                        break;
                    // EAI_12 and EAI_13 share MonsterAI12Param, with a patrol and a chase
                    // distance.
                    case EAiType.EAI_12:
                    case EAiType.EAI_13:
                        {
                            MonsterAI12Param aiParam = (MonsterAI12Param)mAiParam;
                            MonsterAI12Param param = new MonsterAI12Param();
                            param.mXunluoDistance = aiParam.mXunluoDistance;
                            param.mZhuiJiDistance = aiParam.mZhuiJiDistance;
                            copyMonster.mAiParam = param;
                        }
                        break;
                    case EAiType.EAI_16:
                        {
                            MonsterAI16Param aiParam = (MonsterAI16Param)mAiParam;
                            MonsterAI16Param param = new MonsterAI16Param();
                            param.mSpecialFightMonsterGKID = aiParam.mSpecialFightMonsterGKID;
                            param.mSpecialSkillIndex = aiParam.mSpecialSkillIndex;
                            copyMonster.mAiParam = param;
                        }
                        break;
                }
            }

            // Each hook entry gets a new CoroutineData and a new parameter list, but the parameter
            // values themselves are added by reference, not copied.
            for (int i = 0; i < mCreatedLuaFunName.Count; i++)
            {
                CoroutineData data = mCreatedLuaFunName[i];

                CoroutineData copyData = new CoroutineData();
                copyData.mFunPath = data.mFunPath;
                for (int j = 0; j < data.funParam.Count; j++)
                {
                    copyData.funParam.Add(data.funParam[j]);
                }
                copyMonster.mCreatedLuaFunName.Add(copyData);
            }

            for (int i = 0; i < mExistLuaFunName.Count; i++)
            {
                CoroutineData data = mExistLuaFunName[i];

                CoroutineData copyData = new CoroutineData();
                copyData.mFunPath = data.mFunPath;
                for (int j = 0; j < data.funParam.Count; j++)
                {
                    copyData.funParam.Add(data.funParam[j]);
                }
                copyMonster.mExistLuaFunName.Add(copyData);
            }

            return copyMonster;
        }

        /// <summary>
        /// Has to run before enter, update or exist, because it creates the receiver and both
        /// coroutine queues they use. When the sync condition is false the receiver still exists
        /// but no AI pause, resume, destroy or main-AI events are registered, so those handlers
        /// never fire for this instance.
        /// </summary>
        public void init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
            {
                mEventReceiver.RegisterEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE);
                mEventReceiver.RegisterEvent(EEventName.EN_REGION_MONSTER_AI_RESUME);
                mEventReceiver.RegisterEvent(EEventName.EN_REGION_MONSTER_DESTORY);
                mEventReceiver.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
                if (mBeHitPromptIntervalTime > 0)
                {
                    mEventReceiver.RegisterEvent(EEventName.EN_UNIT_BEHIT_PROMPT);
                }
            }
            // Both queues share this instance's receiver, which is how queue-finish events reach
            // OnEvent.
            mCreatedCreatedLuaFunNameQueue = new CoroutineQueue(mEventReceiver);
            mMonsterDiedLuaFunNameQueue = new CoroutineQueue(mEventReceiver);

            mState = RegionState.INIT;
        }

        /// <summary>
        /// Re-evaluates the same conditions as init to unregister, so Region.IsRealTimeTeam and
        /// mBeHitPromptIntervalTime need the same values they had at init for the two to mirror
        /// each other. The unit is not destroyed here; references and hook lists are dropped.
        /// </summary>
        public void unInit()
        {
            mState = RegionState.UNINIT;

            if (null != mProtectedMarkObj)
            {
                Object.DestroyImmediate(mProtectedMarkObj);
                mProtectedMarkObj = null;
            }
            if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE);
                mEventReceiver.UnregisterEvent(EEventName.EN_REGION_MONSTER_AI_RESUME);
                mEventReceiver.UnregisterEvent(EEventName.EN_REGION_MONSTER_DESTORY);
                mEventReceiver.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
                if (mBeHitPromptIntervalTime > 0)
                {
                    mEventReceiver.UnregisterEvent(EEventName.EN_UNIT_BEHIT_PROMPT);
                }
            }
            mEventReceiver = null;

            mParentMonsterWave = null;
            mMonster = null;

            mCreatedLuaFunName.Clear();
            mExistLuaFunName.Clear();
            mCreatedCreatedLuaFunNameQueue = null;
            mMonsterDiedLuaFunNameQueue = null;
            property = null;
        }

        /// <summary>
        /// In a synced real-time region, a monster the server already reports dead and that has no
        /// local Monster goes straight to EXIST, so update skips it and isFinish returns true.
        /// Otherwise it enters ENTER and, if a Monster was supplied, MonsterCreatePost runs now
        /// instead of waiting for update to bind it.
        /// </summary>
        public void enter()
        {
            if (Region.IsRealTimeTeam && regionSycServer)
            {
                if (RegionServerManager.GetSingleton().MonsterDead(mSycServerID) && mMonster == null)
                {
                    mState = RegionState.EXIST;
                }
                else
                {
                    mState = RegionState.ENTER;
                }
            }
            else
            {
                mState = RegionState.ENTER;
            }
            if (mMonster != null)
            {
                MonsterCreatePost();
            }
        }

        /// <summary>
        /// force true, as used by forceExist, skips the last-monster slow motion and the exist
        /// hooks, destroying the unit and finishing at once. Otherwise the exit can be postponed in
        /// HOOKEXIST, with update or OnEvent completing it later.
        /// </summary>
        public void exist(bool force = false)
        {          
            if (null != mProtectedMarkObj)
            {
                Object.DestroyImmediate(mProtectedMarkObj);
                mProtectedMarkObj = null;
            }
            if (mMonster != null)
            {
                int killCount = 0;
                // Counts deaths per mGKGlobalID in the region: the first death stores 1, and each
                // later one adds 1 to the stored value, so a third death of the same id stores 3.
                if (mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.mGlobalIDDeadCount.TryGetValue(mGKGlobalID, out killCount))
                {
                    mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.mGlobalIDDeadCount[mGKGlobalID] = killCount + 1;
                }
                else
                {
                    mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.mGlobalIDDeadCount[mGKGlobalID] = 1;
                }

                // Sent only when a Monster was bound, so spawns that never created a unit raise no
                // destroy event.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONMONSTER_DESTORY);
                evt.AddParam("Monster", mMonster);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }

            if (!force)
            {
                if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                {
                    // Detects the final counted death before RealExist raises
                    // CurRegionMonsterDied. In ERT_PAOKU regions the time effect and
                    // EN_Battle_Pre_Finish are skipped, but mSlowTimed is still set, so the
                    // two-second wait in update still applies.
                    if (CurRegionMonsterDied == CurRegionMonsterCount - 1)
                    {
                        if (Region.getRegionType(PlayState.regionResId) != PublicEnum.ERegionType.ERT_PAOKU)
                        {
                            // Starts the scene time effect with 0.1f; update ends it with 1f after
                            // two unscaled seconds.
                            SceneEffectManager.GetSingleton().TimeControl(true, null, 0.1f, true, false);
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pre_Finish));
                        }
                        mSlowTimed = true;
                        mSlowDeltaTime = 0;
                    }
                }

                // The slow-motion case stops here in HOOKEXIST; unit destruction and the exist
                // hooks are done by update once the timer runs out.
                if (mSlowTimed)
                {
                    mState = RegionState.HOOKEXIST;
                    return;
                }

                // Hooks get a fresh queue each time; the state stays HOOKEXIST until the queue's
                // finish event reaches OnEvent, which calls RealExist. The unit is destroyed right
                // after the hooks are started, not after they finish.
                if (mExistLuaFunName.Count > 0)
                {
                    Queue<CoroutineData> queue = new Queue<CoroutineData>();
                    for (int i = 0; i < mExistLuaFunName.Count; i++)
                    {
                        queue.Enqueue(mExistLuaFunName[i]);
                    }
                    mState = RegionState.HOOKEXIST; 
                    mMonsterDiedLuaFunNameQueue.Push(queue);
                    mMonsterDiedLuaFunNameQueue.Go();
                    if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                        Singleton<UnitManager>.GetSingleton().DestoryUnit(mId);
                }
                else
                {
                    // Without hooks the unit is destroyed and the exit completes in the same call.
                    if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                        Singleton<UnitManager>.GetSingleton().DestoryUnit(mId);
                    RealExist();
                }
            }
            else
            {
                if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mId);
                RealExist();
            }

        }

        /// <summary>
        /// Final step of every exit path (exist, the slow-motion branch of update, and the
        /// queue-finish event): breaks the Monster's back link, counts the death under the sync
        /// condition and sets EXIST so isFinish returns true.
        /// </summary>
        public void RealExist()
        {
            if (mMonster != null)
            {
                if (mMonster.mParentRegionMonster != null)
                {
                    mMonster.mParentRegionMonster = null;
                }
            }
            mMonster = null;

            if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                CurRegionMonsterDied++;
            mState = RegionState.EXIST;
        }

        /// <summary>
        /// fDeltaTime is not read; timers use Time.unscaledDeltaTime, so the slowed time scale set
        /// in exist does not stretch the two-second wait or the spawn delay. The slow-motion timer
        /// runs in any state, while everything after it runs only in ENTER.
        /// </summary>
        public void update(float fDeltaTime)
        {
            if (mSlowTimed)
            {
                mSlowDeltaTime += Time.unscaledDeltaTime;
                // After more than 2 unscaled seconds the time effect ends and the exit continues
                // just as exist would have without slow motion: start the hooks and destroy the
                // unit, or destroy it and finish at once.
                if (mSlowDeltaTime > 2)
                {
                    SceneEffectManager.GetSingleton().TimeControl(false, null, 1f, false, false);
                    mSlowTimed = false;
                    mSlowDeltaTime = 0;

                    if (mExistLuaFunName.Count > 0)
                    {
                        Queue<CoroutineData> queue = new Queue<CoroutineData>();
                        for (int i = 0; i < mExistLuaFunName.Count; i++)
                        {
                            queue.Enqueue(mExistLuaFunName[i]);
                        }
                        mMonsterDiedLuaFunNameQueue.Push(queue);
                        mMonsterDiedLuaFunNameQueue.Go();

                        if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                            Singleton<UnitManager>.GetSingleton().DestoryUnit(mId);
                    }
                    else
                    {
                        if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
                            Singleton<UnitManager>.GetSingleton().DestoryUnit(mId);
                        RealExist();
                    }
                }
            }

            // HOOKEXIST, EXIST, INIT and UNINIT stop here, so binding and the kill checks happen
            // only while entered.
            if (mState != RegionState.ENTER) return;

            // Clients in a real-time team whose region does not sync with the server never create
            // or bind the unit here.
            if (!Region.IsRealTimeTeam || (Region.IsRealTimeTeam && regionSycServer))
            {
                if (!mDelayCreateFinish)
                {
                    mDelayTimeDelat += Time.unscaledDeltaTime;
                    // Strictly greater than: with mDelayTime 0 the request goes out on the first
                    // frame whose unscaled delta is above zero.
                    if (mDelayTimeDelat > mDelayTime)
                    {
                        // The config found for mOriName must be non-null, since property.ID and
                        // playCome are read from it right away.
                        property = MonsterPropertyCfgMgr.GetSingleton().
                            GetMonsterProperty(mOriName, true);

                        // Creation is deferred by UnitManager, so the unit is found by polling
                        // GetUnit(mId) in later frames rather than being returned here.
                        mId = UnitManager.CreateAMonsterID();

                        DelayCreateUnit param = new DelayCreateUnit();
                        param.id = mId;
                        param.type = UnitType.UT_Monster;
                        param.resid = property.ID;
                        param.x = mPos.x;
                        param.y = mPos.y;
                        param.z = mPos.z;
                        param.yaw = mYaw;
                        param.playCome = property.playCome;
                        param.sycServerID = mSycServerID;
                        if (mMainPlayerTeam)
                        {
                            param.mMapUnitType = MapUnitType.zhongli_yellow;
                        }
                        // In server real PVP the fighter GUID comes from the server record for
                        // mSycServerID.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            param.fighterGuid = RegionServerManager.GetSingleton().GetMonsterFighterGUID(mSycServerID);
                        }

                        Singleton<UnitManager>.GetSingleton().CreateDelayUnit(param);
                        mDelayCreateFinish = true;
                    }
                }
                else
                {
                    // Polls each frame until the deferred unit exists; the early return below also
                    // skips the be-hit timer and the kill check until then.
                    if (mMonster == null)
                    {
                        Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(mId);
                        if (unit != null)
                        {
                            // Loads the config if update has not loaded it yet for this instance.
                            if (property == null)
                            {
                                property = MonsterPropertyCfgMgr.GetSingleton().
                                    GetMonsterProperty(mOriName, true);
                            }
                            // Posts the boss appearance UI event with the unit id when the
                            // config's mBossType is 2u.
                            if (property.mBossType == 2u)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_BOSSAPPEARPROMPT_UI);
                                evt.AddParam("BossID", mId);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            }
                            // The unit has to be a Monster; the casts and member accesses that
                            // follow assume it. Back links let the Monster find this spawn and its
                            // global id.
                            mMonster = unit as Monster;
                            mMonster.mGKGlobalID = mGKGlobalID;
                            mMonster.mParentRegionMonster = this;
                            mMonster.mBeHitPrompt = (mBeHitPromptIntervalTime > 0);
                            // Team placement: in ETR_XIAGU regions the team comes from
                            // EmBattles[8].mTeamID (for main-player-side monsters 1 gives
                            // MAINPLAYER_TEAM, otherwise WUJIANG_TEAM_1; for the others 0 gives
                            // MAINPLAYER_TEAM, otherwise WUJIANG_TEAM_1). Outside ETR_XIAGU only
                            // main-player-side monsters are placed here.
                            if (mMainPlayerTeam)
                            {
                                if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                                {
                                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[8].mTeamID == 1)
                                    {
                                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mMonster, true);
                                        // For this global id, physics collision is switched off
                                        // between every collider on the monster and the first
                                        // Collider of each WuJiang in the same team, using Unity's
                                        // Physics.IgnoreCollision.
                                        if (mMonster.mGKGlobalID == 10)
                                        {
                                            foreach (var t in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
                                            {
                                                if (t.Value.GetType() == UnitType.UT_WuJiang)
                                                {
                                                    WuJiang wujiang = t.Value as WuJiang;
                                                    if (wujiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                                    {
                                                        Collider[] cols = mMonster.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                        for (int j = 0; j < cols.Length; j++)
                                                        {
                                                            Physics.IgnoreCollision(wujiang.GetDynamicModel().GetGameObject().GetComponent<Collider>(), cols[j] as Collider);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mMonster, true);
                                        if (mMonster.mGKGlobalID == 10)
                                        {
                                            foreach (var t in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
                                            {
                                                if (t.Value.GetType() == UnitType.UT_WuJiang)
                                                {
                                                    WuJiang wujiang = t.Value as WuJiang;
                                                    if (wujiang.mTeam == UNIT_TEAM.WUJIANG_TEAM_1)
                                                    {
                                                        Collider[] cols = mMonster.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                        for (int j = 0; j < cols.Length; j++)
                                                        {
                                                            Physics.IgnoreCollision(wujiang.GetDynamicModel().GetGameObject().GetComponent<Collider>(), cols[j] as Collider);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Outside ETR_XIAGU the mTouMuEffect particle is returned to
                                    // the pool and a protection sign effect is attached; exist and
                                    // unInit destroy that object.
                                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mMonster, true);

                                    if (mMonster.mTouMuEffect != null)
                                    {
                                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mMonster.mTouMuEffect.ParticleGO, false);
                                        mMonster.mTouMuEffect = null;
                                    }
                                    mProtectedMarkObj = FxEffectManager.Instance().
                                        CreateProtectSignEffectToGameObj(mMonster.GetDynamicModel().GetGameObject());
                                }
                                
                            }
                            else
                            {
                                if (Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ETR_XIAGU)
                                {
                                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[8].mTeamID == 0)
                                    {
                                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mMonster, true);
                                        // Same collision exclusion as the main-player branch, for
                                        // the other global id and team.
                                        if (mMonster.mGKGlobalID == 20)
                                        {
                                            foreach (var t in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
                                            {
                                                if (t.Value.GetType() == UnitType.UT_WuJiang)
                                                {
                                                    WuJiang wujiang = t.Value as WuJiang;
                                                    if (wujiang.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                                    {
                                                        Collider[] cols = mMonster.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                        for (int j = 0; j < cols.Length; j++)
                                                        {
                                                            Physics.IgnoreCollision(wujiang.GetDynamicModel().GetGameObject().GetComponent<Collider>(), cols[j] as Collider);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mMonster, true);
                                        if (mMonster.mGKGlobalID == 20)
                                        {
                                            foreach (var t in Singleton<UnitManager>.GetSingleton().unitListByFighterGuid)
                                            {
                                                if (t.Value.GetType() == UnitType.UT_WuJiang)
                                                {
                                                    WuJiang wujiang = t.Value as WuJiang;
                                                    if (wujiang.mTeam == UNIT_TEAM.WUJIANG_TEAM_1)
                                                    {
                                                        Collider[] cols = mMonster.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                        for (int j = 0; j < cols.Length; j++)
                                                        {
                                                            Physics.IgnoreCollision(wujiang.GetDynamicModel().GetGameObject().GetComponent<Collider>(), cols[j] as Collider);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                
                            }

                            // The AI object is cast with `as`, so it has to match mAiType. EAI_1
                            // sets the excluded id only when it is non-empty, EAI_5 and EAI_15 set
                            // a destination only when mUseDestPos is true, EAI_9 always sets its
                            // destination, and EAI_13 reads its distances from MonsterAI12Param.
                            if (mAiParam != null)
                            {
                                switch (mAiType)
                                {
                                    case EAiType.EAI_1:
                                        {
                                            AiMonster_1 ai = mMonster.GetAI() as AiMonster_1;
                                            MonsterAI1Param aiParam = (MonsterAI1Param)mAiParam;
                                            if (!aiParam.mExcludeMonsterGID.Equals(""))
                                            {
                                                ai.SetExcludeMonsterGID(aiParam.mExcludeMonsterGID);
                                            }
                                        }
                                        break;
                                    case EAiType.EAI_5:
                                        {
                                            AiMonster_5 ai = mMonster.GetAI() as AiMonster_5;
                                            MonsterAI5Param aiParam = (MonsterAI5Param)mAiParam;
                                            if (aiParam.mUseDestPos)
                                            {
                                                ai.SetDestionation(aiParam.mDestPos);
                                            }
                                        }
                                        break;
                                    case EAiType.EAI_15:
                                        {
                                            AiMonster_15 ai = mMonster.GetAI() as AiMonster_15;
                                            MonsterAI15Param aiParam = (MonsterAI15Param)mAiParam;
                                            if (aiParam.mUseDestPos)
                                            {
                                                ai.SetDestionation(aiParam.mDestPos);
                                            }
                                        }
                                        break;
                                    case EAiType.EAI_9:
                                        {
                                            AiMonster_9 ai = mMonster.GetAI() as AiMonster_9;
                                            MonsterAI9Param aiParam = (MonsterAI9Param)mAiParam;
                                            ai.SetDestionation(aiParam.mDestPos);
                                        }
                                        break;
                                    case EAiType.EAI_12:
                                        {
                                            AiMonster_12 ai = mMonster.GetAI() as AiMonster_12;
                                            MonsterAI12Param aiParam = (MonsterAI12Param)mAiParam;
                                            ai.SetXunLuodistance(aiParam.mXunluoDistance);
                                            ai.SetZhuiJidistance(aiParam.mZhuiJiDistance);
                                        }
                                        break;
                                    case EAiType.EAI_13:
                                        {
                                            AiMonster_13 ai = mMonster.GetAI() as AiMonster_13;
                                            MonsterAI12Param aiParam = (MonsterAI12Param)mAiParam;
                                            ai.SetXunLuodistance(aiParam.mXunluoDistance);
                                            ai.SetZhuiJidistance(aiParam.mZhuiJiDistance);
                                        }
                                        break;
                                    case EAiType.EAI_16:
                                        {
                                            AiMonster_16 ai = mMonster.GetAI() as AiMonster_16;
                                            MonsterAI16Param aiParam = (MonsterAI16Param)mAiParam;
                                            ai.SetSpecialFightMonsterGKID(aiParam.mSpecialFightMonsterGKID);
                                            ai.SetSpecialSkillIndex(aiParam.mSpecialSkillIndex);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // Monsters whose config sets mInvalidDynamicWall hand their collider
                            // to the region's InvalidDynamicWall.
                            if (mMonster.Attribute.mMonsterProperty.mInvalidDynamicWall)
                            {
                                mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.
                                    InvalidDynamicWall(mMonster.GetDynamicModel().GetGameObject().GetComponent<Collider>());
                            }

                            // Stores the current AI state for a later resume. If a pause event
                            // arrived before the unit was bound (mAIBorn false), the AI starts
                            // disabled; MonsterCreatePost runs after this and may set Enable again
                            // in server real PVP.
                            mAIStateBeforePause = mMonster.GetAI().Enable;
                            if (!mAIBorn)
                            mMonster.GetAI().Enable = false;

                            // The constructor counted this spawn, so a unit that turns out not to
                            // be a region monster is taken back out of the count used for the
                            // last-death check.
                            if (!mMonster.mIsRegionMonster)
                            {
                                CurRegionMonsterCount--;
                            }

                            MonsterCreatePost();
                        }
                        else
                        {
                            return;
                        }
                    }
                    // Accumulated every ENTER frame once bound, including the binding frame; the
                    // be-hit handler compares and resets it.
                    if (mBeHitPromptIntervalTime > 0)
                    {
                        mBeHitPromptDeltaTime += Time.unscaledDeltaTime;
                    }
                }

                // Kills a live monster when both kill flags are set, or when the region battle is
                // finished and won and the monster is not on MAINPLAYER_TEAM and its AI is not
                // EAI_9. It is only killed if it is a region monster and mNeedKillWhenFinish is
                // true, and the check repeats each frame until IsDie is true.
                if (mMonster != null && !mMonster.IsDie)
                {
                    if ((
                        mCanBeKill && mCanBeKillToOperate
                        )
                        || (mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.mBattleFinish
                        && mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.mBattleWin
                        && mMonster.mTeam != UNIT_TEAM.MAINPLAYER_TEAM
                        && mMonster.GetAI().Type() != EAiType.EAI_9))
                    {
                        if (mMonster.mIsRegionMonster && mNeedKillWhenFinish)
                        {
                            mMonster.Attribute.mCurHp = 0;
                            Event evt13 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DEAD_CMD);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt13, mMonster.eventReceiver);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In server real PVP within a real-time team, the main-AI client runs the AI and sends
        /// state every 0.09f, while other clients receive it with AI off; outside a team the
        /// monster sends with AI left as is. It then announces the creation and starts the created
        /// hooks.
        /// </summary>
        private void MonsterCreatePost()
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (Region.IsRealTimeTeam)
                {
                    if (mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.is_main_ai)
                    {
                        {
                            mMonster.GetAI().Enable = true;
                            mMonster.SetPVPSyncComponent(
                                RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                            mMonster.RealPVPsyncComponent.SetSynchronousTimeDelta(
                                0.09f);
                        }
                    }
                    else
                    {
                        {
                            mMonster.GetAI().Enable = false;
                            mMonster.SetPVPSyncComponent(
                                RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                        }
                    }
                    // Leaves AI Enable equal to the region's is_main_ai, the same value both
                    // branches above set.
                    mMonster.GetAI().Enable = mParentMonsterWave.mParentRegionDifficulty.mParentArea.mRegion.is_main_ai;
                }
                else
                {
                    mMonster.SetPVPSyncComponent(
                        RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                    mMonster.RealPVPsyncComponent.SetSynchronousTimeDelta(
                        0.09f);
                }
            }

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGIONMONSTER_CREATE);
            evt.AddParam("Monster", mMonster);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            // Created hooks start only when the list has entries; their queue finish is not
            // handled in OnEvent.
            if (mCreatedLuaFunName.Count > 0)
            {
                Queue<CoroutineData> queue = new Queue<CoroutineData>();
                for (int i = 0; i < mCreatedLuaFunName.Count; i++)
                {
                    queue.Enqueue(mCreatedLuaFunName[i]);
                }
                mCreatedCreatedLuaFunNameQueue.Push(queue);
                mCreatedCreatedLuaFunNameQueue.Go();
            }
        }
        //------------------------------- 逻辑接口 ------------------------------- end

        private RegionState mState;
        /// <summary>
        /// Set by the pause event and cleared by resume; a repeated pause while already paused does
        /// not overwrite mAIStateBeforePause.
        /// </summary>
        private bool mAIPaused = false;
        /// <summary>
        /// Whether the AI was enabled before a pause, also recorded at binding; resume re-enables
        /// the AI only when this is true.
        /// </summary>
        private bool mAIStateBeforePause = false;
        /// <summary>
        /// Per-instance slow-motion flag set in exist for the last counted death; while set, update
        /// advances mSlowDeltaTime in unscaled seconds up to the 2-second limit.
        /// </summary>
        private bool mSlowTimed = false;
        private float mSlowDeltaTime = 0;
        /// <summary>
        /// False between a pause and a resume event; when the unit is bound during that window its
        /// AI starts disabled.
        /// </summary>
        private bool mAIBorn = true;

        /// <summary>
        /// Monster config for mOriName, loaded lazily in update and cleared by unInit.
        /// </summary>
        private MonsterPropertyCfg property;
        /// <summary>
        /// Protection sign effect for main-player-side monsters; destroyed in exist and unInit.
        /// </summary>
        private GameObject mProtectedMarkObj;
        /// <summary>
        /// Created in init and nulled in unInit; the coroutine queues are built on it too.
        /// </summary>
        private EventReceiver mEventReceiver;

        public RegionState State
        {
            get
            {
                return mState;
            }
        }

        //------------------------------- 消息处理 ------------------------------- start
        bool OnEvent(Event evt)
        {
            // Returns true for every event, handled or not.
            switch (evt.GetName())
            {
                // Only the exist-hook queue's finish moves the exit from HOOKEXIST to EXIST; a
                // finish from the created-hook queue has a different InstanceID and does nothing
                // here.
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    int queueID = System.Convert.ToInt32(evt.GetParam("InstanceID"));
                    if (queueID == mMonsterDiedLuaFunNameQueue.InstanceID)
                    {
                        RealExist();
                        mEventReceiver.UnregisterEvent(EEventName.EN_COROUTINE_FINISH);

                    }
                    break;

                // The unit's AI is touched only in ENTER and only on the first pause: its enabled
                // state is saved, it is disabled and the monster is reset to idle. mAIPaused and
                // mAIBorn change regardless of state, so a pause before binding makes the AI start
                // disabled.
                case EEventName.EN_REGION_MONSTER_AI_PAUSE:
                    {
                        if (mState == RegionState.ENTER)
                        {
                            if (!mAIPaused)
                            {
                                Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(mId);
                                if (unit != null)
                                {
                                    mAIStateBeforePause = unit.GetAI().Enable;
                                    if (unit.GetAI().Enable)
                                    {
                                        unit.GetAI().Enable = false;
                                    }
                                    (unit as Monster).ResetToIdle();
                                }
                            }
                        }
                        mAIPaused = true;
                        mAIBorn = false;
                    }
                    break;
                // The AI comes back only if a unit exists and its AI was enabled before the pause;
                // mAIBorn becomes true either way.
                case EEventName.EN_REGION_MONSTER_AI_RESUME:
                    {
                        if (mAIPaused)
                        {
                            Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(mId);
                            if (unit != null)
                            {
                                if (mAIStateBeforePause)
                                {
                                    mMonster.GetAI().Enable = true;
                                }
                            }


                            mAIPaused = false;
                        }
                        mAIBorn = true;
                    }
                    break;
                // Only in ENTER with a live unit: marks it for deletion and exits with force,
                // skipping slow motion and the exist hooks.
                case EEventName.EN_REGION_MONSTER_DESTORY:
                    {
                        if (mState == RegionState.ENTER)
                        {
                            Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(mId);
                            if (unit != null)
                            {
                                unit.IsDelete = true;
                                forceExist();
                            }
                        }
                    }
                    break;
                // Switches this client between running the AI and mirroring it. The sync component
                // is rebuilt when the AI flag differs from is_main_ai or none exists yet: for
                // example, with AI off and is_main_ai true it becomes EST_SEND with a 0.09f
                // interval and the AI is enabled.
                case EEventName.EN_REALTIMEClientIsMainAI:
                    {
                        if (mState == RegionState.ENTER)
                        {
                            {
                                Unit unit = Singleton<UnitManager>.GetSingleton().GetUnit(mId);
                                bool boolValue = System.Convert.ToBoolean(evt.GetParam("is_main_ai"));
                                {
                                    if (unit != null)
                                    {
                                        if (unit.GetAI().Enable != boolValue
                                            || (unit as Monster).RealPVPsyncComponent == null)
                                        {
                                            (unit as Monster).SetPVPSyncComponent(
                                                boolValue ?
                                                    RealPVPSynchronousComponent.ESynchronousType.EST_SEND :
                                                    RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                            if (boolValue)
                                            {
                                                (unit as Monster).RealPVPsyncComponent.
                                                    SetSynchronousTimeDelta(
                                                    0.09f);
                                            }
                                        }
                                        if (unit.GetAI().Enable != boolValue)
                                        {
                                            unit.GetAI().Enable = boolValue;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    break;
                // Throttled by the interval: "1203" parses to 1203 and is looked up in
                // RegionLogic.txt, while text that does not parse, or parses to 0, is shown as is.
                // The map tip uses mGKGlobalID and 1 when mBeHitPromptMapTipID is nonzero, and the
                // timer restarts at 0 after each prompt.
                case EEventName.EN_UNIT_BEHIT_PROMPT:
                    {
                        if (mBeHitPromptIntervalTime > 0)
                        {
                            if (mBeHitPromptDeltaTime > mBeHitPromptIntervalTime)
                            {
                                string prompt = "";
                                uint msgID = 0;
                                uint.TryParse(mBeHitPromptMsg, out msgID);
                                if (msgID != 0)
                                {
                                    prompt = StrTable.getStr(msgID, "RegionLogic.txt");
                                }
                                else
                                {
                                    prompt = mBeHitPromptMsg;
                                }

                                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                evt1.AddParam("MSG", prompt);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt1);

                                if (mBeHitPromptMapTipID != 0)
                                {
                                    API_Map.MonsterTip(mGKGlobalID, 1);
                                }

                                mBeHitPromptDeltaTime = 0;
                            }
                        }
                    }
                    break;
                default:
                    {
                        return true;
                    }
            }

            return true;

        }
        //------------------------------- 消息处理  ------------------------------- end

        public bool isFinish()
        {
            // True only in EXIST; HOOKEXIST, while slow motion or exist hooks are pending, does
            // not count as finished.
            return RegionState.EXIST == mState;
        }

        /// <summary>
        /// Acts only in ENTER, so calls before enter, during HOOKEXIST or after the exit do
        /// nothing.
        /// </summary>
        public void forceExist()
        {
            if (RegionState.ENTER == mState)
            {
                exist(true);
            }
        }
    }

    /// <summary>
    /// Holds the chests of a difficulty with a link to that difficulty; init does nothing and
    /// unInit drops the parent link but keeps the list. Its OnEvent returns true for any event.
    /// </summary>
    public class BaoXiangWave
    {
        public RegionDifficulty mParentRegionDifficulty;
        public List<BaoXiang> mBaoXiangs = new List<BaoXiang>();

        public BaoXiangWave(RegionDifficulty regionDifficult)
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
    /// Placement of a chest, with position defaulting to Vector3.zero and a link back to the owning
    /// BaoXiang.
    /// </summary>
    public class BaoXiangPos
    {
        public Vector3 pos = Vector3.zero;
        public float yaw;
        public BaoXiang mParentRegionBaoXiangPos;

        public BaoXiangPos(BaoXiang baoxiang)
        {
            mParentRegionBaoXiangPos = baoxiang;
        }

    }

}
