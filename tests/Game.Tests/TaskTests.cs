using Xunit;

namespace Game.Tests
{
    // J36: the hall's task button lists the daily tasks with their progress; a finished one's
    // reward raises the activity points, which open a chest; the hall's stage goal is claimed.
    public class TaskTests
    {
        const string RenWu = "\"UI Root (2D)(Clone)/RenWu/XianShi_5_20/";
        const string Row = "RenWuRongQi/MeiRiHuoDong/RenWu_Item(Clone)/";

        [Fact]
        public void ClaimsADailyTaskThenItsActivityChest()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/RenWu\"");
                string ui = game.Until(Row + "LingQuBiaoZhi\" [button]");
                Assert.Contains(Row + "RenWuMingCheng\" label=\"点石成金\"", ui);
                Assert.Contains(Row + "WanChengBiLi\" label=\"0/3\"", ui);
                Assert.Contains("DiBiao/HuoYueValue\" label=\"0\"", ui);

                game.Do("frames 5");
                game.Do("click " + RenWu + Row + "LingQuBiaoZhi\"");
                ui = game.Until("PrizeDialog/XianShi/Table/1/Num\" label=\"20\"");
                Assert.Contains("DiBiao/HuoYueValue\" label=\"40\"", ui);
                Assert.DoesNotContain("点石成金", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"520\"", ui);

                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");
                game.Do("frames 5");
                game.Do("click " + RenWu + "HuoYueBaoXiang/HuoYueBaoXiang2\"");
                ui = game.Until("PrizeDialog/XianShi/Table/0/Name\" label=\"[bf2aff]钻石[-]\"");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"540\"", ui);
                Assert.Equal(new[] { 40 }, game.Server.Data.Info.GetHuoYuePrize);
            }
        }

        [Fact]
        public void ClaimsTheHallsStageGoal()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                const string Back = "JieDuanMuBiaoRoot/Root/Panel/Back/";
                Assert.Contains(Back + "JiangLi/Item2/Count\" label=\"2000\"", game.Until(Back + "LingQu\" [button]"));

                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/" + Back + "LingQu\"");
                string ui = game.Until("PrizeDialog/XianShi/Table/0/Num\" label=\"50\"");
                Assert.Contains("Top/Right/JinBi/Value\" label=\"22K\"", ui);
                Assert.DoesNotContain(Back + "LingQu", ui);
                Assert.True(game.Server.Data.Info.mGetCurStagePrize);
            }
        }
    }
}
