using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J24: the line-up from the hall's line-up button: the heroes in their places and the places still
    // locked; a hero's card dragged onto a place takes it, the server keeps it, and the next login
    // shows it there.
    public class FormationTests
    {
        static string OpenLineUp(GameRun game)
        {
            game.LogIn();
            game.Until("ZuDangPanel/Down/BuZhen\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/BuZhen\"");
            return game.Until("SelectWJCardItem(Clone)/Name\" label=\"张飞\"");
        }

        // The cards run in the order of the places their heroes stand on.
        static string CardNames(string ui)
        {
            return string.Join(" ", ui.Split('\n').Where(l => l.Contains("Wrap/SelectWJCardItem(Clone)/Name")).Select(l => l.Substring(l.IndexOf("label="))));
        }

        [Fact]
        public void ShowsTheLineUpAndKeepsAHeroDraggedOntoAPlace()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenLineUp(game);
                Assert.Matches("赵云.*黄忠.*张飞", CardNames(ui));
                // Places 4 and 5 open later: stage 2 of chapter 1, stage 3.
                Assert.Contains("Pos/4/Lock/LockLevel\" label=\"通关普通第1章第2关开启\"", ui);
                Assert.Contains("Pos/5/Lock/LockLevel\" label=\"通关普通第1章第3关开启\"", ui);

                // 张飞 onto the first place swaps with 赵云.
                game.Do("drag \"UI Root (2D)(Clone)/BuZhenUI/Root/Scroll View/Wrap/SelectWJCardItem(Clone)#3\" \"UI Root (2D)(Clone)/BuZhenUI/EmPos/EmPos_1\"");
                game.Do("frames 10");
                CMsgFormation normal = game.Server.Data.Info.formation.formation.Single(f => f.type == eFormationType.FORMATION_TYPE_NORMAL);
                Assert.Equal(new[] { 103, 102, 101 }, normal.wj.Take(3));

                game.Restart();
                Assert.Matches("张飞.*黄忠.*赵云", CardNames(OpenLineUp(game)));
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // A filled place opens its hero panel: the hero over its model, the main commander's place,
        // equipment and attributes; its button the detailed attributes.
        [Fact]
        public void APlacesHeroPanelShowsTheHeroAndItsAttributes()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("ZuDangPanel/Down/BuZhen\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/BuZhen\"");
                game.Until("SelectWJCardItem(Clone)/Name\" label=\"张飞\"");
                game.Do("click \"UI Root (2D)(Clone)/BuZhenUI/EmPos/EmPos_1\"");
                const string Panel = "BuZhenWJZhanShi/BuZhenWJZhanShi_ZongAtr(Clone)/";
                string ui = game.Until(Panel + "JCHSAtr/XiangXiAtr\" [button]");
                Assert.Contains("BuZhenWJZhanShi/WuJiang/View/Name\" label=\"[1eb5fc]赵云[-]\"", ui);
                Assert.Contains("BuZhenWJZhanShi/WuJiang/View/Star/Label\" label=\"3\"", ui);
                Assert.Contains(Panel + "ZhenWei\" label=\"中军\"", ui);
                Assert.Contains(Panel + "JCZB/1/Icon\" sprite=ZB_wuqi_1", ui);
                Assert.Contains(Panel + "JCHSAtr/3/Value\" label=\"2208\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/" + Panel + "JCHSAtr/XiangXiAtr\"");
                ui = game.Until("HunsiWujiangAttri/BG/closeBtn\" [button]");
                Assert.Contains("HunsiWujiangAttri/BG/Attack/value\" label=\"152\"", ui);
                Assert.Contains("HunsiWujiangAttri/BG/Hp/value\" label=\"1971\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // A second place's panel shows that place, not the main commander's (its opening was seen
        // before, so its hero stands there at once).
        [Fact]
        public void ASecondPlacesHeroPanelShowsItsOwnPlace()
        {
            using (GameRun game = new GameRun(p => p.Info.Varis.Add(new CMsgPlayerVaris { VariName = "ZRJS", VariValue = "23" })))
            {
                OpenLineUp(game);
                game.Do("click \"UI Root (2D)(Clone)/BuZhenUI/EmPos/EmPos_2\"");
                string ui = game.Until("BuZhenWJZhanShi_ZongAtr(Clone)/JCHSAtr/XiangXiAtr\" [button]");
                Assert.Contains("BuZhenWJZhanShi_ZongAtr(Clone)/ZhenWei\" label=\"左翼\"", ui);
            }
        }
    }
}
