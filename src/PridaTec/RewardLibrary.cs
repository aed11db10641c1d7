/*
 * Loads GameData/RewardLibrary.txt once into a table that maps each reward id to ten slots of
 * reward entries, then hands them out raw, flattened into one list, or turned into AnyItemInfo
 * objects. Each data row starts with a "#" token, then the id, then ten columns. Each column holds
 * ';'-separated entries of the form type_id_num_rate, which RewardInfo parses. Every getter reads
 * the mAllRewardInfo dictionary that the constructor fills, and the AnyItemInfo builders fetch
 * through the singleton rather than through this instance.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using ResourceControl;
namespace PridaTec
{
    public class RewardLibrary : Singleton<RewardLibrary>
    {
        public enum AnyItemEffect
        {
            None = 0,
            UnionTaskExt = 1,
        }

        public enum AnyItemType
        {
            None = 0,
            WuJiang = 1,
            Goods = 2,
            DaiBi = 3,
            JinYan = 4,
            TXKuang = 5,
            Monster = 10,
            NoTips = 11,

            /// <summary>
            /// MONEY has the same value as DaiBi (3), so either name matches an entry whose type
            /// field is 3.
            /// </summary>
            MONEY = DaiBi,
        }

        /// <summary>
        /// Fixed currency ids (PublicEnum.MoneyType numbers).
        /// </summary>
        public enum EConstItemID
        {
            COIN_TICKET = (int)PublicEnum.MoneyType.MT_BlueDiamond,  // 绑钻
        }

        public class RewardInfo
        {
            public  AnyItemType mType;
            public string mID;
            public int mNum;
            public int mRate;

            /// <summary>
            /// Expects at least four '_'-separated fields: "2_1001_5_10000" gives type Goods, id
            /// "1001", num 5 and rate 10000. Fewer fields throw IndexOutOfRangeException, and a
            /// non-numeric type, num or rate throws FormatException. The id stays a string, so "01"
            /// and "1" count as different ids.
            /// </summary>
            public RewardInfo(string value)
            {
                string[] items = value.Split('_');
                mType = (AnyItemType)(System.Convert.ToInt32(items[0]));
                mID = items[1];
                mNum = System.Convert.ToInt32(items[2]);
                mRate = System.Convert.ToInt32(items[3]);
            }
            public RewardInfo(AnyItemType itemType, string id, int num, int rate)
            {
                mType = itemType;
                mID = id;
                mNum = num;
                mRate = rate;
            }

            public GetTaskRewardSystemInfo.PriceItem GetPriceItemInfo()
            {
                GetTaskRewardSystemInfo.PriceItem priceItem = new GetTaskRewardSystemInfo.PriceItem();
                if (AnyItemType.WuJiang == mType)
                {
                    priceItem.mName = "";
                }
                return null;
            }
        }

        /// <summary>
        /// Maps a reward id to a fixed array of ten lists, one per column of the data row. A list
        /// is empty when its column held only "0" or empty entries.
        /// </summary>
        Dictionary<Int32, List<RewardInfo>[]> mAllRewardInfo = new Dictionary<Int32, List<RewardInfo>[]>();
        public RewardLibrary()
        {
            Stream stream = ResourceManager.Open("GameData/RewardLibrary.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if (items[0].Equals("#"))
                {
                    // A data row needs the "#" marker, the id and all ten slot columns, so at
                    // least twelve tokens, or items[i + 2] throws.
                    int id = System.Convert.ToInt32(items[1]);
                    List<RewardInfo>[] rewardInfo = new List<RewardInfo>[10];
                    for (int i = 0; i < 10; i++)
                    {
                        List<RewardInfo> rewardList = new List<RewardInfo>();
                        string[] rewards = items[i + 2].Split(';');
                        for (int j = 0; j < rewards.Length; j++)
                        {
                            // A column of "0" means no reward, and empty pieces come from doubled
                            // or trailing ';' as in "2_1_1_0;". Both are dropped so that only
                            // parseable entries reach RewardInfo.
                            if (rewards[j].Equals("0") || rewards[j].Equals("") )
                            {
                            }
                            else
                            {
                                rewardList.Add(new RewardInfo(rewards[j]));
                            }
                        }
                        rewardInfo[i] = rewardList;
                    }
                    // The indexer is used here, not Add, so a later row with the same id replaces
                    // the earlier one without an error.
                    mAllRewardInfo[id] = rewardInfo;
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that changes its lists changes what every
        /// later call sees. An unknown id gives null.
        /// </summary>
        public List<RewardInfo>[] GetRewardInfo(int id)
        {
            List<RewardInfo>[] rewardInfo = null;
            if (mAllRewardInfo.TryGetValue(id, out rewardInfo))
            {
                return rewardInfo;
            }
            return null;

        }

        /// <summary>
        /// Joins the ten slots in slot order into a new list; the RewardInfo objects inside are
        /// shared, not copied. An unknown id returns null, and a known id whose slots are all empty
        /// returns an empty list.
        /// </summary>
        public List<RewardInfo> GetAllRewardInfo(int id)
        {
            List<RewardInfo>[] rewards = null;
            if (mAllRewardInfo.TryGetValue(id, out rewards))
            {
                List<RewardInfo> rewardInfo = new List<RewardInfo>();
                for (int i = 0; i < rewards.Length; i++)
                {
                    List<RewardInfo> rewardByType = rewards[i];
                    for (int j = 0; j < rewardByType.Count; j++)
                    {
                        rewardInfo.Add(rewardByType[j]);
                    }
                }
                return rewardInfo;
            }
            return null;
        }

        //Id表示关卡ID ，默认传入false 代表不合并，传入true代表相同物品合并累加
        public List<AnyItemInfo> GetRewardGoodsInfo(int id,bool isolder = false)
        {
            // Builds one AnyItemInfo per entry across all slots. When isolder is true, an entry
            // whose mID and mType match an item already built adds its mNum to that item instead.
            // For example, 2_1001_5_0 and 2_1001_3_0 give one item of 8 rather than two items of 5
            // and 3, and the first one keeps its position.
            List<RewardInfo>[] rewardInfo = RewardLibrary.GetSingleton().GetRewardInfo(id);
            List<AnyItemInfo> rewardItems = new List<AnyItemInfo>();
            for (int i = 0; i < rewardInfo.Length; i++)
            {
                List<RewardInfo> rewardByType = rewardInfo[i];
                for (int j = 0; j < rewardByType.Count; j++)
                {
                    bool bHasSameID = false;
                    RewardInfo info = rewardByType[j];
                    AnyItemInfo item ;
                    //新手指引需要去重叠的时候 走如下处理
                    if (isolder == true)
                    {
                        for (int k = 0; k < rewardItems.Count; k++)
                        {
                            if (info.mID == rewardItems[k].mID && info.mType == rewardItems[k].mType)
                            {
                                rewardItems[k].mNum += info.mNum;
                                bHasSameID = true;
                                break;
                            }
                        }
                        if (bHasSameID == true)
                        {
                            continue;
                        }
                    }

                    item = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    item.FillData(info.mType,info.mID,info.mNum);
                    rewardItems.Add(item);
                }
            }
            return rewardItems;
        }


        //通过ID  和  万分比  计算奖励数量 
        public List<AnyItemInfo> GetRewardGoodsInfoWithRadio(int id, float radio)
        {
            // Walks the slots the same way as GetRewardGoodsInfo but never merges. radio is read
            // in ten-thousandths.
            List<RewardInfo>[] rewardInfo = RewardLibrary.GetSingleton().GetRewardInfo(id);
            List<AnyItemInfo> rewardItems = new List<AnyItemInfo>();
            for (int i = 0; i < rewardInfo.Length; i++)
            {
                List<RewardInfo> rewardByType = rewardInfo[i];
                for (int j = 0; j < rewardByType.Count; j++)
                {
                    RewardInfo info = rewardByType[j];
                    AnyItemInfo item = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    // The cast truncates toward zero. Num 5 with radio 15000 gives 7.5, then 7;
                    // with radio 1000 it gives 0.5, then 0. Items with a count of zero are still
                    // added.
                    int scaledNum = (int)(info.mNum * (radio / 10000f));
                    item.FillData(info.mType, info.mID, scaledNum);
                    rewardItems.Add(item);
                }
            }
            return rewardItems;
        }

    }
}
