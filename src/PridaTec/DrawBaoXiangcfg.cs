/*
 * Holds one draw box setting; the constructor fills only the h-prefixed fields, reading hero
 * grade, two store IDs and an '_'-separated goods ID list after the "#" marker.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 抽奖宝箱配置
    /// </summary>
    public class DrawBaoXiangcfg
    {
        public string mticketName;      //抽奖卷名称
        public int CheckSum;	//每日领取次数
        public int FreeCheckCD;	//免费领取CD时间
        public int ReturnPercent;	 //返还比例


        public int hHeroGrade;		//英雄品质
        public int hOutGoodsStoreID;	//输出商品仓库ID
        public int hMustOutGoodStoreID;		//必出商品库ID
        /// <summary>
        /// Starts as four null entries. A non-empty column replaces it with the '_' split, whose
        /// length follows the data, e.g. "11_12" gives two entries.
        /// </summary>
        public string[] hShowGoodsID = new string[4];//	标注开箱后自动返回额外物品ID

        public DrawBaoXiangcfg(string[] items)
        {
            int i = 1;
            hHeroGrade = System.Convert.ToInt32(items[i++]);
            hOutGoodsStoreID = System.Convert.ToInt32(items[i++]);
            hMustOutGoodStoreID = System.Convert.ToInt32(items[i++]);
            string goodsID = System.Convert.ToString(items[i++]);
            if (goodsID != "")
            {
                hShowGoodsID = goodsID.Split('_');
            }

        }
    }

}
