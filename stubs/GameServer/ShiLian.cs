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
            }
            else
            {
                Log("no answer for this trial tower request");
                return;
            }
            ReplyAct(reply);
        }
    }
}
