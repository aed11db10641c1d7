/*
 * Loads LotteryTicket rows from GameData/LotteryTicket.txt into a dictionary keyed by RewardGrade
 * when the singleton is built. Lookups return the RewardRmb value for a grade.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class LotteryTicket
    {
       

        public int RewardGrade;
        public int RewardRmb;
        public int NumSum;
        public int BagSum;
        public string OpenTime;

        /// <summary>
        /// Reads five values starting at items[1], skipping the '#' at items[0]. OpenTime is kept
        /// as text, and tokens past the sixth are ignored.
        /// </summary>
        public LotteryTicket(string[] items)
        {
            int index = 1;

            RewardGrade = System.Convert.ToInt32(items[index++]);
            RewardRmb = System.Convert.ToInt32(items[index++]);
            NumSum = System.Convert.ToInt32(items[index++]);
            BagSum = System.Convert.ToInt32(items[index++]);
            OpenTime = System.Convert.ToString(items[index++]);
        }
    }


    public class LotteryaTicketMgr : Singleton<LotteryaTicketMgr>
    {
        /// <summary>
        /// Returns the live dictionary itself, so callers see, and can change, the loaded rows.
        /// </summary>
        public Dictionary<int, LotteryTicket> ticketlist
        {
            get { return lotteryTicketlist; }
        }

        /// <summary>
        /// 红包奖励实体表
        /// </summary>
        private Dictionary<int, LotteryTicket> lotteryTicketlist = new Dictionary<int, LotteryTicket>();

        /// <summary>
        /// 红包奖励文件初始化
        /// </summary>
        public LotteryaTicketMgr()
        {
            Stream stream = ResourceManager.Open("GameData/LotteryTicket.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);

            string str;
            while ((str = reader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                // Only rows starting with "#" that carry all columns LotteryTicket reads are parsed;
                // shorter rows in the same file are skipped.
                if (items.Length < 6 || "#" != items[0])
                {
                    continue;
                }

                LotteryTicket info = new LotteryTicket(items);
                // A later row with the same RewardGrade replaces the earlier one.
                lotteryTicketlist[info.RewardGrade] = info;
            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 红包领取类型
        /// </summary>
        public int GetRewardRmb(int type)
        {

            // Indexes the dictionary directly, so an unknown type throws KeyNotFoundException
            // rather than returning a default.
            return lotteryTicketlist[type].RewardRmb;
        }
    }
}
