namespace PridaTec
{
    /// <summary>
    /// The daily VIP gift can be taken: a VIP player has taken none today, or has gone up a VIP
    /// level since taking it.
    /// </summary>
    public class YYActVipGiftRedPoint : BaseRedPoint
    {
        public YYActVipGiftRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.EN_GETVIPGIFTSUCCESS);
            mCareEvent.Add(EEventName.EN_UpdateDayReset);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
        }

        public override void ChangeState(EEventName name)
        {
            if (null == PlayState.mainPlayer)
            {
                State = false;
                return;
            }
            int taken = PlayState.mainPlayer.mCompleteMember.CurGetVipGift;
            int vipLevel = PlayState.mainPlayer.Attribute.mVIPLevel;
            State = -1 == taken ? vipLevel > 0 : taken < vipLevel;
        }
    }
}
