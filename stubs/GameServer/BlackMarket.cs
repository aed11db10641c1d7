// Stand-in for the game's server: the black market (job J31): diamond chest draws, each giving the
// next of the goods DrawBaoXiang.txt shows for the player's level and a lottery ticket, and the
// lottery's winners as the server keeps them.
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The lottery tickets and the prize pool as CCPlayerDrawBaoXiangUpdate tells them.</summary>
        private void PushLottery()
        {
            CCPlayerDrawBaoXiangUpdate update = new CCPlayerDrawBaoXiangUpdate();
            update.ZSFreeDrawCount = Data.Info.ZSFreeDrawCount;
            update.totalZuanShi = Data.LotteryPool;
            update.TicketList.AddRange(Data.LotteryTickets);
            Push(NET_MSG_S2C.NET_CCPlayerDrawBaoXiangUpdate, update);
        }

        /// <summary>
        /// A single draw is free while free draws are left, else takes a ticket, else diamonds (the
        /// first single's price, then the single price); ten draws take ten tickets or ten single
        /// prices. The diamonds go to the prize pool.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestZuanShiDrawBaoXiang)]
        private void OnZuanShiDrawBaoXiang(CCMsgRequestDrawBaoXiang draw)
        {
            CMsgDetailPlayerInfo info = Data.Info;
            List<string[]> settings = TableRows("DrawBaoXiang.txt").FindAll(r => r.Length == 2);
            string ticket = settings[0][1];
            int once = int.Parse(settings[1][1]);
            int draws = draw.isSingle ? 1 : 10;
            int diamonds = 0;
            if (draw.isSingle && info.ZSFreeDrawCount > 0)
            {
                info.ZSFreeDrawCount--;
            }
            else if (!TakeGoods(ticket, draws))
            {
                diamonds = draw.isSingle && !info.zsfirstdraw ? int.Parse(settings[2][1]) : once * draws;
                if (!SpendDiamonds(diamonds))
                {
                    return;
                }
            }

            string[] shown = TableRows("DrawBaoXiang.txt").Find(r => r.Length == 4 && r[0] == info.level.ToString())[3].Split('_');
            CCMsgOpenBaoXiangToClint ret = new CCMsgOpenBaoXiangToClint();
            for (int i = 0; i < draws; i++)
            {
                MsgActGoodsCfg goods = new MsgActGoodsCfg();
                goods.type = 2;
                goods.name = shown[(int)(info.total_draw_bao_xiang++ % shown.Length)];
                goods.count = 1;
                GiveReward(goods);
                CCMsgOpenBaoXiang_Ret prize = new CCMsgOpenBaoXiang_Ret();
                prize.award_list.Add(goods);
                ret.prize.Add(prize);
                Data.LotteryTickets.Add((int)info.total_draw_bao_xiang);
            }
            if (draw.isSingle)
            {
                info.DrawnZuanShiOnceCnt++;
                info.zsfirstdraw = true;
            }
            Data.LotteryPool += diamonds;
            Save();
            PushLottery();
            ret.DrawnZuanShiOnceCnt = info.DrawnZuanShiOnceCnt;
            ret.zsfirstdraw = info.zsfirstdraw;
            Reply(NET_MSG_S2C.NET_CCMsgRequestDrawBaoXiangRet, ret);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgRequestDrawRewardPlayerInfo)]
        private void OnDrawRewardPlayerInfo()
        {
            MsgDrawRewardPlayerInfo ret = new MsgDrawRewardPlayerInfo();
            ret.player_list.AddRange(Data.LotteryWinners);
            Reply(NET_MSG_S2C.NET_CCMsgRequestDrawRewardPlayerInfo_Ret, ret);
        }
    }
}
