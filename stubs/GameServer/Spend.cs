// Stand-in for the game's server: paying a price in diamonds.
// TEMPORARY copy of campaign's SpendDiamonds (Stamina.cs) until main has it.
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>Takes a price from the blue diamonds, the rest from the red; false when both together fall short.</summary>
        private bool SpendDiamonds(int price)
        {
            if (Data.Info.curRMB + Data.Info.curRealRMB < price)
            {
                return false;
            }
            int blue = System.Math.Min(price, Data.Info.curRMB);
            if (blue > 0)
            {
                ChangeMoney(MoneyType.MT_BlueDiamond, -blue);
            }
            if (price > blue)
            {
                ChangeMoney(MoneyType.MT_RedDiamond, blue - price);
            }
            return true;
        }
    }
}
