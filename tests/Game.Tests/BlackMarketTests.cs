/*
 * Opens the black market from the hall's trade menu and makes one diamond draw. The test then
 * follows it through the prize dialog, the ticket list and yesterday's winners, checking the
 * screen text from Until and the server's player data.
 */
using Xunit;

namespace Game.Tests
{
    // J31: the black market from the main city: a diamond draw gives a shown prize and a lottery
    // ticket, which the ticket list shows; yesterday's winners.
    public class BlackMarketTests
    {
        const string Market = "\"UI Root (2D)(Clone)/HeiShiUI/";

        [Fact]
        public void ADiamondDrawGivesAPrizeAndALotteryTicket()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("JiaoYi/HeiShi\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/HeiShi\"");
                string ui = game.Until("Right/OnceButton\" [button]");
                // One draw costs 50, and the jackpot stands at 2000 before it.
                Assert.Contains("IconForCheck_once/Num\" label=\"50\"", ui);
                Assert.Contains("Right/JiangChiSum\" label=\"2000\"", ui);

                game.Do("click " + Market + "Right/OnceButton\"");
                game.Until("ZB_jiangpinUI/CloseButton\" [button]");
                ui = game.Until("GoodsListItem(Clone)/Icon\" sprite=QiangHuaShi");
                Assert.Contains("GoodsListItem(Clone)/Icon\" sprite=QiangHuaShi", ui);
                Assert.Contains("Left/CaiPiaoNum\" label=\"1\"", ui);
                // The draw adds its 50 to the jackpot, taking it from 2000 to 2050. The same 50
                // comes off curRMB, taking it from 500 to 450, and one ticket is now held.
                Assert.Contains("Right/JiangChiSum\" label=\"2050\"", ui);
                Assert.Equal(450, game.Server.Data.Info.curRMB);

                game.Do("click \"UI Root (2D)(Clone)/ZB_jiangpinUI/CloseButton\"");
                game.Do("click " + Market + "Left/CkeckAllCaiPiao\"");
                // The ticket list's first row, cell 2, reads 1, matching the single ticket.
                ui = game.Until("LotteryItem(Clone)/0/2/Label\" label=\"1\"");
                Assert.Contains("LotteryItem(Clone)/0/2/Label\" label=\"1\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/MyLottery/Close\"");
                game.Do("click " + Market + "Right/YesterHuoJiang\"");
                ui = game.Until("SpecialawardList(Clone)/Num\" label=\"7\"");
                Assert.Contains("SpecialawardList(Clone)/Name\" label=\"Friend\"", ui);
                Assert.Contains("SpecialawardList(Clone)/Num\" label=\"7\"", ui);
            }
        }
    }
}
