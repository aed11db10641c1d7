/*
 * Drives the running game through GameRun's text commands to check the hero screens and the server
 * data behind them. Each test starts a fresh GameRun that is disposed at the end, logs in and
 * opens Zhang Fei's detail through OpenZhangFei. It then clicks controls by UI path, waits with
 * Until for a label and asserts on the UI text Until returns. The effect of every action is
 * checked both on screen and in game.Server.Data.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // J22, J23: the heroes from the hall's hero button: the collection, a hero's details and
    // comments, and star-up.
    public class HeroTests
    {
        /// <summary>
        /// Path prefix of the hero list's items: an index and a closing quote are appended, so List
        /// + "0\"" clicks the first hero.
        /// </summary>
        const string List = "\"UI Root (2D)(Clone)/WuJiangRongQi/ScrollViewYinXiongList/Wrap/NewHreoListItem(Clone)/";
        const string Detail = "\"UI Root (2D)(Clone)/HeroXiangXi/";

        // Zhang Fei (103) leads the collection: in the line-up, 1 star, 15 of the 10 cards the
        // next star takes.
        static string OpenZhangFei(GameRun game)
        {
            game.LogIn();
            game.Until("ZuDangPanel/Down/PaiKu\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/PaiKu\"");
            // Waiting for the fifth item (index 4) makes sure the list is filled before items 0
            // and 2 are checked in the text returned here.
            string ui = game.Until("NewHreoListItem(Clone)/4/Name\" label=\"圆神宁\"");
            Assert.Contains("NewHreoListItem(Clone)/0/Name\" label=\"张飞\"", ui);
            // 15/10 means 15 cards held against the 10 the next star needs. The star-up and
            // exchange tests below count from these figures.
            Assert.Contains("NewHreoListItem(Clone)/0/CardNum\" label=\"15/10\"", ui);
            Assert.Contains("NewHreoListItem(Clone)/2/StarNum\" label=\"3\"", ui);
            game.Do("frames 5");
            game.Do("click " + List + "0\"");
            // Returns the detail screen's UI once the star-up gold need of 1000 shows, so callers
            // can assert on it directly.
            return game.Until("HeroXiangXi/RightUp/UpStarGoldNeed\" label=\"1000\"");
        }

        [Fact]
        public void BrowsesHeroesAndPicksAComment()
        {
            using (GameRun game = new GameRun())
            {
                string ui = OpenZhangFei(game);
                Assert.Contains("LeftButtom/WuJiangName\" label=\"[1eb5fc]张飞[-]\"", ui);
                Assert.Contains("RightUp/DingWei/Value\" label=\"防御型\"", ui);
                Assert.Contains("RightUp/ManLi/Value\" label=\"10[00ff00]+1[-]\"", ui);
                // Opens the skill tab, then the fourth skill's icon. The log check below fails the
                // test if the client reported it could not find the skill.
                game.Do("click " + Detail + "XuanXiang/Skill\"");
                game.Do("click " + Detail + "JiNeng/3/Icon\"");
                Assert.Contains("ZhuDong/Star2/SkillMiaoshu\" label=\"横矛伤害提升20%\"", game.Until("ZhuDong/Star2/SkillMiaoshu"));
                Assert.DoesNotContain("Can not find the skill", game.Log);

                game.Do("frames 5");
                game.Do("click " + Detail + "XuanXiang/HeroDiscuss\"");
                ui = game.Until("HeroDiscussUI/Node/8/Num");
                // Its close button is bound two frames after it shows.
                game.Do("frames 5");
                Assert.Contains("HeroDiscussUI/Words/Label\" label=\"燕人张翼德在此！\"", ui);
                Assert.Contains("Node/1/Discuss\" label=\"最强前排\"", ui);
                Assert.Contains("Node/1/Num\" label=\"(12)\"", ui);

                // The screen shows (1) for comment 2 right after the click, while the server's
                // count is checked only after the window is closed.
                game.Do("click \"UI Root (2D)(Clone)/HeroDiscussUI/Node/2\"");
                Assert.Contains("Node/2/Num\" label=\"(1)\"", game.Do("ui"));
                game.Do("click \"UI Root (2D)(Clone)/HeroDiscussUI/CloseBtn\"");
                // The server adds the count and raises it on its own thread: wait for both.
                bool counted = false;
                // Polls up to 200 times, 5 frames each, and stops once the server's list holds
                // wujiang 103, comment 2 with count 1. ToArray copies the list first, so the
                // search does not walk it while the server thread changes it.
                for (int i = 0; i < 200 && !counted; i++)
                {
                    game.Do("frames 5");
                    counted = game.Server.Data.HeroComments.comment.ToArray().Any(c => c.wujiangid == 103 && c.commentid == 2 && c.count == 1);
                }
                Assert.True(counted);
            }
        }

        [Fact]
        public void RaisesAStarWithCardsAndGold()
        {
            using (GameRun game = new GameRun())
            {
                OpenZhangFei(game);
                game.Do("frames 5");
                game.Do("click " + Detail + "RightUp/UpStarButton\"");
                string ui = game.Until("StarUpSuccess/ShuxingMianban/MinRui/ShuXing");
                // ManLi goes from 10 to 11, the +1 the detail screen showed before the star-up.
                Assert.Contains("StarUpSuccess/ShuxingMianban/ManLi\" label=\"蛮力：10\"", ui);
                Assert.Contains("StarUpSuccess/ShuxingMianban/ManLi/ShuXing\" label=\"[00ff00]11\"", ui);
                // 15 cards less the 10 spent leaves 5, and 20 is what the following star needs.
                Assert.Contains("HeroXiangXi/RightUp/CardNum\" label=\"5/20\"", ui);
                NetProto.CMsgWuJiang hero = game.Server.Data.Info.vWuJiangs.Single(w => w.index == 103);
                Assert.Equal(2, hero.stars);
                Assert.Equal(5, hero.cardnum);
                // 19000 is the gold left after the 1000 shown as the star's need.
                Assert.Equal(19000, game.Server.Data.Info.jinbi);
            }
        }

        // The universal cards held (WNKP1) against Zhang Fei's blue quality, 2 a card: one card or
        // two at once; his 15 cards fill the next star's 10. One card exchanged takes 2 of the 5.
        [Fact]
        public void TheUniversalCardExchangeExchangesOneCard()
        {
            using (GameRun game = new GameRun(p => p.Info.mGoods.Add(new NetProto.CMsgGoods { oriName = "WNKP1", count = 5 })))
            {
                OpenZhangFei(game);
                game.Do("frames 5");
                game.Do("click " + Detail + "RightUp/CardChangeButtom\"");
                string ui = game.Until("WanNengSuiPianDuiHuan/RightUp/CloseButton\" [button]");
                Assert.Contains("WanNengSuiPianDuiHuan/RightUp/1/Icon\" sprite=TX_ZhangFei", ui);
                Assert.Contains("WanNengSuiPianDuiHuan/RightUp/Cards\" label=\"15\"", ui);
                Assert.Contains("WanNengSuiPianDuiHuan/RightUp/CardNum\" label=\"/10\" value=1", ui);
                // One card costs 2 universal cards, so two at once cost 4.
                Assert.Contains("RightUp/ChangeOnce/DuiHuanNum\" label=\"x2\"", ui);
                Assert.Contains("RightUp/ChangeTenth/DuiHuanNum\" label=\"x4\"", ui);
                Assert.Contains("DuiHuanKuang/WNCard\" label=\"万能卡牌：5\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/WanNengSuiPianDuiHuan/RightUp/ChangeOnce\"");
                // After one exchange, cards go from 15 to 16 and universal cards from 5 to 3.
                ui = game.Until("WanNengSuiPianDuiHuan/RightUp/Cards\" label=\"16\"");
                Assert.Contains("DuiHuanKuang/WNCard\" label=\"万能卡牌：3\"", ui);
                Assert.Equal(16, game.Server.Data.Info.vWuJiangs.Single(w => w.index == 103).cardnum);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
