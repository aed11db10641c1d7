/*
 * Reads section 4 of FuWen.txt into per-level rows keyed by fuwenLevel. Each row holds the player
 * level required for it, energy and essence costs, and entries of the form "id_value". The lookups
 * assume the levels run from 1 to Count without gaps. They find the first level that grants an
 * attribute, read a value at a given level, and work out the total level cap the player's level
 * allows. A last method sums the levels the main player currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class FuwenLevelAttri
    {
        public int fuwenLevel;
        public int nextPlayerLevel;
        public int nextEnergy;
        public int nextEssence;
        public string[] attri;

        /// <summary>
        /// The attribute column "0" leaves attri null, and the lookups below then treat the level
        /// as having no attributes.
        /// </summary>
        public FuwenLevelAttri(string[] items)
        {
            int pos = 1;
            fuwenLevel = Convert.ToInt32(items[pos++]);
            nextPlayerLevel = Convert.ToInt32(items[pos++]);
            nextEnergy = Convert.ToInt32(items[pos++]);
            nextEssence = Convert.ToInt32(items[pos++]);
            string attriStr = items[pos++];
            if (attriStr != "0")
            {
                attri = attriStr.Split('|');
            }
        }
    }

    public class FuwenLevelAttriMgr : Singleton<FuwenLevelAttriMgr>
    {
        public Dictionary<int, FuwenLevelAttri> FuwenLevelAttriDic = new Dictionary<int, FuwenLevelAttri>();

        public FuwenLevelAttriMgr()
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

                if ("#" == items[0] && isFind == 4)
                {
                    FuwenLevelAttri levelAttri = new FuwenLevelAttri(items);
                    FuwenLevelAttriDic[levelAttri.fuwenLevel] = levelAttri;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public FuwenLevelAttri GetInfo(int fuwenLevel)
        {
            if (!FuwenLevelAttriDic.ContainsKey(fuwenLevel))
            {
                UnityEngine.Debug.LogError("not find the key in FuWen.txt");
                return null;
            }
            return FuwenLevelAttriDic[fuwenLevel];
        }

        public int GetAttriByLvel(int attri, bool Unlock)
        {
            // Levels are scanned in ascending order, so the lowest level that contains the
            // attribute wins. A gap in the numbering makes the indexer throw.
            for (int i = 1; i <= FuwenLevelAttriDic.Count; i++)
            {
                for (int j = 0; FuwenLevelAttriDic[i].attri != null && j < FuwenLevelAttriDic[i].attri.Length; j++)
                {
                    string[] s = FuwenLevelAttriDic[i].attri[j].Split('_');
                    if (Convert.ToInt32(s[0]) == attri)
                    {
                        if (Unlock)
                        {
                            // For example, if level 2 is the first to hold "7_30", asking for
                            // attribute 7 returns 2 when Unlock is true and 30 when it is false.
                            // An attribute found nowhere returns 0.
                            return i;
                        }
                        else
                        {
                            return Convert.ToInt32(s[1]);
                        }
                    }
                }
            }
            return 0;
        }

        public int GetAttriValue(int level, int AttriIndex)
        {
            // A level above the row count returns 0 without logging. A level that is missing
            // inside that range logs an error first.
            if (level > FuwenLevelAttriDic.Count)
            {
                return 0;
            }

            if (!FuwenLevelAttriDic.ContainsKey(level))
            {
                Debug.LogError("the level not find in FuWen.txt");
                return 0;
            }

            for (int i = 0; FuwenLevelAttriDic[level].attri != null && i < FuwenLevelAttriDic[level].attri.Length; i++)
            {
                // Each entry is split on '|' again, and every piece is read as "id_value". The
                // first piece whose id matches AttriIndex gives the value.
                string[] allIndexAndVal = FuwenLevelAttriDic[level].attri[i].Split('|');//属性|属性值1-时分秒属性Id|属性值2-时分秒属性Id

                for (int j = 0; j < allIndexAndVal.Length; j++)//解析时分秒属性
                {
                    if (int.Parse((allIndexAndVal[j].Split('_'))[0]) == AttriIndex)
                    {
                        return int.Parse((allIndexAndVal[j].Split('_'))[1]);
                    }
                }
            }

            return 0;
        }

        public int GetCurAllLevel()
        {
            int level = (int)PlayState.mainPlayer.Attribute.mLevel;
            int sum = 0;
            foreach (KeyValuePair<int, FuwenLevelAttri> item in FuwenLevelAttriDic)
            {
                // Keeps the highest fuwenLevel whose nextPlayerLevel the player has reached. The
                // sum <= test makes the result the same whatever order the dictionary enumerates
                // in.
                if (level >= item.Value.nextPlayerLevel && sum <= item.Value.fuwenLevel)
                {
                    sum = item.Value.fuwenLevel;
                }
            }

            // The next level is also counted when a row exists for it. For example, with rows
            // requiring levels 1, 10 and 20, a player at level 12 reaches level 2, is raised to 3,
            // and gets a cap of 3 × 6 = 18.
            if (FuwenLevelAttriDic.ContainsKey(sum + 1))
            {
                sum++;
            }
            return sum * 6;
        }

        public int GetMyAllLevel()
        {
            int sum = 0;
            // Adds up the level of every entry in the main player's FuWenData. An empty collection
            // gives 0.
            foreach (KeyValuePair<int, FuWen> item in PlayState.mainPlayer.mCompleteMember.FuWenData)
            {
                sum = sum + item.Value.level;
            }
            return sum;
        }
    }
}
