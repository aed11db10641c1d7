/*
 * Loads destination rows from GameData/UnionMaJiuTarget.txt into a dictionary keyed by uId, then
 * adds a built-in entry with uId 0 that overrides any file row with that id. Lookups go by id
 * through the dictionary, or by strNodeResName with a linear scan. While the game is playing, a
 * row may end with a '|...|' marker followed by a string id, which replaces the display name with
 * text from the string table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class MaJiuDestinationPropertyCfg
    {
        public uint uId = 0;
        public uint uMaJiuLevelRequired = 0;
        public uint uFightPower = 0;
        public uint uXiongDiBi = 0;
        public uint uJinBi = 0;
        public uint uJingShi = 0;
        public string strShowName;
        public string strNodeResName;

        /// <summary>
        /// Reads from items[1] in order: id, level requirement, fight power, uJinBi, show name and
        /// node resource name. uXiongDiBi and uJingShi are not read from the row and stay 0.
        /// </summary>
        public MaJiuDestinationPropertyCfg(string[] items)
        {
            int itemIndex = 1;
            uId = Convert.ToUInt32(items[itemIndex++]);
            uMaJiuLevelRequired = Convert.ToUInt32(items[itemIndex++]);
            uFightPower = Convert.ToUInt32(items[itemIndex++]);
            uJinBi = Convert.ToUInt32(items[itemIndex++]);
            strShowName = Convert.ToString(items[itemIndex++]);
            strNodeResName = Convert.ToString(items[itemIndex++]);

            if (Application.isPlaying)
            {
                // The marker must be the second-to-last token, and the last token is a string id
                // in UnionMaJiuTarget.txt. For '... |...| 7' the name becomes string 7; an id of 0
                // keeps the name from the row.
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint index = 0;
                    index = Convert.ToUInt32(items[items.Length - 1]);
                    if (index != 0)
                    {
                        strShowName = StrTable.getStr(index, "UnionMaJiuTarget.txt");
                    }
                }
            }
        }

        /// <summary>
        /// Built-in entry with id 0 and node name "dating", whose display name comes from Code.txt
        /// string 100653.
        /// </summary>
        public MaJiuDestinationPropertyCfg()
        {
            uId = 0;
            uMaJiuLevelRequired = 0;
            uFightPower = 0;
            uJinBi = 0;
            strShowName = StrTable.getStr(100653, "Code.txt");
            strNodeResName = "dating";
        }
    }

    public class MaJiuDestinationPropertyCfgMgr : Singleton<MaJiuDestinationPropertyCfgMgr>
    {

        private Dictionary<uint, MaJiuDestinationPropertyCfg> propertyCfgList = new Dictionary<uint, MaJiuDestinationPropertyCfg>();

        public MaJiuDestinationPropertyCfgMgr()
        {
        Stream stream = ResourceManager.Open("GameData/UnionMaJiuTarget.txt");
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);//直接读资料时需要使用utf8编码来转换

        string str;
        while ((str = reader.ReadLine()) != null)
        {
            char[] delimiterChars = { ' ', '\t' };
            string[] items = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            if (items.Length == 0 || "#" != items[0])
            {
                continue;
            }

            MaJiuDestinationPropertyCfg info = new MaJiuDestinationPropertyCfg(items);
            propertyCfgList[info.uId] = info;
        }

        // Added after the file is read, so it replaces any file row with uId 0.
        MaJiuDestinationPropertyCfg zero = new MaJiuDestinationPropertyCfg();
        propertyCfgList[zero.uId] = zero;

        reader.Close();
        reader.Dispose();
        stream.Close();
        stream.Dispose();
        }

        public void Init()
        { }

        public Dictionary<uint, MaJiuDestinationPropertyCfg> GetPropertyList()
        {
            return propertyCfgList;
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public MaJiuDestinationPropertyCfg GetPropertyCfg(uint index)
        {
            MaJiuDestinationPropertyCfg info = null;
            if (propertyCfgList.TryGetValue(index, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Walks the dictionary and returns the first entry whose node name matches, or null if
        /// none does. The built-in entry answers for "dating" unless a file row with that name is
        /// found first.
        /// </summary>
        public MaJiuDestinationPropertyCfg GetPropertyCfg(string strNodeResName)
        {
            foreach (var kv in propertyCfgList)
            {
                if (kv.Value.strNodeResName == strNodeResName)
                {
                    return kv.Value;
                }
            }
            return null;
        }
    }
}
