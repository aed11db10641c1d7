using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J04: a player without a role makes one on the way in.
    public class RoleTests
    {
        const string Role = "\"UI Root (2D)(Clone)/RoleCreate/Node/DiBanBottom/";

        // The server asks for a role (1301); the random-name button fills the name from the name
        // list; the typed name is the one created; after the graphics choice the main city shows it.
        [Fact]
        public void CreatesTheRoleWithTheTypedNameAndEntersTheMainCity()
        {
            using (GameRun game = new GameRun(player => player.Name = ""))
            {
                game.Until("LoginWindow/denglujiemian/1_3/Submit");
                game.Do("type " + GameRun.LoginWindow + "Name\" newcomer");
                game.Do("type " + GameRun.LoginWindow + "Password\" secret");
                game.Do("click " + GameRun.LoginWindow + "Submit\"");
                game.Until("RoleCreate/Node/DiBanBottom/Submit");

                game.Do("click " + Role + "Name/randomName\"");
                Assert.Matches(new Regex("DiBanBottom/Name\" input=\"[^\"]+\""), game.Do("ui"));

                game.Do("type " + Role + "Name\" 林风");
                game.Do("click " + Role + "Submit\"");
                game.Until("HuaZhiXuanZeUI/Confirm");
                game.Do("click \"UI Root (2D)(Clone)/HuaZhiXuanZeUI/Confirm\"");
                string ui = game.Until("WanJiaMianBan/NameLabel");

                Assert.Contains("WanJiaMianBan/NameLabel\" label=\"林风\"", ui);
                Assert.Equal("林风", game.Server.Data.Name);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
