using System.Linq;
using Xunit;

namespace Game.Tests
{
    // J41, J42: the arenas from the hall's arena button (the player walks to the arena point).
    public class ArenaTests
    {
        const string Root = "\"UI Root (2D)(Clone)/";

        static string EnterArena(GameRun game, string mode)
        {
            game.LogIn();
            game.Do("frames 10");
            game.Do("click " + Root + "DaTingUINew/Right/JingJi\"");
            game.Until("ArenaEnter/Info", 900);
            game.Do("frames 5");
            return game.Do("click " + Root + "ArenaEnter/" + mode + "\"");
        }

        // J42: the ranked offline arena shows the player's rank among the server's ranking, the
        // opponents it offers, and sells tickets for diamonds.
        [Fact]
        public void OfflineArenaRanksOffersOpponentsAndSellsTickets()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "0");
                game.Until("JJCPaiMingPVP/Right/PaiMing\" label=\"4\"");
                Assert.Contains("JJCPaiMingPVP/Right/JiFen\" label=\"1200\"", game.Until("JJCPaiMingPVP/Right/JiFen\" label=\"1200\""));
                Assert.Contains("ScrollView/Wrap/1/Name\" label=\"Champion\"", game.Until("ScrollView/Wrap/1/Name\" label=\"Champion\""));
                Assert.Contains("ScrollView/Wrap/4/Name\" label=\"Hero\"", game.Until("ScrollView/Wrap/4/Name\" label=\"Hero\""));

                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingPVP/Right/ZhanDou\"");
                game.Until("JJCPaiMingDuiShou/Bottom/0/Name");
                Assert.Contains("Bottom/0/Name\" label=\"Champion\"", game.Until("Bottom/0/Name\" label=\"Champion\""));
                Assert.Contains("Bottom/2/JigFen\" label=\"1300\"", game.Until("Bottom/2/JigFen\" label=\"1300\""));
                game.Do("click " + Root + "JJCPaiMingDuiShou/CloseButton\"");

                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingPVP/Right/MenPiao/Add\"");
                game.Until("JJCPaiMing_GouMai/GouMai");
                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMing_GouMai/GouMai\"");
                game.Until("JJCPaiMingPVP/Right/MenPiao/Count\" label=\"1\"");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"480\"", game.Until("Top/Right/LanZuan/Value\" label=\"480\""));
                Assert.Equal(1u, game.Server.Data.Info.act_data.offline_arena.buy_cnt);
            }
        }

        // J41: the live arena's lobby shows the stage and record the server holds, claims the
        // reached stage's reward and queues; the match found fights until its time is out (the
        // fight server's hits are not played), and the result and statistics lead back.
        [Fact]
        public void LiveArenaShowsStageClaimsItsRewardAndFightsAMatch()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/ArenaStage/Title\" label=\"白银\"");
                Assert.Contains("ArenaStage/ShengLv\" label=\"胜率60%  6胜4负\"", game.Until("ArenaStage/ShengLv\" label=\"胜率60%  6胜4负\""));
                Assert.Contains("JiangBei/NextStage/Label\" label=\"黄金:\"", game.Until("JiangBei/NextStage/Label\" label=\"黄金:\""));

                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/ButtomButton/AwardBtn\"");
                game.Until("ArenaPrizeUI/BaoXiang");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaPrizeUI/BaoXiang\"");
                game.Until("PrizeDialog/XianShi/Table/0/Num\" label=\"100\"");
                Assert.Contains("ArenaPrizeUI/Label\" label=\"达到黄金可领取\"", game.Until("ArenaPrizeUI/Label\" label=\"达到黄金可领取\""));
                Assert.Equal(3, game.Server.Data.Info.act_data.arena.team_prize.Single(p => p.key == 2).value);

                game.Do("frames 30");
                game.Do("click " + Root + "PrizeDialog/XianShi/OK\"");
                game.Do("click " + Root + "ArenaPrizeUI/Close\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/FindMatchPlayerBtn\"");
                Assert.Contains("LoadingUI/RightViewWinState/Label\" label=\"Champion\"", game.Until("LoadingUI/RightViewWinState/Label\" label=\"Champion\""));
                Assert.Contains("PVPResult/1/JiangBei/JiangBeiLabel\" label=\"+0\"", game.Until("PVPResult/Continue", 6000));
                game.Do("frames 5");
                game.Do("click " + Root + "PVPResult/Continue\"");
                Assert.Contains("ZhanDouTongJi/RightCenter/Label\" label=\"Champion：\"", game.Until("ZhanDouTongJi/Continue"));
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                game.Until("ArenaMainUI/ArenaStage/Title\" label=\"白银\"", 900);
            }
        }

        // J42: challenging a ranked player fights in the offline arena until its time is out (the
        // fight server's hits are not played), then the result, the card pick and the statistics
        // lead back to the arena with one free attempt fewer.
        [Fact]
        public void OfflineArenaChallengeFightsToTheCardPickAndBack()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "0");
                game.Until("JJCPaiMingPVP/Right/ZhanDou");
                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingPVP/Right/ZhanDou\"");
                game.Until("JJCPaiMingDuiShou/Bottom/0/TiaoZhan");
                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingDuiShou/Bottom/0/TiaoZhan\"");
                Assert.Contains("LoadingUI/RightViewWinState/Label\" label=\"Champion\"", game.Until("LoadingUI/RightViewWinState/Label\" label=\"Champion\""));
                Assert.Contains("ArenaOBattleUI/CountDown/Value\" label=\"01:", game.Until("ArenaOBattleUI/CountDown/Value\" label=\"01:", 1200));
                Assert.Contains("PVPResult/1/JiFen\" label=\"[FF3800]+0\"", game.Until("PVPResult/Continue", 4800));

                game.Do("frames 5");
                game.Do("click " + Root + "PVPResult/Continue\"");
                game.Until("JJCPaiMingFanPaiUI/1/Trans/diban");
                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingFanPaiUI/1/Trans/diban\"");
                Assert.Contains("JJCPaiMingFanPaiUI/TiShi\" label=\"获得[bf2aff]钻石[-]×50\"", game.Until("JJCPaiMingFanPaiUI/Btn\" [button]"));
                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingFanPaiUI/Btn\"");
                Assert.Contains("ZhanDouTongJiItem(Clone)/Name\" label=\"[1eb5fc]赵云[-]\"", game.Until("ZhanDouTongJi/Continue"));
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                Assert.Contains("JJCPaiMingPVP/Right/MenPiao/MianFei/Count\" label=\"4\"", game.Until("JJCPaiMingPVP/Right/MenPiao/MianFei/Count\" label=\"4\"", 900));
            }
        }
    }
}
