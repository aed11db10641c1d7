using Xunit;

namespace Game.Tests
{
    // J28: the seal furnace from the main city's growth hub: a smelt spends essence and gives a seal.
    public class SealTests
    {
        [Fact]
        public void ASmeltSpendsEssenceAndGivesASeal()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("ShengQi/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/ShengQi/AnNiu\"");
                string ui = game.Until("PyxSmeltUI/SmeltOne\" [button]");
                Assert.Contains("PyxSmeltUI/CostOne\" label=\"100\"", ui);
                Assert.Contains("PyxSmeltUI/TiShi\" label=\"再熔炼10次必得精良魔纹\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/PyxSmeltUI/SmeltOne\"");
                ui = game.Until("PrizeItem(Clone)/Name");
                Assert.Contains("PrizeItem(Clone)/Name\" label=\"[7dff01]力量魔纹[-]\"", ui);
                Assert.Equal(400, game.Server.Data.Info.mo_li_jin_cui);
                Assert.Equal(1, game.Server.Data.Info.mGoods.Find(g => g.oriName == "35001").count);
            }
        }
    }
}
