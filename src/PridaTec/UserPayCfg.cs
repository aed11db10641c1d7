/*
 * Holds payment-goods settings loaded from two tables and answers purchase queries for the main
 * player. Init fills sPayCfgs from UserPayGoods.txt and s1stPayCfgs from UserPayGoods_1st.txt
 * using the same column layout. While reading the second table it records the highest ID among its
 * UPT_ZUANSHI goods. GetPayCfg and GetPayCfgByType search the second list before the first, and
 * GetCur1stChongZhiRMB combines the main player's purchase records with that highest ID. Init must
 * run before any lookup, because both lists start null.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class UserPayCfg
    {
        /// <summary>
        /// Both lists start null and are created on the first Init; each Init clears and refills
        /// them.
        /// </summary>
        public static List<UserPayCfg> sPayCfgs = null;
        public static List<UserPayCfg> s1stPayCfgs = null;
        public uint ID { get; private set; }
        public PublicEnum.UserPayGoodsType Type { get; private set; }
        public string desc { get; private set; }
        public uint rmbCount { get; private set; }
        public string icon { get; private set; }
        public string smallIcon { get; private set; }
        public uint ZuanShiCount { get; private set; }
        public uint ZuanShiAward { get; private set; }
        public uint ZuanShiExtAward { get; private set; }
        public uint ZuanShiExtAwardTime { get; private set; }
        public bool IsRecommand { get; private set; }
        /// <summary>
        /// Highest ID among the UPT_ZUANSHI rows of the second table. It is reset to 0 when that
        /// table starts loading, so it stays 0 if the table has no such row.
        /// </summary>
        static uint sMax1stChongZhiID = 0;
        /// <summary>
        /// Returns how many more purchases of this item still grant the extra award. It gives 0 if
        /// no extra award is set, and the full ZuanShiExtAwardTime if the main player has no record
        /// for this ID. Otherwise it gives the remainder: a limit of 3 with buyCount 1 gives 2, and
        /// buyCount 3 or more gives 0.
        /// </summary>
        public uint GetExtAwardTimeLeft()
        {
            if (ZuanShiExtAward == 0)
                return 0;
            UserPayInfoItem curBuyRcd = PlayState.mainPlayer.Attribute.UserPayInfo.Find((UserPayInfoItem m) =>
            {
                return m.GoodsID == ID;
            });
            if (curBuyRcd == null)
                return ZuanShiExtAwardTime;
            // Checked before subtracting because both values are unsigned, so a buyCount above the
            // limit would otherwise wrap around to a huge number.
            if (curBuyRcd.buyCount >= ZuanShiExtAwardTime)
                return 0;
            return ZuanShiExtAwardTime - curBuyRcd.buyCount;
        }

        static public void Init()
        {
            if (sPayCfgs == null)
                sPayCfgs = new List<UserPayCfg>();
            sPayCfgs.Clear();
            {
                System.IO.Stream sm = ResourceControl.ResourceManager.Open("GameData/UserPayGoods.txt");
                System.IO.StreamReader sr = new System.IO.StreamReader(sm, System.Text.Encoding.UTF8);
                string t;
                while ((t = sr.ReadLine()) != null)
                {
                    char[] delimiter = { ' ', '\t' };
                    string[] substrings = t.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    // Only lines whose first token is a standalone "#" are records.
                    if (substrings.Length <= 0 || "#" != substrings[0])
                        continue;

                    UserPayCfg newItem = new UserPayCfg();
                    // Index 0 is the "#" marker; the eleven columns after it are read in this
                    // fixed order, and the second table below uses the same order.
                    int substringIndex = 1;
                    newItem.ID = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.Type = (PublicEnum.UserPayGoodsType)Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.desc = Convert.ToString(substrings[substringIndex++]);
                    newItem.rmbCount = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.icon = Convert.ToString(substrings[substringIndex++]);
                    newItem.ZuanShiCount = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiAward = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiExtAward = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiExtAwardTime = Convert.ToUInt32(substrings[substringIndex++]);
                    // Only the value 1 marks an item as recommended; any other number gives false.
                    newItem.IsRecommand = Convert.ToUInt32(substrings[substringIndex++]) == 1;
                    newItem.smallIcon = Convert.ToString(substrings[substringIndex++]);
                    // A trailing "|...|" token followed by a nonzero string-table ID replaces desc
                    // with localized text, but only in play mode.
                    if (UnityEngine.Application.isPlaying && substrings.Length - 2 > 0 && substrings[substrings.Length - 2] == "|...|")
                    {
                        uint descId = Convert.ToUInt32(substrings[substrings.Length - 1]);
                        if (descId != 0)
                            newItem.desc = StrTable.getStr(descId, "UserPayGoods.txt");
                    }
                    sPayCfgs.Add(newItem);
                }
                sr.Close();
                sr.Dispose();
                sm.Close();
                sm.Dispose();
            }
            if (s1stPayCfgs == null)
                s1stPayCfgs = new List<UserPayCfg>();
            s1stPayCfgs.Clear();
            {
                System.IO.Stream sm = ResourceControl.ResourceManager.Open("GameData/UserPayGoods_1st.txt");
                System.IO.StreamReader sr = new System.IO.StreamReader(sm, System.Text.Encoding.UTF8);
                string t;
                sMax1stChongZhiID = 0;
                while ((t = sr.ReadLine()) != null)
                {
                    char[] delimiter = { ' ', '\t' };
                    string[] substrings = t.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    if (substrings.Length <= 0 || "#" != substrings[0])
                        continue;
                    UserPayCfg newItem = new UserPayCfg();
                    int substringIndex = 1;
                    newItem.ID = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.Type = (PublicEnum.UserPayGoodsType)Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.desc = Convert.ToString(substrings[substringIndex++]);
                    newItem.rmbCount = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.icon = Convert.ToString(substrings[substringIndex++]);
                    newItem.ZuanShiCount = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiAward = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiExtAward = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.ZuanShiExtAwardTime = Convert.ToUInt32(substrings[substringIndex++]);
                    newItem.IsRecommand = Convert.ToUInt32(substrings[substringIndex++]) == 1;
                    newItem.smallIcon = Convert.ToString(substrings[substringIndex++]);
                    if (UnityEngine.Application.isPlaying && substrings.Length - 2 > 0 && substrings[substrings.Length - 2] == "|...|")
                    {
                        uint descId = Convert.ToUInt32(substrings[substrings.Length - 1]);
                        if (descId != 0)
                            newItem.desc = StrTable.getStr(descId, "UserPayGoods_1st.txt");
                    }
                    s1stPayCfgs.Add(newItem);
                    // GetCur1stChongZhiRMB uses this highest UPT_ZUANSHI ID as its cutoff for
                    // purchase records.
                    if (newItem.Type == PublicEnum.UserPayGoodsType.UPT_ZUANSHI && newItem.ID > sMax1stChongZhiID)
                        sMax1stChongZhiID = newItem.ID;
                }
                sr.Close();
                sr.Dispose();
                sm.Close();
                sm.Dispose();
            }
        }
        /// <summary>
        /// Walks every purchase record of the main player and keeps those whose GoodsID is at most
        /// sMax1stChongZhiID. It resolves each one through GetPayCfg and returns the largest
        /// rmbCount, or 0 if nothing matches. For example, cutoff 6 with records for goods 2
        /// (rmbCount 30), goods 5 (rmbCount 98) and goods 10 gives 98, and goods 10 is ignored.
        /// </summary>
        static public uint GetCur1stChongZhiRMB()
        {
            uint max = 0;
            for (int i = 0; i < PlayState.mainPlayer.Attribute.UserPayInfo.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.UserPayInfo[i].GoodsID <= sMax1stChongZhiID)
                {
                    UserPayCfg temp = GetPayCfg(PlayState.mainPlayer.Attribute.UserPayInfo[i].GoodsID);
                    // A record whose ID has no loaded config is skipped rather than counted.
                    if (temp != null)
                    {
                        if (temp.rmbCount > max)
                            max = temp.rmbCount;
                    }
                }
            }
            return max;
        }
        /// <summary>
        /// Searches the second table first, so an ID present in both resolves to its
        /// UserPayGoods_1st.txt entry; returns null when neither table has it.
        /// </summary>
        static public UserPayCfg GetPayCfg(uint id)
        {
            UserPayCfg ret = s1stPayCfgs.Find((UserPayCfg m) =>
            {
                return m.ID == id;
            });
            if (ret == null)
                ret = sPayCfgs.Find((UserPayCfg m) =>
                {
                    return m.ID == id;
                });
            return ret;
        }
        /// <summary>
        /// Uses the same search order as GetPayCfg but matches on type, returning the first item of
        /// that type.
        /// </summary>
        static public UserPayCfg GetPayCfgByType(uint type)
        {
            UserPayCfg ret = s1stPayCfgs.Find((UserPayCfg m) =>
            {
                return (uint)m.Type == type;
            });
            if (ret == null)
                ret = sPayCfgs.Find((UserPayCfg m) =>
                {
                    return (uint)m.Type == type;
                });
            return ret;
        }

        /// <summary>
        /// Returns the list object itself, so changes the caller makes affect every later lookup.
        /// </summary>
        static public List<UserPayCfg> GetCurBuyList()
        {
            return s1stPayCfgs;
        }
    }
}
