using Xunit;

namespace Game.Tests
{
    // J06: the hall's buttons, red dots and next-feature hint (and its card); the daily activities behind its RiChang button.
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
                // The player holds a chest (the bag's 33001), which lights the bag's dot.
                Assert.Contains("Left/BeiBao/TiShi\" sprite=TY_hongdian", ui);
                Assert.DoesNotContain("SysOpenTishi", ui);
                // Another player walks in the hall, with his name over his head.
                Assert.Contains("Root/VIP/Name label=\"云游侠客\"", game.Until("云游侠客"));

                game.Do("click " + Hall + "Right/RiChang\"");
                ui = game.Until("DailyActivitys/EnterBt\" [button]");
                Assert.Contains("Top/Left/Text\" label=\"日常活动\"", ui);
                // The daily challenges first, on the difficulty and rewards of the player's level.
                Assert.Contains("Table/Wanfa1\" toggle=on", ui);
                Assert.Contains("NierTiShi/NanDu\" label=\"普通\"", ui);
                Assert.Contains("NierTiShi/MiaoSu\" label=\"30级开启困难难度\"", ui);
                Assert.Contains("JiangPing/2/Icon\" sprite=TiLiYaoShui", ui);
                Assert.DoesNotContain("JiangPing/3", ui);

                game.Do("click \"UI Root (2D)(Clone)/Top/Left/Back\"");
                ui = game.Until("SysOpenTishi/OpenLvel");
                Assert.DoesNotContain("DailyActivitys", ui);
                Assert.Contains("SysOpenTishi/SysName\" label=\"跨服战场\"", ui);
                Assert.Contains("SysOpenTishi/OpenLvel\" label=\"21级开启\"", ui);
                game.Do("frames 30");
                Assert.Contains(game.Server.Data.Info.Varis, v => v.VariName == "10" && v.VariValue == "true");

                game.Until("DaTingUINew/SysOpenTishi\" [button]");
                game.Do("click " + Hall + "SysOpenTishi\"");
                ui = game.Until("OpenGamePlayNewUI/CloseBtn\" [button]");
                Assert.Contains("SysString/SysName\" label=\"跨服战场\"", ui);
                Assert.Contains("SysString/SysDis\" label=\"与其他服务器的玩家一较高下\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/OpenGamePlayNewUI/CloseBtn\"");
                Assert.DoesNotContain("OpenGamePlayNewUI", game.Do("ui"));
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
