/*
 * Opens the bag from the hall and works its buttons through GameRun, checking both the screen text
 * Until returns and the server's player data. Bag starts with a quote, so click paths built from
 * it are closed by the quote each call appends. The gold checks trace from a start of 20000: 400
 * from a sale, then 1000 from the chest.
 */
using Xunit;

namespace Game.Tests
{
    // J32: the bag from the main city: the goods the player holds, and fragments combined into a hero.
    public class BagTests
    {
        const string Bag = "\"UI Root (2D)(Clone)/NewBagUI/";

        [Fact]
        public void CombinesTenFragmentsIntoTheirHero()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Left/BeiBao\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/BeiBao\"");
                // On opening, the selected item is Guan Yu's fragments, 12 held. For them the use
                // button reads 合成, so UseButton combines rather than uses.
                string ui = game.Until("NewBagUI/UseButton\" [button]");
                Assert.Contains("NewBagUI/GoodItem/Name\" label=\"[bf2aff]关羽碎片[-]\"", ui);
                Assert.Contains("NewBagUI/GoodsNum\" label=\"12\"", ui);
                Assert.Contains("NewBagUI/UseButton/Label\" label=\"合成\"", ui);

                game.Do("click " + Bag + "UseButton\"");
                ui = game.Until("CallNewHeroUI/WuJiangName");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Name\" label=\"[bf2aff]关羽[-]\"", ui);
                // Combining consumes ten fragments: 12 less 10 leaves 2 of 32104, and hero 104
                // joins vWuJiangs.
                Assert.Equal(2, game.Server.Data.Info.mGoods.Find(g => g.oriName == "32104").count);
                Assert.Contains(game.Server.Data.Info.vWuJiangs, w => w.index == 104);
            }
        }
    
        [Fact]
        public void SellsAtTheTablePriceOpensAChestAndDrinksAStaminaPotion()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Left/BeiBao\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/BeiBao\"");
                game.Until("NewBagUI/UseButton\" [button]");
                // The first row: Guan Yu's fragments, the chest, advance stones (200 gold each), ...
                game.Do("click " + Bag + "BagScroll/Wrap/NewGoodsListItem(Clone)/2\"");
                // OtherButton opens the sale dialog for the selected stones. One AddButton click
                // makes the price read 400, twice the 200 each stone sells for.
                game.Do("click " + Bag + "OtherButton\"");
                game.Until("NewBagForSaleOrUseUI/AddButton\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/NewBagForSaleOrUseUI/AddButton\"");
                Assert.Contains("SalePrize/Prize\" label=\"400\"", game.Do("ui"));
                game.Do("click \"UI Root (2D)(Clone)/NewBagForSaleOrUseUI/UseOrSaleOnClick\"");
                // Two stones sold leave GoodsNum at 10 and gold at 20000 + 400 = 20400.
                Assert.Contains("NewBagUI/GoodsNum\" label=\"10\"", game.Until("NewBagUI/GoodsNum\" label=\"10\""));
                Assert.Equal(20400, game.Server.Data.Info.jinbi);

                // Item 1 is the chest. The test waits until the confirm button shows the
                // TY_anniu01 sprite before using it.
                game.Do("click " + Bag + "BagScroll/Wrap/NewGoodsListItem(Clone)/1\"");
                game.Do("click " + Bag + "UseButton\"");
                game.Until("NewBagForSaleOrUseUI/UseOrSaleOnClick\" sprite=TY_anniu01 [button]");
                game.Do("click \"UI Root (2D)(Clone)/NewBagForSaleOrUseUI/UseOrSaleOnClick\"");
                string ui = game.Until("PrizeDialog/XianShi/Table/1/Name");
                // The chest's first prize row reads 1K, and the server's gold rises by that much:
                // 20400 + 1000 = 21400.
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"1K\"", ui);
                Assert.Contains("PrizeDialog/XianShi/Table/1/Name\" label=\"[7dff01]强化石[-]\"", ui);
                Assert.Equal(21400, game.Server.Data.Info.jinbi);

                // The chest gone, the potion is the row's third: it gives the stamina of the
                // RewardLibrary.txt row its GoodsList.txt param1 names.
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");
                game.Do("click " + Bag + "BagScroll/Wrap/NewGoodsListItem(Clone)/2\"");
                game.Do("click " + Bag + "UseButton\"");
                // Waiting for the TiLiYaoShui icon makes sure the use dialog shows the potion
                // before it is confirmed.
                game.Until("NewBagForSaleOrUseUI/Item/Icon\" sprite=TiLiYaoShui");
                game.Do("click \"UI Root (2D)(Clone)/NewBagForSaleOrUseUI/UseOrSaleOnClick\"");
                ui = game.Until("PrizeDialog/XianShi/Table/0/Name\" label=\"[ffffff]体力[-]\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"60\"", ui);
                // The potion's 60 stamina lifts the bar to 140 of 200, so it stood at 80 before.
                // Afterwards the use dialog is closed and no 20001 entry is left in mGoods.
                Assert.Contains("Top/Right/TiLi/Value\" label=\"[FFFFFF]140[FFFFFF]/200\"", ui);
                Assert.DoesNotContain("NewBagForSaleOrUseUI", ui);
                Assert.DoesNotContain(game.Server.Data.Info.mGoods, g => g.oriName == "20001");
            }
        }
    }
}
