// Stand-in for the game's server: the VIP gifts and the privilege shop (job J55, and the hub's VIP
// gift of J52): the daily gift of the player's VIP level (vipgift.txt), the VIP packs bought with
// diamonds (VipCfg.txt's price and RewardLibrary.txt's goods), the privilege cards (TeQuanKa.txt)
// and today's deal (RealRMBShop.txt), bought with red diamonds. The VIP level is the player's
// VipCfg.txt row.
using System;
using System.Collections.Generic;
using System.Globalization;
using NetProto;
using PublicEnum;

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
            ret.prize = LibraryReward(row[18]);
            ret.prize.award_list.ForEach(GiveReward);
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgBuyVIPGift_Ret, ret);
        }

        /// <summary>A RewardLibrary.txt row's rewards (every one of them; none for an unknown id).</summary>
        private static CCMsgOpenBaoXiang_Ret LibraryReward(string id)
        {
            CCMsgOpenBaoXiang_Ret rewards = new CCMsgOpenBaoXiang_Ret();
            string[] row = TableRows("RewardLibrary.txt").Find(r => r[0] == id);
            for (int i = 1; row != null && i < row.Length; i++)
            {
                foreach (string reward in row[i].Split(';'))
                {
                    string[] parts = reward.Split('_');
                    if (parts.Length >= 3)
                    {
                        rewards.award_list.Add(ActGoods(int.Parse(parts[0]), parts[1], int.Parse(parts[2])));
                    }
                }
            }
            return rewards;
        }

        /// <summary>
        /// A privilege card (TeQuanKa.txt's first part: id, name, price, days, daily reward ...)
        /// for its price in red diamonds. For oneself its days are added (from today, or from its end
        /// while it runs); a card given to another player counts among the player's gifts.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyTeQuanKa)]
        private void OnBuyTeQuanKa(MsgBuyTeQuanKa buy)
        {
            string[] card = CardRow(buy.tequankaid);
            if (card == null || !ChangeMoney(MoneyType.MT_RedDiamond, -int.Parse(card[2])))
            {
                return;
            }
            if (buy.targetid != 0)
            {
                Data.Info.ZengSongTeQuanKaCount++;
                PushAttri(EAttriType.EAT_ZENGSONGTEQUANKA, Data.Info.ZengSongTeQuanKaCount);
                Save();
                return;
            }
            // The player's cards are listed by card id; cards never bought ended long ago.
            while (Data.Info.TeQuanKa.Count <= buy.tequankaid)
            {
                CMsgTeQuanKa none = new CMsgTeQuanKa();
                none.EndTime = "2000-01-01 00:00:00";
                Data.Info.TeQuanKa.Add(none);
            }
            CMsgTeQuanKa held = Data.Info.TeQuanKa[buy.tequankaid];
            // A card's days are whole days, today the first: it ends at the midnight after its
            // last day.
            DateTime end = DateTime.Parse(held.EndTime, CultureInfo.InvariantCulture);
            held.EndTime = (end > DateTime.Now ? end : DateTime.Today).AddDays(int.Parse(card[3])).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Save();
            PushTeQuanKa();
        }

        /// <summary>A running card's daily reward (its RewardLibrary.txt row), once a day.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgGetYueKaPrize)]
        private void OnGetYueKaPrize(MsgTeQuanKaOpt get)
        {
            int id = (int)get.type;
            string[] card = CardRow(id);
            if (card == null || id >= Data.Info.TeQuanKa.Count || Data.Info.TeQuanKa[id].todayHasAward
                || DateTime.Parse(Data.Info.TeQuanKa[id].EndTime, CultureInfo.InvariantCulture) <= DateTime.Now)
            {
                return;
            }
            Data.Info.TeQuanKa[id].todayHasAward = true;
            CCMsgOpenBaoXiang_Ret reward = LibraryReward(card[4]);
            reward.award_list.ForEach(GiveReward);
            Save();
            Reply(NET_MSG_S2C.NET_CSMsgGetTeQuanKaPrize_Ret, reward);
            PushTeQuanKa();
        }

        /// <summary>Today's deal: RealRMBShop.txt's first row.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRealRMBShopGoodsID)]
        private void OnRealRMBShopGoodsID()
        {
            MsgRealRmbShopGoodsID ret = new MsgRealRmbShopGoodsID();
            ret.goodsid = int.Parse(TableRows("RealRMBShop.txt")[0][0]);
            Reply(NET_MSG_S2C.NET_CCMsgRealRMBShopGoodsID_Ret, ret);
        }

        /// <summary>Today's deal, once a day, for its deal price in red diamonds.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyRealRMBShopGoods)]
        private void OnBuyRealRMBShopGoods(MsgBuyRealRMBGoods buy)
        {
            string id = buy.id.ToString();
            string[] deal = TableRows("RealRMBShop.txt").Find(r => r[0] == id);
            if (deal == null || Data.Info.isBuyRealRMBShopGoods || !ChangeMoney(MoneyType.MT_RedDiamond, -int.Parse(deal[4])))
            {
                return;
            }
            Data.Info.isBuyRealRMBShopGoods = true;
            CCMsgOpenBaoXiang_Ret reward = LibraryReward(deal[2]);
            reward.award_list.ForEach(GiveReward);
            Save();
            Reply(NET_MSG_S2C.NET_CSMsgBuyRealRMBShopGoods_Ret, reward);
        }

        /// <summary>A card's row: TeQuanKa.txt's first part, before its first END.</summary>
        private static string[] CardRow(int id)
        {
            List<string[]> rows = TableRows("TeQuanKa.txt");
            int end = rows.FindIndex(r => r[0] == "END");
            return rows.GetRange(0, end < 0 ? rows.Count : end).Find(r => r[0] == id.ToString());
        }

        private void PushTeQuanKa()
        {
            CMsgTeQuanKaInfo info = new CMsgTeQuanKaInfo();
            info.TeQuanKa.AddRange(Data.Info.TeQuanKa);
            Push(NET_MSG_S2C.NET_CCMsgTeQuanKaInfo, info);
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
