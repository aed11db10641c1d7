using GameServer;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J38: the system notice scrolls on arrival in the main city; the mini chat bar opens the
    // chat screen, where a world message goes out and comes back on the world and all lists; a
    // guild member's guild message comes back on the guild list; another player's name there
    // opens a whisper with them in the friends screen; a cross-server message costs its price in
    // diamonds, region and team messages come back on their lists; another player's message
    // received in the hall shows in the mini chat bar.
    public class ChatTests
    {
        const string Chat = "\"UI Root (2D)(Clone)/ChatUI/bgLiaoTian/";

        [Fact]
        public void ShowsTheNoticeAndSendsAWorldMessage()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                const string Notice = "XiTongGongGao/beiJing/clip/rongQi/content\" label=\"欢迎来到游戏世界，祝您游戏愉快！\"";
                Assert.Contains(Notice, game.Until(Notice));

                game.Do("click \"UI Root (2D)(Clone)/ChatUI_Mini/beijing1\"");
                game.Until("bgShijieInput/btnFaSong");
                game.Do("frames 5");
                game.Do("type " + Chat + "bgShijieInput/bgShuRuKuang\" 大家好");
                game.Do("click " + Chat + "bgShijieInput/btnFaSong\"");
                string ui = game.Until("bgShiJie/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 大家好\"");
                Assert.Contains("bgShiJie/liaoTianTable/ChatContent(Clone)/PinDaoSprite/PinDaoLabel\" label=\"世界\"", ui);
                Assert.Contains("bgZongHe/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 大家好\"", ui);
                Assert.Contains("bgShijieInput/bgShuRuKuang\" input=\"\"", ui);
            }
        }

        [Fact]
        public void SendsAGuildMessageWhenInAGuild()
        {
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
                record.SenderGUID = 20002;
                game.Server.Relay(record);
                const string Row = "ChatUI_Mini/beijing1/ScrollView/MsgContentTable/1/";
                string ui = game.Until(Row + "TextContent\" label=\"[1eb5fc]【Ranker】[-]: [fdec99]组队吗[-]\"");
                Assert.Contains(Row + "PinDaoSprite/PinDaoLabel\" label=\"世界\"", ui);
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
                record.Level = 45;
                record.Text = "组队吗";
                record.Time = "2026-12-13 10:00:00";
                record.SenderGUID = 20002;
                game.Server.Relay(record);
                game.Until("bgShiJie/liaoTianTable/ChatContent(Clone)/nameLabel");

                game.Do("click " + Chat + "bgShiJie/liaoTianTable/ChatContent(Clone)/nameLabel\"");
                string ui = game.Until("ChatTouXiangXuanZe/touXiangXuanXiang/Table/btnSiliao\" [button]");
                Assert.Contains("touXiangXuanXiang/nameLabel\" label=\"Ranker\"", ui);
                Assert.Contains("touXiangXuanXiang/bgLevel/Label\" label=\"45\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/ChatTouXiangXuanZe/touXiangXuanXiang/Table/btnSiliao\"");
                const string Friends = "\"UI Root (2D)(Clone)/FriendSystem/bgFriend/";
                ui = game.Until("LastConvList/PlayerTable/FriendItem(Clone)/Name\" label=\"Ranker\"");
                Assert.DoesNotContain("ChatUI/bgLiaoTian", ui);
                game.Do("type " + Friends + "ChatInput/bgShuRuKuang\" 好的");
                game.Do("click " + Friends + "ChatInput/btnFaSong\"");
                ui = game.Until("RightPlayerNode/ChatQiPao/TextLabel\" label=\"好的\"");
                Assert.Contains("RightPlayerNode/ChatQiPao/TextLabel\" label=\"好的\"", ui);
                Assert.Contains(game.Server.Data.Info.friend_data.strangers, s => s.name == "Ranker");
            }
        }

        [Fact]
        public void SendsOnTheCrossServerRegionAndTeamChannels()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/ChatUI_Mini/beijing1\"");
                game.Until("bgKuaFuInput/btnFaSong");
                game.Do("click " + Chat + "biaoQian/fKuaFu\"");
                game.Do("type " + Chat + "bgKuaFuInput/bgShuRuKuang\" 跨服好");
                game.Do("click " + Chat + "bgKuaFuInput/btnFaSong\"");
                string ui = game.Until("bgKuaFu/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 跨服好\"");
                Assert.Contains("bgKuaFuInput/btnFaSong/ZuanShiCount\" label=\"10\"", ui);
                Assert.Equal(500 - 10, game.Server.Data.Info.curRMB);

                // The region and team tabs are hidden in the main city (ChatSystem.OnLoadChatTitle);
                // their input rows are shown all the same.
                game.Do("type " + Chat + "bgRegionInput/bgShuRuKuang\" 本区好");
                game.Do("click " + Chat + "bgRegionInput/btnFaSong\"");
                game.Until("bgRegion/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 本区好\"");
                game.Do("type " + Chat + "bgZuDuiInput/bgShuRuKuang\" 队友好");
                game.Do("click " + Chat + "bgZuDuiInput/btnFaSong\"");
                ui = game.Until("bgZuDui/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 队友好\"");
                Assert.Contains("bgZuDui/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 队友好\"", ui);
                Assert.Contains("bgRegion/liaoTianTable/ChatContent(Clone)/labelLiaoTian\" label=\"[1eb5fc]【Hero】[-]: 本区好\"", ui);
            }
        }
    }
}
