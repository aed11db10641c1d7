using Xunit;

namespace Game.Tests
{
    // J06: the hall's buttons, red dots and next-feature hint; the daily activities behind its RiChang button.
    public class CityTests
    {
        const string Hall = "\"UI Root (2D)(Clone)/DaTingUINew/";

        [Fact]
        public void OpensTheDailyActivitiesAndBackInTheHallHintsTheNextFeature()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                string ui = game.Until("Right/RiChang\" [button]");
                Assert.Contains("Right/RiChang/TiShi\" sprite=TY_hongdian", ui);
                Assert.DoesNotContain("Left/BeiBao/TiShi", ui);
                Assert.DoesNotContain("SysOpenTishi", ui);

                game.Do("click " + Hall + "Right/RiChang\"");
                ui = game.Until("DailyActivitys/EnterBt\" [button]");
                Assert.Contains("Top/Left/Text\" label=\"日常活动\"", ui);
                // Level 20: only the first mode is open, on its normal difficulty.
                Assert.Contains("Table/Wanfa1\" toggle=on", ui);
                Assert.DoesNotContain("Table/Wanfa3", ui);
                Assert.Contains("NierTiShi/NanDu\" label=\"当前难度：普通\"", ui);
                Assert.Contains("NierTiShi/MiaoSu\" label=\"25级开启困难难度\"", ui);
                Assert.Contains("JiangPing/1/Icon\" sprite=JinJieShi", ui);
                Assert.DoesNotContain("JiangPing/2", ui);

                game.Do("click \"UI Root (2D)(Clone)/Top/Left/Back\"");
                ui = game.Until("SysOpenTishi/OpenLvel");
                Assert.DoesNotContain("DailyActivitys", ui);
                Assert.Contains("SysOpenTishi/SysName\" label=\"组队副本\"", ui);
                Assert.Contains("SysOpenTishi/OpenLvel\" label=\"21级开启\"", ui);
                game.Do("frames 30");
                Assert.Contains(game.Server.Data.Info.Varis, v => v.VariName == "10" && v.VariValue == "true");
            }
        }
    }
}
