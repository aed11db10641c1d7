namespace PridaTec
{
    /// <summary>
    /// The treasure bowl activity has something to claim.
    /// </summary>
    public class YYActJuBaoPenRedPoint : YYActRedPoint
    {
        public YYActJuBaoPenRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_JUBAOPENRDPOINT);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_JuBaoPen);
        }
    }
}
