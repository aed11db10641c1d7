// Stand-in for the game's server: buying stamina (BuyTiLiUI) and gold (DianJinShouUI) with
// diamonds, at the prices of the client's BuyTiLi.txt and BuyJinBiBuyTimes.txt, up to the daily
// purchases of the player's VipCfg.txt row.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>Takes a price from the blue diamonds, the rest from the red; false when both together fall short.</summary>
        private bool SpendDiamonds(int price)
        {
            if (Data.Info.curRMB + Data.Info.curRealRMB < price)
            {
                return false;
            }
            int blue = System.Math.Min(price, Data.Info.curRMB);
            if (blue > 0)
            {
                ChangeMoney(MoneyType.MT_BlueDiamond, -blue);
            }
            if (price > blue)
            {
                ChangeMoney(MoneyType.MT_RedDiamond, blue - price);
            }
            return true;
        }

        [Answers(NET_MSG_C2S.NET_CCMsgBuyTiLi)]
        private void OnBuyTiLi()
        {
            string[] row = PriceRow("BuyTiLi.txt", Data.Info.buyTiLiToday + 1);
            if (Data.Info.buyTiLiToday >= int.Parse(VipRow()[2]) || !SpendDiamonds(int.Parse(row[1])))
            {
                return;
            }
            Data.Info.buyTiLiToday++;
            ChangeMoney(MoneyType.MT_TILI, int.Parse(row[2]));
            Save();
            CCMsgBuyTiLi_Ret ret = new CCMsgBuyTiLi_Ret();
            ret.AddTiLi = int.Parse(row[2]);
            Reply(NET_MSG_S2C.NET_CCMsgBuyTiLi_Ret, ret);
        }

        /// <summary>
        /// Each of the asked purchases that today's limit leaves gives the VIP row's base gold, at
        /// multiplier 1; it stops at the first one the diamonds do not cover.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyJinBi)]
        private void OnBuyJinBi(MsgBuyJinBi buy)
        {
            string[] vip = VipRow();
            int gold = int.Parse(vip[4]);
            int times = System.Math.Min(buy.times, int.Parse(vip[3]) - Data.Info.buyJinBiToday);
            CCMsgBuyJinBi_Ret ret = new CCMsgBuyJinBi_Ret();
            for (int i = 0; i < times; i++)
            {
                int price = int.Parse(PriceRow("BuyJinBiBuyTimes.txt", Data.Info.buyJinBiToday + 1)[1]);
                if (!SpendDiamonds(price))
                {
                    break;
                }
                Data.Info.buyJinBiToday++;
                ChangeMoney(MoneyType.MT_JinBi, gold);
                ret.cost_rmb += price;
                ret.times++;
                CCMsgBuyJinBi_OneRet one = new CCMsgBuyJinBi_OneRet();
                one.addJinbi = gold;
                one.ratio = 1;
                one.curtime = Data.Info.buyJinBiToday;
                ret.ret.Add(one);
            }
            if (ret.times == 0)
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgBuyJinBi_Ret, ret);
        }
    }
}
