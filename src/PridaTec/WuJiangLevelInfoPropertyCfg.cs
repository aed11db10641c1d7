/*
 * Loads per-level experience thresholds for WuJiang from GameData/WuJiangLevelInfo.txt into a
 * dictionary keyed by level. It uses these thresholds to total the experience between two
 * level-and-experience points. Rows are split on spaces and tabs, and only rows starting with "#"
 * are parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class WuJiangLevelInfoPropertyCfg
    {
        //等级
        public uint mLevel;
        //下一等级所需经验
        public uint mNextLevelExp;
        public WuJiangLevelInfoPropertyCfg(string[] items)
        {
            int index = 1;

            mLevel = System.Convert.ToUInt32(items[index++]);

            mNextLevelExp = System.Convert.ToUInt32(items[index++]);
        }
    }

    public class WuJiangLevelInfoPropertyCfgMgr : Singleton<WuJiangLevelInfoPropertyCfgMgr>
    {
        Dictionary<uint, WuJiangLevelInfoPropertyCfg> propertyCfgList = new Dictionary<uint, WuJiangLevelInfoPropertyCfg>();
        public WuJiangLevelInfoPropertyCfgMgr()
        {
            Stream file = ResourceControl.ResourceManager.Open("GameData/WuJiangLevelInfo.txt");
            StreamReader sr = new StreamReader(file, Encoding.UTF8);

            string strLine = null;
            while ((strLine = sr.ReadLine()) != null)
            {
                String[] strSplits = strLine.Split(new char[] { ' ', '\t', }, System.StringSplitOptions.RemoveEmptyEntries);
                if (strSplits.Length != 0 && "#" == strSplits[0])
                {
                    WuJiangLevelInfoPropertyCfg _Config = new WuJiangLevelInfoPropertyCfg(strSplits);
                    // Indexer assignment lets a later row with the same level replace an earlier
                    // one instead of throwing.
                    propertyCfgList[_Config.mLevel] = _Config;
                }
            }

            sr.Close();
            sr.Dispose();
            file.Close();
            file.Dispose();
        }

        public WuJiangLevelInfoPropertyCfg GetPropertyCfg(uint index)
        {
            WuJiangLevelInfoPropertyCfg retValue;
            if (propertyCfgList.TryGetValue(index, out retValue))
            {
                return retValue;
            }
            return null;
        }

        public uint GetMaxLevel()
        {
            // Returns the row count, which equals the highest level only when levels run from 1
            // without gaps.
            return (uint)propertyCfgList.Count;
        }

        /// <summary>
        /// Sums experience from (smallLevel, smallExp) up to (bigLevel, bigExp). Each level adds
        /// its next-level experience, except that the first level subtracts smallExp and the last
        /// level uses bigExp instead. Example: 2/30 to 4/10, with thresholds of 100 at level 2 and
        /// 150 at level 3, gives 70 + 150 + 10 = 230. Equal levels give bigExp − smallExp. Returns
        /// 0 when either end has no row, and every level in between must also have one.
        /// </summary>
        public int getAddExpValue(int bigLevel, int bigExp, int smallLevel, int smallExp)
        {
            WuJiangLevelInfoPropertyCfg bigInfo = GetPropertyCfg((uint)bigLevel);
            WuJiangLevelInfoPropertyCfg smallInfo = GetPropertyCfg((uint)smallLevel);
            if (bigInfo != null && smallInfo != null)
            {
                int count = 0;

                for (int i = smallLevel; i <= bigLevel; i++)
                {
                    int smallexp = 0; 
                    int bigexp = (int)GetPropertyCfg((uint)i).mNextLevelExp;

                    if (i == smallLevel)
                    {
                        smallexp = smallExp;
                    }
                    if (i == bigLevel)
                    {
                        bigexp = bigExp;
                    }

                    if (i != smallLevel && i != smallLevel)
                    {
                        smallexp = 0;
                    }                   

                    count += (bigexp - smallexp);
                }
                return count;
            }
            else
                return 0;
        }
    }
}
