// Stand-in for the game's server: the player's currencies and goods as the economy replies change
// them. Each change is saved and pushed to the client as the server's attribute and goods updates.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Adds (or, negative, takes) an amount of a currency the player file holds; returns false,
        /// changing nothing, for a currency it does not hold or a balance that would go below 0.
        /// </summary>
        private bool ChangeMoney(MoneyType type, int amount)
        {
            CMsgDetailPlayerInfo info = Data.Info;
            int value;
            EAttriType attri;
            switch (type)
            {
                case MoneyType.MT_JinBi: value = info.jinbi += amount; attri = EAttriType.EAT_JINBI; break;
                case MoneyType.MT_BlueDiamond: value = info.curRMB += amount; attri = EAttriType.EAT_RMB; break;
                case MoneyType.MT_RedDiamond: value = info.curRealRMB += amount; attri = EAttriType.EAT_REALRMB; break;
                case MoneyType.MT_TILI: value = info.curtili += amount; attri = EAttriType.EAT_CURTILI; break;
                case MoneyType.MT_UNIONBI: value = info.union_bi += amount; attri = EAttriType.EAT_UNION_BI; break;
                case MoneyType.MT_BattlePrize: value = info.GetBattlePrizeNum += amount; attri = EAttriType.EAT_BATTLEPRIZE; break;
                default: return false;
            }
            if (value < 0)
            {
                ChangeMoney(type, -amount);
                return false;
            }
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = attri;
            update.iValue = value;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
            return true;
        }

        /// <summary>Adds (or takes) goods by their table name and tells the client the new count.</summary>
        private void ChangeGoods(string oriName, int amount)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == oriName);
            if (goods == null)
            {
                goods = new CMsgGoods();
                goods.oriName = oriName;
                Data.Info.mGoods.Add(goods);
            }
            goods.count += amount;
            Push(NET_MSG_S2C.NET_CSMsgUpdateGoodsCountByOriName, goods);
            if (goods.count <= 0)
            {
                Data.Info.mGoods.Remove(goods);
            }
        }

        /// <summary>
        /// Gives one reward entry as the client's tables name it: type 2 goods (name = goods name),
        /// type 3 currency (name = MoneyType number; experience levels up through GainExp). Heroes
        /// (type 1) are not given here.
        /// </summary>
        private void GiveReward(MsgActGoodsCfg reward)
        {
            if (reward.type == 2)
            {
                ChangeGoods(reward.name, reward.count);
            }
            else if (reward.type == 3 && reward.name == ((int)MoneyType.MT_EXP).ToString())
            {
                GainExp(reward.count);
            }
            else if (reward.type == 3)
            {
                ChangeMoney((MoneyType)int.Parse(reward.name), reward.count);
            }
        }
    }
}
