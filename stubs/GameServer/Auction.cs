// Stand-in for the game's server: the auction house (PaiMaiHangUIcs and its dialogs), one
// MsgAHProto each way with a sub-protocol. The listings are the player file's AuctionHouse; the
// currency is red diamonds, as the client checks. A listing's category and name come from the
// client's GoodsList.txt, the page size and slot prices from its AHCfg.txt. No listing ends by
// time: that is the server's rule, not kept here.
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>AHCfg.txt: each "key\tvalue" line.</summary>
        private static string AHSetting(string key)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", "AHCfg.txt")))
            {
                string[] items = line.Split('\t', StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 1 && items[0] == key)
                {
                    return items[1];
                }
            }
            throw new KeyNotFoundException(key);
        }

        /// <summary>A goods row of GoodsList.txt (fields after "#": name 0, display name 1, property type 9).</summary>
        private static string[] GoodsRow(string oriName)
        {
            return TableRows("GoodsList.txt").Find(r => r[0] == oriName);
        }

        private void ReplyAH(MsgAHProto.eSubProtoID sub, List<MsgAHItem> items, uint begin)
        {
            MsgAHProto ret = new MsgAHProto();
            ret.sub_proto = sub;
            ret.list = new MsgAHList();
            int page = int.Parse(AHSetting("NumByPage"));
            ret.list.begin = begin;
            ret.list.total_page = (uint)((items.Count + page - 1) / page);
            ret.list.items.AddRange(items.GetRange(Math.Min((int)begin, items.Count), Math.Max(0, Math.Min(page, items.Count - (int)begin))));
            Reply(NET_MSG_S2C.NET_S2CMsgAHProto, ret);
        }

        private void ReplyAH(MsgAHProto.eSubProtoID sub)
        {
            MsgAHProto ret = new MsgAHProto();
            ret.sub_proto = sub;
            Reply(NET_MSG_S2C.NET_S2CMsgAHProto, ret);
        }

        [Answers(NET_MSG_C2S.NET_C2SMsgAHProto)]
        private void OnAHProto(MsgAHProto msg)
        {
            uint me = (uint)Data.Info.guid;
            switch (msg.sub_proto)
            {
                case MsgAHProto.eSubProtoID.GET_LIST:
                    ReplyAH(msg.sub_proto, Data.AuctionHouse.FindAll(i => i.type == msg.item_list.type), msg.item_list.begin);
                    break;
                case MsgAHProto.eSubProtoID.SEARCH:
                    ReplyAH(MsgAHProto.eSubProtoID.GET_LIST, Data.AuctionHouse.FindAll(i => GoodsRow(i.name)[1].Contains(msg.search.name)), msg.search.begin);
                    break;
                case MsgAHProto.eSubProtoID.BUY_LIST:
                    ReplyAH(msg.sub_proto, Data.AuctionHouse.FindAll(i => i.high_price_pl == me && i.owner_guid != me), 0);
                    break;
                case MsgAHProto.eSubProtoID.SELL_LIST:
                    ReplyAH(msg.sub_proto, Data.AuctionHouse.FindAll(i => i.owner_guid == me), 0);
                    break;
                case MsgAHProto.eSubProtoID.SELL:
                    Sell(msg.sell);
                    break;
                case MsgAHProto.eSubProtoID.CANCEL_SELL:
                    CancelSell(msg.cancel);
                    break;
                case MsgAHProto.eSubProtoID.BUY:
                    Bid(msg.buy_req);
                    break;
                case MsgAHProto.eSubProtoID.BUY_SLOT:
                    BuySlot();
                    break;
            }
        }

        /// <summary>
        /// Lists goods from the bag at the asked unit prices; the opening bid is the reserve price
        /// of them all.
        /// </summary>
        private void Sell(MsgAHSell sell)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == sell.name);
            uint me = (uint)Data.Info.guid;
            if (goods == null || goods.count < sell.count || sell.count == 0 || Data.AuctionHouse.FindAll(i => i.owner_guid == me).Count >= Data.Info.sell_slot)
            {
                return;
            }
            ChangeGoods(sell.name, -(int)sell.count);
            MsgAHItem item = new MsgAHItem();
            int next = 1;
            while (Data.AuctionHouse.Exists(i => i.guid == "ah" + next))
            {
                next++;
            }
            item.guid = "ah" + next;
            item.name = sell.name;
            item.count = sell.count;
            item.type = int.Parse(GoodsRow(sell.name)[9]);
            item.begin_time = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            item.time = sell.time;
            item.owner_guid = me;
            item.owner_name = Data.Name;
            item.price = sell.price;
            item.fixed_price = sell.fixed_price;
            item.high_price = sell.price * sell.count;
            Data.AuctionHouse.Add(item);
            Save();
            ReplyAH(MsgAHProto.eSubProtoID.SELL);
        }

        /// <summary>Takes back an own listing for the fee the client shows; its goods return to the bag.</summary>
        private void CancelSell(MsgAHCancelSell cancel)
        {
            MsgAHItem item = Data.AuctionHouse.Find(i => i.guid == cancel.guid && i.owner_guid == (uint)Data.Info.guid);
            if (item == null || !ChangeMoney(MoneyType.MT_RedDiamond, -(int)cancel.price))
            {
                return;
            }
            Data.AuctionHouse.Remove(item);
            ChangeGoods(item.name, (int)item.count);
            Save();
            ReplyAH(MsgAHProto.eSubProtoID.CANCEL_SELL);
        }

        /// <summary>
        /// A bid (a total above the current one, or the opening bid) or, at the buy-out total, a
        /// purchase: the goods come to the bag and the listing goes. The player pays what the
        /// total adds to a bid of their own already standing.
        /// </summary>
        private void Bid(MsgAHBuyReq req)
        {
            uint me = (uint)Data.Info.guid;
            MsgAHItem item = Data.AuctionHouse.Find(i => i.guid == req.guid);
            if (item == null || item.owner_guid == me)
            {
                return;
            }
            bool buyOut = req.price >= item.fixed_price * item.count;
            uint standing = item.high_price_pl == me ? item.high_price : 0;
            if ((!buyOut && (req.price < item.high_price || (req.price == item.high_price && item.high_price_pl != 0))) || !ChangeMoney(MoneyType.MT_RedDiamond, -(int)(req.price - standing)))
            {
                return;
            }
            if (buyOut)
            {
                Data.AuctionHouse.Remove(item);
                ChangeGoods(item.name, (int)item.count);
            }
            else
            {
                item.high_price = req.price;
                item.high_price_pl = me;
            }
            Save();
            ReplyAH(buyOut ? MsgAHProto.eSubProtoID.BUY_SUCCESS : MsgAHProto.eSubProtoID.BUY);
        }

        /// <summary>Opens one more listing slot at its AHCfg.txt price ("money_amount" per slot past the first ones).</summary>
        private void BuySlot()
        {
            string[] prices = AHSetting("PaimaiUnitPrice").Split('|');
            int index = Data.Info.sell_slot - int.Parse(AHSetting("PaimaiUnitNum"));
            if (index < 0 || index >= prices.Length || Data.Info.sell_slot >= int.Parse(AHSetting("MaxPaimaiUnit")))
            {
                return;
            }
            string[] price = prices[index].Split('_');
            if (!PayShopPrice(int.Parse(price[0]), int.Parse(price[1])))
            {
                return;
            }
            Data.Info.sell_slot++;
            Save();
            MsgAHProto ret = new MsgAHProto();
            ret.sub_proto = MsgAHProto.eSubProtoID.BUY_SLOT;
            ret.slot = new MsgInt();
            ret.slot.value = Data.Info.sell_slot;
            Reply(NET_MSG_S2C.NET_S2CMsgAHProto, ret);
        }
    }
}
