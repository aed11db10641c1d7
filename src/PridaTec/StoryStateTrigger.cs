/*
 * Story triggers that each wait for one game condition and then resume a waiting Lua routine. A
 * trigger is built with a Lua id and added to StateTriggerMgr, whose Update calls the trigger's
 * Update. Some triggers poll the condition in Update (unit distance, UI queue readiness, monster
 * health, touch input). Others register an event on an EventReceiver and react in OnEvent (battle
 * finish, map load, area exit). On success, mTriggered is set so later Updates return at once, and
 * Triggered sends EN_COROUTINE_RESTOR with the Lua id as "funID" and then calls Destory.
 */
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Fires once the two units are closer than mDis. The receiver is created but never registered
    /// here, so OnEvent has nothing to react to and the trigger is driven only by Update.
    /// </summary>
    public class UnitDistanceTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        int mUnitAID;
        int mUnitBID;
        float mDis;
        public UnitDistanceTrigger(TriggerStateType triggerStateType, int luaID, int unitAID, int unitBID, float dis)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mUnitAID = unitAID;
            mUnitBID = unitBID;
            mDis = dis;
        }

        public override void Update()
        {
            if (mTriggered == true) return;
            Unit unitA = Singleton<UnitManager>.GetSingleton().GetUnit(mUnitAID);
            Unit unitB = Singleton<UnitManager>.GetSingleton().GetUnit(mUnitBID);
            if(unitA != null && unitB != null)
            {
                // The distance is measured between the world positions of the units' game objects
                // and the test is strict. With mDis 3, a distance of exactly 3 does not fire. If
                // GetUnit finds either unit missing, this frame is skipped and the check repeats
                // on the next Update.
                float dis = Vector3.Distance(unitA.GetDynamicModel().GetGameObject().transform.position, unitB.GetDynamicModel().GetGameObject().transform.position);
                if(dis < mDis)
                {
                    // The flag is set before Triggered so every later Update returns at the guard
                    // instead of sending a second resume event.
                    mTriggered = true;
                    Triggered();
                }
            }
        }

        protected override  void Triggered()
        {
            // The resume event carries the Lua id under "funID" so its listener can tell which
            // waiting routine to continue.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected bool OnEvent(Event evt)
        {


            return true;
        }

        protected override void Destory()
        {
            mEventReceiver = null;
        }
    }

    /// <summary>
    /// Event-driven. EN_Battle_Finsh is registered in the constructor and the trigger fires from
    /// OnEvent. Update only checks the flag.
    /// </summary>
    public class BattleFinishTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        public BattleFinishTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
        }

        public override void Update()
        {
            if (mTriggered == true) return;
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            if (eventName == EEventName.EN_Battle_Finsh)
            {
                mTriggered = true;
                Triggered();
            }


            return true;
        }

        protected override void Destory()
        {
            // Undoes the registration made in the constructor before the receiver reference is
            // dropped.
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver = null;
        }
    }

    /// <summary>
    /// Resumes the routine on the first EN_MapLoadFinish after construction.
    /// </summary>
    public class MapLoadFinishTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        public MapLoadFinishTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
        }
        public override void Update()
        {
        }

        protected override void Triggered()
        {
            // Unlike its siblings, this trigger sets the flag inside Triggered, because OnEvent
            // calls Triggered without setting it first.
            mTriggered = true;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            if (eventName == EEventName.EN_MapLoadFinish)
            {
                Triggered();
            }


            return true;
        }

        protected override void Destory()
        {
            // Removes the EN_MapLoadFinish registration made in the constructor.
            mEventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            mEventReceiver = null;
        }
    }

    /// <summary>
    /// Fires when the backup queue of whichever battle UI is open reports ready. The arena UI is
    /// checked first.
    /// </summary>
    public class CanChangWuJiangTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        ArenaBattleUI mArenaBattleUI;
        PVEBattle2UI mPVEBattle2UI;

        public CanChangWuJiangTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            // Both UI modules are looked up once, at construction. Update reads them without a
            // null check, so each must be available from GetUIModules when the trigger is built.
            mArenaBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>();
            mPVEBattle2UI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>();
        }

        public override void Update()
        {
            if (mTriggered == true) return;
            if (mArenaBattleUI.mState == UIModulesState.open)
            {
                if (mArenaBattleUI.mNonPersistenLogicMember.mWJBackupQueue.IsReady(null))
                {
                    mTriggered = true;
                    Triggered();
                }
            }
            else if(mPVEBattle2UI.mState == UIModulesState.open)
            {
                if (mPVEBattle2UI.mNonPersistenLogicMember.mWJBackupQueue.IsReady(null))
                {
                    mTriggered = true;
                    Triggered();
                }
            }
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected bool OnEvent(Event evt)
        {


            return true;
        }

        protected override void Destory()
        {
            mEventReceiver = null;
        }
    }

    /// <summary>
    /// Fires only when, on the same frame, the units are within range and unit A's skill at
    /// mSkillIndex is ready.
    /// </summary>
    public class UnitDistanceAndSkillValidTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        int mUnitAID;
        int mUnitBID;
        float mDis;
        int mSkillIndex;
        public UnitDistanceAndSkillValidTrigger(TriggerStateType triggerStateType, int luaID, int unitAID, int unitBID, float dis,int skillIndex)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mUnitAID = unitAID;
            mUnitBID = unitBID;
            mDis = dis;
            mSkillIndex = skillIndex;
        }

        public override void Update()
        {
            if (mTriggered == true) return;
            bool disPassed = false;
            Unit unitA = Singleton<UnitManager>.GetSingleton().GetUnit(mUnitAID);
            Unit unitB = Singleton<UnitManager>.GetSingleton().GetUnit(mUnitBID);
            if (unitA != null && unitB != null)
            {
                float dis = Vector3.Distance(unitA.GetDynamicModel().GetGameObject().transform.position, unitB.GetDynamicModel().GetGameObject().transform.position);
                if (dis < mDis)
                {
                    disPassed = true;
                }
            }


            // The skill test needs only unit A, so it runs even when unit B is missing. That frame
            // still cannot fire, because disPassed stays false.
            bool skillValid = false;
            if(unitA != null)
            {
                // The result of the as-cast is used directly, so mUnitAID must name a WuJiang.
                // mSkillIndex is read as an EUNIT_SKILL_INDEX value.
                ISkillCD skill = (unitA as WuJiang).GetSkill((EUNIT_SKILL_INDEX)mSkillIndex);
                if (skill != null && skill.IsReady)
                {
                    skillValid = true;
                }
            }

            // Both flags are recomputed every frame. For example, a unit in range whose skill is
            // still cooling down keeps waiting until both hold at once.
            if (disPassed && skillValid)
            {
                mTriggered = true;
                Triggered();
            }
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected bool OnEvent(Event evt)
        {


            return true;
        }

        protected override void Destory()
        {
            mEventReceiver = null;
        }
    }

    /// <summary>
    /// Polls every unit for the monster with the given global id and fires once its current HP
    /// drops below its max HP, meaning it has taken damage.
    /// </summary>
    public class MonsterBeHitTrigger : BaseStateTrigger
    {
        int mMonsterGID;

        public MonsterBeHitTrigger(TriggerStateType triggerStateType, int luaID, int monsterGID)
            : base(triggerStateType, luaID)
        {
            mMonsterGID = monsterGID;
        }

        public override void Update()
        {
            if (mTriggered == true) return;

            Dictionary<int, Unit>.Enumerator it = Singleton<UnitManager>.GetSingleton().GetAllUnits().GetEnumerator();
            while (it.MoveNext())
            {
                if(it.Current.Value.GetType() == UnitType.UT_Monster)
                {
                    Monster monster = it.Current.Value as Monster;
                    if(monster.mGKGlobalID == mMonsterGID)
                    {
                        if(monster.Attribute.mCurHp < monster.Attribute.mMaxHp)
                        {
                            mTriggered = true;
                            Triggered();
                        }
                        // The loop breaks at the first matching monster whether or not it has
                        // taken damage. Other monsters with the same id are never examined.
                        break;
                    }
                }
            }
            
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected override void Destory()
        {
        }
    }

    /// <summary>
    /// Fires when the first touch reaches the Ended phase. Only Unity's touch input is read, so
    /// mouse clicks do not count.
    /// </summary>
    public class NoTouchTrigger : BaseStateTrigger
    {
        public NoTouchTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            
        }

        public override void Update()
        {
            if (mTriggered == true) return;
            if(Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    mTriggered = true;
                    Triggered();
                }
            }
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected override void Destory()
        {
        }
    }

    /// <summary>
    /// Collects every monster with the given id and fires as soon as any of them is at or below the
    /// health ratio. With a ratio of 0.5, a monster at 500 of 1000 HP fires.
    /// </summary>
    public class SelectMonsterBloodTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;

        int mMonsterGKID;
        float mBloodTriggerRadio;
        List<Monster> mMonster = new List<Monster>();

        public SelectMonsterBloodTrigger(TriggerStateType triggerStateType, int luaID, int monsterGKID, float bloodTriggerRadio)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mMonsterGKID = monsterGKID;
            mBloodTriggerRadio = bloodTriggerRadio;
        }

        public override void Update()
        {
            if (mTriggered == true) return;
            // The list is refilled every frame so it holds only the monsters present in this
            // frame.
            mMonster.Clear();
            Dictionary<int, Unit>.Enumerator it = Singleton<UnitManager>.GetSingleton().GetAllUnits().GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value.GetType() == UnitType.UT_Monster)
                {
                    if((it.Current.Value as Monster).mGKGlobalID == mMonsterGKID)
                    {
                        Monster monster = it.Current.Value as Monster;
                        if(monster!=null)
                        {
                            mMonster.Add(monster);
                        }
                    }
                }
            }
            for(int i =0; i < mMonster.Count; i++)
            {
                // Both HP values are cast to float so the ratio is fractional. For example,
                // 499/1000 gives 0.499 rather than 0.
                if(mMonster[i]!=null && (float)mMonster[i].Attribute.mCurHp / (float)mMonster[i].Attribute.mMaxHp <= mBloodTriggerRadio)
                {
                    mTriggered = true;
                    Triggered();
                    // Returning after the first match keeps the resume event to one per trigger.
                    return;
                }
            }
        }

        protected virtual bool OnEvent(Event evt)
        {
            return true;
        }

        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }
        protected override void Destory()
        {
            mEventReceiver = null;
        }

    }

    /// <summary>
    /// Tracks a boss's health against a list of ratio thresholds and resumes the routine with the
    /// index reached. The constructor starts at beginbloodIndex, keeps the thresholds at or below
    /// the current ratio, and advances bloodIndex for each threshold that has already been passed.
    /// For example, thresholds [0.8, 0.5, 0.2] from index 0 with the boss at 0.6 leave bloodIndex 1
    /// and keep [0.5, 0.2].
    /// </summary>
    public class FenShengBOSSBloodTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;

        int mMonsterGKID;
        int bloodIndex;
        List<float> mBloodRadio = new List<float>();

        public FenShengBOSSBloodTrigger(TriggerStateType triggerStateType, int luaID, int monsterGKID, int beginbloodIndex, List<float> bloodRadio)
            : base(triggerStateType, luaID)
        {
            mMonsterGKID = monsterGKID;
            bloodIndex = beginbloodIndex;
            float curradio = CurMonsterBloodRadio();

            for (int i = beginbloodIndex; i < bloodRadio.Count; i++)
            {

                if(bloodRadio[i]<=curradio)
                {
                    mBloodRadio.Add(bloodRadio[i]);
                }
                else
                {
                    bloodIndex++;
                }

            }
        }

        /// <summary>
        /// Scans all units without breaking, so the last matching monster in enumeration order
        /// decides the result. With no match it returns 1, which is treated as full health.
        /// </summary>
        private float CurMonsterBloodRadio()
        {
            Monster monster = null;
            Dictionary<int, Unit>.Enumerator it = Singleton<UnitManager>.GetSingleton().GetAllUnits().GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.Value.GetType() == UnitType.UT_Monster )
                {
                    if ((it.Current.Value as Monster).mGKGlobalID == mMonsterGKID)
                    {
                        monster = it.Current.Value as Monster;
                    }
                }
            }
            if (monster != null)
            {
                return (float)monster.Attribute.mCurHp / (float)monster.Attribute.mMaxHp;
            }
            return 1;
        }

        public override void Update()
        {
            if (mTriggered == true) return;

            int passCount = 0;
            float blood = CurMonsterBloodRadio();
            // A ratio of 0 or below never fires. If the monster is gone, the ratio of 1 only fires
            // thresholds of 1 or more.
            if (blood > 0)
            {
                for (int i =0;i<mBloodRadio.Count;i++)
                {
                    // Counts every kept threshold the health has reached. Continuing the example,
                    // a drop to 0.45 counts 0.5 and sets bloodIndex to 2, while a drop straight to
                    // 0.1 counts both and sets it to 3. A threshold equal to the ratio at
                    // construction is kept there and then counts on the very first Update.
                    if(mBloodRadio[i] >= blood)
                    {
                        passCount++;
                    }
                }
                if(passCount > 0)
                {
                    bloodIndex += passCount;
                    Debug.LogWarning("blood : " + blood);
                    mTriggered = true;
                    Triggered();
                }
            }
        }

        protected virtual bool OnEvent(Event evt)
        {
            return true;
        }

        protected override void Triggered()
        {
			// The resume event also carries a parameter dictionary whose BloodIndex entry reports
			// how far along the threshold list the health has passed.
			Dictionary<string, object> funParamDic = new Dictionary<string, object> ();
			funParamDic ["BloodIndex"] = bloodIndex;

			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
			evt.AddParam("funID", mLuaId);
			evt.AddParam("funParam" ,funParamDic);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }

        protected override void Destory()
        {
            mEventReceiver = null;
        }

    }
    
    /// <summary>
    /// Event-driven. It listens for EN_REGIONAREA_EXIT and fires only when the event's AreaID
    /// matches mAreaID.
    /// </summary>
    public class AreaFinishTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;

        int mAreaID;

        public AreaFinishTrigger(TriggerStateType triggerStateType, int luaID, int areaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mAreaID = areaID;
        }

        public override void Update()
        {
            if (mTriggered == true) return;

        }

        protected  virtual bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            if (eventName == EEventName.EN_REGIONAREA_EXIT)
            {
                // Convert.ToInt32 accepts the parameter as any convertible type, such as a boxed
                // number or a numeric string. A missing (null) AreaID converts to 0, so it matches
                // only an area id of 0.
                if(mAreaID == System.Convert.ToInt32 (evt.GetParam("AreaID")))
                {
                    mTriggered = true;
                    Triggered();
                }
            }
            return true;
        }
        protected override void Triggered()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }
        protected override void Destory()
        {
            // Removes the EN_REGIONAREA_EXIT registration made in the constructor.
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            mEventReceiver = null;
        }

    }
}
