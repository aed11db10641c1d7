// Stand-in for the game's server: the guilds' ore war (job J51) on the activity channel
// (ActProto.cs). Each guild's mine and member ranking live with the guild (UnionData.Ore,
// OreRank), the player's raids in PlayerData.WarOfOre; raid sizes are the client's WarOfOreCfg.txt.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_WAR_OF_ORE)]
        private void OnWarOfOre(MsgActProtos proto)
        {
            MsgWarOfOreProto ask = proto.war_of_ore;
            UnionData union = MyUnion();
            if (ask == null || union == null)
            {
                return;
            }
            MsgWarOfOreProto ret = new MsgWarOfOreProto();
            ret.sub_proto = ask.sub_proto;
            switch (ask.sub_proto)
            {
                // Every guild's mine, the raids open.
                case MsgWarOfOreProto.eSubProtoID.AREA_INFO:
                    ret.area_data = new MsgAreaData();
                    ret.area_data.state = WarOfOreState.WOOS_TUXI;
                    foreach (UnionData each in Data.Unions)
                    {
                        ret.area_data.union.Add(Mine(each));
                    }
                    break;
                case MsgWarOfOreProto.eSubProtoID.ACT_DATA:
                    ret.act_data = Data.WarOfOre;
                    ret.act_data.user_data = (int)ask.sub_proto;
                    break;
                // The members' ranking; the player's own rank is 0 when unranked, as the client reads it.
                case MsgWarOfOreProto.eSubProtoID.PLAYER_RANK:
                    ret.player_rank = union.OreRank;
                    ret.player_rank.type = eRankType.RT_ORE_PLAYER;
                    MsgRankItem self = union.OreRank.items.Find(i => i.guid == (uint)Data.Info.guid);
                    ret.player_rank.self_rank = self == null ? 0 : self.rank;
                    break;
                // The other guilds, with the raids each has taken, on one page.
                case MsgWarOfOreProto.eSubProtoID.UNION_RANK:
                    ret.urank = new MsgURank();
                    ret.urank.rank = new MsgRankList();
                    ret.urank.begin = 1;
                    ret.urank.max_page = 1;
                    ret.urank.ore_level = 1;
                    foreach (UnionData other in Data.Unions)
                    {
                        if (other != union)
                        {
                            MsgRankItem item = new MsgRankItem();
                            item.guid = other.Detail.Guid;
                            item.name = other.Detail.Name;
                            item.icon = other.Detail.Icon;
                            other.Detail.MemberInfo.MemberInfo.ForEach(m => item.score += m.fight_power);
                            item.count = Mine(other).been_tuxi_count;
                            item.rank = ret.urank.rank.items.Count + 1;
                            ret.urank.rank.items.Add(item);
                        }
                    }
                    break;
                // A raid on a guild's mine: one of the day's raids, the raid's free digs and its
                // ores (WarOfOreCfg.txt's free digs and ores a group, the four kinds in turn).
                case MsgWarOfOreProto.eSubProtoID.PLAYER_TUXI_START:
                    UnionData target = Data.Unions.Find(u => u.Detail.Guid == (uint)ask.intv.value);
                    if (target == null)
                    {
                        return;
                    }
                    Mine(target).been_tuxi_count++;
                    MsgWOOPlayerData raid = Data.WarOfOre;
                    raid.tx_info.count++;
                    raid.tx_info.t_u_guid = (int)target.Detail.Guid;
                    raid.wk = new MsgWaKuangData();
                    raid.wk.can_ore_count = (uint)int.Parse(TableValue("WarOfOreCfg.txt", "MianFeiChuTou"));
                    raid.ore_info.Clear();
                    int ores = int.Parse(TableValue("WarOfOreCfg.txt", "TXKuangShiMeiZuNumber"));
                    for (int i = 0; i < ores; i++)
                    {
                        MsgOreInfo ore = new MsgOreInfo();
                        ore.type = (eOreType)(i % 4 + 1);
                        raid.ore_info.Add(ore);
                    }
                    raid.user_data = (int)ask.sub_proto;
                    ret.act_data = raid;
                    Save();
                    break;
                default:
                    return;
            }
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_WAR_OF_ORE;
            reply.war_of_ore = ret;
            ReplyAct(reply);
        }

        /// <summary>A guild's mine, named after the guild.</summary>
        private static MsgOreUnion Mine(UnionData union)
        {
            PlayerData.FillEmpty(union);
            union.Ore.guid = union.Detail.Guid;
            union.Ore.name = union.Detail.Name;
            union.Ore.res = union.Detail.Icon;
            union.Ore.leader = union.Detail.owner_name;
            union.Ore.level = union.Detail.Level;
            if (union.Ore.ore_level == 0)
            {
                union.Ore.ore_level = 1;
            }
            return union.Ore;
        }
    }
}
