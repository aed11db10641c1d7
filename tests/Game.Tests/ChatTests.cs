using GameServer;
using Xunit;

namespace Game.Tests
{
    // J38: the system notice scrolls on arrival in the main city; the mini chat bar opens the
    // chat screen, where a world message goes out and comes back on the world and all lists; a
    // guild member's guild message comes back on the guild list.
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
    }
}
