using Xunit;

namespace Game.Tests
{
    // J57: the be-stronger advisor from the hall's BeStrong button: its profile, the progress of a
    // way to get stronger, and a tip's button that goes where it says.
    public class AdvisorTests
    {
        const string Advisor = "\"UI Root (2D)(Clone)/BeStrongerUI/";

        [Fact]
        public void ShowsTheWaysToGetStrongerAndWalksToTheStoryPoint()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("WanJiaMianBan/BeStrong\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/WanJiaMianBan/BeStrong\"");
                string ui = game.Until("BeStrongerUI/CutLeft/1\" [button]");
                Assert.Contains("BeStrongerUI/WanJiaMianBan/ZhanLi/NameLabel\" label=\"6000\"", ui);
                Assert.Contains("BeStrongerUI/WanJiaMianBan/DuanWei/Name\" label=\"青铜\"", ui);
                // Slot levels: none of the five slots has a level yet, out of 5 per player level.
                Assert.Contains("BeStrongItem(Clone)/Name\" label=\"坑位升级\"", ui);
                Assert.Contains("BeStrongItem(Clone)/JinDu/Value\" label=\"0 / 100\"", ui);
                Assert.Contains("BeStrongItem(Clone)/JinDu/JinDuValue\" label=\"[ff0000]C[-]\"", ui);

                game.Do("click " + Advisor + "CutLeft/1\"");
                ui = game.Until("挑战主线关卡");
                Assert.Contains("BeStrongItem(Clone)/MiaoSu/NeiRong\" label=\"挑战主线关卡，获得经验和装备\"", ui);
                Assert.DoesNotContain("坑位升级", ui);

                game.Until("GoBtn\" [button]");
                game.Do("click " + Advisor + "BeStrongScrollItem/Wrap/BeStrongItem(Clone)/GoBtn\"");
                ui = game.Until("AutoNaviUI/");
                Assert.DoesNotContain("BeStrongerUI", ui);
            }
        }
    }
}
