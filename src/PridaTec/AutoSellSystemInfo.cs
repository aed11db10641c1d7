/*
 * Holds a list of the main player's goods entries, with no logic of its own.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class AutoSellSystemInfo
    {
        public List<MainPlayerGoodsInfo> mAllGoods;
    }
}
