namespace PridaTec
{
    /// <summary>
    /// The time-limited exchange has an exchange the player can make.
    /// </summary>
    public class YYActLimitExchangeRedPoint : YYActRedPoint
    {
        public YYActLimitExchangeRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_TimeLimitExChangeRDPOINT);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_GOODS_EXCHANGE);
        }
    }
}
