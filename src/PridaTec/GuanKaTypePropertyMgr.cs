/*
 * Reads the level-type text resource into four id-keyed tables: finish-type properties,
 * finish-type descriptions, gameplay descriptions and gameplay prompts. Load walks the file once
 * with a section counter starting at 1. Every '# end' row advances the counter, and other '#' rows
 * are built into the type of the current section, so the sections must appear in that order. All
 * four row types share the same localization tail: while the application is playing, a row ending
 * in '|...|' and a nonzero string id takes its text from StrTable instead of the inline
 * description. The getters return null for unknown ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ResourceControl;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class FinishTypeProperty
    {
        public int mID;
        public PublicEnum.eFBEndType mFinishType;
        public string mDes;
        public int mTypeDefaultDescribeID;

        /// <summary>
        /// Fields are read from index 1, after the '#' marker: the id, the finish type as an enum
        /// value, the inline description and the default description id.
        /// </summary>
        public FinishTypeProperty(string[] items)
        {
            int index = 1;
            mID = Convert.ToInt32(items[index++]);
            mFinishType = (PublicEnum.eFBEndType)Convert.ToInt32(items[index++]);
            mDes = Convert.ToString(items[index++]);
            mTypeDefaultDescribeID = Convert.ToInt32(items[index++]);
            if(Application.isPlaying)
            {
                // The tail is found from the end of the row, independent of how many fields were
                // read above, and the length test guarantees at least three fields before
                // indexing. Example: a row ending "... |...| 120" replaces mDes with StrTable
                // entry 120, while a final 0 keeps the inline text.
                if(items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint[] param = new uint[1];
                    param[0] = Convert.ToUInt32(items[items.Length - 1]);
                    if (param[0] != 0)
                        mDes = StrTable.getStr(param[0], "GuanKaType.txt");
                }
            }
        }
    }

    public class FinishTypeDescribe
    {
        public int mID;
        public string mDes;

        /// <summary>
        /// Same layout as the finish-type row minus the enum and the default id: marker, id, inline
        /// description, then the optional localization tail.
        /// </summary>
        public FinishTypeDescribe(string[] items)
        {
            int index = 1;
            mID = Convert.ToInt32(items[index++]);
            mDes = Convert.ToString(items[index++]);
            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint[] param = new uint[1];
                    param[0] = Convert.ToUInt32(items[items.Length - 1]);
                    if (param[0] != 0)
                        mDes = StrTable.getStr(param[0], "GuanKaType.txt");
                }
            }
        }
    }

    public class WanFaDescribe
    {
        public int mID;
        public string mDes;

        /// <summary>
        /// Reads the marker, id and description; the localization tail works as in
        /// FinishTypeProperty, as it does for WanFaPrompt below.
        /// </summary>
        public WanFaDescribe(string[] items)
        {
            int index = 1;
            mID = Convert.ToInt32(items[index++]);
            mDes = Convert.ToString(items[index++]);
            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint[] param = new uint[1];
                    param[0] = Convert.ToUInt32(items[items.Length - 1]);
                    if (param[0] != 0)
                        mDes = StrTable.getStr(param[0], "GuanKaType.txt");
                }
            }
        }
    }

    /// <summary>
    /// 目标部分关卡玩法的卡牌的提示规则.
    /// </summary>
    public class WanFaPrompt
    {
        /// <summary>
        /// 规则中的参数
        /// </summary>
        public int mID;

        /// <summary>
        /// 规则描述
        /// </summary>
        public string mDes;

        public WanFaPrompt(string[] items)
        {
            int index = 1;
            mID = Convert.ToInt32(items[index++]);
            mDes = Convert.ToString(items[index++]);
            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint[] param = new uint[1];
                    param[0] = Convert.ToUInt32(items[items.Length - 1]);
                    if (param[0] != 0)
                        mDes = StrTable.getStr(param[0], "GuanKaType.txt");
                }
            }
        }
    }

    public class GuanKaTypePropertyMgr : Singleton<GuanKaTypePropertyMgr>
    {
        public static bool mRunTime = false;
        private Dictionary<int, FinishTypeProperty> mFinishTypePropertys = new Dictionary<int, FinishTypeProperty>();
        private Dictionary<int, FinishTypeDescribe> mFinishTypeDescribes = new Dictionary<int, FinishTypeDescribe>();
        private Dictionary<int, WanFaDescribe> mWanFaDescribes = new Dictionary<int, WanFaDescribe>();
        private Dictionary<int, WanFaPrompt> mWanFaPrompts = new Dictionary<int, WanFaPrompt>();
        private DateTime mLastWriteTime;

        public string[] mFinishTypeDes = null;
        public int[] mFinishTypeValue = null;
        public int[] mFinishTypeDefaultDescribeValue = null;


        public string[] mFinishTypeDescribeDes = null;
        public int[] mFinishTypeDescribeValue = null;

        public string[] mWanFaDes = null;
        public int[] mWanFaValue = null;

        public string[] mWanFaPromptDes = null;
        public int[] mWanFaPromptValue = null;

        /// <summary>
        /// The tables are filled as soon as the singleton is created; Load is public and can be
        /// called again to reread the file.
        /// </summary>
        public GuanKaTypePropertyMgr()
        {
            Load();
        }

        public void Load()
        {
            mFinishTypePropertys.Clear();
            mWanFaDescribes.Clear();
            mWanFaPrompts.Clear();

            mFinishTypeDes = null;
            mFinishTypeValue = null;
            mFinishTypeDefaultDescribeValue = null;

            mFinishTypeDescribeDes = null;
            mFinishTypeDescribeValue = null;

            mWanFaDes = null;
            mWanFaValue = null;

            mWanFaPromptDes = null;
            mWanFaPromptValue = null;

            Stream stream = ResourceControl.ResourceManager.Open("GameData/GuanKaType.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
            // Section 1 maps to finish-type properties, 2 to finish-type descriptions, 3 to
            // gameplay descriptions and 4 to prompts. Rows after a fourth '# end' match no case
            // and are ignored.
            int section = 1;
            string Line;
            char[] separators = { '\t' };
            while ((Line = streamReader.ReadLine()) != null)
            {
                string[] items = Line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Only rows whose first field is exactly '#' and that have at least one more field
                // count, so blank and header rows are skipped. Splitting drops empty fields, so
                // two tabs in a row do not create an empty column.
                if (items.Length > 1 && items[0].Equals("#"))
                {
                    if(items[1].Equals("end"))
                    {
                        section += 1;
                    }
                    else
                    {
                        switch (section)
                        {
                            case 1:
                                {
                                    FinishTypeProperty item = new FinishTypeProperty(items);
                                    // The indexer overwrites, so a repeated id keeps the last row
                                    // rather than throwing.
                                    mFinishTypePropertys[item.mID] = item;
                                }
                                break;
                            case 2:
                                {
                                    FinishTypeDescribe item = new FinishTypeDescribe(items);
                                    mFinishTypeDescribes[item.mID] = item;
                                }
                                break;
                            case 3:
                                {
                                    WanFaDescribe item = new WanFaDescribe(items);
                                    mWanFaDescribes[item.mID] = item;
                                }
                                break;
                            case 4:
                                {
                                    WanFaPrompt item = new WanFaPrompt(items);
                                    mWanFaPrompts[item.mID] = item;
                                }
                                break;
                        }
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public void Update()
        {
        }

        /// <summary>
        /// Returns null instead of throwing when the id is missing; the three getters below follow
        /// the same rule.
        /// </summary>
        public FinishTypeProperty GetFinishTypeProperty(int id)
        {
            FinishTypeProperty tempValue;
            if (mFinishTypePropertys.TryGetValue(id, out tempValue))
            {
                return tempValue;
            }
            return null;
        }

        public FinishTypeDescribe GetFinishTypeDescribe(int id)
        {
            FinishTypeDescribe tempValue;
            if (mFinishTypeDescribes.TryGetValue(id, out tempValue))
            {
                return tempValue;
            }
            return null;
        }

        public WanFaDescribe GetWanFaDescribe(int id)
        {
            WanFaDescribe tempValue;
            if (mWanFaDescribes.TryGetValue(id, out tempValue))
            {
                return tempValue;
            }
            return null;
        }

        public WanFaPrompt GetWanFaPrompt(int id)
        {
            WanFaPrompt tempValue;
            if (mWanFaPrompts.TryGetValue(id, out tempValue))
            {
                return tempValue;
            }
            return null;
        }

    }

}
