using Xunit;

namespace Game.Tests
{
    // J39: the hall's friends button: add a recommended player, challenge a friend to a duel,
    // delete a friend; a friend's details, the blacklist and a whisper with a friend, refused once
    // they are blacklisted.
    public class FriendTests
    {
        /// <summary>
        /// Both path prefixes open with a quote and leave it unclosed, so each use appends the rest
        /// of the path and the closing quote for the click command.
        /// </summary>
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
                // Waiting on the recommended player's Add button also means the screen's buttons
                // are bound before the next click.
                string ui = game.Until("AgreeTable/AddFriendItem(Clone)/Add\" [button]");
                // The player file starts with one friend, Friend, so the counter reads 1 / 1;
                // after the add it must read 2 / 2.
                Assert.Contains("FriendList/PlayerCount\" label=\"1 / 1\"", ui);
                Assert.Contains("AddFriendItem(Clone)/Name\" label=\"Ranker\"", ui);

                // The friend list tab is opened first so the count and rows that the add changes
                // are on screen when the reply comes.
                game.Do("click " + List + "\"");
                game.Do("click \"UI Root (2D)(Clone)/FriendSystem/bgJieJiao/AgreeScrollView/AgreeTable/AddFriendItem(Clone)/Add\"");
                ui = game.Until("FriendList/PlayerCount\" label=\"2 / 2\"");
                Assert.Contains("FriendItem(Clone)/Name\" label=\"Ranker\"", ui);

                // The first row is Friend: its head opens the menu.
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                // Menu.Substring(1) drops the leading quote, because the printed screen lists
                // paths without it; the same holds at every later use.
                ui = game.Until(Menu.Substring(1) + "btnQieCuo\" [button]");
                Assert.Contains("touXiangXuanXiang/nameLabel\" label=\"Friend\"", ui);
                game.Do("click " + Menu + "btnQieCuo\"");
                ui = game.Until("QieCuoWaitting/DiBan/CanFight/Label\" label=\"与Friend的切磋即将开始\"");
                // Only the start of the countdown is matched, so the exact seconds left do not
                // matter.
                Assert.Contains("QieCuoWaitting/DiBan/CanFight/RemindTime\" label=\"00 : 0", ui);

                // Still the first row, Friend, since the added player is listed after; the five
                // frames let the reopened menu bind its buttons before Delete is clicked.
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                game.Do("frames 5");
                game.Do("click " + Menu + "btnDelete\"");
                ui = game.Until("FriendList/PlayerCount\" label=\"1 / 1\"");
                Assert.DoesNotContain("FriendItem(Clone)/Name\" label=\"Friend\"", ui);
                // Assert.Single fails unless exactly one friend is left on the server, and returns
                // that one for the name check.
                Assert.Equal("Ranker", Assert.Single(game.Server.Data.Info.friend_data.friends).name);
            }
        }

        /// <summary>
        /// Ends with the friend list open and Friend's row shown, the state every later test starts
        /// from.
        /// </summary>
        static void OpenFriends(GameRun game)
        {
            game.LogIn();
            game.Do("frames 5");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/KuoChong/Container/HaoYou\"");
            game.Until("AgreeTable/AddFriendItem(Clone)/Add\" [button]");
            game.Do("click " + List + "\"");
            game.Until("PlayerTable/FriendItem(Clone)/Name\" label=\"Friend\"");
        }

        [Fact]
        public void ShowsAFriendsDetails()
        {
            using (GameRun game = new GameRun())
            {
                OpenFriends(game);
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                game.Until(Menu.Substring(1) + "btnInfo\" [button]");
                game.Do("click " + Menu + "btnInfo\"");
                // The details window is filled from the server's reply, so the wait is on the
                // friend's ID rather than on the window opening.
                string ui = game.Until("FriendXiangXiInfo/ID\" label=\"10002\"");
                Assert.Contains("FriendXiangXiInfo/Name\" label=\"Friend\"", ui);
                Assert.Contains("FriendXiangXiInfo/Level\" label=\"18\"", ui);
                Assert.Contains("FriendXiangXiInfo/FightValue\" label=\"3000\"", ui);
                // The first slot of the friend's line-up shows its hero's head.
                Assert.Contains("FriendXiangXiInfo/ZhenRongInfo/1/TouXiang\" sprite=TX_ZhangFei", ui);
            }
        }

        // Blacklisting a friend takes them off the friend list and onto the blacklist; its
        // remove button takes them off again.
        [Fact]
        public void BlacklistsAFriendAndRemovesThem()
        {
            using (GameRun game = new GameRun())
            {
                OpenFriends(game);
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                game.Until(Menu.Substring(1) + "btnBlackList\" [button]");
                game.Do("click " + Menu + "btnBlackList\"");
                string ui = game.Until("BlacklistTable/blackListItem(Clone)/NameText\" label=\"Friend\"");
                // Blacklisting removes the only friend, so the counter drops to 0 / 0.
                Assert.Contains("FriendList/PlayerCount\" label=\"0 / 0\"", ui);
                Assert.DoesNotContain("FriendItem(Clone)/Name\" label=\"Friend\"", ui);
                Assert.Empty(game.Server.Data.Info.friend_data.friends);

                game.Do("click \"UI Root (2D)(Clone)/FriendSystem/bgBlackList/BlackScrollView/BlacklistTable/blackListItem(Clone)/Remove\"");
                // Polls like GameRun.Until but until the row disappears; ui still holds the row
                // from the wait above, so at least one round runs.
                for (int frames = 0; frames < 1800 && ui.Contains("blackListItem(Clone)"); frames += 10)
                {
                    game.Do("frames 10");
                    ui = game.Do("ui");
                }
                Assert.DoesNotContain("blackListItem(Clone)", ui);
                Assert.Empty(game.Server.Data.Info.friend_data.black_list);
            }
        }

        // Choosing a friend's row opens the whisper with them; a sent line shows as the player's bubble.
        [Fact]
        public void WhispersToAFriend()
        {
            using (GameRun game = new GameRun())
            {
                OpenFriends(game);
                // Clicking the row itself, not its head, opens the whisper rather than the menu.
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)\"");
                game.Until("bgFriend/ChatInput/btnFaSong\" [button]");
                game.Do("type \"UI Root (2D)(Clone)/FriendSystem/bgFriend/ChatInput/bgShuRuKuang\" 你好");
                game.Do("click \"UI Root (2D)(Clone)/FriendSystem/bgFriend/ChatInput/btnFaSong\"");
                string ui = game.Until("RightPlayerNode/ChatQiPao/TextLabel\" label=\"你好\"");
                Assert.Contains("ChatTable/PlayerChatNode(Clone)/RightPlayerNode/Name\" label=\"Hero\"", ui);
                // The input box is emptied once the line is sent.
                Assert.Contains("bgFriend/ChatInput/bgShuRuKuang\" input=\"\"", ui);
            }
        }

        // A friend blacklisted while their whisper is open: the next line is refused.
        [Fact]
        public void RefusesAWhisperToABlacklistedPlayer()
        {
            using (GameRun game = new GameRun())
            {
                OpenFriends(game);
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)\"");
                game.Until("bgFriend/ChatInput/btnFaSong\" [button]");
                // The whisper stays open while the head menu blacklists the friend.
                game.Do("click " + List + "/PlayerTable/FriendItem(Clone)/TouXiang\"");
                game.Until(Menu.Substring(1) + "btnBlackList\" [button]");
                game.Do("click " + Menu + "btnBlackList\"");
                // Waiting for the blacklist prompt makes sure the server has answered before the
                // next line is typed.
                game.Until("已将Friend加入黑名单");
                game.Do("type \"UI Root (2D)(Clone)/FriendSystem/bgFriend/ChatInput/bgShuRuKuang\" 你好");
                game.Do("click \"UI Root (2D)(Clone)/FriendSystem/bgFriend/ChatInput/btnFaSong\"");
                string ui = game.Until("对方在你的黑名单中，无法发送消息");
                Assert.Contains("ShortPrompt/2/Label\" label=\"对方在你的黑名单中，无法发送消息\"", ui);
                // The refused line must not appear as a chat bubble.
                Assert.DoesNotContain("ChatQiPao/TextLabel\" label=\"你好\"", ui);
            }
        }
    }
}
