namespace PridaTec
{
    /// <summary>
    /// The daily page's battlefield entry: a battlefield with a bonus is open today.
    /// </summary>
    public class RiChangZhanChangRedPoint : BaseRedPoint
    {
        public RiChangZhanChangRedPoint()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = BattlefieldEnterUI.IsNeedShowRedPoint();
        }
    }
}
