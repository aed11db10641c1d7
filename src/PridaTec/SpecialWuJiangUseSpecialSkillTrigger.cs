/*
 * Resumes a Lua coroutine when a particular WuJiang, identified by its config uId, uses one of a
 * list of skills. The constructor binds the first living, visible WuJiang with that uId and raises
 * the static Unit.mTriggerMark for it. It can be limited to the main player's team. If no WuJiang
 * is found, the trigger marks itself fired and posts EN_STATETRIGGER_RETURN to its own receiver,
 * which OnEvent turns into an immediate resume. Otherwise, EN_PLAYER_PLAY_SKILL_INFO events from
 * the bound unit are matched against the skill list.
 */
using System;
using System.Collections.Generic;
namespace PridaTec
{
    public class SpecialWuJiangUseSpecialSkillTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;
        int mWuJiangID;
        List<int> mSkillID;

        Unit mWuJiang = null;
        public SpecialWuJiangUseSpecialSkillTrigger(TriggerStateType triggerStateType, int luaID, int wujiangID, List<int> skillID, bool selfTeam)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_PLAYER_PLAY_SKILL_INFO);
            mWuJiangID = wujiangID;
            mSkillID = skillID;

            foreach (KeyValuePair<int, Unit> unitPair in Singleton<UnitManager>.GetSingleton().GetAllUnits())
            {
                if (unitPair.Value.GetType() == UnitType.UT_WuJiang)
                {
                    // When selfTeam is false, a WuJiang from any team is accepted. When it is
                    // true, only MAINPLAYER_TEAM is accepted.
                    if(selfTeam == false || (selfTeam == true && unitPair.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM))
                    {
                        if (unitPair.Value.IsDie == false && unitPair.Value.GetDynamicModel().GetActive() == true)
                        {
                            // The config uId is widened to long before it is compared with the int
                            // wujiangID.
                            if ((long)(unitPair.Value as WuJiang).WuJiangInfo.WuJiangCfg.uId == wujiangID)
                            {
                                mWuJiang = unitPair.Value;
                                // The counter is raised only when a WuJiang is bound, and it is
                                // lowered only on the skill-match path below.
                                Unit.mTriggerMark++;
                                break;
                            }
                        }
                    }
                }
            }
            if(mWuJiang == null)
            {
                mTriggered = true;
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STATETRIGGER_RETURN), mEventReceiver);
            }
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
                case EEventName.EN_PLAYER_PLAY_SKILL_INFO:
                    {
                        Unit unit = evt.GetParam("Unit") as Unit;
                        if (mWuJiang == unit)
                        {
                            // SkillID is converted with Convert.ToInt32, and the loop stops at the
                            // first equal entry in mSkillID.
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
                                Unit.mTriggerMark--;
                                mTriggered = true;
                                Triggered();
                            }
                        }
                        break;
                    }
                // This is reached through the event the constructor posts when no WuJiang was
                // bound. It resumes Lua without touching the counter, which matches the counter
                // never having been raised.
                case EEventName.EN_STATETRIGGER_RETURN:
                    {
                        Triggered();
                        break;
                    }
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
            mEventReceiver.UnregisterEvent(EEventName.EN_PLAYER_PLAY_SKILL_INFO);
            mEventReceiver = null;
        }
    }
}
