namespace PridaTec
{
    /// <summary>
    /// The talent screen's upgrade button: the selected star can go up a quality with the star
    /// dust the player has.
    /// </summary>
    public class TianFuXiLianShengPin : BaseRedPoint
    {
        public TianFuXiLianShengPin()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_XINGCHEN_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = null != PlayState.mainPlayer && TianFuXiLianUI.ShengPinAgrumentJudge();
        }
    }
}
