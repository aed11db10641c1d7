using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J43-J48: the modes of the hall's daily activities button (RiChangActivityUI), each entered
    // through its tab (Wanfa1 challenges, Wanfa2 tower, Wanfa3 team dungeons, Wanfa4 wild maps,
    // Wanfa5 battlefields) and the enter button.
    public class DailyModesTests
    {
        const string Root = "\"UI Root (2D)(Clone)/";

        internal static string EnterMode(GameRun game, int tab)
        {
            game.LogIn();
            game.Do("frames 10");
            game.Do("click " + Root + "DaTingUINew/Right/RiChang\"");
            game.Until("DailyActivitys/EnterBt");
            game.Do("frames 5");
            game.Do("click " + Root + "DailyActivitys/ScrollViewBack/ScrollView/Table/Wanfa" + tab + "\"");
            game.Do("frames 5");
            return game.Do("click " + Root + "DailyActivitys/EnterBt\"");
        }

        // J43: the daily challenges show the player's tickets and points, draw a mode from the
        // server, rank the player and sell goods of each shop row for points.
        [Fact]
        public void DailyChallengesDrawAModeRankAndSellForPoints()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 1);
                game.Until("NELYRuKou/Enter/Label\" label=\"抽取玩法\"");
                Assert.Contains("NELYRuKou/ShengYuCiShu/CiShuLabel\" label=\"3\"", game.Until("NELYRuKou/ShengYuCiShu/CiShuLabel\" label=\"3\""));
                Assert.Contains("NELYRuKou/JiFen/Label\" label=\"350\"", game.Until("NELYRuKou/JiFen/Label\" label=\"350\""));

                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/Enter\"");
                game.Until("NELYRuKou/Enter/Label\" label=\"开始挑战\"");
                Assert.Contains("TiaoJian/MuBiaoLabel\" label=\"跑到终点\"", game.Until("TiaoJian/MuBiaoLabel\" label=\"跑到终点\""));
                Assert.Equal((int)DailyActivityType.E_DAT_PAOKU, game.Server.Data.Info.CurDailyActType);

                game.Do("click " + Root + "NELYRuKou/PaiHangBang\"");
                game.Until("RankListRoot/MyRank\" label=\"2\"");
                Assert.Contains("Wrap/1/TouXiang/Name\" label=\"Runner\"", game.Until("Wrap/1/TouXiang/Name\" label=\"Runner\""));
                game.Do("click " + Root + "Top/Left/Back\"");

                // One of each row (100 and 200 points): each row's own stock goes down.
                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/JiangLiDuiHuan\"");
                game.Until("NELYShangDian/ScrollView/Wrap/1/DuiHuan");
                foreach (string row in new[] { "0", "1" })
                {
                    game.Do("frames 5");
                    game.Do("click " + Root + "NELYShangDian/ScrollView/Wrap/" + row + "/DuiHuan\"");
                    game.Until("NELYGoodsDetailInfo/BuyBtn");
                    game.Do("frames 5");
                    game.Do("click " + Root + "NELYGoodsDetailInfo/BuyBtn\"");
                    game.Until("NELYShangDian/JiFen/Label\" label=\"" + (row == "0" ? 250 : 50) + "\"");
                }
                string shop = game.Do("ui");
                Assert.Contains("Wrap/0/DangQianShuLiang/Label\" label=\"4\"", shop);
                Assert.Contains("Wrap/1/DangQianShuLiang/Label\" label=\"1\"", shop);
                Assert.Contains("NELYShangDian/JiFen/Label\" label=\"50\"", shop);
                Assert.Equal(4, game.Server.Data.Info.newShopGoods.Single(g => g.goodsName == "10001").StockNum);
                Assert.Equal(1, game.Server.Data.Info.newShopGoods.Single(g => g.goodsName == "10002").StockNum);
            }
        }

        // J43: a challenge's region: the parkour runs until its time is out, the server answers the
        // result and the fail screen leads back to the challenges, now cooling down.
        [Fact]
        public void DailyParkourRunsOutOfTimeToTheFailScreen()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 1);
                game.Until("NELYRuKou/Enter/Label\" label=\"抽取玩法\"");
                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/Enter\"");
                game.Until("NELYRuKou/Enter/Label\" label=\"开始挑战\"");
                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/Enter\"");
                Assert.Contains("ParkourBattleUI/CountDown/Value\" label=\"00:5", game.Until("ParkourBattleUI/CountDown/Value\" label=\"00:5", 900));
                Assert.Contains("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", game.Until("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", 2400));
                Assert.Equal(2, game.Server.Data.Info.DailyActTicket);

                game.Do("frames 5");
                game.Do("click " + Root + "NELYFail/CenTer/ConTinue\"");
                Assert.Contains("NELYRuKou/CD\" label=\"冷却中：00:5", game.Until("NELYRuKou/CD\" label=\"冷却中：00:5", 900));
            }
        }

        // Draws the challenges' mode (parkour first), then redraws it (for diamonds) once for
        // each goal given, waiting for the goal the challenges screen shows for each mode drawn.
        static void DrawMode(GameRun game, params string[] redrawGoals)
        {
            EnterMode(game, 1);
            game.Until("NELYRuKou/Enter/Label\" label=\"抽取玩法\"");
            game.Do("frames 5");
            game.Do("click " + Root + "NELYRuKou/Enter\"");
            game.Until("TiaoJian/MuBiaoLabel\" label=\"跑到终点\"");
            foreach (string goal in redrawGoals)
            {
                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/Again\"");
                game.Until("TiaoJian/MuBiaoLabel\" label=\"" + goal + "\"");
            }
            game.Do("frames 5");
        }

        // J43: a drawn challenge is swept for the diamonds the confirmation names (NierScore's) and
        // a ticket: the win screen shows the difficulty's best mark and leads back to the draw,
        // whose next free draw goes on from the mode swept (parkour) to the boss damage.
        [Fact]
        public void DailyChallengeIsSweptToTheWinScreen()
        {
            using (GameRun game = new GameRun())
            {
                DrawMode(game);
                game.Do("click " + Root + "NELYRuKou/SaoDang\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]花费20钻石扫荡本次挑战？[-]\"", game.Until("MsgBox_1/Button2/Background\" [button]"));
                game.Do("click " + Root + "MsgBox_1/Button2/Background\"");
                string win = game.Until("NELYWin/CenTer/Continue\" [button]");
                Assert.Contains("FenShu/2/1\" sprite=TB_JJCNumberName5", win);
                Assert.Contains("FenShu/2/0\" sprite=TB_JJCNumberName8", win);
                Assert.Equal(480, game.Server.Data.Info.curRMB);
                Assert.Equal(2, game.Server.Data.Info.DailyActTicket);

                game.Do("frames 5");
                game.Do("click " + Root + "NELYWin/CenTer/Continue\"");
                Assert.Contains("NELYRuKou/ShengYuCiShu/CiShuLabel\" label=\"2\"", game.Until("NELYRuKou/Enter/Label\" label=\"抽取玩法\""));
                game.Do("frames 5");
                game.Do("click " + Root + "NELYRuKou/Enter\"");
                game.Until("TiaoJian/MuBiaoLabel\" label=\"击打木桩\"");
                Assert.Equal((int)DailyActivityType.E_DAT_DAZHUANG, game.Server.Data.Info.CurDailyActType);
                Assert.Equal(480, game.Server.Data.Info.curRMB);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J43: a redraw gives the boss damage; its region has the stake, the time runs out
        // (hits are the fight server's, not played here) and the fail screen shows the difficulty.
        [Fact]
        public void DailyBossDamageIsRedrawnAndRunsOutOfTime()
        {
            using (GameRun game = new GameRun())
            {
                DrawMode(game, "击打木桩");
                Assert.Equal((int)DailyActivityType.E_DAT_DAZHUANG, game.Server.Data.Info.CurDailyActType);
                Assert.Equal(490, game.Server.Data.Info.curRMB);

                game.Do("click " + Root + "NELYRuKou/Enter\"");
                Assert.Contains("DaZhuangBattle/GoodHP(Clone)/Back/Name\" label=\"木桩\"", game.Until("DaZhuangBattle/GoodHP(Clone)/Back/Name\" label=\"木桩\"", 900));
                game.Do("click " + Root + "DaZhuangBattle/LeftUp/SwitchBattleModel\"");
                Assert.Contains("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", game.Until("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", 2400));
                Assert.Equal(2, game.Server.Data.Info.DailyActTicket);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J43: two redraws give the spot-the-difference; its region's wave is counted on the
        // screen, its hint shows the wave's pair, the time runs out and the fail screen follows.
        [Fact]
        public void DailySpotTheDifferenceIsRedrawnAndRunsOutOfTime()
        {
            using (GameRun game = new GameRun())
            {
                DrawMode(game, "击打木桩", "找出不同");
                Assert.Equal((int)DailyActivityType.E_DAT_ZHAOCHA, game.Server.Data.Info.CurDailyActType);

                game.Do("click " + Root + "NELYRuKou/Enter\"");
                Assert.Contains("ZhaoChaBattle/BoShu/Label\" label=\"1/1\"", game.Until("ZhaoChaBattle/BoShu/Label\" label=\"1/1\"", 900));
                game.Do("click " + Root + "ZhaoChaBattle/LeftUp/TiShi\"");
                Assert.Contains("NELYDuiBi/Back/Close", game.Until("NELYDuiBi/Back/Close"));
                Assert.Contains("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", game.Until("NELYFail/CenTer/NanDu/Label\" label=\"普通\"", 2400));
                Assert.Equal(2, game.Server.Data.Info.DailyActTicket);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J48: the trial tower shows the floors with the tower's records and the next floor to
        // climb; its fight enters the floor with its guards.
        [Fact]
        public void TrialTowerShowsFloorsRecordsAndTheNextFloor()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 2);
                game.Until("UnLock/KaiTuoZhe\" label=\"开拓者：[4a0f01]Champion[-]\"");
                Assert.Contains("ShiLianMainUI/XiangXi/Name\" label=\"第2层 试炼二层\"", game.Until("ShiLianMainUI/XiangXi/Name\" label=\"第2层 试炼二层\""));
                Assert.Contains("UnLock/Time\" label=\"[f30000](35.200s)[-]\"", game.Until("UnLock/Time\" label=\"[f30000](35.200s)[-]\""));
                Assert.Contains("XiangXi/CiShu\" label=\"剩余免费次数：[02eb1e]3[-]/3\"", game.Until("XiangXi/CiShu\" label=\"剩余免费次数：[02eb1e]3[-]/3\""));

                game.Do("frames 5");
                game.Do("click " + Root + "ShiLianMainUI/XiangXi/Fight\"");
                Assert.Contains("PVEBattle/GoodHP(Clone)/Back/Name\" label=\"山贼\"", game.Until("PVEBattle/GoodHP(Clone)/Back/Name\" label=\"山贼\"", 900));
            }
        }

        // J48: floors other players passed above the player's reach are not picked: with one
        // floor cleared, the tower opens on the second floor although the third was passed.
        [Fact]
        public void TrialTowerOpensOnTheFloorThePlayerCanReach()
        {
            using (GameRun game = new GameRun(p =>
            {
                MsgShiLianData tower = p.Info.act_data.shi_lian.act_data;
                for (int id = 2; id <= 3; id++)
                {
                    MsgShiLianData.MsgShiLianLevelData floor = new MsgShiLianData.MsgShiLianLevelData { id = id };
                    floor.pass_player_guid.Add(20001);
                    tower.level_data.Add(floor);
                }
            }))
            {
                EnterMode(game, 2);
                string ui = game.Until("XiangXi/CiShu\" label=\"剩余免费次数：");
                Assert.Contains("ShiLianMainUI/XiangXi/Name\" label=\"第2层 试炼二层\"", ui);
            }
        }

        // J48: leaving a floor's fight (its guards fall only to the fight server's hits) counts
        // as a lost attempt: back in the city, the tower shows one free attempt fewer.
        [Fact]
        public void TrialTowerFloorFightLeftCountsTheAttempt()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 2);
                game.Until("XiangXi/CiShu\" label=\"剩余免费次数：[02eb1e]3[-]/3\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ShiLianMainUI/XiangXi/Fight\"");
                game.Until("PVEBattle/GoodHP(Clone)/Back/Name\" label=\"山贼\"", 900);
                game.Do("click " + Root + "PVEBattle/LeftUp/LeftUp/PauseBtn\"");
                game.Until("Pause/Return");
                game.Do("click " + Root + "Pause/Return\"");
                game.Until("MsgBox_1/Button2/Background");
                game.Do("click " + Root + "MsgBox_1/Button2/Background\"");
                game.Until("DaTingUINew/Right/RiChang", 900);
                Assert.Equal(1, game.Server.Data.Info.act_data.shi_lian.new_level.already_change_cnt);

                game.Do("frames 10");
                game.Do("click " + Root + "DaTingUINew/Right/RiChang\"");
                game.Until("DailyActivitys/EnterBt");
                game.Do("frames 5");
                game.Do("click " + Root + "DailyActivitys/ScrollViewBack/ScrollView/Table/Wanfa2\"");
                game.Do("frames 5");
                game.Do("click " + Root + "DailyActivitys/EnterBt\"");
                Assert.Contains("XiangXi/CiShu\" label=\"剩余免费次数：[02eb1e]2[-]/3\"", game.Until("XiangXi/CiShu\" label=\"剩余免费次数：[02eb1e]2[-]/3\""));
            }
        }

        // J48: a blessing drawn for the next floor is picked and shown on the tower screen.
        [Fact]
        public void TrialTowerBlessingIsPicked()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 2);
                game.Until("XiangXi/QiFuMark\" label=\"未祈福\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ShiLianMainUI/XiangXi/QiFu\"");
                game.Until("ShiLianQiFu/Fu2/Name\" label=\"防御祝福\"");
                game.Do("click " + Root + "ShiLianQiFu/Fu2\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]祈福选定后今天不能更改，确定选择这个祝福吗？[-]\"", game.Until("MsgBox_1/Button2/Background"));
                game.Do("click " + Root + "MsgBox_1/Button2/Background\"");
                Assert.Contains("XiangXi/QiFu\" sprite=QF_fangyu", game.Until("XiangXi/QiFuMark\" label=\"已祈福\""));
            }
        }

        // J48: a cleared floor's first-clear reward waits on the tower screen; the free one is
        // claimed and given.
        [Fact]
        public void TrialTowerFirstClearRewardIsClaimed()
        {
            using (GameRun game = new GameRun(p =>
            {
                MsgShiLianPassStatus status = new MsgShiLianPassStatus();
                status.is_personal_first = true;
                status.personal_first_free_goods_list = new CCMsgOpenBaoXiang_Ret();
                status.personal_first_free_goods_list.award_list.Add(new MsgActGoodsCfg { type = 3, name = "1", count = 3000 });
                p.Info.act_data.shi_lian.level_data[0].pass_status = status;
            }))
            {
                EnterMode(game, 2);
                game.Until("ShiLianShouCiJiangLi/PuTongJiangLi/Item1/Num\" label=\"3K\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ShiLianShouCiJiangLi/PuTongJiangLi/LingQu\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Name\" label=\"[ffffff]金币[-]\"", game.Until("PrizeDialog/XianShi/Table/0/Num\" label=\"3K\""));
                Assert.Equal(23000, game.Server.Data.Info.jinbi);
                Assert.Null(game.Server.Data.Info.act_data.shi_lian.level_data[0].pass_status);
            }
        }

        // J48: with three floors cleared and the day's tower new, the sweep is offered up to the
        // second floor and gives each swept floor's drop.
        [Fact]
        public void TrialTowerClearedFloorsAreSwept()
        {
            using (GameRun game = new GameRun(p =>
            {
                MsgShiLianPlayerData tower = p.Info.act_data.shi_lian;
                tower.level_data.Add(new MsgShiLianLevelPlayerData { id = 2 });
                tower.level_data.Add(new MsgShiLianLevelPlayerData { id = 3 });
                tower.new_level.id = 4;
                tower.act_data.level_data[0].pass_player_guid.Clear();
            }))
            {
                EnterMode(game, 2);
                Assert.Contains("ShiLianSaoDang/Top\" label=\"已通关3层\"", game.Until("ShiLianSaoDang/MiaoShu\" label=\"可扫荡至第2层\""));
                game.Do("frames 5");
                game.Do("click " + Root + "ShiLianSaoDang/Btn\"");
                Assert.Contains("ShiLiangSaoDangJieGuo/Table/1/Num\" label=\"500\"", game.Until("ShiLiangSaoDangJieGuo/Table/1/Num\" label=\"500\""));
                Assert.Equal(21000, game.Server.Data.Info.jinbi);
            }
        }

        // J44: a team dungeon's hall lists the open rooms the server holds; creating a room puts
        // the player in it as its leader; the leader's leaving ends the room, back in the hall,
        // and the hall's back leaves it.
        [Fact]
        public void TeamDungeonListsRoomsAndCreatesOne()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 3);
                game.Until("ZDFBListItem(Clone)/1/Enter");
                game.Do("frames 5");
                game.Do("click " + Root + "ZuDuiList/ScrollViewList/Wrap/ZDFBListItem(Clone)/1/Enter\"");
                game.Until("FangJianItem(Clone)/ShuLiang\" label=\"[ffffff]1/3[-]\"");
                Assert.Contains("FangJianItem(Clone)/Name\" label=\"Runner的房间\"", game.Until("FangJianItem(Clone)/Name\" label=\"Runner的房间\""));

                game.Do("frames 5");
                game.Do("click " + Root + "TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ\"");
                game.Until("ZDFBFangJian/Player2/DianJiYaoQing");
                Assert.Contains("ZDFBFangJian/Player1/View/Name\" label=\"Hero\"", game.Until("ZDFBFangJian/Player1/View/Name\" label=\"Hero\""));
                Assert.Contains("ZDFBFangJian/RightDown/kaiShi/Label\" label=\"开始\"", game.Until("ZDFBFangJian/RightDown/kaiShi/Label\" label=\"开始\""));

                game.Do("click " + Root + "Top/Left/Back\"");
                Assert.DoesNotContain("ZDFBFangJian", game.Until("TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ"));
                game.Do("click " + Root + "Top/Left/Back\"");
                Assert.DoesNotContain("TuiDuiFBDaTing", game.Until("ZuDuiList/ScrollViewList/Wrap/ZDFBListItem(Clone)/1/Enter"));
            }
        }

        // J44: entering another player's open room shows it with the player in the next place;
        // a member's start button makes the player ready (only the leader starts).
        [Fact]
        public void TeamDungeonRoomIsJoinedAndTheMemberGetsReady()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 3);
                game.Until("ZDFBListItem(Clone)/1/Enter");
                game.Do("frames 5");
                game.Do("click " + Root + "ZuDuiList/ScrollViewList/Wrap/ZDFBListItem(Clone)/1/Enter\"");
                game.Until("FangJianItem(Clone)/JianRuFJ");
                game.Do("frames 5");
                game.Do("click " + Root + "TuiDuiFBDaTing/LeftCenter/Wrap/FangJianItem(Clone)/JianRuFJ\"");
                Assert.Contains("ZDFBFangJian/Player1/View/Name\" label=\"Runner\"", game.Until("ZDFBFangJian/Player2/View/Name\" label=\"Hero\""));

                game.Do("frames 5");
                game.Do("click " + Root + "ZDFBFangJian/RightDown/kaiShi\"");
                Assert.Contains("ZDFBFangJian/RightDown/kaiShi/Label\" label=\"取消准备\"", game.Until("ZDFBFangJian/RightDown/kaiShi/Label\" label=\"取消准备\""));
            }
        }

        // J44: the leader of a new room invites an online friend from the friends' list and an
        // online guild mate from the guild's; each comes into the next place.
        [Fact]
        public void TeamDungeonLeaderInvitesAFriendAndAGuildMate()
        {
            using (GameRun game = new GameRun(player => { player.Info.UnionGuid = 1; player.Info.UnionName = "龙腾"; }))
            {
                CreateRoomAndInvite(game);
                Assert.Contains("ZDFBFangJian/Player2/View/Level\" label=\"18\"", game.Until("ZDFBFangJian/Player2/View/Level\" label=\"18\""));

                game.Do("frames 5");
                game.Do("click " + Root + "ZDYaoQing/TabGongHuiChengYuan\"");
                string guild = game.Until("GongHui/Table/ZDYQItem(Clone)/Name\" label=\"云长\"");
                Assert.DoesNotContain("子龙", guild);
                game.Do("frames 5");
                game.Do("click " + Root + "ZDYaoQing/RongQi/GongHui/Table/ZDYQItem(Clone)/YaoQing\"");
                Assert.Contains("ZDFBFangJian/Player3/View/FightValue\" label=\"8000\"", game.Until("ZDFBFangJian/Player3/View/Name\" label=\"云长\""));
            }
        }

        // J44: with the friend in, the leader starts; the team of two is asked to confirm, enters
        // the dungeon (whose chat opens on the team tab) and, when its time is out, gets the
        // defeat screen from the server's answer.
        [Fact]
        public void TeamDungeonLeaderStartsAndTheTimeRunsOut()
        {
            using (GameRun game = new GameRun())
            {
                CreateRoomAndInvite(game);
                game.Do("frames 5");
                game.Do("click " + Root + "ZDYaoQing/CloseBtn\"");
                game.Do("frames 5");
                game.Do("click " + Root + "ZDFBFangJian/RightDown/kaiShi\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]队伍不足3人，是否开始？[-]\"", game.Until("MsgBox_1/Button2/Background"));
                game.Do("click " + Root + "MsgBox_1/Button2/Background\"");
                Assert.Contains("PVEBattle/LeftUp/LeftUp/CountDown/Value\" label=\"00:2", game.Until("PVEBattle/LeftUp/LeftUp/CountDown/Value\" label=\"00:2"));
                game.Do("click " + Root + "ChatUI_Mini/beijing\"");
                Assert.Contains("biaoQian/eZuDui\" toggle=on", game.Until("biaoQian/eZuDui\" toggle=on", 30));
                Assert.Contains("\"UI Root (2D)(Clone)/Fail/CenTer/ConTinue\" [button]", game.Until("Fail/CenTer/ConTinue", 2400));
            }
        }

        static void CreateRoomAndInvite(GameRun game)
        {
            EnterMode(game, 3);
            game.Until("ZDFBListItem(Clone)/1/Enter");
            game.Do("frames 5");
            game.Do("click " + Root + "ZuDuiList/ScrollViewList/Wrap/ZDFBListItem(Clone)/1/Enter\"");
            game.Until("TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ");
            game.Do("frames 5");
            game.Do("click " + Root + "TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ\"");
            game.Until("ZDFBFangJian/Player2/DianJiYaoQing");
            game.Do("frames 5");
            game.Do("click " + Root + "ZDFBFangJian/Player2/DianJiYaoQing\"");
            Assert.Contains("ZDYQItem(Clone)/FightValue\" label=\"战力：3000\"", game.Until("ZDYQItem(Clone)/Name\" label=\"Friend\""));
            game.Do("frames 5");
            game.Do("click " + Root + "ZDYaoQing/RongQi/HaoYou/Table/ZDYQItem(Clone)/YaoQing\"");
            game.Until("ZDFBFangJian/Player2/View/Name\" label=\"Friend\"");
        }

        // J47: the wild maps list the scenes of the client's table and the server's rooms of the
        // chosen scene. The player has no wild-maps line-up yet: it gets the default leader of its
        // BuZhen.txt row (type 5).
        [Fact]
        public void WildMapsListScenesAndRooms()
        {
            using (GameRun game = new GameRun(p => p.Info.formation.formation.RemoveAll(f => f.type == eFormationType.FORMATION_TYPE_OUTDOOR)))
            {
                EnterMode(game, 4);
                game.Until("YWFJListItem(Clone)/2/Number/Label");
                Assert.Contains("YWMainUI/Panel/HeroDi/View/Name\" label=\"赵云\"", game.Until("YWMainUI/Panel/HeroDi/View/Name\" label=\"赵云\""));
                Assert.Equal(101, game.Server.Data.Info.formation.formation.Single(f => f.type == eFormationType.FORMATION_TYPE_OUTDOOR).wj[0]);
                Assert.Contains("ScrollViewList/Wrap/1/Name\" label=\"青龙山\"", game.Until("ScrollViewList/Wrap/1/Name\" label=\"青龙山\""));
                Assert.Contains("YWFJListItem(Clone)/1/Number/Label\" label=\"[FFFFFFFF]12/20[-]\"", game.Until("YWFJListItem(Clone)/1/Number/Label\" label=\"[FFFFFFFF]12/20[-]\""));
                Assert.Contains("YWFJListItem(Clone)/2/Number/Label\" label=\"[FF0000FF]20/20[-]\"", game.Until("YWFJListItem(Clone)/2/Number/Label\" label=\"[FF0000FF]20/20[-]\""));
            }
        }

        // J47: joining a room of a wild map's scene takes the player into its region, whose
        // screen names the room.
        static string EnterWildRoom(GameRun game)
        {
            EnterMode(game, 4);
            game.Until("YWFJListItem(Clone)/1/JiaRu");
            game.Do("frames 5");
            game.Do("click " + Root + "YWMainUI/ScrollViewList1/Wrap(Clone)/YWFJListItem(Clone)#1/1/JiaRu\"");
            return game.Until("YWBattle/RightUP/RightUP/Name/Label\" label=\"001.青龙山\"");
        }

        [Fact]
        public void WildMapRoomEntersItsRegion()
        {
            using (GameRun game = new GameRun())
            {
                string ui = EnterWildRoom(game);
                Assert.Contains("YWBattle/RightUP/RightUP/Change/Label\" label=\"反击模式\"", ui);
                Assert.Contains("HeadInfo(Clone)/Name\" label=\"[FFFFFFFF]Hero[-]\"", ui);
            }
        }

        // J47: a room found by its number is the only one listed, and joining it enters it.
        [Fact]
        public void WildMapFindsARoomByNumberAndEntersIt()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 4);
                game.Until("YWFJListItem(Clone)/2/JiaRu");
                game.Do("type " + Root + "YWMainUI/ChaZhaoLabel\" 2");
                game.Do("click " + Root + "YWMainUI/ChaZhao\"");
                string ui = game.Until("YWFJListItem(Clone)/1/Name\" label=\"002.青龙山\"");
                Assert.Contains("YWFJListItem(Clone)/1/Number/Label\" label=\"[FF0000FF]20/20[-]\"", ui);
                Assert.DoesNotContain("001.青龙山", ui);

                game.Do("frames 5");
                game.Do("click " + Root + "YWMainUI/ScrollViewList1/Wrap(Clone)/YWFJListItem(Clone)#1/1/JiaRu\"");
                Assert.Contains("Name/Label\" label=\"002.青龙山\"", game.Until("YWBattle/RightUP/RightUP/Name/Label\" label=\"002.青龙山\""));
            }
        }

        // J47: the room shows the player and monsters the server pushes (heads, the boss bar, the
        // map's marks); the guild mode makes a player of another guild an enemy.
        [Fact]
        public void WildMapShowsThePushedPlayerAndMonsters()
        {
            using (GameRun game = new GameRun())
            {
                EnterWildRoom(game);
                string ui = game.Until("HeadInfo(Clone)/Name\" label=\"[FFFFFFFF]Wanderer[-]\"");
                Assert.Contains("HeadInfo(Clone)/UnionName\" label=\"[02E3FFFF]<Ridge>[-]\"", ui);
                Assert.Contains("MapTexture/UISprite\" sprite=Map_difang1", ui);
                Assert.Contains("GoodHP(Clone)/Back/Name\" label=\"山贼\"", game.Until("GoodHP(Clone)/Back/Name"));

                game.Do("click " + Root + "YWBattle/RightUP/RightUP/Change\"");
                ui = game.Until("HeadInfo(Clone)/Name\" label=\"[FF0505FF]Wanderer[-]\"");
                Assert.Contains("YWBattle/RightUP/RightUP/Change/Label\" label=\"公会模式\"", ui);
            }
        }

        // J47: the gather buttons beside the birth point take a herb (a guild task's goods) and
        // open a chest with its key.
        [Fact]
        public void WildMapGathersAHerbAndOpensAChest()
        {
            using (GameRun game = new GameRun())
            {
                EnterWildRoom(game);
                game.Until("YWBattle/UIPool/1");
                game.Do("click " + Root + "YWBattle/UIPool/0\"");
                Assert.Contains("/Label\" label=\"采集[1eb5fc]进阶石[-] 2/3\"", game.Until("/Label\" label=\"采集[1eb5fc]进阶石[-] 2/3\""));
                Assert.Equal(13, game.Server.Data.Info.mGoods.Single(g => g.oriName == "10002").count);

                game.Do("click " + Root + "YWBattle/UIPool/1\"");
                Assert.Contains("YWReward/NeedDi/Count\" label=\"5/1\"", game.Until("YWReward/NeedDi/Count"));
                game.Do("frames 5");
                game.Do("click " + Root + "YWReward/Btn\"");
                Assert.Contains("/Label\" label=\"+3000\"", game.Until("/Label\" label=\"+3000\""));
                Assert.Equal(4, game.Server.Data.Info.mGoods.Single(g => g.oriName == "10001").count);
            }
        }

        // J47: the pause menu's return leaves the wild map for the main city, where the wild
        // maps' screen opens again.
        [Fact]
        public void WildMapLeavesForTheHall()
        {
            using (GameRun game = new GameRun())
            {
                EnterWildRoom(game);
                game.Do("frames 5");
                game.Do("click " + Root + "YWBattle/LeftUp/LeftUp/PauseBtn\"");
                game.Until("Pause/Return");
                game.Do("click " + Root + "Pause/Return\"");
                string ui = game.Until("YWFJListItem(Clone)/1/Name\" label=\"001.青龙山\"");
                Assert.DoesNotContain("YWBattle", ui);
                Assert.DoesNotContain("MapUI/", ui);
            }
        }

        // J47: the room's players as the server pushes them include the player's own wild-maps
        // line-up, which the client takes: back in the hall the wild maps show its leader.
        [Fact]
        public void WildMapTakesThePlayersOwnLineUpFromTheRoom()
        {
            using (GameRun game = new GameRun(p =>
            {
                MsgWuJiangDetailInfo own = new MsgWuJiangDetailInfo { guid = (uint)p.Info.guid, ownername = p.Name };
                own.wj.Add(new CCMsgWuJiangAllInfoAndJob { job = eFormationJob.EFJ_MainCommander, index = 103, fighter_guid = 5201 });
                p.OutDoorPlayers.Add(own);
            }))
            {
                EnterWildRoom(game);
                game.Until("HeadInfo(Clone)/Name\" label=\"[FFFFFFFF]Wanderer[-]\"");
                game.Do("frames 5");
                game.Do("click " + Root + "YWBattle/LeftUp/LeftUp/PauseBtn\"");
                game.Until("Pause/Return");
                game.Do("click " + Root + "Pause/Return\"");
                Assert.Contains("YWMainUI/Panel/HeroDi/View/Name\" label=\"张飞\"", game.Until("YWMainUI/Panel/HeroDi/View/Name\" label=\"张飞\""));
            }
        }

        // J45, J46: the battlefields show today's attempts; the flag battle and the canyon each
        // open their team screen with the player in the first place.
        [Fact]
        public void BattlefieldsOpenTheFlagBattleAndCanyonTeams()
        {
            using (GameRun game = new GameRun())
            {
                EnterMode(game, 5);
                Assert.Contains("BattlefieldEnter/SurplusTime\" label=\"[7dff01]3/3\"", game.Until("BattlefieldEnter/SurplusTime"));
                game.Do("frames 5");
                game.Do("click " + Root + "BattlefieldEnter/5V5Enter\"");
                game.Until("BattlefieldMatch/RightPanle/Player/1/Name\" label=\"Hero\"");
                Assert.Contains("BattlefieldMatch/Panel/HeroName\" label=\"赵云\"", game.Until("BattlefieldMatch/Panel/HeroName\" label=\"赵云\""));

                // Back leads to the battlefield entry again.
                game.Do("click " + Root + "Top/Left/Back\"");
                game.Until("BattlefieldEnter/3V3Enter");
                game.Do("frames 5");
                game.Do("click " + Root + "BattlefieldEnter/3V3Enter\"");
                Assert.Contains("BattlefieldMatch/RightPanle/Player/1/Name\" label=\"Hero\"", game.Until("BattlefieldMatch/RightPanle/Player/1/Name"));
            }
        }
    }
}
