/*
 * Pairs a WuJiangInfo with a skill index; the constructor sets both public fields and nothing
 * else.
 */
using UnityEngine;
namespace PridaTec
{
	public class SkillOpenTiShiItem
	{
		public WuJiangInfo mWujiangInfo;
        public EUNIT_SKILL_INDEX mSkillIndex;
		public SkillOpenTiShiItem(WuJiangInfo wujiangInfo, EUNIT_SKILL_INDEX skillIndex)
		{
			mWujiangInfo = wujiangInfo;
            mSkillIndex = skillIndex;
		}
	}
}
