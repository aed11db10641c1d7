namespace PridaTec
{
    /// <summary>
    /// The strangers group of the friend list: a stranger sent a whisper not read yet.
    /// </summary>
    public class StrangerMsgRedPoint : BaseRedPoint
    {
        public StrangerMsgRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = null != PlayState.mainPlayer && null != PlayState.mainPlayer.Attribute.mFriendData
                && FriendTableRedPoint.HasUnread(PlayState.mainPlayer.Attribute.mFriendData.strangers);
        }
    }
}
