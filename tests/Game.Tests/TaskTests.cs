/*
 * Walks the task window opened from the hall's RenWu button, plus the hall's own stage goal,
 * clicking claim buttons and checking each reward both on screen and in the server's player data.
 * The daily claims chain together: the task adds 20 diamonds and 40 activity points, and those
 * points open the chest that adds 20 more.
 */
using Xunit;

namespace Game.Tests
{
    // J36: the hall's task button lists the daily tasks with their progress; a finished one's
    // reward raises the activity points, which open a chest; the one-time tab shows its list,
    // where a finished one-time task is claimed; the hall's stage goal is claimed.
    public class TaskTests
    {
        /// <summary>
        /// Quoted path of the task window, prefixed to relative row paths to build click commands.
        /// </summary>
        const string RenWu = "\"UI Root (2D)(Clone)/RenWu/XianShi_5_20/";
        /// <summary>
        /// Relative path of the first daily task's row, also matched unquoted against the dump.
        /// </summary>
        const string Row = "RenWuRongQi/MeiRiHuoDong/RenWu_Item(Clone)/";

        [Fact]
        public void ClaimsADailyTaskThenItsActivityChest()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/RenWu\"");
                // The list has loaded once the first daily row's claim button appears in the dump.
                string ui = game.Until(Row + "LingQuBiaoZhi\" [button]");
                Assert.Contains(Row + "RenWuMingCheng\" label=\"点石成金\"", ui);
                Assert.Contains(Row + "WanChengBiLi\" label=\"0/3\"", ui);
                Assert.Contains("DiBiao/HuoYueValue\" label=\"0\"", ui);

                game.Do("frames 5");
                game.Do("click " + RenWu + Row + "LingQuBiaoZhi\"");
                // The prize dialog's second entry is 20; diamonds rise from 500 to 520, activity
                // goes from 0 to 40, and the claimed task leaves the list.
                ui = game.Until("PrizeDialog/XianShi/Table/1/Num\" label=\"20\"");
                Assert.Contains("DiBiao/HuoYueValue\" label=\"40\"", ui);
                Assert.DoesNotContain("点石成金", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"520\"", ui);

                // Thirty frames pass before the dialog's OK is clicked, and then the second
                // activity chest is opened.
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");
                game.Do("frames 5");
                game.Do("click " + RenWu + "HuoYueBaoXiang/HuoYueBaoXiang2\"");
                ui = game.Until("PrizeDialog/XianShi/Table/0/Name\" label=\"[bf2aff]钻石[-]\"");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"540\"", ui);
                // The server records 40 as the claimed activity tier, after diamonds have reached
                // 540.
                Assert.Equal(new[] { 40 }, game.Server.Data.Info.GetHuoYuePrize);
            }
        }

        [Fact]
        public void ClaimsAFinishedOneTimeTask()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/RenWu\"");
                game.Until(Row + "LingQuBiaoZhi\" [button]");
                // Clicking the one-time tab's WeiXuanZhong marker switches lists, after which the
                // daily rows leave the dump.
                game.Do("click " + RenWu + "LeiXingBiaoQian/OnceRenWu/WeiXuanZhong\"");
                const string Once = "OnceRenWuRongQi/Table/RenWu_Item(Clone)/";
                string ui = game.Until(Once + "LingQuBiaoZhi\" [button]");
                Assert.Contains(Once + "RenWuMingCheng\" label=\"初露锋芒\"", ui);
                Assert.DoesNotContain("RenWuRongQi/MeiRiHuoDong", ui);

                game.Do("click " + RenWu + Once + "LingQuBiaoZhi\"");
                // Once claimed, the row's progress label reads 20 and its claim button is gone;
                // diamonds rise from 500 to 550, and the server marks the first one-time task
                // deleted.
                ui = game.Until(Once + "WanChengBiLi\" label=\"20\"");
                Assert.DoesNotContain(Once + "LingQuBiaoZhi", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"550\"", ui);
                Assert.True(game.Server.Data.Info.oncetaskinfo[0].delete);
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
                // The hall's stage goal panel shows a claim button and a 2000 reward in its second
                // slot.
                Assert.Contains(Back + "JiangLi/Item2/Count\" label=\"2000\"", game.Until(Back + "LingQu\" [button]"));

                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/" + Back + "LingQu\"");
                string ui = game.Until("PrizeDialog/XianShi/Table/0/Num\" label=\"50\"");
                // Gold goes from 20K to 22K, the claim button leaves, and the server sets
                // mGetCurStagePrize.
                Assert.Contains("Top/Right/JinBi/Value\" label=\"22K\"", ui);
                Assert.DoesNotContain(Back + "LingQu", ui);
                Assert.True(game.Server.Data.Info.mGetCurStagePrize);
            }
        }
    }
}
