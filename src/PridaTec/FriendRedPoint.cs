namespace PridaTec
{
    /// <summary>
    /// The hall's friend button: a friend request waits or a whisper is unread.
    /// </summary>
    public class FriendRedPoint : BaseRedPoint
    {
        public FriendRedPoint()
        {
            mCareEvent.Add(EEventName.EN_NET_S2CMsgFriendAddReqList);
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = FriendRequsetRedPoint.CheckNewFriendRequset() || FriendMsgRedPoint.CheckNewFriendMsg();
        }
    }
}
