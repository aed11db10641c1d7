// Stand-in for the game's server: friends, strangers, the blacklist and duels (FriendSystem,
// QieCuoWaittingUI), and other players' details (FindPlayerDetileInfo). The lists are the player
// file's friend_data; the other players are its Players.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        private MsgGetPlayerInfo Player(uint guid)
        {
            return Data.Players.Find(p => p.guid == guid);
        }

        /// <summary>
        /// A player's details. The client sends a MsgInt (the guid) or a MsgKeyValue (the guid and
        /// a type the reply carries back, as the client picks its screen by it); both read as this.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgGetFriendInfo)]
        private void OnGetFriendInfo(MsgKeyValue req)
        {
            MsgGetPlayerInfo info = Player((uint)req.key);
            if (info == null)
            {
                return;
            }
            info.type = req.value;
            Reply(NET_MSG_S2C.NET_S2CMsgFriendGetPlayerInfo, info);
        }
    }
}
