/*
 * Polls a set of on-field WuJiang each frame. As soon as any of them has its EUNIT_SKILL_MINJIANG
 * skill ready, it resumes the Lua coroutine and passes that WuJiang's formation slot. The
 * candidate list is built at construction and rebuilt on each EN_QIEHUAN_SUCCESS event, so later
 * changes among the around units are picked up.
 */
using System.Collections.Generic;
namespace PridaTec
{
    public class WuJiangAoYiValidTrigger : BaseStateTrigger
    {
        protected EventReceiver mEventReceiver;

        private WuJiang mTriggerWuJiangs;
        List<WuJiang> mWuJiangs = new List<WuJiang>();
        public WuJiangAoYiValidTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_QIEHUAN_SUCCESS);
            MatchWuJiang();
        }
        /// <summary>
        /// Collects every WuJiang around in formation jobs 1 to 3.
        /// </summary>
        void MatchWuJiang()
        {
            // Clearing first means a rebuild replaces the list instead of adding duplicates.
            mWuJiangs.Clear();
            foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
            {
                if (pair.Value.GetType() == UnitType.UT_WuJiang)
                {
                    WuJiang wuJiang = pair.Value as WuJiang;
                    if (((int)wuJiang.mFormationJobOnBattle >= 1 && (int)wuJiang.mFormationJobOnBattle <= 3))
                    {
                        mWuJiangs.Add(wuJiang);
                    }
                }
            }
        }
        public override void Update()
        {
            if (mTriggered == true)
                return;

            // The list is scanned in the order it was collected, so when several WuJiang are ready
            // in the same frame, the earliest one in the list is reported.
            for (int i = 0; i < mWuJiangs.Count; i++)
            {
                if (mWuJiangs[i] != null)
                {
                    if (mWuJiangs[i].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG).IsReady == true)
                    {
                        // mTriggered is set before Triggered runs, so later Update calls return at
                        // the guard above.
                        mTriggered = true;
                        mTriggerWuJiangs = mWuJiangs[i];
                        Triggered();
                        break;
                    }
                }
            }
        }
        protected virtual bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_QIEHUAN_SUCCESS:
                    {
                        MatchWuJiang();
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        protected override void Triggered()
        {
            //调用触发接口
            Dictionary<string, System.Object> funParam = new Dictionary<string, System.Object>();
            // For example, a WuJiang in formation job 2 is passed as WuJiangIndex 1.
            funParam["WuJiangIndex"] = (int)mTriggerWuJiangs.mFormationJobOnBattle - 1;//转成lua索引

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", funParam);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }
        protected override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_QIEHUAN_SUCCESS);
            mEventReceiver = null;
            // Dropping the chosen WuJiang and the candidate list after the resume event releases
            // the references the trigger holds.
            mTriggerWuJiangs = null;
            mWuJiangs.Clear();
        }
    }
}
