using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J01, J03, J05: from the Launcher's start to the main city, as a user does it.
    public class StartTests
    {
        // The boot scene's progress bar rises with GameManager's start-up steps, each with the
        // launcher's tip for it.
        [Fact]
        public void ShowsTheStartUpProgressBeforeTheLoginScreen()
        {
            using (GameRun game = new GameRun())
            {
                game.Do("frames 1");
                string first = game.Do("ui");
                game.Do("frames 10");
                string later = game.Do("ui");

                Assert.Contains("\"UI Root/TiShi\" label=\"正在初始化游戏……\"", first);
                Assert.Contains("\"UI Root/TiShi\" label=\"正在", later);
                Assert.True(Percent(later) > Percent(first) && Percent(first) > 50, first + later);
                Assert.Contains("\"UI Root/Progress\" value=" + (Percent(later) / 100.0).ToString("0.##"), later);
            }
        }

        static int Percent(string ui)
        {
            return int.Parse(Regex.Match(ui, "ProgressText\" label=\"(\\d+)%\"").Groups[1].Value);
        }

        [Fact]
        public void LogsInAndReachesTheMainCityWithTheServersPlayer()
        {
            using (GameRun game = new GameRun())
            {
                Assert.Contains("LoginWindow/view/banbeng\" label=\"版本号：1.0.0\"", game.Until("LoginWindow/denglujiemian/1_3/Submit"));

                string ui = game.LogIn();

                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"Hero\"", ui);
                Assert.Contains("WanJiaMianBan/DengJi/Label\" label=\"20\"", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"500\"", ui);
                Assert.Contains("Top/Right/JinBi/Value\" label=\"20K\"", ui);
                // The level's load finished (LevelLoadFinish answered): the loading screen is gone.
                game.Do("frames 30");
                Assert.DoesNotContain("LoadingUI", game.Do("ui"));
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
