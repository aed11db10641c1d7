using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // J52, J53: the activity hub and the featured events of the hall, with the player's activities
    // from Player.xml (seven-day, first charge, level goals, limited discount).
    public class ActivityTests
    {
        const string Root = "UI Root (2D)(Clone)/";
        const string Hall = Root + "DaTingUINew/";
        const string Hub = Root + "NewActListUI/";
        const string Goals = Hub + "Node/SpecialActUIScrollItem/Wrap/SpecialActUIItem(Clone)/";
        const string FirstCharge = Root + "NewActShouChong/";

        // Clicks a button once it takes clicks (the game binds its buttons a few frames after
        // showing them).
        internal static void Click(GameRun game, string path)
        {
            game.Until("\"" + path + "\" [button]");
            game.Do("click \"" + path + "\"");
        }

        // The text of the goal event's first row.
        static string FirstGoal(string ui)
        {
            return Regex.Match(ui, "SpecialActUIItem\\(Clone\\)/TypeLabel\" label=\"([^\"]*)").Groups[1].Value;
        }

        // Runs frames until the screen no longer shows the text.
        static string UntilGone(GameRun game, string text)
        {
            string ui = game.Do("ui");
            for (int i = 0; i < 180 && ui.Contains(text); i++)
            {
                game.Do("frames 10");
                ui = game.Do("ui");
            }
            return ui;
        }

        // J52: the hub lists the running events; the level-20 goal is claimed (1510 -> 6360) and
        // goes below the unfinished one; two discounted packs are bought for their price.
        [Fact]
        public void ClaimsALevelGoalAndBuysDiscountedPacks()
        {
            using (GameRun game = new GameRun())
            {
                int red = game.Server.Data.Info.curRealRMB;
                game.LogIn();
                Click(game, Hall + "Right/HuoDong");
                string ui = game.Until("ActName\" label=\"限时折扣\"");
                Assert.Contains("ActName\" label=\"冲级有礼\"", ui);
                Assert.Contains("Top/Left/Text\" label=\"活动\"", ui);

                // The rows share one name; the fourth is the goal event (NAME#n).
                game.Do("click \"" + Hub + "ScrollList/Wrap/NewActListActItem(Clone)#4\"");
                ui = game.Until(Goals + "Btn\" [button]");
                Assert.Contains(Goals + "TypeLabel\" label=\"[ffd700]等级达到20级[-]   [ffffff]( 20/20 )[-]\"", ui);
                game.Do("click \"" + Goals + "Btn\"");
                // The goals are listed again, the unfinished one first, the claimed ones below it.
                for (int i = 0; i < 60 && !FirstGoal(ui).StartsWith("[ffd700]等级达到30级"); i++) ui = game.Do("frames 10") + game.Do("ui");
                Assert.StartsWith("[ffd700]等级达到30级", FirstGoal(ui));
                Assert.DoesNotContain(Goals + "Btn", ui);
                Assert.Contains("HongZuan/Value\" label=\"" + (red + 20) + "\"", ui);

                game.Do("click \"" + Hub + "ScrollList/Wrap/NewActListActItem(Clone)#5\"");
                Click(game, Hub + "Node/ScrollView/Table/2*10001*10/Down/GouMai");
                Click(game, Root + "XianShiZheKou_GouMai/AddButton");
                Click(game, Root + "XianShiZheKou_GouMai/UseOrSaleOnClick");
                ui = game.Until("2*10001*10/Down/GeRen/Label\" label=\"1[-]/3[-]\"");
                Assert.Contains("LanZuan/Value\" label=\"380\"", ui);
                Assert.Equal(5 + 5 + 20, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the first-charge entry of the hall; its charge button leads to the recharge screen,
        // whose order stays unpaid until the test pays it; then the first charge and the 60
        // diamonds charged are claimable, the first charge's rewards are claimed and the second
        // charge's are on show.
        [Fact]
        public void ClaimsTheFirstChargeRewardsOnceAChargeIsPaid()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                Click(game, Hall + "Right/Two");
                string ui = game.Until(FirstCharge + "ShouChongItem/ChongZhiButton\" [button]");
                Assert.Contains("ChongZhiButton/ChargePrice\" label=\"0/60\"", ui);

                game.Do("click \"" + FirstCharge + "ShouChongItem/ChongZhiButton\"");
                Click(game, Root + "VIPRechargeUI/ShowView/ShowTable/1");
                PaymentTests.WaitForOrder(game);
                game.Do("frames 30");
                Assert.Single(game.Server.OpenOrders);
                Assert.Empty(game.Server.Data.Info.yyactdata.data.Find(d => d.actid == 2).yy_act_first_charge_player_data.player_data.finish_data_list);

                game.Server.MarkPaid(game.Server.OpenOrders[0]);
                game.Until("VIPRechargeUI/VipLevel\" label=\"1\"");
                Click(game, Root + "Top/Left/Back");
                ui = game.Until(FirstCharge + "ShouChongItem/LingQuButton\" [button]");
                Assert.Contains(FirstCharge + "LeiChongItem/LingQuButton\" [button]", ui);

                game.Do("click \"" + FirstCharge + "ShouChongItem/LingQuButton\"");
                ui = game.Until(FirstCharge + "ShouChongItem/Table/0/Icon\" sprite=JinJieShi");
                Assert.Contains(FirstCharge + "ShouChongItem/ChongZhiButton", ui);
                Assert.Equal(5 + 10, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the seven-day event from the hall; the level goal shows the player's level; the first
        // day's login goal is claimed and its gold given.
        [Fact]
        public void ClaimsASevenDayGoal()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                Click(game, Hall + "Right/HuiKui/LinShiHuoDong/Table1/One");
                string ui = game.Until("SevenDaysItem(Clone)/Btn\" [button]");
                Assert.Contains("SevenDaysParty/JinDuValue\" label=\"1/7\"", ui);
                Assert.Contains("SevenDaysItem(Clone)/TypeFinishLabel\" label=\"( 20/25 )\"", ui);
                game.Do("click \"" + Root + "SevenDaysParty/SevenDaysScroll/Wrap/SevenDaysItem(Clone)/Btn\"");
                game.Until("JinBi/Value\" label=\"21K\"");
                // The gold comes before the activity's answer, which takes the button away.
                ui = UntilGone(game, "SevenDaysItem(Clone)/Btn");
                Assert.DoesNotContain("SevenDaysItem(Clone)/Btn", ui);
                Assert.True(game.Server.Data.Info.yyactdata.data.Find(d => d.actid == 1).yy_act_7_days_player_data.finish_data_list[0].is_get);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the hall's seven-day entry shows and opens the event also when another activity
        // comes before it in the player's list.
        [Fact]
        public void OpensTheSevenDayEventListedAfterAnother()
        {
            using (GameRun game = new GameRun(player =>
            {
                var seven = player.Info.ActCfg[0];
                player.Info.ActCfg.RemoveAt(0);
                player.Info.ActCfg.Add(seven);
            }))
            {
                game.LogIn();
                Click(game, Hall + "Right/HuiKui/LinShiHuoDong/Table1/One");
                string ui = game.Until("SevenDaysItem(Clone)/Btn\" [button]");
                Assert.Contains("SevenDaysParty/JinDuValue\" label=\"1/7\"", ui);
            }
        }

        // J53: the power-rank event whose every condition must hold shows its hall entry once the
        // server has been open as many days as its condition asks (3; Player.xml's server opened
        // on 2026-12-01).
        [Fact]
        public void ShowsThePowerRankEntryOnceTheServerIsOldEnough()
        {
            using (GameRun game = new GameRun(player =>
            {
                var rank = player.Info.ActCfg.Find(a => a.actid == 9);
                rank.AllConditionSatisfaction = true;
                rank.Conditions.Add(3);
            }))
            {
                game.LogIn();
                string ui = game.Until("\"" + Hall + "Right/HuiKui/LinShiHuoDong/Table1/Five\" [button]", 300);
                Assert.Contains("\"" + Hall + "Right/HuiKui/LinShiHuoDong/Table1/Five\" [button]", ui);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the offer waiting for the player shows when the hall opens and is bought with red
        // diamonds; its goods are given and it is gone.
        [Fact]
        public void BuysTheOfferPushedToTheHall()
        {
            using (GameRun game = new GameRun(player => player.Info.curRealRMB = 30))
            {
                game.LogIn();
                string ui = game.Until("\"" + Root + "NewActLiBaoTuiSong/GoToBtn\" [button]");
                Assert.Contains(Root + "NewActLiBaoTuiSong/Price/NowPrice\" label=\"20钻石\"", ui);
                game.Do("click \"" + Root + "NewActLiBaoTuiSong/GoToBtn\"");
                ui = UntilGone(game, "NewActLiBaoTuiSong");
                Assert.Contains("HongZuan/Value\" label=\"10\"", ui);
                Assert.Equal(5 + 10, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);
                Assert.Null(game.Server.Data.TuiSong);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the novice privilege from the hall: the player charged 60 is in the first of the
        // file's two tiers (60, 300) and is shown the first day's prize, which the claim gives.
        [Fact]
        public void ClaimsTheNovicePrivilegesPrizeOfTheDay()
        {
            const string Event = Root + "NewActXinShouTeQuan/";
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                Click(game, Hall + "Right/HuiKui/LinShiHuoDong/Table1/XSTQ");
                string ui = game.Until("\"" + Event + "Xia2/LingQu\" [button]");
                Assert.Contains(Event + "TiShi\" label=\"当前档次：第1档\"", ui);
                Assert.Contains(Event + "Xia2/PriZe/1/Icon\" sprite=QiangHuaShi", ui);
                Assert.Contains(Event + "Xia2/PriZe/1/Num\" label=\"3\"", ui);

                game.Do("click \"" + Event + "Xia2/LingQu\"");
                game.Until(Event + "Xia2/LingQu/Label\" label=\"已领取\"");
                Assert.Equal(5 + 3, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        // J53: the limited hero from the hall: the day's free draw gives a card of the hero and its
        // points, opening the first point chest, whose rewards are claimed.
        [Fact]
        public void DrawsTheLimitedHeroAndOpensAPointChest()
        {
            const string Event = Root + "NewActLimitShenJiang/";
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                int cards = game.Server.Data.Info.vWuJiangs.Find(w => w.index == 103).cardnum;
                Click(game, Hall + "Right/HuiKui/LinShiHuoDong/Table1/Four");
                string ui = game.Until("\"" + Event + "DanChou/BuyButton\" [button]");
                Assert.Contains(Event + "Hero/Name\" label=\"张飞\"", ui);
                Assert.Contains(Event + "DanChou/BuyButton/Label\" label=\"免费招募\"", ui);

                game.Do("click \"" + Event + "DanChou/BuyButton\"");
                ui = game.Until(Event + "JiFen/MyJifen\" label=\"10\"");
                Assert.Contains(Event + "DanChou/BuyButton/Label\" label=\"招募一次\"", ui);
                Assert.Equal(cards + 1, game.Server.Data.Info.vWuJiangs.Find(w => w.index == 103).cardnum);

                game.Do("click \"" + Event + "JiFen/Table/LimitJifenBaoXiang(Clone)/CanGet\"");
                Click(game, Root + "NewActLimitShenJiangReward/Btn");
                // The chest's rewards come back in the reward dialog.
                game.Until("PrizeDialog/XianShi/Table/0/Icon\" sprite=QiangHuaShi");
                Assert.Contains(10, game.Server.Data.Info.yyactdata.data.Find(d => d.actid == 5).yy_xssj.getprize);
                Assert.Equal(5 + 5, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);
            }
        }
    }
}
