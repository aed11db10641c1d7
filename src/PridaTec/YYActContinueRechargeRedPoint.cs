namespace PridaTec
{
    /// <summary>
    /// The continuous recharge activity has a finished day not yet claimed.
    /// </summary>
    public class YYActContinueRechargeRedPoint : YYActRedPoint
    {
        public YYActContinueRechargeRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_CONTINUERECHARGERDPOINT);
            mCareEvent.Add(EEventName.YYACT_CONTINUERECHARGE);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_ContinuousRecharge);
        }
    }
}
