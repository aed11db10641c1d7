using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J10-J16: a story stage from the campaign's start button, fought in auto mode to the win screen.
    public class BattleTests
    {
        const string Campaign = "\"UI Root (2D)(Clone)/NewZhangJieUI/Right/";
        const string Win = "UI Root (2D)(Clone)/Win/Right/BeiJing/";

        [Fact]
        public void WinsTheFirstStageInAutoMode()
        {
            // The first stage not yet won, so the server has its stars to record; 5 exp short of
            // level 21.
            using (GameRun game = new GameRun(p => { p.Info.FBStar.RemoveAll(s => s.res_id_and_level == 10011); p.Info.cur_exp = 9995; }))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Right/JuQing\"");
                game.Until("NewGuanKaList/Wrap/NewGuanKaItem(Clone)");
                game.Do("frames 5");
                game.Do("click " + Campaign + "GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)\"");
                game.Until("NewGuanKaWuPingItem(Clone)/Icon");
                game.Do("frames 5");
                game.Do("click " + Campaign + "GuanKaXiangXi/Fight\"");

                // The battle screen once loaded: the heroes' heads and the full energy bar.
                game.Until("FeiContainer/Total/Value\" label=\"10/10\"", 1500);
                string ui = game.Until("WuJiang/0/TouXiang\" sprite=TX_ZhaoYun");
                Assert.Contains("WuJiang/0/TouXiang\" sprite=TX_ZhaoYun", ui);
                game.Do("click \"UI Root (2D)(Clone)/PVEBattle/LeftUp/LeftUp/SwitchBattleModel\"");
                Assert.Contains("SwitchBattleModel/Label\" label=\"自动\"", game.Do("ui"));
                // A tap on the commander's head casts his ultimate, which costs 3 of the 10 energy
                // and slides in its banner.
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PVEBattle/RightCenter/RightCenter/WuJiang/0\"");
                game.Do("frames 5");
                ui = game.Do("ui");
                Assert.Contains("FeiContainer/Total/Value\" label=\"7/10\"", ui);
                Assert.Contains("MingJiangXiaoGuo/XianShi_3_20/MJ_13(Clone)/Label\" label=\"七探蛇盘!\"", ui);

                // The bandits' wave, the heroes' skills and the win; the screen counts up last
                // with what the stage's tables pay (RegionDropList.txt, its RewardLibrary.txt row).
                ui = game.Until(Win + "Continue", 3000);
                Assert.Contains(Win + "XinJi/3\" sprite=JS_xing", ui);
                Assert.Contains(Win + "JinBi/Value\" label=\"120\"", ui);
                Assert.Contains(Win + "Exp/Value\" label=\"10\"", ui);
                Assert.Contains(Win + "Win_HuoDe(Clone)/Icon\" sprite=WP_jingtie", ui);

                // The fight took the stage's 6 stamina; its exp made level 21.
                CMsgDetailPlayerInfo info = game.Server.Data.Info;
                Assert.Equal(3, info.FBStar.Single(s => s.res_id_and_level == 10011).star);
                Assert.Equal(74, info.curtili);
                Assert.Equal(20120, info.jinbi);
                Assert.Equal(1, info.mGoods.Single(g => g.oriName == "31002").count);
                Assert.Equal(21, info.level);
                Assert.Equal(5, info.cur_exp);
            }
        }

        [Fact]
        public void LeavingFromThePauseMenuLosesWithoutReward()
        {
            using (GameRun game = new GameRun(p => p.Info.FBStar.RemoveAll(s => s.res_id_and_level == 10011)))
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Right/JuQing\"");
                game.Until("NewGuanKaList/Wrap/NewGuanKaItem(Clone)");
                game.Do("frames 5");
                game.Do("click " + Campaign + "GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)\"");
                game.Until("NewGuanKaWuPingItem(Clone)/Icon");
                game.Do("frames 5");
                game.Do("click " + Campaign + "GuanKaXiangXi/Fight\"");
                game.Until("WuJiang/0/TouXiang\" sprite=TX_ZhaoYun", 1500);

                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/PVEBattle/LeftUp/LeftUp/PauseBtn\"");
                game.Until("Pause/Return\" [button]");
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/Pause/Return\"");
                string ui = game.Until("MsgBox_1/Button2/Background");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]现在退出战斗将判定为失败，确定退出吗？[-]\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");

                // The loss goes to the server (result 0), which answers it and keeps no stars or drops.
                game.Until("NewZhangJieUI/Right/GuanKaXiangXi/Fight", 900);
                CMsgDetailPlayerInfo info = game.Server.Data.Info;
                Assert.DoesNotContain(info.FBStar, s => s.res_id_and_level == 10011);
                Assert.Equal(20000, info.jinbi);
            }
        }
    }
}
