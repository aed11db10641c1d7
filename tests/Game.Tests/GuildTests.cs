using Xunit;

namespace Game.Tests
{
    // J49-J51: the guild, reached from the hall's GongHui button.
    public class GuildTests
    {
        const string Create = "\"UI Root (2D)(Clone)/ChuangJianGongHui/XuanXiang/";
        const string Scene = "\"UI Root (2D)(Clone)/GongHuiChangJingUI/Center/";
        const string Hall = "\"UI Root (2D)(Clone)/GongHuiDaTing/XuanXiang/";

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
                Assert.Contains("Wrap/0/GongHuiMingCeng\" label=\"龙腾\"", game.Until("GongHuiMingCeng"));

                game.Do("click " + Create + "CreatGonghui\"");
                game.Do("type " + Create + "PrefabCut/ChuangJianGongHui_ChuangJian/MingCheng\" 青龙");
                game.Do("click " + Create + "PrefabCut/ChuangJianGongHui_ChuangJian/ChuangJianGongHui\"");
                game.Until("Center/DaTing/Level\" label=\"Lv.1\"");
                game.Do("frames 5");
                game.Do("click " + Scene + "DaTing\"");
                string ui = game.Until("Left/HuiZhang\" label=\"Hero\"");

                Assert.Contains("Left/Name\" label=\"青龙  Lv.1\"", ui);
                Assert.Contains("Left/HuiZhang\" label=\"Hero\"", ui);
                Assert.Contains("Wrap/1/ZhiWei\" label=\"会长\"", ui);
                Assert.Equal(400, game.Server.Data.Info.curRMB);

                game.Do("click " + Hall + "JianShe\"");
                game.Do("frames 5");
                game.Do("click " + Hall + "PrefabCut/GongHuiDaTing_GongHuiJianShe/ScrollView/Table/1/JuanXian\"");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/GongHuiJianSheJuanXian/Back/Down/JinBiJuanXian/JuanXian\"");
                ui = game.Until("UP/JinDuDi/Num\" label=\"20/100\"");

                Assert.Contains("UP/JinDuDi/Num\" label=\"20/100\"", ui);
                Assert.Contains("UP/JuanXianCount\" label=\"[00FF00FF]2/3\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
