/*
 * Loads equipment set-bonus definitions from KengWeiEquipmentSuit.txt into a singleton dictionary
 * keyed by pinzhi. Each row gives attribute lists and a description for each of the 2-, 4- and
 * 6-piece tiers. In play mode the descriptions can be replaced with string-table text before being
 * split into a name part and a value part. GetEquipmentSuitInfo returns a row by pinzhi or logs an
 * error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace PridaTec
{
    public class EquipmentSuit
    {
        public int pinzhi;

        public string twodis;

        public string fourdis;

        public string sixdis;

        public string twoSkillName;

        public string twodisvalue;

        public string fourSkillName;

        public string fourdisvalue;

        public string sixSkillName;

        public string sixdisvalue;

        /// <summary>
        /// One entry per '|'-separated part of the two-piece attribute column, each split on '_',
        /// and empty when the column is "0". fourAttri and sixAttri are built the same way from
        /// their own columns.
        /// </summary>
        public List<string[]> twoAttri = new List<string[]>();

        public List<string[]> twoAttriValue = new List<string[]>();

        public List<string[]> fourAttri = new List<string[]>();

        public List<string[]> fourAttriValue = new List<string[]>();

        public List<string[]> sixAttri = new List<string[]>();

        public List<string[]> sixAttriValue = new List<string[]>();

        /// <summary>
        /// Holds only the tiers whose description is not "0", under keys 2, 4 and 6. Each maps to
        /// that description split on '|'.
        /// </summary>
        public Dictionary<int, string[]> suit = new Dictionary<int, string[]>();

        /// <summary>
        /// Token layout is the "#" marker, pinzhi, three attribute columns for 2, 4 and 6 pieces,
        /// then three description columns in the same order. These may be followed by the marker
        /// "|...|" and three string IDs.
        /// </summary>
        public EquipmentSuit(string[] items)
        {
            twoAttri.Clear();
            fourAttri.Clear();
            sixAttri.Clear();

            int i = 1;
            pinzhi = int.Parse(items[i++]);
            string twoAttriStr = items[i++];
            if (twoAttriStr != "0")
            {
                string[] twoAttriStr1 = twoAttriStr.Split('|');

                for (int i1 = 0; i1 < twoAttriStr1.Length; i1++)
                {
                    string[] temStr = twoAttriStr1[i1].Split('_');
                    twoAttri.Add(temStr);
                }
            }
            string fourAttriStr = items[i++];
            if (fourAttriStr != "0")
            {
                string[] fourAttriStr1 = fourAttriStr.Split('|');
                for (int i1 = 0; i1 < fourAttriStr1.Length; i1++)
                {
                    string[] temStr = fourAttriStr1[i1].Split('_');
                    fourAttri.Add(temStr);
                }
            }
            string sixAttriStr = items[i++];
            if (sixAttriStr != "0")
            {
                string[] sixAttriStr1 = sixAttriStr.Split('|');
                for (int i1 = 0; i1 < sixAttriStr1.Length; i1++)
                {
                    string[] temStr = sixAttriStr1[i1].Split('_');
                    sixAttri.Add(temStr);
                }
            }
            twodis = items[i++];
            fourdis = items[i++];
            sixdis = items[i++];

            // Outside play mode the inline descriptions are kept. The length check ensures at
            // least five tokens before the fourth-from-last is read.
            if (Application.isPlaying)
            {
                //进行多语言匹配合并处理，后边几个数据就是FONT
                if (items.Length - 4 > 0 && items[items.Length - 4] == "|...|")
                {
                    uint[] strID = new uint[3];
                    strID[0] = Convert.ToUInt32(items[items.Length - 3]);
                    strID[1] = Convert.ToUInt32(items[items.Length - 2]);
                    strID[2] = Convert.ToUInt32(items[items.Length - 1]);

                    // An ID of 0 keeps the inline text from the row, and a nonzero ID replaces it
                    // with the string-table entry.
                    if (strID[0] != 0)
                    {
                        twodis = StrTable.getStr(strID[0], "KengWeiEquipmentSuit.txt");
                    }

                    if (strID[1] != 0)
                    {
                        fourdis = StrTable.getStr(strID[1], "KengWeiEquipmentSuit.txt");
                    }

                    if (strID[2] != 0)
                    {
                        sixdis = StrTable.getStr(strID[2], "KengWeiEquipmentSuit.txt");
                    }
                }
            }

            // The description must contain at least one '|', since part 1 is read directly. Part 0
            // becomes the skill name and part 1 the value text. For a "0" tier the name and value
            // fields stay null.
            if (twodis != "0")
            {
                string[] twoStr = twodis.Split('|');
                this.suit.Add(2, twoStr);
                twoSkillName = twoStr[0];
                twodisvalue = twoStr[1];

            }
            if (fourdis != "0")
            {
                string[] fourStr = fourdis.Split('|');
                this.suit.Add(4, fourStr);
                fourSkillName = fourStr[0];
                fourdisvalue = fourStr[1];
            }

            if (sixdis != "0")
            {
                string[] sixStr = sixdis.Split('|');
                this.suit.Add(6, sixStr);
                sixSkillName = sixStr[0];
                sixdisvalue = sixStr[1];
            }
        }
    }
    public class EquipmentSuitMgr : Singleton<EquipmentSuitMgr>
    {

        public Dictionary<int, EquipmentSuit> EquipmentSuitDic = new Dictionary<int, EquipmentSuit>();
        public EquipmentSuitMgr()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentSuit.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    EquipmentSuit item = new EquipmentSuit(items);
                    // A later row with the same pinzhi replaces the earlier one.
                    EquipmentSuitDic[item.pinzhi] = item;
                }
            }

            reader.Close();
            reader.Dispose();
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Logs an error and returns null when pinzhi is not loaded.
        /// </summary>
        public EquipmentSuit GetEquipmentSuitInfo(int pinzhi)
        {
            if (!EquipmentSuitDic.ContainsKey(pinzhi))
            {
                Debug.LogError("not find the key in EquipmentSuit.txt");
                return null;
            }
            EquipmentSuit temEquipmentSuit1 = EquipmentSuitDic[pinzhi];
            return temEquipmentSuit1;
            
        }
    }
}
