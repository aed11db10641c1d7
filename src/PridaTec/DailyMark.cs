/*
 * Reads two tables from GameData in the managers' constructors: NierMark.txt into DailyMark rows
 * and NierMiaoShu.txt into DailyTiaoJianMiaoShu rows. Both loaders keep only lines whose first
 * space- or tab-separated token is "#". Each stores a row under type * 10 + nandu, and a later row
 * replaces an earlier one with the same key. While the game is playing, text rows can swap their
 * inline columns for StrTable entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// One NierMark row: after the "#" marker come type, nandu, jichuparm, parm1 and parm2 as ints,
    /// then parm3 as text.
    /// </summary>
    public class DailyMark
    {
        public int type;
        public int nandu;
        public int jichuparm;
        public int parm1;
        public int parm2;
        public string parm3;
        public DailyMark(string[] items)
        {
            int i = 1;
            type = int.Parse(items[i++]);
            nandu = int.Parse(items[i++]);
            jichuparm = int.Parse(items[i++]);
            parm1 = int.Parse(items[i++]);
            parm2 = int.Parse(items[i++]);
            parm3 = items[i++];
        }
    }

    public class DailyMarkMgr : Singleton<DailyMarkMgr>
    {
        public Dictionary<int, DailyMark> DailyMarkDic = new Dictionary<int, DailyMark>();

        public DailyMarkMgr()
        {
            System.IO.Stream sr = ResourceControl.ResourceManager.Open("GameData/NierMark.txt");
            System.IO.StreamReader path = new System.IO.StreamReader(sr, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = path.ReadLine()) != null)
            {
                char[] splitChars = { ' ', '\t' };
                string[] items = strLine.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length != 0 && "#" == items[0])
                {
                    DailyMark di = new DailyMark(items);
                    // Example: type 2 and nandu 3 give key 23. The keys stay distinct per pair
                    // only while nandu is between 0 and 9.
                    DailyMarkDic[di.type * 10 + di.nandu] = di;
                }
            }
            path.Close();
            path.Dispose();
            sr.Close();
            sr.Dispose();
        }
        /// <summary>
        /// The argument is used as the whole key, so callers pass type * 10 + nandu. A missing key
        /// logs an error and returns null.
        /// </summary>
        public DailyMark GetMarkByShuJu(int nandu)
        {
            if (!DailyMarkDic.ContainsKey(nandu))
            {
                Debug.LogError("not find the key in NierMark.txt");
                return null;
            }
            return DailyMarkDic[nandu];
        }
    }

    /// <summary>
    /// One NierMiaoShu row of ten columns after the "#" marker. Lines are split on whitespace, so
    /// each text column must be a single token with no spaces.
    /// </summary>
    public class DailyTiaoJianMiaoShu
    {
        public int type;
        public int nandu;
        public string nanduname;
        public string mubiaomiaosu;
        public string jigemiaosu;
        public string liushi;
        public string qishi;
        public string bashi;
        public string jiushi;
        public string yibai;

        public DailyTiaoJianMiaoShu(string[] items)
        {
            int i = 1;
            type = int.Parse(items[i++]);
            nandu = int.Parse(items[i++]);
            nanduname = items[i++];
            mubiaomiaosu = items[i++];
            jigemiaosu = items[i++];
            liushi = items[i++];
            qishi = items[i++];
            bashi = items[i++];
            jiushi = items[i++];
            yibai = items[i++];
            // While playing, a row may end with a "|...|" token followed by eight unsigned keys,
            // one per text column from nanduname to yibai. The Length - 9 > 0 test keeps the
            // marker index inside the array, and a non-numeric key throws from Convert.ToUInt32.
            if (Application.isPlaying && items.Length - 9 > 0 && items[items.Length - 9] == "|...|")
            {
                uint[] txtkey = new uint[8] { System.Convert.ToUInt32(items[items.Length - 8]),
                        System.Convert.ToUInt32(items[items.Length - 7]),
                        System.Convert.ToUInt32(items[items.Length - 6]),
                        System.Convert.ToUInt32(items[items.Length - 5]),
                        System.Convert.ToUInt32(items[items.Length - 4]),
                        System.Convert.ToUInt32(items[items.Length - 3]),
                        System.Convert.ToUInt32(items[items.Length - 2]),
                        System.Convert.ToUInt32(items[items.Length - 1])};
                // A nonzero key replaces the inline text with that entry from the NierMiaoShu.txt
                // string table. A zero key keeps the column as read.
                if (txtkey[0] != 0)
                    nanduname = StrTable.getStr(txtkey[0], "NierMiaoShu.txt");
                if (txtkey[1] != 0)
                    mubiaomiaosu = StrTable.getStr(txtkey[1], "NierMiaoShu.txt");

                if (txtkey[2] != 0)
                    jigemiaosu = StrTable.getStr(txtkey[2], "NierMiaoShu.txt");

                if (txtkey[3] != 0)

                    liushi = StrTable.getStr(txtkey[3], "NierMiaoShu.txt");



                if (txtkey[4] != 0)

                    qishi = StrTable.getStr(txtkey[4], "NierMiaoShu.txt");



                if (txtkey[5] != 0)

                    bashi = StrTable.getStr(txtkey[5], "NierMiaoShu.txt");

                if (txtkey[6] != 0)

                    jiushi = StrTable.getStr(txtkey[6], "NierMiaoShu.txt");



                if (txtkey[7] != 0)

                    yibai = StrTable.getStr(txtkey[7], "NierMiaoShu.txt");
            }
        }
    }

    public class DailyTiaoJianMiaoShuMgr : Singleton<DailyTiaoJianMiaoShuMgr>
    {
        public Dictionary<int, DailyTiaoJianMiaoShu> DailyTiaoJianMiaoShuDic = new Dictionary<int, DailyTiaoJianMiaoShu>();

        public DailyTiaoJianMiaoShuMgr()
        {
            System.IO.Stream sr = ResourceControl.ResourceManager.Open("GameData/NierMiaoShu.txt");
            System.IO.StreamReader path = new System.IO.StreamReader(sr, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = path.ReadLine()) != null)
            {
                char[] splitChars = { ' ', '\t' };
                string[] items = strLine.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length != 0 && "#" == items[0])
                {
                    DailyTiaoJianMiaoShu di = new DailyTiaoJianMiaoShu(items);
                    DailyTiaoJianMiaoShuDic[di.type * 10 + di.nandu] = di;
                }
            }
            path.Close();
            path.Dispose();
            sr.Close();
            sr.Dispose();
        }
        public DailyTiaoJianMiaoShu GetMiaoShuByNanDu(NetProto.DailyActivityLevel nandu)
        {
            // Uses the level alone as the key, which equals type * 10 + nandu only for rows stored
            // with type 0.
            if (!DailyTiaoJianMiaoShuDic.ContainsKey((int)nandu))
            {
                Debug.LogError("not find the key in NierMiaoShu.txt");
                return null;
            }
            return DailyTiaoJianMiaoShuDic[(int)nandu];
        }

        /// <summary>
        /// Builds the same key as the loader, for example type 1 and level 2 give 12. Logs an error
        /// and returns null when no row has that key.
        /// </summary>
        public DailyTiaoJianMiaoShu GetMiaoShuByTypeAndNanDu(NetProto.DailyActivityType type, NetProto.DailyActivityLevel nandu)
        {
            if (!DailyTiaoJianMiaoShuDic.ContainsKey((int)type * 10 + (int)nandu))
            {
                Debug.LogError("not find the key in NierMiaoShu.txt");
                return null;
            }
            return DailyTiaoJianMiaoShuDic[(int)type * 10 + (int)nandu];
        }


    }
}
