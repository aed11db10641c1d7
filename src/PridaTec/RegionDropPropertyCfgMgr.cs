/*
 * Loads RegionDropList.txt into drop configs keyed by region and difficulty. It also builds a
 * reverse index from each preview goods name to the keys of the rows that show it. GetPropertyCfg
 * takes the combined key, and GetDropList answers which rows list a given goods name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class RegionDropPropertyCfgMgr : Singleton<RegionDropPropertyCfgMgr>
    {
        Dictionary<int, RegionDropPropertyCfg> propertyCfgList = new Dictionary<int, RegionDropPropertyCfg>();
        // 物品 : 掉落副本
        Dictionary<string, List<int>> mGoodsDropList = new Dictionary<string, List<int>>();

        public RegionDropPropertyCfgMgr()
        {
            Stream s = ResourceManager.Open("GameData/RegionDropList.txt");
            StreamReader sr = new StreamReader(s, System.Text.Encoding.UTF8);

            string line;
            char[] deli = { ' ', '\t' };

            while ((line = sr.ReadLine()) != null)
            {
                string[] items = line.Split(deli, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    RegionDropPropertyCfg prop = new RegionDropPropertyCfg(items);
                    // Combines the two values into one key; for example, region 105 at difficulty
                    // 2 gives 1052. The key stays unique only while difficulty is 0 to 9, and Add
                    // throws ArgumentException on a repeated key.
                    int id = prop.mRegionId * 10 + prop.mDifficult;
                    propertyCfgList.Add(id, prop);

                    // Every preview slot is indexed, including "0" placeholders; the scan below
                    // keeps a key from being listed twice for one name when a row repeats the same
                    // goods.
                    for (int i = 0; i < prop.mDropView.Length; i++)
                    {
                        List<int> ids;
                        if (mGoodsDropList.TryGetValue(prop.mDropView[i], out ids))
                        {
                            bool isExist = false;

                            for (int j = 0; j < ids.Count; j++)
                            {
                                if (ids[j] == id)
                                {
                                    isExist = true;
                                    break;
                                }
                            }

                            if (!isExist)
                            {
                                ids.Add(id);
                            }
                        }
                        else
                        {
                            ids = new List<int>();
                            ids.Add(id);
                            mGoodsDropList.Add(prop.mDropView[i], ids);
                        }
                    }

                }
            }

            sr.Close();
            sr.Dispose();

            s.Close();
            s.Dispose();
        }

        public RegionDropPropertyCfg GetPropertyCfg(int guankaID)
        {
            RegionDropPropertyCfg ret = null;
            if (propertyCfgList.TryGetValue(guankaID, out ret))
            {
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by the caller alter the index; an
        /// unknown name gets a new empty list, never null.
        /// </summary>
        public List<int> GetDropList(string oriName)
        {
            List<int> ids;
            if (mGoodsDropList.TryGetValue(oriName, out ids))
            {
                return ids;
            }

            return new List<int>();
        }
    }
}
