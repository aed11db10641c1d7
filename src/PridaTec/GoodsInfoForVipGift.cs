/*
 * Carries one gift item as its type, ID and quantity, with no behavior.
 */
using UnityEngine;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    public class GoodsInfoForVipGift
    {
        public AnyItemType mType;//物品类型
        public string mID;//物品ID
        public int mNum;//物品数量
    }
}
