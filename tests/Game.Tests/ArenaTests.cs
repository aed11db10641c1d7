using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J41, J42: the arenas from the hall's arena button (the player walks to the arena point).
    public class ArenaTests
    {
        const string Root = "\"UI Root (2D)(Clone)/";

        // The player has played the first arena tutorial stage, so queuing finds a ranked match.
        static void FirstTutorialPlayed(GameServer.PlayerData player)
        {
            player.Info.act_data.arena.guide_prize.Add(new NetProto.MsgKeyValue { key = 1, value = 3 });
        }

        internal static string EnterArena(GameRun game, string mode)
        {
            game.LogIn();
            game.Do("frames 10");
            game.Do("click " + Root + "DaTingUINew/Right/JingJi\"");
            game.Until("ArenaEnter/Info", 900);
            game.Do("frames 5");
            return game.Do("click " + Root + "ArenaEnter/" + mode + "\"");
        }

        // J42: the ranked offline arena shows the player's rank among the server's ranking, the
        // opponents it offers, and sells tickets for diamonds. The player has no defence line-up
        // yet: the arena makes one from the normal line-up's leader (BuZhen.txt type 15).
        [Fact]
        public void OfflineArenaRanksOffersOpponentsAndSellsTickets()
        {
            using (GameRun game = new GameRun(p => p.Info.formation.formation.RemoveAll(f => f.type == NetProto.eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF)))
            {
                EnterArena(game, "0");
                game.Until("JJCPaiMingPVP/Right/PaiMing\" label=\"4\"");
                Assert.Equal(101, game.Server.Data.Info.formation.formation.Single(f => f.type == NetProto.eFormationType.FORAMTION_TYPE_ARENA_OFFLINE_DEF).wj[0]);
                Assert.Contains("JJCPaiMingPVP/Right/JiFen\" label=\"1200\"", game.Until("JJCPaiMingPVP/Right/JiFen\" label=\"1200\""));
                Assert.Contains("ScrollView/Wrap/1/Name\" label=\"Champion\"", game.Until("ScrollView/Wrap/1/Name\" label=\"Champion\""));
                Assert.Contains("ScrollView/Wrap/4/Name\" label=\"Hero\"", game.Until("ScrollView/Wrap/4/Name\" label=\"Hero\""));

                game.Do("frames 5");
                game.Do("click " + Root + "JJCPaiMingPVP/Right/ZhanDou\"");
                game.Until("JJCPaiMingDuiShou/Bottom/0/Name");
                Assert.Contains("Bottom/0/Name\" label=\"Champion\"", game.Until("Bottom/0/Name\" label=\"Champion\""));
                string rows = game.Until("Bottom/2/JigFen\" label=\"1300\"");
                Assert.Contains("Bottom/2/JigFen\" label=\"1300\"", rows);
                // Each opponent's view opens with the name and power of its row.
                for (int i = 0; i < 3; i++)
                {
                    string row = "JJCPaiMingDuiShou/Bottom/" + i + "/";
                    string name = Regex.Match(rows, row + "Name\" label=\"([^\"]*)").Groups[1].Value;
                    string power = Regex.Match(rows, row + "ZhanLi\" label=\"([^\"]*)").Groups[1].Value;
                    game.Do("click " + Root + row + "ChaKan\"");
                    Assert.Contains("JJCPaiMingZhenRong/ZhanLi\" label=\"" + power + "\"", game.Until("JJCPaiMingZhenRong/Name\" label=\"" + name + "\""));
                    game.Do("click " + Root + "JJCPaiMingZhenRong/QuanPingZuDang\"");
                    game.Do("frames 5");
                }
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
        // reached stage's reward and queues. A match won (the fight server's death of the
        // opponent's hero relayed) makes the day's third win and the third in a row: the result
        // shows the streak, the lobby the record and FightScoreWin's points, and the entry's
        // 3-win chest (DayPrizes 3_41002) opens and pays. The next match is lost (the fight
        // server's hits are not played), takes ArenaCfg's Rx trophies and ends the streak; the
        // result and statistics lead back to the lobby, where the loss is in the record and
        // FightScoreLose's point in the chest's.
        [Fact]
        public void LiveArenaShowsStageClaimsItsRewardAndFightsAMatch()
        {
            using (GameRun game = new GameRun(p =>
            {
                FirstTutorialPlayed(p);
                p.Info.act_data.arena.fight_socre.day_win_count = 2;
                p.Info.act_data.arena.score_and_team.continue_win = 2;
                p.Info.act_data.arena.arena_prize.Single(c => c.key == 1).value = 3;
            }))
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
                game.Until("ArenaBattleUI/CountDown/Value\" label=\"01:", 1200);
                NetProto.CCMsgFightS2CSyncItem dead = new NetProto.CCMsgFightS2CSyncItem();
                dead.change_state = new NetProto.CCMsgChangeState { wj = new NetProto.CCMsgFightWJ { fighter_guid = 201 }, state_type = (int)NetProto.E_FIGHTER_STATE.E_FS_Dead };
                game.Server.Relay(dead);
                Assert.Contains("PVPResult/1/VictoryStreak\" label=\"3连胜！\"", game.Until("PVPResult/Continue", 6000));
                game.Do("frames 5");
                game.Do("click " + Root + "PVPResult/Continue\"");
                game.Until("ZhanDouTongJi/Continue");
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                Assert.Contains("ArenaStage/ShengLv\" label=\"胜率63%  7胜4负\"", game.Until("ArenaStage/ShengLv\" label=\"胜率63%  7胜4负\"", 900));
                Assert.Contains("JiFenAward/JinDu/Label\" label=\"6/5\"", game.Until("JiFenAward/JinDu/Label\" label=\"6/5\""));

                game.Do("frames 5");
                game.Do("click " + Root + "Top/Left/Back\"");
                game.Do("frames 5");
                game.Do("click " + Root + "Top/Left/Back\"");
                game.Do("frames 5");
                game.Do("click " + Root + "DaTingUINew/Right/JingJi\"");
                game.Until("ArenaEnter/BaoXiang\" sprite=JJC_baoxiang2 [button]", 900);
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaEnter/BaoXiang\"");
                Assert.Contains("PrizeDialog/XianShi/Table/1/Num\" label=\"20\"", game.Until("PrizeDialog/XianShi/Table/0/Num\" label=\"5K\""));
                Assert.Equal(3, game.Server.Data.Info.act_data.arena.arena_prize.Single(c => c.key == 3).value);

                game.Do("frames 30");
                game.Do("click " + Root + "PrizeDialog/XianShi/OK\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaEnter/1\"");
                game.Until("ArenaMainUI/FindMatchPlayerBtn");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/FindMatchPlayerBtn\"");
                Assert.Contains("LoadingUI/RightViewWinState/Label\" label=\"Champion\"", game.Until("LoadingUI/RightViewWinState/Label\" label=\"Champion\""));
                Assert.Contains("PVPResult/1/JiangBei/JiangBeiLabel\" label=\"-30\"", game.Until("PVPResult/Continue", 6000));
                Assert.Equal(0, game.Server.Data.Info.act_data.arena.score_and_team.continue_win);
                game.Do("frames 5");
                game.Do("click " + Root + "PVPResult/Continue\"");
                Assert.Contains("ZhanDouTongJi/RightCenter/Label\" label=\"Champion：\"", game.Until("ZhanDouTongJi/Continue"));
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                game.Until("ArenaMainUI/ArenaStage/Title\" label=\"白银\"", 900);
                Assert.Contains("ArenaStage/ShengLv\" label=\"胜率58%  7胜5负\"", game.Until("ArenaStage/ShengLv\" label=\"胜率58%  7胜5负\""));
                Assert.Contains("JiFenAward/JinDu/Label\" label=\"7/5\"", game.Until("JiFenAward/JinDu/Label\" label=\"7/5\""));
            }
        }

        // J41: the lobby's points chest, its points full and a chest in hand, opens: a chest and its
        // points are used, and the goods the arena gives (GoodsList's OutPut 2) are shown and given.
        // The lobby's chest progress follows, with the next chest's time (ArenaCfg's ten minutes).
        [Fact]
        public void LiveArenaOpensThePointsChest()
        {
            using (GameRun game = new GameRun(p => { FirstTutorialPlayed(p); p.Info.act_data.arena.fight_socre.fight_score = 5; }))
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/JiFenAward/BaoXiang\" [button]");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/JiFenAward/BaoXiang\"");
                Assert.Contains("0/Trans/PinZhiKuang/Goods/Icon\" sprite=WP_baoxiang", game.Until("JJCBaoXiangRetUI/0/Trans/PinZhiKuang/Des/Name\" label=\"[1eb5fc]青铜宝箱[-]\""));
                Assert.Matches("JiFenAward/Info\" label=\"9:\\d\\d后恢复\"\n.*BaoXiangCount\" label=\"宝箱×1\"\n.*JinDu/Label\" label=\"0/10\"", game.Until("JiFenAward/BaoXiangCount\" label=\"宝箱×1\""));
                NetProto.MsgArenaFightScore chest = game.Server.Data.Info.act_data.arena.fight_socre;
                Assert.Equal(new[] { 1, 0, 1 }, new[] { chest.point, chest.fight_score, chest.prize_count });
                Assert.Equal(2, game.Server.Data.Info.mGoods.Find(g => g.oriName == "33001").count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J15: in a live match the server relays the poses the client reports of its fighters; what
        // the fight server sends of the opponent, whose client is not here (a pose for its hero's
        // receiver, which `ui` does not show, and the health the fight's rules would give), reaches
        // the opponent's hero: its head bar shows the health sent.
        [Fact]
        public void LiveArenaFightServerSyncReachesTheOpponent()
        {
            using (GameRun game = new GameRun(FirstTutorialPlayed))
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/FindMatchPlayerBtn");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/FindMatchPlayerBtn\"");
                game.Until("ArenaBattleUI/CountDown/Value\" label=\"01:", 1200);

                NetProto.CCMsgRealPVPEntityPhyInfo pose = new NetProto.CCMsgRealPVPEntityPhyInfo();
                pose.wj = new NetProto.CCMsgFightWJ { fighter_guid = 201 };
                pose.pos = new NetProto.MsgVector3UseInt { x = 100, y = 0, z = 100 };
                pose.SyncImmdiately = true;
                game.Server.Relay(pose);
                NetProto.CCMsgFightS2CSyncItem hp = new NetProto.CCMsgFightS2CSyncItem();
                hp.wjHpSync = new NetProto.CCMsgFight_HP_Wj { syncWJ = pose.wj, curHP = 50, maxHP = 100 };
                game.Server.Relay(hp);
                string bar = "HeadInfo(Clone)/Slider\" value=0.5";
                string ui = game.Until(bar);
                Assert.Contains("Foreground\" sprite=ZDJM_xuetiao_hong", ui.Substring(ui.IndexOf(bar)).Split('\n')[1]);
                Assert.Contains(101, game.Server.Poses.Keys);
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


        // J41: the first tutorial stage is the ranked queue's match; its fight is played by the
        // client itself, and back in the city the tutorial list shows it played, a passed stage's
        // reward claimed, and a stage not passed previewing its reward.
        [Fact]
        public void ArenaTutorialIsPlayedAndItsRewardClaimed()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/FindMatchPlayerBtn");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/FindMatchPlayerBtn\"");
                game.Until("ZhanDouTongJi/Continue", 6000);
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                // Won or lost (the fight's randomness is shared by the tests), the stage is
                // recorded as played and listed as the record says.
                game.Until("JJCJiaoXue/Back/ScrollView/Table/1/Index/Label\" label=\"初识竞技\"", 1200);
                bool passed = game.Server.Data.Info.act_data.arena.guide_prize.Single(p => p.key == 1).value == 2;
                string state = "Table/1/BaoXiang/Label\" label=\"" + (passed ? "可领取" : "未通关") + "\"";
                Assert.Contains(state, game.Until(state));

                game.Do("frames 5");
                game.Do("click " + Root + "JJCJiaoXue/Back/ScrollView/Table/2/BaoXiang\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"5K\"", game.Until("PrizeDialog/XianShi/Table/0/Num"));
                Assert.Equal(3, game.Server.Data.Info.act_data.arena.guide_prize.Single(p => p.key == 2).value);

                // A stage played but not passed only shows what its chest holds.
                game.Do("frames 30");
                game.Do("click " + Root + "PrizeDialog/XianShi/OK\"");
                game.Do("click " + Root + "JJCJiaoXue/Back/ScrollView/Table/3/BaoXiang\"");
                Assert.Contains("Wrap/RewardGoodsItem(Clone)/Name\" label=\"[bf2aff]钻石[-]\"", game.Until("BaoXiangAwardUI/Reward/Container/Wrap/RewardGoodsItem(Clone)/Num\" label=\"100\""));
            }
        }

        // J41: after the tutorial the arena for fun is open: its chest progress and reports from the
        // player's data, and a match queued there is fought until its time is out.
        [Fact]
        public void ArenaForFunShowsItsReportsAndFightsAMatch()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/FindMatchPlayerBtn");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/FindMatchPlayerBtn\"");
                game.Until("ZhanDouTongJi/Continue", 6000);
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                game.Until("JJCJiaoXue/Back/Back", 1200);
                game.Do("frames 5");
                game.Do("click " + Root + "JJCJiaoXue/Back/Back\"");
                Assert.Contains("ArenaLeisureMode/JiFenAward/BaoXiangCount\" label=\"宝箱×2\"", game.Until("ArenaLeisureMode/JiFenAward/JinDu/Label\" label=\"3/5\""));

                game.Do("frames 5");
                game.Do("click " + Root + "ArenaLeisureMode/ButtomButton/BattleReportBtn\"");
                Assert.Contains("Wrap/0/BiFen/MatchKill\" label=\"3\"", game.Until("Wrap/0/TouXiang/Name\" label=\"Champion\""));
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaBattleReport/XianShi/CloseBtn\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaLeisureMode/FindMatchPlayerBtn\"");
                Assert.Contains("LoadingUI/RightViewWinState/Label\" label=\"Champion\"", game.Until("LoadingUI/RightViewWinState/Label\" label=\"Champion\""));
                game.Until("PVPResult/Continue", 6000);
                game.Do("frames 5");
                game.Do("click " + Root + "PVPResult/Continue\"");
                Assert.Contains("ZhanDouTongJi/RightCenter/Label\" label=\"Champion：\"", game.Until("ZhanDouTongJi/Continue"));
            }
        }

        // J41: the live arena's reports replay a match's statistics, and its rewards show the
        // season reward of the player's stage.
        [Fact]
        public void LiveArenaReportReplaysStatisticsAndSeasonRewardShows()
        {
            using (GameRun game = new GameRun())
            {
                EnterArena(game, "1");
                game.Until("ArenaMainUI/ButtomButton/BattleReportBtn");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/ButtomButton/BattleReportBtn\"");
                Assert.Contains("Wrap/0/JiangBei\" label=\"+25\"", game.Until("Wrap/0/TouXiang/Name\" label=\"Runner\""));
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaBattleReport/XianShi/ScrollView/Wrap/0/TongJiBtn\"");
                string ui = game.Until("RightRongQi/Wrap/ZhanDouTongJiItem(Clone)/Value\" label=\"480\"");
                Assert.Contains("LeftRongQi/Wrap/ZhanDouTongJiItem(Clone)/Value\" label=\"1250\"", ui);
                game.Do("frames 5");
                game.Do("click " + Root + "ZhanDouTongJi/Continue\"");
                game.Do("click " + Root + "ArenaBattleReport/XianShi/CloseBtn\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaMainUI/ButtomButton/AwardBtn\"");
                game.Until("ArenaPrizeUI/BaoXiangD");
                game.Do("frames 5");
                game.Do("click " + Root + "ArenaPrizeUI/BaoXiangD\"");
                Assert.Contains("XianShi_5_20/0/Num\" label=\"10K\"", game.Until("ArenaPrizeDialog/XianShi_5_20/CurDuanWei\" label=\"白银\""));
            }
        }
    }
}
