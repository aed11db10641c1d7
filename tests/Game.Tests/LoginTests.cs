using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J03: the login screen's own parts.
    public class LoginTests
    {
        const string Window = "\"UI Root (2D)(Clone)/G|u|i|d|e|E|x|c|l|u|d|eLoginWindow/";

        // The screen's own check: without an account it says so and connects nowhere.
        [Fact]
        public void RefusesAnEmptyAccount()
        {
            using (GameRun game = new GameRun())
            {
                game.Until("LoginWindow/denglujiemian/1_3/Submit");
                game.Do("type " + GameRun.LoginWindow + "Password\" secret");
                game.Do("click " + GameRun.LoginWindow + "Submit\"");
                game.Do("frames 30");

                Assert.Contains("1_3/Error\" label=\"name is nil\"", game.Do("ui"));
                Assert.DoesNotContain("CreateOneClient", game.Log);
            }
        }

        // An account marked for an activation code is asked for one before it enters. The code is
        // the account's check and stays in force: a code of the right length (12) is refused with
        // the client's invalid-code text, and the code screen stays.
        [Fact]
        public void RefusesTheActivationCodeOfAMarkedAccount()
        {
            using (GameRun game = new GameRun(player => player.NeedsActivationCode = true))
            {
                game.Until("LoginWindow/denglujiemian/1_3/Submit");
                game.Do("type " + GameRun.LoginWindow + "Name\" tester");
                game.Do("type " + GameRun.LoginWindow + "Password\" secret");
                game.Do("click " + GameRun.LoginWindow + "Submit\"");
                game.Until("JiHuoMa/XianShi/queDing\" [button]");
                game.Do("type \"UI Root (2D)(Clone)/JiHuoMa/XianShi/LiBaoInput\" ABCD1234EFGH");
                game.Do("click \"UI Root (2D)(Clone)/JiHuoMa/XianShi/queDing\"");

                string ui = game.Until("/Label\" label=\"激活码无效\"");
                Assert.Matches("ShortPrompt/\\d+/Label\" label=\"激活码无效\"", ui);
                Assert.Contains("JiHuoMa/XianShi/queDing", ui);
                Assert.DoesNotContain("WanJiaMianBan", ui);
            }
        }

        // The language list opens from its button and closes on the choice, which the key shows.
        [Fact]
        public void ChoosesTheLanguageFromItsList()
        {
            using (GameRun game = new GameRun())
            {
                game.Until("LoginWindow/denglujiemian/1_3/Submit");
                game.Do("click " + Window + "Language\"");
                string ui = game.Do("ui");
                Assert.Contains("Table/Simple/Label\" label=\"简体中文\"", ui);
                Assert.Contains("Table/Tradition/Label\" label=\"繁體中文\"", ui);

                game.Do("click " + Window + "LanguagePanel/BackGround/Scroll View/Table/Simple\"");
                ui = game.Do("ui");
                Assert.DoesNotContain("LanguagePanel", ui);
                Assert.Contains("Language/LanguageKey\" label=\"简体中文\"", ui);
            }
        }

        // With choice_server_login on, the window shows the update notice and, on the server
        // choice, the server list, both fetched from the stand-in's web side; the picked server is
        // the one logged in to.
        [Fact]
        public void ShowsTheNoticeAndLogsInToTheChosenServer()
        {
            using (GameRun game = new GameRun(changeGameTxt: gameTxt => gameTxt.Replace("choice_server_login=false", "choice_server_login=true")))
            {
                Assert.Contains("GengXingGongGao/XianShi_5_20/Scroll View/Table/LeiRong\" label=\"本次更新内容", game.Until("LeiRong\" label=\"本次更新内容"));
                game.Do("click " + Window + "denglujiemian/1_3/ServerChoice\"");
                game.Until("LoginChoiceServerUI/XianShi_5_20/ScrollView/Wrap/0/1");
                game.Do("click \"UI Root (2D)(Clone)/LoginChoiceServerUI/XianShi_5_20/ScrollView/Wrap/0/1\"");
                string ui = game.Until("ServerChoice/ServerText\" label=\"1区 一服\"");
                Assert.Contains("ServerChoice/ServerText\" label=\"1区 一服\"", ui);
                Assert.DoesNotContain("LoginChoiceServerUI", ui);

                Assert.Contains("WanJiaMianBan/NameLabel", game.LogIn());
            }
        }
    }
}
