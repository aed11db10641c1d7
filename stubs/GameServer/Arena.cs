// Stand-in for the game's server: the arenas on the activity channel. The ranked offline arena
// (AT_OFFLINE_ARENA) answers from the player's act_data.offline_arena and the RT_OFFLINE_ARENA
// ranking of the player file.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_OFFLINE_ARENA)]
        private void OnOfflineArena(MsgActProtos request)
        {
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_OFFLINE_ARENA;
            reply.offline_arena = new MsgOfflineArena();
            reply.offline_arena.sub_proto = request.offline_arena.sub_proto;
            switch (request.offline_arena.sub_proto)
            {
                case MsgOfflineArena.eSubProtoID.ACT_DATA:
                    reply.offline_arena.data = Data.Info.act_data.offline_arena;
                    break;
                case MsgOfflineArena.eSubProtoID.RANK_LIST:
                    reply.offline_arena.rank_list_ret = RankList(eRankType.RT_OFFLINE_ARENA);
                    break;
                case MsgOfflineArena.eSubProtoID.REFRESH_TARGET:
                    // The opponents: everyone else on the ranking.
                    foreach (MsgRankItem item in RankList(eRankType.RT_OFFLINE_ARENA).items)
                    {
                        if (item.guid != (uint)Data.Info.guid)
                        {
                            reply.offline_arena.targets.Add(item);
                        }
                    }
                    break;
                default:
                    Log("no answer for offline arena " + request.offline_arena.sub_proto);
                    return;
            }
            ReplyAct(reply);
        }
    }
}
