// Stand-in for the game's server: the VIP gifts (job J55, and the hub's VIP gift of J52): the daily
// gift of the player's VIP level (vipgift.txt) and the VIP packs bought with diamonds (VipCfg.txt's
// price and RewardLibrary.txt's goods). The VIP level is the player's VipCfg.txt row.
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Today's gift: the vipgift.txt goods of the levels above the one taken today (-1: none) up
        /// to the player's VIP level; nothing when that level's gift is taken already.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgGetVipGiftEveryDay)]
        private void OnGetVipGiftEveryDay()
        {
            int level = int.Parse(VipRow()[0]);
            if (Data.Info.VipGiftEveryDay >= level)
            {
                return;
            }
            MsgGetVipGiftEveryDayRet ret = new MsgGetVipGiftEveryDayRet();
            ret.award_list = new CCMsgOpenBaoXiang_Ret();
            foreach (string[] row in TableRows("vipgift.txt"))
            {
                int rowLevel = int.Parse(row[0]);
                if (rowLevel <= Data.Info.VipGiftEveryDay || rowLevel > level)
                {
                    continue;
                }
                for (int i = 1; i < row.Length; i++)
                {
                    string[] goods = row[i].Split('_');
                    if (goods.Length >= 3)
                    {
                        ret.award_list.award_list.Add(ActGoods(int.Parse(goods[0]), goods[1], int.Parse(goods[2])));
                    }
                }
            }
            ret.award_list.award_list.ForEach(GiveReward);
            Data.Info.VipGiftEveryDay = level;
            ret.VipGiftEveryDay = level;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgGetVipGiftEveryDay_Ret, ret);
        }

        /// <summary>
        /// A level's VIP pack, once, at most the player's VIP level, for its price in diamonds; its
        /// goods are the level's RewardLibrary.txt row.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyVIPGift)]
        private void OnBuyVipGift(CCMsgBuyVipGift buy)
        {
            string[] row = TableRows("VipCfg.txt").Find(r => int.Parse(r[0]) == buy.viplevel);
            if (row == null || buy.viplevel > int.Parse(VipRow()[0]) || Data.Info.vipgift.Contains(buy.viplevel)
                || !SpendDiamonds(int.Parse(row[17])))
            {
                return;
            }
            Data.Info.vipgift.Add(buy.viplevel);
            MsgBuyVipGiftRet ret = new MsgBuyVipGiftRet();
            ret.vipgiftid = buy.viplevel;
            ret.prize = new CCMsgOpenBaoXiang_Ret();
            string[] goods = TableRows("RewardLibrary.txt").Find(r => r[0] == row[18]);
            for (int i = 1; goods != null && i < goods.Length; i++)
            {
                foreach (string reward in goods[i].Split(';'))
                {
                    string[] parts = reward.Split('_');
                    if (parts.Length >= 3)
                    {
                        ret.prize.award_list.Add(ActGoods(int.Parse(parts[0]), parts[1], int.Parse(parts[2])));
                    }
                }
            }
            ret.prize.award_list.ForEach(GiveReward);
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret, ret);
        }

        private static MsgActGoodsCfg ActGoods(int type, string name, int count)
        {
            MsgActGoodsCfg reward = new MsgActGoodsCfg();
            reward.type = type;
            reward.name = name;
            reward.count = count;
            return reward;
        }
    }
}
