using System;

namespace PridaTec
{
    /// <summary>
    /// The next-day login reward waits: it is switched on, not taken yet, and the day after the
    /// account was made has begun (local midnight).
    /// </summary>
    public class ActivitySecondAward : BaseRedPoint
    {
        public ActivitySecondAward()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_GETSECONDREWARDSUCCESS);
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            MainPlayer player = PlayState.mainPlayer as MainPlayer;
            if (null == player || !player.mCompleteMember.mNextLoginReward.DrawSecondDayLoginEnable
                || player.mCompleteMember.mNextLoginReward.IsGet)
            {
                State = false;
                return;
            }
            DateTime nextDay = player.Attribute.mAccountCreateTime.AddDays(1);
            State = CommonUtils.TimeNow >= new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
        }
    }
}
