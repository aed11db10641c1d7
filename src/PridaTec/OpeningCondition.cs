/*
 * Holds one feature-unlock condition read from a whitespace-split table row: the feature's id and
 * names, plus the stage, level, ranking, win-count and rank-point thresholds it is matched
 * against.
 */
using System;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class OpeningCondition
    {
        //功能ID
        public int id;
        //功能名称
        public string name;
        //顶部提示feclog上标识名字
        public string logTex;
        //匹配关卡
        public int gKCondition;
        //匹配等级
        public int levelCondition;
        //匹配排位赛段位（-1表示无段位要求）
        public int arenaStage;
        //匹配胜场次数
        public int victoryCount;
        public bool mHandleOpenUIWhitProgrammer;
        // 对应排点等级（-1表示无等级限制）
        public int PaiDianLevelCondition;
        /// <summary>
        /// 构造函数
        /// </summary>
        public OpeningCondition(string[] items)
        {
            // items[0] is skipped and nine columns are read by position;
            // mHandleOpenUIWhitProgrammer is true only when its column is exactly 1.
            int nIndex = 1;
            id = Convert.ToInt32(items[nIndex++]);
            name = items[nIndex++];
            logTex = items[nIndex++];
            gKCondition = Convert.ToInt32(items[nIndex++]);
            levelCondition = Convert.ToInt32(items[nIndex++]);
            arenaStage = Convert.ToInt32(items[nIndex++]);
            victoryCount = Convert.ToInt32(items[nIndex++]);
            mHandleOpenUIWhitProgrammer = 1 == (Convert.ToInt32(items[nIndex++]));
            PaiDianLevelCondition = Convert.ToInt32(items[nIndex++]);
            // Only the name is localized here. During play, when "|...|" is second from last, the
            // last token indexes the OpenCondition.txt string table, and 0 keeps the inline name.
            if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
            {
                uint texIndex = 0;
                texIndex = Convert.ToUInt32(items[items.Length - 1]);

                if (0 != texIndex)
                {
                    name = StrTable.getStr(texIndex, "OpeningCondition.txt");
                }
            }
        }
    }
}
