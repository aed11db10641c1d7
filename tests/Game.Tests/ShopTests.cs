/*
 * Drives the game through GameRun from login to each shop (the hall's general shop, then the
 * battlefield, guild and arena shops) by clicking UI paths and waiting on the UI dump that Until
 * returns. Each test then checks both the labels shown and the server's player data. Most tests
 * buy the first stocked item through its detail box, and some then refresh the stock, so the
 * checks trace a currency before and after. For example, gold falls from 20K to 19K for a 1000
 * price, and diamonds fall from 500 to 490 for a refresh priced 10. Each test builds a fresh
 * GameRun and may seed the server's player through its constructor callback.
 */
using Xunit;

namespace Game.Tests
{
    // J33: the hall's trade button opens the shop: buy goods for gold, refresh the stock with
    // diamonds at the table's rising price.
    public class ShopTests
    {
        /// <summary>
        /// Quoted path prefix of the common shop window; its opening quote makes Shop + "...\"" a
        /// quoted path for click commands.
        /// </summary>
        const string Shop = "\"UI Root (2D)(Clone)/CommonShop/XianShi_5_20/";
        /// <summary>
        /// Unquoted relative path of a stock row inside the shop, matched as a substring of the
        /// dump to read the first item's labels.
        /// </summary>
        const string Item = "ShangPing/BaiHuo_Table/ShangPingItem(Clone)/";

        // The live arena's shop, from its main screen's shop button, once its stock shows.
        static string OpenArenaShop(GameRun game)
        {
            // Both arena tests open the shop from the live arena's main screen, so they enter the
            // arena first rather than going through the hall.
            ArenaTests.EnterArena(game, "1");
            game.Until("ArenaMainUI/ButtomButton/ShopBtn");
            game.Do("frames 5");
            game.Do("click \"UI Root (2D)(Clone)/ArenaMainUI/ButtomButton/ShopBtn\"");
            // The stock has shown once the first slot's purchase-limit label is in the dump, and
            // that dump is returned for the callers' checks.
            return game.Until("Goods_0/XianGou\" label=");
        }

        /// <summary>
        /// With the default player, the hall shop's first row is 强化石 x5 with an 80 price label, its
        /// detail box shows 1000, and 10 of 10 refreshes remain.
        /// </summary>
        [Fact]
        public void BuysGoodsThenRefreshesTheStock()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                // The trade button first opens its menu; the shop entry under it is clicked ten
                // frames later.
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi\"");
                game.Do("frames 10");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/ShangDian\"");
                string ui = game.Until("XianShi_5_20/ShuaXing\" [button]");
                Assert.Contains(Item + "MingZhi\" label=\"[7dff01]强化石 x5[-]\"", ui);
                Assert.Contains(Item + "JiaGei\" label=\"80\"", ui);
                Assert.Contains("BaiHuo/ShuaXingCiShu\" label=\"10/10\"", ui);

                // Clicking the row itself opens the detail box, whose buy button is waited for
                // before the purchase.
                game.Do("click " + Shop + "ShangPing/BaiHuo_Table/ShangPingItem(Clone)\"");
                ui = game.Until("GoodsDetailInfo/BuyBtn\" [button]");
                Assert.Contains("Goods/Price\" label=\"1000\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/GoodsDetailInfo/BuyBtn\"");
                // After the buy, the row's ShouWan overlay turns into a button, which marks the
                // purchase as having come back.
                ui = game.Until(Item + "ShouWan/heidi\" [button]");
                // Gold reads 19K, which is the 20K shown at login less the 1000 price.
                Assert.Contains("Top/Right/JinBi/Value\" label=\"19K\"", ui);
                // The server's goods list is also checked for item 10001, so a purchase that is
                // shown but not stored fails the test.
                Assert.Equal(10, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);

                // A refresh spends one of the ten refreshes plus diamonds: 500 less the first
                // price of 10 leaves 490, and the button then shows the next price, 20.
                game.Do("click " + Shop + "ShuaXing\"");
                ui = game.Until("BaiHuo/ShuaXingCiShu\" label=\"9/10\"");
                Assert.Contains("ShuaXing/Cost\" label=\"20\"", ui);
                // The refreshed stock no longer carries the bought row's ShouWan overlay.
                Assert.DoesNotContain("ShouWan", ui);
                Assert.Equal(490, game.Server.Data.Info.curRMB);
            }
        }

        // Short of gold for the goods: the shortage box names the price and today's gold purchases
        // left, and its buy button opens the gold purchase.
        [Fact]
        public void TooLittleGoldAsksToBuyGold()
        {
            // Gold is seeded to 500, below the 1000 price, so the buy ends in the shortage box.
            using (GameRun game = new GameRun(p => p.Info.jinbi = 500))
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi\"");
                game.Do("frames 10");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/ShangDian\"");
                game.Until("XianShi_5_20/ShuaXing\" [button]");
                game.Do("click " + Shop + "ShangPing/BaiHuo_Table/ShangPingItem(Clone)\"");
                game.Until("GoodsDetailInfo/BuyBtn\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/GoodsDetailInfo/BuyBtn\"");
                string ui = game.Until("MsgBox_1/Msg\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]金币不足，需要1000金币，是否购买金币？[-]\"", ui);
                Assert.Contains("MsgBox_1/Msg2\" label=\"[FBEB00]今日剩余点金次数：2/2[-]\"", ui);
                Assert.Contains("MsgBox_1/Button2/Background/Label\" label=\"购买金币\"", ui);

                // The box's second button opens the gold purchase screen, whose button offers the
                // two remaining buys.
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                game.Until("Diban/TenTimeBtn/Label\" label=\"点金2次\"");
                // Opening the gold purchase spends nothing, so gold stays at the seeded 500.
                Assert.Equal(500, game.Server.Data.Info.jinbi);
            }
        }

        // The battlefield screen's reward button opens its shop: goods bought with battle medals,
        // the stock refreshed at the battlefield row's price.
        [Fact]
        public void BattlefieldShopSellsForMedals()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 10");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Right/RiChang\"");
                game.Until("DailyActivitys/EnterBt");
                game.Do("frames 5");
                // The battlefield is reached through the daily activities list: entry Wanfa5 is
                // selected and entered, and the reward button on its screen opens the shop.
                game.Do("click \"UI Root (2D)(Clone)/DailyActivitys/ScrollViewBack/ScrollView/Table/Wanfa5\"");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DailyActivitys/EnterBt\"");
                game.Until("BattlefieldEnter/RewardGetBtn");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/BattlefieldEnter/RewardGetBtn\"");
                string ui = game.Until("XianShi_5_20/ShuaXing\" [button]");
                Assert.Contains(Item + "MingZhi\" label=\"[7dff01]装备碎片 x4[-]\"", ui);
                // The same common shop window paths serve here; only the title and the stock
                // differ.
                Assert.Contains("Top/Left/Text\" label=\"战场商店\"", ui);

                game.Do("click " + Shop + "ShangPing/BaiHuo_Table/ShangPingItem(Clone)\"");
                game.Until("GoodsDetailInfo/BuyBtn\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/GoodsDetailInfo/BuyBtn\"");
                ui = game.Until(Item + "ShouWan/heidi\" [button]");
                // The currency slot, which shows gold in the hall shop, holds medals here and
                // reads 140 after the buy.
                Assert.Contains("Top/Right/JinBi/Value\" label=\"140\"", ui);

                // The battlefield's first refresh costs 20 (500 diamonds fall to 480), and the
                // next refresh is shown at 40.
                game.Do("click " + Shop + "ShuaXing\"");
                ui = game.Until("BaiHuo/ShuaXingCiShu\" label=\"9/10\"");
                Assert.Contains("ShuaXing/Cost\" label=\"40\"", ui);
                Assert.Equal(480, game.Server.Data.Info.curRMB);
            }
        }

        // The guild scene's shop (open from level 41) for a member: goods bought with guild coins.
        [Fact]
        public void GuildShopSellsForGuildCoins()
        {
            // The player is put in a guild by GuildTests.InLongTeng and raised to level 41, the
            // shop's opening level.
            using (GameRun game = new GameRun(player => { GuildTests.InLongTeng(player); player.Info.level = 41; }))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/GongHui\"");
                // The guild scene has loaded once its hall level label reads Lv.1.
                game.Until("Center/DaTing/Level\" label=\"Lv.1\"", 3000);
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiChangJingUI/Center/ShangDian\"");
                string ui = game.Until("XianShi_5_20/ShuaXing\" [button]");
                Assert.Contains(Item + "JiaGei\" label=\"120\"", ui);

                game.Do("click " + Shop + "ShangPing/BaiHuo_Table/ShangPingItem(Clone)\"");
                ui = game.Until("GoodsDetailInfo/BuyBtn\" [button]");
                Assert.Contains("Goods/Price\" label=\"120\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/GoodsDetailInfo/BuyBtn\"");
                ui = game.Until(Item + "ShouWan/heidi\" [button]");
                // Guild coins fall from 300 to 180: both the label and the server's union_bi show
                // the 120 price spent.
                Assert.Contains("Top/Right/JinBi/Value\" label=\"180\"", ui);
                Assert.Equal(180, game.Server.Data.Info.union_bi);
                Assert.Equal(3, game.Server.Data.Info.mGoods.Find(g => g.oriName == "30002").count);
            }
        }

        // The live arena's shop button: two of a hero's cards bought with arena coins from the
        // slot's stock, then the stock refreshed for diamonds.
        [Fact]
        public void ArenaShopSellsCardsForArenaCoins()
        {
            using (GameRun game = new GameRun())
            {
                // The arena shop and its detail box have their own windows, with quoted paths
                // built the same way as Shop.
                const string Arena = "\"UI Root (2D)(Clone)/ArenaShop/XianShi_5_20/";
                const string Detail = "\"UI Root (2D)(Clone)/JJCGoodsDetailInfo/";
                string ui = OpenArenaShop(game);
                Assert.Contains("Goods_0/Name\" label=\"[1eb5fc]赵云[-]\"", ui);
                Assert.Contains("Goods_0/XianGou\" label=\"限购：[7dff01]5[-]/5\"", ui);
                Assert.Contains("Goods_1/JieSuo\" label=\"25级解锁\"", ui);
                Assert.Contains("Top/Right/JinBi/Value\" label=\"300\"", ui);

                game.Do("frames 5");
                game.Do("click " + Arena + "Goods_0\"");
                game.Until("JJCGoodsDetailInfo/BuyBtn\" [button]");
                game.Do("frames 5");
                // The plus button raises the quantity to 2, and the price label reads 100 at that
                // quantity; after the buy, 300 coins drop to 200.
                game.Do("click " + Detail + "PiamaiShuliang/jiaBtn\"");
                Assert.Contains("Goods/Price\" label=\"[FFFFFF]100[-]\"", game.Until("PiamaiShuliang/Num\" label=\"2\""));
                game.Do("click " + Detail + "BuyBtn\"");
                // The limit label falls from 5 of 5 to 3 of 5, one step for each card bought.
                ui = game.Until("Goods_0/XianGou\" label=\"限购：[7dff01]3[-]/5\"");
                Assert.Contains("Top/Right/JinBi/Value\" label=\"200\"", ui);

                game.Do("frames 5");
                game.Do("click " + Arena + "ShuaXing\"");
                // The first refresh tier of 10 takes diamonds from 500 to 490, and the server
                // counts one refresh on the arena shop entry.
                Assert.Contains("LanZuan/Value\" label=\"490\"", game.Until("LanZuan/Value\" label=\"490\""));
                Assert.Equal(1, game.Server.Data.Info.shop.shop.Find(s => s.shopType == NetProto.EShopType.EST_ARENA).refreash_count);
            }
        }

        // With one refresh made, the arena shop's paid refresh is priced at the second tier
        // (ShopCommom.txt 10|20|50), as the server charges it.
        [Fact]
        public void ArenaShopPricesTheRefreshByTheRefreshesMade()
        {
            // Find expects the seeded player to have an arena shop entry; setting its count to 1
            // selects the second price, 20.
            using (GameRun game = new GameRun(p => p.Info.shop.shop.Find(s => s.shopType == NetProto.EShopType.EST_ARENA).refreash_count = 1))
            {
                Assert.Contains("ShuaXing/Cost\" label=\"20\"", OpenArenaShop(game));
            }
        }
    }
}
