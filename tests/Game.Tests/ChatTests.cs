/*
 * Drives a running client through its chat screens with text commands such as click, type and
 * frames. Until waits for text in the UI dump and returns that dump, and the tests assert on it
 * and on the fake server's player data. Each test owns a GameRun in a using block, so it is
 * disposed when the test ends. Other players' messages are pushed to the client as
 * CChatRecordToCli records through game.Server.Relay. The room tests reach their room through
 * EnterDailyMode, and they send on each channel through Send, which builds every path from the
 * Chat prefix.
 */
using GameServer;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J38: the system notice scrolls on arrival in the main city; the mini chat bar opens the
    // chat screen, where a world message goes out and comes back on the world list and, under the
    // combined tab, the all list; a guild member's guild message comes back on the guild list;
    // another player's name there opens a whisper with them in the friends screen; in a team
    // dungeon's room a cross-server message costs its price in diamonds and the team tab shows,
    // and a wild map's room opens on the region tab; another player's message received in the
    // hall shows in the mini chat bar.
    public class ChatTests
    {
        /// <summary>
        /// Opens with an escaped quote and ends on a slash, so each use appends a relative path and
        /// must close the quote with "\"" to give click "…/path".
        /// </summary>
        const string Chat = "\"UI Root (2D)(Clone)/ChatUI/bgLiaoTian/";

        [Fact]
        public void ShowsTheNoticeAndSendsAWorldMessage()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                // The pattern ends after the label's closing quote, so it matches the whole notice
                // text, not a prefix of it.
                const string Notice = "XiTongGongGao/beiJing/clip/rongQi/content\" label=\"欢迎来到游戏世界，祝您游戏愉快！\"";
                Assert.Contains(Notice, game.Until(Notice));

                // In the hall the mini bar's node is beijing1; in the rooms further down it is
                // beijing.
                game.Do("click \"UI Root (2D)(Clone)/ChatUI_Mini/beijing1\"");
                game.Until("bgShijieInput/btnFaSong");
                game.Do("frames 5");
                game.Do("type " + Chat + "bgShijieInput/bgShuRuKuang\" 大家好");
                game.Do("click " + Chat + "bgShijieInput/btnFaSong\"");
                // A player's own line is coloured only around the name, e.g. Hero and 大家好 give
                // "[1eb5fc]【Hero】[-]: 大家好", with the text left plain.
                string ui = game.Until("bgShiJie/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 大家好\"");
                Assert.Contains("bgShiJie/liaoTianTable/ChatContent(Clone)/PinDaoSprite/PinDaoLabel\" label=\"世界\"", ui);
                // An empty input value shows the input box was cleared after sending.
                Assert.Contains("bgShijieInput/bgShuRuKuang\" input=\"\"", ui);
                // The region and team tabs are absent in the main city; the room tests below
                // expect them.
                Assert.DoesNotContain("biaoQian/dRegion", ui);
                Assert.DoesNotContain("biaoQian/eZuDui", ui);

                game.Do("click " + Chat + "biaoQian/aZongHe\"");
                ui = game.Until("bgZongHe/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 大家好\"");
                // The combined tab shows the message without the world channel's input row.
                Assert.DoesNotContain("bgShijieInput", ui);
            }
        }

        [Fact]
        public void SendsAGuildMessageWhenInAGuild()
        {
            // Puts the player in a guild by copying the first guild's name into the player's info,
            // so Unions must hold at least one entry.
            using (GameRun game = new GameRun(player => player.Info.UnionName = player.Unions[0].Detail.Name))
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/ChatUI_Mini/beijing1\"");
                game.Until("bgGongHuiInput/btnFaSong");
                game.Do("click " + Chat + "biaoQian/cGongHui\"");
                game.Do("type " + Chat + "bgGongHuiInput/bgShuRuKuang\" 今晚打副本");
                game.Do("click " + Chat + "bgGongHuiInput/btnFaSong\"");
                string ui = game.Until("bgGongHui/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 今晚打副本\"");
                Assert.Contains("biaoQian/cGongHui\" toggle=on", ui);
                // No row on the world list shows that the guild message stayed on its own channel.
                Assert.DoesNotContain("bgShiJie/liaoTianTable/ChatContent(Clone)", ui);
                Assert.Contains("bgGongHuiInput/bgShuRuKuang\" input=\"\"", ui);
            }
        }

        [Fact]
        public void PreviewsAReceivedMessageInTheHallsChatBar()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                CChatRecordToCli record = new CChatRecordToCli();
                record.Type = EChatType.ECT_WORLD;
                record.Name = "Ranker";
                record.Text = "组队吗";
                // A sender other than the logged-in player, so the preview treats it as a received
                // message.
                record.SenderGUID = 20002;
                game.Server.Relay(record);
                const string Row = "ChatUI_Mini/beijing1/ScrollView/MsgContentTable/1/";
                // Unlike a player's own line, a received line also wraps its text in [fdec99]…[-].
                string ui = game.Until(Row + "TextContent\" label=\"[1eb5fc]【Ranker】[-]: [fdec99]组队吗[-]\"");
                Assert.Contains(Row + "PinDaoSprite/PinDaoLabel\" label=\"世界\"", ui);
                // The client's log must hold no exception raised while handling the relayed
                // record.
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        [Fact]
        public void WhispersToAPlayerFromTheirMessage()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/ChatUI_Mini/beijing1\"");
                game.Until("bgShijieInput/btnFaSong");
                CChatRecordToCli record = new CChatRecordToCli();
                record.Type = EChatType.ECT_WORLD;
                record.Name = "Ranker";
                record.ResId = 102;
                // The level is shown again on the avatar popup further down.
                record.Level = 45;
                record.Text = "组队吗";
                record.Time = "2026-12-13 10:00:00";
                record.SenderGUID = 20002;
                game.Server.Relay(record);
                // Waits for the row before clicking its name, since the click needs the node to
                // exist.
                game.Until("bgShiJie/liaoTianTable/ChatContent(Clone)/nameLabel");

                game.Do("click " + Chat + "bgShiJie/liaoTianTable/ChatContent(Clone)/nameLabel\"");
                string ui = game.Until("ChatTouXiangXuanZe/touXiangXuanXiang/Table/btnSiliao\" [button]");
                Assert.Contains("touXiangXuanXiang/nameLabel\" label=\"Ranker\"", ui);
                Assert.Contains("touXiangXuanXiang/bgLevel/Label\" label=\"45\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/ChatTouXiangXuanZe/touXiangXuanXiang/Table/btnSiliao\"");
                const string Friends = "\"UI Root (2D)(Clone)/FriendSystem/bgFriend/";
                ui = game.Until("LastConvList/PlayerTable/FriendItem(Clone)/Name\" label=\"Ranker\"");
                // The whisper replaces the chat screen with the friends screen.
                Assert.DoesNotContain("ChatUI/bgLiaoTian", ui);
                game.Do("type " + Friends + "ChatInput/bgShuRuKuang\" 好的");
                game.Do("click " + Friends + "ChatInput/btnFaSong\"");
                ui = game.Until("RightPlayerNode/ChatQiPao/TextLabel\" label=\"好的\"");
                Assert.Contains("RightPlayerNode/ChatQiPao/TextLabel\" label=\"好的\"", ui);
                // The server's data now lists Ranker among the strangers, so the whisper reached
                // the server.
                Assert.Contains(game.Server.Data.Info.friend_data.strangers, s => s.name == "Ranker");
            }
        }

        [Fact]
        public void SendsOnTheCrossServerAndTeamChannelsInATeamDungeonRoom()
        {
            using (GameRun game = new GameRun())
            {
                // Tab 3 is the team dungeons, and EnterDailyMode logs in itself, so this test
                // never calls LogIn.
                EnterDailyMode(game, 3, "ZDFBListItem(Clone)/1/Enter");
                game.Do("click " + Root + "ZuDuiList/ScrollViewList/Wrap/ZDFBListItem(Clone)/1/Enter\"");
                game.Until("TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ");
                game.Do("frames 5");
                game.Do("click " + Root + "TuiDuiFBDaTing/RightCenter/LeiRong/CJFJ\"");
                game.Until("ZDFBFangJian/Player2/DianJiYaoQing");
                game.Do("click " + Root + "ChatUI_Mini/beijing\"");
                game.Until("biaoQian/eZuDui");

                string ui = Send(game, "fKuaFu", "KuaFu", "跨服好");
                // The cross-server send button shows its price of 10 diamonds.
                Assert.Contains("bgKuaFuInput/btnFaSong/ZuanShiCount\" label=\"10\"", ui);
                // The player's diamonds drop from 500 to 490, the price shown on the button.
                Assert.Equal(500 - 10, game.Server.Data.Info.curRMB);
                ui = Send(game, "eZuDui", "ZuDui", "队友好");
                // After a team message, the cross-server input row is hidden.
                Assert.DoesNotContain("bgKuaFuInput", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        [Fact]
        public void SendsOnTheRegionChannelInAWildMapRoom()
        {
            using (GameRun game = new GameRun())
            {
                EnterDailyMode(game, 4, "YWFJListItem(Clone)/1/JiaRu");
                // Joins the first room listed under the wild map's first scene.
                game.Do("click " + Root + "YWMainUI/ScrollViewList1/Wrap(Clone)/YWFJListItem(Clone)#1/1/JiaRu\"");
                game.Until("YWBattle/RightUP/RightUP/Name/Label");
                game.Do("click " + Root + "ChatUI_Mini/beijing\"");
                // A wild map's room opens the chat on the region tab and shows no team tab.
                Assert.DoesNotContain("biaoQian/eZuDui", game.Until("biaoQian/dRegion\" toggle=on"));

                Send(game, "dRegion", "Region", "本区好");
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        const string Root = "\"UI Root (2D)(Clone)/";

        // The hall's daily activities, the mode's tab and its enter button, until the mode's
        // list shows the entry.
        static void EnterDailyMode(GameRun game, int tab, string entry)
        {
            // EnterMode does the login and opens the chosen tab's mode.
            DailyModesTests.EnterMode(game, tab);
            game.Until(entry);
            game.Do("frames 5");
        }

        // Picks a channel's tab, sends the text from its input row and returns the screen with
        // the text on its list.
        static string Send(GameRun game, string tab, string channel, string text)
        {
            game.Do("click " + Chat + "biaoQian/" + tab + "\"");
            game.Do("type " + Chat + "bg" + channel + "Input/bgShuRuKuang\" " + text);
            game.Do("click " + Chat + "bg" + channel + "Input/btnFaSong\"");
            // The tab and the channel name differ, e.g. tab fKuaFu with channel KuaFu sends from
            // bgKuaFuInput and waits on the bgKuaFu list.
            return game.Until("bg" + channel + "/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: " + text + "\"");
        }
    }
}
