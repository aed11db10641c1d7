/*
 * Reads ZhengBaZhan.txt once, when the singleton is built, into an open level, two YaZhu amounts,
 * nine clock times and eight reward rows. The file is consumed strictly forward. The level and the
 * times come from fixed line positions. After that, "#" marker lines locate the reward block, a
 * "#" line containing "PaiWeiSaiEnd", and the YaZhu block. ZBZRewardCfg turns one whitespace-split
 * reward row into its amounts and goods names. A missing line, a short row or a bad number throws
 * from the constructor.
 */
using System;
using System.IO;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Holds one reward row: four numeric amounts and two goods, each goods entry a name plus a
    /// count.
    /// </summary>
    public class ZBZRewardCfg
    {
        public uint uGold;
        public uint uZuanShi;
        public uint uYingPo;
        public uint uWNSP;
        public string strGoods1OriName;
        public uint uGoods1Count;
        public string strGoods2OriName;
        public uint uGoods2Count;

        public ZBZRewardCfg(string[] items)
        {
            // Starts at 1 because field 0 is the row label, so a row needs at least nine fields.
            // For example, "x 100 20 5 3 itemA 1 itemB 2" sets uGold 100, uZuanShi 20, uYingPo 5
            // and uWNSP 3, then itemA with count 1 and itemB with count 2. Negative numbers throw
            // OverflowException, and non-numeric text throws FormatException.
            int i = 1;
            uGold = Convert.ToUInt32(items[i++]);
            uZuanShi = Convert.ToUInt32(items[i++]);
            uYingPo = Convert.ToUInt32(items[i++]);
            uWNSP = Convert.ToUInt32(items[i++]);
            strGoods1OriName = Convert.ToString(items[i++]);
            uGoods1Count = Convert.ToUInt32(items[i++]);
            strGoods2OriName = Convert.ToString(items[i++]);
            uGoods2Count = Convert.ToUInt32(items[i++]);
        }
    }

    public class ZBZPropertyCfgMgr : Singleton<ZBZPropertyCfgMgr>
    {
        public uint mOpenLevel;
        public uint mYaZhuJinBi;
        public uint mYaZhuZuanShi;
        /// <summary>
        /// These are times of day stored as offsets from midnight, with hour and minute only.
        /// </summary>
        public TimeSpan mPWSBeginTime;
        public TimeSpan mPWSEndTime;
        public TimeSpan mYaZhuTime;
        public TimeSpan m8in4BeginTime;
        public TimeSpan m8in4EndTime;
        public TimeSpan m4in2BeginTime;
        public TimeSpan m4in2EndTime;
        public TimeSpan mFinalBeginTime;
        public TimeSpan mFinalEndTime;
        public ZBZRewardCfg mPWSWinReward;
        public ZBZRewardCfg mPWSFailReward;
        public ZBZRewardCfg mTOP8WinReward;
        public ZBZRewardCfg mTOP8FailReward;
        public ZBZRewardCfg m8Reward;
        public ZBZRewardCfg m4Reward;
        public ZBZRewardCfg m2Reward;
        public ZBZRewardCfg m1Reward;

        public ZBZPropertyCfgMgr()
        {
            Stream sr = ResourceManager.Open("GameData/ZhengBaZhan.txt");
            StreamReader read = new StreamReader(sr, System.Text.Encoding.UTF8);
            String line;
            // Both spaces and tabs split fields, and RemoveEmptyEntries collapses runs of them, so
            // columns can be aligned with any mix. Values, including goods names, cannot contain
            // spaces.
            char[] separators = new char[] { ' ', '\t' };

            {
                string[] items;
                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // The first file line holds a label and the open level, and the label is ignored.
                mOpenLevel = Convert.ToUInt32(items[1]);

                line = read.ReadLine(); line = read.ReadLine(); line = read.ReadLine(); line = read.ReadLine();
                line = read.ReadLine(); line = read.ReadLine(); line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Values are "H:M", so "20:30" becomes 20 hours 30 minutes. Any further ":" part
                // is ignored, and an hour above 23 yields a span longer than one day.
                string[] subitems = items[1].Split(':');
                int startHour = Convert.ToInt32(subitems[0]);
                int startMinute = Convert.ToInt32(subitems[1]);
                mPWSBeginTime = new TimeSpan(startHour, startMinute, 0);

                // The remaining times follow on consecutive lines in this order: PWS end, YaZhu,
                // 8in4 begin and end, 4in2 begin and end, then final begin and end. Blank lines
                // are not allowed among them.
                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int endHour = Convert.ToInt32(subitems[0]);
                int endMinute = Convert.ToInt32(subitems[1]);
                mPWSEndTime = new TimeSpan(endHour, endMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int yazhuHour = Convert.ToInt32(subitems[0]);
                int yazhuMinute = Convert.ToInt32(subitems[1]);
                mYaZhuTime = new TimeSpan(yazhuHour, yazhuMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int _8in4BeginHour = Convert.ToInt32(subitems[0]);
                int _8in4BeginMinute = Convert.ToInt32(subitems[1]);
                m8in4BeginTime = new TimeSpan(_8in4BeginHour, _8in4BeginMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int _8in4EndHour = Convert.ToInt32(subitems[0]);
                int _8in4EndMinute = Convert.ToInt32(subitems[1]);
                m8in4EndTime = new TimeSpan(_8in4EndHour, _8in4EndMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int _4in2BeginHour = Convert.ToInt32(subitems[0]);
                int _4in2BeginMinute = Convert.ToInt32(subitems[1]);
                m4in2BeginTime = new TimeSpan(_4in2BeginHour, _4in2BeginMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int _4in2EndHour = Convert.ToInt32(subitems[0]);
                int _4in2EndMinute = Convert.ToInt32(subitems[1]);
                m4in2EndTime = new TimeSpan(_4in2EndHour, _4in2EndMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int finalBeginHour = Convert.ToInt32(subitems[0]);
                int finalBeginMinute = Convert.ToInt32(subitems[1]);
                mFinalBeginTime = new TimeSpan(finalBeginHour, finalBeginMinute, 0);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                subitems = items[1].Split(':');
                int finalEndHour = Convert.ToInt32(subitems[0]);
                int finalEndMinute = Convert.ToInt32(subitems[1]);
                mFinalEndTime = new TimeSpan(finalEndHour, finalEndMinute, 0);
            }

            // Reads ahead to the first line whose first character is "#". The empty-string test
            // comes first so line[0] is never read on an empty line. The marker line itself is not
            // parsed, and it must appear before the end of the file.
            line = read.ReadLine();
            while (line == "" || line[0] != '#')
            {
                line = read.ReadLine();
            }

            {
                // The eight lines directly after the marker are reward rows in fixed order: PWS
                // win, PWS fail, TOP8 win, TOP8 fail, then 8, 4, 2 and 1. No blank or comment
                // lines may sit among them.
                line = read.ReadLine();
                string[] items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mPWSWinReward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mPWSFailReward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mTOP8WinReward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mTOP8FailReward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                m8Reward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                m4Reward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                m2Reward = new ZBZRewardCfg(items);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                m1Reward = new ZBZRewardCfg(items);
            }

            // The search starts on the line after the last reward row.
            line = read.ReadLine();
            // Keeps reading until a line both starts with "#" and contains "PaiWeiSaiEnd". Other
            // "#" lines before it are skipped.
            while (line == "" || (line[0] != '#' || !line.Contains("PaiWeiSaiEnd")))
            {
                line = read.ReadLine();
            }

            // The next "#" line after that end marker opens the YaZhu block, and it may be the
            // line immediately following.
            line = read.ReadLine();
            while (line == "" || line[0] != '#')
            {
                line = read.ReadLine();
            }
            
            {
                // Two rows follow that marker: mYaZhuJinBi first, then mYaZhuZuanShi, each taken
                // from field 1 of its row.
                line = read.ReadLine();
                string[] items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mYaZhuJinBi = Convert.ToUInt32(items[1]);

                line = read.ReadLine();
                items = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                mYaZhuZuanShi = Convert.ToUInt32(items[1]);
            }

            // Any lines after the two YaZhu rows are never read.
            read.Close();
            read.Dispose();
            sr.Close();
            sr.Dispose();
        }

        public void Init()
        {
            
        }
    }
}
