using Xunit;

namespace Game.Tests
{
    // J24: the line-up from the hall's line-up button: the heroes in their places and the places still
    // locked. Moving a hero is a drag, which the Launcher's commands don't give.
    public class FormationTests
    {
        [Fact]
        public void ShowsTheLineUpAndTheLockedPlaces()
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
            }
        }
    }
}
