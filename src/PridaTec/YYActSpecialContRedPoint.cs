namespace PridaTec
{
    /// <summary>
    /// The special-condition activity has a finished goal not yet claimed.
    /// </summary>
    public class YYActSpecialContRedPoint : YYActRedPoint
    {
        public YYActSpecialContRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_SPECIALRECHERDPOINT);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_SPECIAL_COND);
        }
    }
}
