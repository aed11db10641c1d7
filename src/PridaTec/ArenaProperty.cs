/*
 * Loads the arena settings singleton from GameData/ArenaCfg.txt when it is first constructed. Each
 * line with at least two non-empty tab-separated fields adds its second field to a queue. The
 * constructor then dequeues values in a fixed order, so each value's meaning depends only on its
 * line position in the file, and bare Dequeue calls skip rows that are not kept. Too few
 * qualifying lines make Dequeue throw, and a non-numeric value makes Convert throw.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using ResourceControl;

namespace PridaTec
{
    public class ArenaProperty : Singleton<ArenaProperty>
    {
        /// <summary>
        /// These field initialisers are only defaults; the constructor overwrites them from the
        /// file.
        /// </summary>
        public int mArenaJiangQuanCnt = 3;
        public int mArenaJiangQuanNum = 10;

        // 进入竞技场的等级限制
        public int mLevelLimit;

        public int mInitBaoXiang = 5;
        public int mMaxBaoXiang = 10;
        public int mBaoXiangRecoverTime = 600;

        public List<int> mMaxJFForBaoXiang = new List<int>();
        public int MaxJFForBaoXiang
        {
            get
            {
                // Picks the threshold for the player's count of opened chests, clamped to the last
                // entry. With thresholds 100|200|300 and a count of 5, index min(5,2)=2 gives 300.
                // The list must hold at least one value, and the main player must exist when this
                // is read.
                int index = Math.Min(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mGetBaoXiangCnt, mMaxJFForBaoXiang.Count - 1);
                return mMaxJFForBaoXiang[index];
            }
        }
        public int mDailyMaxBaoXiang = 20;
        public int mJiFenBeyondMax = 30;

        public int mContinueWinScore;
        public int mContinueWinCount;
        public int mMatchTimeOut;
        public int mRx;
        public int mFinishFB;
        public int mRecordCount;
        public int mWorldRankCount;
        public int mWorldRankSeeCount;
        public int mWorldRankSeeLevel;
        public int mLocalRankCount;
        public int mLocalRankSeeCount;
        public int mFightScoreWin;
        public int mFightScoreLose;
        public int mFightScoreVipLevel;
        public int mFightScoreVip;

        public int mArenaJiangQuanMaxCnt;
        public int mVictoryExp = 120;
        public int mFailExp = 80;
        public int mDogfallExp = 80;
        public int ArenaMaxTime = 120;

        public Dictionary<int, int> mDayPrizes = new Dictionary<int, int>();
        public bool mIsLeisureInDayPrize = true;
        /// <summary>
        /// 将本赛季转换为上赛季的时间点
        /// </summary>
        public DateTime mResonBeginTime;
        /// <summary>
        /// 赛季天数
        /// </summary>
        public TimeSpan mResonLongTime;

        public ArenaProperty()
        {
            Queue<string> items = new Queue<string>();
            using (Stream s = ResourceManager.Open("GameData/ArenaCfg.txt"))
            {
                using (StreamReader reader = new StreamReader(s, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // RemoveEmptyEntries drops empty columns, so the kept value is the second
                        // non-empty field. Lines with fewer than two fields add nothing and do not
                        // shift the order.
                        string[] splits = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splits.Length >= 2)
                        {
                            items.Enqueue(splits[1]);
                        }
                    }
                }
            }
            mRx = Convert.ToInt32(items.Dequeue());
            mContinueWinScore = Convert.ToInt32(items.Dequeue());
            mContinueWinCount = Convert.ToInt32(items.Dequeue());
            mLevelLimit = Convert.ToInt32(items.Dequeue());
            mFinishFB = Convert.ToInt32(items.Dequeue());
            mRecordCount = Convert.ToInt32(items.Dequeue());
            mWorldRankCount = Convert.ToInt32(items.Dequeue());
            mWorldRankSeeCount = Convert.ToInt32(items.Dequeue());
            mWorldRankSeeLevel = Convert.ToInt32(items.Dequeue());
            // Discards a row whose value is not kept; removing a skip like this would misalign
            // every later value.
            items.Dequeue();
            mLocalRankCount = Convert.ToInt32(items.Dequeue());
            mLocalRankSeeCount = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            mFightScoreWin = Convert.ToInt32(items.Dequeue());
            mFightScoreLose = Convert.ToInt32(items.Dequeue());
            mFightScoreVipLevel = Convert.ToInt32(items.Dequeue());
            mFightScoreVip = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            items.Dequeue();
            mArenaJiangQuanMaxCnt = Convert.ToInt32(items.Dequeue());
            mArenaJiangQuanCnt = Convert.ToInt32(items.Dequeue());
            mArenaJiangQuanNum = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            items.Dequeue();
            mInitBaoXiang = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            mMaxBaoXiang = Convert.ToInt32(items.Dequeue());
            mBaoXiangRecoverTime = Convert.ToInt32(items.Dequeue());

            // This row holds several thresholds separated by '|', and each one must parse as an
            // int.
            string[] tmp = items.Dequeue().Split('|');

            for (int i = 0; i < tmp.Length; ++i)
            {
                mMaxJFForBaoXiang.Add(Convert.ToInt32(tmp[i]));
            }

            mDailyMaxBaoXiang = Convert.ToInt32(items.Dequeue());
            mJiFenBeyondMax = Convert.ToInt32(items.Dequeue());
            mVictoryExp = Convert.ToInt32(items.Dequeue());
            mFailExp = Convert.ToInt32(items.Dequeue());
            mDogfallExp = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            items.Dequeue();
            ArenaMaxTime = Convert.ToInt32(items.Dequeue());
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();

            mDayPrizes.Clear();
            // Daily prizes are key_value pairs joined by '|'. Pairs with fewer than two parts are
            // skipped, while a repeated key makes Add throw.
            string[] items2 = items.Dequeue().Split('|');
            foreach (var item in items2)
            {
                string[] splits = item.Split('_');
                if (splits.Length >= 2)
                {
                    mDayPrizes.Add(Convert.ToInt32(splits[0]), Convert.ToInt32(splits[1]));
                }
            }
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();
            items.Dequeue();
            // Only the exact text 1 counts as true; any other value gives false.
            mIsLeisureInDayPrize = items.Dequeue().Equals("1");
            // DateTime.Parse uses the current culture, so the date text must be in a form that
            // culture accepts.
            mResonBeginTime = DateTime.Parse(items.Dequeue());
            // The value is a whole number of days, e.g. 28 gives a 28-day span.
            mResonLongTime = new TimeSpan(Convert.ToInt32(items.Dequeue()), 0, 0, 0);
        }
    }
}
