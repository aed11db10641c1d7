/*
 * Holds one AI rule row from the battlefield config, parsed by position after the leading "#"
 * token: unit id, AoYiType, side, range and two HP thresholds.
 */
using System;

namespace PridaTec
{
    class BattlefieldPublicAIAttr
    {
        public int mWujiangID;					// 武将contexID
        public AoYiType type;				    // 奥义类型
        public int mAreaPlayer;				    // 敌方还是我方
        public int mAreaRange;			    	// 范围
        public int mUseAoYiMinHP;            // 释放奥义的自身最低HP
        public int mUseHealingMinTeamerHP;      // 释放奥义的队友最低HP

        /// <summary>
        /// Needs at least 7 tokens; non-integer text throws.
        /// </summary>
        public BattlefieldPublicAIAttr(String[] items)
        {
            int index = 1;
            mWujiangID = Convert.ToInt32(items[index++]);
            type = (AoYiType)Convert.ToInt32(items[index++]);
            mAreaPlayer = Convert.ToInt32(items[index++]);
            mAreaRange = Convert.ToInt32(items[index++]);
            mUseAoYiMinHP = Convert.ToInt32(items[index++]);
            mUseHealingMinTeamerHP = Convert.ToInt32(items[index++]);
        }
    }
}
