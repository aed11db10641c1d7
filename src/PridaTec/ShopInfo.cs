/*
 * Data types for a shop. ShopFieldInfo is a single goods slot set through its constructor, and
 * ShopInfo holds one shop's slots and refresh counters, with mInited starting false and FieldInfo
 * empty.
 */
using System.Collections.Generic;
using NetProto;


namespace PridaTec
{
    public class ShopFieldInfo
    {
        public  string Field_GoodsOriName;
        public int Field_GoodsCount;
        public int Field_Price;
        public bool Field_SellOut;
        public bool Field_Price_IsRmb;
        /// <summary>
        /// Copies the five arguments in order without any checks.
        /// </summary>
        public ShopFieldInfo(string GoodsOriName, int GoodsCount, int Price, bool SellOut, bool Price_IsRmb)
        {
            Field_GoodsOriName = GoodsOriName;
            Field_GoodsCount = GoodsCount;
            Field_Price = Price;
            Field_SellOut = SellOut;
            Field_Price_IsRmb = Price_IsRmb;
        }
      
    }
    public class ShopInfo
    {
        public bool mInited = false;
        public EShopType shopType;
        public List<ShopFieldInfo> FieldInfo = new List<ShopFieldInfo>();
        public float LastSysRefreashFieldTime;
        public int FreeRefreashCount;
        public int UnFreeRefreashCount;
    }
}
