using Xunit;

namespace Game.Tests
{
    // J39: the hall's friends button: add a recommended player, challenge a friend to a duel,
    // delete a friend.
    public class FriendTests
    {
        const string List = "\"UI Root (2D)(Clone)/FriendSystem/bgFriend/BiaoQianScroll/Table/FriendList";
        const string Menu = "\"UI Root (2D)(Clone)/FriendTouXiangXuanZe/touXiangXuanXiang/";

        [Fact]
        public void AddsAFriendDuelsOneAndDeletesOne()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/KuoChong/Container/HaoYou\"");
                string ui = game.Until("AgreeTable/AddFriendItem(Clone)/Add\" [button]");
                Assert.Contains("FriendList/PlayerCount\" label=\"1 / 1\"", ui);
                Assert.Contains("AddFriendItem(Clone)/Name\" label=\"Ranker\"", ui);

                game.Do("click " + List + "\"");
                game.Do("click \"UI Root (2D)(Clone)/FriendSystem/bgJieJiao/AgreeScrollView/AgreeTable/AddFriendItem(Clone)/Add\"");
                ui = game.Until("FriendList/PlayerCount\" label=\"2 / 2\"");
                Assert.Contains("FriendItem(Clone)/Name\" label=\"Ranker\"", ui);

                // The first row is Friend: its head opens the menu.
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                ui = game.Until(Menu.Substring(1) + "btnQieCuo\" [button]");
                Assert.Contains("touXiangXuanXiang/nameLabel\" label=\"Friend\"", ui);
                game.Do("click " + Menu + "btnQieCuo\"");
                ui = game.Until("QieCuoWaitting/DiBan/CanFight/Label\" label=\"与Friend的切磋即将开始\"");
                Assert.Contains("QieCuoWaitting/DiBan/CanFight/RemindTime\" label=\"00 : 0", ui);

                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                game.Do("frames 5");
                game.Do("click " + Menu + "btnDelete\"");
                ui = game.Until("FriendList/PlayerCount\" label=\"1 / 1\"");
                Assert.DoesNotContain("FriendItem(Clone)/Name\" label=\"Friend\"", ui);
                Assert.Equal("Ranker", Assert.Single(game.Server.Data.Info.friend_data.friends).name);
            }
        }
    }
}
