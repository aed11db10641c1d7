/*
 * Loads privilege-card settings from GameData/TeQuanCard.txt into a static list and looks them up
 * by card type. Init reads the file line by line and keeps only records whose first token is a
 * standalone "#". It maps the columns after that marker to properties in a fixed order and, in
 * play mode, may swap Name for a string-table entry. GetCardCfg searches that list, so Init must
 * run before any lookup.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class TeQuanCardCfg
    {
        /// <summary>
        /// Starts null and is created by the first Init; each later Init clears and refills it, so
        /// the whole table is replaced rather than appended to.
        /// </summary>
        static List<TeQuanCardCfg> sTeQuanCardCfgs = null;
        public PublicEnum.UserPayGoodsType Type { get; private set; }
        public string Name { get; private set; }
        public uint Day { get; private set; }
        public uint LiJiFanZuan { get; private set; }
        public string LiJiFanWuPin { get; private set; }
        public uint LiJiFanWuPinCnt { get; private set; }
        public uint PerDayFanZuan { get; private set; }
        public string PerDayFanWuPin { get; private set; }
        public uint PerDayFanWuPinCnt{ get; private set; }

        static public void Init()
        {
            if (sTeQuanCardCfgs == null)
                sTeQuanCardCfgs = new List<TeQuanCardCfg>();
            sTeQuanCardCfgs.Clear();
            {
                System.IO.Stream sm = ResourceControl.ResourceManager.Open("GameData/TeQuanCard.txt");
                System.IO.StreamReader sr = new System.IO.StreamReader(sm, System.Text.Encoding.UTF8);
                string t;
                while ((t = sr.ReadLine()) != null)
                {
                    char[] delimiter = { ' ', '\t' };
                    string[] substrings = t.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    // Only lines whose first whitespace-separated token is exactly "#" are
                    // records; blank lines and lines such as "#abc" are skipped.
                    if (substrings.Length <= 0 || "#" != substrings[0])
                        continue;
                    TeQuanCardCfg newItem = new TeQuanCardCfg();
                    // Index 0 holds the "#" marker, so columns start at 1 and are read in this
                    // exact order; a record with fewer than ten tokens throws while reading.
                    int substringIndex = 1;
                    newItem.Type = (PublicEnum.UserPayGoodsType)Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.Name = Convert.ToString(substrings[substringIndex++]);
                    newItem.Day = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.LiJiFanZuan = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.LiJiFanWuPin = Convert.ToString(substrings[substringIndex++]);
                    newItem.LiJiFanWuPinCnt = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.PerDayFanZuan = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.PerDayFanWuPin = Convert.ToString(substrings[substringIndex++]);
                    newItem.PerDayFanWuPinCnt = Convert.ToUInt32(substrings[substringIndex++]);
                    // A record may end with the token "|...|" followed by a string-table ID. Only
                    // in play mode and only for a nonzero ID does the localized text replace Name.
                    if (UnityEngine.Application.isPlaying && substrings.Length - 2 > 0 && substrings[substrings.Length - 2] == "|...|")
                    {
                        uint descId = 0;
                        descId = Convert.ToUInt32(substrings[substrings.Length - 1]);
                        if (descId != 0)
                            newItem.Name = StrTable.getStr(descId, "TeQuanCard.txt");
                    }
                    sTeQuanCardCfgs.Add(newItem);
                }
                sr.Close();
                sr.Dispose();
                sm.Close();
                sm.Dispose();
            }
        }

        /// <summary>
        /// Returns the first loaded card whose numeric type equals type, or null when none matches.
        /// </summary>
        public static TeQuanCardCfg GetCardCfg(uint type)
        {
            return sTeQuanCardCfgs.Find(
                (TeQuanCardCfg m)=>{
                    return (uint)m.Type == type;
            });
        }
    }
}
