using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J26: a formation place's equipment from the hall's equipment button: a piece reinforced.
    public class EquipmentTests
    {
        const string Equipment = "\"UI Root (2D)(Clone)/KengweiEquipmentUI/";

        [Fact]
        public void ReinforcesTheMainPlacesWeapon()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/YangCheng\"");
                string ui = game.Until("EqipmentQiangHua/JiaGu/JiaGuButton\" [button]");
                // Buttons are bound two frames after a screen shows.
                game.Do("frames 5");
                Assert.Contains("EquipMentUI/equipment_1/DengJi\" label=\"LV.0\"", ui);
                Assert.Contains("EqipmentQiangHua/ShuXing1/ShuZhi\" label=\"+ 20\"", ui);
                Assert.Contains("JiaGu/Tables/1/CaiLiaoSumAndNeed\" label=\"5/2\"", ui);

                game.Do("click " + Equipment + "SwitchUI/Node/EqipmentQiangHua/JiaGu/JiaGuButton\"");
                ui = game.Until("EquipMentUI/equipment_1/DengJi\" label=\"LV.1\"");
                Assert.Contains("EqipmentQiangHua/ShuXing1/ShuZhi\" label=\"+ 30\"", ui);
                // The next stage asks for a third stone and an advancement stone.
                Assert.Contains("JiaGu/Tables/1/CaiLiaoSumAndNeed\" label=\"3/3\"", ui);
                MsgKengWeiInfo main = game.Server.Data.Info.keng_wei_list.Single(k => k.kw_type == eFormationJob.EFJ_MainCommander);
                Assert.Equal(1, main.kw_equipment_list.Single(e => e.equipment_type == EEquipmentType.E_ET_WEAPON).reinforce_level);
                Assert.Equal(19000, game.Server.Data.Info.jinbi);
            }
        }
    }
}
