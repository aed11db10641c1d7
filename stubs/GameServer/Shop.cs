// Stand-in for the game's server: the shops (CommonShopUI for the player, guild and battlefield
// shops, ArenaShopUI for the arena's). The stock is the player file's shop list; a purchase costs
// the stock's price, a refresh the client's ShopCommom.txt price and brings the same goods back.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        private MsgShopInfo Shop(EShopType type)
        {
            return Data.Info.shop.shop.Find(s => s.shopType == type);
        }

        /// <summary>Pays a price in a shop's money type (1 gold, 2 and 3 diamonds, 10 guild coins, 12 battle medals, 13 arena coins).</summary>
        private bool PayShopPrice(int moneyType, int price)
        {
            if (moneyType == 2 || moneyType == 3)
            {
                return SpendDiamonds(price);
            }
            if (moneyType == (int)MoneyType.MT_JJCBi)
            {
                return SpendArenaCoins(price);
            }
            return ChangeMoney((MoneyType)moneyType, -price);
        }

        /// <summary>Pays arena coins (the activity money under key 20) and tells the client the rest.</summary>
        private bool SpendArenaCoins(int price)
        {
            MsgKeyValue coins = Data.Info.act_data.act_money.act_money.Find(k => k.key == 20);
            if (coins == null || coins.value < price)
            {
                return false;
            }
            coins.value -= price;
            Push(NET_MSG_S2C.NET_S2CMsgActMoneyChange, coins);
            return true;
        }

        /// <summary>
        /// Sells one slot (FieldNum) of a shop at its price, discount applied; goods come to the
        /// player's bag (hero cards, wj_index, are not given here).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgBuy)]
        private void OnShopBuy(MsgShopBuy buy)
        {
            MsgShopInfo shop = Shop(buy.shopType);
            if (shop == null || buy.FieldNum < 0 || buy.FieldNum >= shop.FieldInfo.Count)
            {
                return;
            }
            MsgShopItem item = shop.FieldInfo[buy.FieldNum];
            if (buy.shopType == EShopType.EST_ARENA)
            {
                // The arena's hero cards sell by count from the slot's stock; the reply's count is
                // the stock left (hero cards are not given here).
                if (buy.count <= 0 || buy.count > item.Field_GoodsCount || !PayShopPrice(item.money_type, item.Field_Price * buy.count))
                {
                    return;
                }
                item.Field_GoodsCount -= buy.count;
                buy.count = item.Field_GoodsCount;
                Save();
                Reply(NET_MSG_S2C.NET_S2CMsgBuyRet, buy);
                return;
            }
            int price = item.zhekou != 0 ? (int)(item.Field_Price * (item.zhekou / 100.0)) : item.Field_Price;
            if (item.Field_SellOut || !PayShopPrice(item.money_type, price))
            {
                return;
            }
            item.Field_SellOut = true;
            if (item.wj_index == 0)
            {
                ChangeGoods(item.Field_GoodsOriName, item.Field_GoodsCount);
            }
            shop.buy_cnt++;
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgBuyRet, buy);
        }

        /// <summary>
        /// Refreshes a shop: the next price of the ShopCommom.txt row's refresh prices (the last
        /// one once they run out), paid in diamonds; the goods come back unsold.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgRefresh)]
        private void OnShopRefresh(MsgShopRefresh refresh)
        {
            MsgShopInfo shop = Shop(refresh.shoptype);
            string[] row = TableRows("ShopCommom.txt").Find(r => int.Parse(r[0]) == (int)refresh.shoptype);
            if (shop == null || row == null)
            {
                return;
            }
            string[] prices = row[9].Split('|');
            if (!SpendDiamonds(int.Parse(prices[System.Math.Min(shop.refreash_count, prices.Length - 1)])))
            {
                return;
            }
            shop.refreash_count++;
            shop.FieldInfo.ForEach(item => item.Field_SellOut = false);
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgShopInfo, shop);
        }
    }
}
