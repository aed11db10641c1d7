using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J04: a player without a role (the new player, NewPlayer.xml, its name emptied) makes one on
    // the way in and fights the first battle.
    public class RoleTests
    {
        const string Role = "\"UI Root (2D)(Clone)/RoleCreate/Node/DiBanBottom/";
        const string Battle = "\"UI Root (2D)(Clone)/PVEBattle/RightDown/RightDown/Hand/";

        // The server asks for a role (1301); the random-name button fills the name from the name
        // list; the typed name and the right-hand role are kept. After the graphics choice the first battle
        // (GlobalSetup mNewUserFBActive, region 1000): its heroes from RegionList (Zhao Yun leading,
        // the others held back), the HUD without the pause, mode and reserve buttons. Taps of the
        // attack button win it; the client reports it and asks for the city, where Zhao Yun's talk
        // plays once and ends with the starting goods; then the city shows the new name.
        [Fact]
        public void CreatesTheRoleFightsTheFirstBattleAndEntersTheMainCity()
        {
            using (GameRun game = new GameRun(player => player.Name = "", GameRun.NewPlayerFile))
            {
                game.Until("LoginWindow/denglujiemian/1_3/Submit");
                game.Do("type " + GameRun.LoginWindow + "Name\" newcomer");
                game.Do("type " + GameRun.LoginWindow + "Password\" secret");
                game.Do("click " + GameRun.LoginWindow + "Submit\"");
                game.Until("RoleCreate/Node/DiBanBottom/Submit");

                game.Do("click " + Role + "Name/randomName\"");
                Assert.Matches(new Regex("DiBanBottom/Name\" input=\"[^\"]+\""), game.Do("ui"));

                game.Do("type " + Role + "Name\" 林风");
                game.Do("click " + Role + "head_1\"");
                game.Do("click " + Role + "Submit\"");
                game.Until("HuaZhiXuanZeUI/Confirm");
                game.Do("click \"UI Root (2D)(Clone)/HuaZhiXuanZeUI/Confirm\"");
                Assert.Equal("林风", game.Server.Data.Name);
                Assert.True(game.Server.Data.RoleRight);

                game.Until("PVEBattleInfo/LeftUp/AreaFixedWave/Value\" label=\"1/1\"");
                string ui = game.Until("WuJiang/0/TouXiang\" sprite=TX_ZhaoYun");
                Assert.Contains("WuJiang/0/TouXiang\" sprite=TX_ZhaoYun", ui);
                Assert.DoesNotContain("WuJiang/1", ui);
                Assert.DoesNotContain("PVEBattle/LeftUp", ui);
                Assert.DoesNotContain("PVEBattle/Backup", ui);

                for (int i = 0; i < 170 && ui.Contains("PVEBattle/"); i++)
                {
                    game.Do("click " + Battle + "NormalAttack\"");
                    game.Do("frames 10");
                    ui = game.Do("ui");
                }
                game.Until("JuQingWenZiLeft/Label");
                for (int i = 0; i < 100 && game.Server.Data.FirstFB != 1000; i++)
                {
                    game.Do("frames 10");
                }
                Assert.Equal(1000, game.Server.Data.FirstFB);
                game.Do("click \"UI Root (2D)_Movie(Clone)/JiaoHuJuQing/bg\"");
                Assert.Contains("JuQingWenZiLeft/Label\" label=\"[F9E5B7]初战告捷！随我回主城吧。\"", game.Do("ui"));
                // The talk's end shows the starting goods (GlobalSetup mInitGoods; the server gives none).
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)_Movie(Clone)/JiaoHuJuQing/bg\"");
                ui = game.Until("PrizeDialog/XianShi/Table/1/Num\" label=\"2\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Name\" label=\"[7dff01]强化石[-]\"", ui);
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"5\"", ui);
                Assert.Contains("PrizeDialog/XianShi/Table/1/Name\" label=\"[1eb5fc]体力药水[-]\"", ui);
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");

                game.Do("frames 5");
                ui = game.Do("ui");
                Assert.DoesNotContain("PrizeDialog", ui);
                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"林风\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
