// Stand-in for the game's server: payments (job J55). Every order stays unpaid; only a test,
// through MarkPaid, can pay one (the client has no message that does).
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        // Open orders: order id -> the request that opened it.
        private readonly Dictionary<string, CCMsgSdkPayIdAsk> mOrders = new Dictionary<string, CCMsgSdkPayIdAsk>();
        private int mLastOrder;

        /// <summary>Opens an order and answers with its id; nothing is paid.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgSdkPayIdAsk)]
        private void OnSdkPayIdAsk(CCMsgSdkPayIdAsk ask)
        {
            string orderId = "order" + (++mLastOrder);
            mOrders[orderId] = ask;
            CCMsgSdkPayIdAsk_Ret ret = new CCMsgSdkPayIdAsk_Ret();
            ret.orderType = ask.orderType;
            ret.orderID = orderId;
            Reply(NET_MSG_S2C.NET_CCMsgSdkPayIdAsk_Ret, ret);
        }

        /// <summary>The order ids handed out and not paid yet.</summary>
        public List<string> OpenOrders
        {
            get
            {
                lock (mLock)
                {
                    return new List<string>(mOrders.Keys);
                }
            }
        }

        /// <summary>
        /// For tests only: pays an open order. The goods (the order's type) count one more
        /// purchase and give what their row of the client's UserPayGoods_1st.txt (or
        /// UserPayGoods.txt) says: the diamonds bought (red), the bonus (blue; the first-buy bonus
        /// while the row's first buys last) and as many diamonds charged towards VIP; the
        /// first-charge events count the charge. The client is told as the pay service's
        /// confirmation would tell it.
        /// </summary>
        public void MarkPaid(string orderId)
        {
            lock (mLock)
            {
                CCMsgSdkPayIdAsk ask = mOrders[orderId];
                mOrders.Remove(orderId);
                CCMsgUserPayItem item = Data.Info.UserPayInfo.Find(i => i.GoodsID == ask.orderType);
                if (item == null)
                {
                    item = new CCMsgUserPayItem();
                    item.GoodsID = ask.orderType;
                    Data.Info.UserPayInfo.Add(item);
                }
                string[] row = PayRow(ask.orderType);
                if (row != null)
                {
                    // Fields: id, type, text, price (hundredths), icon, diamonds, bonus, first-buy
                    // bonus, first buys, recommended, small icon.
                    int diamonds = int.Parse(row[5]);
                    int bonus = item.buyCount < int.Parse(row[8]) && int.Parse(row[7]) > 0 ? int.Parse(row[7]) : int.Parse(row[6]);
                    ChangeMoney(MoneyType.MT_RedDiamond, diamonds);
                    ChangeMoney(MoneyType.MT_BlueDiamond, bonus);
                    Data.Info.zuanShi_charged += diamonds;
                    Data.Info.rmb_chongZhi += int.Parse(row[3]);
                    PushAttri(EAttriType.EAT_ZUAN_SHI_CHARGE, Data.Info.zuanShi_charged);
                    PushAttri(EAttriType.EAT_RMB_BUY, Data.Info.rmb_chongZhi);
                    CountFirstCharge(diamonds);
                }
                item.buyCount++;
                Save();

                CCMsgUserPayInfo info = new CCMsgUserPayInfo();
                info.items.AddRange(Data.Info.UserPayInfo);
                Push(NET_MSG_S2C.NET_CCMsgUpdateUserPayInfo, info);
                CCMsgBuyRMBGoodsPaySuc paid = new CCMsgBuyRMBGoodsPaySuc();
                paid.GoodsID = ask.orderType;
                Push(NET_MSG_S2C.NET_CCMsgBuyRMBGoodsPaySuc, paid);
            }
        }

        /// <summary>The goods' row (fields after "#"), first-charge goods before the others.</summary>
        private static string[] PayRow(int goodsId)
        {
            string id = goodsId.ToString();
            return TableRows("UserPayGoods_1st.txt").Find(r => r[0] == id) ?? TableRows("UserPayGoods.txt").Find(r => r[0] == id);
        }
    }
}
