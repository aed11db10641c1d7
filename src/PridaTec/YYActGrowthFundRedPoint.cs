namespace PridaTec
{
    /// <summary>
    /// The growth fund has a level reward to claim.
    /// </summary>
    public class YYActGrowthFundRedPoint : YYActRedPoint
    {
        public YYActGrowthFundRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_GrowthFundERDPOINT);
            mCareEvent.Add(EEventName.YYACT_GrowthFundREFRESHERDPOINT);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_GROWTH_FUND);
        }
    }
}
