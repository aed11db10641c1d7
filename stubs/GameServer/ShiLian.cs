// Stand-in for the game's server: the trial tower (AT_SHI_LIAN on the activity channel). The
// tower's records and the player's floors are act_data.shi_lian of the player file; a floor is
// entered at the region of the client's ShiLianLevelCfg.txt.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_SHI_LIAN)]
        private void OnShiLian(MsgActProtos request)
        {
            MsgShiLianClientProto asked = request.shi_lian;
            MsgShiLianPlayerData player = Data.Info.act_data.shi_lian;
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_SHI_LIAN;
            reply.shi_lian = new MsgShiLianClientProto();
            reply.shi_lian.level_id = asked.level_id;
            if (asked.shi_lian_act_data != null)
            {
                // The client holds the version it asks with: nothing newer to send.
                if (asked.shi_lian_act_data.version == player.act_data.version)
                {
                    return;
                }
                reply.shi_lian.shi_lian_act_data = player.act_data;
            }
            else if (asked.shi_lian_player_data != null)
            {
                if (asked.shi_lian_player_data.version == player.version)
                {
                    return;
                }
                reply.shi_lian.shi_lian_player_data = player;
            }
            else if (asked.shi_lian_enter_region != null)
            {
                string[] floor = TableRows("ShiLianLevelCfg.txt").Find(r => r[0] == asked.level_id.ToString());
                if (floor == null)
                {
                    return;
                }
                SendFighters(int.Parse(floor[1]), (int)PublicEnum.ERegionType.ETR_SHI_LIAN, eFormationType.FORMATION_TYPE_SHI_LIAN);
                CCMsgChangeRegion change = new CCMsgChangeRegion();
                change.region_res_id = int.Parse(floor[1]);
                Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, change);
                return;
            }
            else if (asked.shi_lian_result != null)
            {
                // The fight's end as the client saw it: one attempt of the floor more.
                MsgShiLianLevelPlayerData floor = player.level_data.Find(l => l.id == asked.level_id) ?? player.new_level;
                reply.shi_lian.shi_lian_result = asked.shi_lian_result;
                reply.shi_lian.shi_lian_result.use_cnt = (floor != null ? floor.already_change_cnt : 0) + 1;
                if (floor != null)
                {
                    floor.already_change_cnt = reply.shi_lian.shi_lian_result.use_cnt;
                }
                // A won next floor is cleared: it joins the cleared floors and the one above is next.
                if (asked.shi_lian_result.is_win && !asked.shi_lian_result.is_exit && floor != null && floor == player.new_level)
                {
                    player.level_data.Add(floor);
                    player.new_level = new MsgShiLianLevelPlayerData();
                    player.new_level.id = floor.id + 1;
                    reply.shi_lian.shi_lian_result.pass_level_data = floor;
                    reply.shi_lian.shi_lian_result.new_level_data = player.new_level;
                }
                Save();
            }
            else if (asked.shi_lian_buff != null)
            {
                MsgShiLianLevelPlayerData floor = Floor(asked.level_id);
                if (floor == null)
                {
                    return;
                }
                if (asked.shi_lian_buff.select_id > 0)
                {
                    // The pick among the blessings offered, stored as sent.
                    floor.buff_id = asked.shi_lian_buff.select_id;
                }
                else
                {
                    // A draw (times = the floor's draws so far + 1) at ShiLianCfg's QiFuCostZS
                    // price of its place: the blessings of the client's ShiLianAddBuffCfg.txt, up to three.
                    string[] costs = TableValue("ShiLianCfg.txt", "QiFuCostZS").Split('_');
                    if (!SpendDiamonds(int.Parse(costs[System.Math.Min(asked.shi_lian_buff.times - 1, costs.Length - 1)])))
                    {
                        return;
                    }
                    floor.buff_select_times = asked.shi_lian_buff.times;
                    floor.buff_id = 0;
                    floor.buff_id_list.Clear();
                    foreach (string[] row in TableRows("ShiLianAddBuffCfg.txt"))
                    {
                        if (floor.buff_id_list.Count < 3)
                        {
                            floor.buff_id_list.Add(int.Parse(row[0]));
                        }
                    }
                }
                Save();
                reply.shi_lian.shi_lian_buff = new MsgShiLianSelectBuff();
                reply.shi_lian.shi_lian_buff.times = floor.buff_select_times;
                reply.shi_lian.shi_lian_buff.select_id = floor.buff_id;
                reply.shi_lian.shi_lian_buff.buff_id.AddRange(floor.buff_id_list);
            }
            else if (asked.shi_lian_sao_dang != null)
            {
                // A sweep of the cleared floors but ShiLianCfg's SaoDanResetGKCount last ones: each
                // floor's ShiLianLevelCfg Drop rewards given, the player counted among the floor's
                // passers of the day.
                int floors = player.level_data.Count - int.Parse(TableValue("ShiLianCfg.txt", "SaoDanResetGKCount"));
                if (floors <= 0)
                {
                    return;
                }
                reply.shi_lian.shi_lian_sao_dang = new MsgShiLianSaoDang();
                reply.shi_lian.shi_lian_sao_dang.goods = new CCMsgOpenBaoXiang_Ret();
                for (int level = 1; level <= floors; level++)
                {
                    int drop = int.Parse(TableRows("ShiLianLevelCfg.txt").Find(r => r[0] == level.ToString())[2]);
                    if (drop != 0)
                    {
                        reply.shi_lian.shi_lian_sao_dang.goods.award_list.AddRange(GiveRewardLibrary(drop));
                    }
                    MsgShiLianData.MsgShiLianLevelData today = player.act_data.level_data.Find(l => l.id == level);
                    if (today != null && !today.pass_player_guid.Contains((uint)Data.Info.guid))
                    {
                        today.pass_player_guid.Add((uint)Data.Info.guid);
                    }
                }
                player.act_data.version++;
                Save();
                reply.shi_lian.shi_lian_sao_dang.is_success = true;
            }
            else if (asked.get_personal_first_prize != null)
            {
                // A cleared floor's first-clear reward the player file holds (its pass_status): the
                // free goods, or for ShiLianLevelCfg's FirstCost diamonds the others.
                MsgShiLianLevelPlayerData floor = player.level_data.Find(l => l.id == asked.level_id);
                if (floor == null || floor.pass_status == null || !floor.pass_status.is_personal_first)
                {
                    return;
                }
                bool free = asked.get_personal_first_prize.is_use_free;
                string[] cfg = TableRows("ShiLianLevelCfg.txt").Find(r => r[0] == asked.level_id.ToString());
                if (!free && !SpendDiamonds(int.Parse(cfg[5])))
                {
                    return;
                }
                CCMsgOpenBaoXiang_Ret goods = free ? floor.pass_status.personal_first_free_goods_list : floor.pass_status.personal_first_non_free_goods_list;
                foreach (MsgActGoodsCfg award in goods != null ? goods.award_list : new System.Collections.Generic.List<MsgActGoodsCfg>())
                {
                    GiveReward(award);
                }
                floor.pass_status = null;
                Save();
                reply.shi_lian.get_personal_first_prize = new MsgShiLianGetPersonalFirstPrize();
                reply.shi_lian.get_personal_first_prize.is_use_free = free;
                reply.shi_lian.get_personal_first_prize.is_success = true;
            }
            else if (asked.shi_lian_rank_req != null)
            {
                // The tower's board (Rank.cs).
                reply.shi_lian.rank_list_ret = PlayerBoard(eRankType.RT_SHI_LIAN);
            }
            else
            {
                Log("no answer for this trial tower request");
                return;
            }
            ReplyAct(reply);
        }

        /// <summary>A floor's data: a cleared floor's, or the next floor's (new_level).</summary>
        private MsgShiLianLevelPlayerData Floor(int level)
        {
            MsgShiLianPlayerData player = Data.Info.act_data.shi_lian;
            MsgShiLianLevelPlayerData floor = player.level_data.Find(l => l.id == level);
            return floor ?? (player.new_level != null && player.new_level.id == level ? player.new_level : null);
        }
    }
}
