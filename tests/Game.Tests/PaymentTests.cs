using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J55, J56: the recharge screen, VIP, and the platform's services, which stay off here.
    public class PaymentTests
    {
        const string Root = "UI Root (2D)(Clone)/";
        const string Recharge = Root + "VIPRechargeUI/";
        const string Perks = Root + "NewVipTeQuanUI/";

        // Runs frames until the server holds an open order (the pay request reached it).
        internal static void WaitForOrder(GameRun game)
        {
            for (int i = 0; i < 60 && game.Server.OpenOrders.Count == 0; i++) game.Do("frames 10");
        }

        // J55: a package bought on the recharge screen stays unpaid (no diamonds, no VIP) until
        // the test pays the order; then the screen shows VIP 2 with the diamonds bought and the
        // first-buy bonus.
        [Fact]
        public void APurchaseChangesNothingUntilItsOrderIsPaid()
        {
            using (GameRun game = new GameRun())
            {
                int red = game.Server.Data.Info.curRealRMB;
                game.LogIn();
                ActivityTests.Click(game, Root + "DaTingUINew/Right/ChongZhi");
                game.Until("\"" + Recharge + "ShowView/ShowTable/2\" [button]");
                string ui = game.Do("ui");
                Assert.Contains(Recharge + "ShowView/ShowTable/2/RechargeNum\" label=\"300钻石\"", ui);
                Assert.Contains(Recharge + "LeiJiChongZhiNum\" label=\"0 / 60\"", ui);

                game.Do("click \"" + Recharge + "ShowView/ShowTable/2\"");
                WaitForOrder(game);
                ui = game.Do("frames 60") + game.Do("ui");
                Assert.Single(game.Server.OpenOrders);
                Assert.Contains(Recharge + "VipLevel\" label=\"0\"", ui);
                Assert.Contains("HongZuan/Value\" label=\"" + red + "\"", ui);
                Assert.Contains("LanZuan/Value\" label=\"500\"", ui);

                game.Server.MarkPaid(game.Server.OpenOrders[0]);
                ui = game.Until(Recharge + "VipLevel\" label=\"2\"");
                Assert.Contains(Recharge + "LeiJiChongZhiNum\" label=\"300 / 1000\"", ui);
                Assert.Contains("HongZuan/Value\" label=\"" + (red + 300) + "\"", ui);
                Assert.Contains("LanZuan/Value\" label=\"800\"", ui);
                Assert.Empty(game.Server.OpenOrders);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J55: a VIP level's pack is bought with diamonds from the player's data, once.
        [Fact]
        public void BuysTheVipPackOfTheLevelWithDiamonds()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                ActivityTests.Click(game, Root + "DaTingUINew/Right/ChongZhi");
                ActivityTests.Click(game, Recharge + "CheckVIP");
                string ui = game.Until("\"" + Perks + "TeQuanGift/BuyBtn\" [button]");
                Assert.Contains(Perks + "TeQuanGift/NowPrice\" label=\"60\"", ui);
                game.Do("click \"" + Perks + "TeQuanGift/BuyBtn\"");
                ui = game.Until("/Button2/Background/Label\" label=\"确定\"");
                game.Do("click \"" + Regex.Match(ui, @"UI Root \(2D\)\(Clone\)/MsgBox_\d+/Button2/Background").Value + "\"");
                game.Until("LanZuan/Value\" label=\"440\"");
                Assert.DoesNotContain(Perks + "TeQuanGift/BuyBtn", game.UntilGone(Perks + "TeQuanGift/BuyBtn"));
                Assert.Contains(0, game.Server.Data.Info.vipgift);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J55: a double-charge card of the player's file shows its charge and days (GoodsList
        // 38001) at login; its button opens the VIP screen, where the package of that charge is
        // doubled.
        [Fact]
        public void ADoubleChargeCardOpensTheVipScreenWithItsPackageDoubled()
        {
            NetProto.CCMsgDoubleChargeCardInfo card = new NetProto.CCMsgDoubleChargeCardInfo { oriName = "38001", getTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            using (GameRun game = new GameRun(p => { p.DoubleChargeCards = new NetProto.CCMsgDoubleChargeCard(); p.DoubleChargeCards.DoubleChargeCard.Add(card); }))
            {
                game.LogIn();
                string ui = game.Until("你获得了充值翻倍卡：[ff0000]7[-]天内充值[ff0000]600[-]元可获得双倍钻石");
                game.Do("click \"" + Regex.Match(ui, @"UI Root \(2D\)\(Clone\)/MsgBox_\d+/Button3/Background").Value + "\"");
                ui = game.Until("VIPChongZhiItem(Clone)/doubleLabel\" label=\"可获得120钻石\"");
                Assert.Contains("VIPChongZhiItem(Clone)/jiaGe\" label=\"600元\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J55: for a VIP player with a level's reward unclaimed, the card's button opens the VIP
        // screen on its perks, which lists that level's perks (VipDesp.txt).
        [Fact]
        public void ADoubleChargeCardOpensTheVipPerksWithTheLevelsPerks()
        {
            NetProto.CCMsgDoubleChargeCardInfo card = new NetProto.CCMsgDoubleChargeCardInfo { oriName = "38001", getTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            using (GameRun game = new GameRun(p => { p.Info.zuanShi_charged = 300; p.DoubleChargeCards = new NetProto.CCMsgDoubleChargeCard(); p.DoubleChargeCards.DoubleChargeCard.Add(card); }))
            {
                game.LogIn();
                string ui = game.Until("你获得了充值翻倍卡");
                game.Do("click \"" + Regex.Match(ui, @"UI Root \(2D\)\(Clone\)/MsgBox_\d+/Button3/Background").Value + "\"");
                ui = game.Until("VIP/VIPTeQuan/LingQuButton");
                Assert.Contains("VIPTeQuan/Discription0\" label=\"1\"", ui);
                Assert.Contains("VIPDiscriptionItem(Clone)/Label\" label=\"精英副本重置2次\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J56: the platform's services are joined as on a desktop, where they stay off: the hub's
        // invite goes to the social connector, which does nothing; a purchase goes to the pay
        // connector and no payment follows, so the order stays open and nothing is credited.
        [Fact]
        public void ThePlatformServicesStayOff()
        {
            using (GameRun game = new GameRun())
            {
                int red = game.Server.Data.Info.curRealRMB;
                game.LogIn();
                ActivityTests.Click(game, Root + "DaTingUINew/Right/HuoDong");
                game.Until("ActName\" label=\"好评邀请\"");
                game.Do("click \"" + Root + "NewActListUI/ScrollList/Wrap/NewActListActItem(Clone)#3\"");
                game.Until("\"" + Root + "NewActListUI/Node/SharBtn\" [button]");
                Assert.DoesNotContain("not delivered", game.Do("click \"" + Root + "NewActListUI/Node/SharBtn\""));
                ActivityTests.Click(game, Root + "Top/Left/Back");

                ActivityTests.Click(game, Root + "DaTingUINew/Right/ChongZhi");
                ActivityTests.Click(game, Recharge + "ShowView/ShowTable/1");
                WaitForOrder(game);
                game.Do("frames 150");
                Assert.Single(game.Server.OpenOrders);
                Assert.Equal(red, game.Server.Data.Info.curRealRMB);
                Assert.Equal(0, game.Server.Data.Info.zuanShi_charged);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J55: the hall's privilege shop sells the month card for red diamonds; once held, its
        // days left show and its daily diamonds are taken.
        [Fact]
        public void BuysAMonthCardAndTakesItsDailyDiamonds()
        {
            const string Card = Root + "HongZuanShopUI/TeQuanKa/ScrollView/Table/099/";
            using (GameRun game = new GameRun(player => player.Info.curRealRMB = 300))
            {
                game.LogIn();
                ActivityTests.Click(game, Root + "DaTingUINew/Right/HuiKui/LinShiHuoDong/Table1/TQK");
                string ui = game.Until("\"" + Card + "GouMai\" [button]");
                Assert.Contains(Card + "GouMai/Count\" label=\"300\"", ui);
                Assert.DoesNotContain(Card + "LingQu", ui);
                game.Do("click \"" + Card + "GouMai\"");
                ActivityTests.Click(game, Root + "YKGouMai/GouMai");
                ui = game.Until(Card + "LingQu/Day\" label=\"剩余30天\"");
                Assert.Contains("HongZuan/Value\" label=\"0\"", ui);

                ActivityTests.Click(game, Root + "YKGouMai/Close");
                game.Do("click \"" + Card + "LingQu\"");
                game.Until("LanZuan/Value\" label=\"600\"");
                Assert.True(game.Server.Data.Info.TeQuanKa[0].todayHasAward);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
