/*
 * Reads GameData/UpcomingList.txt into UpcomingList rows keyed by SysID. Each row holds a system's
 * numeric levels and several text fields. Data rows start with "#" and are split on spaces and
 * tabs. While the game is playing, a row may end with a "|...|" marker followed by three string
 * ids, which replace the name and both descriptions with StrTable text. GstSysOpenParm returns a
 * row, or logs an error and gives null.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;
using System.Text;

namespace PridaTec
{
    public class UpcomingList
    {
        public int SysID;
        public string SysName;
        public int Opnelevel;
        public int ShowLevel;
        public string Alats;
        public string uiIcon;
        public string Dis;
        public string Dis1;
        /// <summary>
        /// Fields are positional from index 1, after the "#" marker. Because lines are split on
        /// spaces and tabs, no text field can hold a space.
        /// </summary>
        public UpcomingList(string[] items)
        {
            int i = 1;
            SysID = Convert.ToInt32(items[i++]);
            SysName = items[i++];
            Opnelevel = Convert.ToInt32(items[i++]);
            ShowLevel = Convert.ToInt32(items[i++]);
            Alats = items[i++];
            uiIcon = items[i++];
            Dis = items[i++];
            Dis1 = items[i++];

            // The marker is looked for in the fourth token from the end. For example, "# 7 Name 10
            // 5 A B D1 D2 |...| 11 0 12" replaces SysName and Dis1 but keeps Dis, because an id of
            // 0 means no replacement. Outside play mode the file's own text stays.
            if (Application.isPlaying && items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
            {
                System.UInt32[] tid = new System.UInt32[3];
                tid[0] = System.Convert.ToUInt32(items[items.Length - 3]);
                tid[1] = System.Convert.ToUInt32(items[items.Length - 2]);
                tid[2] = System.Convert.ToUInt32(items[items.Length - 1]);
                if (tid[0] != 0)
                {
                    SysName = StrTable.getStr(tid[0], "UpcomingList.txt");
                }
                if (tid[1] != 0)
                {
                    Dis = StrTable.getStr(tid[1], "UpcomingList.txt");
                }
                if (tid[2] != 0)
                {
                    Dis1 = StrTable.getStr(tid[2], "UpcomingList.txt");
                }
            }

        }
    }

    public class UpcomingListkMrg : Singleton<UpcomingListkMrg>
    {
        public Dictionary<int, UpcomingList> UpdateParam = new Dictionary<int, UpcomingList>();
        public UpcomingListkMrg()
        {
            System.IO.Stream s = ResourceControl.ResourceManager.Open("GameData/UpcomingList.txt");
            StreamReader fr = new StreamReader(s, Encoding.UTF8);
            string line;
            char[] charArray = new char[] { ' ', '\t' };
            while ((line = fr.ReadLine()) != null)
            {
                string[] split = line.Split(charArray, StringSplitOptions.RemoveEmptyEntries);
                if (0 == split.Length) continue;
                if ("#" == split[0])
                {
                    UpcomingList c = new UpcomingList(split);
                    // Unlike the other loaders, a duplicate SysID keeps the first row and drops
                    // the later ones.
                    if (!UpdateParam.ContainsKey(c.SysID))
                    {
                        UpdateParam.Add(c.SysID, c);
                    }

                }
            }
            fr.Close(); fr.Dispose();
            s.Close(); s.Dispose();
        }
        /// <summary>
        /// Returns null after logging an error when the id is missing, so callers must check for
        /// null.
        /// </summary>
        public UpcomingList GstSysOpenParm(int id)
        {
            if (UpdateParam.ContainsKey(id))
            {
                return UpdateParam[id];
            }
            Debug.LogError("the key not find in UpcomingList.tex");
            return null;
        }

    }
}
