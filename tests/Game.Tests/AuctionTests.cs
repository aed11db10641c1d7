/*
 * Drives the auction house through GameRun. Each test logs in with OpenAuction, clicks UI paths,
 * waits with Until for a marker in the screen text it returns, then checks labels in that text and
 * the server's data. Hang, Row and Slot are path pieces joined into click targets. Hang opens with
 * a quote, so a click's path is closed by the quote each call appends. The red diamond balances
 * awaited (240, 210, 299) all trace back to a start of 300.
 */
using Xunit;

namespace Game.Tests
{
    // J34: the hall's trade button opens the auction house: bid on a merchant's listing and buy
    // it out with red diamonds; list goods from the bag and take the listing back.
    public class AuctionTests
    {
        const string Hang = "\"UI Root (2D)(Clone)/PaiMaiHangUI/";
        const string Row = "Liulan/ScrollType/PaimaiScrollView/Wrap/PaimaiInfoItem(Clone)";
        const string Slot = "mPaimai/Wrap/Goods_0/OPen/";

        /// <summary>
        /// Clicks the hall's trade button, then its auction entry 10 frames later. Callers still
        /// wait for the listing row themselves before using the screen.
        /// </summary>
        static void OpenAuction(GameRun game)
        {
            game.LogIn();
            game.Do("frames 5");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi\"");
            game.Do("frames 10");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/PaiMai\"");
        }

        [Fact]
        public void BidsThenBuysOutAListing()
        {
            using (GameRun game = new GameRun())
            {
                OpenAuction(game);
                // Row has no leading quote, so it matches the tail of the full path in the screen
                // text. Waiting for the merchant's name makes sure the row has loaded before its
                // prices are checked.
                string ui = game.Until(Row + "/Sneder\" label=\"Merchant\"");
                Assert.Contains(Row + "/CurPrice/Num\" label=\"60\"", ui);
                Assert.Contains(Row + "/YiKouPrice/Num\" label=\"90\"", ui);

                game.Do("frames 5");
                game.Do("click " + Hang + Row + "\"");
                ui = game.Until("PaimaiJingjiaUI/AddPriceBtn\" [button]");
                // The bid dialog offers 60, the listing's current price. Clicking it takes 60 red
                // diamonds: 300 less 60 leaves the 240 awaited next.
                Assert.Contains("AddPrcie/jiajiaNum\" label=\"60\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/PaimaiJingjiaUI/AddPriceBtn\"");
                ui = game.Until("Top/Right/HongZuan/Value\" label=\"240\"");
                Assert.Equal(10001u, game.Server.Data.AuctionHouse[0].high_price_pl);

                // The player's own bid counts toward the buy-out: 90 - 60 more. The list comes
                // back after the bid first.
                game.Do("frames 20");
                game.Do("click " + Hang + Row + "\"");
                ui = game.Until("PaimaiJingjiaUI/YikoyjiaBtn\" [button]");
                // The buy-out now asks 30. Paying it takes the balance from 240 to 210, as awaited
                // next.
                Assert.Contains("Yikoujia/jiajiaNum\" label=\"30\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/PaimaiJingjiaUI/YikoyjiaBtn\"");
                ui = game.Until("Top/Right/HongZuan/Value\" label=\"210\"");
                // Once bought out, the listing is gone from the server's auction house and the
                // bag's 30002 entry holds 3.
                Assert.Empty(game.Server.Data.AuctionHouse);
                Assert.Equal(3, game.Server.Data.Info.mGoods.Find(g => g.oriName == "30002").count);
            }
        }

        [Fact]
        public void ShowsTheLongBandForAListingWithMoreThanADayLeft()
        {
            // 25.5 hours left is past the 12-hour LongTime, though its hours part alone is 1.
            using (GameRun game = new GameRun(data =>
            {
                // begin_time is set to now, so nearly all of the 91800 seconds (25 × 3600 + 1800)
                // remain when the screen reads the row.
                data.AuctionHouse[0].begin_time = (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                data.AuctionHouse[0].time = 25 * 3600 + 1800;
            }))
            {
                OpenAuction(game);
                string ui = game.Until(Row + "/Sneder\" label=\"Merchant\"");
                Assert.Contains(Row + "/Time\" label=\"长\"", ui);
            }
        }

        [Fact]
        public void ListsGoodsThenTakesThemBack()
        {
            using (GameRun game = new GameRun())
            {
                OpenAuction(game);
                // Waiting for the listing row makes sure the auction screen is up before switching
                // to the listing tab.
                game.Until(Row + "/Sneder");
                game.Do("frames 5");
                game.Do("click " + Hang + "Left/mPaimai\"");
                game.Until(Slot + "AddPaimai/Pinzhikuang\" [button]");
                game.Do("click " + Hang + Slot + "AddPaimai/Pinzhikuang\"");
                string ui = game.Until("PaimaiGoodsXiangxi/PaimaiBtn\" [button]");
                Assert.Contains("RightXiangxi/Goods/Name\" label=\"[7dff01]装备碎片[-]\"", ui);
                Assert.Contains("RightXiangxi/Yikoujia/Num\" label=\"15\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/PaimaiGoodsXiangxi/PaimaiBtn\"");
                ui = game.Until(Slot + "bg_0\" [button]");
                Assert.Contains(Slot + "PaiMaiGoods/Goods/Name\" label=\"[7dff01]装备碎片[-]\"", ui);
                // Listing takes one unit from the bag, leaving 5 of 30001. The slot's bg_0 button
                // then opens the listing for cancellation.
                Assert.Equal(5, game.Server.Data.Info.mGoods.Find(g => g.oriName == "30001").count);

                game.Do("click " + Hang + Slot + "bg_0\"");
                game.Until("QuxiaoPaimaiUI/QuxiaoBtn\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/QuxiaoPaimaiUI/QuxiaoBtn\"");
                ui = game.Until("MsgBox_1/Button2/Background\" [button]");
                // Taking a listing back costs a 1 diamond fee, confirmed with the message box's
                // second button. 300 less 1 gives the 299 awaited. The unit returns, bringing 5
                // back to 6, and only one listing is left on the server.
                Assert.Contains("取消拍卖需支付1钻石手续费", ui);
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                ui = game.Until("Top/Right/HongZuan/Value\" label=\"299\"");
                Assert.Equal(6, game.Server.Data.Info.mGoods.Find(g => g.oriName == "30001").count);
                Assert.Single(game.Server.Data.AuctionHouse);
            }
        }
    }
}
