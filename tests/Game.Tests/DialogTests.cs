/*
 * Drives two hall interactions through GameRun, checking both the labels it reports and the server
 * data behind them. In the first test, a player whose diamonds fall short tries a rename and
 * cancels the message box. In the second, an item's tips are opened by pressing its icon and
 * closed by releasing it. Each step waits with Until for a UI path, and the test then checks the
 * text that call returned.
 */
using Xunit;

namespace Game.Tests
{
    // J21: the message box, as the hall's screens use it; an item's tips while its icon is held.
    public class DialogTests
    {
        /// <summary>
        /// Starts with an escaped quote because the root object's name contains spaces. Each
        /// command closes the quote itself after appending the rest of the path.
        /// </summary>
        const string Root = "\"UI Root (2D)(Clone)/";

        [Fact]
        public void AsksToPayWhenTheDiamondsFallShortAndCancels()
        {
            // The setup leaves 50 diamonds and nothing on curRealRMB. The rename's confirm then
            // opens the recharge box instead of sending the name.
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
                // Closing with GuanBi must remove every MsgBox object from the UI dump, not just
                // hide its message.
                Assert.DoesNotContain("MsgBox", game.Do("ui"));
                game.Do("frames 20");
                // The 20 frames give any rename request time to reach the server. The name staying
                // "Hero" proves that cancelling sent nothing.
                Assert.Equal("Hero", game.Server.Data.Name);
            }
        }

        // The campaign's next stage drops iron ore: holding its icon shows the item's tips, lifting
        // the finger hides them.
        [Fact]
        public void ShowsAnItemsTipsWhileItsIconIsHeld()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Until("Right/JuQing\" [button]");
                game.Do("click " + Root + "DaTingUINew/Right/JuQing\"");
                game.Until("WuPing/NewGuanKaWuPingItem(Clone)/Icon\" sprite=WP_tiekuangshi");
                // Targets the second stage entry (#2) in the wrapped list; the tips stay up only
                // between this press and the later release.
                game.Do("press " + Root + "NewZhangJieUI/Right/GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)#2/WuPing/NewGuanKaWuPingItem(Clone)\"");
                string ui = game.Until("WuPingTips/XianShi_5_20/Tooltip/Name\" label=\"铁矿石\"");
                Assert.Contains("Tooltip/Description\" label=\"打造装备的材料\"", ui);
                // Reads 0 because the default player holds none of this item.
                Assert.Contains("Tooltip/NumHave\" label=\"拥有：0\"", ui);

                game.Do("release");
                Assert.DoesNotContain("WuPingTips", game.Do("ui"));
            }
        }
    }
}
