// Stand-in for the game's server: the leaderboards (RankListMainUI). The other players' rows are
// the player file's RankLists; the player's own row is made from the player's data, and the guild
// boards from the guilds the file holds.
using System.Collections.Generic;
using System.Linq;
using NetProto;
using ProtoBuf;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>A board, always sent whole: the guilds' for the guild types, else the players'.</summary>
        [Answers(NET_MSG_C2S.NET_C2SReqRankList)]
        private void OnReqRankList(MsgReqRankList req)
        {
            bool guilds = req.type == eRankType.RT_UNION_LOCAL || req.type == eRankType.RT_UNION_WORLD;
            Reply(NET_MSG_S2C.NET_S2CRankListInfo, guilds ? UnionBoard(req.type) : PlayerBoard(req.type));
        }

        /// <summary>
        /// A players' board: the file's rows of the others, and the player's own row with the
        /// player's score on it (the level, the fight power, the fight power the highest tower
        /// floor was cleared with; on other boards the file's). Ranked by score, highest first.
        /// </summary>
        private MsgRankList PlayerBoard(eRankType type)
        {
            MsgRankList stored = Data.RankLists.Find(l => l.type == type);
            MsgRankList list = new MsgRankList();
            list.type = type;
            list.need_update = true;
            MsgRankItem own = null;
            if (stored != null)
            {
                foreach (MsgRankItem item in stored.items)
                {
                    if (item.guid == (uint)Data.Info.guid)
                    {
                        own = Serializer.DeepClone(item);
                    }
                    else
                    {
                        list.items.Add(Serializer.DeepClone(item));
                    }
                }
            }
            int score = own != null ? own.score : 0;
            switch (type)
            {
                case eRankType.RT_LEVEL:
                    score = Data.Info.level;
                    break;
                case eRankType.RT_FIGHT_V:
                    score = FightPower();
                    break;
                case eRankType.RT_SHI_LIAN:
                    // The fight power the highest floor was cleared with, as the tower's row shows it.
                    MsgShiLianLevelPlayerData highest = null;
                    foreach (MsgShiLianLevelPlayerData floor in Data.Info.act_data.shi_lian.level_data)
                    {
                        highest = highest == null || floor.id > highest.id ? floor : highest;
                    }
                    score = highest != null ? (int)highest.fight_power : 0;
                    break;
            }
            if (own != null || score > 0)
            {
                own = own ?? new MsgRankItem();
                own.score = score;
                FillOwnRow(own);
                list.items.Add(own);
            }
            RankByScore(list);
            return list;
        }

        /// <summary>The guilds of the file by their members' fight power, the player counted in the player's guild.</summary>
        private MsgRankList UnionBoard(eRankType type)
        {
            MsgRankList list = new MsgRankList();
            list.type = type;
            list.need_update = true;
            UnionData mine = MyUnion();
            foreach (UnionData union in Data.Unions)
            {
                MsgRankItem item = new MsgRankItem();
                item.guid = union.Detail.Guid;
                item.name = union.Detail.Name;
                item.level = union.Detail.Level;
                item.icon = union.Detail.Icon;
                item.leader = union.Detail.owner_name;
                foreach (CUnionMemberInfo member in union.Detail.MemberInfo.MemberInfo)
                {
                    item.score += member.Guid == Data.Info.guid ? 0 : member.fight_power;
                }
                item.score += union == mine ? FightPower() : 0;
                list.items.Add(item);
            }
            RankByScore(list);
            list.self_rank = mine != null ? list.items.Find(i => i.guid == mine.Detail.Guid).rank : -1;
            return list;
        }

        /// <summary>Orders the rows by score, highest first (ties keep their order), numbers them, and finds the player's.</summary>
        private void RankByScore(MsgRankList list)
        {
            List<MsgRankItem> items = list.items.OrderByDescending(i => i.score).ToList();
            list.items.Clear();
            list.items.AddRange(items);
            list.self_rank = -1;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].rank = i + 1;
                if (items[i].guid == (uint)Data.Info.guid)
                {
                    list.self_rank = i + 1;
                }
            }
        }

        /// <summary>The player's row as the player is now: name, level, head, frame, guild.</summary>
        private void FillOwnRow(MsgRankItem item)
        {
            item.guid = (uint)Data.Info.guid;
            item.name = Data.Name;
            item.level = Data.Info.level;
            item.res_id = Data.ResId;
            item.tou_xiang_kuang = Data.Info.curtouxiangkuangid;
            item.union_name = Data.Info.UnionName;
        }

        /// <summary>The player's fight power as the client is told it (Formation.cs PushFightPower).</summary>
        private int FightPower()
        {
            return (int)Data.Info.fight_power.max_fight_power;
        }
    }
}
