using System.Linq;
using NetProto;
using Xunit;

namespace Game.Tests
{
    // J37: the mailbox from the hall's mail button: read a mail, claim its attachment.
    public class MailTests
    {
        const string Mail = "\"UI Root (2D)(Clone)/MailUI/";

        [Fact]
        public void ClaimsTheGiftMailsGold()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/Left/KuoChong/Container/YouXiang\"");
                string ui = game.Until("MailBoxTable/2/mailItemTitle\" label=\"Welcome\"");
                Assert.Contains("MailBoxTable/1/mailItemTitle\" label=\"开服礼包\"", ui);
                Assert.Contains("MailBoxTable/1/notHander/Label\" label=\"未领取\"", ui);
                Assert.Contains("MailBoxTable/1/mailItemIcon/GoodsNum\" label=\"1000\"", ui);

                game.Do("frames 5");
                game.Do("click " + Mail + "MailBox/MailBoxScrollView/MailBoxTable/1\"");
                ui = game.Until("beiJingH/mailLabel");
                Assert.Contains("mailDetail/mailTitle\" label=\"开服礼包\"", ui);
                Assert.Contains("ItemGrid/RewardGoodsItem_0/Num\" label=\"1000\"", ui);

                game.Do("click " + Mail + "mailDetailBg/mailDetail/btnLingqu\"");
                ui = game.Until("Top/Right/JinBi/Value\" label=\"21K\"");
                Assert.Contains("PrizeDialog/XianShi/Table/0/Name\" label=\"[ffffff]金币[-]\"", ui);
                Assert.True(game.Server.Data.Info.sysMail.Single(m => m.mailType == ESysMailTypeID.EMTID_GiftPack).IsHandle);

                // Once the reward has shown, OK opens the mailbox again, the claimed mail below
                // the unread one.
                game.Do("frames 30");
                game.Do("click \"UI Root (2D)(Clone)/PrizeDialog/XianShi/OK\"");
                ui = game.Until("MailBoxTable/2/isHander/Label\" label=\"已领取\"");
                Assert.Contains("MailBoxTable/2/mailItemTitle\" label=\"开服礼包\"", ui);
            }
        }
    }
}
