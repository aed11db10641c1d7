/*
 * Logs in a player with 60 blue diamonds and opens the talent screen from the growth hub. It
 * renames the current page, then buys a second page, checking the labels, the purchase dialog and
 * the server's diamond counts along the way.
 */
using Xunit;

namespace Game.Tests
{
    // J29: the talent pages from the main city's growth hub: a page renamed, a second page bought
    // with red diamonds covering what the blue ones lack.
    public class TalentTests
    {
        /// <summary>
        /// Quoted prefix for talent screen paths; each concatenated rest ends with the closing
        /// quote.
        /// </summary>
        const string Talents = "\"UI Root (2D)(Clone)/TianFu/";

        [Fact]
        public void RenamesAPageAndBuysASecondOne()
        {
            using (GameRun game = new GameRun(p => p.Info.curRMB = 60))
            {
                game.LogIn();
                game.Until("Down/TiSheng\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/TiSheng\"");
                game.Until("TianFu/AnNiu\" [button]");
                game.Do("click \"UI Root (2D)(Clone)/TiShengUI/ScrollView/Table/TianFu/AnNiu\"");
                string ui = game.Until("TianFuYe/Add\" [button]");
                Assert.Contains("DiBan/TianFuName\" label=\"攻击天赋\"", ui);
                Assert.Contains("TianFuYe/1\" toggle=on", ui);

                game.Do("click " + Talents + "RightCenter/DiBan/TianFuName/RenameBtn\"");
                game.Do("type " + Talents + "ChangeName/DiBan/NickNameInput\" 防御天赋");
                game.Do("click " + Talents + "ChangeName/DiBan/Confirm\"");
                Assert.Contains("DiBan/TianFuName\" label=\"防御天赋\"", game.Until("DiBan/TianFuName\" label=\"防御天赋\""));

                // 100 diamonds, 60 of them blue: the box says 40 red ones make up the rest.
                game.Do("click " + Talents + "RightCenter/DiBan/TianFuYe/Add\"");
                string box = game.Until("MsgBox_1/Button2/Background\" [button]");
                Assert.Contains("MsgBox_1/BdMsg1\" label=\"需要花费100钻石\"", box);
                Assert.Contains("MsgBox_1/RdMsg2\" label=\"蓝钻不足，其中40将使用红钻\"", box);
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                // The bought page appears with its toggle off, and the server now holds two pages.
                Assert.Contains("TianFuYe/2\" toggle=off", game.Until("TianFuYe/2\""));
                Assert.Equal(2, game.Server.Data.Info.inborns.Count);
                // All 60 blue diamonds go first, and the other 40 come from the red count, which
                // ends at 260.
                Assert.Equal(0, game.Server.Data.Info.curRMB);
                Assert.Equal(260, game.Server.Data.Info.curRealRMB);
            }
        }
    }
}
