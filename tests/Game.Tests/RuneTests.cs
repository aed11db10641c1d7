/*
 * Drives the client through the rune screen in the growth hub and checks both the UI text and the
 * test server's player data after each step. Each test builds a GameRun, sometimes editing the
 * player first, then logs in and opens the rune window from the hub. After that it clicks and
 * waits for labels, and reads the server's data to confirm the client's requests took effect. The
 * speed-up tests set the vessel's start time relative to the current clock, so their time-left
 * labels are matched only by leading digits.
 */
using Xunit;

namespace Game.Tests
{
    // J27: the runes from the main city's growth hub: the filled energy vessel collected, a rune
    // levelled with it; the bonus a formation slot takes from a rune chosen.
    public class RuneTests
    {
        /// <summary>
        /// Prefix for rune window paths. It opens with a quote, so each concatenated path ends with
        /// one to form the quoted path the click commands take.
        /// </summary>
        const string Runes = "\"UI Root (2D)(Clone)/FuWenUI/";

        // The vessel's speed-up, from the growth hub's runes.
        static void OpenSpeedUp(GameRun game)
        {
            // Logs in itself, so callers go straight from constructing the GameRun to this call.
            game.LogIn();
            game.Until("Down/TiSheng\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
            game.Until("FuWen/AnNiu\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/FuWen/AnNiu\"");
            game.Until("Btn/jiasuBtn\" [button]");
            game.Do("click " + Runes + "Btn/jiasuBtn\"");
        }

        [Fact]
        public void CollectsTheEnergyAndLevelsARuneWithIt()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("FuWen/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/FuWen/AnNiu\"");
                // Waiting for the level-up button means the panel is filled before the first
                // rune's name and its +10 bonus are checked.
                string ui = game.Until("levelup/LevelUpBtn\" [button]");
                Assert.Contains("FuwenDi/name\" label=\"力量符文\"", ui);
                Assert.Contains("Attri/attri1\" label=\"+10\"", ui);

                game.Do("click " + Runes + "FuwenSelect/shouhuoBtn\"");
                // Collecting restarts the vessel, so the countdown reads 11:59 plus some seconds.
                // Only that prefix is matched, and the speed-up button replaces the collect
                // button.
                ui = game.Until("getTime\" label=\"11:59:");
                Assert.Contains("getTime\" label=\"11:59:", ui);
                Assert.Contains("FuWenUI/Btn/jiasuBtn\" [button]", ui);
                Assert.DoesNotContain("FuwenSelect/shouhuoBtn", ui);
                Assert.Equal(400, game.Server.Data.Info.FuWenPow);

                // Levelling spends 100 of the collected energy (400 becomes 300) and takes the
                // first rune from level 1 to 2. Its bonus goes from +10 to +20, with +30 shown for
                // the next level.
                game.Do("click " + Runes + "FuwenAttri/levelup/LevelUpBtn\"");
                ui = game.Until("FuwenDi/level\" label=\"LV.2\"");
                Assert.Contains("Attri/attri1\" label=\"+20\"", ui);
                Assert.Contains("Attri/attri1/nextvalye\" label=\"+30\"", ui);
                Assert.Equal(2, game.Server.Data.Info.FuWenLevel[0]);
                Assert.Equal(300, game.Server.Data.Info.FuWenPow);
            }
        }

        [Fact]
        public void ChoosesTheBonusASlotTakesFromARune()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("FuWen/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/FuWen/AnNiu\"");
                game.Until("Btn/fwpeizhiBtn\" [button]");
                game.Do("click " + Runes + "Btn/fwpeizhiBtn\"");
                const string Slot = "\"UI Root (2D)(Clone)/PyxAndFuWenConfigUI/FuWenRoot/Detail";
                // The right list's first row starts as strength. The left row with the same index
                // is clicked next to open its bonus choices.
                Assert.Contains("Right/ScrollView/Table/1/1/Name\" label=\"力量:\"", game.Until("Left/ScrollView/Table/1/1\" [button]"));

                game.Do("click " + Slot + "PanelLeft/ScrollView/Table/1/1\"");
                // Choosing Attri_5, life +10, turns the right row into life with the same +10.
                Assert.Contains("Attri_5/attritext\" label=\"生命 [00FF00FF]+10\"", game.Until("KengWeiFwAttri/Attri_5\" [button]"));
                game.Do("click \"UI Root (2D)(Clone)/KengWeiFwAttri/Attri_5\"");
                string ui = game.Until("Table/1/1/Name\" label=\"生命:\"");
                Assert.Contains("Right/ScrollView/Table/1/1\" label=\"+10\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/Top/Left/Back\"");
                game.Until("Btn/fwpeizhiBtn\" [button]");
                // The server's copy may lag the client, so this polls up to 60 rounds of ten
                // frames until the slot's first bonus id reads 5. The assertion then also requires
                // the other five entries to read 2 to 6.
                for (int i = 0; i < 60 && game.Server.Data.Info.keng_wei_list[0].fuwenattr[0].fuwenattrid[0] != 5; i++) game.Do("frames 10");
                Assert.Equal(new[] { 5, 2, 3, 4, 5, 6 }, game.Server.Data.Info.keng_wei_list[0].fuwenattr[0].fuwenattrid);
            }
        }

        // Two hours into the vessel's filling, the speed-up shows the time left, the day's harvests
        // and the two speed-up stones (FuWen.txt's JiaSuWuPin1/2) with the counts held; a stone
        // tapped takes its hour off.
        [Fact]
        public void TheSpeedUpShowsTheStonesAndTheTimeLeftAndUsesAStone()
        {
            using (GameRun game = new GameRun(p =>
            {
                // Backdating the start by two hours leaves about ten hours of filling, shown as
                // 09:5x once a few seconds pass.
                p.Info.FuWenPowStartTime = System.DateTime.Now.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss");
                // Three of the goods the first speed-up slot counts. The test expects 3 in that
                // slot, 0 in the second, and 2 left after one use.
                p.Info.mGoods.Add(new NetProto.CMsgGoods { oriName = "37001", count = 3 });
            }))
            {
                OpenSpeedUp(game);
                string ui = game.Until("FuwenJiasuUI/Left/text/shouhuotime\" label=\"09:5");
                Assert.Contains("FuwenJiasuUI/Left/text/shouhuonum\" label=\"3/3\"", ui);
                Assert.Contains("RewardGoodsItem_0/Icon\" sprite=WP_fuwenjiasu1", ui);
                Assert.Contains("RewardGoodsItem_0/Num\" label=\"3\"", ui);
                Assert.Contains("RewardGoodsItem_1/Num\" label=\"0\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/FuwenJiasuUI/Right/Goods/RewardGoodsItem_0\"");
                // One stone takes an hour off, so 09:5x becomes 08:5x.
                Assert.Contains("RewardGoodsItem_0/Num\" label=\"2\"", game.Until("FuwenJiasuUI/Left/text/shouhuotime\" label=\"08:5"));
                Assert.Equal(2, game.Server.Data.Info.mGoods.Find(g => g.oriName == "37001").count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // A stone that brings the harvest due, then the single refill taking that harvest for
        // nothing: the refill button takes a tap again once the vessel has started over.
        [Fact]
        public void TheSpeedUpsSingleRefillTakesADueHarvestAndStaysUsable()
        {
            using (GameRun game = new GameRun(p =>
            {
                // Going 690 minutes back leaves about 30 minutes of the twelve-hour fill, so the
                // time left starts with 00:. One hour-long stone then makes the harvest due and
                // brings up the harvest button.
                p.Info.FuWenPowStartTime = System.DateTime.Now.AddMinutes(-690).ToString("yyyy-MM-dd HH:mm:ss");
                p.Info.mGoods.Add(new NetProto.CMsgGoods { oriName = "37001", count = 3 });
            }))
            {
                OpenSpeedUp(game);
                game.Until("FuwenJiasuUI/Left/text/shouhuotime\" label=\"00:");
                game.Do("click \"UI Root (2D)(Clone)/FuwenJiasuUI/Right/Goods/RewardGoodsItem_0\"");
                game.Until("FuwenJiasuUI/Right/Btn/ShouhuoBtn\" [button]");

                // The single refill takes the due harvest: the vessel restarts at 11:5x and the
                // server counts one refill.
                game.Do("click \"UI Root (2D)(Clone)/FuwenJiasuUI/Right/Btn/GetOneBTn\"");
                Assert.Contains("shouhuotime\" label=\"11:5", game.Until("FuwenJiasuUI/Left/text/shouhuotime\" label=\"11:5"));
                Assert.Equal(1, game.Server.Data.Info.GetFuWenPowCount);
                // A second tap must pass without an exception in the log, showing the button still
                // answers after the restart.
                game.Do("click \"UI Root (2D)(Clone)/FuwenJiasuUI/Right/Btn/GetOneBTn\"");
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
