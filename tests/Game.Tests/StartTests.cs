using Xunit;

namespace Game.Tests
{
    // J01, J03, J05: from the Launcher's start to the main city, as a user does it.
    public class StartTests
    {
        const string Login = "\"UI Root (2D)(Clone)/G|u|i|d|e|E|x|c|l|u|d|eLoginWindow/denglujiemian/1_3/";

        [Fact]
        public void LogsInAndReachesTheMainCityWithTheServersPlayer()
        {
            using (GameRun game = new GameRun())
            {
                string ui = game.Until("LoginWindow/denglujiemian/1_3/Submit");
                Assert.Contains("LoginWindow/view/banbeng\" label=\"版本号：1.0.0\"", ui);

                game.Do("type " + Login + "Name\" tester");
                game.Do("type " + Login + "Password\" secret");
                game.Do("click " + Login + "Submit\"");
                ui = game.Until("WanJiaMianBan/NameLabel");

                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"Hero\"", ui);
                Assert.Contains("WanJiaMianBan/DengJi/Label\" label=\"20\"", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"500\"", ui);
                Assert.Contains("Top/Right/JinBi/Value\" label=\"20K\"", ui);
            }
        }
    }
}
