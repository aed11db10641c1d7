/*
 * Resumes a Lua coroutine when a specific monster casts one of a list of skills. The monster is
 * not looked up at construction. The first EN_REGIONMONSTER_CREATE event whose monster has the
 * matching mGKGlobalID binds it, and later EN_MONSTER_PLAY_SKILL_INFO events from that unit are
 * checked against the skill list. Binding raises the static Unit.mTriggerMark, and a matching
 * skill lowers it before the trigger fires.
 */
using System;
using System.Collections.Generic;
namespace PridaTec
{
    public class SpecialMonsterUseSpecialSkillTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;
        int mMonsterGKID;
        /// <summary>
        /// These are the skill ids that count as a match, and any one of them fires the trigger.
        /// </summary>
        List<int> mSkillID;

        Unit mMonster;
        public SpecialMonsterUseSpecialSkillTrigger(TriggerStateType triggerStateType, int luaID, int monsterGKID, List<int> skillID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MONSTER_PLAY_SKILL_INFO);
            mMonsterGKID = monsterGKID;
            mSkillID = skillID;


        }
        public override void Update()
        {
            if (mTriggered == true)
                return;
        }
        protected virtual bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_MONSTER_PLAY_SKILL_INFO:
                    {
                        Unit unit = evt.GetParam("Unit") as Unit;
                        // This is a reference comparison, so only skill events from the bound
                        // monster instance are considered.
                        if (mMonster == unit)
                        {
                            // The SkillID parameter is converted with Convert.ToInt32, so a boxed
                            // value of any numeric type is accepted.
                            int skillID = Convert.ToInt32(evt.GetParam("SkillID"));
                            bool find = false;
                            for (int i = 0; i < mSkillID.Count; i++)
                            {
                                if (skillID == mSkillID[i])
                                {
                                    find = true;
                                    break;
                                }
                            }
                            if (find)
                            {
                                // The counter is lowered here to balance the raise made when the
                                // monster was bound. Destory itself leaves the counter alone.
                                Unit.mTriggerMark--;
                                mTriggered = true;
                                Triggered();
                            }
                        }
                        break;
                    }
                case EEventName.EN_REGIONMONSTER_CREATE:
                    {
                        // Once a monster is bound, later creation events are ignored, so the first
                        // match wins and the counter is raised only once.
                        if (mMonster == null)
                        {
                            Monster monster = evt.GetParam("Monster") as Monster;
                            if (monster.mGKGlobalID == mMonsterGKID)
                            {
                                Unit.mTriggerMark ++;
                                mMonster = monster;
                            }
                        }
                    }
                    break;
                default:
                    break;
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
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MONSTER_PLAY_SKILL_INFO);
            mEventReceiver = null;
        }
    }
}
