/*
 * Loads hero star-up rows from a tab- or space-separated text file once, when the singleton is
 * built, and answers star and skill-unlock questions from them. Lines whose first token is "#" are
 * sorted by token count: three-token lines feed a list of plain text values read by position, and
 * any other length becomes a HeroStarUpCfg row that also updates a per-quality maximum-star table.
 * The lookups scan the row list for a quality and star pair, and the skill methods walk upward
 * through stars until a flag equals 1 or no row exists. The last two methods total the allowed and
 * the current stars of the main player's heroes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace PridaTec
{
    public class HeroStarCfgMgr : Singleton<HeroStarCfgMgr>
    {
        /// <summary>
        /// Rows in file order; every lookup below is a linear scan, so if the file repeats a
        /// quality and star pair, the first row wins.
        /// </summary>
        List<HeroStarUpCfg> propertyHeroCfgList = new List<HeroStarUpCfg>();
        /// <summary>
        /// Holds the third token of each three-token "#" line as text, in file order, and parses it
        /// only when read, so each value's position is fixed by the order of those lines in the
        /// file.
        /// </summary>
        List<string> UniversalCardChange = new List<string>();
        //品质能达到的最大星级
        Dictionary<int, int> mPinZhiMaxStar = new Dictionary<int, int>();

        /// <summary>
        /// All three collections are filled only here; the other methods just read them.
        /// </summary>
        public HeroStarCfgMgr()
        {
            //打开文件
            Stream sFile = ResourceControl.ResourceManager.Open("GameData/HeroStarUp.txt");
            StreamReader stRD = new StreamReader(sFile, System.Text.Encoding.UTF8);
            //读取文件
            string sLine;
            while ((sLine = stRD.ReadLine()) != null)
            {
                // Tabs and spaces both separate tokens, and RemoveEmptyEntries drops runs of them,
                // so a blank line yields zero tokens.
                char[] sep = { '\t',' '};
                string[] items = sLine.Split(sep,System.StringSplitOptions.RemoveEmptyEntries);
                //配表管理可以拖出存储万能卡
                if (items.Length == 3 && "#" == items[0])
                {
                    UniversalCardChange.Add(items[2]);
                }
                // The length tests come before items[0], so an empty line never indexes into an
                // empty array; a row is any "#" line whose token count is not 3.
                if ((items.Length != 3) && (items.Length != 0) && "#" == items[0])
                {
                    HeroStarUpCfg config = new HeroStarUpCfg(items);
                    propertyHeroCfgList.Add(config);
                    //这边统计品质的最大星级
                    int starValue = 0;
                    // Keeps the largest star seen per quality: rows (quality 2, star 1), (2, 3),
                    // (2, 2) leave 3 stored for quality 2.
                    if (mPinZhiMaxStar.TryGetValue(config.hPinZhi, out starValue))
                    {
                        if (starValue < config.hStar)
                        {
                            mPinZhiMaxStar[config.hPinZhi] = config.hStar;
                        }
                    }
                    else
                    {
                        mPinZhiMaxStar.Add(config.hPinZhi, config.hStar);
                    }
                }
            }
            stRD.Close();
            stRD.Dispose();
            sFile.Close();
            sFile.Dispose();
        }
        #region 纯文本方法
        /// <summary>
        /// Reads the text value at position pinzhi + 4, so quality 1 reads the sixth three-token
        /// line; int.Parse throws if that text is not a number, and the indexer throws if fewer
        /// lines were loaded.
        /// </summary>
        public int GetHeroStarbyPinzhi(int pinzhi)
        {
            return int.Parse(UniversalCardChange[pinzhi + 4]);
        }
        #endregion

        #region  四种星级

        /// <summary>
        /// Returns the first row whose quality equals index and whose star equals indexf, or null
        /// when none matches.
        /// </summary>
        public HeroStarUpCfg GetHeroStarUpCfg(int index, int indexf)
        {
            for (int i = 0; i < propertyHeroCfgList.Count; i++)
            {
                if (propertyHeroCfgList[i].hPinZhi == index && propertyHeroCfgList[i].hStar == indexf)
                    return propertyHeroCfgList[i];
            }
            return null;
        }
        #region 判断技能名称的
        /// <summary>
        /// Walks upward from the given star and returns the first star whose row has the chosen
        /// skill flag equal to 1, or the first star with no row at all. Example: starting at 2,
        /// with star 2 flagged 0 and star 3 flagged 1, it returns 3; if no row exists for star 2,
        /// it returns 2 at once. A type outside the four cases returns 0.
        /// </summary>
        public int GetSkillLockStar(int pinzhi, int star, EUNIT_SKILL_INDEX type)
        {
            int starnumber = 0;
            int isright = 0;
            switch (type)
            {
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                    do
                    {
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            isright = config.hSkillA;
                            // starnumber is recorded before star is incremented, so the value
                            // returned is the star that ended the loop, not the one after it.
                            starnumber = star;
                        }
                        else
                        {
                            isright = 1;
                            starnumber = star;
                        }
                        star = star + 1;
                    }
                    while (isright != 1);
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                    do
                    {
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            isright = config.hSkillB;
                            starnumber = star;
                        }
                        else
                        {
                            isright = 1;
                            starnumber = star;
                        }
                        star = star + 1;
                    }
                    while (isright != 1);
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                    do
                    {
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            isright = config.hAoYi;
                            starnumber = star;
                        }
                        else
                        {
                            isright = 1;
                            starnumber = star;
                        }
                        star = star + 1;
                    }
                    while (isright != 1);
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG:
                    do
                    {
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            isright = config.hSkillPassive;
                            starnumber = star;
                        }
                        else
                        {
                            isright = 1;
                            starnumber = star;
                        }
                        star = star + 1;
                    }
                    while (isright != 1);
                    break;
            }
            return starnumber;
        }
        #endregion

        /// <summary>
        /// Returns 1 for a quality that had no rows in the file.
        /// </summary>
        public int GetMaxStarByPinZhi(int pinzhi)
        {
            int starValue = 0;
            if( mPinZhiMaxStar.TryGetValue(pinzhi,out starValue))
            {
                return starValue;
            }else{
                return 1;
            }
        }
        /// <summary>
        /// Unlike GetSkillLockStar, always starts the search at star 1, and when it runs past the
        /// last row without a flag of 1 it returns 1000 instead of the missing star. Example: flags
        /// 0, 0, 1 at stars 1 to 3 give 3; all flags 0 with rows for stars 1 to 5 give 1000. A type
        /// outside the listed cases returns 0.
        /// </summary>
        public int GetStarsBySkill(int pinzhi, SkillForStar type)
        {
            int starsnum = 0;
            int star = 0;
            int unlockFlag = 0;
            switch (type)
            {
                case SkillForStar.SkillA_2:
                    do
                    {
                        // star is incremented before the lookup, so the first row tried is star 1.
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {

                            unlockFlag = config.hSkillA_2;
                            // The returned star is read from the row itself, which equals the
                            // searched star because GetHeroStarUpCfg matches on it.
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkillA_3:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hSkillA_3;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkillB_2:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hSkillB_2;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkillB_3:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hSkillB_3;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkillAoYi:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hAoYi;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkillAoYi_2:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hSkillAoYi_2;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
                case SkillForStar.SkllBeiDong:
                    do
                    {
                        star = star + 1;
                        HeroStarUpCfg config = GetHeroStarUpCfg(pinzhi, star);
                        if (config != null)
                        {
                            unlockFlag = config.hSkillPassive;
                            starsnum = config.hStar;
                        }
                        else
                        {
                            unlockFlag = 1;
                            starsnum = 1000;
                        }
                    }
                    while (unlockFlag != 1);

                    break;
            }
            return starsnum;
        }
        #endregion
        #region 万能卡
        /// <summary>
        /// Maps a quality to a value parsed from the three-token text list: None and White give 0,
        /// Green to Golden read positions 1 to 4, and any other quality value also gives 0.
        /// Position 0 is never read here.
        /// </summary>
        public int GetWNCardChangeNumByPinZhi(NetProto.PinZhi mpinzhi)
        {
            int changeNum = 0;
            switch (mpinzhi)
            {
                case NetProto.PinZhi.None:
                    changeNum = 0;
                    break;
                case NetProto.PinZhi.White:
                    changeNum = 0;
                    break;
                case NetProto.PinZhi.Green:
                    changeNum = int.Parse(UniversalCardChange[1]);
                    break;
                case NetProto.PinZhi.Blue:
                    changeNum = int.Parse(UniversalCardChange[2]);
                    break;
                case NetProto.PinZhi.Purple:
                    changeNum = int.Parse(UniversalCardChange[3]);
                    break;
                case NetProto.PinZhi.Golden:
                    changeNum = int.Parse(UniversalCardChange[4]);
                    break;
            }
            return changeNum;
        }
        #endregion

        // 比强
        public int GetMaxStarNumsByBianQiang()
        {
            // Sums, over every hero in the main player's list, the highest star allowed for that
            // hero's quality via GetMaxStarByPinZhi, so a hero whose quality has no rows counts as
            // 1. Example: two heroes whose qualities allow 5 and 6 stars give 11.
            int mInstalledCardMaxStars = 0;
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo value = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                mInstalledCardMaxStars = mInstalledCardMaxStars + GetMaxStarByPinZhi((int)value.WuJiangCfg.mPinZhi);
            }
            return mInstalledCardMaxStars;
        }
        public int CurWuJiangStarsNum()
        {
            // Walks the same hero list but adds each hero's current Stars, so with those two
            // heroes at 3 and 4 stars this returns 7 against the 11 above.
            int CurInstalledCardMaxStars = 0;
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                WuJiangInfo value = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                CurInstalledCardMaxStars = CurInstalledCardMaxStars + value.Stars;
            }
            return CurInstalledCardMaxStars;
        }


    }
}
