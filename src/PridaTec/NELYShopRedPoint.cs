namespace PridaTec
{
    /// <summary>
    /// The endurance-dungeon points shop has new goods the player can afford.
    /// </summary>
    public class NELYShopRedPoint : BaseRedPoint
    {
        public NELYShopRedPoint()
        {
            mCareEvent.Add(EEventName.EN_NIER_UPDATERUKOU);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
        }

        public override void ChangeState(EEventName name)
        {
            State = null != PlayState.mainPlayer && NELYShangDianUI.IsNeedShowRedPoint();
        }
    }
}
