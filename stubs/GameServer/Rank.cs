// Stand-in for the game's server: the leaderboards (RankListMainUI), as the player file holds them.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>A board of the player file (empty when it holds none of the type), always sent whole.</summary>
        [Answers(NET_MSG_C2S.NET_C2SReqRankList)]
        private void OnReqRankList(MsgReqRankList req)
        {
            MsgRankList list = Data.RankLists.Find(l => l.type == req.type);
            if (list == null)
            {
                list = new MsgRankList();
                list.type = req.type;
                list.self_rank = -1;
            }
            list.need_update = true;
            Reply(NET_MSG_S2C.NET_S2CRankListInfo, list);
        }
    }
}
