/*
 * Polls each frame until one unit's skill, given by unit id and skill index, is ready while the
 * unit is not in the IsInYingKong, IsInDead or IsChenMo states, and then resumes the Lua
 * coroutine.
 */
namespace PridaTec
{
    public class WuJiangSkillValidTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        int mWujiangUnitID;
        int mSkillIndex;
        public WuJiangSkillValidTrigger(TriggerStateType triggerStateType, int luaID, int wujiangUnitID, int skillIndex)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mWujiangUnitID = wujiangUnitID;
            mSkillIndex = skillIndex;
        }
        public override void Update()
        {
            if(mTriggered == false)
            {
                // A missing unit is not an error, and the trigger simply keeps polling until the
                // unit appears.
                Unit wj = Singleton<UnitManager>.GetSingleton().GetUnit(mWujiangUnitID);
                if(wj != null)
                {
                    WuJiang wuJiang = wj as WuJiang;
                    // The int index is cast straight to EUNIT_SKILL_INDEX. A null result from
                    // GetSkill also just means waiting another frame.
                    ISkillCD cd = wuJiang.GetSkill((EUNIT_SKILL_INDEX)mSkillIndex);
                    if(cd != null && cd.IsReady == true
                        && !wuJiang.IsInYingKong() && !wuJiang.IsInDead && !wuJiang.IsChenMo)
                    {
                        // This is set before Triggered so that no later frame fires a second time.
                        mTriggered = true;
                        Triggered();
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
        protected bool OnEvent(Event evt)
        {
            return true;
        }
        protected override void Destory()
        {
            mEventReceiver = null;
        }
    }
}
