/*
 * Resumes a Lua coroutine once any WuJiang on the main player's team is found carrying a given
 * buff, and reports that WuJiang's formation slot. Each EN_ADD_BUFF event starts a full scan
 * through Check, which turns the first match into a slot number, or -1 if there is none. The
 * static Unit.mTriggerMark is raised for the life of the trigger and lowered in Destory.
 */
using System.Collections.Generic;
namespace PridaTec
{
    using NetProto;
    public class WuJiangBuffedTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        int mBuffID = -1;

        /// <summary>
        /// This holds Check's latest result, where -1 means no main-team WuJiang carries the buff.
        /// </summary>
        int mTriggerKengWeiIndex = -1;
        public WuJiangBuffedTrigger(TriggerStateType triggerStateType, int luaID, int buffID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_ADD_BUFF);
            mBuffID = buffID;
            Unit.mTriggerMark ++;
        }
        /// <summary>
        /// Returns the mFormationJobOnBattle of the first main-team WuJiang whose buff list has an
        /// mResId equal to mBuffID, or -1 when none does. The scan follows the order of
        /// GetAllUnits.
        /// </summary>
        public int Check()
        {
            WuJiang wujiang = null;
            foreach (var unitPair in Singleton<UnitManager>.GetSingleton().GetAllUnits())
            {
                if (unitPair.Value.GetType() == UnitType.UT_WuJiang && unitPair.Value.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    for (int i = 0; i < unitPair.Value.Buffs.Count; i++)
                    {
                        if ((long)unitPair.Value.Buffs[i].mResId == mBuffID)
                        {
                            wujiang = unitPair.Value as WuJiang;
                            break;
                        }
                    }
                    if (wujiang != null)
                        break;
                }
            }

            if (wujiang != null)
            {
                return (int)wujiang.mFormationJobOnBattle;
            }
            return -1;
        }
        public override void Update()
        {
        }
        protected override void Triggered()
        {
            mTriggered = true;
            Dictionary<string, System.Object> funParam = new Dictionary<string, System.Object>();
            // For example, a WuJiang found in formation job 3 is reported as WuJiangIndex 2.
            funParam["WuJiangIndex"] = mTriggerKengWeiIndex - 1;//转成lua索引

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", funParam);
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
                        // The buff id in the event is not read. The whole unit set is rechecked
                        // instead, so a buff that is already present fires the trigger on the next
                        // buff added to any unit.
                        mTriggerKengWeiIndex = Check();
                        if (mTriggerKengWeiIndex != -1)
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
