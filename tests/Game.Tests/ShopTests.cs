using Xunit;

namespace Game.Tests
{
    // J33: the hall's trade button opens the shop: buy goods for gold, refresh the stock with
    // diamonds at the table's rising price.
    public class ShopTests
    {
        const string Shop = "\"UI Root (2D)(Clone)/CommonShop/XianShi_5_20/";
        const string Item = "ShangPing/BaiHuo_Table/ShangPingItem(Clone)/";

        [Fact]
        public void BuysGoodsThenRefreshesTheStock()
        {
            using (GameRun game = new GameRun())
            {
                game.LogIn();
                game.Do("frames 5");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi\"");
                game.Do("frames 10");
                game.Do("click \"UI Root (2D)(Clone)/DaTingUINew/ZuDangPanel/Down/JiaoYi/ShangDian\"");
                string ui = game.Until("XianShi_5_20/ShuaXing\" [button]");
                Assert.Contains(Item + "MingZhi\" label=\"[7dff01]强化石 x5[-]\"", ui);
                Assert.Contains(Item + "JiaGei\" label=\"80\"", ui);
                Assert.Contains("BaiHuo/ShuaXingCiShu\" label=\"10/10\"", ui);

                game.Do("click " + Shop + "ShangPing/BaiHuo_Table/ShangPingItem(Clone)\"");
                ui = game.Until("GoodsDetailInfo/BuyBtn\" [button]");
                Assert.Contains("Goods/Price\" label=\"1000\"", ui);
                game.Do("click \"UI Root (2D)(Clone)/GoodsDetailInfo/BuyBtn\"");
                ui = game.Until(Item + "ShouWan/heidi\" [button]");
                Assert.Contains("Top/Right/JinBi/Value\" label=\"19K\"", ui);
                Assert.Equal(10, game.Server.Data.Info.mGoods.Find(g => g.oriName == "10001").count);

                game.Do("click " + Shop + "ShuaXing\"");
                ui = game.Until("BaiHuo/ShuaXingCiShu\" label=\"9/10\"");
                Assert.Contains("ShuaXing/Cost\" label=\"20\"", ui);
                Assert.DoesNotContain("ShouWan", ui);
                Assert.Equal(490, game.Server.Data.Info.curRMB);
            }
        }
    }
}
