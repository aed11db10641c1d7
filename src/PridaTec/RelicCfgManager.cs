/*
 * Loads GameData/RelicList.txt once, when the singleton is constructed. Each relic is kept in a
 * list in file order and in a dictionary keyed by ID, and the parameters of team-dungeon relics
 * are collected as region IDs. This table is split on tabs only, so its fields may contain spaces.
 */
using System.Collections.Generic;
using System.IO;
using System;
using PublicEnum;
using UnityEngine;

namespace PridaTec
{
    // 神器配置数据管理器
    public class RelicCfgManager : Singleton<RelicCfgManager>
    {
        public List<RelicCfg> mAllRelicList = new List<RelicCfg>();
        public Dictionary<int, RelicCfg> mAllRelicDic = new Dictionary<int, RelicCfg>();

        public List<int> mAllRT_TEAMFBRegionID = new List<int>();

        public RelicCfgManager()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/RelicList.txt");
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string line;

            while ((line = reader.ReadLine()) != null)
            {
                // Tabs only, unlike the other tables, which also split on spaces.
                string[] items = line.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length > 0 && "#" == items[0])
                {
                    RelicCfg add = new RelicCfg(items);
                    mAllRelicList.Add(add);
                    // Dictionary.Add throws on a repeated relic ID, which aborts loading.
                    mAllRelicDic.Add(add.mID, add);

                    if (RelicType.RT_TEAMFB == add.mType)
                    {
                        // The parameter of a team-dungeon relic must parse as an integer, or this
                        // throws FormatException.
                        mAllRT_TEAMFBRegionID.Add(Convert.ToInt32(add.mParam));
                    }
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns null for an unknown ID.
        /// </summary>
        public RelicCfg GetRelicCfg(int id)
        {
            if (mAllRelicDic.ContainsKey(id))
                return mAllRelicDic[id];
            else
                return null;
        }

        /// <summary>
        /// A linear scan over the team-dungeon region IDs.
        /// </summary>
        public bool IsRT_TEAMFB(int id)
        {
            for (int i = 0; i < mAllRT_TEAMFBRegionID.Count; i++)
            {
                if (mAllRT_TEAMFBRegionID[i] == id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares text, so a parameter of "010" does not match 10. When more than one relic
        /// matches, the first in dictionary enumeration order is returned.
        /// </summary>
        public RelicCfg getRelicCfgByGKID(int gkID)
        {
            foreach (KeyValuePair<int, RelicCfg> each in mAllRelicDic)
            {
                if (each.Value.mParam == gkID.ToString())
                    return each.Value;
            }

            return null;
        }

    }
}
