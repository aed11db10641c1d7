using NetProto;

namespace PridaTec
{
    /// <summary>
    /// The chapter screen's formation button, lit as the hall's: the main formation has an open,
    /// empty slot while the player owns heroes that are not placed.
    /// </summary>
    public class ZhangJieZhenRongRedPoint : BaseRedPoint
    {
        public ZhangJieZhenRongRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FORMATION_UPDATE);
            mCareEvent.Add(EEventName.GETNEWHERO);
            mCareEvent.Add(EEventName.EN_RefreshKWRedPoint);
        }

        public override void ChangeState(EEventName name)
        {
            State = null != PlayState.mainPlayer
                && RedPointCommon.GetBuZhenTiShi(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
        }
    }
}
