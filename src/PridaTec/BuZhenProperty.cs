/*
 * Loads BuZhen.txt into one formation entry per eFormationType. Each "#" row gives the type, a '|'
 * list of invalid unit indexes, a base id, a default list and an opening-condition list. WJInValid
 * checks an index against the invalid list, and the manager returns null for a type missing from
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class BuZhenProperty
    {
        public NetProto.eFormationType mEmType;
        public int mBaseID;
        public List<int> mInValidWJIndex = new List<int>();
        public List<int> mDefaultEm = new List<int>();
        public List<int> mOpeningConditionID = new List<int>();

        public BuZhenProperty(string[] items)
        {
            int index = 1;
            mEmType = (NetProto.eFormationType)Convert.ToInt32(items[index++]);
            {
                // Zeros are dropped one by one: "0|2|0|5" gives [2, 5], and "0" gives an empty
                // list.
                string[] itemsTemp = items[index++].Split('|');
                for (int i = 0; i < itemsTemp.Length; ++i)
                {
                    if (!itemsTemp[i].Equals("0"))
                    {
                        mInValidWJIndex.Add(Convert.ToInt32(itemsTemp[i]));
                    }
                }
            }
            mBaseID = Convert.ToInt32(items[index++]);
            {
                string itemsTemp = items[index++];
                // Here only a whole value of "0" means empty. Zeros inside a list are kept, so
                // "3|0" gives [3, 0].
                if (!itemsTemp.Equals("0"))
                {
                    string[] itemsTemp2 = itemsTemp.Split('|');
                    for (int i = 0; i < itemsTemp2.Length; ++i)
                    {
                        mDefaultEm.Add(Convert.ToInt32(itemsTemp2[i]));
                    }
                }
            }

            {
                string itemsTemp = items[index++];
                if(!itemsTemp.Equals("0"))
                {
                    string[] itemsTemp2 = itemsTemp.Split('|');
                    for (int i = 0; i < itemsTemp2.Length; ++i)
                    {
                        mOpeningConditionID.Add(Convert.ToInt32(itemsTemp2[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Linear membership test over the invalid indexes.
        /// </summary>
        public bool WJInValid(int wjIndex)
        {
            for (int i = 0; i < mInValidWJIndex.Count; ++i)
            {
                if (mInValidWJIndex[i] == wjIndex)
                {
                    return true;
                }
            }
            return false;
        }

    }

    public class BuZhenPropertyMgr : Singleton<BuZhenPropertyMgr>
    {
        private Dictionary<NetProto.eFormationType, BuZhenProperty> mBuZhenProperty = new Dictionary<NetProto.eFormationType, BuZhenProperty>();
        public BuZhenPropertyMgr()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/BuZhen.txt");
            StreamReader streamReader = new StreamReader(inputStream, System.Text.Encoding.UTF8);
            char[] separatorChars = new char[] { ' ', '\t' };
            string line=null;
            while ((line = streamReader.ReadLine()) != null)
            {
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 1 && "#" == items[0])
                {
                    BuZhenProperty processCfgInfo = new BuZhenProperty(items);
                    // A later row with the same formation type replaces the earlier one.
                    mBuZhenProperty[processCfgInfo.mEmType] = processCfgInfo;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();
        }

        public BuZhenProperty GetBuZhenProperty(NetProto.eFormationType type)
        {
            BuZhenProperty it;
            if (mBuZhenProperty.TryGetValue(type, out it))
            {
                return it;
            }
            return null;
        }
    }

}
