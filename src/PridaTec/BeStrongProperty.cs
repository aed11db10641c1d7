/*
 * Loads GetStrong.txt, which is split into sections by "# end" lines. "#" rows in section 1 set
 * mMaxJinJieXiShu, and "#" rows in section 2 become BeStrongPropery entries kept in file order.
 * GetCurTypeInfo lists the system ids of one type that pass CommonUtils.ReachCondition.
 * GetInfoBySystemID returns the first entry matching a type and system id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PridaTec
{
    public class BeStrongPropery
    {
        //类型
        public int Types;
        //系统ID
        public int SystemID;
        //系统名称
        public string SystemName;
        //系统介绍
        public string SystemDes;

        /// <summary>
        /// items[0] is "#"; the next four tokens are type, system id, name and description. Values
        /// cannot contain spaces because the manager also splits on spaces.
        /// </summary>
        public BeStrongPropery(string[] items)
        {
            int index = 1;
            Types = Convert.ToInt32(items[index++]);
            SystemID = Convert.ToInt32(items[index++]);
            SystemName = items[index++];
            SystemDes = items[index++];

            if (UnityEngine.Application.isPlaying)
            {
                // At play time, a third-to-last token of "|...|" makes the last two tokens
                // string-table ids for the name and the description. An id of 0 keeps the row's
                // text.
                if (items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
                {
                    uint[] ids = new uint[2];
                    ids[0] = System.Convert.ToUInt32(items[items.Length - 2]);
                    ids[1] = System.Convert.ToUInt32(items[items.Length - 1]);

                    if (ids[0] != 0)
                    {
                        SystemName = StrTable.getStr(ids[0], "GetStrong.txt");
                    }
                    if (ids[1] != 0)
                    {
                        SystemDes = StrTable.getStr(ids[1], "GetStrong.txt");   
                    }
                }
            }
        }

    }

    public class BeStrongProperyMgr : Singleton<BeStrongProperyMgr>
    {
        int mMaxJinJieXiShu = 0;
        List<BeStrongPropery> mBeStrongPropery = new List<BeStrongPropery>();
        public BeStrongProperyMgr()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/GetStrong.txt");
            StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
            string line;
            // Starts at 1, so the first section is section 1 and the first "# end" moves reading
            // to section 2.
            int next = 1;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separatorChars = new char[] { ' ', '\t' };
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && "#" == items[0] && items[1].Equals("end"))
                {
                    ++next;
                    continue;
                }
                if (items.Length >= 1 && "#" == items[0] && next == 1)
                {
                    // Takes the third token, so section 1 rows need three tokens. Each such row
                    // overwrites the previous value, and the last one wins.
                    mMaxJinJieXiShu = int.Parse(items[2]);
                }
                if (items.Length >= 1 && "#" == items[0] && next == 2)
                {
                    BeStrongPropery mBeStrongProperyData = new BeStrongPropery(items);
                    mBeStrongPropery.Add(mBeStrongProperyData);
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();
        }
        /// <summary>
        /// Keeps file order. Returns an empty list when no entry matches or passes the condition
        /// check.
        /// </summary>
        public List<int> GetCurTypeInfo(int type)
        {
            List<int> mBeStrongList = new List<int>();
            for (int i = 0; i < mBeStrongPropery.Count; i++)
            {
                if (mBeStrongPropery[i].Types == type && CommonUtils.ReachCondition(mBeStrongPropery[i].SystemID, true))
                {
                    mBeStrongList.Add(mBeStrongPropery[i].SystemID);
                }
            }
            return mBeStrongList;
        }
        /// <summary>
        /// Linear search; returns the first entry in file order that matches both values, or null.
        /// </summary>
        public BeStrongPropery GetInfoBySystemID(int type, int SystemID)
        {
            for (int i = 0; i < mBeStrongPropery.Count; i++)
            {
                if (mBeStrongPropery[i].SystemID == SystemID && mBeStrongPropery[i].Types == type)
                {
                    return mBeStrongPropery[i];
                }
            }
            return null;
        }
    }
}
