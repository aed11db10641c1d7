using GameServer;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J49-J51: the guild, reached from the hall's GongHui button.
    public class GuildTests
    {
        const string Create = "\"UI Root (2D)(Clone)/ChuangJianGongHui/XuanXiang/";
        const string Scene = "\"UI Root (2D)(Clone)/GongHuiChangJingUI/Center/";
        const string Hall = "\"UI Root (2D)(Clone)/GongHuiDaTing/XuanXiang/";
        // Frames to wait for a reply; the stand-in server answers in real time, slower on a busy machine.
        const int Wait = 3000;
        const string Members = "\"UI Root (2D)(Clone)/GongHuiDaTing/XuanXiang/PrefabCut/GongHuiDaTing_JiBenXingXi/Right/ScrollView/";
        const string Task = "\"UI Root (2D)(Clone)/UnionTask/HasTask/";

        // The player as a member of the player file's guild 龙腾.
        internal static void InLongTeng(PlayerData player)
        {
            UnionData union = player.Unions[0];
            player.Info.UnionName = union.Detail.Name;
            player.Info.UnionGuid = (int)union.Detail.Guid;
            player.Info.UnionJob = (int)EUnionJob.EUJ_Member;
            CUnionMemberInfo me = new CUnionMemberInfo();
            me.Guid = player.Info.guid;
            me.Name = player.Name;
            me.ResId = player.ResId;
            me.Job = EUnionJob.EUJ_Member;
            me.IsOnline = true;
            union.Detail.MemberInfo.MemberInfo.Add(me);
        }

        // The player as the leader of 龙腾, its leader 云长 now co-leader.
        static void LeadsLongTeng(PlayerData player)
        {
            InLongTeng(player);
            UnionData union = player.Unions[0];
            union.Detail.MemberInfo.MemberInfo.Find(m => m.Job == EUnionJob.EUJ_Leader).Job = EUnionJob.EUJ_CoLeader;
            player.Info.UnionJob = (int)EUnionJob.EUJ_Leader;
            union.Detail.MemberInfo.MemberInfo.Find(m => m.Guid == player.Info.guid).Job = EUnionJob.EUJ_Leader;
            union.Detail.owner_name = player.Name;
        }

        static void EnterGuildScene(GameRun game)
        {
            game.LogIn();
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/GongHui\"");
            game.Until("Center/DaTing/Level\" label=\"Lv.1\"", Wait);
            game.Do("frames 5");
        }

        // J49: without a guild the button opens the list; the guild created there for diamonds is
        // the player's, and its hall shows it with the player as leader; a gold donation fills the
        // hall's progress.
        [Fact]
        public void CreatesAGuildAndDonatesToItsHall()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/GongHui\"");
                Assert.Contains("Wrap/0/GongHuiMingCeng\" label=\"龙腾\"", game.Until("GongHuiMingCeng", Wait));

                game.Do("click " + Create + "CreatGonghui\"");
                game.Do("type " + Create + "PrefabCut/ChuangJianGongHui_ChuangJian/MingCheng\" 青龙");
                game.Do("click " + Create + "PrefabCut/ChuangJianGongHui_ChuangJian/ChuangJianGongHui\"");
                game.Until("Center/DaTing/Level\" label=\"Lv.1\"", Wait);
                game.Do("frames 5");
                game.Do("click " + Scene + "DaTing\"");
                string ui = game.Until("Left/HuiZhang\" label=\"Hero\"", Wait);

                Assert.Contains("Left/Name\" label=\"青龙  Lv.1\"", ui);
                Assert.Contains("Left/HuiZhang\" label=\"Hero\"", ui);
                Assert.Contains("Wrap/1/ZhiWei\" label=\"会长\"", ui);
                Assert.Equal(400, game.Server.Data.Info.curRMB);

                game.Do("click " + Hall + "JianShe\"");
                game.Do("frames 5");
                game.Do("click " + Hall + "PrefabCut/GongHuiDaTing_GongHuiJianShe/ScrollView/Table/1/JuanXian\"");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiJianSheJuanXian/Back/Down/JinBiJuanXian/JuanXian\"");
                ui = game.Until("UP/JinDuDi/Num\" label=\"20/100\"", Wait);

                Assert.Contains("UP/JinDuDi/Num\" label=\"20/100\"", ui);
                Assert.Contains("UP/JuanXianCount\" label=\"[00FF00FF]2/3\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J49: joining the listed guild makes the player its member: the scene shows its notice,
        // the hall its three members.
        [Fact]
        public void JoinsTheListedGuild()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/GongHui\"");
                game.Until("Wrap/0/JiaRu", Wait);
                game.Do("click " + Create + "PrefabCut/ChuangJianGongHui_LieBiao/Scroll View/Wrap/0/JiaRu\"");
                Assert.Contains("GongGao/Label\" label=\"每天记得捐献建筑。\"", game.Until("GongGao/Label\" label=\"每", Wait));
                game.Do("frames 5");
                game.Do("click " + Scene + "DaTing\"");
                string ui = game.Until("Left/GonhHuiRenShu\" label=\"3/30\"", Wait);

                Assert.Contains("Left/Name\" label=\"龙腾  Lv.1\"", ui);
                Assert.Contains("Wrap/2/Name\" label=\"Hero\"", ui);
                Assert.Contains("Wrap/2/ZhiWei\" label=\"成员\"", ui);
                Assert.Equal("龙腾", game.Server.Data.Info.UnionName);
            }
        }

        // J50: a done task's claim gives its reward times its two stars' ratio; a reroll of the
        // next task, free once today, raises its reward to two stars' and leaves the diamond price.
        [Fact]
        public void ClaimsADoneTaskAndRerollsTheNext()
        {
            using (GameRun game = new GameRun(InLongTeng))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "RenWu\"");
                Assert.Contains("TaskCompletion\" label=\"[7dff01]强化石[-]：[00FF00]5/5[-]\"", game.Until("5/5[-]", Wait));

                game.Do("click " + Task + "GetRewardBtn\"");
                string ui = game.Until("PrizeDialog/XianShi/Table/0/Num", Wait);
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"1.2K\"", ui);
                Assert.Equal(21200, game.Server.Data.Info.jinbi);

                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");
                Assert.Contains("TaskCompletion\" label=\"[1eb5fc]进阶石[-]：[FF0000]1/3[-]\"", game.Until("1/3[-]", Wait));
                Assert.Contains("Reward/Table/0/Num\" label=\"1K\"", game.Do("ui"));
                game.Do("click " + Task + "RandomBtn\"");
                ui = game.Until("Reward/Table/0/Num\" label=\"1.2K\"", Wait);
                Assert.Contains("Reward/Table/0/Num\" label=\"1.2K\"", ui);
                Assert.Contains("HasTask/RMBSpend\" label=\"10\"", ui);
                Assert.Equal(2, game.Server.Data.Info.union_task.tasklist[1].star);
            }
        }

        // J50: a player who used two free rerolls today, more than this guild's task building
        // gives, and holds red diamonds only is asked before they pay for a reroll.
        [Fact]
        public void AsksBeforeRedDiamondsPayForARerollPastTheFreeOnes()
        {
            using (GameRun game = new GameRun(p => { InLongTeng(p); p.Info.CurRandomStarFreeTime = 2; p.Info.curRMB = 0; }))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "RenWu\"");
                game.Until("5/5[-]", Wait);
                int star = game.Server.Data.Info.union_task.tasklist[0].star;

                game.Do("click " + Task + "RandomBtn\"");
                string box = game.Until("MsgBox_1/Button2/Background\" [button]");
                Assert.Contains("MsgBox_1/RdMsg2\" label=\"蓝钻不足，其中10将使用红钻\"", box);
                Assert.Equal(star, game.Server.Data.Info.union_task.tasklist[0].star);
                Assert.Equal(300, game.Server.Data.Info.curRealRMB);
            }
        }

        // J51: the guild's mine shows its ore and the raids left; a raid on the other guild opens
        // its mine with the raid's ores and free digs.
        [Fact]
        public void RaidsAnotherGuildsMine()
        {
            using (GameRun game = new GameRun(InLongTeng))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "KuangChang\"");
                string ui = game.Until("TuXi/Enter/Label\" label=\"6 /6\"", Wait);
                Assert.Contains("CaiJi/JinRiCaiJi\" label=\"150\"", ui);
                Assert.Contains("JiangLi/JinDuDi/Num\" label=\"矿石总量：180\"", ui);

                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiKuangChang/TuXi/Enter\"");
                Assert.Contains("Wrap/1/Name\" label=\"虎啸\"", game.Until("Wrap/1/Name", Wait));
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiTuXi/Back/ScrollView/Wrap/1/TuXi\"");
                ui = game.Until("label=\"金矿×1\"", Wait);

                Assert.Contains("GongHuiTuXiChangJingUI/JinDu\" label=\"0/10\"", ui);
                Assert.Contains("GongHuiTuXiChangJingUI/MianFei\" label=\"3\"", ui);
                Assert.Contains("GongHuiTuXiChangJingUI/Number\" label=\"金矿×1\"", ui);
                Assert.Equal(1, game.Server.Data.WarOfOre.tx_info.count);
            }
        }

        // J49: from the member list's action box the leader looks at the member 子龙's details, kicks
        // him out, then appoints the co-leader 云长 an elite: 子龙's row is gone, 云长's shows the
        // new post.
        [Fact]
        public void KicksAndAppointsMembers()
        {
            using (GameRun game = new GameRun(LeadsLongTeng))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "DaTing\"");
                game.Until("Wrap/3/Name\" label=\"子龙\"", Wait);
                game.Do("frames 5");
                game.Do("click " + Members + "Wrap/3\"");
                game.Do("frames 5");
                game.Do("click " + Members + "GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang/XinXi\"");
                string ui = game.Until("FriendXiangXiInfo/ZhenRongInfo/1/XunJi", Wait);
                Assert.Contains("FriendXiangXiInfo/GonghuiName\" label=\"龙腾\"", ui);
                Assert.Contains("FriendXiangXiInfo/ZhenRongInfo/1/XunJi\" label=\"3\"", ui);
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/FriendXiangXiInfo/GuanBiAnNiu\"");
                game.Do("frames 5");

                game.Do("click " + Members + "Wrap/3\"");
                game.Do("frames 5");
                game.Do("click " + Members + "GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang/TiChuGongHui\"");
                // The kick's answer removes the row.
                ui = game.Do("ui");
                for (int frame = 0; frame < Wait && ui.Contains("子龙"); frame += 10)
                {
                    game.Do("frames 10");
                    ui = game.Do("ui");
                }
                Assert.DoesNotContain("子龙", ui);
                Assert.Equal(2, game.Server.Data.Unions[0].Detail.MemberCount);

                game.Do("click " + Members + "Wrap/2\"");
                game.Do("frames 5");
                game.Do("click " + Members + "GongHuiDaTing_ChengYuanLieBiao_CaoZuoKuang/RenMingZhiWei\"");
                Assert.Contains("JingYing/Count\" label=\"0/3\"", game.Until("JingYing/Count", Wait));
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiRenMingZhiWei/Back/JingYing\"");
                ui = game.Until("Wrap/2/ZhiWei\" label=\"精英\"", Wait);

                Assert.Contains("Wrap/2/Name\" label=\"云长\"", ui);
                for (int frame = 0; frame < Wait && !game.Server.Data.Unions[0].Detail.MemberInfo.MemberInfo.Exists(m => m.Job == EUnionJob.EUJ_Elder); frame += 10)
                {
                    game.Do("frames 10");
                }
                Assert.Equal(EUnionJob.EUJ_Elder, game.Server.Data.Unions[0].Detail.MemberInfo.MemberInfo.Find(m => m.Name == "云长").Job);
            }
        }

        // J49: the leader of a guild that reviews its applicants raises only the join level in
        // the review screen's limit settings; the guild still reviews its applicants.
        [Fact]
        public void RaisesTheJoinLevelAndKeepsTheReview()
        {
            using (GameRun game = new GameRun(p =>
            {
                LeadsLongTeng(p);
                p.Unions[0].Detail.JoinType = EUnionJoinType.EUJT_Verify;
                p.Unions[0].Detail.JoinLevelLimit = 30;
            }))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "DaTing\"");
                game.Until("GongHuiDaTing_JiBenXingXi/Left/ShengHe\" [button]", Wait);
                game.Do("click " + Hall + "PrefabCut/GongHuiDaTing_JiBenXingXi/Left/ShengHe\"");
                game.Until("GongHuiShengQingShenHe/XianZhiBtn\" [button]", Wait);
                game.Do("click \"UI Root (2D)(Clone)/GongHuiShengQingShenHe/XianZhiBtn\"");
                game.Until("GongHuiShengQingXianZhiSheZhi/Back/QueRen\" [button]", Wait);
                game.Do("click \"UI Root (2D)(Clone)/GongHuiShengQingXianZhiSheZhi/Back/XianZhiDengJi/Right\"");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiShengQingXianZhiSheZhi/Back/QueRen\"");
                for (int frame = 0; frame < Wait && game.Server.Data.Unions[0].Detail.JoinLevelLimit == 30; frame += 10)
                {
                    game.Do("frames 10");
                }
                Assert.Equal(35, game.Server.Data.Unions[0].Detail.JoinLevelLimit);
                Assert.Equal(EUnionJoinType.EUJT_Verify, game.Server.Data.Unions[0].Detail.JoinType);
            }
        }

        // J49: a member leaves the guild from its hall; the GongHui button then opens the guild list.
        [Fact]
        public void LeavesTheGuild()
        {
            using (GameRun game = new GameRun(InLongTeng))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "DaTing\"");
                game.Until("JieSanGongHui/Label\" label=\"退出公会\"", Wait);
                game.Do("click " + Hall + "PrefabCut/GongHuiDaTing_JiBenXingXi/Left/JieSanGongHui\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]确定要退出公会吗？[-]\"", game.Until("MsgBox_1/Button2/Background", Wait));
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                game.Until("DaTingUINew/ZuDangPanel/Down/GongHui\" [button]", Wait);
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/GongHui\"");

                Assert.Contains("Wrap/0/GongHuiMingCeng\" label=\"龙腾\"", game.Until("GongHuiMingCeng", Wait));
                Assert.Equal("", game.Server.Data.Info.UnionName);
                Assert.Equal(2, game.Server.Data.Unions[0].Detail.MemberCount);
            }
        }

        // J49: the leader edits the notice from the guild scene; the scene shows the new one.
        [Fact]
        public void EditsTheNotice()
        {
            using (GameRun game = new GameRun(LeadsLongTeng))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "GongGao\"");
                Assert.Contains("LeiRong\" input=\"每天记得捐献建筑。\"", game.Until("GongHuiGongGao/Back/LeiRong\"", Wait));
                game.Do("type \"UI Root (2D)(Clone)/GongHuiGongGao/Back/LeiRong\" 今晚八点突袭虎啸");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiGongGao/Back/QueDing\"");

                Assert.Contains("GongGao/Label\" label=\"今晚八点突袭虎啸\"", game.Until("GongGao/Label\" label=\"今晚", Wait));
                Assert.Equal("今晚八点突袭虎啸", game.Server.Data.Unions[0].Detail.Notice);
            }
        }

        // J51: the mine shows the dividend level the guild's 180 ores reach (WarOfOreCfg's 100 and
        // 300) and the player's reward for rank 3; the ore ranking lists the members by ore.
        [Fact]
        public void ShowsOreDividendsAndRanking()
        {
            using (GameRun game = new GameRun(player =>
            {
                InLongTeng(player);
                player.Unions[0].OreRank.items.Add(new MsgRankItem { guid = (uint)player.Info.guid, name = player.Name, rank = 3, score = 40, count = 200 });
            }))
            {
                EnterGuildScene(game);
                game.Do("click " + Scene + "KuangChang\"");
                string ui = game.Until("GeRenJL/Number\" label=\"200\"", Wait);
                Assert.Contains("JiangLi/LeftLevel\" label=\"Lv.2\"", ui);
                Assert.Contains("JiangLi/LeftLevel/Count\" label=\"100\"", ui);
                Assert.Contains("JiangLi/RightLevel/Count\" label=\"300\"", ui);
                Assert.Contains("JiangLi/JinDuDi\" value=0.4", ui);

                game.Do("click \"UI Root (2D)(Clone)/GongHuiKuangChang/JiangLi/ChengYuanGongXian\"");
                ui = game.Until("Back/ScrollView/Wrap/3/Name", Wait);
                Assert.Contains("Back/MyRank\" label=\"3\"", ui);
                Assert.Contains("Back/JiangLi\" label=\"200\"", ui);
                Assert.Contains("Wrap/1/Rank/123/Label\" label=\"第1名\"", ui);
                Assert.Contains("Wrap/1/Name\" label=\"云长\"", ui);
                Assert.Contains("Wrap/1/GongXian\" label=\"120\"", ui);
            }
        }
    }
}
