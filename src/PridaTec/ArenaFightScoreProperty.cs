/*
 * Parses one tab-split config row into a score and a prize map. Column 0 is skipped, column 1 is
 * the score, and column 2 lists prizes as id_count pairs joined by '|', e.g. 101_5|102_3 gives
 * {101:5, 102:3}.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace PridaTec
{
    public class ArenaFightScoreProperty
    {
        public int mScore;

        // id : num
        public Dictionary<string, int> mPrizeItems = new Dictionary<string, int>();

        public ArenaFightScoreProperty(string[] items)
        {
            int index = 1;
            mScore = Convert.ToInt32(items[index++]);

            string[] items2 = items[index++].Split('|');
            foreach (var it in items2)
            {
                string[] splits = it.Split('_');

                int num;
                // A repeated prize id keeps its first count and logs, while an entry with no count
                // part is dropped silently.
                if (mPrizeItems.TryGetValue(splits[0], out num))
                {
                    Debug.Log("ArenaFightScoreCfg.txt错误:奖励重复");
                    continue;
                }
                if (splits.Length > 1)
                {
                    mPrizeItems.Add(splits[0], Convert.ToInt32(splits[1]));
                }

            }
        }
    }
}
