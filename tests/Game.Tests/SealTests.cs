/*
 * Reaches the seal furnace through the hall's growth hub (TiSheng, then the ShengQi entry) and
 * checks smelting, socketing and upgrading against the UI dump and the server's Info fields. Every
 * click is preceded by an Until that waits for the control to be listed as a button. OpenUpgrade
 * walks that path on to the upgrade view, while the smelt and socket tests write it out and stop
 * at other furnace buttons. Tests that need seals in the bag add 35001 goods through the GameRun
 * callback before logging in.
 */
using Xunit;

namespace Game.Tests
{
    // J28: the seal furnace from the main city's growth hub: a smelt spends essence and gives a seal;
    // a seal put into a formation slot's socket and taken out again; a seal upgraded with two others.
    public class SealTests
    {
        /// <summary>
        /// The prefix opens a quote and leaves it open for each use to close.
        /// </summary>
        const string Compose = "\"UI Root (2D)(Clone)/PyxComposeUI/";

        // The seal upgrade, from the furnace the growth hub opens.
        static void OpenUpgrade(GameRun game)
        {
            // Returns as soon as PyxUp is clicked; callers wait themselves for the upgrade view's
            // first bag row.
            game.LogIn();
            game.Until("Down/TiSheng\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
            game.Until("ShengQi/AnNiu\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/ShengQi/AnNiu\"");
            game.Until("PyxSmeltUI/PyxUp\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/PyxSmeltUI/PyxUp\"");
        }

        [Fact]
        public void ASmeltSpendsEssenceAndGivesASeal()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("ShengQi/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/ShengQi/AnNiu\"");
                string ui = game.Until("PyxSmeltUI/SmeltOne\" [button]");
                // One smelt costs 100 essence; the server then holds 400 in mo_li_jin_cui, so the
                // default player starts with 500.
                Assert.Contains("PyxSmeltUI/CostOne\" label=\"100\"", ui);
                Assert.Contains("PyxSmeltUI/TiShi\" label=\"再熔炼10次必得精良魔纹\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/PyxSmeltUI/SmeltOne\"");
                ui = game.Until("PrizeItem(Clone)/Name");
                Assert.Contains("PrizeItem(Clone)/Name\" label=\"[7dff01]力量魔纹[-]\"", ui);
                Assert.Equal(400, game.Server.Data.Info.mo_li_jin_cui);
                // The seal given is 35001, the one whose name the prize shows; Find returns its
                // goods entry, which holds one.
                Assert.Equal(1, game.Server.Data.Info.mGoods.Find(g => g.oriName == "35001").count);
            }
        }

        [Fact]
        public void PutsASealIntoASocketAndTakesItOut()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("ShengQi/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/ShengQi/AnNiu\"");
                game.Until("PyxSmeltUI/PyxConfig\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/PyxSmeltUI/PyxConfig\"");
                // Socket paths read PyxRoot/formation/socket; socket 1/3 carries a level-30
                // opening hint rather than the not-inlaid label that 1/1 shows.
                const string Slot = "\"UI Root (2D)(Clone)/PyxAndFuWenConfigUI/PyxRoot/";
                string ui = game.Until("PyxRoot/1/1\" [button]");
                Assert.Contains("Table/1/1/Label\" label=\"未镶嵌\"", ui);
                Assert.Contains("PyxRoot/1/3/OpenTiShi\" label=\"30级开启\"", ui);

                game.Do("click " + Slot + "1/1\"");
                // Clicking the empty socket lists the seals that fit; the first offers 坚韧+10, and
                // inlaying it stores seal 35101 as the first entry of mo_wen_sys.list.
                Assert.Contains("Wrap/0/Info\" label=\"坚韧+10\"", game.Until("Wrap/0/Inlay\" [button]"));
                game.Do("click \"UI Root (2D)(Clone)/KengWeiPyxInlayInfo/XianShi/ScrollView/Wrap/0/Inlay\"");
                ui = game.Until("Table/1/1/Label\" label=\"坚韧+10\"");
                Assert.Contains("PyxRoot/1/1/Icon\" sprite=MW_jianren", ui);
                Assert.Equal("35101", game.Server.Data.Info.mo_wen_sys.list[0].mw_ori_name);

                game.Do("click " + Slot + "1/1\"");
                game.Until("Cur/UnInlay\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/KengWeiPyxInlayInfo/XianShi/Cur/UnInlay\"");
                // Taking the seal out sets the socket's icon back to the empty frame and leaves
                // the server's list with no entries.
                Assert.Contains("PyxRoot/1/1/Icon\" sprite=MW_kongkuang", game.Until("Table/1/1/Label\" label=\"未镶嵌\""));
                Assert.Empty(game.Server.Data.Info.mo_wen_sys.list);
            }
        }

        [Fact]
        public void UpgradesASealWithThreeOthers()
        {
            // The bag holds four copies of 35001 here, which bag row 0 shows before any pick.
            using (GameRun game = new GameRun(p => p.Info.mGoods.Add(new NetProto.CMsgGoods { oriName = "35001", count = 4 })))
            {
                OpenUpgrade(game);
                Assert.Contains("Wrap/0/Num\" label=\"数量：4\"", game.Until("Wrap/0\" sprite=YXLB_diban [button]"));

                game.Do("click " + Compose + "Package/ScrollView/Wrap/0\"");
                // After the first pick, row 1 reads 3, one copy having been taken as the target.
                game.Until("Wrap/1/Num\" label=\"数量：3\"");
                game.Do("click " + Compose + "Package/ScrollView/Wrap/1\"");
                // The third one's experience goes past the last seal: it is neither charged nor kept.
                string ui = game.Until("Compose/0/Exp\" label=\"Exp: 0/100 [F38700]+150\"");
                Assert.Contains("Compose/0/Level\" label=\"Lv. 1          [00FF00]Lv. 2\"", ui);
                // The upgrade costs 100 gold, and the server's jinbi afterwards is 19900, so it
                // started at 20000.
                Assert.Contains("Compose/0/JinBi\" label=\"100\"", ui);

                game.Do("click " + Compose + "Compose/Levelup\"");
                ui = game.Until("Compose/0/Name\" label=\"精良力量魔纹\"");
                Assert.Contains("Wrap/0/Info\" label=\"力量+20\"", ui);
                Assert.Equal(1, game.Server.Data.Info.mGoods.Find(g => g.oriName == "35002").count);
                // No 35001 entry is left at all: Find returns null, not an entry with count 0.
                Assert.Null(game.Server.Data.Info.mGoods.Find(g => g.oriName == "35001"));
                Assert.Equal(19900, game.Server.Data.Info.jinbi);
                // The server keeps no experience list after the upgrade.
                Assert.Empty(game.Server.Data.Info.mo_wen_sys.mw_exp_by_level_list);
            }
        }

        [Fact]
        public void AutoAddPlacesNoMoreCopiesThanAreOwned()
        {
            // Three copies, one fewer than the upgrade test gives, so the auto-add has one copy
            // fewer to place.
            using (GameRun game = new GameRun(p => p.Info.mGoods.Add(new NetProto.CMsgGoods { oriName = "35001", count = 3 })))
            {
                OpenUpgrade(game);
                game.Until("Wrap/0\" sprite=YXLB_diban [button]");
                game.Do("click " + Compose + "Package/ScrollView/Wrap/0\"");
                game.Until("Wrap/1/Num\" label=\"数量：2\"");
                // Of the three, one is the target: the other two and the one other seal fill three slots.
                game.Do("click " + Compose + "Compose/OnekeyAdd\"");
                // Slot 0 holds the target; slots 1 to 3 take the jianren seal and then the two
                // remaining liliang copies, and slot 4 stays empty for want of a fourth copy.
                string ui = game.Until("Compose/3/Icon\" sprite=MW_liliang");
                Assert.Contains("Compose/1/Icon\" sprite=MW_jianren", ui);
                Assert.Contains("Compose/2/Icon\" sprite=MW_liliang", ui);
                Assert.DoesNotContain("Compose/4/Icon\" sprite=MW_liliang", ui);
            }
        }
    }
}
