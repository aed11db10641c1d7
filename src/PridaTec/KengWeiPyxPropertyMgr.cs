/*
 * Loads three GameData tables (KengWeiFuMo, KengWeiFuMoOpen, KengWeiFuMoUpgrade) and answers
 * lookups on them. The constructor runs LoadPyxCfg, LoadPyxOpen and LoadPyxUpgrade. The first
 * reads single values by their line position, and the others build lists of KWPyxOpenPropery and
 * KWPyxUpgradeProperty rows from "#" lines. GetKWFuMoOpen and GetKWFuMoUpgradeProperty scan those
 * lists for the first match and return null when none fits. mMaxLevel records the highest level
 * seen while loading.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace PridaTec
{
    public class KWPyxOpenPropery
    {
        public int kw;
        public int pos;
        public int kwBigJinJie;
        public int kwMinSmallJinJie;
        /// <summary>
        /// Reads four integer columns after the "#" marker; extra tokens are ignored.
        /// </summary>
        public KWPyxOpenPropery(string[] items)
        {
            kw = System.Convert.ToInt32(items[1]);
            pos = System.Convert.ToInt32(items[2]);
            kwBigJinJie = System.Convert.ToInt32(items[3]);
            kwMinSmallJinJie = System.Convert.ToInt32(items[4]);
        }
    }
    public class KWPyxUpgradeProperty
    {
        public int type;
        public int level;
        public int lostJinBi;
        public int toJinCui;
        public string expendCaiNiao;
        public int lostCaiNiao;
        public int lostExp;
        public int toExp;
        public KWPyxUpgradeProperty(string[] items)
        {
            int index = 1;
            type= System.Convert.ToInt32(items[index++]);
            level = System.Convert.ToInt32(items[index++]);
            lostJinBi = System.Convert.ToInt32(items[index++]);
            toJinCui = System.Convert.ToInt32(items[index++]);
            // Column 5 is either "0" or an id and count joined by '_'. "0" leaves expendCaiNiao
            // null and lostCaiNiao 0, while "1001_5" gives expendCaiNiao "1001" and lostCaiNiao 5.
            // A value without '_' throws IndexOutOfRangeException. index advances in both
            // branches, so lostExp and toExp always come from columns 6 and 7.
            if (!items[index].Equals("0"))
            {
                string[] str = items[index++].Split('_');
                expendCaiNiao = str[0];
                lostCaiNiao = System.Convert.ToInt32(str[1]);
            }
            else
            {
                index++;
            }
            lostExp = System.Convert.ToInt32(items[index++]);
            toExp = System.Convert.ToInt32(items[index++]);
        }
    }
    public class KengWeiPyxPropertyMgr : Singleton<KengWeiPyxPropertyMgr>
    {
        public int mPyxSmeltCostJinCui;
        public int mPyxSmeltMultiCnt;
        public int mPyxMustCnt;
        public int mPyxMustPrizeId;
        public string mPyxMustString;
        public int mMaxLevel;
        private List<KWPyxOpenPropery> mKWPyxOpenList = new List<KWPyxOpenPropery>();
        private List<KWPyxUpgradeProperty> mKWPhyUpgradeList = new List<KWPyxUpgradeProperty>();
        public KengWeiPyxPropertyMgr()
        {
            LoadPyxCfg();
            LoadPyxOpen();
            LoadPyxUpgrade();
        }
        private void LoadPyxCfg()
        {
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiFuMo.txt");
            StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.UTF8);
            List<string> tempStrList = new List<string>();
            string readLine;
            while ((readLine = streamReader.ReadLine()) != null)
            {
                // Split on tab only, without removing empties, so only lines with exactly two
                // tab-separated fields count. The first field is ignored and the second is kept as
                // a value.
                string[] items = readLine.Split('\t');
                if (items.Length == 2)
                {
                    tempStrList.Add(items[1]);
                }
            }
            // Values are taken by position among the kept lines: 0, 1, 3, 4 and 6 are used, and 2
            // and 5 are skipped. Fewer than seven kept lines throws ArgumentOutOfRangeException.
            int index = 0;
            mPyxSmeltCostJinCui = System.Convert.ToInt32(tempStrList[index++]);
            mPyxSmeltMultiCnt = System.Convert.ToInt32(tempStrList[index++]);
            index++;
            mPyxMustCnt = System.Convert.ToInt32(tempStrList[index++]);
            mPyxMustPrizeId = System.Convert.ToInt32(tempStrList[index++]);
            index++;
            mPyxMustString = tempStrList[index++];

            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }
        private void LoadPyxOpen()
        {
            // Cleared first so a repeated load does not append duplicates.
            mKWPyxOpenList.Clear();
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiFuMoOpen.txt");
            StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine;
            char[] splitArray = { ' ', '\t' };
            while ((strLine = streamReader.ReadLine()) != null)
            {
                string[] items = strLine.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && items[0].Equals("#"))
                {
                    KWPyxOpenPropery table = new KWPyxOpenPropery(items);
                    mKWPyxOpenList.Add(table);
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        private void LoadPyxUpgrade()
        {
            mKWPhyUpgradeList.Clear();
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiFuMoUpgrade.txt");
            StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine;
            char[] splitArray = { ' ', '\t' };
            while ((strLine = streamReader.ReadLine()) != null)
            {
                string[] items = strLine.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && items[0].Equals("#"))
                {
                    KWPyxUpgradeProperty table = new KWPyxUpgradeProperty(items);
                    mKWPhyUpgradeList.Add(table);
                    // mMaxLevel starts at the int default 0 and is never lowered here. It ends as
                    // the largest level in the table, or 0 if the table has no rows.
                    if (table.level > mMaxLevel)
                    {
                        mMaxLevel = table.level;
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Linear scan; the first row in file order matching both type and level wins.
        /// </summary>
        public KWPyxUpgradeProperty GetKWFuMoUpgradeProperty(int type, int level)
        {
            for (int i = 0; i < mKWPhyUpgradeList.Count; i++)
            {
                if (mKWPhyUpgradeList[i].level == level && mKWPhyUpgradeList[i].type == type)
                {
                    return mKWPhyUpgradeList[i];
                }
            }
            return null;
        }

        public KWPyxOpenPropery GetKWFuMoOpen(int kw, int pos)
        {
            // List.Find returns the first match in list order, or null when no row matches.
            return mKWPyxOpenList.Find(xxx => xxx.kw == kw && xxx.pos == pos);
        }
    }
}
