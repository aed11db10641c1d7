using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J24: the line-up from the hall's line-up button: heroes moved between its places.
    public class FormationTests
    {
        const string BuZhen = "\"UI Root (2D)(Clone)/BuZhenUI/";

        [Fact]
        public void SwapsTwoHeroesOfTheLineUp()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("ZuDangPanel/Down/BuZhen\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/BuZhen\"");
                string ui = game.Until("SelectWJCardItem(Clone)/Name\" label=\"张飞\"");
                Assert.Contains("SelectWJCardItem(Clone)/Name\" label=\"赵云\"", ui);
                // Places 4 and 5 open later: stage 2 of chapter 1, stage 3.
                Assert.Contains("Pos/4/Lock/LockLevel\" label=\"通关普通第1章第2关开启\"", ui);
                Assert.Contains("Pos/5/Lock/LockLevel\" label=\"通关普通第1章第3关开启\"", ui);

                // Places opened for the first time take 0.85 s of unlocking first.
                game.Do("frames 250");
                Assert.Equal("", game.Do("drag " + BuZhen + "EmPos/EmPos_1\" " + BuZhen + "EmPos/EmPos_2\""));
                CMsgFormation normal = null;
                for (int i = 0; i < 50 && (normal == null || normal.wj[0] != 102); i++)
                {
                    game.Do("frames 5");
                    normal = game.Server.Data.Info.formation.formation.Single(f => f.type == eFormationType.FORMATION_TYPE_NORMAL);
                }
                Assert.Equal(new[] { 102, 101, 103, 0, 0 }, normal.wj);
            }
        }
    }
}
