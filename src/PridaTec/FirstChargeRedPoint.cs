/*
 * Lights the dot when any first-recharge activity holds a finish entry whose reward is not taken
 * yet, checked again when the hall opens and after a reward is collected.
 */
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// The first-recharge reward is reached and not taken yet.
    /// </summary>
    public class FirstChargeRedPoint : BaseRedPoint
    {
        public FirstChargeRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_FIRST_CHARGE_GET_REWARD);
        }

        public override void ChangeState(EEventName name)
        {
            bool state = false;
            foreach (KeyValuePair<int, YYActBase> act in Singleton<ActivityManager>.GetSingleton().AllYYActCfg)
            {
                MsgFirstActCfg firstCharge = act.Value as MsgFirstActCfg;
                // Activities of other kinds, or ones without player data yet, are skipped.
                if (null == firstCharge || null == firstCharge.mMsgPlayerOneYYActData || null == firstCharge.mMsgPlayerOneYYActData.player_data)
                {
                    continue;
                }
                foreach (var finish in firstCharge.mMsgPlayerOneYYActData.player_data.finish_data_list)
                {
                    // One untaken entry is enough, and later entries never turn it back off.
                    if (!finish.is_get)
                    {
                        state = true;
                    }
                }
            }
            // With no first-recharge activity, the dot stays off.
            State = state;
        }
    }
}
