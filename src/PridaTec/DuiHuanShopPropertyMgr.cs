/*
 * Loads exchange-shop entries from ExchangeShop.txt into a singleton dictionary keyed by mOriName
 * and answers lookups by that name. Each non-empty "#" row is parsed by position into a
 * DuiHuanShopProperty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;



namespace PridaTec
{
    public class DuiHuanShopProperty
    {
        public string mOriName = "";
        public int mCount = 0;
        public int mTab = 0;
        public int mWNSPPrice = 0;
        public int mMagicDustPrice = 0;
        public int mLevelLimit = 0;

        /// <summary>
        /// Token 0 is the "#" marker, so fields start at index 1 and a row needs at least seven
        /// tokens. A non-numeric value makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public DuiHuanShopProperty(string[] items)
        {
            int i = 1;
            mOriName = items[i++];
            mCount = System.Convert.ToInt32(items[i++]);
            mTab = System.Convert.ToInt32(items[i++]);
            mWNSPPrice = System.Convert.ToInt32(items[i++]);
            mMagicDustPrice = System.Convert.ToInt32(items[i++]);
            mLevelLimit = System.Convert.ToInt32(items[i++]);
        }
    }
    //兑换商店属性配置
    public class DuiHuanShopPropertyMgr : Singleton<DuiHuanShopPropertyMgr>
    {
        /// <summary>
        /// A later row with the same mOriName overwrites the earlier one.
        /// </summary>
        public Dictionary<string, DuiHuanShopProperty> propertyCfgList = new Dictionary<string, DuiHuanShopProperty>();
        public DuiHuanShopPropertyMgr()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/ExchangeShop.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    DuiHuanShopProperty property = new DuiHuanShopProperty(items);
                    propertyCfgList[property.mOriName] = property;
                }
            }

            reader.Close();
            reader.Dispose();
            fileStream.Close();
            fileStream.Dispose();
        }

        //获取道具的兑换配置
        public DuiHuanShopProperty GetPropertyCfg(string oriName)
        {
            DuiHuanShopProperty property = null;
            if (propertyCfgList.TryGetValue(oriName, out property))
            {
                return property;
            }

            return null;
        }
    }
}
