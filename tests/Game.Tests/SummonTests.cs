/*
 * Covers recruitment from the hall's PaiDian button: a diamond draw on the Sun pool, a ticket draw
 * on the Moon pool, and a ticket draw that levels the Moon pool up. Each test clicks through the
 * reveal screens, waiting on the UI dump for each one. It then compares the shown hero and
 * counters with the server's player data, such as curRMB and the pool's exp and level.
 */
using Xunit;

namespace Game.Tests
{
    // J30: recruitment from the main city: a sun-pool draw paid in diamonds opens the chest, shows
    // the drawn card and the new hero.
    public class SummonTests
    {
        /// <summary>
        /// The Sun draw is priced 150, so diamonds fall from 500 to 350; the drawn hero, index 104,
        /// is shown and added to the server's hero list.
        /// </summary>
        [Fact]
        public void ADiamondDrawGivesThePoolsFirstHero()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/PaiDian\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/PaiDian\"");
                string ui = game.Until("Sun/CallButton\" [button]");
                Assert.Contains("Sun/CallButton/ReddiamondZheKou\" label=\"150\"", ui);
                Assert.Contains("Moon/CallButton/BulediamondNum\" label=\"10/1\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/CalledTemple/Sun/CallButton\"");
                ui = game.Until("CallNewHeroUI/WuJiangName");
                Assert.Contains("CallNewHeroUI/WuJiangName\" label=\"[bf2aff]关羽[-]\"", ui);
                // The new-hero screen's KillEvent button leads to the success screen, which
                // carries the hero's name and star level.
                game.Until("CallNewHeroUI/KillEvent\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/CallNewHeroUI/KillEvent\"");
                ui = game.Until("CallSuccessUI/RightUp/Name");
                Assert.Contains("CallSuccessUI/RightUp/Name\" label=\"[bf2aff]关羽[-]\"", ui);
                Assert.Contains("CallSuccessUI/RightUp/StarLevel\" label=\"1\"", ui);
                Assert.Contains(game.Server.Data.Info.vWuJiangs, w => w.index == 104);
                Assert.Equal(350, game.Server.Data.Info.curRMB);
            }
        }
    
        /// <summary>
        /// A Moon draw spends a ticket, not diamonds: tickets go from 10 to 9 while curRMB stays at
        /// 500, and a held hero (index 101) gains one card.
        /// </summary>
        [Fact]
        public void ATicketDrawGivesAHeldHeroACardAndThePoolExperience()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/PaiDian\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/PaiDian\"");
                game.Until("Moon/CallButton\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/CalledTemple/Moon/CallButton\"");
                string ui = game.Until("CallSuccessUI/RightUp/Name");
                Assert.Contains("CallSuccessUI/RightUp/Name\" label=\"[1eb5fc]赵云[-]\"", ui);
                game.Until("CallSuccessUI/GoOnButton\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/CallSuccessUI/GoOnButton\"");
                // After GoOnButton the temple shows the Moon pool's exp bar at 10 of 100, which is
                // the exp one ticket draw adds.
                ui = game.Until("Moon/jingyantiao\" label=\"10/100\"");
                Assert.Contains("Moon/CallButton/BulediamondNum\" label=\"9/1\"", ui);
                Assert.Contains("Moon/jingyantiao\" label=\"10/100\"", ui);
                Assert.Equal(1, game.Server.Data.Info.vWuJiangs.Find(w => w.index == 101).cardnum);
                Assert.Equal(500, game.Server.Data.Info.curRMB);
            }
        }

        // A ticket draw that fills the moon pool's 100 exp raises it to grade 2, which unlocks Guan Yu.
        [Fact]
        public void ThePoolsLevelUpShowsTheHeroItUnlocks()
        {
            // Exp is seeded at 90, so the 10 from one draw fills the pool's 100, and the level-up
            // screen shows Lv. 1 going to Lv. 2.
            using (GameRun game = new GameRun(p => p.Info.card_bao_xiang.exp = 90))
            {
                game.LogIn();
                game.Until("Down/PaiDian\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/PaiDian\"");
                game.Until("Moon/CallButton\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/CalledTemple/Moon/CallButton\"");
                game.Until("CallSuccessUI/GoOnButton\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/CallSuccessUI/GoOnButton\"");
                string ui = game.Until("CallCardPoolLevelUpUI/LevelNow");
                Assert.Contains("CallCardPoolLevelUpUI/LevelLast\" label=\"Lv. 1\"", ui);
                Assert.Contains("CallCardPoolLevelUpUI/LevelNow\" label=\"Lv. 2\"", ui);
                Assert.Contains("LockTable/Cardlist(Clone)/Icon\" sprite=TX_GuanYu", ui);
                Assert.Equal(2, game.Server.Data.Info.card_bao_xiang.level);
                // No exception may be logged while the level-up screen and its locked-card list
                // are built.
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
