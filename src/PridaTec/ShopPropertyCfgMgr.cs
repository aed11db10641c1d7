/*
 * Loads GameData/ShopCommom.txt into one ShopPropertyCfg per shop type, read from "#" rows split
 * on spaces and tabs, and serves them by numeric type or by NetProto.EShopType. Each row holds the
 * ten header columns from token 1 on. A "|...|" marker and a string id may follow, and that id
 * replaces the shop name at run time.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.IO;


using ResourceControl;

namespace PridaTec
{
/*

 #	商店类型	商店名称	每天商品数	免费刷新次数	刷新次数上限	每天刷新时间	英雄刷新次数上限	物品刷新次数上限	出现英雄卡概率	刷新花费钻石
 */
    // 商店信息规则
    public class ShopPropertyCfg
    {
        public uint mType;
        public string mName;

        public uint mGoodsCount;
        public int mFreeRefreshCount;
        public int mRefreshCount;
        public string mDailyRefreshTime;
        public int mHeroCardCountLimit;
        public int mSaleGoodsCountLimit;
        public uint mHeroCardBornProbability;
        public string mRefreshiSpend;

        public ShopPropertyCfg(string[] items)
        {
            int i = 1;
            mType = Convert.ToUInt32(items[i++]);
            mName = Convert.ToString(items[i++]);
            mGoodsCount = Convert.ToUInt32(items[i++]);
            mFreeRefreshCount = Convert.ToInt32(items[i++]);
            mRefreshCount = Convert.ToInt32(items[i++]);
            mDailyRefreshTime = Convert.ToString(items[i++]);
            mHeroCardCountLimit = Convert.ToInt32(items[i++]);
            mSaleGoodsCountLimit = Convert.ToInt32(items[i++]);
            mHeroCardBornProbability = Convert.ToUInt32(items[i++]);
            mRefreshiSpend = Convert.ToString(items[i++]);

            //多语言转化
            if (UnityEngine.Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {
                uint[] nameDescribe = new uint[2];
                nameDescribe[0] = Convert.ToUInt32(items[items.Length - 1]);
                if (nameDescribe[0] != 0)
                {
                    mName = StrTable.getStr(nameDescribe[0], "ShopCommom.txt");
                }
            }
        }

        /// <summary>
        /// mDailyRefreshTime lists hours joined by '|', such as "9|12|21". The method returns the
        /// first listed hour later than the current hour from CommonUtils.TimeNow: at 13 it gives
        /// 21, and at 22 it wraps to 9. A value with no '|', even a single hour like "9", returns
        /// -1. Hours are checked in listed order, so they must be ascending for the result to be
        /// the next one.
        /// </summary>
        public int GetNextGoodsRefreshTime()
        {
            if(!mDailyRefreshTime.Contains("|"))
            {
                return -1;
            }
            string[] times = mDailyRefreshTime.Split('|')  ;
            int ltime = 0 ;
            for(int i = 0;i < times.Length ;i++)
            {
                ltime = int.Parse(times[i]);
                if(CommonUtils.TimeNow.Hour < ltime)
                    return ltime ;
            }
            return int.Parse(times[0]);
        }
    }

    public class ShopPropertyCfgMgr : Singleton<ShopPropertyCfgMgr>
    {
        private Dictionary<uint, ShopPropertyCfg> propertyCfgList = new Dictionary<uint, ShopPropertyCfg>();

        public ShopPropertyCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/ShopCommom.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
				string[] items = line.Split(new char[]{' ', '\t'},StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    ShopPropertyCfg shopProperty = new ShopPropertyCfg(items);
                    // Uses indexer assignment, so a later row with the same type replaces the
                    // earlier one.
                    propertyCfgList[shopProperty.mType] = shopProperty;
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public ShopPropertyCfg GetPropertyCfg(uint index)
        {
            ShopPropertyCfg info = null;
            if (propertyCfgList.TryGetValue(index, out info))
            {
                return info;
            }
            return null;
        }

        public ShopPropertyCfg GetPropertyCfg(NetProto.EShopType type)
        {
            return GetPropertyCfg((uint)type);
        }
    }
}
