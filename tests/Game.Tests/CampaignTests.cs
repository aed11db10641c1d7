using System.Linq;
using Xunit;

namespace Game.Tests
{
    // J08, J09: the story campaign from the hall's story button (the hero walks to the story point).
    public class CampaignTests
    {
        const string Campaign = "\"UI Root (2D)(Clone)/NewZhangJieUI/";
        const string Detail = Campaign + "Right/GuanKaXiangXi/";
        const string Battle = "\"UI Root (2D)(Clone)/PVEBattle/";
        const string Win = "UI Root (2D)(Clone)/Win/Right/BeiJing/";

        static string OpenCampaign(GameRun game)
        {
            game.LogIn();
            game.Until("Right/JuQing\" [button]");
            game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Right/JuQing\"");
            return game.Until("NewZhangJieUI/Right/BaoXiang/NumTotal");
        }

        [Fact]
        public void ChoosesAStageClaimsAStarChestAndBuysEliteAttempts()
        {
            using (GameRun game = new GameRun())
            {
                OpenCampaign(game);
                // Chapter 1: stage 1 passed with 3 stars, stage 2 the next one (selected), chapter 2 locked.
                string ui = game.Until("WuPing/NewGuanKaWuPingItem(Clone)/Icon\" sprite=WP_tiekuangshi");
                ui = game.Until("Wrap/ZhangJieItem(Clone)/Root/Star/Label\" label=\"[ff0000]3[-]/9\"");
                Assert.Contains("Wrap/ZhangJieItem(Clone)/Root/Star/Label\" label=\"[ff0000]3[-]/9\"", ui);
                Assert.Contains("Root/Lock/Label\" label=\"通关第一章后开启\"", ui);
                Assert.Contains("NewGuanKaItem(Clone)/Name\" label=\"2.第二关\"", ui);
                Assert.Contains("GuanKaXiangXi/Fight/TiLi\" label=\"6\"", ui);
                Assert.Contains("WuPing/NewGuanKaWuPingItem(Clone)/Icon\" sprite=WP_tiekuangshi", ui);
                // The line-up's power as the server reckons it from its heroes (message 512).
                Assert.Contains("TuiJianZhanLi/DangQianZhanLi\" label=\"当前战力：[2aff01]6000[-]\"", ui);

                // 3 of 9 stars reach the first chest: its reward comes and is kept.
                game.Do("frames 5");
                game.Do("click " + Campaign + "Right/BaoXiang/Box1\"");
                ui = game.Until("PrizeDialog/XianShi/Table/0/Name\" label=\"[ffffff]金币[-]\"");
                Assert.Contains("Top/Right/JinBi/Value\" label=\"21K\"", ui);
                Assert.Equal(1, game.Server.Data.Info.FBCapterBaoXiangPrizeStatus.Single());
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");

                // Elite: no attempts left today, so the fight button offers to buy them.
                game.Do("click " + Campaign + "Left/NanDu/JinYing\"");
                ui = game.Until("SaoDang/TiaoZhanCiShu\" label=\"[ff0000]0/3[-]\"");
                Assert.Contains("GuanKaXiangXi/Fight/TiLi\" label=\"12\"", ui);
                game.Do("frames 5");
                game.Do("click " + Detail + "Fight\"");
                ui = game.Until("BuyPlayTimes/Msg\"");
                Assert.Contains("BuyPlayTimes/Msg\" label=\"是否花费20钻石重置本关的挑战次数？\"", ui);
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/BuyPlayTimes/Confirm\"");
                ui = game.Until("SaoDang/TiaoZhanCiShu\" label=\"[ffffff]3/3[-]\"");
                Assert.Contains("Top/Right/LanZuan/Value\" label=\"480\"", ui);
            }
        }

        [Fact]
        public void SweepsAThreeStarStageOnceThenTenTimes()
        {
            using (GameRun game = new GameRun())
            {
                OpenCampaign(game);
                game.Do("frames 5");
                game.Do("click " + Campaign + "Right/GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)\"");
                string ui = game.Until("SaoDang/Mulity/Label\" label=\"扫荡10次\"");

                game.Do("frames 5");
                game.Do("click " + Detail + "SaoDang/Btn\"");
                game.Until("SaoDangOnceDialog/Table/0/Icon\" sprite=WP_tiekuangshi");
                ui = game.Until("SaoDangOnceDialog/Table/1/Icon\" sprite=WP_jingtie");
                Assert.Contains("Top/Right/TiLi/Value\" label=\"[FFFFFF]74[FFFFFF]/200\"", ui);
                // A run pays the stage's gold and exp (RegionDropList.txt and its RewardLibrary.txt row).
                Assert.Contains("SaoDangOnceDialog/JinBi\" label=\"120\"", ui);
                Assert.Contains("SaoDangOnceDialog/Exp\" label=\"10 Exp\"", ui);
                Assert.Equal(1, game.Server.Data.Info.mGoods.Single(g => g.oriName == "31002").count);

                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/SaoDangOnceDialog/Ok\"");
                game.Do("click " + Detail + "SaoDang/Mulity\"");
                game.Do("frames 5");
                game.Do("click " + Detail + "SaoDang/Btn\"");
                ui = game.Until("SaoDangContent/Table/9/Base/Name\" label=\"第10次扫荡\"");
                Assert.Contains("Top/Right/TiLi/Value\" label=\"[FFFFFF]14[FFFFFF]/200\"", ui);
                Assert.Equal(11, game.Server.Data.Info.mGoods.Single(g => g.oriName == "31002").count);
                Assert.Equal(150 + 11 * 10, game.Server.Data.Info.cur_exp);
            }
        }

        // Chapter 1 played through: in stage 1 the three heroes cast their ultimates by hand before
        // any bandit is near, then fight on in auto mode to the win; stages 2 and 3 are won in auto
        // mode; the chapter's end banner leads back to the stages, where the chapter's clear chest
        // (ChapterConfig ZhangjieBaoXiang) is claimed; the next login goes on from chapter 2.
        [Fact]
        public void PlaysChapterOneThroughItsStagesAndClaimsItsChest()
        {
            using (GameRun game = new GameRun(p => p.Info.FBStar.RemoveAll(s => s.res_id_and_level == 10011)))
            {
                OpenCampaign(game);
                game.Do("frames 5");
                game.Do("click " + Campaign + "Right/GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)\"");
                game.Until("NewGuanKaWuPingItem(Clone)/Icon");
                game.Do("frames 5");
                game.Do("click " + Detail + "Fight\"");
                game.Until("FeiContainer/Total/Value\" label=\"10/10\"", 1500);
                game.Until("WuJiang/2/TouXiang\" sprite=TX_ZhangFei");
                for (int i = 0; i < 3; i++)
                {
                    game.Do("click " + Battle + "RightCenter/RightCenter/WuJiang/" + i + "\"");
                    game.Do("frames 2");
                }
                Assert.Contains("FeiContainer/Total/Value\" label=\"1/10\"", game.Do("ui"));
                game.Do("click " + Battle + "LeftUp/LeftUp/SwitchBattleModel\"");
                string ui = game.Until(Win + "Continue", 3000);
                Assert.Contains(Win + "XinJi/1\" sprite=JS_xing", ui);

                // Stages 2 and 3 (recommended power 1200 and 1500), each picked from the list.
                for (int stage = 2; stage <= 3; stage++)
                {
                    game.Do("frames 30");
                    game.Do("click \"" + Win + "Continue\"");
                    game.Until("GuanKaXiangXi/Fight\" [button]");
                    game.Do("click " + Campaign + "Right/GuanKa/NewGuanKaList/Wrap/NewGuanKaItem(Clone)#" + stage + "\"");
                    game.Until("TuiJianZhanLi/TuiJianValue\" label=\"" + (stage == 2 ? 1200 : 1500) + "\"");
                    game.Do("frames 5");
                    game.Do("click " + Detail + "Fight\"");
                    game.Until("WuJiang/2/TouXiang\" sprite=TX_ZhangFei", 1500);
                    game.Do("click " + Battle + "LeftUp/LeftUp/SwitchBattleModel\"");
                    game.Until(Win + "Continue", 3000);
                }
                Assert.Equal(new[] { 10011, 10021, 10031 }, game.Server.Data.Info.FBStar.Where(s => s.star > 0).Select(s => s.res_id_and_level).OrderBy(id => id));
                // The chapter's end banner, then the stages again with the chapter's chest to claim.
                game.Do("frames 30");
                game.Do("click \"" + Win + "Continue\"");

                game.Until("JuQingLoadingEnd/End/ChapterName\" label=\"第一章\"");
                ui = game.Until("Root/JiangLi/BaoXiang\" sprite=JJC_baoxiang1 [button]");
                Assert.Contains("Root/Star/Label\" label=\"9[-]/9\"", ui);
                game.Do("frames 5");
                game.Do("click " + Campaign + "Left/NewZhangJieList/Wrap/ZhangJieItem(Clone)/Root/JiangLi/BaoXiang\"");
                ui = game.Until("PrizeDialog/XianShi/Table/1/Name\" label=\"[ffffff]铁矿石[-]\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Num\" label=\"50\"", ui);
                Assert.Equal(2, game.Server.Data.Info.ChapterBaoXiangState.Single(c => c.ChapterID == 1).BaoXiangState);

                // The next login keeps the chapter's progress: chapter 2 opens at its first stage, and
                // the line-up's places 4 and 5 wait only for their levels.
                game.Restart();
                OpenCampaign(game);
                ui = game.Until("NewGuanKaItem(Clone)/Name\" label=\"1.第四关\"");
                Assert.Contains("NewGuanKaItem(Clone)/Name\" label=\"1.第四关\"", ui);
                Assert.DoesNotContain("通关第一章后开启", ui);
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/Top/Left/Back\"");
                game.Until("ZuDangPanel/Down/BuZhen\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/BuZhen\"");
                ui = game.Until("SelectWJCardItem(Clone)/Name\" label=\"张飞\"");
                Assert.Contains("Pos/4/Lock/LockLevel\" label=\"25级开启\"", ui);
                Assert.Contains("Pos/5/Lock/LockLevel\" label=\"30级开启\"", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }
    }
}
