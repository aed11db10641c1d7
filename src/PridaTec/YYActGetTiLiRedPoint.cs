/*
 * Turns the dot on while the current time is inside a stamina window whose ID the main player has
 * not recorded as taken. Along with the page-open, claim and day-reset events, it re-checks on a
 * per-second event, so a window that opens later lights the dot with no other event.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// A free stamina window (GetTiLi.txt) is open now and its stamina is not taken yet. The game
    /// day turns at 05:00, as on the stamina page.
    /// </summary>
    public class YYActGetTiLiRedPoint : BaseRedPoint
    {
        public YYActGetTiLiRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_GET_TILI_MSG);
            mCareEvent.Add(EEventName.EN_UpdateDayReset);
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            if (null == PlayState.mainPlayer || null == PlayState.mainPlayer.Attribute.mGetTiLiID)
            {
                State = false;
                return;
            }
            DateTime now = CommonUtils.TimeNow;
            // At 03:00 on the 10th the game day is the 9th, so a window of minutes 720 to 840 runs
            // 12:00 to 14:00 on the 9th and does not match.
            DateTime day = now.Hour < 5 ? now.AddDays(-1) : now;
            bool state = false;
            foreach (KeyValuePair<int, GetTiLiProperty> pair in Singleton<GetTiLiPropertyMgr>.GetSingleton().mGetTiLiDict)
            {
                GetTiLiProperty window = pair.Value;
                DateTime begin = day.Date.AddMinutes(window.mBeginTime);
                DateTime end = day.Date.AddMinutes(window.mEndTime);
                // Both ends count as inside, and the loop stops at the first open window not yet
                // taken.
                if (now >= begin && now <= end && !PlayState.mainPlayer.Attribute.mGetTiLiID.Contains(window.ID))
                {
                    state = true;
                    break;
                }
            }
            State = state;
        }
    }
}
