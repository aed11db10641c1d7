namespace PridaTec
{
    /// <summary>
    /// A privilege card the player holds still has today's reward to take.
    /// </summary>
    public class TeQuanKaRedPoint : BaseRedPoint
    {
        public TeQuanKaRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UPDATE_TeQuanKaInfo);
            mCareEvent.Add(EEventName.EN_GetTeQuanKaPrize_RET);
            mCareEvent.Add(EEventName.EN_GetTeQuanKaOnePrize);
            mCareEvent.Add(EEventName.EN_UpdateDayReset);
        }

        /// <summary>
        /// A card counts as held when it has an end time.
        /// </summary>
        public override void ChangeState(EEventName name)
        {
            bool state = false;
            if (null != PlayState.mainPlayer && null != PlayState.mainPlayer.Attribute.mTeQuanKa)
            {
                for (int i = 0; i < PlayState.mainPlayer.Attribute.mTeQuanKa.Count; i++)
                {
                    NetProto.CMsgTeQuanKa card = PlayState.mainPlayer.Attribute.mTeQuanKa[i];
                    if (null != card && !string.IsNullOrEmpty(card.EndTime) && !card.todayHasAward)
                    {
                        state = true;
                        break;
                    }
                }
            }
            State = state;
        }
    }
}
