// Stand-in for the game's server: the wild maps. The rooms of a scene are the player file's
// OutDoorRooms of that scene type.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        [Answers(NET_MSG_C2S.NET_CCMsgRequestOutDoorRoom)]
        private void OnRequestOutDoorRoom(MsgRequsetRoom request)
        {
            MsgOutDoorInfo info = new MsgOutDoorInfo();
            info.type = request.type;
            info.page = request.page;
            info.room.AddRange(Data.OutDoorRooms.FindAll(r => r.roomtype == request.type));
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOutDoorRoom, info);
        }
    }
}
