// Stand-in for the game's server: the bag (job J32): selling goods, opening chests and
// combining fragments.
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    /// <summary>What a chest in the bag gives when opened (the server's own store of chests).</summary>
    public class ChestContent
    {
        public string Name;
        public List<MsgActGoodsCfg> Items = new List<MsgActGoodsCfg>();
    }

    public partial class StandInServer
    {
        /// <summary>Each sold item goes for its GoodsList.txt price in gold.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgSellGoods)]
        private void OnSellGoods(CCMsgSellGoods sell)
        {
            int gold = 0;
            foreach (CSellGoods goods in sell.sellGoods)
            {
                if (TakeGoods(goods.oriName, goods.count))
                {
                    gold += int.Parse(GoodsRow(goods.oriName)[6]) * goods.count;
                }
            }
            ChangeMoney(MoneyType.MT_JinBi, gold);
            Save();
            CCMsgSellGoodsRet ret = new CCMsgSellGoodsRet();
            ret.jinbi = gold;
            Reply(NET_MSG_S2C.NET_CCMsgSellGoods_Ret, ret);
        }

        /// <summary>
        /// Uses count goods: a chest gives what the server's chest store lists for it; any other
        /// consumable (GoodsList.txt type 2) the RewardLibrary.txt row its param1 names (a stamina
        /// potion's stamina), once an item.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgOpenBaoXiang)]
        private void OnOpenBaoXiang(CCMsgOpenBaoXiang open)
        {
            ChestContent chest = Data.Chests.Find(c => c.Name == open.oriName);
            string[] row = GoodsRow(open.oriName);
            if (chest == null && (row == null || row[7] != "2" || !TableRows("RewardLibrary.txt").Exists(r => r[0] == row[10])))
            {
                return;
            }
            if (open.count <= 0 || !TakeGoods(open.oriName, open.count))
            {
                return;
            }
            CCMsgOpenBaoXiang_Ret ret = new CCMsgOpenBaoXiang_Ret();
            if (chest == null)
            {
                for (int i = 0; i < open.count; i++)
                {
                    foreach (MsgActGoodsCfg given in GiveRewardLibrary(int.Parse(row[10])))
                    {
                        MsgActGoodsCfg listed = ret.award_list.Find(a => a.type == given.type && a.name == given.name);
                        if (listed == null)
                        {
                            ret.award_list.Add(given);
                        }
                        else
                        {
                            listed.count += given.count;
                        }
                    }
                }
            }
            else
            {
                foreach (MsgActGoodsCfg item in chest.Items)
                {
                    MsgActGoodsCfg given = new MsgActGoodsCfg();
                    given.type = item.type;
                    given.name = item.name;
                    given.count = item.count * open.count;
                    GiveReward(given);
                    ret.award_list.Add(given);
                }
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgOpenBaoXiang_Ret, ret);
        }

        /// <summary>
        /// Combines Count heroes (or goods) from fragments: GoodsList.txt's param1 of the fragment
        /// is "what_pieces".
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgComposeSuiPian)]
        private void OnComposeSuiPian(CMsgComposeSuiPian compose)
        {
            string[] param = GoodsRow(compose.OrgiName)[10].Split('_');
            if (compose.Count <= 0 || !TakeGoods(compose.OrgiName, int.Parse(param[1]) * compose.Count))
            {
                return;
            }
            if (GoodsRow(compose.OrgiName)[9] == "2")
            {
                AddHero(int.Parse(param[0]));
            }
            else
            {
                ChangeGoods(param[0], compose.Count);
            }
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgComposeSuiPian_Ret, compose);
        }
    }
}
