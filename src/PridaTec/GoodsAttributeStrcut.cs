/*
 * Plain data holder for one goods entry: quality, price, counts, id, isSuiPian flag, icon atlas
 * and sprite, display text and currency type, each with a default value.
 */
using System;

using UnityEngine;


namespace PridaTec
{
	public class GoodsAttributeStrcut
    {
        public uint mQulity = 0;
        public int mGoodsPrice = 0;
        public int mGoodsCount = 0;
        public int mGoodsID = 0;
        public int mMineGoodsCount = 0; // 我有的道具数量，为了刷新UI的逻辑另外加了一个字段
        public bool isSuiPian = false;

        public String mGoodsAtlasName = "";
        public String mGoodsSpriteName = "";
        public String mDisplayName = "";
        public String mDesInfo = "";

        public PublicEnum.MoneyType mMoneyType = PublicEnum.MoneyType.MT_JinBi;
    }
}
