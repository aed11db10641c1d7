/*
 * Loads GameData/ShiLianLevelCfg.txt into ShiLianLevelCfg objects keyed by id, each parsed from a
 * "#" row split on spaces and tabs. A level holds numeric ids, a delay string that is turned into
 * a TimeSpan when asked for, and two lists of preview reward strings. GetFirstPassDropViewInfo and
 * GetDropViewInfo turn these lists into AnyItemInfo objects by looking up goods or currency
 * configuration.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;


using ResourceControl;

namespace PridaTec
{
    public class ShiLianLevelCfg
    {
        public int id;
        public int mResID;
        public int mDropID;
        public int mFirstPassNormalBaoXiangID;
        public int mFirstPassCostBaoXiangID;
        public int mFirstPassCostMoney;
        public int mServerFirstPassBaoXiangID;
        public int mTuiJianBuffID;
        public List<string> mFirstPassDropViewGoods = new List<string>();
        public List<string> mDropViewGoods = new List<string>();
        public string mDelayOpenTime;
        public int mTuiJianFightPower;

        /// <summary>
        /// Reads tokens 1 to 12 in fixed order: id, mResID, mDropID, the four first-pass values at
        /// tokens 4 to 7, mTuiJianBuffID, the delay string, mTuiJianFightPower, then the two
        /// preview lists. A row therefore needs at least thirteen tokens.
        /// </summary>
        public ShiLianLevelCfg(string[] items)
        {
            int i = 1;
            id = Convert.ToInt32(items[i++]);
            mResID = Convert.ToInt32(items[i++]);
            mDropID = Convert.ToInt32(items[i++]);
            mFirstPassNormalBaoXiangID = Convert.ToInt32(items[i++]);
            mFirstPassCostBaoXiangID = Convert.ToInt32(items[i++]);
            mFirstPassCostMoney = Convert.ToInt32(items[i++]);
            mServerFirstPassBaoXiangID = Convert.ToInt32(items[i++]);
            mTuiJianBuffID = Convert.ToInt32(items[i++]);
            mDelayOpenTime = items[i++];
            mTuiJianFightPower = Convert.ToInt32(items[i++]);
            string[] str = items[i++].Split(new char[] { '|' });
            // Each preview list keeps at most five '|'-separated entries, so "a|b|c|d|e|f" keeps a
            // to e.
            for (int j = 0; j < str.Length && j < 5; j++)
            {
                mFirstPassDropViewGoods.Add(str[j]);
            }

            str = items[i++].Split(new char[] { '|' });
            for (int j = 0; j < str.Length && j < 5; j++)
            {
                mDropViewGoods.Add(str[j]);
            }
            
        }

        /// <summary>
        /// Each entry has the form "type_id...", and "0" means none. Type 2 (Goods) builds an item
        /// from GoodsPropertyCfg looked up by the id string. Type 3 (DaiBi) builds one from
        /// HuoBiList, reading the id as a MoneyType number. Any other type adds nothing, so the
        /// result can be shorter than the list. Setting mShouCi is the only difference from
        /// GetDropViewInfo.
        /// </summary>
        public List<AnyItemInfo> GetFirstPassDropViewInfo()
        {
            List<AnyItemInfo> anyinfo = new List<AnyItemInfo>();
            for (int i = 0; i < mFirstPassDropViewGoods.Count; i++)
            {
                if (!mFirstPassDropViewGoods[i].Equals("0"))
                {
                    if (int.Parse(mFirstPassDropViewGoods[i].Split('_')[0]) == (int)RewardLibrary.AnyItemType.Goods)
                    {
                        GoodsPropertyCfg goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mFirstPassDropViewGoods[i].Split('_')[1]);
                        AnyItemInfo info1 = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        goodscfg.ConvertBaseInfoToAnyItemInfo(info1);
                        info1.mShouCi = true;
                        anyinfo.Add(info1);
                    }

                    if (int.Parse(mFirstPassDropViewGoods[i].Split('_')[0]) == (int)RewardLibrary.AnyItemType.DaiBi)
                    {
                        HuoBiList huobicfg = HuoBiListMgr.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(mFirstPassDropViewGoods[i].Split('_')[1]));
                        AnyItemInfo info2 = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        huobicfg.ConvertBaseInfoToAnyItemInfo(info2);
                        info2.mShouCi = true;
                        anyinfo.Add(info2);
                    }
                }
            }
            return anyinfo;
        }

        /// <summary>
        /// Does the same conversion as GetFirstPassDropViewInfo over mDropViewGoods, but leaves
        /// mShouCi untouched.
        /// </summary>
        public List<AnyItemInfo> GetDropViewInfo()
        {
            List<AnyItemInfo> anyinfo = new List<AnyItemInfo>();
            for (int i = 0; i < mDropViewGoods.Count; i++)
            {
                if (!mDropViewGoods[i].Equals("0"))
                {
                    if (int.Parse(mDropViewGoods[i].Split('_')[0]) == (int)RewardLibrary.AnyItemType.Goods)
                    {
                        GoodsPropertyCfg goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mDropViewGoods[i].Split('_')[1]);
                        AnyItemInfo info1 = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        goodscfg.ConvertBaseInfoToAnyItemInfo(info1);
                        anyinfo.Add(info1);
                    }

                    if (int.Parse(mDropViewGoods[i].Split('_')[0]) == (int)RewardLibrary.AnyItemType.DaiBi)
                    {
                        HuoBiList huobicfg = HuoBiListMgr.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(mDropViewGoods[i].Split('_')[1]));
                        AnyItemInfo info2 = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        huobicfg.ConvertBaseInfoToAnyItemInfo(info2);
                        anyinfo.Add(info2);
                    }
                }
            }
            return anyinfo;
        }

        /// <summary>
        /// Splits mDelayOpenTime on '_' into days, hours, minutes and seconds, with 0 for any
        /// missing trailing part. "1_2_30_0" is one day, two hours and thirty minutes, and "0_12"
        /// is twelve hours.
        /// </summary>
        public TimeSpan GetDelayOpenTime()
        {
            string[] times = mDelayOpenTime.Split('_');
            return new TimeSpan(times.Length > 0 ? Convert.ToInt32(times[0]) : 0, times.Length > 1 ? Convert.ToInt32(times[1]) : 0, times.Length > 2 ? Convert.ToInt32(times[2]) : 0, times.Length > 3 ? Convert.ToInt32(times[3]) : 0);
        }
    }

    public class ShiLianLevelCfgMgr : Singleton<ShiLianLevelCfgMgr>
    {
        public Dictionary<int, ShiLianLevelCfg> propertyCfgList = new Dictionary<int, ShiLianLevelCfg>();

        public ShiLianLevelCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/ShiLianLevelCfg.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            char[] delimiterChars = { ' ', '\t' };
            while ((line = reader.ReadLine()) != null)
            {
				string[] items = line.Split(delimiterChars,StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    ShiLianLevelCfg shilianlevelcfg = new ShiLianLevelCfg(items);
                    // Add throws ArgumentException on a repeated id.
                    propertyCfgList.Add(shilianlevelcfg.id, shilianlevelcfg);
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns null for an unknown id. The public propertyCfgList can also be read directly.
        /// </summary>
        public ShiLianLevelCfg GetShiLianLevelCfg(int id)
        {
            ShiLianLevelCfg info = null;
            if (propertyCfgList.TryGetValue(id, out info))
            {
                return info;
            }
            return null;
        }
    }
}
