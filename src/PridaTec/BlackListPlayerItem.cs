using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// A blacklist row for a player as the friend data holds him (MsgBlackFriendInfo); the row
    /// itself, its remove button and the shared prefab are BlackListItem's.
    /// </summary>
    public class BlackListPlayerItem : BlackListItem
    {
        public BlackListPlayerItem(UITable parent, MsgBlackFriendInfo info)
            : base(parent, new CPlayerGuidAndNameAndResIDAndLevel { Guid = (int)info.guid, Name = info.name })
        {
            parent.repositionNow = true;
        }

        public void DestroySelf()
        {
            if (null != blackItemObject)
            {
                GameObject.Destroy(blackItemObject);
                blackItemObject = null;
            }
        }
    }
}
