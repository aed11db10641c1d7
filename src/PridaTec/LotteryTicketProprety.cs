/*
 * Keeps one open-time string from GameData/LotteryTicket.txt, the same file LotteryaTicketMgr
 * reads, by taking the third token of every matching row. Each match overwrites the previous
 * value, so the last row wins. If no row matches, GetOpenTime returns null.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ResourceControl;

namespace PridaTec
{
    public class LotteryTicketProprety
    {
        public string OPenTime;

        /// <summary>
        /// Index 2 skips the '#' and the second token; for '# key value' the stored text is
        /// 'value'.
        /// </summary>
        public LotteryTicketProprety(string[] items)
        {
            int index = 2;
            OPenTime = items[index++];
        }
    }


    /// <summary>
    /// Reads the same LotteryTicket.txt but keeps only the short rows of three tokens,
    /// treating them as the opening-time setting.
    /// </summary>
    public class LotteryTicketCfgMgr : Singleton<LotteryTicketCfgMgr>
    {
        private string OpenTime;


        private List<LotteryTicketProprety> LotteryTicketList = new List<LotteryTicketProprety>();

        public LotteryTicketCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/LotteryTicket.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);

            string str;
            while ((str = reader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] items = str.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                // Exact length 3 keeps these rows apart from the six-or-more-token rows that
                // LotteryTicket parses.
                if (items.Length != 3 || items[0] != "#")
                {
                    continue;
                }

                LotteryTicketProprety info = new LotteryTicketProprety(items);
                // Overwritten on each matching row, so the last one in the file wins.
                OpenTime = info.OPenTime;
            }

            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }
        public string GetOpenTime()
        {
            return OpenTime;
        }
    }
}
