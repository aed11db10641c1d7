using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J25: formation-place (KengWei) training from the hall's growth button: a seal unlocked; all
    // seals of a level unlocked, the advancement scene's animation played out, the place advanced.
    public class KengWeiTests
    {
        const string Jieyin = "\"UI Root (2D)(Clone)/JieyinUI/";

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
                string ui = game.Until("JieyinUI/Fuyin/fuyin_2\" sprite=HSJY_bai_weijihuo [button]");
                game.Do("frames 5");
                Assert.Contains("JieyinUI/Attribute/Attack/value\" label=\"+5\"", ui);

                game.Do("click " + Jieyin + "Fuyin/fuyin_2\"");
                game.Do("frames 10");
                game.Do("click " + Jieyin + "GoodsXiangguan/JihuoBtn\"");
                ui = game.Until("JieyinUI/Attribute/Attack/value\" label=\"+10\"");
                Assert.Contains("JieyinUI/Fuyin/fuyin_2\" sprite=HSJY_bai_jihuo [button]", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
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
                Assert.Contains("PlayerLevelUI/AttriValueNext/attackValue\" label=\"+25\"", ui);
                Assert.Contains("PlayerLevelUI/AttriValueNext/hpValue\" label=\"+250\"", ui);
                Assert.Contains("JieyinUI/Fuyin/PinJie\" label=\"[7dff01]绿阶[-]\"", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                Assert.Equal(2, main.kw_jin_jie_level);
                Assert.Empty(main.kw_unlock_pos);
            }
        }
    }
}
