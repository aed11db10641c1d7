using Xunit;

namespace Game.Tests
{
    // J21: the shared tips (held down, gone on release) and the message box, as the hall's screens use them.
    public class DialogTests
    {
        const string Root = "\"UI Root (2D)(Clone)/";

        [Fact]
        public void ShowsACurrencyAndAnItemTipWhileHeld()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Top/Right/LanZuan\" sprite=TY_shuxingkuang [button]");
                game.Do("press " + Root + "Top/Right/LanZuan\"");
                string ui = game.Until("TopTips/XianShi/ToolTip/Description1");
                Assert.Contains("ToolTip/IconKuang/Name\" label=\"[bf2aff]钻石[-]\"", ui);
                Assert.Contains("ToolTip/Description1\" label=\"充值获得的货币\"", ui);
                game.Do("release");
                Assert.DoesNotContain("TopTips", game.Do("ui"));

                game.Do("click " + Root + "DaTingUINew/Right/RiChang\"");
                game.Until("JiangPing/0\" sprite=TY_pinzhikuang05 [button]");
                game.Do("press " + Root + "DailyActivitys/Bottom/JiangPing/0\"");
                ui = game.Until("WuPingTips/XianShi_5_20/Tooltip/Description");
                Assert.Contains("Tooltip/Name\" label=\"[7dff01]强化石[-]\"", ui);
                Assert.Contains("Tooltip/NumHave\" label=\"拥有：5\"", ui);
                Assert.Contains("Tooltip/Description\" label=\"强化装备的材料\"", ui);
                game.Do("release");
                Assert.DoesNotContain("WuPingTips", game.Do("ui"));
            }
        }

        [Fact]
        public void AsksToPayWhenTheDiamondsFallShortAndCancels()
        {
            using (GameRun game = new GameRun(p => { p.Info.curRMB = 50; p.Info.curRealRMB = 0; }))
            {
                game.LogIn();
                game.Until("WanJiaMianBan/IconDiBan\" [button]");
                game.Do("click " + Root + "DaTingUINew/WanJiaMianBan/IconDiBan\"");
                game.Until("YingXiongTuan/DiBan/ModifyNameBtn\" [button]");
                game.Do("click " + Root + "YingXiongTuan/DiBan/ModifyNameBtn\"");
                game.Do("type " + Root + "YingXiongTuan/ChangeNickName/DiBan/NickNameInput\" Hero2");
                game.Do("click " + Root + "YingXiongTuan/ChangeNickName/DiBan/Confirm\"");
                string ui = game.Until("MsgBox_1/Msg\"");
                Assert.Contains("MsgBox_1/Title\" label=\"提示\"", ui);
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]钻石不足，是否前往充值？[-]\"", ui);
                Assert.Contains("MsgBox_1/Button3/Background/Label\" label=\"去充值\"", ui);

                game.Do("click " + Root + "MsgBox_1/GuanBi\"");
                Assert.DoesNotContain("MsgBox", game.Do("ui"));
                game.Do("frames 20");
                Assert.Equal("Hero", game.Server.Data.Name);
            }
        }
    }
}
