using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// The friends group of the friend list: one of the player's friends sent a whisper not read
    /// yet.
    /// </summary>
    public class FriendTableRedPoint : BaseRedPoint
    {
        public FriendTableRedPoint()
        {
            mCareEvent.Add(EEventName.EN_FRIEND_MSG_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            State = null != PlayState.mainPlayer && null != PlayState.mainPlayer.Attribute.mFriendData
                && HasUnread(PlayState.mainPlayer.Attribute.mFriendData.friends);
        }

        /// <summary>
        /// True when one of the players has unread whispers.
        /// </summary>
        public static bool HasUnread(List<MsgFriendInfo> players)
        {
            for (int i = 0; i < players.Count; i++)
            {
                if (FriendItem.listNotReadGuid.ContainsKey((uint)players[i].guid))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
