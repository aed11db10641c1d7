namespace PridaTec
{
    /// <summary>
    /// Someone has asked to be the player's friend and is waiting for an answer.
    /// </summary>
    public class FriendRequsetRedPoint : BaseRedPoint
    {
        public FriendRequsetRedPoint()
        {
            mCareEvent.Add(EEventName.EN_NET_S2CMsgFriendAddReqList);
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = CheckNewFriendRequset();
        }

        public static bool CheckNewFriendRequset()
        {
            return null != PlayState.mainPlayer && null != PlayState.mainPlayer.Attribute.mFriendData
                && PlayState.mainPlayer.Attribute.mFriendData.reqs.Count > 0;
        }
    }
}
