namespace PridaTec
{
    /// <summary>
    /// The friend tab's dot: some whisper has not been read yet.
    /// </summary>
    public class FriendMsgRedPoint : BaseRedPoint
    {
        public FriendMsgRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = CheckNewFriendMsg();
        }

        public static bool CheckNewFriendMsg()
        {
            return FriendItem.listNotReadGuid.Count > 0;
        }
    }
}
