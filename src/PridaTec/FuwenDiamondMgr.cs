/*
 * Reads section 2 of FuWen.txt, which is the rows between the first and second end lines. The
 * first column becomes the key getNum, and the second becomes the cost getExpend. FuwenEnergyMgr
 * reads the same section, but treats the first column as a player level and the second as an
 * amount.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class FuwenDiamond
    {
        public int getNum;
        public int getExpend;
        public FuwenDiamond(string[] items)
        {
            int pos = 1;
            getNum = Convert.ToInt32(items[pos++]);
            getExpend = Convert.ToInt32(items[pos++]);
        }
    }

    public class FuwenDiamondMgr : Singleton<FuwenDiamondMgr>
    {
        public Dictionary<int, FuwenDiamond> FuwenDiamondDic = new Dictionary<int, FuwenDiamond>();

        public FuwenDiamondMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/FuWen.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;
            int isFind = 1;
            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                if ("#" == items[0] && items[1].Equals("end"))
                {
                    isFind = isFind + 1;
                    continue;
                }

                if ("#" == items[0] && isFind == 2)
                {
                    FuwenDiamond diamondInfo = new FuwenDiamond(items);
                    // A later row with the same number replaces the earlier one.
                    FuwenDiamondDic[diamondInfo.getNum] = diamondInfo;
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// A missing number logs an error and returns 0, so callers cannot tell a missing row from
        /// a real cost of 0.
        /// </summary>
        public int GetExpaned(int num)
        {
            if (!FuwenDiamondDic.ContainsKey(num))
            {
                Debug.LogError("the key not find in Fuwen.txt");
                return 0;
            }
            return FuwenDiamondDic[num].getExpend;
        }
    }
}
