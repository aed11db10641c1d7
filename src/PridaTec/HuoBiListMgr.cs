/*
 * Loads every "#" line of the currency file into a list in file order when the singleton is
 * created, and answers lookups by Id and by money type, plus a priority ordering of money types.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using PublicEnum;
namespace PridaTec
{
    public class HuoBiListMgr : Singleton<HuoBiListMgr>
    {
        List<HuoBiList> huobilist = new List<HuoBiList>();
        public HuoBiListMgr()
        {
            //打开文件
            Stream sFile = ResourceControl.ResourceManager.Open("GameData/HuoBiList.txt");
            StreamReader stRD = new StreamReader(sFile, System.Text.Encoding.UTF8);
            //读取文件

            string sLine;
            while ((sLine = stRD.ReadLine()) != null)
            {
                char[] sep = { '\t', ' ' };
                string[] items = sLine.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
                if ((items.Length != 0) && "#" == items[0])
                {
                    HuoBiList info = new HuoBiList(items);
                    huobilist.Add(info);
                }

            }
            stRD.Close();
            stRD.Dispose();

            sFile.Close();
            sFile.Dispose();

        }

        /// <summary>
        /// Linear scan that returns the first row with this Id, or null.
        /// </summary>
        public HuoBiList GetCfgByID(int id)
        {
            for (int i = 0; i < huobilist.Count; i++)
            {
                if (id == huobilist[i].Id)
                {
                    return huobilist[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the given types reordered by ascending mYouXianJi; List.Sort is not stable, so
        /// types with equal priority may change order. Each type goes through GetInfo, so its
        /// indexing rule applies.
        /// </summary>
        public List<MoneyType> GetListPaiXu(List<MoneyType> money)
        {
            List<MoneyType> ListStr = new List<MoneyType>();
            List<HuoBiList> mInfos = new List<HuoBiList>();
            for (int i = 0; i < money.Count; i++)
            {
                HuoBiList info = GetInfo(money[i]);
                mInfos.Add(info);
            }
            mInfos.Sort((a, b) => { return a.mYouXianJi < b.mYouXianJi ? -1 : (a.mYouXianJi > b.mYouXianJi ? 1 : 0); });

            for (int i = 0; i < mInfos.Count; i++)
            {
                ListStr.Add(GetTypeByID(mInfos[i].Id));
            }
            return ListStr;
        }
        public MoneyType GetTypeByID(int id)
        {
            //特别注意这里的转换当前依赖于 HuoBiList.txt的配置
            return (MoneyType)id;
        }
        public HuoBiList GetInfo(MoneyType type)
        { 
          // Uses the type value as a 1-based row position, so type 1 reads the first loaded row;
          // it finds the matching row only when rows are listed by Id starting at 1, and a value
          // of 0 or beyond the row count throws.
          return huobilist[(int)type-1];
        }
    }
}
