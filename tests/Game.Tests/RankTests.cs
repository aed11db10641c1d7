/*
 * A single test walks all four leaderboard tabs. Each step clicks a tab or a row, waits with Until
 * for a label the expected board data fills, then checks ranks, names, values and row sprites in
 * that dump. The names and numbers it expects (Friend, Ranker, Hero, Champion and the guild) are
 * fixed values the test run's data must hold, and two of the boards put the player at rank 2.
 */
using Xunit;

namespace Game.Tests
{
    // J40: the hall's leaderboard button shows the level board, the fight-power tab its board,
    // a row the ranked player's details and lineup (the player's own row the player's), the guild
    // tab the guilds by fight power, and the arena tab its board.
    public class RankTests
    {
        /// <summary>
        /// The prefix opens a quote and leaves it open; each use closes it after the rest of the
        /// path.
        /// </summary>
        const string Rank = "\"UI Root (2D)(Clone)/RankListMainUI/";

        [Fact]
        public void ShowsTheBoardsAndARankedPlayersLineup()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                // Five frames pass before the first click, as they do again before each click on a
                // list row.
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/PaiHang\"");
                string ui = game.Until("LevelRankListRoot/ScrollView/Wrap/3/TouXiang/Name\" label=\"Friend\"");
                // The player ranks second, and row 2 carries the PHB_liebiao02 sprite; the arena
                // board below checks the same pair.
                Assert.Contains("LevelRankListRoot/MyRank\" label=\"2\"", ui);
                // On the level board the FightPower label holds the level text, here Lv.45 for row
                // 1.
                Assert.Contains("LevelRankListRoot/ScrollView/Wrap/1/FightPower\" label=\"Lv.45\"", ui);
                Assert.Contains("LevelRankListRoot/ScrollView/Wrap/2\" sprite=PHB_liebiao02", ui);

                game.Do("click " + Rank + "ScrollViewBack/ScrollView/Table/FightValueRank\"");
                ui = game.Until("FightRankListRoot/ScrollView/Wrap/1/TouXiang/Name\" label=\"Ranker\"");
                // Switching tab removes the previous board's root from the dump, not just hides
                // it.
                Assert.DoesNotContain("LevelRankListRoot", ui);

                game.Do("frames 5");
                game.Do("click " + Rank + "FightRankListRoot/ScrollView/Wrap/1\"");
                ui = game.Until("FriendXiangXiInfo/FightValue\" label=\"9000\"");
                Assert.Contains("FriendXiangXiInfo/Name\" label=\"Ranker\"", ui);
                // Ranker's lineup fills two slots with XunJi 5 and 4; slot 3 is missing from the
                // dump altogether.
                Assert.Contains("ZhenRongInfo/1/XunJi\" label=\"5\"", ui);
                Assert.Contains("ZhenRongInfo/2/XunJi\" label=\"4\"", ui);
                Assert.DoesNotContain("ZhenRongInfo/3/XunJi", ui);

                // The details panel is closed and a few frames pass before the next row is
                // clicked.
                game.Do("click \"UI Root (2D)(Clone)/FriendXiangXiInfo/GuanBiAnNiu\"");
                game.Do("frames 5");
                game.Do("click " + Rank + "FightRankListRoot/ScrollView/Wrap/2\"");
                // Row 2 of the fight board is Hero at 6000, below Ranker's 9000 in row 1.
                Assert.Contains("FriendXiangXiInfo/FightValue\" label=\"6000\"", game.Until("FriendXiangXiInfo/Name\" label=\"Hero\""));

                game.Do("click " + Rank + "ScrollViewBack/ScrollView/Table/UnionRank\"");
                ui = game.Until("UnionRankListRoot/ScrollView/Wrap/1/TouXiang/Name\" label=\"龙腾\"");
                // The guild board's FightPower label holds the guild's fight power, 12000 for row
                // 1.
                Assert.Contains("UnionRankListRoot/ScrollView/Wrap/1/FightPower\" label=\"12000\"", ui);

                // The arena tab: the local board's rows with their stage and trophies.
                game.Do("click " + Rank + "ScrollViewBack/ScrollView/Table/ArenaRank\"");
                ui = game.Until("ArenaRankListRoot/ScrollView/Wrap/3/Arena/JiangBei\" label=\"900\"");
                Assert.Contains("ArenaRankListRoot/ScrollView/Wrap/3/Arena/JiangBei\" label=\"900\"", ui);
                Assert.Contains("ArenaRankListRoot/MyRank\" label=\"2\"", ui);
                Assert.Contains("ArenaRankListRoot/ScrollView/Wrap/1/TouXiang/Name\" label=\"Champion\"", ui);
                // The arena row shows its stage in DuanWei and its trophies in JiangBei, 900 for
                // row 3.
                Assert.Contains("ArenaRankListRoot/ScrollView/Wrap/1/Arena/DuanWei\" label=\"黄金\"", ui);
                Assert.Contains("ArenaRankListRoot/ScrollView/Wrap/2\" sprite=PHB_liebiao02", ui);
            }
        }
    }
}
