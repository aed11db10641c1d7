/*
 * Loads per-level upgrade rows from GameData/KengWeiUpgrade.txt into a dictionary keyed by level,
 * then derives levels and experience from them. GetCurLevel and GetCurExp start at a given level
 * and add each row's mNextExp to a running total until the total reaches the experience passed in.
 * Both index the dictionary by consecutive integers from lastlevel up to Count - 1, so they expect
 * levels numbered 0 to Count - 1 with no gaps.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using System;

namespace PridaTec
{
    public class KengweiUpgradeMrg : Singleton<KengweiUpgradeMrg>
    {

        public Dictionary<int, KengweiUpgrade> KengweiUpgradeDic = new Dictionary<int, KengweiUpgrade>();


        public KengweiUpgradeMrg()
        {
            Stream stream = ResourceManager.Open("GameData/KengWeiUpgrade.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);//直接读资料时需要使用utf8编码来转换

            string str;
            while ((str = reader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] items = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                // Splitting happens before the check, so a '#' preceded by spaces still counts as
                // a data row. Blank lines give no tokens and are skipped.
                if (items.Length == 0 || "#" != items[0])
                {
                    continue;
                }

                KengweiUpgrade info = new KengweiUpgrade(items);
                // A repeated level replaces the earlier row.
                KengweiUpgradeDic[info.mLevel] = info;
            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns the number of rows, not the largest level key; the two match only when levels
        /// run from 0 to Count - 1.
        /// </summary>
        public int GetMaxLevel()
        {
            return KengweiUpgradeDic.Count;
        }

        /// <summary>
        /// Logs an error and returns null for an unknown level, so callers must handle null.
        /// </summary>
        public KengweiUpgrade GetKengweiUpgradeInfo(int mlevel)
        {
            if(!KengweiUpgradeDic.ContainsKey(mlevel))
            {
                Debug.LogError("the key notfind in KengweiUpgrade.txt");
                return null;
            }
            return KengweiUpgradeDic[mlevel];
        }


        /// <summary>
        /// Example with mNextExp of 100, 200 and 300 for levels 0, 1 and 2, and lastlevel=0,
        /// curAllExp=250, curlevel=1, levelLimit=10: the total reaches 100 and then 300 at i=1,
        /// where 250 &lt;= 300. Since lastlevel 0 is not curlevel 1, superExp is 100 and the method
        /// returns 150.
        /// </summary>
        public int GetCurExp(int lastlevel,int curAllExp,int curlevel,int levelLimit)
        {
            int mcurlevelexp = 0;
            int totalExp = 0;           
            for (int i = lastlevel; i < KengweiUpgradeDic.Count; i++)
            {
                totalExp += KengweiUpgradeDic[i].mNextExp;

                if (curAllExp <= totalExp)
                {             
                    //  if leveing > limit 返回进阶的经验差
                    if (curlevel > levelLimit)
                    {
                        // Above the limit, the result is the experience still missing to reach the
                        // running total, not the progress into the level.
                        mcurlevelexp = totalExp - curAllExp;
                        break;
                    }
                    else
                    {
                        //第二次升级时(1-2) 返回curAllExp 距离第一次升级(super.1-2)的差值
                        if (lastlevel++ == curlevel)
                        {
                            mcurlevelexp = curAllExp;
                            break;
                        }
                        else
                        {
                            // The comparison above has already advanced lastlevel. So j runs from
                            // the starting level + 1 to curlevel, and the loop sums mNextExp for
                            // the starting level through curlevel - 1.
                            int superExp = 0;
                            for (int j = lastlevel; j <= curlevel; j++)
                            {
                                superExp += KengweiUpgradeDic[j - 1].mNextExp;
                            }

                            mcurlevelexp = curAllExp - superExp;
                            break;
                        }
                    }
                }
                //如果curAllExp > 100级所升经验  那就只返回经验差
                if (i == 99 && curAllExp > totalExp)
                {
                    // This branch applies only when i equals 99 and the experience is beyond the
                    // running total.
                    mcurlevelexp = curAllExp - totalExp;
                }
            }
            return mcurlevelexp;
        }

        /// <summary>
        /// Example with mNextExp of 100, 200 and 300 and lastlevel=0: curAllExp=250 stops at i=1
        /// (250 &lt; 300) and gives level 1, while exactly 300 gives level 2. Past every row the
        /// result is GetMaxLevel(). If lastlevel is already at or past Count, the loop never runs
        /// and the result is 0.
        /// </summary>
        public int GetCurLevel(int lastlevel,int curAllExp, int levelLimit)
        {          
            int totalExp = 0;
            int curlevel = 0;
          
            for (int i = lastlevel; i < KengweiUpgradeDic.Count; i++)
            {
                totalExp += KengweiUpgradeDic[i].mNextExp;

                if (curAllExp < totalExp)
                {
                    curlevel = i;
                    break;
                }
                else if(curAllExp == totalExp)
                {
                    curlevel = i + 1;
                    break;
                }
                if (i == GetMaxLevel() - 1 && curAllExp > totalExp)
                {
                    curlevel = GetMaxLevel();
                    break;
                }
            }

            // Clamps the result so it never exceeds levelLimit.
            if (curlevel >= levelLimit)
            {
                curlevel = levelLimit;
            }

            return curlevel;
        }
    }
}
