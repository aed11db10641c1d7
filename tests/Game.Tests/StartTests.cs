using Xunit;

namespace Game.Tests
{
    // J01, J03, J05: from the Launcher's start to the main city, as a user does it.
    public class StartTests
    {
        [Fact]
        public void LogsInAndReachesTheMainCityWithTheServersPlayer()
        {
            using (GameRun game = new GameRun())
            {
                Assert.Contains("LoginWindow/view/banbeng\" label=\"版本号：1.0.0\"", game.Until("LoginWindow/denglujiemian/1_3/Submit"));

                string ui = game.LogIn();

                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"Hero\"", ui);
                Assert.Contains("WanJiaMianBan/DengJi/Label\" label=\"20\"", ui);
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"500\"", ui);
                Assert.Contains("Top/Right/JinBi/Value\" label=\"20K\"", ui);
            }
        }
    }
}
