/*
 * Caches the latest MsgRankList per rank type from arena and offline-arena packets and direct
 * updates. Offline-arena packets and UpdateRankList post EN_RANKLIST_UPDATE with the type, and
 * readers fetch the cached list through GetRankListInfo.
 */
namespace PridaTec
{
	using System.Collections.Generic;
	using UnityEngine;
    using Proto = NetProto;

    public class RankListInfo
    {
        public Dictionary<Proto.eRankType, Proto.MsgRankList> rankListInfo = new Dictionary<Proto.eRankType, Proto.MsgRankList>();

        /// <summary>
        /// Stores the list only for RANK_LIST sub-protocols whose need_update is set; no event is
        /// posted.
        /// </summary>
        public void UnPacket(Proto.MsgArenaProto info)
        {
            if(info.sub_proto == NetProto.MsgArenaProto.eSubProtoID.RANK_LIST && info.rank_list_ret != null)
            {
                if (info.rank_list_ret.need_update)
                {
                    rankListInfo[info.rank_list_ret.type] = info.rank_list_ret;
                }
            }
        }
        /// <summary>
        /// Stores the list whatever need_update holds, copies self_rank into the player's arena
        /// info, then posts the update event.
        /// </summary>
        public void UnPacket(Proto.MsgOfflineArena info)
        {
            if (info.sub_proto == NetProto.MsgOfflineArena.eSubProtoID.RANK_LIST && info.rank_list_ret != null)
            {
                rankListInfo[info.rank_list_ret.type] = info.rank_list_ret;

                PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank = info.rank_list_ret.self_rank;

                Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RANKLIST_UPDATE);
                e.AddParam("type", info.rank_list_ret.type);
                Singleton<EventManager>.GetSingleton().PostEvent(e);
            }
        }

        /// <summary>
        /// The event is posted even when need_update is false and the cache is left unchanged.
        /// </summary>
        public void UpdateRankList(Proto.MsgRankList rankList)
        {
            if (rankList.need_update)
            {
                rankListInfo[rankList.type] = rankList;
            }
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RANKLIST_UPDATE);
            e.AddParam("type" , rankList.type);
            Singleton<EventManager>.GetSingleton().PostEvent(e);
        }

        /// <summary>
        /// Returns null for types never received.
        /// </summary>
        public Proto.MsgRankList GetRankListInfo(Proto.eRankType type)
        {
            Proto.MsgRankList rlInfo = null;
            if (rankListInfo.TryGetValue(type, out rlInfo))
            {
                return rankListInfo[type];
            }
            else
            {
                return null;
            }
        }
    }
}
