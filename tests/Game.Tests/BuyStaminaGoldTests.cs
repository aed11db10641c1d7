/*
 * Drives the top bar's stamina and gold purchase dialogs through GameRun, checking each price, the
 * remaining daily count and the blue diamond balance, which starts at 500. Message boxes are
 * numbered in the order they appear. Each purchase's confirmation is therefore closed through
 * MsgBoxOk, formatted with that box's count.
 */
using Xunit;

namespace Game.Tests
{
    // J35: the top bar's '+' buttons buy stamina and gold with diamonds, at the table's rising
    // prices, as often as the VIP row allows a day (VIP 0: twice each).
    public class BuyStaminaGoldTests
    {
        const string Top = "\"UI Root (2D)(Clone)/Top/Right/";
        const string BuyTiLi = "click \"UI Root (2D)(Clone)/BuyTiLiZhiDialog/DiBan/BuyBtn\"";
        // The n-th message box shown is MsgBox_n.
        const string MsgBoxOk = "click \"UI Root (2D)(Clone)/MsgBox_{0}/Button3/Background\"";

        [Fact]
        public void BuysStaminaTwiceThenMeetsTheDailyLimit()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click " + Top + "TiLi/Add\"");
                // Before any purchase, the dialog offers 120 stamina for 50 diamonds, with both
                // daily purchases left.
                string ui = game.Until("DiBan/DaliyBuyCount\" label=\"今日剩余次数:2/2\"");
                Assert.Contains("DiBan/ZuanShi/Count\" label=\"50\"", ui);
                Assert.Contains("DiBan/TiLi/Count\" label=\"120\"", ui);

                game.Do("frames 5");
                game.Do(BuyTiLi);
                ui = game.Until("MsgBox_1/Msg\" label=\"[FDF5C4]购买成功，获得120点体力[-]\"");
                // The 120 bought fills the bar to 200 of 200. Diamonds fall from 500 to 450, and
                // the next price shown rises to 100.
                Assert.Contains("Top/Right/TiLi/Value\" label=\"[FFFFFF]200[FFFFFF]/200\"", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"450\"", ui);
                Assert.Contains("DiBan/ZuanShi/Count\" label=\"100\"", ui);
                game.Do("frames 5");
                game.Do(string.Format(MsgBoxOk, 1));

                game.Do(BuyTiLi);
                ui = game.Until("DiBan/DaliyBuyCount\" label=\"今日剩余次数:0/2\"");
                // The second purchase costs 100: 450 less 100 is 350, and no purchases remain.
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"350\"", ui);
                game.Do("frames 5");
                game.Do(string.Format(MsgBoxOk, 2));

                // The third purchase is refused by the client: no diamonds go.
                game.Do(BuyTiLi);
                // Nothing is charged for the refused third purchase: the balance stays 350, and
                // the server still counts 2 purchases for the day.
                ui = game.Until("今日购买次数已用完");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"350\"", ui);
                Assert.Equal(2, game.Server.Data.Info.buyTiLiToday);
            }
        }

        [Fact]
        public void TenGoldPurchasesStopAtTheDailyLimit()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click " + Top + "JinBi/Add\"");
                string ui = game.Until("Diban/TenTimeBtn/Label\" label=\"点金2次\"");
                Assert.Contains("Diban/ZuanShi/Count\" label=\"10\"", ui);

                game.Do("frames 5");
                // TenTimeBtn makes as many purchases as remain, here 2. Diamonds drop from 500 to
                // 470, and the server's gold ends 20 above its 20000 start.
                game.Do("click \"UI Root (2D)(Clone)/DianJinShou/Diban/TenTimeBtn\"");
                ui = game.Until("Diban/ShengYuDesc\" label=\"今日剩余次数:0/2\"");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"470\"", ui);
                Assert.Contains("GetJinBiReward(Clone)/ZuanShiCount\" label=\"20\"", ui);
                Assert.Equal(20020, game.Server.Data.Info.jinbi);
            }
        }
    }
}
