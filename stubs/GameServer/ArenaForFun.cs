// Stand-in for the game's server: the live arena for fun (AT_ARENA_FOR_FUN), answered from the
// player's act_data.arena like the ranked one; no trophies change.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The arena's data (its for-fun reports among it), with what the client asked to do with it.</summary>
        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_ARENA_FOR_FUN)]
        private void OnArenaForFun(MsgActProtos request)
        {
            if (request.arena.sub_proto != MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE)
            {
                Log("no answer for arena for fun " + request.arena.sub_proto);
                return;
            }
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_ARENA_FOR_FUN;
            reply.arena = new MsgArenaProto();
            reply.arena.sub_proto = request.arena.sub_proto;
            reply.arena.pl_act_data = ArenaData();
            if (request.arena.pl_act_data != null)
            {
                reply.arena.pl_act_data.client_user_data = request.arena.pl_act_data.client_user_data;
            }
            ReplyAct(reply);
        }

        /// <summary>
        /// Queuing for fun: the matching starts and finds at once the first other player of the
        /// arena's ranking (as for a ranked match), then the for-fun arena's region. The client
        /// fights it with the offline arena's attack lineup, whose fighters it takes from a
        /// lineup message of the offline arena's type.
        /// </summary>
        [AnswersAct(NET_MSG_C2S.NET_C2RMsgReqEnterAct, eActType.AT_ARENA_FOR_FUN)]
        private void OnArenaForFunEnter(MsgReqEnterAct enter)
        {
            StartArenaMatch(eActType.AT_ARENA_FOR_FUN, 0, 402, PublicEnum.ERegionType.ETR_OFFLINE_ARENA, eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
        }

        /// <summary>A for-fun fight's end as the client saw it: the result as sent.</summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.AT_ARENA_FOR_FUN)]
        private void OnArenaForFunResult(MsgActResult result)
        {
            Reply(NET_MSG_S2C.NET_S2CMsgActResult, result);
        }
    }
}
