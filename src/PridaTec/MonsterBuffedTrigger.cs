/*
 * Resumes a Lua coroutine once a given monster is found carrying a given buff. Each EN_ADD_BUFF
 * event starts a full scan of the units through Check instead of reading the event itself, so a
 * buff added to any unit causes a recheck. The static Unit.mTriggerMark counter is raised in the
 * constructor and lowered again in Destory, so it stays raised for as long as this trigger is
 * alive.
 */
namespace PridaTec
{
    public class MonsterBuffedTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        /// <summary>
        /// This is matched against Monster.mGKGlobalID and stays -1 until the constructor sets it.
        /// </summary>
        int mMonsterGKID = -1;

        int mBuffID = -1;
        public MonsterBuffedTrigger(TriggerStateType triggerStateType, int luaID, int monsterGKID , int buffID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_ADD_BUFF);
            mMonsterGKID = monsterGKID;
            mBuffID = buffID;
            Unit.mTriggerMark ++;
        }
        /// <summary>
        /// Returns true when a monster whose mGKGlobalID equals mMonsterGKID has a buff whose
        /// mResId equals mBuffID. The inner break leaves the buff loop, and the check that follows
        /// it ends the unit loop.
        /// </summary>
        public bool Check()
        {
            Monster monster = null;
            foreach(var unitPair in Singleton<UnitManager>.GetSingleton().GetAllUnits())
            {
                if(unitPair.Value.GetType() == UnitType.UT_Monster)
                {
                    if((unitPair.Value as Monster).mGKGlobalID == mMonsterGKID)
                    {
                        for (int i = 0; i < unitPair.Value.Buffs.Count; i++)
                        {
                            // mResId is widened to long before the comparison, so mBuffID is
                            // compared as a long too.
                            if ((long)unitPair.Value.Buffs[i].mResId == mBuffID)
                            {
                                monster = unitPair.Value as Monster;
                                break;
                            }
                        }
                        if (monster != null)
                            break;
                    }
                }
            }
            return monster != null;
        }
        public override void Update()
        {
        }
        protected override void Triggered()
        {
            mTriggered = true;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }
        protected bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_ADD_BUFF:
                    {
                        if (Check())
                            Triggered();
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        protected override void Destory()
        {
            Unit.mTriggerMark--;
            mEventReceiver.UnregisterEvent(EEventName.EN_ADD_BUFF);
            mEventReceiver = null;
        }
    }
}
