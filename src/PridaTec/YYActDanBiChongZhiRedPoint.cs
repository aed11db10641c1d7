namespace PridaTec
{
    /// <summary>
    /// The single-recharge activity has a reward to claim.
    /// </summary>
    public class YYActDanBiChongZhiRedPoint : YYActRedPoint
    {
        public YYActDanBiChongZhiRedPoint()
        {
            mCareEvent.Add(EEventName.YYACT_MEIRIDANBICHONGZHI);
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
        }

        public override void ChangeState(EEventName name)
        {
            State = ActHasRedPoint(msg_php.YYActivityType.YYACT_CHARGE_VALUE);
        }
    }
}
