// Stand-in for the game's server: payments. Every order stays unpaid; only a test, through
// MarkPaid, can pay one (the client has no message that does).
using System.Collections.Generic;
using NetProto;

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
        /// purchase, and the client is told as the pay service's confirmation would tell it. What
        /// the goods give lies in the client's tables, so nothing else is credited.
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
    }
}
