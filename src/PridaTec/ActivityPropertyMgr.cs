/*
 * Keeps the client's copy of activity configuration and state as one singleton, filled from two
 * sources. The constructor reads the seven-day sign-in rows and the VP award schedule from a
 * bundled text file. Every other piece arrives later as a server reply passed to one of the Update
 * methods. Most of those methods follow one pattern: upsert the activity's begin time by subID,
 * get or create that subID's list, clear it in place, rebuild it from the message, then post an
 * event with the SubID or call the UI modules directly. The getters and UI code then read these
 * shared maps, so an Update method has to run before its data is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class ActivityPropertyMgr : Singleton<ActivityPropertyMgr>
    {
        /// <summary>
        /// Split characters for config rows; with RemoveEmptyEntries, runs of spaces or tabs count
        /// as one separator.
        /// </summary>
        private static char[] sparator = new char[]{ ' ', '\t' };
        /// <summary>
        /// The properties with private setters are created only at the end of the constructor and
        /// are never replaced afterwards; the Update methods clear and refill them in place.
        /// </summary>
        public List<C3DayChongZhiLimitAward> m3DayChongZhiAward { get; private set; }
        public List<VipBuyCfg> mVipBuy { get; private set; }
        /// <summary>
        /// Maps like this one are keyed by activity subID, so several instances of the same
        /// activity kind can be held side by side.
        /// </summary>
        public Dictionary<int, List<MulitDayChongZhiLimitAward>> mMulitDayChongZhiLimitAward { get; private set; }
        public Dictionary<int, List<JiTianFanLiLimitAward>> mJiTianFanLiLimitAward { get; private set; }
        public Dictionary<int, List<RankPayOrChargeInfo>> mPayRankInfo { get; private set; }
        public Dictionary<int, List<RankPayOrChargeInfo>> mChargeRankInfo { get; private set; }

        public Dictionary<int, CallWuJiangGetAwardInfo> mCallWuJiangGetAwardInfo { get; private set; }
        public Dictionary<int, List<VIPAwardInfo>> mVIPAwardInfo { get; private set; }
        public Dictionary<int, List<SingleChargeSelectAwardInfo>> mSingleChargeSelectAwardInfo { get; private set; }
        public Dictionary<int, List<BuyAppointGoodsInfo>> mBuyAppointGoodsInfoAwardInfo { get; private set; }
        /// <summary>
        /// This class only ever sets this flag to true, in UpdateActivityPopupInfo when the message
        /// is null or its maxNum is 0.
        /// </summary>
        public bool isBuyAllGoods = false;
        /// <summary>
        /// The three slots start out null and are created or reset on the first call to
        /// Update1stChongZhiAwardItemCfg; at most three server items are kept.
        /// </summary>
        public C1stChongZhiAward[] m1stChongZhiAward = new C1stChongZhiAward[3];
        public Dictionary<int, List<MulitDayXiaoFeiLimitAward>> mMulitDayXiaoFeiLimitAward { get; private set; }
        /// <summary>
        /// Filled by the constructor from the config file; the parser writes SignInContext[0..6]
        /// and Awards[0..3], so the type must provide at least seven days with four award slots
        /// each.
        /// </summary>
        public C7DaySignIn m7DaySignIn = new C7DaySignIn();
        /// <summary>
        /// Filled in file order by the constructor; GetLastVpAward relies on this order being
        /// ascending by begin time.
        /// </summary>
        public List<VpAward> mListVpAward = new List<VpAward>();
        /// <summary>
        /// Begin times are kept as the strings the server sent and are not parsed here.
        /// </summary>
        public Dictionary<int, string> mMulitDayChongZhiBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mJiTianFanLiBeginTime = new Dictionary<int, string>();

        /// <summary>
        /// Pay-ranking and charge-ranking state are kept in parallel maps; UpdateRankPayOrChargeCfg
        /// picks one set or the other from its ActivityType argument.
        /// </summary>
        public Dictionary<int, int> mPayRankRank = new Dictionary<int, int>();
        public Dictionary<int, string> mPayRankBeginTime = new Dictionary<int, string>();
        public Dictionary<int, int> mChargeRankRank = new Dictionary<int, int>();
        public Dictionary<int, string> mChargeRankBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mCallWuJiangGetAwardBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mVIPAwardBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mSingleChargeSelectAwardBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mBuyAppointGoodsInfoAwardBeginTime = new Dictionary<int, string>();
        public Dictionary<int, string> mMulitDayXiaoFeiBeginTime = new Dictionary<int, string>();
        public MagicBoxInfo mMagicBoxInfo { get; private set; }
        public string mMagicBoxBeginTime = "";
        /// <summary>
        /// Overwritten by every exchange-goods message whatever its subID;
        /// UpdateExchangeGoodsIsSucceed still uses it to find the goods name for its prompt.
        /// </summary>
        public ExchangeGoodsInfo mExchangeGoodsInfo = new ExchangeGoodsInfo();
		/// <summary>
		/// 所有特权兑换活动的所有信息 key = subID,value= 活动信息
        /// 注意刷新界面都由mExchangeGoodsInfoList提供，不要再用上面的mExchangeGoodsInfo;
        /// 注意mExchangeGoodsInfo是为了看到服务器发送的活动全貌。
		/// </summary>
		/// <value>The m exchange goods info list.</value>
        public Dictionary<int, ExchangeGoodsInfo> mExchangeGoodsInfoList = new Dictionary<int, ExchangeGoodsInfo>();
        /// <summary>
        /// Holds only the subID and id of the most recent exchange reply.
        /// </summary>
        public ExchangeGoodsIsSucceed mExchangeGoodsIsSucceed = new ExchangeGoodsIsSucceed();
        public KaiFuBuyFoundResult kaiFuBuyFoundResult = new KaiFuBuyFoundResult();
        public KaiFuFoundGetAwardResult kaiFuFoundGetAwardResult = new KaiFuFoundGetAwardResult();
        /// <summary>
        /// Rebuilt by UpdateKaiFuFoundGetTableInfoSuccessd; the buy and get-award replies only
        /// change flags on it.
        /// </summary>
        public KaiFuFoundTableInfo kaiFuFoundTableInfo = new KaiFuFoundTableInfo();
       
        /// <summary>
        /// UpdatePopDoubleChargeCard appends to this list, while UpdateDoubleChargeCard replaces
        /// its contents.
        /// </summary>
        public List<DoubleChargeCardInfo> mDoubleChargeCardInfo = new List<DoubleChargeCardInfo>();
        /// <summary>
        /// Guards the one-time open event in UpdateDoubleChargeCard; it is set true in the
        /// constructor and cleared after the first call.
        /// </summary>
        public bool isFirstLogin = true;
        public GradeAwardInfo gradeAwardInfo = new GradeAwardInfo();
        public GradeAwardGetResultInfo gradeAwardGetResultInfo = new GradeAwardGetResultInfo();
        /// <summary>
        /// UpdateActivityPopupBuyInfo reads this object, while UpdateActivityPopupInfo fills
        /// activityPopupInfo; within this class curPopupInfo is only set by its initializer.
        /// </summary>
        public ActivityPopupInfo curPopupInfo = new ActivityPopupInfo();
        public ActivityPopupInfo activityPopupInfo = new ActivityPopupInfo();
        public ActivityPropertyMgr()
        {
            mListVpAward.Clear();
            isFirstLogin = true;

            // The config is read in two sections, each marked by lines whose first token is "#":
            // up to seven sign-in rows ending at "7DayEnd1", then VP rows ending at "VPEnd".
            Stream stream = ResourceControl.ResourceManager.Open("GameData/ActivityConfigClient.txt");
            StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);

            string line = "";

            // Skips lines until one starts with '#'; the empty-string test comes first so line[0]
            // is never indexed on an empty line.
            line = streamReader.ReadLine();
            while (line == "" || line[0] != '#')
            {
                line = streamReader.ReadLine();
            }
            int i;
            string[] lineSplit;
            // Row layout: "#", DayCnt, RMB, JinBi, then four triples of award name, count and
            // stars, so a row needs at least 16 tokens. For example "# 1 0 100 a 2 3 b 1 2 c 1 1 d
            // 1 1" fills day index 0. The loop stops after seven rows or at the first row that
            // does not start with "#" or whose second token is "7DayEnd1".
            for (i = 0; i < 7; i++)
            {
                lineSplit = line.Split(sparator, System.StringSplitOptions.RemoveEmptyEntries);

                if (lineSplit[0] != "#" || lineSplit[1] == "7DayEnd1")
                {
                    break;
                }

                m7DaySignIn.SignInContext[i].DayCnt = Convert.ToInt32(lineSplit[1]);
                m7DaySignIn.SignInContext[i].RMB = Convert.ToInt32(lineSplit[2]);
                m7DaySignIn.SignInContext[i].JinBi = Convert.ToInt32(lineSplit[3]);
                m7DaySignIn.SignInContext[i].Awards[0].OriName = lineSplit[4];
                m7DaySignIn.SignInContext[i].Awards[0].nCount = Convert.ToInt32(lineSplit[5]);
                m7DaySignIn.SignInContext[i].Awards[0].Stars = Convert.ToInt32(lineSplit[6]);
                m7DaySignIn.SignInContext[i].Awards[1].OriName = lineSplit[7];
                m7DaySignIn.SignInContext[i].Awards[1].nCount = Convert.ToInt32(lineSplit[8]);
                m7DaySignIn.SignInContext[i].Awards[1].Stars = Convert.ToInt32(lineSplit[9]);
                m7DaySignIn.SignInContext[i].Awards[2].OriName = lineSplit[10];
                m7DaySignIn.SignInContext[i].Awards[2].nCount = Convert.ToInt32(lineSplit[11]);
                m7DaySignIn.SignInContext[i].Awards[2].Stars = Convert.ToInt32(lineSplit[12]);
                m7DaySignIn.SignInContext[i].Awards[3].OriName = lineSplit[13];
                m7DaySignIn.SignInContext[i].Awards[3].nCount = Convert.ToInt32(lineSplit[14]);
                m7DaySignIn.SignInContext[i].Awards[3].Stars = Convert.ToInt32(lineSplit[15]);
                // The next row is read at the end of each pass, so when the loop exits, line holds
                // either the end marker or the line after the seventh row.
                line = streamReader.ReadLine();
            }

            // Reading once more discards the line the sign-in loop stopped on; scanning then
            // resumes at the next '#' line, which starts the VP section.
            line = streamReader.ReadLine();
            while (line == "" || line[0] != '#')
            {
                line = streamReader.ReadLine();
            }

            // VP row layout: "#", type, name, begin time, end time, VP amount, optionally followed
            // by "|...|" and a string-table id. Rows are read until a row that does not start with
            // "#" or whose second token is "VPEnd".
            string[] lineVpSplit = line.Split(sparator, System.StringSplitOptions.RemoveEmptyEntries);
            while (lineVpSplit[0] == "#" && lineVpSplit[1] != "VPEnd")
            {
                VpAward vpAward = new VpAward();
                vpAward.nType = System.Convert.ToInt32(lineVpSplit[1]);
                vpAward.name = lineVpSplit[2];

                // The time token is split on CActivityEndTime.dateSparator into hour and minute;
                // the date part is set to the day of loading, and GetLastVpAward moves it onto the
                // current day again whenever it is called.
                string[] timeSplit = lineVpSplit[3].Split(CActivityEndTime.dateSparator, System.StringSplitOptions.RemoveEmptyEntries);

                System.DateTime now = CommonUtils.TimeNow;

                vpAward.beginTime = new System.DateTime(now.Year, now.Month, now.Day, System.Convert.ToInt32(timeSplit[0]), System.Convert.ToInt32(timeSplit[1]), 0);

                timeSplit = lineVpSplit[4].Split(CActivityEndTime.dateSparator, System.StringSplitOptions.RemoveEmptyEntries);

                vpAward.endTime = new System.DateTime(now.Year, now.Month, now.Day, System.Convert.ToInt32(timeSplit[0]), System.Convert.ToInt32(timeSplit[1]), 0);

                vpAward.awardVp = System.Convert.ToInt32(lineVpSplit[5]);

                // Only while the application is playing: when the second-to-last token is "|...|",
                // the last token is a string-table id, and a non-zero id replaces the name from
                // the file with the localized text.
                if (Application.isPlaying && lineVpSplit.Length > 2 && lineVpSplit[lineVpSplit.Length-2] == "|...|")
                {
                    uint stringID = System.Convert.ToUInt32(lineVpSplit[lineVpSplit.Length-1]);
                    if (stringID != 0)
                    {
                        vpAward.name = StrTable.getStr( stringID, "ActivityConfigClient.txt");
                    }
                }

                mListVpAward.Add(vpAward);
                line = streamReader.ReadLine();
                lineVpSplit = line.Split(sparator, System.StringSplitOptions.RemoveEmptyEntries);
            }
            // These server-fed containers are created after parsing and stay empty until the
            // matching Update method receives a message.
            m3DayChongZhiAward = new List<C3DayChongZhiLimitAward>();
             mMulitDayChongZhiLimitAward = new Dictionary<int, List<MulitDayChongZhiLimitAward>>();
             mJiTianFanLiLimitAward = new Dictionary<int, List<JiTianFanLiLimitAward>>();
             mPayRankInfo = new Dictionary<int, List<RankPayOrChargeInfo>>();
             mChargeRankInfo = new Dictionary<int, List<RankPayOrChargeInfo>>();
            mCallWuJiangGetAwardInfo = new Dictionary<int, CallWuJiangGetAwardInfo>();
            mVIPAwardInfo = new Dictionary<int, List<VIPAwardInfo>>();
            mSingleChargeSelectAwardInfo = new Dictionary<int, List<SingleChargeSelectAwardInfo>>();
            mBuyAppointGoodsInfoAwardInfo = new Dictionary<int, List<BuyAppointGoodsInfo>>();
            mVipBuy = new List<VipBuyCfg>();
            mMulitDayXiaoFeiLimitAward = new Dictionary<int, List<MulitDayXiaoFeiLimitAward>>();
            mMagicBoxInfo = new MagicBoxInfo();
            // The reader is closed first and the underlying stream after it.
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Linear scan that returns the first award with a matching type, or null when none
        /// matches.
        /// </summary>
        public VpAward GetVpAwardByType(int type)
        {
            foreach (VpAward it in mListVpAward)
            {
                if (it.nType == type)
                {
                    return it;
                }
            }

            return null;
        }

        /// <summary>
        /// First moves every entry's begin and end time onto today's date, keeping hour and minute;
        /// these writes change the stored entries. Then it returns the next award to begin. Before
        /// the first begin time it returns entry 0. When the current time lies between begin[i] and
        /// begin[i+1] inclusive it returns entry i+1. After the last begin time it returns entry 0
        /// with isToday set to false. Example: begins 12:00, 18:00, 21:00 and now 15:00 gives the
        /// 18:00 entry; at 22:00 it gives the 12:00 entry with isToday false.
        /// </summary>
        public VpAward GetLastVpAward(ref bool isToday)
        {
            isToday = true;
            DateTime time = CommonUtils.TimeNow;

            for (int i = 0; i < mListVpAward.Count; ++i)
            {
                mListVpAward[i].beginTime = new DateTime(time.Year, time.Month, time.Day, mListVpAward[i].beginTime.Hour, mListVpAward[i].beginTime.Minute, 0);
    
                mListVpAward[i].endTime = new DateTime(time.Year, time.Month, time.Day, mListVpAward[i].endTime.Hour, mListVpAward[i].endTime.Minute, 0);
            }

            // Requires a non-empty list, because index 0 is read before any loop; the end times
            // are moved onto today as well but are not used in the choice.
            if (time < mListVpAward[0].beginTime)
            {
                return mListVpAward[0];
            }

            for (int i = 0; i < mListVpAward.Count; ++i)
            {
                // The last index has no successor, so reaching it means every begin time today has
                // passed.
                if ((i+1) < mListVpAward.Count)
                {
                    if (time >= mListVpAward[i].beginTime && time <= mListVpAward[i + 1].beginTime)
                    {
                        return mListVpAward[i+1];
                    }
                }
                else
                {
                    isToday = false;
                    return mListVpAward[0];
                }
            }

            return null;
        }

        /// <summary>
        /// True as soon as one gift meets both conditions: the player's VIP level is at least the
        /// gift's level, and the gift is not yet bought.
        /// </summary>
        public bool HasVipBuyItem()
        {
            for (int i = 0; i < mVipBuy.Count; i++)
            {
                if (Singleton<VipManager>.GetSingleton().GetVIPLevel() >= mVipBuy[i].mVipLevel)
                {
                    // Bought gift ids are stored in one string with each id wrapped in pipes. With
                    // "|3||7|" and id 7, "|7|" is found, so the gift counts as bought; the pipes
                    // keep id 7 from matching inside 17.
                    if (!ActivityMainUI.mCurBoughtVIPGifts.Contains("|" + mVipBuy[i].mID + "|"))
                    {
                         return true;
                    }
                }
            }
            return false;
        }

        public void Update1stChongZhiAwardItemCfg(  CCMsgQuery1stChongZhiAward_Ret info )
        {
            if (info == null) return;
            // All three slots are created or reset before copying, so a reply with fewer items
            // leaves the unused slots empty instead of holding data from an earlier reply.
            for (int i = 0; i < m1stChongZhiAward.Length; ++i)
            {
                if (m1stChongZhiAward[i] == null)
                {
                    m1stChongZhiAward[i] = new C1stChongZhiAward();
                }
                else
                {
                    m1stChongZhiAward[i].Reset();
                }
            }

            // Server items beyond the third are dropped.
            for (int i = 0; i < info.items.Count; ++i)
            {
                if (i >= m1stChongZhiAward.Length)
                {
                    break;
                }

                m1stChongZhiAward[i].mJE = info.items[i].mJE;
                m1stChongZhiAward[i].mJinBi = info.items[i].mJinBi;
                m1stChongZhiAward[i].mRmb = info.items[i].mRmb;

                // Goods are capped at the length of the slot's oriName array; mStart, count and
                // isShining are indexed with the same j, so both sides must have at least as many
                // entries as oriName.
                for (int j = 0; j < info.items[i].oriName.Count; ++j)
                {
                    if (j >= m1stChongZhiAward[i].oriName.Length)
                    {
                        break;
                    }
                    m1stChongZhiAward[i].oriName[j] = info.items[i].oriName[j];
                    m1stChongZhiAward[i].mStart[j] = info.items[i].mStart[j];
                    m1stChongZhiAward[i].count[j] = info.items[i].count[j];
                    m1stChongZhiAward[i].isShining[j] = info.items[i].isShining[j];
                }
            }

            // Refreshes the first-charge panel, then the lobby's activity hint, whose flag comes
            // from the player's activity status.
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Update1stChongZhiPanel();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
        }


        /// <summary>
        /// Rebuilds the whole three-day list on each reply; goods beyond the fixed goodsAward array
        /// length are dropped.
        /// </summary>
        public void Update3DayChongZhiCfg(CCMsgRequest3DayChongZhiConfigInfo_Ret info)
        {
            if (info == null) return;
            m3DayChongZhiAward.Clear();
            for (int i = 0; i < info.items.Count; ++i)
            {
                C3DayChongZhiLimitAward  item = new C3DayChongZhiLimitAward();
                item.ID = info.items[i].ID;
                item.chongZhiRMB = info.items[i].chongZhiRMB;
                item.jinbiAward = info.items[i].jinbiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; ++j)
                {
                    if (j >= item.goodsAward.Length)
                    {
                        break;
                    }
                    item.goodsAward[j] = new MainPlayerGoodsInfo(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count);
                }
                m3DayChongZhiAward.Add(item);
            }
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Refresh3DayChongZhi();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
        }

        /// <summary>
        /// Rebuilds the VIP gift list from scratch, then refreshes the gift UI and the lobby's
        /// activity hint.
        /// </summary>
        public void UpdateVIPGiftCfg(CCMsgQueryVIPGiftConfigInfo_Ret info)
        {
            if (info == null) return;
            mVipBuy.Clear();
            for (int i = 0; i < info.items.Count; ++i)
            {
                VipBuyCfg item = new VipBuyCfg();
                item.mID = info.items[i].mID;
                item.mVipLevel = info.items[i].mVipLevel;
                item.mOriName = info.items[i].mOriName;
                item.mCount = info.items[i].mCount;
                item.mNeedRMB = info.items[i].mNeedRMB;

                mVipBuy.Add(item);
            }
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshVipBuyGiftAll();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
        }

        /// <summary>
        /// The begin time is upserted first, so it is stored even when the reply has no items.
        /// </summary>
        public void UpdateMulitDayChongZhiCfg(CCMsgRequestTimetotalPayChongZhiInfo_Ret info)
        {
            if (info == null) return;
            if (mMulitDayChongZhiBeginTime.ContainsKey(info.subID))
            {
                mMulitDayChongZhiBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mMulitDayChongZhiBeginTime.Add(info.subID, info.beginTime);
            }
            List<MulitDayChongZhiLimitAward> awardList = null;
            if (!mMulitDayChongZhiLimitAward.ContainsKey(info.subID))
            {
                awardList = new List<MulitDayChongZhiLimitAward>();

                mMulitDayChongZhiLimitAward.Add(info.subID, awardList);
            }
            else
            {
                awardList = mMulitDayChongZhiLimitAward[info.subID];
            }
            // The list is cleared in place, not replaced, so anything already holding this subID's
            // list sees the new contents.
            awardList.Clear();
            for ( int i = 0; i < info.items.Count; ++i)
            {
                MulitDayChongZhiLimitAward awardInfo = new MulitDayChongZhiLimitAward();

                awardInfo.subID = info.subID;
                awardInfo.chongZhiRMB = info.items[i].chongZhiRMB;
                awardInfo.jinbiAward = info.items[i].jinbiAward;
                // The message's zuanShiAward field is stored as rmbAward here, as it is in the
                // other activity kinds.
                awardInfo.rmbAward = info.items[i].zuanShiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; ++j)
                {
                    awardInfo.goodsAward.Add(new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count));
                }

                awardList.Add(awardInfo);
            }
            // Listeners receive the subID so they can refresh only that activity instance.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MDLJCZ);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Same upsert, clear and rebuild pattern as the multi-day charge handler, keyed by day
        /// instead of charge amount; it posts EN_REFRESH_JTFL.
        /// </summary>
        public void UpdateJiTianFanLiCfg(CCMsgRequestTimeDayPayInfo_Ret info)
        {
            if (info == null) return;
            if (mJiTianFanLiBeginTime.ContainsKey(info.subID))
            {
                mJiTianFanLiBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mJiTianFanLiBeginTime.Add(info.subID, info.beginTime);
            }
            List<JiTianFanLiLimitAward> awardList = null;
            if (!mJiTianFanLiLimitAward.ContainsKey(info.subID))
            {
                awardList = new List<JiTianFanLiLimitAward>();

                mJiTianFanLiLimitAward.Add(info.subID, awardList);
            }
            else
            {
                awardList = mJiTianFanLiLimitAward[info.subID];
            }
            awardList.Clear();
            for (int i = 0; i < info.items.Count; ++i)
            {
                JiTianFanLiLimitAward awardInfo = new JiTianFanLiLimitAward();
                awardInfo.subID = info.subID;
                awardInfo.day = info.items[i].day;
                awardInfo.jinbiAward = info.items[i].jinbiAward;
                awardInfo.rmbAward = info.items[i].zuanShiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; ++j)
                {
                    ActivityGoodsAward goodsItem = new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count);
                    awardInfo.goodsAward.Add(goodsItem);
                }

                awardList.Add(awardInfo);
            }

           Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_JTFL);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        public void UpdateRankPayOrChargeCfg(CCMsgRequestTimeRankInfo_Ret info, ActivityType type)
        {
            if (info == null) return;
            // ACT_TIME_RANKPAY selects the three pay maps; any other type value selects the three
            // charge maps.
            Dictionary<int, int> rankMap = type == ActivityType.ACT_TIME_RANKPAY ? mPayRankRank : mChargeRankRank;
            Dictionary<int, string> beginTimeMap = type == ActivityType.ACT_TIME_RANKPAY ? mPayRankBeginTime : mChargeRankBeginTime;
            Dictionary<int, List<RankPayOrChargeInfo>> rankMap2 = type == ActivityType.ACT_TIME_RANKPAY ? mPayRankInfo : mChargeRankInfo;
            // The reply's own rank value is upserted per subID, next to the begin time.
            if (rankMap.ContainsKey(info.subID))
            {
                rankMap[info.subID] = info.rank;
            }
            else
            {
                rankMap.Add(info.subID, info.rank);
            }
            if (beginTimeMap.ContainsKey(info.subID))
            {
                beginTimeMap[info.subID] = info.beginTime;
            }
            else
            {
                beginTimeMap.Add(info.subID, info.beginTime);
            }
            List<RankPayOrChargeInfo> awardList = null;
            if (!rankMap2.ContainsKey(info.subID))
            {
                awardList = new List<RankPayOrChargeInfo>();

                rankMap2.Add(info.subID, awardList);
            }
            else
            {
                awardList = rankMap2[info.subID];
            }
            awardList.Clear();
            for (int i = 0; i < info.items.Count; ++i)
            {
                RankPayOrChargeInfo awardInfo = new RankPayOrChargeInfo();
                awardInfo.subID = info.subID;
                awardInfo.limitZuanShi = info.items[i].limitZuanShi;
                awardInfo.rank = info.items[i].rank;
                awardInfo.jinbiAward = info.items[i].jinbiAward;
                awardInfo.rmbAward = info.items[i].zuanShiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; ++j)
                {
                    ActivityGoodsAward goodsItem = new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count);
                    awardInfo.goodsAward.Add(goodsItem);
                }

                awardList.Add(awardInfo);
            }
            // The tiers are sorted by ascending rank; subtracting the two ranks is enough to
            // compare them for rank values of normal size.
            awardList.Sort(delegate(RankPayOrChargeInfo a, RankPayOrChargeInfo b)
            {
                return a.rank - b.rank;
            });

            // Each tier after the first takes the rank of the tier before it as upRank, and the
            // first tier keeps its default. Example: ranks 1, 3, 10 give upRank 1 for the rank-3
            // tier and 3 for the rank-10 tier.
            for (int i = 1; i < awardList.Count; ++i)
            {
                awardList[i].upRank = awardList[i - 1].rank;
            }
           Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_RANK_PAY_CHARGE);
            evt.AddParam("Type", type);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Returns new objects, not the stored ones, copying only limitZuanShi, rank and upRank,
        /// for tiers whose limitZuanShi is above zero. An unknown subID gives an empty list.
        /// </summary>
        public List<RankPayOrChargeInfo> GetRankPayLimitInfo(int subID)
        {
            List<RankPayOrChargeInfo> rst = new List<RankPayOrChargeInfo>();
            if (mPayRankInfo.ContainsKey(subID))
            {
                for (int i = 0; i < mPayRankInfo[subID].Count; ++i)
                {
                    if (mPayRankInfo[subID][i].limitZuanShi > 0)
                    {
                        RankPayOrChargeInfo it = new RankPayOrChargeInfo();
                        it.limitZuanShi = mPayRankInfo[subID][i].limitZuanShi;
                        it.rank = mPayRankInfo[subID][i].rank;
                        it.upRank = mPayRankInfo[subID][i].upRank;
                        rst.Add(it);
                    }
                }
            }
            return rst;
        }

        /// <summary>
        /// Same filter and copy as GetRankPayLimitInfo, over the charge-ranking map.
        /// </summary>
        public List<RankPayOrChargeInfo> GetRankChagreLimitInfo(int subID)
        {
            List<RankPayOrChargeInfo> rst = new List<RankPayOrChargeInfo>();
            if (mChargeRankInfo.ContainsKey(subID))
            {
                for (int i = 0; i < mChargeRankInfo[subID].Count; ++i)
                {
                    if (mChargeRankInfo[subID][i].limitZuanShi > 0)
                    {
                        RankPayOrChargeInfo it = new RankPayOrChargeInfo();
                        it.limitZuanShi = mChargeRankInfo[subID][i].limitZuanShi;
                        it.rank = mChargeRankInfo[subID][i].rank;
                        it.upRank = mChargeRankInfo[subID][i].upRank;
                        rst.Add(it);
                    }
                }
            }
            return rst;
        }

        public void UpdateCallWuJiangAwardCfg(CCMsgRequestTimeWujiangInfo_Ret info)
        {
            if (info == null) return;
            // The handler expects exactly one item; any other count is logged as an exception and
            // execution continues, reading only items[0].
            if (1 != info.items.Count)
            {
                Debug.LogException(new Exception("召唤武将活动 服务器发送的消息体数据错误哦"));
            }
            if (mCallWuJiangGetAwardBeginTime.ContainsKey(info.subID))
            {
                mCallWuJiangGetAwardBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mCallWuJiangGetAwardBeginTime.Add(info.subID, info.beginTime);
            }
            CallWuJiangGetAwardInfo itemInfo = null;
            //顺便生成map收集一下这些数据。
            if (!mCallWuJiangGetAwardInfo.ContainsKey(info.subID))
            {
                itemInfo = new CallWuJiangGetAwardInfo();
                mCallWuJiangGetAwardInfo.Add(info.subID, itemInfo);
            }
            else
            {
                itemInfo = mCallWuJiangGetAwardInfo[info.subID];
            }
            // The stored object is cleared and refilled instead of replaced, so any reference to
            // this subID's entry stays current.
            itemInfo.Clear();
            itemInfo.subID = info.subID;
            itemInfo.wuJiangIndex = info.items[0].wujiangIndex;
            itemInfo.ContanctActType = info.items[0].getType;
            itemInfo.describe = info.items[0].describe;
            itemInfo.mMaxCount = info.items[0].getMax;
            itemInfo.jinbiAward = info.items[0].jinbiAward;
            itemInfo.rmbAward = info.items[0].zuanShiAward;
            for (int j = 0; j < info.items[0].goodsAward.Count; ++j)
            {
                ActivityGoodsAward goodsItem = new ActivityGoodsAward(info.items[0].goodsAward[j].oriName, info.items[0].goodsAward[j].count);
                itemInfo.goodsAward.Add(goodsItem);
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_CALLWUJIANG_GETAWRAD);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }


        /// <summary>
        /// Upserts the begin time, rebuilds the subID's list, then sorts it by vip value with the
        /// two codes 1001 and 1003 ordered first.
        /// </summary>
        public void UpdateVIPAwardCfg(CCMsgRequestTimeVipInfo_Ret info)
        {
            if (info == null) return;
            if (mVIPAwardBeginTime.ContainsKey(info.subID))
            {
                mVIPAwardBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mVIPAwardBeginTime.Add(info.subID, info.beginTime);
            }
            List<VIPAwardInfo> itemList = null;
            //顺便生成map收集一下这些数据。
            if (!mVIPAwardInfo.ContainsKey(info.subID))
            {
                itemList = new List<VIPAwardInfo>();
                mVIPAwardInfo.Add(info.subID, itemList);
            }
            else
            {
                itemList = mVIPAwardInfo[info.subID];
            }
            itemList.Clear();
            for (int i = 0; i < info.items.Count; i++)
            {
                VIPAwardInfo vipAward = new VIPAwardInfo();
                vipAward.subID = info.subID;
                vipAward.vip = info.items[i].vip;
                vipAward.jinbiAward = info.items[i].jinbiAward;
                vipAward.rmbAward = info.items[i].zuanShiAward;

                for (int j = 0; j < info.items[i].goodsAward.Count; j++)
                {
                    ActivityGoodsAward goodsItem = new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count);
                    vipAward.goodsAward.Add(goodsItem);
                }
                itemList.Add(vipAward);

                //这句是为了排序好看
                if (1001 == vipAward.vip) vipAward.vip = -2;
                if (1003 == vipAward.vip) vipAward.vip = -1;
            }

            itemList.Sort(delegate(VIPAwardInfo a, VIPAwardInfo b)
            {
                return a.vip - b.vip;
            });
            //这句是为了排序好看
            for (int i = 0; i < itemList.Count; ++i)
            {
                // Turns the temporary keys back into the codes after sorting, so callers only ever
                // see 1001 and 1003.
                if (-2 == itemList[i].vip) itemList[i].vip = 1001;
                else if (-1 == itemList[i].vip) itemList[i].vip = 1003;
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_VIP_AWARD);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }


        /// <summary>
        /// Groups reply items by moneyDeal: the first item with a given moneyDeal creates the group
        /// and sets its canGetNum, and every item adds one selectable goods option to its group.
        /// </summary>
        public void UpdateSingleChargeSelectAwardCfg(CCMsgRequestTimeOptionalInfo_Ret info)
        {
            if (info == null) return;
            if (mSingleChargeSelectAwardBeginTime.ContainsKey(info.subID))
            {
                mSingleChargeSelectAwardBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mSingleChargeSelectAwardBeginTime.Add(info.subID, info.beginTime);
            }
            List<SingleChargeSelectAwardInfo> itemList = null;
            //顺便生成map收集一下这些数据。
            if (!mSingleChargeSelectAwardInfo.ContainsKey(info.subID))
            {
                itemList = new List<SingleChargeSelectAwardInfo>();
                mSingleChargeSelectAwardInfo.Add(info.subID, itemList);
            }
            else
            {
                itemList = mSingleChargeSelectAwardInfo[info.subID];
            }
            itemList.Clear();
            for (int i = 0; i < info.items.Count; i++)
            {
                // The search runs over the entries added earlier in this same call, because the
                // list was cleared just before the loop.
                SingleChargeSelectAwardInfo selectChargeAwardInfo = itemList.Find(x => x.moneyDeal == info.items[i].moneyDeal);
                if (selectChargeAwardInfo == null)
                {
                    selectChargeAwardInfo = new SingleChargeSelectAwardInfo();
                    selectChargeAwardInfo.moneyDeal = info.items[i].moneyDeal;
                    selectChargeAwardInfo.canGetNum = info.items[i].canGetNum;
                    selectChargeAwardInfo.subID = info.subID;
                    itemList.Add(selectChargeAwardInfo);
                }

                SingleChargeSelectAwardGoodsInfo itemGoods = new SingleChargeSelectAwardGoodsInfo();
                itemGoods.awardSubId = info.items[i].awardSubId;
                itemGoods.jinbiAward = info.items[i].jinbiAward;
                itemGoods.rmbAward = info.items[i].zuanShiAward;

                // A goods option gets an ActivityGoodsAward only when the item carries exactly one
                // goods entry; otherwise goodsAward keeps its default.
                if (1 == info.items[i].goodsAward.Count)
                {
                    itemGoods.goodsAward = new ActivityGoodsAward(info.items[i].goodsAward[0].oriName, info.items[i].goodsAward[0].count);
                }
                selectChargeAwardInfo.goodsAward.Sort(delegate(SingleChargeSelectAwardGoodsInfo a, SingleChargeSelectAwardGoodsInfo b)
                {
                    return b.awardSubId - a.awardSubId;
                });
                selectChargeAwardInfo.goodsAward.Add(itemGoods);
            }
            // The groups are ordered by ascending moneyDeal amount once all items are placed.
            itemList.Sort(delegate(SingleChargeSelectAwardInfo a, SingleChargeSelectAwardInfo b)
            {
                return a.moneyDeal - b.moneyDeal;
            });
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_SINGLECHARGE_SELECTARAWD);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Same upsert, clear and rebuild pattern; the message's awardJinBi fills jinbiAward, and
        /// buyGoodId, buyGoodNum and showType are copied as they are.
        /// </summary>
        public void UpdateBuyAppointGoodsInfoAwardCfg(CCMsgRequestTimeLimitBuyInfo_Ret info)
        {
            if (info == null) return;
            if (mBuyAppointGoodsInfoAwardBeginTime.ContainsKey(info.subID))
            {
                mBuyAppointGoodsInfoAwardBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mBuyAppointGoodsInfoAwardBeginTime.Add(info.subID, info.beginTime);
            }
            List<BuyAppointGoodsInfo> itemList = null;
            //顺便生成map收集一下这些数据。
            if (!mBuyAppointGoodsInfoAwardInfo.ContainsKey(info.subID))
            {
                itemList = new List<BuyAppointGoodsInfo>();
                mBuyAppointGoodsInfoAwardInfo.Add(info.subID, itemList);
            }
            else
            {
                itemList = mBuyAppointGoodsInfoAwardInfo[info.subID];
            }
            itemList.Clear();
            for (int i = 0; i < info.items.Count; i++)
            {
                BuyAppointGoodsInfo itemInfo = new BuyAppointGoodsInfo();
                itemInfo.subID = info.subID;
                itemInfo.buyGoodId = info.items[i].buyGoodId;
                itemInfo.buyGoodNum = info.items[i].buyGoodNum;
                itemInfo.showType = info.items[i].showType;
                itemInfo.jinbiAward = info.items[i].awardJinBi;
                itemInfo.rmbAward = info.items[i].zuanShiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; j++)
                {
                    ActivityGoodsAward goodsItem = new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count);
                    itemInfo.goodsAward.Add(goodsItem);
                }
                itemList.Add(itemInfo);
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ACT_REFRESH_BUYAPPOINTGOODS);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Same pattern as the multi-day charge handler, with consumeZuanShi stored as xiaoFeiRMB;
        /// it posts EN_REFRESH_MDLJXF.
        /// </summary>
        public void UpdateMulitDayXiaoFeiCfg(CCMsgRequestTimetotalConsumeInfo_Ret info)
        {
            if (info == null) return;
            if (mMulitDayXiaoFeiBeginTime.ContainsKey(info.subID))
            {
                mMulitDayXiaoFeiBeginTime[info.subID] = info.beginTime;
            }
            else
            {
                mMulitDayXiaoFeiBeginTime.Add(info.subID, info.beginTime);
            }
            List<MulitDayXiaoFeiLimitAward> awardList = null;
            if (!mMulitDayXiaoFeiLimitAward.ContainsKey(info.subID))
            {
                awardList = new List<MulitDayXiaoFeiLimitAward>();

                mMulitDayXiaoFeiLimitAward.Add(info.subID, awardList);
            }
            else
            {
                awardList = mMulitDayXiaoFeiLimitAward[info.subID];
            }
            awardList.Clear();
            for (int i = 0; i < info.items.Count; ++i)
            {
                MulitDayXiaoFeiLimitAward awardInfo = new MulitDayXiaoFeiLimitAward();

                awardInfo.subID = info.subID;
                awardInfo.xiaoFeiRMB = info.items[i].consumeZuanShi;
                awardInfo.jinbiAward = info.items[i].jinbiAward;
                awardInfo.rmbAward = info.items[i].zuanShiAward;
                for (int j = 0; j < info.items[i].goodsAward.Count; ++j)
                {
                    awardInfo.goodsAward.Add(new ActivityGoodsAward(info.items[i].goodsAward[j].oriName, info.items[i].goodsAward[j].count));
                }

                awardList.Add(awardInfo);
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MDLJXF);
            evt.AddParam("SubID", info.subID);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }


        public void UpdateMagicBoxCfg(CCMsgMagicBoxInfo info)
        {
            if (info == null) return;
            // Keeps the whole message and also copies the cost fields; the refresh event carries
            // no subID, because only one magic box is held.
            mMagicBoxInfo.mCCMsgMagicBoxInfo = info;
            mMagicBoxInfo.mTakeCardCostRMB = info.CostRMB;
            mMagicBoxInfo.mTakeCardCostGoodsNum = info.CostGoodsNum;
            mMagicBoxInfo.mTakeCardCostGoodsName = info.CostGoodsName;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_MAGICBOX);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Builds two separate copies of the reply: mExchangeGoodsInfo, overwritten by every
        /// message, and a new object stored under the subID. Because they are distinct objects,
        /// clearing mExchangeGoodsInfo on a later message leaves the stored entries intact.
        /// </summary>
        public void UpdateExchangeGoodsActivityCfg(CCMsgExchangeGoodsInfo info)
        {
            if (info == null) return;
            mExchangeGoodsInfo.Clear();
            mExchangeGoodsInfo.subID = info.subID;
            mExchangeGoodsInfo.Title = info.title;
            mExchangeGoodsInfo.Desc = info.desc;

            for (int i = 0; i < info.ExchangeGoods.Count; i++)
            {
                OneExchangeGoodsInfo one = new OneExchangeGoodsInfo();
                one.id = info.ExchangeGoods[i].id;
                one.exchangeGoodsName = info.ExchangeGoods[i].ExchangeGoodsName;
                one.count = info.ExchangeGoods[i].conut;

                for (int j = 0; j < info.ExchangeGoods[i].ExchangeMaterial.Count; j++)
                {
                    ExchangeMaterial material = new ExchangeMaterial();
                    material.materialName = info.ExchangeGoods[i].ExchangeMaterial[j].MaterialName;
                    material.materialCount = info.ExchangeGoods[i].ExchangeMaterial[j].MaterialCount;
                    one.exchangeMaterial.Add(material);
                }
                mExchangeGoodsInfo.exchangeGoodsList.Add(one);
            }
			//生成一个临时的活动信息，方便添加到mExchangeGoodsInfoList里面.
			ExchangeGoodsInfo exchangeGoodsInfo = new ExchangeGoodsInfo();
			exchangeGoodsInfo.Clear();
			exchangeGoodsInfo.subID = info.subID;
			exchangeGoodsInfo.Title = info.title;
			exchangeGoodsInfo.Desc = info.desc;

			for (int i = 0; i < info.ExchangeGoods.Count; i++)
			{
				OneExchangeGoodsInfo one = new OneExchangeGoodsInfo();
				one.id = info.ExchangeGoods[i].id;
				one.exchangeGoodsName = info.ExchangeGoods[i].ExchangeGoodsName;
				one.count = info.ExchangeGoods[i].conut;

				for (int j = 0; j < info.ExchangeGoods[i].ExchangeMaterial.Count; j++)
				{
					ExchangeMaterial material = new ExchangeMaterial();
					material.materialName = info.ExchangeGoods[i].ExchangeMaterial[j].MaterialName;
					material.materialCount = info.ExchangeGoods[i].ExchangeMaterial[j].MaterialCount;
					one.exchangeMaterial.Add(material);
				}
				exchangeGoodsInfo.exchangeGoodsList.Add(one);
			}
			// mExchangeGoodsInfo.subID was set from info.subID above, so the key checked and the
			// key written are the same value.
			if (mExchangeGoodsInfoList.ContainsKey(info.subID))
			{
				mExchangeGoodsInfoList[mExchangeGoodsInfo.subID] = exchangeGoodsInfo;
			}
			else 
			{
				mExchangeGoodsInfoList.Add(mExchangeGoodsInfo.subID, exchangeGoodsInfo);
			}
			// Refreshes that subID's exchange panel, every tab's hint, and the lobby hint, whose
			// flag comes from IsExchangeGoodsCanGet.
			Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshExchangeGoodsAll(info.subID);
			Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshAllTitleTiShi();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsExchangeGoodsCanGet());
        }

        /// <summary>
        /// Records the exchanged subID and id, refreshes every exchange item row and both hint
        /// levels, then shows a short prompt for the exchanged goods.
        /// </summary>
        public void UpdateExchangeGoodsIsSucceed(CCMsgRequestExchangeGoods info)
        {
            mExchangeGoodsIsSucceed.subID = info.subID;
            mExchangeGoodsIsSucceed.ID = info.id;

            for (int i = 0; i < Singleton<UIModulesManager>.GetSingleton().ActivityMainUI._mEGItems.Count; i++)
            {
                Singleton<UIModulesManager>.GetSingleton().ActivityMainUI._mEGItems[i].RefreshItem();
            }
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshAllTitleTiShi();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsExchangeGoodsCanGet());

            // The goods name and count come from mExchangeGoodsInfo, the latest activity received,
            // so a prompt appears only when the id is in that list; string 100032 is formatted
            // with the colored name and the count.
            for (int i = 0; i < mExchangeGoodsInfo.exchangeGoodsList.Count;i++ )
            {
                if (info.id == mExchangeGoodsInfo.exchangeGoodsList[i].id)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", string.Format(StrTable.getStr(100032), CommonUtils.GoodsOrEquipColorText(mExchangeGoodsInfo.exchangeGoodsList[i].exchangeGoodsName), mExchangeGoodsInfo.exchangeGoodsList[i].count));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
        }

        public void UpdateKaiFuBuyFoundSuccessd(CCMsgKaiFuBuyFoundRet info)
        {
            if (info == null) return; 
            // Stores the server's result flag and sets isBoughtFound to true whatever value that
            // flag has.
            kaiFuBuyFoundResult.isSuccessed = info.buyFoundreturn;
            kaiFuFoundTableInfo.isBoughtFound = true;
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshBuyButton();
        }

        public void UpdateKaiFuFoundGetAwardSuccessd(CCMsgKaiFuFoundGetAwardRet info)
        {
            if (info == null) return;
            // Only a successful reply changes state; on failure nothing is reset and no UI is
            // refreshed.
            if (info.getFoundAwardreturn == true)
            {
                kaiFuFoundGetAwardResult.Reset();
                kaiFuFoundGetAwardResult.isGetAwardSuccessed = info.getFoundAwardreturn ;
                kaiFuFoundGetAwardResult.getAwardLevel = info.columnID;
                // Every column whose needLevel equals the returned columnID is marked as got; the
                // loop does not stop at the first match.
                for (int i = 0; i < kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
                {
                    if (kaiFuFoundGetAwardResult.getAwardLevel == kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel)
                    {
                        kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].isGot = true;
                    }
                }
                Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshGetButton();
            }
        }

        public void UpdateKaiFuFoundGetTableInfoSuccessd(CCMsgKaiFuFoundTableInfo info)
        {
            if (info == null) return ;

            kaiFuFoundTableInfo.descText = info.text;
            kaiFuFoundTableInfo.title = info.title;
            kaiFuFoundTableInfo.startTime = info.beginTime;
            kaiFuFoundTableInfo.endTime = info.endTime;
            kaiFuFoundTableInfo.isBoughtFound = info.isBuyFound;
            kaiFuFoundTableInfo.needVIP = info.needVipLevel;
            kaiFuFoundTableInfo.needZuanShi = info.needzhuanshi;
            // Columns are rebuilt from scratch, so index i in the loop always refers to the column
            // added in the same pass.
            kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Clear();
            for (int i = 0; i < info.cloumnList.Count; i++)
            {
                List<ActivityGoodsAward> goodsList = new List<ActivityGoodsAward>();
                // Each column is created with an empty goods list, and that list is filled right
                // after it is added.
                KaiFuFoundAwardColumnInfo kfffAwardCOlumnInfo =
                    new KaiFuFoundAwardColumnInfo(info.cloumnList[i].needLevel, info.cloumnList[i].isGetState, info.cloumnList[i].jinbiAward, info.cloumnList[i].zuanShiAward, goodsList);
                kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Add(kfffAwardCOlumnInfo);

                kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward.Clear();
                for (int j = 0; j < info.cloumnList[i].goodsAward.Count; j++)
                {
                    ActivityGoodsAward activityGoodsAward = new ActivityGoodsAward(info.cloumnList[i].goodsAward[j].oriName, info.cloumnList[i].goodsAward[j].count);
                    kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].activityGoodsAward.Add(activityGoodsAward);
                }
            }

            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshKaiFuFoundUI();
        }

        public void UpdatePopDoubleChargeCard(CCMsgDoubleChargeCard info)
        {
            if (info == null) return;
            // Appends to the existing list without clearing it, so cards from earlier calls stay.
            for (int i = 0; i < info.DoubleChargeCard.Count; i++)
            {
                DoubleChargeCardInfo doubleChargeCardInfo = new DoubleChargeCardInfo();

                doubleChargeCardInfo.oriName = info.DoubleChargeCard[i].oriName;
                doubleChargeCardInfo.getTime = info.DoubleChargeCard[i].getTime;

                mDoubleChargeCardInfo.Add(doubleChargeCardInfo);
            }
            string tipsStr = StrTable.getStr(100033);

            // With no cards there is no dialog; only the list append above takes effect.
            if (info == null || info.DoubleChargeCard.Count == 0) return;

            // Tip parameters come from the first card's goods config. When that config is missing,
            // the unformatted string 100033 is shown; otherwise its two placeholders get
            // mCustomParam1 and mCustomParam2 wrapped in NGUI red color tags.
            GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.DoubleChargeCard[0].oriName);

            if (goodsCfg != null)
            {
                tipsStr = string.Format(tipsStr, "[ff0000]"+goodsCfg.mCustomParam1+"[-]", "[ff0000]"+goodsCfg.mCustomParam2+"[-]");
            }

            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034), tipsStr, "",
            StrTable.getStr(100035), delegate(UI2DBase self)
            {
                // The confirm button opens the VIP UI on the TEQUAN page when the player has VIP
                // rewards, otherwise on the PAY page, then closes the box; the cancel button only
                // closes it.
                VIPUIType VipType = VIPUIType.PAY;
                if (PlayState.mainPlayer.hasVIPRewards())
                {
                    VipType = VIPUIType.TEQUAN;
                }
                else
                {
                    VipType = VIPUIType.PAY;
                }
                Singleton<UIModulesManager>.GetSingleton().VIPUISystem.mCurVIPUIType = VipType;
                Singleton<UIModulesManager>.GetSingleton().VIPUISystem.Open();
                Singleton<MsgBox>.GetSingleton().Hide(self);
            },
            delegate(UI2DBase self)
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            },
            null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Center);
        }

        public void UpdateDoubleChargeCard(CCMsgDoubleChargeCard info)
        {
            // Unlike UpdatePopDoubleChargeCard, this replaces the whole list with the reply's
            // cards.
            mDoubleChargeCardInfo.Clear();
            for (int i = 0; i < info.DoubleChargeCard.Count; i++)
            {
                DoubleChargeCardInfo doubleChargeCardInfo = new DoubleChargeCardInfo();

                doubleChargeCardInfo.oriName = info.DoubleChargeCard[i].oriName;
                doubleChargeCardInfo.getTime = info.DoubleChargeCard[i].getTime;

                mDoubleChargeCardInfo.Add(doubleChargeCardInfo);
            }
            // Fires the open-card event only on the first call after the manager is created; every
            // later call just refreshes the list.
            if (isFirstLogin)
            {
                Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_DOUBLEPAYCARD_UI);
                Singleton<EventManager>.GetSingleton().SendEvent(evt2);
                isFirstLogin = false;
            }
        }

        public void UpdateGradeAwardInfo(CCMsgDengjiAwardTableInfo info)
        {
            // Reset runs before refilling, so columns from an earlier reply do not stay in
            // gradeAwardInfoList.
            gradeAwardInfo.Reset();
            gradeAwardInfo.vipLevel = info.vip;
            gradeAwardInfo.title = info.title;
            gradeAwardInfo.describeText = info.text;
            gradeAwardInfo.endTime = info.endTime;
            // Each column copies its level requirement, gold, diamonds, claimed state and goods;
            // the UI and hints are refreshed after the whole table is built.
            for (int i = 0; i < info.cloumnList.Count; i++)
            {
                GradeAwardInfoItem oneInfo = new GradeAwardInfoItem();
                oneInfo.needLevel = info.cloumnList[i].needLevel;
                oneInfo.GoldCount = info.cloumnList[i].jinbiAward;
                oneInfo.DiamondCount = info.cloumnList[i].zuanShiAward;
                oneInfo.isGetAward = info.cloumnList[i].isGetState;
                for (int j = 0; j < info.cloumnList[i].goodsAward.Count; j++)
                {
                    ActivityGoodsAward item = new ActivityGoodsAward(info.cloumnList[i].goodsAward[j].oriName, info.cloumnList[i].goodsAward[j].count);
                    oneInfo.goodsAward.Add(item);
                }
                gradeAwardInfo.gradeAwardInfoList.Add(oneInfo);
            }
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshGradeAwardAll();
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshAllTitleTiShi();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsGradeAwardCanGet());
        }

        public void UpdateGradeAwardGetResultInfo(CCMsgGetDengJiAwardRet info)
        {
            gradeAwardGetResultInfo.Reset();
            gradeAwardGetResultInfo.itemID = info.columnId;
            gradeAwardGetResultInfo.isSuccess = info.getReturn;
            // Marks only the first column whose needLevel equals the returned columnId as claimed.
            for (int i = 0; i < gradeAwardInfo.gradeAwardInfoList.Count; i++)
            {
                if (info.columnId == gradeAwardInfo.gradeAwardInfoList[i].needLevel)
                {
                    gradeAwardInfo.gradeAwardInfoList[i].isGetAward = true;
                    break;
                }
            }

            // Searches the UI rows for the one with the returned level; on success it updates that
            // row's claim button and shows one prompt each for gold, diamonds and every goods
            // entry with a positive count.
            for (int i = 0; i < Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mGradeAwardItemList.Count; i++)
            {
                if (gradeAwardGetResultInfo.itemID == Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mGradeAwardItemList[i].itemInfo.needLevel)
                {
                    if (gradeAwardGetResultInfo.isSuccess)
                    {
                        GradeAwardInfoItem goodsInfor = Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mGradeAwardItemList[i].itemInfo;

                        /// 是否设置按钮状态为已经领取
                        Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.mGradeAwardItemList[i].RefreshLingQuStatus(gradeAwardGetResultInfo);

                        // 刷新金币、钻石、道具数量
                        if (goodsInfor.GoldCount > 0)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt.AddParam("MSG", CommonUtils.GetJinBiColorText(goodsInfor.GoldCount));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        }

                        if (goodsInfor.DiamondCount > 0)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt.AddParam("MSG", CommonUtils.GetRMBColorText(goodsInfor.DiamondCount));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                        }

                        for (int j = 0; j < goodsInfor.goodsAward.Count; j++)
                        {
                            if (goodsInfor.goodsAward[j].mCount > 0)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                evt.AddParam("MSG", string.Format( StrTable.getStr(100036), CommonUtils.GoodsOrEquipColorText(goodsInfor.goodsAward[j].mOriName), goodsInfor.goodsAward[j].mCount));
                                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            }
                        }
                        // The successful path returns here, so the hint refresh below runs only on
                        // failure or when no UI row matches.
                        return;
                    }
                }
            }

            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.RefreshAllTitleTiShi();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsGradeAwardCanGet());
        }

        //---------------优惠礼包活动
        public void UpdateActivityPopupInfo(CCMsgFirstEnterActivityInfo info)
        {
            // Reset runs first, so an empty reply leaves no fields from an earlier offer; a null
            // reply or a maxNum of 0 is treated as having no offer left to buy.
            activityPopupInfo.Reset();
            if (info == null || info.maxNum == 0)
            {
                isBuyAllGoods = true;
            }
            else
            {
                activityPopupInfo.oldPrice = info.oldPrice;
                activityPopupInfo.newPrice = info.newPrice;
                activityPopupInfo.goldCount = info.mGetJinBi;
                activityPopupInfo.diamondCount = info.mGetZuanShi;
                activityPopupInfo.maxNum = info.maxNum;
                activityPopupInfo.curNum = info.curNum;
                activityPopupInfo.picName = info.strPicName;
                activityPopupInfo.desc = info.strDesc;
                // Copies every goods entry of the offer; the lobby entry is refreshed in both
                // branches.
                for (int i = 0; i < info.GoodsInfo.Count; i++)
                {
                    ActivityGoodsAward itemInfo = new ActivityGoodsAward(info.GoodsInfo[i].oriName, info.GoodsInfo[i].count);
                    activityPopupInfo.activityPopupGoodsList.Add(itemInfo);
                }
            }
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.UpdateActivityPopupEntry();
        }

        /// <summary>
        /// Shows the purchase prompts from curPopupInfo: gold and diamonds when positive, then one
        /// line per goods entry with a positive count, formatted with string 100036.
        /// </summary>
        public void UpdateActivityPopupBuyInfo()
        {
            if (curPopupInfo == null) return;

            if (curPopupInfo.goldCount > 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", CommonUtils.GetJinBiColorText(curPopupInfo.goldCount));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }

            if (curPopupInfo.diamondCount > 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", CommonUtils.GetRMBColorText(curPopupInfo.diamondCount));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }

            for (int i = 0; i < curPopupInfo.activityPopupGoodsList.Count; i++)
            {
                if (curPopupInfo.activityPopupGoodsList[i].mCount > 0)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", string.Format(StrTable.getStr(100036), CommonUtils.GoodsOrEquipColorText(curPopupInfo.activityPopupGoodsList[i].mOriName), curPopupInfo.activityPopupGoodsList[i].mCount));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
        }
    }
}
