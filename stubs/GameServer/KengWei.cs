// Stand-in for the game's server: the five team positions' training (job J25): unlocking a seal of
// a position's advancement level and advancing it once all are open, at the client's
// KengWeiUnlock.txt costs (KengWeiJinJie.txt's levels); feeding a position exp items (GoodsList.txt's
// exp, KengWeiUpgrade.txt's levels) and buying them at GoodsList.txt's shop price; the places as held.
using System.Collections.Generic;
using System.Linq;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Opens a seal for its row's gold and goods; too low a level, or too little gold or goods,
        /// changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgKengWeiJinJieUnlock)]
        private void OnKengWeiJinJieUnlock(MsgKengWeiUnlock unlock)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == unlock.kw_index);
            string[] row = position == null ? null : TableRows("KengWeiUnlock.txt").Find(r => r[0] == position.kw_jin_jie_level.ToString() && r[1] == unlock.unlock_pos.ToString());
            if (row == null || position.kw_unlock_pos.Contains(unlock.unlock_pos) || Data.Info.level < int.Parse(row[3]))
            {
                return;
            }
            List<KeyValuePair<string, int>> goods = new List<KeyValuePair<string, int>>();
            for (int i = 5; i + 1 < 13; i += 2)
            {
                if (row[i] != "0")
                {
                    goods.Add(new KeyValuePair<string, int>(row[i], int.Parse(row[i + 1])));
                }
            }
            if (!SpendGoldAndGoods(int.Parse(row[4]), goods))
            {
                return;
            }
            position.kw_unlock_pos.Add(unlock.unlock_pos);
            Save();
            unlock.error_type = EKengWeiErrorType.E_KWET_SUCCESS;
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiJinJieUnlockRet, unlock);
        }

        /// <summary>The next advancement level, once every seal of the present one is open; its seals start closed.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgKengWeiJinJie)]
        private void OnKengWeiJinJie(MsgKengWeiJinJie advance)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == advance.kw_index);
            MsgCommonRet ret = new MsgCommonRet();
            int seals = position == null ? 0 : TableRows("KengWeiUnlock.txt").FindAll(r => r[0] == position.kw_jin_jie_level.ToString()).Count;
            if (position == null || seals == 0 || position.kw_unlock_pos.Count < seals
                || TableRows("KengWeiJinJie.txt").Find(r => r[0] == (position.kw_jin_jie_level + 1).ToString()) == null)
            {
                ret.ret = 1;
                Reply(NET_MSG_S2C.NET_CSMsgKengWeiJinJieRet, ret);
                return;
            }
            position.kw_jin_jie_level++;
            position.kw_unlock_pos.Clear();
            Save();
            KengWeiAttri(position.kw_type, EKengWeiAttriType.E_KWAT_LOCK_POS_RESET, 0);
            KengWeiAttri(position.kw_type, EKengWeiAttriType.E_KWAT_JIN_JIE_LEVEL, position.kw_jin_jie_level);
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiJinJieRet, ret);
        }

        /// <summary>
        /// Uses the goods named and adds their exp (GoodsList.txt's first parameter) to the position;
        /// each level's exp (KengWeiUpgrade.txt) passed raises it one level, up to the player's
        /// level, as the client's KengweiUpgradeMrg counts. Too few goods changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgAddKengWeiExp)]
        private void OnAddKengWeiExp(MsgAddKengWeiExp feed)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == feed.kw_index);
            if (position == null || feed.use_goods_list.Exists(g => g.count <= 0 || GoodsCount(g.oriName) < g.count || GoodsRow(g.oriName) == null))
            {
                return;
            }
            int level = position.kw_level;
            foreach (CMsgGoods goods in feed.use_goods_list)
            {
                ChangeGoods(goods.oriName, -goods.count);
                position.kw_exp += int.Parse(GoodsRow(goods.oriName)[10]) * goods.count;
            }
            List<string[]> levels = TableRows("KengWeiUpgrade.txt");
            string[] row;
            while (position.kw_level < Data.Info.level && (row = levels.Find(r => r[0] == position.kw_level.ToString())) != null
                && position.kw_exp >= int.Parse(row[1]))
            {
                position.kw_exp -= int.Parse(row[1]);
                position.kw_level++;
            }
            Save();
            if (position.kw_level != level)
            {
                KengWeiAttri(position.kw_type, EKengWeiAttriType.E_KWAT_LEVEL, position.kw_level);
            }
            KengWeiAttri(position.kw_type, EKengWeiAttriType.E_KWAT_CUR_EXP, position.kw_exp);
        }

        /// <summary>
        /// Buys exp goods at their shop price (GoodsList.txt's second parameter: level_moneytype_price).
        /// Too little money answers with the money error and changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyGoods)]
        private void OnBuyGoods(MsgBuyGoods buy)
        {
            string[] row = GoodsRow(buy.goods_ori_name);
            string[] shop = row == null ? null : row[11].Split('_');
            if (shop == null || shop.Length != 3 || buy.goods_num <= 0)
            {
                buy.error_type = EBuyGoodsErrorType.E_BGET_ORI_NAME_ERROR;
            }
            else if (!ChangeMoney((MoneyType)int.Parse(shop[1]), -int.Parse(shop[2]) * buy.goods_num))
            {
                buy.error_type = EBuyGoodsErrorType.E_BGET_MONEY_COUNT_ERROR;
            }
            else
            {
                ChangeGoods(buy.goods_ori_name, buy.goods_num);
                Save();
                buy.error_type = EBuyGoodsErrorType.E_BGET_SUCCESS;
            }
            Reply(NET_MSG_S2C.NET_CSMsgBuyGoodsRet, buy);
        }

        /// <summary>
        /// The places as held, in the order of their jobs: the client reads the list's n-th entry as
        /// job n + 1's place (PlayState.OnMsgUpdateKengwei).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgGetKengWeiInfo)]
        private void OnGetKengWeiInfo()
        {
            MsgGetKengWeiInfo info = new MsgGetKengWeiInfo();
            info.kw_info.AddRange(Data.Info.keng_wei_list.OrderBy(k => k.kw_type));
            Reply(NET_MSG_S2C.NET_CCMsgGetKengWeiInfo_Ret, info);
        }

        private void KengWeiAttri(eFormationJob position, EKengWeiAttriType type, int value)
        {
            MsgKengWeiAttriUpdate update = new MsgKengWeiAttriUpdate();
            update.index = position;
            update.type = type;
            update.i_value = value;
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiAttriUpdate, update);
        }
    }
}
