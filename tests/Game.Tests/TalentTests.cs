using Xunit;

namespace Game.Tests
{
    // J29: the talent pages from the main city's growth hub: a page renamed, a second page bought.
    public class TalentTests
    {
        const string Talents = "\"UI Root (2D)(Clone)/TianFu/";

        [Fact]
        public void RenamesAPageAndBuysASecondOne()
        {
            using (GameRun game = new GameRun())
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

                game.Do("click " + Talents + "RightCenter/DiBan/TianFuYe/Add\"");
                Assert.Contains("MsgBox_1/Msg\" label=\"[FDF5C4]花费100钻石开启一个新的天赋页？[-]\"", game.Until("MsgBox_1/Button2/Background\" [button]"));
                game.Do("click \"UI Root (2D)(Clone)/MsgBox_1/Button2/Background\"");
                Assert.Contains("TianFuYe/2\" toggle=off", game.Until("TianFuYe/2\""));
                Assert.Equal(2, game.Server.Data.Info.inborns.Count);
                Assert.Equal(400, game.Server.Data.Info.curRMB);
            }
        }
    }
}
