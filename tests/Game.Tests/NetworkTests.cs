using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J02: the session with the server, as the user sees it in the main city.
    public class NetworkTests
    {
        const string Wifi = "Top/Right/Wiff\" sprite=";

        // The heartbeat keeps the latency mark green; when the server drops, the game waits, then
        // asks to reconnect; with the server back, the box's "reconnect" closes it and resumes the
        // session where it was (CCMsgReConnect, answered with the player), not at the login screen.
        [Fact]
        public void ReconnectsAfterTheServerDropsAndComesBack()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                Assert.Contains(Wifi + "TY_wifi01", game.Until(Wifi + "TY_wifi01"));

                game.Server.Stop();
                string ui = game.Until("网络连接超时");
                Assert.Contains(Wifi + "TY_wifi03", ui);
                Assert.Contains("WaittingParticle/BeiJing\" sprite=TY_zhezhao", ui);
                Assert.Contains("Button1/Background/Label\" label=\"重新连接\"", ui);

                // The box is named MsgBox_N, N counting the boxes shown so far.
                string box = Regex.Match(ui, @"UI Root \(2D\)\(Clone\)/MsgBox_\d+/").Value;
                game.Server.Start();
                game.Do("click \"" + box + "Button1/Background\"");
                Assert.DoesNotContain(box, game.Do("ui"));
                ui = game.Until(Wifi + "TY_wifi01");

                Assert.Contains(Wifi + "TY_wifi01", ui);
                Assert.DoesNotContain("网络连接超时", ui);
                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"Hero\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
