using Xunit;

namespace Game.Tests
{
    // J57: the be-stronger advisor from the hall's BeStrong button: its profile, the progress of a
    // way to get stronger, and a tip's button that goes where it says; a feature's paged help.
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
                Assert.Contains("BeStrongerUI/WanJiaMianBan/DuanWei/Name\" label=\"白银\"", ui);
                // Slot levels: the five slots stand at level 10 (the player file's formation), out
                // of 5 per player level.
                Assert.Contains("BeStrongItem(Clone)/Name\" label=\"坑位升级\"", ui);
                Assert.Contains("BeStrongItem(Clone)/JinDu/Value\" label=\"50 / 100\"", ui);
                Assert.Contains("BeStrongItem(Clone)/JinDu/JinDuValue\" label=\"[1eb5fc]A[-]\"", ui);

                game.Do("click " + Advisor + "CutLeft/1\"");
                ui = game.Until("挑战主线关卡");
                Assert.Contains("BeStrongItem(Clone)/MiaoSu/NeiRong\" label=\"挑战主线关卡，获得经验和装备\"", ui);
                Assert.DoesNotContain("坑位升级", ui);

                game.Until("GoBtn\" [button]");
                game.Do("click " + Advisor + "BeStrongScrollItem/Wrap/BeStrongItem(Clone)/GoBtn\"");
                ui = game.Until("AutoNaviUI/");
                Assert.DoesNotContain("BeStrongerUI", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // The auction's help (BaoDian), from the hall's trade button through the auction house.
        [Fact]
        public void ShowsAFeaturesHelp()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/JiaoYi\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi\"");
                game.Until("JiaoYi/PaiMai\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/PaiMai\"");
                game.Until("Liulan/Top/Tips\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/PaiMaiHangUI/Liulan/Top/Tips\"");
                string ui = game.Until("ArenaFightShuoming/Btn\" [button]");
                Assert.Contains("ArenaFightShuoming/BG/Tishi\" label=\"拍卖行说明\"", ui);
                Assert.Contains("Table/BaoDianTitle(Clone)\" label=\"拍卖规则\"", ui);
                Assert.Contains("Table/ShowWenZi(Clone)\" label=\"出价最高的玩家在拍卖结束时获得物品，未拍得的钻石将全额返还。\"", ui);
                Assert.Contains("ArenaFightShuoming/YeQianLabel\" label=\"1/1\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/ArenaFightShuoming/Btn\"");
                Assert.DoesNotContain("ArenaFightShuoming", game.Do("ui"));
            }
        }
    }
}
