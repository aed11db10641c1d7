using Xunit;

namespace Game.Tests
{
    // J27: the runes from the main city's growth hub: the filled energy vessel collected, a rune
    // levelled with it.
    public class RuneTests
    {
        const string Runes = "\"UI Root (2D)(Clone)/FuWenUI/";

        [Fact]
        public void CollectsTheEnergyAndLevelsARuneWithIt()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("FuWen/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/FuWen/AnNiu\"");
                string ui = game.Until("levelup/LevelUpBtn\" [button]");
                Assert.Contains("FuwenDi/name\" label=\"力量符文\"", ui);
                Assert.Contains("Attri/attri1\" label=\"+10\"", ui);

                game.Do("click " + Runes + "FuwenSelect/shouhuoBtn\"");
                Assert.Contains("getTime\" label=\"11:59:", game.Until("getTime\" label=\"11:59:"));
                Assert.Equal(400, game.Server.Data.Info.FuWenPow);

                game.Do("click " + Runes + "FuwenAttri/levelup/LevelUpBtn\"");
                ui = game.Until("FuwenDi/level\" label=\"LV.2\"");
                Assert.Contains("Attri/attri1\" label=\"+20\"", ui);
                Assert.Contains("Attri/attri1/nextvalye\" label=\"+30\"", ui);
                Assert.Equal(2, game.Server.Data.Info.FuWenLevel[0]);
                Assert.Equal(300, game.Server.Data.Info.FuWenPow);
            }
        }
    }
}
