/*
 * Drives the formation-place screens through GameRun's commands and checks both the labels shown
 * and the server's keng_wei_list, goods and gold. OpenLevelUp reaches the level-up screen through
 * the daily task list, and two tests start from it. The other two go through the growth screen to
 * the seal screen. Each step clicks by path, waits with Until for the label that shows the step
 * took effect, and lets frames run before the next click.
 */
using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J25: formation-place (KengWei) training from the hall's growth button: a seal unlocked; all
    // seals of a level unlocked, the advancement scene's animation played out, the place advanced.
    // From the daily task 'train a place' (its go button): exp books bought, a place levelled.
    public class KengWeiTests
    {
        /// <summary>
        /// Path prefixes of the seal screen and the place level-up screen, completed with a child
        /// path and a closing quote.
        /// </summary>
        const string Jieyin = "\"UI Root (2D)(Clone)/JieyinUI/";
        const string LevelUp = "\"UI Root (2D)(Clone)/KengweiLevelUpUI/";

        static void OpenLevelUp(GameRun game)
        {
            game.LogIn();
            game.Do("frames 5");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/RenWu\"");
            game.Until("RenWu_Item(Clone)/RenWuMingCheng\" label=\"阵位培养\"");
            game.Do("frames 5");
            game.Do("click \"UI Root (2D)(Clone)/RenWu/XianShi_5_20/RenWuRongQi/MeiRiHuoDong/RenWu_Item(Clone)#3/QianWang\"");
            // Returns once the level-up screen shows the selected place at LV.10, the level the
            // levelling test starts from.
            game.Until("KengweiLevelUpUI/Value/curLevelValue\" label=\"LV.10\"");
            game.Do("frames 5");
        }

        [Fact]
        public void BuysExpBooksWhereNoneAreHeld()
        {
            using (GameRun game = new GameRun())
            {
                OpenLevelUp(game);
                game.Do("click " + LevelUp + "Goods/RewardGoodsItem_0\"");
                game.Until("BuyGoodsUI/Btn/addBtn\" [button]");
                game.Do("frames 5");
                // One click of the add button takes the price to 400. The purchase then leaves 2
                // books of 36001 held.
                game.Do("click \"UI Root (2D)(Clone)/BuyGoodsUI/Btn/addBtn\"");
                game.Until("BuyGoodsUI/Value/price\" label=\"400\"");

                // The reply's handler shows the prompt, refreshes the count and closes the dialog.
                game.Do("click \"UI Root (2D)(Clone)/BuyGoodsUI/Btn/BuyBtn\"");
                string ui = game.Until("label=\"购买成功\"");
                Assert.Contains("KengweiLevelUpUI/Goods/RewardGoodsItem_0/Num\" label=\"2\"", ui);
                Assert.DoesNotContain("BuyGoodsUI", ui);
                Assert.Equal(2, game.Server.Data.Info.mGoods.Find(g => g.oriName == "36001").count);
                // 19600 is the gold left after the 400 price.
                Assert.Equal(19600, game.Server.Data.Info.jinbi);
            }
        }

        [Fact]
        public void LevelsTheSecondPlaceWithAnExpBook()
        {
            using (GameRun game = new GameRun())
            {
                OpenLevelUp(game);
                // LeftContainer/2 is the second place, EFJ_PioneerCommander_1 on the server. Its
                // attack of 76 confirms the switch before the book is bought.
                game.Do("click \"UI Root (2D)(Clone)/KengWeiCultivate/LeftContainer/2\"");
                game.Until("KengweiLevelUpUI/Value/curAttackValue\" label=\"76\"");
                game.Do("click " + LevelUp + "Goods/RewardGoodsItem_0\"");
                game.Until("BuyGoodsUI/Btn/BuyBtn\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/BuyGoodsUI/Btn/BuyBtn\"");
                game.Until("label=\"购买成功\"");

                // Clicking the held book now uses it on the selected place.
                game.Do("click " + LevelUp + "Goods/RewardGoodsItem_0\"");
                // The level's update comes first, the exp's after it.
                string ui = game.Until("KengweiLevelUpUI/Value/curExp\" label=\"200\"");
                // After the book the place stands at level 11 with 200 exp. Its attack goes from
                // 76 to 80, and 84 is the next level's value.
                Assert.Contains("KengweiLevelUpUI/Value/curLevelValue\" label=\"LV.11\"", ui);
                Assert.Contains("KengweiLevelUpUI/Value/curAttackValue\" label=\"80\"", ui);
                Assert.Contains("KengweiLevelUpUI/Value/nextAttackValue\" label=\"84\"", ui);
                // The left list's level label is waited for on its own, since it need not have
                // changed when the detail did.
                Assert.Contains("LeftContainer/2/KwLevel\" label=\"Lv.11\"", game.Until("LeftContainer/2/KwLevel\" label=\"Lv.11\""));
                MsgKengWeiInfo second = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_PioneerCommander_1);
                Assert.Equal(11, second.kw_level);
                Assert.Equal(200, second.kw_exp);
            }
        }

        [Fact]
        public void UnlocksTheSecondSealOfTheMainPlace()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("TiShengUI/ScrollView/Table/JinJie/AnNiu\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/JinJie/AnNiu\"");
                // The starting state is the second seal showing HSJY_bai_weijihuo with attack +5.
                // After activation it shows HSJY_bai_jihuo with attack +10.
                string ui = game.Until("JieyinUI/Fuyin/fuyin_2\" sprite=HSJY_bai_weijihuo [button]");
                game.Do("frames 5");
                Assert.Contains("JieyinUI/Attribute/Attack/value\" label=\"+5\"", ui);

                game.Do("click " + Jieyin + "Fuyin/fuyin_2\"");
                game.Do("frames 10");
                game.Do("click " + Jieyin + "GoodsXiangguan/JihuoBtn\"");
                ui = game.Until("JieyinUI/Attribute/Attack/value\" label=\"+10\"");
                Assert.Contains("JieyinUI/Fuyin/fuyin_2\" sprite=HSJY_bai_jihuo [button]", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                // kw_unlock_pos is sorted before the comparison, so only the set {1, 2} matters,
                // not the order the server stored it in.
                Assert.Equal(new[] { 1, 2 }, main.kw_unlock_pos.OrderBy(p => p).ToArray());
            }
        }

        [Fact]
        public void AdvancesTheMainPlaceOnceItsSealsAreOpen()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("TiShengUI/ScrollView/Table/JinJie/AnNiu\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/JinJie/AnNiu\"");
                game.Until("JieyinUI/Fuyin/fuyin_3\" sprite=HSJY_bai_weijihuo [button]");
                game.Do("frames 5");
                // Opens seals 2 and 3 in turn, waiting for each one's HSJY_bai_jihuo sprite before
                // the next.
                foreach (string seal in new[] { "fuyin_2", "fuyin_3" })
                {
                    game.Do("click " + Jieyin + "Fuyin/" + seal + "\"");
                    game.Do("frames 10");
                    game.Do("click " + Jieyin + "GoodsXiangguan/JihuoBtn\"");
                    game.Until("JieyinUI/Fuyin/" + seal + "\" sprite=HSJY_bai_jihuo");
                }

                // The third seal starts the scene; its animation's end sends the advance.
                string ui = game.Until("PlayerLevelUI/dikuang/now/level\" label=\"[7dff01]绿阶[-]\"");
                Assert.Contains("PlayerLevelUI/dikuang/before/level\" label=\"[ffffff]白阶[-]\"", ui);
                // +25 attack and +250 hp are the next values the advancement scene shows.
                Assert.Contains("PlayerLevelUI/AttriValueNext/attackValue\" label=\"+25\"", ui);
                Assert.Contains("PlayerLevelUI/AttriValueNext/hpValue\" label=\"+250\"", ui);
                Assert.Contains("JieyinUI/Fuyin/PinJie\" label=\"[7dff01]绿阶[-]\"", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                // After the advance the main place is at kw_jin_jie_level 2 and its kw_unlock_pos
                // is empty.
                Assert.Equal(2, main.kw_jin_jie_level);
                Assert.Empty(main.kw_unlock_pos);
            }
        }
    }
}
