namespace PridaTec
{
    /// <summary>
    /// The daily page's endurance-dungeon entry: it is open and a run can be started.
    /// </summary>
    public class RiChangNELYRedPoint : BaseRedPoint
    {
        public RiChangNELYRedPoint()
        {
            mCareEvent.Add(EEventName.EN_NIER_UPDATERUKOU);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_REDPOINT_SECOND_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = NELYSystemUI.IsNeedShowRedPoint();
        }
    }
}
