/*
 * Opens a formation place's equipment screens from the hall and checks the gold, levels and
 * materials recorded on the server against the labels shown. Most tests start from default data,
 * which the asserted totals put at 20000 gold. Some first adjust stones, stage stars or place
 * levels through the GameRun setup lambda. OpenTab gathers the shared login-and-open steps for the
 * star and awakening tabs. Before clicking, tests wait a few frames after a screen appears,
 * because its buttons are bound late.
 */
using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J26: a formation place's equipment from the hall's equipment button: a piece reinforced and the
    // stones it lacks swept from their stage, a piece raised a star, awakened and advanced, a set bonus
    // taking effect, an awakening part crafted; a place's pieces levelled all at once, another place
    // chosen and one of its pieces levelled step by step.
    public class EquipmentTests
    {
        /// <summary>
        /// Starts with the escaped quote that opens a quoted path. Awaken extends this prefix, so
        /// both need the closing quote added at each use.
        /// </summary>
        const string Equipment = "\"UI Root (2D)(Clone)/KengweiEquipmentUI/";
        const string Awaken = Equipment + "SwitchUI/Node/EquipmentJuexingUI/";

        // The hall's equipment button, then one of the place's tabs (ShengXing, JueXing).
        static string OpenTab(GameRun game, string tab, string shown)
        {
            game.LogIn();
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/YangCheng\"");
            game.Until("EqipmentQiangHua/JiaGu/JiaGuButton\" [button]");
            game.Do("frames 5");
            game.Do("click " + Equipment + "SwitchUI/" + tab + "\"");
            string ui = game.Until(shown);
            game.Do("frames 5");
            return ui;
        }

        // The stones missing for the next stage come from their source: stage 1-3, cleared with three
        // stars, swept until the two missing are gained.
        [Fact]
        public void ReinforcesTheMainPlacesWeaponThenSweepsForTheMissingStones()
        {
            using (GameRun game = new GameRun(p =>
            {
                // Three stones on hand covers the first stage's need of 2, leaving 1 toward the
                // next stage's 3. That gap of two is what the sweep must fill.
                p.Info.mGoods.Single(g => g.oriName == "10001").count = 3;
                p.Info.lastmainFBnormal = 1003;
                // Three stars on these stages are what let the sweep panel run them.
                foreach (int stage in new[] { 10021, 10031 })
                {
                    p.Info.FBStar.Add(new CMsgFBStar { res_id_and_level = stage, star = 3 });
                }
            }))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/YangCheng\"");
                string ui = game.Until("EqipmentQiangHua/JiaGu/JiaGuButton\" [button]");
                // Buttons are bound two frames after a screen shows.
                game.Do("frames 5");
                Assert.Contains("EquipMentUI/equipment_1/DengJi\" label=\"LV.0\"", ui);
                Assert.Contains("EqipmentQiangHua/ShuXing1/ShuZhi\" label=\"+ 20\"", ui);
                // Shows stones held over stones needed: 3 held, 2 needed.
                Assert.Contains("JiaGu/Tables/1/CaiLiaoSumAndNeed\" label=\"3/2\"", ui);

                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/JiaGu/JiaGuButton\"");
                ui = game.Until("EquipMentUI/equipment_1/DengJi\" label=\"LV.1\"");
                Assert.Contains("EqipmentQiangHua/ShuXing1/ShuZhi\" label=\"+ 30\"", ui);
                // The next stage asks for a third stone and an advancement stone.
                Assert.Contains("JiaGu/Tables/1/CaiLiaoSumAndNeed\" label=\"1/3\"", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                Assert.Equal(1, main.kw_equipment_list.Single(e => e.equipment_type == EEquipmentType.E_ET_WEAPON).reinforce_level);
                // Reinforcing cost 1000 gold: 20000 down to 19000.
                Assert.Equal(19000, game.Server.Data.Info.jinbi);

                // Clicking the material's slot opens its list of sources, where the stage row is
                // picked.
                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/JiaGu/Tables/1\"");
                ui = game.Until("HuoQuTuJing_Item(Clone)/Label2\" label=\"1-3    第三关\"");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/HuoQuTuJing/Scroll View/UIWrap/HuoQuTuJing_Item(Clone)\"");
                ui = game.Until("KuaiShuSaoDang/Back/SaoDang\" [button]");
                // Reports 2 still needed: 3 needed minus the 1 held.
                Assert.Contains("KuaiShuSaoDang/Back/SpecialGoodsDes\" label=\"还需要2个[7dff01]强化石[-]\"", ui);
                game.Do("frames 5");
                // Selects repeated sweeping before starting it. The run then stops on its own once
                // the stones are enough.
                game.Do("click \"UI Root (2D)(Clone)/KuaiShuSaoDang/Back/MulitySaoDang\"");
                game.Do("click \"UI Root (2D)(Clone)/KuaiShuSaoDang/Back/SaoDang\"");
                ui = game.Until("LinkTiShi\" label=\"已获得足够的[7dff01]强化石[-]\"");
                // Two runs of the stage (its RewardLibrary.txt row: 180 gold, a stone), then the totals.
                Assert.Contains("SaoDangContent/Table/1/Base/Name\" label=\"第2次扫荡\"", ui);
                // Rows are numbered from 0, so no row 2 means the sweep stopped after exactly two
                // runs.
                Assert.DoesNotContain("SaoDangContent/Table/2/Base/Name", ui);
                Assert.Contains("JiaGu/Tables/1/CaiLiaoSumAndNeed\" label=\"3/3\"", ui);
                Assert.Contains("Top/Right/TiLi/Value\" label=\"[FFFFFF]68[FFFFFF]/200\"", ui);
                // The two stones gained bring the count back to 3.
                Assert.Equal(3, game.Server.Data.Info.mGoods.Single(g => g.oriName == "10001").count);
                // Each run adds 180 gold and 10 experience, hence 19360 gold and 170 experience.
                Assert.Equal(19000 + 2 * 180, game.Server.Data.Info.jinbi);
                Assert.Equal(150 + 2 * 10, game.Server.Data.Info.cur_exp);
                // Catches errors the UI would not show, such as a failure while the sweep results
                // are built.
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        [Fact]
        public void RaisesTheWeaponsStar()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenTab(game, "ShengXing", "ShengXing/StarUpButton\" [button]");
                Assert.Contains("EqipmentStarUp/ShuXing1\" label=\"[E4A505]力量：[-] [ffffff]+20[-]\"", ui);
                Assert.Contains("EqipmentStarUp/ShuXing1/ShuXingNow\" label=\"[51D602](+ 0)\"", ui);
                // 12 stones on hand against 1 needed, so the star can be raised.
                Assert.Contains("EqipmentStarUp/ShengXing/1/CaiLiaoSumAndNeed\" label=\"[51D602]12/1\"", ui);
                Assert.Contains("EqipmentStarUp/ShengXing/GoldConsum\" label=\"5000\"", ui);

                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentStarUp/ShengXing/StarUpButton\"");
                ui = game.Until("EquipmentStarUpSuccess/Button\" [button]");
                // Before and after: the star's share of the attack (5% of 20).
                Assert.Contains("EquipmentStarUpSuccess/ShuXing1/ShuXingJC\" label=\"[51D602](+ 0)\"", ui);
                Assert.Contains("EquipmentStarUpSuccess/ShuXing1/ShuXing\" label=\"[51D602](+1)\"", ui);
                Assert.Contains("EqipmentStarUp/ShuXingTsBi/ShuXingNow\" label=\"5%\"", ui);
                // The second star waits for every main-place piece to have one.
                Assert.Contains("EqipmentStarUp/LevleLimit\" label=\"主将装备全部达到1星后可继续升星\"", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                Assert.Equal(1, main.kw_equipment_list.Single(e => e.equipment_type == EEquipmentType.E_ET_WEAPON).star_level);
                // The star cost the 5000 gold shown: 20000 down to 15000.
                Assert.Equal(15000, game.Server.Data.Info.jinbi);
            }
        }

        [Fact]
        public void AwakensTheWeaponThenAdvancesIt()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenTab(game, "JueXing", "juexing/juexingBtn\" [button]");
                Assert.Contains("NextEquipment/dikuang/equipmentName\" label=\"[7dff01]精钢剑[-]\"", ui);
                Assert.Contains("AttriValue/obligate1/curvalue\" label=\"[808080]+[-][808080]30[-]\"", ui);
                // 12 held against 2 needed for the first awakening material.
                Assert.Contains("GoodGrid/RewardGoodsItem0/Num\" label=\"[7dff01]12/ 2[-]\"", ui);

                game.Do("click " + Awaken + "GoodsXaingxi/juexing/juexingBtn\"");
                ui = game.Until("JuexingSucceedUI/Btn_Ok\" [button]");
                Assert.Contains("JuexingSucceedUI/BeforItem/Name\" label=\"[ffffff]铁剑[-]\"", ui);
                Assert.Contains("JuexingSucceedUI/CurItem/Name\" label=\"[7dff01]精钢剑[-]\"", ui);
                Assert.Contains("JuexingSucceedUI/Attri/Attvalue\" label=\"30\"", ui);
                // The green piece's first attribute is unlocked; five advancement steps lie ahead.
                Assert.Contains("AttriValue/obligate1/curvalue\" label=\"+30\"", ui);
                // Advancement is allowed five steps; the line below shows 10 stones held against 1
                // per step.
                Assert.Contains("juexingNoMax/maxvalue\" label=\"/ 5\"", ui);
                Assert.Contains("Jinjie/RewardGoodsItem/Num\" label=\"10/ 1\"", ui);

                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/JuexingSucceedUI/Btn_Ok\"");
                // The panel takes a step at most every 0.75 s.
                game.Do("frames 30");
                game.Do("click " + Awaken + "GoodsXaingxi/Jinjie/jinjieBtn\"");
                // One advancement step raises the first attribute from +30 to +35.
                ui = game.Until("AttriValue/obligate1/curvalue\" label=\"+35\"");
                Assert.Contains("juexingNoMax/curvalue\" label=\"1\"", ui);
                Assert.Contains("Jinjie/RewardGoodsItem/Num\" label=\"9/ 1\"", ui);
                MsgEquipmentInfo weapon = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander)
                    .kw_equipment_list.Single(e => e.equipment_type == EEquipmentType.E_ET_WEAPON);
                // After awakening, the piece's ori_name and quality are those of the awakened
                // piece.
                Assert.Equal("4112", weapon.ori_name);
                Assert.Equal(PinZhi.Green, weapon.pin_zhi);
                Assert.Equal(1, weapon.jin_jie_level);
                // Awakening plus one advancement step cost 4000 gold in total: 20000 down to
                // 16000.
                Assert.Equal(16000, game.Server.Data.Info.jinbi);
            }
        }

        [Fact]
        public void TwoGreenPiecesActivateTheirSet()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenTab(game, "JueXing", "juexing/juexingBtn\" [button]");
                // The two-piece bonus is grey before any piece is awakened.
                Assert.Contains("TaoZhuangUI/SuitTwo/Explain\" label=\"[808080]生命+100[-]\"", ui);
                game.Do("click " + Awaken + "GoodsXaingxi/juexing/juexingBtn\"");
                game.Until("JuexingSucceedUI/Btn_Ok\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/JuexingSucceedUI/Btn_Ok\"");
                // Switches to the second piece (equipment_2) and waits for its own name before
                // awakening it. Without that wait, the click could reach the weapon's panel.
                game.Do("click " + Equipment + "EquipMentUI/equipment_2\"");
                game.Until("juexingNoMax/CurEquipment/dikuang/equipmentName\" label=\"[ffffff]铁盔[-]\"");
                game.Do("click " + Awaken + "GoodsXaingxi/juexing/juexingBtn\"");
                game.Until("JuexingSucceedUI/Btn_Ok\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/JuexingSucceedUI/Btn_Ok\"");
                // The object's name contains a space before the slash. The path must match it
                // exactly.
                ui = game.Until("SuitActiveUI /Btn_Ok\" [button]");
                Assert.Contains("SuitActiveUI /Item1/Icon\" sprite=ZB_toukui_2", ui);
                Assert.Contains("SuitActiveUI /AttriTishi/Attriname\" label=\"坚韧(LV.1):\"", ui);
                // After the second green piece, the same bonus line is drawn in green, so the set
                // counts as active.
                Assert.Contains("TaoZhuangUI/SuitTwo/Explain\" label=\"[7dff01]生命+100[-]\"", ui);

                game.Do("click " + Equipment + "TaoZhuangUI/Tips\"");
                ui = game.Until("TaoZhuangShow/CloseButton\" [button]");
                Assert.Contains("TaoZhuangShow/NeiRong/1/Name\" label=\"[ffd700]坚韧(LV.1) :[-]\"", ui);
                // The first tier is highlighted and the second tier stays grey.
                Assert.Contains("TaoZhuangShow/NeiRong/2/Name\" label=\"[808080]迅捷(LV.2) :[-]\"", ui);
            }
        }

        // A piece's level stays below its place's level times 0.1 (GlobalSetup's EquipmentUpgradeRatio):
        // the main place at 30 lets its pieces reach 3, place 3 at 50 reach 5. A level costs 100 gold
        // times the level it starts from (KengWeiEquipmentUpgrade.txt).
        [Fact]
        public void LevelsAPlacesPiecesAtOnceThenAPieceOfPlaceThree()
        {
            using (GameRun game = new GameRun(p =>
            {
                // Place levels of 30 and 50 set the piece caps at 3 and 5 through the 0.1 ratio.
                p.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander).kw_level = 30;
                p.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_PioneerCommander_2).kw_level = 50;
            }))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/YangCheng\"");
                game.Until("EqipmentQiangHua/QiangHua/QiangHuaButton\" [button]");
                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/QiangHua/QiangHuaButton\"");
                // The all-at-once dialog appears without any confirm step, so the levelling has
                // already happened.
                string ui = game.Until("QuanBuQiangHua/Button\" [button]");
                Assert.Contains("QuanBuQiangHua/Eqp/equipment_6/Show/LevelBefore\" label=\"Lv.1\"", ui);
                // The sixth piece moves from level 1 to its cap of 3, as every other piece does.
                Assert.Contains("QuanBuQiangHua/Eqp/equipment_6/Show/LevelNow\" label=\"Lv.3\"", ui);
                ui = game.Until("EqipmentQiangHua/EquipmentLevelago\" label=\"[ffffff]铁剑[-] Lv.3\"");
                Assert.Contains("EqipmentQiangHua/EquipmentLevelago\" label=\"[ffffff]铁剑[-] Lv.3\"", ui);
                // Six pieces each go from 1 to 3, costing 100 + 200. That is 1800 gold in total.
                Assert.Equal(20000 - 6 * (100 + 200), game.Server.Data.Info.jinbi);

                game.Do("click \"UI Root (2D)(Clone)/QuanBuQiangHua/Button\"");
                // kengwei_3 is the place whose data is kw_type EFJ_PioneerCommander_2, as the
                // check below shows.
                game.Do("click " + Equipment + "Kengwei/kengwei_3\"");
                game.Until("EquipMentUI/Name\" label=\"[1eb5fc]张飞[-]\"");
                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/QiangHua/YiJianQiangHuaButton\"");
                ui = game.Until("EqipmentQiangHua/EquipmentLevelago\" label=\"[ffffff]铁剑[-] Lv.5\"");
                // The next level would start from 5, so it costs 5 × 100 = 500 gold.
                Assert.Contains("EqipmentQiangHua/QiangHua/GoldConsum\" label=\"500\"", ui);
                MsgKengWeiInfo third = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_PioneerCommander_2);
                // Sorted by equipment_type, the first piece reached 5 and the other five stayed at
                // 1, so the one-click button levels a single piece.
                Assert.Equal(new[] { 5, 1, 1, 1, 1, 1 }, third.kw_equipment_list.OrderBy(e => e.equipment_type).Select(e => e.level));
                // Levels 1 to 5 cost 100 + 200 + 300 + 400 = 1000, on top of the 1800 spent
                // earlier.
                Assert.Equal(20000 - 1800 - (100 + 200 + 300 + 400), game.Server.Data.Info.jinbi);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // Levelled step by step straight after opening: the upgrade view is shown first.
        [Fact]
        public void LevelsTheWeaponStepByStepRightAfterOpening()
        {
            using (GameRun game = new GameRun(p => p.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander).kw_level = 30))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/YangCheng\"");
                game.Until("EqipmentQiangHua/QiangHua/YiJianQiangHuaButton\" [button]");
                game.Do("frames 5");
                // Clicked without first opening the upgrade view, which the one-click levelling
                // must show on its own.
                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/QiangHua/YiJianQiangHuaButton\"");
                game.Until("EqipmentQiangHua/EquipmentLevelago\" label=\"[ffffff]铁剑[-] Lv.3\"");
                // Only the weapon rises from 1 to 3, so 300 gold is spent.
                Assert.Equal(20000 - (100 + 200), game.Server.Data.Info.jinbi);
            }
        }

        [Fact]
        public void CraftsAnAwakeningPart()
        {
            using (GameRun game = new GameRun())
            {
                OpenTab(game, "JueXing", "juexing/juexingBtn\" [button]");
                // RewardGoodsItem1 is the second awakening material slot. Clicking it opens the
                // crafting panel for that material.
                game.Do("click " + Awaken + "GoodsXaingxi/juexing/GoodGrid/RewardGoodsItem1\"");
                string ui = game.Until("GoodsComposeUI/Container/HeChengBtn\" [button]");
                game.Do("frames 5");
                Assert.Contains("GoodsComposeUI/Container/EquipName\" label=\"[7dff01]装备零件[-]\"", ui);
                // 6 ingredients held against 2 per craft.
                Assert.Contains("GoodsComposeUI/Container/OneComGoods/1/Nums\" label=\"6/2\"", ui);
                Assert.Contains("GoodGrid/RewardGoodsItem1/Num\" label=\"[7dff01]2/ 1[-]\"", ui);

                game.Do("click \"UI Root (2D)(Clone)/GoodsComposeUI/Container/HeChengBtn\"");
                // One craft uses 2 ingredients (6 to 4) and adds one part, so the slot shows 3
                // held against 1 needed.
                ui = game.Until("GoodsComposeUI/Container/OneComGoods/1/Nums\" label=\"4/2\"");
                Assert.Contains("GoodGrid/RewardGoodsItem1/Num\" label=\"[7dff01]3/ 1[-]\"", ui);
                Assert.Equal(3, game.Server.Data.Info.mGoods.Find(g => g.oriName == "30003").count);
            }
        }
    }
}
