using Xunit;

namespace Game.Tests
{
    // J45, J46: the battlefields of the daily activities (tab Wanfa5): queueing, the match found
    // and agreed to, the battle until its time is out, the result and the scoreboard.
    public class BattlefieldTests
    {
        const string Root = "\"UI Root (2D)(Clone)/";

        // Logs in, opens a battlefield's team screen by its enter button, queues and agrees to
        // the match found.
        static void MatchAndAgree(GameRun game, string enter)
        {
            game.LogIn();
            game.Do("frames 10");
            game.Do("click " + Root + "DaTingUINew/Right/RiChang\"");
            game.Until("DailyActivitys/EnterBt");
            game.Do("frames 5");
            game.Do("click " + Root + "DailyActivitys/ScrollViewBack/ScrollView/Table/Wanfa5\"");
            game.Do("frames 5");
            game.Do("click " + Root + "DailyActivitys/EnterBt\"");
            game.Until("BattlefieldEnter/" + enter);
            game.Do("frames 5");
            game.Do("click " + Root + "BattlefieldEnter/" + enter + "\"");
            game.Until("BattlefieldMatch/RightPanle/Player/1/Name\" label=\"Hero\"");
            game.Do("frames 5");
            game.Do("click " + Root + "BattlefieldMatch/RightPanle/MatchBtn\"");
            Assert.Contains("BattlefieldWaitingUI/PiPeiChengGong/DaoJiShi\" label=\"4", game.Until("BattlefieldWaitingUI/PiPeiChengGong/QueDing"));
            game.Do("click " + Root + "BattlefieldWaitingUI/PiPeiChengGong/QueDing\"");
        }

        // J45: the flag battle shows both teams' flags out of the table's three; when its time is
        // out the result shows the honour reward (paid in gold, counted with the match for the
        // day and the week) and the scoreboard lists the player on their team.
        [Fact]
        public void FlagBattleRunsOutOfTimeToTheScoreboard()
        {
            using (GameRun game = new GameRun())
            {
                MatchAndAgree(game, "5V5Enter");
                Assert.Contains("ZhanCalvaLinttle/TopInfo/TeamScore/hong/allScore\" label=\"/3\"", game.Until("ZhanCalvaLinttle/LeftUp/CountDown/Value\" label=\"00:2"));
                string result = game.Until("BattlefieldWin/Right/BeiJing/WuPingCount/Label", 2400);
                Assert.Contains("BattlefieldWin/Right/BeiJing/WuPingCount\" label=\"50\"", result);
                Assert.Contains("WuPingCount/Label\" label=\"获得金币\"", result);
                // Within the week's cap (Battlefield.txt everyWeekCanGetCount), so no limit notice.
                Assert.DoesNotContain("BeiJing/RwardFull", result);
                Assert.Equal(20050, game.Server.Data.Info.jinbi);
                Assert.Equal(1, game.Server.Data.Info.TodayBattleCount);
                Assert.Equal(50, game.Server.Data.Info.gettodaybattleprizenum);

                game.Do("frames 5");
                game.Do("click " + Root + "BattlefieldWin/Right/BeiJing/Continue\"");
                string board = game.Until("MinePanle/TeamerPool/BattlefieldMarkInfo(Clone)/Name\" label=\"Hero\"");
                Assert.Contains("MinePanle/TeamerPool/BattlefieldMarkInfo(Clone)/NormalDiban\" sprite=ZDTJ_di3", board);
            }
        }

        // J46: the canyon shows both sides' power against the boss's maximum; when its time is
        // out the result shows the honour reward and the scoreboard lists the player.
        [Fact]
        public void CanyonRunsOutOfTimeToTheScoreboard()
        {
            using (GameRun game = new GameRun())
            {
                MatchAndAgree(game, "3V3Enter");
                Assert.Contains("TopCenter/One/JinDuLabel\" label=\"0/100\"", game.Until("XiaGuXianFengBattle/LeftUp/Panel1/CountDown/Value\" label=\"00:2"));
                string result = game.Until("XiaGuXianFengWin/Right/BeiJing/WuPingCount/Label", 2400);
                Assert.Contains("XiaGuXianFengWin/Right/BeiJing/WuPingCount\" label=\"50\"", result);

                game.Do("frames 5");
                game.Do("click " + Root + "XiaGuXianFengWin/Right/BeiJing/Continue\"");
                string board = game.Until("MinePanle/TeamerPool/BattlefieldMarkInfo(Clone)/Name\" label=\"Hero\"");
                Assert.Contains("MinePanle/TeamerPool/BattlefieldMarkInfo(Clone)/Kill\" label=\"0\"", board);
            }
        }
    }
}
