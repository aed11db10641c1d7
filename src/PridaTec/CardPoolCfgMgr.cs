/*
 * Loads the card pool table from GameData/CardPool.txt into a singleton and answers lookups on it.
 * The manager's constructor reads the file once and sorts each '#' row into one of three kinds by
 * its token count alone. It builds CardPoolProperty from the collected single values only after
 * the last line has been read. CardPoolCfg rows are kept in file order, together with the highest
 * grade seen for each pool type, and CallCardSupplicationCfg rows feed the per-quality count
 * queries. Lock lists from CardPoolCfg, CardLockNow and GettypetwoLock are ordered by the hero
 * quality that WuJiangPropertyCfgMgr reports, so that manager must be able to answer for every
 * listed ID.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using ResourceControl;
namespace PridaTec
{
    /// <summary>
    /// Holds the pool-wide settings as one object. The constructor consumes its list strictly by
    /// position, so the n-th value in the list lands in the n-th assignment below.
    /// </summary>
    public class CardPoolProperty
    {
        /// <summary>
        /// 魔法之录属性
        /// </summary>
        public int CheckCradByBuleForSum;
        public int  CheckCardByBuleForCardPinzhi;
        public int  CheckCardByBuleForArch;
        public int  CheckCardByBuleForDiamond;
        public int  BuleForCheckCardUpExp;
        public int   RedForCheckCardUpExp;
        public int  BuleCheckForGreenPinzhiMaxKind;
        public int  BuleCheckForBulePinzhiMaxKind;
        public int  BuleCheckForpurplePinzhiMaxKind;
        public int  BuleCheckForOrangePinzhiMaxKind;
        public int  BuleCheckForRedPinzhiMaxKind;
        public int  BuleCheckTimes;
        public int  BuleCheckZheKou;
        public string BuleCheckGreenNumRatio;
        public string  BuleCheckBuleNumRatio;
        public string  BuleCheckPurpleNumRatio;
        public string BuleCheckGoldNumRatio;
        public string  BuleCheckRedNumRatio;
        /// <summary>
        /// 光辉之录属性
        /// </summary>
        public int  RedCheckCardFreeCycle;
        public int  CheckCardByRedForLessCardPinzhi;
        /// <summary>
        /// Filled from one '|'-separated column, in the order the values appear there.
        /// </summary>
        public List<int> BaseConsumeForRed = new List<int>();
        public int  RedForCardFalseprobabilityTimes;
        public string  BuleCallCardForFreeGoodsID;
        public string  RedCallCardForFreeGoodsID;
        public int  RedCheckForGreenPinzhiMaxKind;
        public int  RedCheckForBulePinzhiMaxKind;
        public int  RedCheckForpurplePinzhiMaxKind;
        public int  RedCheckForOrangePinzhiMaxKind;
        public int  RedCheckForRedPinzhiMaxKind;
        public int  RedCheckTimes;
        public int  RedCheckZheKou;
        public string  RedCheckGreenNumRatio;
        public string  RedCheckBuleNumRatio;
        public string  RedCheckPurpleNumRatio;
        public string  RedCheckGoldNumRatio;
        public string  RedCheckRedNumRatio;
       public string kuid;
       public string kuid1;
       public string kuid2;
       public int FirstInGameCanCallCycle;
       public int CanCallCardTimesOneDay;
       public string BuleCheckNumsRound;
       public string RedCheckNumsRound;
       public string JJCGreen;
       public string JJCBule;
       public string JJCPurle;
       public string JJCGold;
       public string JJCRed;
       public int CallCardClickCD;
         /// <summary>
        /// 添加了蓝色召唤卡池和紫色
        /// </summary>
        public CardPoolProperty(List<string> items)
        {
            // i walks the list once and 49 values are read in total; a shorter list throws
            // ArgumentOutOfRangeException at the first missing index.
            int i = 0;
            // Integer columns go through Convert.ToInt32, so a non-numeric value throws
            // FormatException; the ratio, ID, round and JJC columns are kept as raw strings.
            CheckCradByBuleForSum = System.Convert.ToInt32(items[i++]);
            CheckCardByBuleForCardPinzhi = System.Convert.ToInt32(items[i++]);
            CheckCardByBuleForArch = System.Convert.ToInt32(items[i++]);
            CheckCardByBuleForDiamond = System.Convert.ToInt32(items[i++]);
            BuleForCheckCardUpExp = System.Convert.ToInt32(items[i++]);
            RedForCheckCardUpExp = System.Convert.ToInt32(items[i++]);
            BuleCheckForGreenPinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            BuleCheckForBulePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            BuleCheckForpurplePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            BuleCheckForOrangePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            BuleCheckForRedPinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            BuleCheckTimes = System.Convert.ToInt32(items[i++]);
            BuleCheckZheKou = System.Convert.ToInt32(items[i++]);
            BuleCheckGreenNumRatio = items[i++];
            BuleCheckBuleNumRatio = items[i++];
            BuleCheckPurpleNumRatio = items[i++];
            BuleCheckGoldNumRatio = items[i++];
            BuleCheckRedNumRatio = items[i++];
            RedCheckCardFreeCycle = System.Convert.ToInt32(items[i++]);
            CheckCardByRedForLessCardPinzhi = System.Convert.ToInt32(items[i++]);
            // The 21st value is a '|'-separated integer list, e.g. "10|20|30" becomes [10, 20,
            // 30]; every part must parse, or int.Parse throws.
            string intStr = System.Convert.ToString(items[i++]);
            string[] dArr =intStr.Split('|');
            BaseConsumeForRed.Clear();
            for (int j = 0; j < dArr.Length; j++)
            {
                BaseConsumeForRed.Add(int.Parse(dArr[j]));
            }
            RedForCardFalseprobabilityTimes = System.Convert.ToInt32(items[i++]);
            BuleCallCardForFreeGoodsID=System.Convert.ToString(items[i++]);
            RedCallCardForFreeGoodsID=System.Convert.ToString(items[i++]);
            RedCheckForGreenPinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            RedCheckForBulePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            RedCheckForpurplePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            RedCheckForOrangePinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            RedCheckForRedPinzhiMaxKind = System.Convert.ToInt32(items[i++]);
            RedCheckTimes = System.Convert.ToInt32(items[i++]);
            RedCheckZheKou = System.Convert.ToInt32(items[i++]);
            RedCheckGreenNumRatio = items[i++];
            RedCheckBuleNumRatio = items[i++];
            RedCheckPurpleNumRatio = items[i++];
            RedCheckGoldNumRatio = items[i++];
            RedCheckRedNumRatio = items[i++];
            kuid = System.Convert.ToString(items[i++]);
            kuid1 = System.Convert.ToString(items[i++]);
            kuid2 = System.Convert.ToString(items[i++]);
            FirstInGameCanCallCycle = System.Convert.ToInt32(items[i++]);
            CanCallCardTimesOneDay = System.Convert.ToInt32(items[i++]);
            BuleCheckNumsRound=items[i++];
            RedCheckNumsRound = items[i++];
            JJCGreen = items[i++];
            JJCBule = items[i++];
            JJCPurle = items[i++];
            JJCGold = items[i++];
            JJCRed = items[i++];
            CallCardClickCD = System.Convert.ToInt32(items[i++]);
        }
    }
    /// <summary>
    /// One grade of one pool type, built from a 13-token '#' row; items[0] is the marker, and
    /// columns 1 to 11 are read in the order below.
    /// </summary>
    public class CardPoolCfg
    {
        public int CardPoolType;		//卡池类型
        public int CardPoolGrade;		//等阶从1开始
        public int OutputCardAllsum;		//等阶可以获得卡的总次数
        public int UpgradeExpLimit;		//升级卡池经验需求
        public int OutputGreedCard;		//输出绿卡数量
        public int OutputBuleCard;		//输出蓝卡数量
        public int OutputPurpleCard;		//输出紫卡卡数量
        public int OutputOrangeCard;		//输出橙卡数量
        public int OutputRedCard;		//输出红卡数量
        public int UnGetBiLie;           //增加否决概率
        public List<int> LockHeroCfg = new List<int>(); //锁定武将配置
        public CardPoolCfg(string[] items)
        {
            int i = 1;
            CardPoolType = System.Convert.ToInt32(items[i++]);
            CardPoolGrade = System.Convert.ToInt32(items[i++]);
            string lockhero = System.Convert.ToString(items[i++]);
            OutputCardAllsum = System.Convert.ToInt32(items[i++]);
            UpgradeExpLimit = System.Convert.ToInt32(items[i++]);//升级卡池经验需求
            OutputGreedCard = System.Convert.ToInt32(items[i++]); //输出绿卡卡数量
            OutputBuleCard = System.Convert.ToInt32(items[i++]); //输出蓝卡卡数量
            OutputPurpleCard = System.Convert.ToInt32(items[i++]);//输出紫卡数量
            OutputOrangeCard = System.Convert.ToInt32(items[i++]);//输出橙卡卡数量
            // In the file, the UnGetBiLie column comes before the red card count, unlike the field
            // declaration order above.
            UnGetBiLie = System.Convert.ToInt32(items[i++]);//否决概率
            OutputRedCard = System.Convert.ToInt32(items[i++]);//输出红卡数量
            // "0" means no locked heroes; otherwise the column is a '|'-separated list of
            // ID:number pairs, e.g. "101:1|205:2" yields IDs 101 and 205.
            if (lockhero != "0")
            {
                string[] heroid = lockhero.Split('|');
                foreach (string strid in heroid)
                {
                    // Both halves of each pair must parse as integers, and a pair without ':'
                    // throws IndexOutOfRangeException; only the ID half goes into LockHeroCfg.
                    string[] strIdMinNum = strid.Split(':');
                    int[] strIdMinNumInt = new int[2];
                    strIdMinNumInt[0] = int.Parse(strIdMinNum[0]);
                    strIdMinNumInt[1] = int.Parse(strIdMinNum[1]);
                    LockHeroCfg.Add(strIdMinNumInt[0]);

                }
                // Orders the IDs by descending hero quality (mPinZhi) from WuJiangPropertyCfgMgr;
                // List.Sort is not stable, so IDs of equal quality keep no fixed order.
                LockHeroCfg.Sort((int a, int b) =>
                {
                    uint aPinzhi = (uint)Singleton <WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)a).mPinZhi;
                    uint bPinzhi = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)b).mPinZhi;
                    if (aPinzhi > bPinzhi)
                    {
                        return -1;
                    }
                    else if (aPinzhi < bPinzhi)
                    {
                        return 1;
                    }
                    return 0;
                });
            }
        }
    }
    /// <summary>
    /// One per-quality count entry, taken from a 5-token '#' row: pool type, hero quality, a text
    /// column kept as mNone, and the count.
    /// </summary>
    public class CallCardSupplicationCfg
    {
        public int CardType;        // 卡池类型
        public int WJPinZhi;        // 武将品质
        public string mNone;
        public int mSupplicationTimes;  // 次数一卡池类型X卡次数+C  
        public CallCardSupplicationCfg(string[] items)
        {
            int i = 1;
            CardType = System.Convert.ToInt32(items[i++]);
            WJPinZhi = System.Convert.ToInt32(items[i++]);
            mNone = System.Convert.ToString(items[i++]);
            mSupplicationTimes = System.Convert.ToInt32(items[i++]); //卡池X卡次数

        }
    }
    public class CardPoolCfgMgr : Singleton<CardPoolCfgMgr>
    {
        private CardPoolProperty proty;
        /// <summary>
        /// Pool grades in file order; every lookup below scans this list linearly.
        /// </summary>
        private List<CardPoolCfg> cardpoolcfgList = new List<CardPoolCfg>();
        private List<string> Cardpoolproty = new List<string>();
        /// <summary>
        /// Highest CardPoolGrade seen per CardPoolType, updated while rows load.
        /// </summary>
        Dictionary<int, int> maxlevel = new Dictionary<int, int>();
        /// <summary>
        /// Rows from the 5-token lines, in file order; the count queries below read these.
        /// </summary>
        List<CallCardSupplicationCfg> mCallCardSupplicationCfg=new List<CallCardSupplicationCfg>();
        public CardPoolCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/CardPool.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separator = new char[]
		{
			' ',
			'\t'
		};
                // Splitting on spaces and tabs with empty entries removed means no value can
                // contain a space. It also means the token count alone decides what kind of row a
                // line is.
                string[] items = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // Three-token rows ("#", a label, a value) supply CardPoolProperty. Only the value
                // is kept, so their file order must match the order that constructor reads.
                if (items.Length == 3 && "#"==items[0])
                {
                    Cardpoolproty.Add(items[2]);
                }
                else if (13== items.Length && (items.Length != 0 && "#" == items[0]))
                {
                    // Thirteen-token rows are pool grades.
                    CardPoolCfg cfg = new CardPoolCfg(items);
                    cardpoolcfgList.Add(cfg);
                    int max = 0;
                    // Records the grade as the type's maximum if the type is new or the grade is
                    // higher, e.g. grades 3, 1, 5 for type 2 leave 5.
                    if (!maxlevel.TryGetValue(cfg.CardPoolType, out max))
                    {
                        maxlevel.Add(cfg.CardPoolType, cfg.CardPoolGrade);
                    }
                    else
                    {
                        if (max < cfg.CardPoolGrade)
                        {
                            maxlevel[cfg.CardPoolType] = cfg.CardPoolGrade;
                        }
                    }
                }
                else if (5==items.Length && "#" == items[0])
                {
                    // Five-token rows are count entries; rows of any other length, and lines not
                    // starting with "#", are skipped.
                    CallCardSupplicationCfg cfg = new CallCardSupplicationCfg(items);
                    mCallCardSupplicationCfg.Add(cfg);
                }
            
            }
            // Built only after the whole file is read, because the property rows may be spread
            // across it; fewer than 49 such rows make this throw.
            proty = new CardPoolProperty(Cardpoolproty);
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }
        /// <summary>
        /// Copies the quality and count of every row for the type, in file order; the list is empty
        /// when the type has no rows.
        /// </summary>
        public List<CallCardSupItem> GetSupPinzhiAndTimesByType(int type)
        {
            List<CallCardSupItem> supItems = new List<CallCardSupItem>();
            for (int i = 0; i < mCallCardSupplicationCfg.Count; i++)
            {
                if (mCallCardSupplicationCfg[i].CardType == type)
                {
                   CallCardSupItem supItem = new CallCardSupItem();
                    supItem.HeroPinZhi = mCallCardSupplicationCfg[i].WJPinZhi;
                    supItem.SupTims = mCallCardSupplicationCfg[i].mSupplicationTimes;
                    supItems.Add(supItem);
                }
            }
            return supItems;
        }
        //当前阶的抵用次数
        public int GetCurPinZhiSupTimesByType(int Types, int pinzhi)
        {
            // Returns the first row matching both type and quality, or 0 when none matches.
            for (int i = 0; i < mCallCardSupplicationCfg.Count; i++)
            {
                if (mCallCardSupplicationCfg[i].CardType == Types && mCallCardSupplicationCfg[i].WJPinZhi == pinzhi)
                {
                    // Quality 4 adds the VipManager and TeQuanKaPropertyMgr bonus counts to the
                    // configured count; the bonuses are read afresh on each call.
                    if (pinzhi == 4)//其中紫色的
                    {
                        return mCallCardSupplicationCfg[i].mSupplicationTimes + Singleton<VipManager>.GetSingleton().GetPrupleQiYuanTimes + Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetQiYuanCount();
                    }
                    else
                    {
                        return mCallCardSupplicationCfg[i].mSupplicationTimes;
                    }
                }
            }
          return 0;
        }
        //当前类型的总抵用次数
        public int GetSupTimesByType(int type)
        {
            int CurTims = 0;
            // Sums the configured counts of every row of the type, e.g. rows of 3 and 5 give 8.
            for (int i = 0; i < mCallCardSupplicationCfg.Count; i++)
            {
                if (mCallCardSupplicationCfg[i].CardType == type)
                {
                   CurTims += mCallCardSupplicationCfg[i].mSupplicationTimes;
                }
            }
            // Type 2 adds the same two bonus counts that quality 4 receives in
            // GetCurPinZhiSupTimesByType.
            if (type == 2)//紫色卡池的总次数
            {
                return CurTims + Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetQiYuanCount() + Singleton<VipManager>.GetSingleton().GetPrupleQiYuanTimes;
            }
            return CurTims;
        }
        public CardPoolProperty GetcardProty()
        {
           // Returns the shared instance, so a change made by one caller is seen by all others.
           return proty;
        }
        public int GetMaxLevel(int type)
        {
            int max;
            if (maxlevel.TryGetValue(type, out max))
            {
                return max;
            }
            // A type with no rows reports 1 as its maximum grade.
            return 1;
        }
        public CardPoolCfg GetCardPoolCfg(int type, int grade)
        {
            // Linear scan that returns the first row for the type and grade, or null.
            for (int i = 0; i < cardpoolcfgList.Count; i++)
            {
                if (cardpoolcfgList[i].CardPoolType == type && cardpoolcfgList[i].CardPoolGrade == grade)
                {
                    return cardpoolcfgList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers the lock IDs of grades 1 through grade for the type, keeping duplicates, then
        /// sorts them by descending hero quality. Every grade in that range must have a row for the
        /// type, and a grade of 0 or less gives an empty list.
        /// </summary>
        public List<int> CardLockNow(int type, int grade)
        {
            List<int> IDS = new List<int>();
            List<int> ids = new List<int>();
            for (int i = 0; i < grade; i++)
            {
                ids = GetCardPoolCfg(type, (i+1)).LockHeroCfg;
                for (int j = 0; j < ids.Count; j++)
                {
                    IDS.Add(ids[j]);
                }
            }
            // Same descending-quality comparison as in CardPoolCfg.
            IDS.Sort((int a, int b) =>
            {
                uint aPinzhi = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)a).mPinZhi;
                uint bPinzhi = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)b).mPinZhi;
                if (aPinzhi > bPinzhi)
                {
                    return -1;
                }
                else if (aPinzhi < bPinzhi)
                {
                    return 1;
                }
                return 0;
            });
            return IDS;
        }
        /// <summary>
        /// All type 2 rows, in file order.
        /// </summary>
        public List<CardPoolCfg> typetwo()
        {
            List<CardPoolCfg> CPCList = new List<CardPoolCfg>();
            for (int i = 0; i < cardpoolcfgList.Count; i++)
            {
                if (cardpoolcfgList[i].CardPoolType == 2)
                {
                    CPCList.Add(cardpoolcfgList[i]);
                }
            }
            return CPCList;
        }
        /// <summary>
        /// Unlike CardLockNow, this selects type 2 rows whose grade is at most grade instead of
        /// looking up each grade, so gaps in the grades are skipped. Duplicates are kept, and the
        /// result is sorted by descending quality.
        /// </summary>
        public List<int> GettypetwoLock(int grade)
        {
            List<int> IDS = new List<int>();
            List<int> ids = new List<int>();
            List<CardPoolCfg> CPCList = new List<CardPoolCfg>();
            CPCList= typetwo();
            for (int i = 0; i < CPCList.Count; i++)
            {
                if (CPCList[i].CardPoolGrade <= grade)
                {
                    ids = CPCList[i].LockHeroCfg;
                    for (int j = 0; j < ids.Count; j++)
                    {
                        IDS.Add(ids[j]);
                    }
                }
            }
            IDS.Sort((int a, int b) =>
            {
                uint aPinzhi = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)a).mPinZhi;
                uint bPinzhi = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)b).mPinZhi;
                if (aPinzhi > bPinzhi)
                {
                    return -1;
                }
                else if (aPinzhi < bPinzhi)
                {
                    return 1;
                }
                return 0;
            });
            return IDS;
        }
    }
}
