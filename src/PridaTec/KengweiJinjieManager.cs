/*
 * Loads the KengWeiJinJie table into rows keyed by jie and serves them by jie. Each row holds
 * display fields and five per-jie attribute values. During play, an optional trailer can replace
 * PinZhiName via StrTable.getStr.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
namespace PridaTec
{
    public class KengWeiJinJie
    {
        public int jie;
        public string PinZhiName;
        public int colortype;
        public int titeNum;
        public float jieAttack;
        public float jieSpell;
        public float jieArmor;
        public float jieSpellRes;
        public float jieHp;
        public int ParticleName;
        public KengWeiJinJie(string[] items)
        {
            int index = 1;
            {
                jie = System.Convert.ToInt32(items[index++]);
                PinZhiName = items[index++];
                colortype = System.Convert.ToInt32(items[index++]);
                titeNum = System.Convert.ToInt32(items[index++]);
                jieAttack = System.Convert.ToSingle(items[index++]);
                jieSpell = System.Convert.ToSingle(items[index++]);
                jieArmor = System.Convert.ToSingle(items[index++]);
                jieSpellRes = System.Convert.ToSingle(items[index++]);
                jieHp = System.Convert.ToSingle(items[index++]);
                ParticleName = System.Convert.ToInt32(items[index++]);
                // When the second-to-last token is "|...|", the last token is a string index for
                // PinZhiName; an index of 0 keeps the column text.
                if (Application.isPlaying && items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint strIndex = System.Convert.ToUInt32(items[items.Length - 1]);
                    if (strIndex != 0)
                    {
                        PinZhiName = StrTable.getStr(strIndex, "KengWeiJinJie.txt");
                    }
                }
            }
        }
    }
    public class KengWeiJinJieMrg : Singleton<KengWeiJinJieMrg>
    {
        public Dictionary<int, KengWeiJinJie> KengWeiJinJieDic = new Dictionary<int, KengWeiJinJie>();
        public KengWeiJinJieMrg()
        {
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiJinJie.txt");
            StreamReader streamReader = new StreamReader(fs, Encoding.UTF8);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                char[] splitArray = { ' ', '\t' };
                string[] items = strLine.Split(splitArray, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    KengWeiJinJie table = new KengWeiJinJie(items);
                    // A later row with the same jie replaces the earlier one.
                    KengWeiJinJieDic[table.jie] = table;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// Logs an error and returns null for an unknown jie, so callers must check for null.
        /// </summary>
        public KengWeiJinJie GetKengWeiJinJieInfo(int jie)
        {
            if (!KengWeiJinJieDic.ContainsKey(jie))
            {
                Debug.LogError("the key not find in KengWeiJinJie.txt");
                return null;
            }
            return KengWeiJinJieDic[jie];
        }

        /// <summary>
        /// Returns the number of distinct jie keys. This equals the highest jie only when the keys
        /// run without gaps from 1: keys 1 to 8 give 8.
        /// </summary>
        public int GetJinJieMaxLevel()
        {
            return KengWeiJinJieDic.Count;
        }
    }
}
