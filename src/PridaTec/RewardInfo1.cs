/*
 * Parses "type_id_count" text: "2_1001_5" gives type 2, id "1001" and count 5, and fewer than
 * three parts throws.
 */
using System;

namespace PridaTec
{
    public class RewardInfo1
    {
        public RewardLibrary.AnyItemType mType;
        public string mID;
        public int mNum;
        public RewardInfo1(string value)
        {
            string[] items = value.Split('_');
            mType = (RewardLibrary.AnyItemType)Convert.ToInt32(items[0]);
            mID = items[1];
            mNum = Convert.ToInt32(items[2]);
        }
    }
}
