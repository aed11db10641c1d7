/*
 * Reads shop rows from a text file when the singleton is created; each "#" line becomes a
 * HongZuanShopCfg, indexed by ID in a dictionary and also kept in file order in a list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace PridaTec
{
    public class HongZuanShopCfg
    {
        public int ID;
        public int QuanZhong;
        public int JiangLiID;
        public int yuanjia;
        public int zekoujia;
        /// <summary>
        /// items[0] is the "#" marker, so the five integers come from tokens 1 to 5; a shorter line
        /// throws IndexOutOfRangeException and non-numeric text throws FormatException.
        /// </summary>
        public HongZuanShopCfg(string[] items)
        {
            int index = 1;
            ID = System.Convert.ToInt32(items[index++]);
            QuanZhong = System.Convert.ToInt32(items[index++]);
            JiangLiID = System.Convert.ToInt32(items[index++]);
            yuanjia = System.Convert.ToInt32(items[index++]);
            zekoujia = System.Convert.ToInt32(items[index++]);
        }
    }

    public class HongZuanShopCfgMgr : Singleton<HongZuanShopCfgMgr>
    {
        public Dictionary<int, HongZuanShopCfg> HongZuanShopDic = new Dictionary<int, HongZuanShopCfg>();
        public List<HongZuanShopCfg> AllHongZuanShop = new List<HongZuanShopCfg>();
        public HongZuanShopCfgMgr()
        {
            Stream sFile = ResourceControl.ResourceManager.Open("GameData/RealRMBShop.txt");
            StreamReader stRD = new StreamReader(sFile, System.Text.Encoding.UTF8);

            string sLine;
            while ((sLine = stRD.ReadLine()) != null)
            {
                char[] sep = { '\t', ' ' };
                string[] items = sLine.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                if ((items.Length != 0) && "#" == items[0])
                {
                    HongZuanShopCfg config = new HongZuanShopCfg(items);
                    // A repeated ID replaces the dictionary entry, while the list keeps both rows.
                    HongZuanShopDic[config.ID] = config;
                    AllHongZuanShop.Add(config);
                }
            }
            stRD.Close();
            stRD.Dispose();
            sFile.Close();
            sFile.Dispose();
        }

        /// <summary>
        /// Logs an error and returns null for an unknown id, so callers must check for null.
        /// </summary>
        public HongZuanShopCfg GetTeQuanKaInfo(int id)
        {
            if (!HongZuanShopDic.ContainsKey(id))
            {
                Debug.LogError("the key not find in RealRMBShop.txt");
                return null;
            }
            return HongZuanShopDic[id];
        }
    }

}
