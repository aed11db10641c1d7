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
    }
}
