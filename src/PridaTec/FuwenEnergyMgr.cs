/*
 * Reads section 2 of FuWen.txt into rows keyed by the first column, read as a player level, with
 * the second column kept as getNum. GetEnergy returns that amount for an exact level match. A
 * level without a row logs an error and gives 0. FuwenDiamondMgr reads the same rows, but as a
 * count and a cost.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
namespace PridaTec
{
    public class FuwenEnergy
    {
        public int playerLevel;
        public int getNum;
        public FuwenEnergy(string[] items)
        {
            int pos = 1;
            playerLevel = Convert.ToInt32(items[pos++]);
            getNum = Convert.ToInt32(items[pos++]);
        }
    }

    public class FuwenEnergyMgr : Singleton<FuwenEnergyMgr>
    {
        public Dictionary<int, FuwenEnergy> FuwenEnergyDic = new Dictionary<int, FuwenEnergy>();

        public FuwenEnergyMgr()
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
                    FuwenEnergy energyInfo = new FuwenEnergy(items);
                    // A later row with the same player level replaces the earlier one.
                    FuwenEnergyDic[energyInfo.playerLevel] = energyInfo;
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Only an exact level matches; there is no fallback to a lower level's row.
        /// </summary>
        public int GetEnergy(int playerlevel)
        {
            if (!FuwenEnergyDic.ContainsKey(playerlevel))
            {
                Debug.LogError("the key not find in Fuwen.txt");
                return 0;
            }
            return FuwenEnergyDic[playerlevel].getNum;
        }
    }
}
