/*
 * Drives the player panel through GameRun: each test logs in and opens the panel with OpenPanel,
 * then types into and clicks UI paths and checks both the dumped UI text and the server's saved
 * data under game.Server.Data. The setup a test needs (a used gift code, other diamond counts) is
 * placed before OpenPanel, either through the GameRun constructor's callback or directly on
 * game.Server.Data. Each step that changes the panel is followed by Until on a label the change
 * produces, and only then are the server's fields read.
 */
using Xunit;

namespace Game.Tests
{
    // J07: the player panel, opened from the hall's head: rename, look, gift code (a head frame).
    public class ProfileTests
    {
        /// <summary>
        /// Both prefixes open a quote but never close it; each use appends the rest of the path and
        /// the closing quote, so every Do command gets one quoted path.
        /// </summary>
        const string Hall = "\"UI Root (2D)(Clone)/DaTingUINew/";
        const string Panel = "\"UI Root (2D)(Clone)/YingXiongTuan/";

        /// <summary>
        /// Waits for the head icon to be listed as a button before clicking it. Returns the dump
        /// taken once the rename button shows, the point at which the panel counts as open for the
        /// callers.
        /// </summary>
        static string OpenPanel(GameRun game)
        {
            game.LogIn();
            game.Until("WanJiaMianBan/IconDiBan\" [button]");
            game.Do("click " + Hall + "WanJiaMianBan/IconDiBan\"");
            return game.Until("YingXiongTuan/DiBan/ModifyNameBtn\" [button]");
        }

        [Fact]
        public void RenamesChangesLookAndRedeemsAGiftCodeFromThePlayerPanel()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenPanel(game);
                Assert.Contains("YingXiongTuan/DiBan/Name\" label=\"Hero\"", ui);
                Assert.Contains("YingXiongTuan/DiBan/GongHuiName\" label=\"暂无公会\"", ui);
                Assert.Contains("YingXiongTuan/JingYanTiao/Value\" label=\"150 / 10000\"", ui);

                game.Do("click " + Panel + "DiBan/ModifyNameBtn\"");
                game.Do("type " + Panel + "ChangeNickName/DiBan/NickNameInput\" Hero2");
                game.Do("click " + Panel + "ChangeNickName/DiBan/Confirm\"");
                ui = game.Until("WanJiaMianBan/NameLabel\" label=\"Hero2\"");
                Assert.Contains("YingXiongTuan/DiBan/Name\" label=\"Hero2\"", ui);
                // Blue diamonds read 400 here, while PaymentTests sees 500 at login for the
                // default player, so the rename took 100 of them, the same price the last test's
                // box shows.
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"400\"", ui);
                Assert.Equal("Hero2", game.Server.Data.Name);

                // The code field is typed into without a click first. The code gives head frame 2,
                // which the server holds only after the client reports it.
                game.Do("type " + Panel + "DuiHuanMa/Label\" WELCOME2026");
                game.Do("click " + Panel + "DuiHuanMa/QueDing\"");
                Assert.Contains("label=\"兑换成功\"", game.Until("兑换成功"));
                Assert.Contains("WanJiaMianBan/VipIcon\" sprite=TX_kuang_xinshou", game.Until("TX_kuang_xinshou"));
                // The client puts the new frame on before it tells the server.
                game.Do("frames 30");
                Assert.Equal(2, game.Server.Data.Info.curtouxiangkuangid);

                // Picking look 102 closes the whole panel, so the next dump holds no YingXiongTuan
                // path, and the server's ResId follows the pick.
                game.Do("click " + Panel + "DiBan/GeXingHua\"");
                game.Until("Table/102\" sprite=TX_HuangZhong [button]");
                game.Do("click " + Panel + "GeXingHua/DiBan/Scroll View/Table/102\"");
                ui = game.Until("WanJiaMianBan/IconDiBan/Icon\" sprite=TX_HuangZhong");
                Assert.DoesNotContain("YingXiongTuan/", ui);
                Assert.Equal(102, game.Server.Data.ResId);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // The panel's own checks stop a rename before it is sent; a used code is refused.
        [Fact]
        public void RefusesARenameThePanelRejectsAndAUsedGiftCode()
        {
            using (GameRun game = new GameRun())
            {
                // The code typed later is expected to be the first stored one; marking it used
                // before login sends the redemption down the refused branch.
                game.Server.Data.GiftCodes[0].Used = true;
                OpenPanel(game);
                game.Do("click " + Panel + "DiBan/ModifyNameBtn\"");
                // The current name trips the same-name check. The second try types 16 letters, one
                // more than the 15 the message allows.
                game.Do("type " + Panel + "ChangeNickName/DiBan/NickNameInput\" Hero");
                game.Do("click " + Panel + "ChangeNickName/DiBan/Confirm\"");
                Assert.Contains("label=\"新名字与当前名字相同\"", game.Until("新名字与当前名字相同"));
                game.Do("type " + Panel + "ChangeNickName/DiBan/NickNameInput\" ABCDEFGHIJKLMNOP");
                game.Do("click " + Panel + "ChangeNickName/DiBan/Confirm\"");
                Assert.Contains("label=\"名字不能超过15个字\"", game.Until("名字不能超过15个字"));

                game.Do("type " + Panel + "DuiHuanMa/Label\" WELCOME2026");
                game.Do("click " + Panel + "DuiHuanMa/QueDing\"");
                Assert.Contains("label=\"兑换码已被使用\"", game.Until("兑换码已被使用"));
                // Neither refused request reached the server: the name stays Hero and the frame
                // stays 0, not the 2 the good code gives.
                Assert.Equal("Hero", game.Server.Data.Name);
                Assert.Equal(0, game.Server.Data.Info.curtouxiangkuangid);
            }
        }

        // A code worth three levels: the level-up popup, then the feature opened at 21 (the hall's
        // next-feature hint), one after the other.
        [Fact]
        public void LevelsUpFromAGiftCodeAndShowsTheOpenedFeatureAfterIt()
        {
            using (GameRun game = new GameRun())
            {
                OpenPanel(game);
                // This code takes the player from level 20 to 23; the server's cur_exp is then
                // 350, against the 150 the panel showed before.
                game.Do("type " + Panel + "DuiHuanMa/Label\" LEVELUP2026");
                game.Do("click " + Panel + "DuiHuanMa/QueDing\"");
                string ui = game.Until("NewLevelUp/Btn_Ok\" sprite=TY_anniu [button]");
                Assert.Contains("NewLevelUp/Tween/LevelBefore\" label=\"20\"", ui);
                Assert.Contains("NewLevelUp/Tween/LevelNow\" label=\"23\"", ui);
                Assert.Contains("WanJiaMianBan/DengJi/Label\" label=\"23\"", ui);
                // The opened-feature popup must not show while the level-up popup is up; it only
                // follows the click on Btn_Ok.
                Assert.DoesNotContain("OpenGamePlayUI", ui);
                Assert.Equal(350, game.Server.Data.Info.cur_exp);

                game.Do("click \"UI Root (2D)(Clone)/NewLevelUp/Btn_Ok\"");
                ui = game.Until("OpenGamePlayUI/LookBtn\" [button]");
                Assert.DoesNotContain("NewLevelUp", ui);
                Assert.Contains("OpenGamePlayUI/Name\" label=\"跨服战场\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/OpenGamePlayUI/LookBtn\"");
                // The dump is taken at once, with no Until, and must already lack the feature
                // popup.
                Assert.DoesNotContain("OpenGamePlayUI", game.Do("ui"));
            }
        }

        // Short of blue diamonds but not of both: the panel asks first, the rename then spends the
        // blue ones and the red ones for the rest.
        [Fact]
        public void AsksBeforeRedDiamondsMakeUpARenamesPrice()
        {
            // Blue 50 and red 100 against a price of 100: blue alone is 50 short, blue and red
            // together cover it, so the panel asks before it spends.
            using (GameRun game = new GameRun(p => { p.Info.curRMB = 50; p.Info.curRealRMB = 100; }))
            {
                OpenPanel(game);
                game.Do("click " + Panel + "DiBan/ModifyNameBtn\"");
                game.Do("type " + Panel + "ChangeNickName/DiBan/NickNameInput\" Hero2");
                game.Do("click " + Panel + "ChangeNickName/DiBan/Confirm\"");
                // The box is MsgBox_1 because it is the first box of this run; its Button2
                // confirms.
                string ui = game.Until("MsgBox_1/RdMsg2\"");
                Assert.Contains("MsgBox_1/BdMsg1\" label=\"需要花费100钻石\"", ui);
                Assert.Contains("MsgBox_1/RdMsg2\" label=\"蓝钻不足，其中50将使用红钻\"", ui);
                Assert.Equal("Hero", game.Server.Data.Name);

                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                ui = game.Until("WanJiaMianBan/NameLabel\" label=\"Hero2\"");
                // After confirming, blue goes 50 - 50 = 0 and red covers the other 50, going 100 -
                // 50 = 50.
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"0\"", ui);
                Assert.Contains("Top/Right/HongZuan/Value\" label=\"50\"", ui);
            }
        }
    }
}
