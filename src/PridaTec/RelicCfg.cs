/*
 * Parses one "#"-marked row of the relic table and offers two display helpers: a localized label
 * for the relic type, and display items for the heroes that can be played for free. The
 * constructor reads its first six columns one after another, then reads three more columns at
 * fixed offsets past the free-hero column.
 */
using System.Collections.Generic;
using System;
using PublicEnum;

namespace PridaTec
{
    // 神器配置信息
    public class RelicCfg
    {
        public int mID = 0;

        public RelicType mType;

        /// <summary>
        /// Kept as text. The manager converts it to an int for team relics and compares it with a
        /// stage ID's text in getRelicCfgByGKID.
        /// </summary>
        public string mParam = null;

        /// <summary>
        /// One slot for each MoneyType name, indexed by currency. -1 means the relic has no price
        /// in that currency.
        /// </summary>
        public int[] mUnLockCost;

        public int mOpenGuanKa = 0;

        public List<int> mFreePlayHero;

        public int mOpenLevel = 0;

        public string mTexture = null;

        public string mRobotCardID = null;

        public RelicCfg(string[] items)
        {
            // Every slot starts at -1, so only the currency named in the cost column gets a price.
            mUnLockCost = new int[Enum.GetNames(typeof(MoneyType)).Length];
            for (int i = 0; i < mUnLockCost.Length; i++)
            {
                mUnLockCost[i] = -1;
            }

            mFreePlayHero = new List<int>();

            int iPos = 1;
            mID = Convert.ToInt32(items[iPos++]);
            mType = (RelicType)Convert.ToInt32(items[iPos++]);
            mParam = Convert.ToString(items[iPos++]);

            string tmp = items[iPos++];
            // The cost column is "currency|amount", so "2|500" sets mUnLockCost[2] to 500. A row
            // can price only one currency.
            if (tmp != "0")
            {
                string[] temp = tmp.Split('|');
                mUnLockCost[Convert.ToInt32(temp[0])] = Convert.ToInt32(temp[1]);
            }
            else
            {
                mUnLockCost[0] = -1;
            }

            mOpenGuanKa = Convert.ToInt32(items[iPos++]);
            // '|'-separated hero IDs. A column of "0" adds a single 0 entry.
            string[] freeArr = items[iPos++].Split('|');

            for (int i = 0; i < freeArr.Length; i++)
            {
                mFreePlayHero.Add(Convert.ToInt32(freeArr[i]));
            }

            // iPos now points just past the free-hero column, so these reads take the columns 9,
            // 10 and 11 places after it. The columns in between are not read here.
            mOpenLevel = Convert.ToInt32(items[iPos + 9]);
            mTexture = Convert.ToString(items[iPos + 10]);

            mRobotCardID = Convert.ToString(items[iPos + 11]);
        }

        /// <summary>
        /// Four relic types map to strings in Code.txt, and any other type gives an empty string.
        /// </summary>
        public string GetRelicTypeDesc()
        {
            string typeDesc;

            if (RelicType.RT_TEAMFB == mType)
                typeDesc = StrTable.getStr(100051u, "Code.txt");

            else if (RelicType.RT_BOSSFB7 == mType)
                typeDesc = StrTable.getStr(100052u, "Code.txt");

            else if (RelicType.RT_BAOXIANG == mType)
                typeDesc = StrTable.getStr(100053u, "Code.txt");

            else if (RelicType.RT_SHENXIANG == mType)
                typeDesc = StrTable.getStr(100054u, "Code.txt");

            else
                typeDesc = "";

            return typeDesc;
        }

        public List<AnyItemInfo> GetFreePlayHeroItemInfo()
        {
            // Heroes whose config lookup returns null are skipped. Each item's star count is set
            // to the maximum for the hero's quality, after conversion.
            List<AnyItemInfo> heroInfos = new List<AnyItemInfo>();

            for (int i = 0; i < this.mFreePlayHero.Count; i++)
            {
                WuJiangPropertyCfg wujiangInfo = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)this.mFreePlayHero[i]);
                if (wujiangInfo != null)
                {
                    AnyItemInfo each = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    wujiangInfo.ConvertBaseInfoToAnyItemInfo(each);
                    each.mStarCount = HeroStarCfgMgr.GetSingleton().GetMaxStarByPinZhi((int)wujiangInfo.mPinZhi);
                    heroInfos.Add(each);
                }
            }

            return heroInfos;
        }

    }
}
