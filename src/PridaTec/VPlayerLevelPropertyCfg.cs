/*
 * Loads virtual player rows from GameData/VPlayer.txt into a list held by a singleton manager and
 * looks them up by id. The manager's constructor reads the file line by line, splits each line on
 * tabs, and hands each row whose first cell is "#" to the VPlayerProperty constructor, which reads
 * the columns by position. Lookups go through GetVPlayerProperty, which scans the list built at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class VPlayerProperty
    {
        public int id;
        public int AttackPower;
        public int MagicPower;
        public int Defense;
        public int MagicDefense;
        public int HP;
        public int MagicPenetrate;
        public int DefensePenetrate;
        public int SenceResId;
        public string MatchName;
        public int JiFen;
        public int TouXiang;
        public int TouXiangK;
        public int level;
        public int FightPower;

        /// <summary>
        /// Maps each id in the second column to its paired number, so a cell of "101_5|102_7" gives
        /// 101→5 and 102→7. A repeated id in that cell makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, int> mWJList = new Dictionary<int, int>();
        
        public VPlayerProperty(string[] items)
        {
            // Starts at 1 because cell 0 is the "#" marker the manager checks for.
            int index = 1;

            id = System.Convert.ToInt32(items[index++]);

            string[] strBasewuJiangId = items[index++].Split(new Char[] { '|' });
            foreach (var item in strBasewuJiangId)
            {
                string[] uId_lv = item.Split(new Char[] { '_' });
                mWJList.Add(System.Convert.ToInt32(uId_lv[0]), System.Convert.ToInt32(uId_lv[1]));
            }

      
            AttackPower = System.Convert.ToInt32(items[index++]);
            MagicPower = System.Convert.ToInt32(items[index++]);
            Defense = System.Convert.ToInt32(items[index++]);
            MagicDefense = System.Convert.ToInt32(items[index++]);
            HP = System.Convert.ToInt32(items[index++]);
            MagicPenetrate = System.Convert.ToInt32(items[index++]);
            DefensePenetrate = System.Convert.ToInt32(items[index++]);
            SenceResId = System.Convert.ToInt32(items[index++]);
            MatchName = (items[index++]);
            JiFen = System.Convert.ToInt32(items[index++]);
            TouXiang = System.Convert.ToInt32(items[index++]);
            TouXiangK = System.Convert.ToInt32(items[index++]);
            level = System.Convert.ToInt32(items[index++]);
            FightPower = System.Convert.ToInt32(items[index++]);

            // Applies only while the game is running. When the second-to-last cell is the literal
            // "|...|", the last cell is read as a string-table id. A nonzero id replaces MatchName
            // with the text looked up under VPlayer.txt, and id 0 keeps the name from the row.
            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {
                uint uId;

                uId = Convert.ToUInt32(items[items.Length - 1]);
                if (uId != 0) MatchName = StrTable.getStr(uId, "VPlayer.txt");
            }
        }

        

    }

    public class VPlayerPropertyMgr : Singleton<VPlayerPropertyMgr>
    {
        public List<VPlayerProperty> mVPlayerList = new List<VPlayerProperty>();
 
        public VPlayerPropertyMgr()
        {
            mVPlayerList.Clear();

            Stream file = ResourceControl.ResourceManager.Open("GameData/VPlayer.txt");
            StreamReader sr = new StreamReader(file, Encoding.UTF8);

            string strLine = null;
            char[] charSeperator = new char[] { '\t' };
            while ((strLine = sr.ReadLine()) != null)
            {
                // RemoveEmptyEntries collapses runs of tabs, so an empty cell shifts every later
                // column one place left for the positional reads.
                string[] strSplits = strLine.Split(charSeperator, System.StringSplitOptions.RemoveEmptyEntries);
                if (strSplits.Length >= 12 && strSplits[0].Equals("#"))
                {
                    VPlayerProperty newConfig = new VPlayerProperty(strSplits);
                    mVPlayerList.Add(newConfig);
                }
            }

            sr.Close();
            sr.Dispose();
            file.Close();
            file.Dispose();


        }
        /// <summary>
        /// Scans the list in order and returns the first entry with a matching id, or null when
        /// none matches.
        /// </summary>
        public VPlayerProperty GetVPlayerProperty(int id)
        {
            for (int i = 0; i < mVPlayerList.Count; ++i)
            {
                if (mVPlayerList[i].id == id)
                {
                    return mVPlayerList[i];
                }
            }
            return null;
        }
    }

}
