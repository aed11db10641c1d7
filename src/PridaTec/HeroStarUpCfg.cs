/*
 * Holds one hero star-up row: quality, star step within that quality, card and gold cost, and the
 * skill ids tied to that step. The values are read in column order from a pre-split row whose
 * first field is skipped.
 */
using System;
using ResourceControl;
namespace PridaTec
{
    /// <summary>
    /// 配置文件中每行的结构。
    /// </summary>
    public class HeroStarUpCfg
    {
        /// <summary>
        /// 通用卡转换所需属性
        /// </summary>
        public float hUniversalCardToGreenCard;
        /// <summary>
        /// These four conversion values are not set by the constructor, so they hold 0 after
        /// construction.
        /// </summary>
        public float hUniversalCardToBuleCard;
        public float hUniversalCardToPurpleCard;
        public float hUniversalCardToOrangeCard;
        /// <summary>
        /// 英雄品质.
        /// </summary>
        public int hPinZhi;
        /// <summary>
        /// 这里表示星级 一个品质中的第几个星级
        /// </summary>
        public int hStar;
        /// <summary>
        /// 升星消耗卡牌张数
        /// </summary>
        public int hCardConsume;
        /// <summary>
        /// 升星消耗金币
        /// </summary>
        public int hGoldConsume;
        public int hAoYi;
        public int hSkillA;
        public int hSkillB;
        /// <summary>
        /// 天赋
        /// </summary>
        public int hSkillPassive;
        public int hSkillA_2;
        public int hSkillB_2;
        public int hSkillA_3;
        public int hSkillB_3;
        public int hSkillAoYi_2;
        public HeroStarUpCfg(string[] items)
        {
            // Reading starts at index 1 and takes 13 integers in declaration order, so a row needs
            // at least 14 fields; a non-numeric field makes Convert.ToInt32 throw.
            int index = 1;
            hPinZhi                = Convert.ToInt32(items[index++]);
            hStar                  = Convert.ToInt32(items[index++]);
            hCardConsume           = Convert.ToInt32(items[index++]);
            hGoldConsume           = Convert.ToInt32(items[index++]);
            hAoYi                  = Convert.ToInt32(items[index++]);
            hSkillA                = Convert.ToInt32(items[index++]);
            hSkillB                = Convert.ToInt32(items[index++]);
            hSkillPassive          = Convert.ToInt32(items[index++]);
            hSkillA_2              = Convert.ToInt32(items[index++]);
            hSkillB_2              = Convert.ToInt32(items[index++]);
            hSkillA_3              = Convert.ToInt32(items[index++]);
            hSkillB_3              = Convert.ToInt32(items[index++]);
            hSkillAoYi_2           = Convert.ToInt32(items[index++]);
        }
    }
}
