using System.Linq;
using Xunit;

namespace Game.Tests
{
    // J18: the main city's first guide line (GuideLine.xml, main.txt GuideMainCity) for a new player.
    public class GuideTests
    {
        const string Guide = "\"UI Root (2D)(Clone)/G|u|i|d|e|E|x|c|l|u|d|eGuideUI/";

        // The guide points at the hero list button; a click on it ends the line, which the server
        // then no longer lists.
        [Fact]
        public void GuidePointsAtTheHeroButtonAndItsClickFinishesTheLine()
        {
            using (GameRun game = new GameRun(LuaTests.NewPlayer))
            {
                game.LogIn();
                string ui = game.Until("GuideUI/EffectNode/MiaoShuUp/Label\" label=\"点这里查看你的武将\"");
                Assert.Contains("GuideUI/PaiKu(Clone)\" [button]", ui);

                game.Do("click " + Guide + "PaiKu(Clone)\"");
                game.Do("frames 10");

                Assert.DoesNotContain("GuideUI", game.Do("ui"));
                Assert.Empty(game.Server.Data.Info.guideExecuteScript);
            }
        }

        // Tapping beside the button starts the skip clock; after GlobalSetup's wait (15 s) the game
        // offers to skip, and skipping ends the line as well.
        [Fact]
        public void TapsBesideTheButtonLeadToTheSkipPromptAndSkipEndsTheLine()
        {
            using (GameRun game = new GameRun(LuaTests.NewPlayer))
            {
                game.LogIn();
                game.Until("GuideUI/PaiKu(Clone)");

                game.Do("click " + Guide + "KillEvent\"");
                string ui = game.Until("/Button2/Background/Label\" label=\"跳过引导\"", 600);
                Assert.Contains("/Msg\" label=\"[FDF5C4]是否跳过当前的引导？[-]\"", ui);

                string skip = ui.Split('\n').First(line => line.Contains("跳过引导"));
                game.Do("click " + skip.Substring(0, skip.IndexOf("/Label\"")) + "\"");
                game.Do("frames 10");

                Assert.DoesNotContain("GuideUI", game.Do("ui"));
                Assert.Empty(game.Server.Data.Info.guideExecuteScript);
            }
        }
    }
}
