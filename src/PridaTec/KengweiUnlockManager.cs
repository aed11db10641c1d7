/*
 * Loads KengWeiUnlock rows, one per jie and first position. They are kept in file order in
 * KengweiJinjieList and also under a string key in KengWeiUnlockDic. The list backs the jie
 * queries and the counting methods, while GetKengWeiUnlockDictInfo reads the dictionary.
 * GetCurKengWeiJinJieTimes combines the list with a formation slot of PlayState.mainPlayer.
 */
using System.Collections.Generic;
using System.IO;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    public class KengWeiUnlock
    {
        public int jie;
        public int FirstCanAcitiveFuyinPosition;
        public string quality;
        public int levellimit;
        public int needGold;
        public string needgoods1id;
        public int needgoods1cnum;
        public string needgoods2id;
        public int needgoods2cnum;
        public string needgoods3id;
        public int needgoods3cnum;
        public string needgoods4id;
        public int needgoods4cnum;
        public float attack;
        public float spell;
        public float armor;
        public float spellRes;
        public float hp;
        /// <summary>
        /// Reads 18 columns after the "#" marker. The optional "|...|" trailer, checked only while
        /// playing, can replace quality with a StrTable.getStr lookup unless its index is 0.
        /// </summary>
        public KengWeiUnlock(string[] items)
        {
            int index = 1;
            {
                jie = System.Convert.ToInt32(items[index++]);
                FirstCanAcitiveFuyinPosition = System.Convert.ToInt32(items[index++]);
                quality = items[index++];
                levellimit = System.Convert.ToInt32(items[index++]);
                needGold = System.Convert.ToInt32(items[index++]);
                needgoods1id = items[index++];
                needgoods1cnum = System.Convert.ToInt32(items[index++]);
                needgoods2id = items[index++];
                needgoods2cnum = System.Convert.ToInt32(items[index++]);
                needgoods3id = items[index++];
                needgoods3cnum = System.Convert.ToInt32(items[index++]);
                needgoods4id = items[index++];
                needgoods4cnum = System.Convert.ToInt32(items[index++]);
                attack = float.Parse(items[index++]);
                spell = float.Parse(items[index++]);
                armor = float.Parse(items[index++]);
                spellRes = float.Parse(items[index++]);
                hp = float.Parse(items[index++]);
                if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint strIndex = System.Convert.ToUInt32(items[items.Length - 1]);
                    if (strIndex != 0)
                    {
                        quality = StrTable.getStr(strIndex, "KengWeiUnlock.txt");
                    }
                }
            }
        }
    }
    public class KengWeiUnlockMrg : Singleton<KengWeiUnlockMrg>
    {
        public List<KengWeiUnlock> KengweiJinjieList = new List<KengWeiUnlock>();
        public Dictionary<string, KengWeiUnlock> KengWeiUnlockDic = new Dictionary<string, KengWeiUnlock>();
        public KengWeiUnlockMrg()
        {
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiUnlock.txt");
            StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                char[] splitArray = { ' ', '\t' };
                string[] items = strLine.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    KengWeiUnlock table = new KengWeiUnlock(items);
                    KengweiJinjieList.Add(table);
                    // The key is the decimal digits of jie followed by those of the position, with
                    // no separator. So jie 1, position 12 and jie 11, position 2 both give "112".
                    // Only the first row per key is stored, but every row still goes into the
                    // list.
                    string key = table.jie.ToString() + table.FirstCanAcitiveFuyinPosition.ToString();
                    if (!KengWeiUnlockDic.ContainsKey(key))
                    {
                        KengWeiUnlockDic.Add(key, table);
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Returns a new list of matching rows in file order, empty when none match.
        /// </summary>
        public List<KengWeiUnlock> GetKengWeiUnlockListInfo(uint jie)
        {
            List<KengWeiUnlock> temp = new List<KengWeiUnlock>();
            for (int i = 0; i < KengweiJinjieList.Count; i++)
            {
                if (KengweiJinjieList[i].jie == jie)
                {
                    temp.Add(KengweiJinjieList[i]);
                }
            }
            return temp;
        }

        public KengWeiUnlock GetKengWeiUnlockDictInfo(int jie, int fuyin)
        {
            string key = jie.ToString() + fuyin.ToString();
            if (!KengWeiUnlockDic.ContainsKey(key))
            {
                return null;
            }
            return KengWeiUnlockDic[key];
        }
        /// <summary>
        /// Returns the quality of the first row with this jie, or an empty string when there is
        /// none.
        /// </summary>
        public string GetLabelForLevel(int jie)
        {
            for (int i = 0; i < KengweiJinjieList.Count; i++)
            {
                if (KengweiJinjieList[i].jie == jie)
                {
                    return KengweiJinjieList[i].quality;
                }
            }
            return "";
        }
        /// <summary>
        /// Counts the rows whose levellimit the player has reached and multiplies by five: three
        /// such rows give 15.
        /// </summary>
        public int GetCanJinJieTimes(int playerlevel)
        {
            int templevel = 0;
            for (int i = 0; i < KengweiJinjieList.Count; i++)
            {
                if (KengweiJinjieList[i].levellimit <= playerlevel)
                {
                    templevel++;
                }
            }
            return templevel *5;
        }

        /// <summary>
        /// kengweiindex is cast directly to eFormationJob; a slot that is not found gives 0.
        /// </summary>
        public int GetCurKengWeiJinJieTimes(int kengweiindex)
        {
            int tempjundengtimes = 0;
            KengWeiInfo temppjunfInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            if (temppjunfInfo == null)
            {
                return 0;
            }
            // Adds one for each row with jie below the slot's mJinJieLevel and one for each true
            // entry in mFYUnlockPos. Example: mJinJieLevel 3, rows with jie 1, 1, 2, 3 and two
            // unlocked positions give 3 + 2 = 5.
            for (int i = 0; i < KengweiJinjieList.Count; i++)
            {
                if (KengweiJinjieList[i].jie < temppjunfInfo.mJinJieLevel)
                {
                    tempjundengtimes++;
                }
            }
            for (int i = 0; i < temppjunfInfo.mFYUnlockPos.Length; i++)
            {
                if (temppjunfInfo.mFYUnlockPos[i])
                {
                    tempjundengtimes++;
                }
            }
            return tempjundengtimes;
        }
    }
}
