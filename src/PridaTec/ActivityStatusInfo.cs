/*
 * Holds the client's view of which activities are open and decides whether any activity has an
 * award the main player can claim. UnPacket rebuilds the open-activity list, the end times and the
 * sign-in and VP state from a CCMsgUpdateActivityStatus message. It sends each activity's config
 * query only on its first call, then sorts the titles, posts a UI refresh event and updates the
 * activity hint. The Is... predicates combine that state with ActivityPropertyMgr tables and the
 * main player's Attribute counters, most of them gated by IsActiveOpen. IsCanGainActivity chains
 * them and returns true at the first claimable award.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// Its fields are public and are read by the predicates below, so code that writes them
    /// directly bypasses the Reset-then-rebuild sequence in UnPacket.
    /// </summary>
    public class ActivityStatusInfo
    {
        /// <summary>
        /// Open activities as received from the server. An activity counts as open only when an
        /// entry with the exact type and subID exists here. Reset clears it, and UnPacket refills
        /// it and then sorts it by index.
        /// </summary>
        public List<CCMsgActivityTitle> mTitleList = new List<CCMsgActivityTitle>();
        /// <summary>
        /// Holds one entry for each title whose endTime string was non-empty, in message order.
        /// GetActivityEndTime returns the first match, or null.
        /// </summary>
        public List<CActivityEndTime> mActivityEndTime = new List<CActivityEndTime>();

        /// <summary>
        /// Stays null until it is assigned from outside this class, and IsXFFLCanGetAward then
        /// reports nothing to claim. Reset does not clear it, so a value survives later UnPacket
        /// calls.
        /// </summary>
        public CCMsgQueryDailyUseZuanShiAwardInfo_Ret mLastQueryDailyUseZuanShiInfo = null;
        /// <summary>
        /// Pipe-delimited list of claimed award IDs, for example "|3|7|", searched for "|ID|". It
        /// starts null, and Reset sets it to empty. UnPacket fills it from the same message field
        /// for both ACT_3_DAY_CHONGZHI and ACT_DAILY_CHONGZHI titles.
        /// </summary>
        public string mAwarded3DayChongZhiGoods { get; private set; }
        /// <summary>
        /// Has the same lifetime as mLastQueryDailyUseZuanShiInfo: Reset does not clear it, and
        /// while it is null IsDailyChongZhiCanGetAward returns false.
        /// </summary>
        public CCMsgQueryDailyChongZhiAwardInfo_Ret mLastQueryDailyChongZhiInfo = null;
		/// <summary>
		/// Is not cleared by Reset, and while it is null IsSingleChongZhiCanGetAward returns false.
		/// </summary>
		public CCMsgQuerySingleChognZhiInfo_Ret mLastQuerySingleChongZhiInfo = null;
        /// <summary>
        /// Copied from the message only when an ACT_7DAY_QIANDAO title is listed. Otherwise it
        /// keeps the false set by Reset.
        /// </summary>
        public bool mTodaySignIn = false;
        /// <summary>
        /// A value of 7 is treated as finished. Any other value, with no sign-in today, makes the
        /// sign-in claimable.
        /// </summary>
        public int mCur7DaySignInCount = 0;

        /// <summary>
        /// Set true only when UnPacket meets an ACT_ENERGY_AWARD title. Together with
        /// mCurVPAwardType and listGainedVpType it drives IsCanGainVp.
        /// </summary>
        public bool mIsOpenGainVp = false;
        /// <summary>
        /// VP award types already claimed today, parsed from an underscore-separated string. For
        /// example, "1__3" yields [1, 3] because empty pieces are dropped.
        /// </summary>
        public List<int> listGainedVpType = new List<int>();
        /// <summary>
        /// The currently active VP award type. When it is 0, IsCanGainVp never reports a claim.
        /// </summary>
        public int mCurVPAwardType = 0;
        /// <summary>
        /// False until the first UnPacket finishes, and while it is false UnPacket sends the
        /// per-activity config queries. Reset leaves it untouched, so later status updates only
        /// refresh state and send no queries.
        /// </summary>
        private bool initedAllInfo = false;
        /// <summary>
        /// Clears only the state that UnPacket rebuilds. The mLastQuery... replies and
        /// initedAllInfo keep their values.
        /// </summary>
        public void Reset()
        {
            mTodaySignIn = false;
            mCur7DaySignInCount = 0;
            mIsOpenGainVp = false;
            mCurVPAwardType = 0;
            listGainedVpType.Clear();
            mAwarded3DayChongZhiGoods = "";
            mTitleList.Clear();
            mActivityEndTime.Clear();
        }

        /// <summary>
        /// Linear search over the claimed VP types; an empty list gives false.
        /// </summary>
        public bool IsGainByType(int type)
        {
            for (int i = 0; i < listGainedVpType.Count; i++)
            {
                if (listGainedVpType[i] == type)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks each activity in a fixed order and stops at the first claimable award. It returns
        /// false only when every check fails, and several of the checks read PlayState.mainPlayer
        /// directly.
        /// </summary>
        public bool IsCanGainActivity()
        {
            //首充是否可以领取
            if (this.IsActiveOpen(ActivityType.ACT_1ST_CHONGZHI) && PlayState.mainPlayer.Attribute.mHas1stChongZhi && !PlayState.mainPlayer.Attribute.mHasGet1stChongZhiAward)
            {
                // Reached when the first-charge activity is open, the player has made a first
                // charge and has not yet taken its award.
                return true;
            }
            //签到是否可以领取
            if (this.IsActiveOpen(ActivityType.ACT_7DAY_QIANDAO) && !mTodaySignIn && mCur7DaySignInCount != 7)
            {
                // Uses the same condition as IsCanGain7DaySignIn: the activity is open, there is
                // no sign-in today and the count is not 7.
                return true;
            }
            //体力是否可以领取
            if (mIsOpenGainVp && !IsGainByType (mCurVPAwardType) && mCurVPAwardType != 0) {
                // Uses the same condition as IsCanGainVp.
                return true;
            }
            //3天累计充值
            if (this.Is3DayChongZhiHasCanGetAward()) {
                return true;
            }
            // The VIP buy check needs both the activity to be open and ActivityPropertyMgr to
            // report a buyable item.
            if (this.IsActiveOpen(ActivityType.ACT_VIP_BUY))
            {
                //vip购买
                if (ActivityPropertyMgr.GetSingleton().HasVipBuyItem())
                    return true;
            }
            //消费返利
            if (this.IsXFFLCanGetAward()) {
                return true;
            }
            //每日充值
            if (this.IsDailyChongZhiCanGetAward()) {
                return true;
            }
			if (this.IsSingleChongZhiCanGetAward())
			{
				return true;
			}

            // The time-limited checks from here on each loop over every subID configured in
            // ActivityPropertyMgr and test the subIDs one by one.
            if (this.IsMulitDayChongZhiCanGetAward())
            {
                return true;
            }
            if (this.IsJiTianFanLiCanGetAward())
            {
                return true;
            }
            if (this.IsCallWuJiangCanGetAward())
            {
                return true;
            }
            if (this.IsVIPAwardCanGetAward())
            {
                return true;
            }
            if (this.IsSingleChargeSelectAward())
            {
                return true;
            }
            if (this.IsBuyAppointGoodsAward())
            {
                return true;
            }
            if (this.IsMulitDayXiaoFeiCanGetAward())
            {
                return true;
            }
            // The exchange, KaiFu fund and grade award checks do not go through IsActiveOpen and
            // rely on ActivityPropertyMgr data alone.
            if(this.IsExchangeGoodsCanGet())
            {
                return true;
            }
            if(this.IsKaiFuJiJinAwardCanGet())
            {
                return true;
            }
			if(this.IsGradeAwardCanGet())
			{
				return true;
			}
            return false;
        }
        /// <summary>
        /// True when the activity is open and some configured tier has mCurBuyRMB at or above its
        /// chongZhiRMB while its ID is absent from mAwarded3DayChongZhiGoods. Example: with
        /// mCurBuyRMB 60, tiers 30 (ID 1) and 100 (ID 2), and the string "|1|", the result is
        /// false, because tier 1 is claimed and tier 2 is not reached.
        /// </summary>
        public bool Is3DayChongZhiHasCanGetAward()
        {
            if (IsActiveOpen(ActivityType.ACT_3_DAY_CHONGZHI)) {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().m3DayChongZhiAward.Count; i++) {
                    C3DayChongZhiLimitAward award = ActivityPropertyMgr.GetSingleton().m3DayChongZhiAward[i];
                    // Wrapping the ID in pipes keeps ID 1 from matching inside "|11|".
                    if (PlayState.mainPlayer.Attribute.mCurBuyRMB >= award.chongZhiRMB && mAwarded3DayChongZhiGoods.IndexOf(string.Format("|{0}|", award.ID)) < 0) {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Walks the last daily-use reply. A tier is skipped when its "|rmbCost|" token is in
        /// curDayAwardedItems; otherwise it is claimable once curDayCostZuanShi reaches rmbCost.
        /// Example: with tiers 100 and 300, a spend of 150 and "|100|" claimed, the result is
        /// false.
        /// </summary>
        public bool IsXFFLCanGetAward()
        {
            if (!IsActiveOpen(ActivityType.ACT_REBATE))
                return false;
            if (mLastQueryDailyUseZuanShiInfo == null)
                return false;
            for (int i = 0; i < mLastQueryDailyUseZuanShiInfo.awardInfo.Count; i++)
            {
                // Tiers are identified by their cost value, so two tiers with the same rmbCost
                // share one claimed token.
                string dealId = "|" + mLastQueryDailyUseZuanShiInfo.awardInfo[i].rmbCost.ToString() + "|";
                if (mLastQueryDailyUseZuanShiInfo.curDayAwardedItems.Contains(dealId))
                    continue;
                if (PlayState.mainPlayer.Attribute.curDayCostZuanShi >= mLastQueryDailyUseZuanShiInfo.awardInfo[i].rmbCost)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Follows the same scheme as IsXFFLCanGetAward, keyed by rmbChongZhiReq and compared with
        /// curDayChongZhiRmb.
        /// </summary>
        public bool IsDailyChongZhiCanGetAward()
        {
            if (!IsActiveOpen(ActivityType.ACT_DAILY_CHONGZHI))
                return false;
            if (mLastQueryDailyChongZhiInfo == null)
                return false;
            for (int i = 0; i < mLastQueryDailyChongZhiInfo.awardInfo.Count; i++)
            {
                string dealId = "|" + mLastQueryDailyChongZhiInfo.awardInfo[i].rmbChongZhiReq.ToString() + "|";
                if (mLastQueryDailyChongZhiInfo.curDayAwardedItems.Contains(dealId))
                    continue;
                if (PlayState.mainPlayer.Attribute.curDayChongZhiRmb >= mLastQueryDailyChongZhiInfo.awardInfo[i].rmbChongZhiReq)
                    return true;
            }
            return false;
        }
		/// <summary>
		/// Relies on the server's per-entry canGet flags: any true flag means something is
		/// claimable, and an empty list means nothing is.
		/// </summary>
		public bool IsSingleChongZhiCanGetAward()
		{
			if (!IsActiveOpen(ActivityType.ACT_SINGLE_CHONGZHI))
				return false;
			if (mLastQuerySingleChongZhiInfo == null)
				return false;
			for (int i = 0; i < mLastQuerySingleChongZhiInfo.canGet.Count; i++)
			{
				if (mLastQuerySingleChongZhiInfo.canGet[i])
					return true;
			}
			return false;
		}
        /// <summary>
        /// Standalone form of the sign-in check that IsCanGainActivity also makes.
        /// </summary>
        public bool IsCanGain7DaySignIn()
        {
            if (this.IsActiveOpen(ActivityType.ACT_7DAY_QIANDAO) && !mTodaySignIn && mCur7DaySignInCount != 7)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True only for a nonzero current award type that is not yet in listGainedVpType, and only
        /// once an energy activity title has set mIsOpenGainVp.
        /// </summary>
        public bool IsCanGainVp()
        {
            if (mIsOpenGainVp && !IsGainByType(mCurVPAwardType) && mCurVPAwardType != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the per-subID check for every key of mMulitDayChongZhiLimitAward; an empty table
        /// gives false.
        /// </summary>
        public bool IsMulitDayChongZhiCanGetAward()
        {
            foreach (KeyValuePair<int, List<MulitDayChongZhiLimitAward>> pair in ActivityPropertyMgr.GetSingleton().mMulitDayChongZhiLimitAward) {
                if (this.IsMulitDayChongZhiCanGetAward(pair.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The subID must be open under ACT_TIME_TOTALPAY and configured. A tier is claimable when
        /// the player's total in timePayActiveWithMoney reaches chongZhiRMB and that chongZhiRMB is
        /// not in the timePayActiveAward list. Example: with a total of 250, tiers 100 and 300, and
        /// {100} claimed, the result is false.
        /// </summary>
        public bool IsMulitDayChongZhiCanGetAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_TOTALPAY, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mMulitDayChongZhiLimitAward.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mMulitDayChongZhiLimitAward[subID].Count; i++)
                {
                    MulitDayChongZhiLimitAward award = ActivityPropertyMgr.GetSingleton().mMulitDayChongZhiLimitAward[subID][i];
                    // The player dictionaries are looked up with award.subID, the tier's own
                    // field, rather than with the subID argument. A missing key counts as no
                    // progress.
                    if (PlayState.mainPlayer.Attribute.timePayActiveWithMoney.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timePayActiveWithMoney[award.subID] >= award.chongZhiRMB)
                     {
                         // A missing claimed entry counts as nothing claimed yet.
                         if (!(PlayState.mainPlayer.Attribute.timePayActiveAward.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timePayActiveAward[award.subID].Contains(award.chongZhiRMB)))
                         {
                             return true;
                         }
                        
                     }
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the per-subID check for every key of mJiTianFanLiLimitAward.
        /// </summary>
        public bool IsJiTianFanLiCanGetAward()
        {
            foreach (KeyValuePair<int, List<JiTianFanLiLimitAward>> pair in ActivityPropertyMgr.GetSingleton().mJiTianFanLiLimitAward)
            {
                if (this.IsJiTianFanLiCanGetAward(pair.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Has the same shape as the total-pay check, but progress is a day count from
        /// timeDayPayActiveWithDay compared with award.day, and claimed tiers are recorded by day.
        /// Example: with 3 days paid, tiers at 1, 3 and 5 days, and {1, 3} claimed, the result is
        /// false.
        /// </summary>
        public bool IsJiTianFanLiCanGetAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_DAYPAY, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mJiTianFanLiLimitAward.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mJiTianFanLiLimitAward[subID].Count; i++)
                {
                    JiTianFanLiLimitAward award = ActivityPropertyMgr.GetSingleton().mJiTianFanLiLimitAward[subID][i];
                    if (PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay[award.subID] >= award.day)
                    {
                        if (!(PlayState.mainPlayer.Attribute.timeDayPayActiveAward.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timeDayPayActiveAward[award.subID].Contains(award.day)))
                        {
                            return true;
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the per-subID check for every key of mCallWuJiangGetAwardInfo.
        /// </summary>
        public bool IsCallWuJiangCanGetAward()
        {
            foreach (KeyValuePair<int, CallWuJiangGetAwardInfo> pair in ActivityPropertyMgr.GetSingleton().mCallWuJiangGetAwardInfo)
            {
                if (this.IsCallWuJiangCanGetAward(pair.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The claimable count is the draws recorded for the subID minus the draws already
        /// rewarded, each 0 when its key is absent. Example: 5 recorded and 3 rewarded leaves 2,
        /// giving true. A zero or negative difference gives false.
        /// </summary>
        public bool IsCallWuJiangCanGetAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_WUJIANG, subID))
                return false;
            int havePaiZhaoNum=0;
            int haveGetAwardPaiZhaoNum=0;

            if(PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum.ContainsKey(subID))
            { 
              havePaiZhaoNum = PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum[subID];
            }

            if(PlayState.mainPlayer.Attribute.timeWujiangActivityAward.ContainsKey(subID))
            { 
               haveGetAwardPaiZhaoNum = PlayState.mainPlayer.Attribute.timeWujiangActivityAward[subID];
            }
            int canGetAwardPaiZhaoNum=havePaiZhaoNum-haveGetAwardPaiZhaoNum;
            if (canGetAwardPaiZhaoNum>0)
            {
                return true;
            }          
            return false;
        }
        /// <summary>
        /// Runs the per-subID check for every key of mVIPAwardInfo.
        /// </summary>
        public bool IsVIPAwardCanGetAward()
        {
            foreach (KeyValuePair<int, List<VIPAwardInfo>> pair in ActivityPropertyMgr.GetSingleton().mVIPAwardInfo)
            {
                if (this.IsVIPAwardCanGetAward(pair.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// For each configured tier, first decides whether the player qualifies, then whether that
        /// tier's vip value is already in the claimed list for award.subID.
        /// </summary>
        public bool IsVIPAwardCanGetAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_VIP, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mVIPAwardInfo.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mVIPAwardInfo[subID].Count; i++)
                {
                    VIPAwardInfo award = ActivityPropertyMgr.GetSingleton().mVIPAwardInfo[subID][i];
                    bool flag=false;
                    // The values 1001 and 1003 are not compared as levels. 1001 tests that
                    // mTeQuanCardEndTime is still after CommonUtils.TimeNow, and 1003 tests
                    // mHasBoughtZhiZunCard. Any other value is a minimum VIP level; for example,
                    // award.vip 5 qualifies a VIP 6 player.
                    if(1001==award.vip)
                    {
                        flag= PlayState.mainPlayer.Attribute.mTeQuanCardEndTime > CommonUtils.TimeNow;
                    }
                    else if(1003==award.vip)
                    {
                          flag=PlayState.mainPlayer.Attribute.mHasBoughtZhiZunCard;
                    }
                    else
                    {
                          flag=PlayState.mainPlayer.Attribute.mVIPLevel>=award.vip;
                    }
                    if (flag)
                    {
                        // Claimable when no claimed list exists for award.subID, or when the list
                        // lacks award.vip.
                        if (!PlayState.mainPlayer.Attribute.timeVipActivityAward.ContainsKey(award.subID) || (PlayState.mainPlayer.Attribute.timeVipActivityAward.ContainsKey(award.subID) && !PlayState.mainPlayer.Attribute.timeVipActivityAward[award.subID].Contains (award.vip)))
                        {
                            return true;
                        }

                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the per-subID check for every key of mSingleChargeSelectAwardInfo.
        /// </summary>
        public bool IsSingleChargeSelectAward()
        {
            foreach (KeyValuePair<int, List<SingleChargeSelectAwardInfo>> pair in ActivityPropertyMgr.GetSingleton().mSingleChargeSelectAwardInfo)
            {
                if (this.IsSingleChargeSelectAward(pair.Key))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// For each moneyDeal tier, subtracts awards taken from awards earned. Both come from
        /// nested dictionaries keyed by subID and then moneyDeal, and each is 0 when absent. Any
        /// positive remainder is claimable; for example, 2 earned and 1 taken gives true.
        /// </summary>
        public bool IsSingleChargeSelectAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_OPTIONALCHARGE, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mSingleChargeSelectAwardInfo.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mSingleChargeSelectAwardInfo[subID].Count; i++)
                {
                    SingleChargeSelectAwardInfo couldAwardActivityRmb = ActivityPropertyMgr.GetSingleton().mSingleChargeSelectAwardInfo[subID][i];
                    int couldAwardNum = 0;
                    int haveAwardNum = 0;
                    if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum.ContainsKey(subID) && PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[subID].ContainsKey(couldAwardActivityRmb.moneyDeal))
                    {
                        couldAwardNum = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[subID][couldAwardActivityRmb.moneyDeal];
                    }
                    if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum.ContainsKey(subID) && PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[subID].ContainsKey(couldAwardActivityRmb.moneyDeal))
                    {
                        haveAwardNum = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[subID][couldAwardActivityRmb.moneyDeal];
                    }
                    int count=couldAwardNum-haveAwardNum;
                    if(count>0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool IsBuyAppointGoodsAward()
        {
            foreach (KeyValuePair<int, List<BuyAppointGoodsInfo>> pair in ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo)
            {
                if (this.IsBuyAppointGoodsAward(pair.Key))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// A tier counts as claimed when timeLimitBuyActivityAward[subID] contains the string
        /// "buyGoodId,buyGoodNum". An unclaimed tier is claimable once
        /// timeLimitBuyActivityWithNum[subID][buyGoodId] reaches buyGoodNum. Example: tier ("A", 3)
        /// with 3 bought and no "A,3" entry gives true.
        /// </summary>
        public bool IsBuyAppointGoodsAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_LIMITBUY, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID].Count; i++)
                {
                    string buyGoodId = ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID][i].buyGoodId;
                    int buyGoodNum = ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID][i].buyGoodNum;
                    bool flag=false;
                    // The claimed marker is built with a comma and no spaces, so stored entries
                    // must use that same form to match.
                    if(PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward.ContainsKey(subID) && PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward[subID].Contains(string.Format("{0},{1}",buyGoodId,buyGoodNum)))
                    {
                        flag=true;
                    }
                    if(false==flag)//未领取
                    {
                        int buyGoodNumNeed = ActivityPropertyMgr.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID][i].buyGoodNum;
                        int buyGoodNumActual = 0;
                        if(PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum.ContainsKey(subID) &&PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[subID].ContainsKey(buyGoodId))
                        {
                            buyGoodNumActual=PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[subID][buyGoodId];
                        }
                        if (buyGoodNumActual >= buyGoodNumNeed)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the per-subID check for every key of mMulitDayXiaoFeiLimitAward.
        /// </summary>
        public bool IsMulitDayXiaoFeiCanGetAward()
        {
            foreach (KeyValuePair<int, List<MulitDayXiaoFeiLimitAward>> pair in ActivityPropertyMgr.GetSingleton().mMulitDayXiaoFeiLimitAward)
            {
                if (this.IsMulitDayXiaoFeiCanGetAward(pair.Key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Has the same shape as the total-pay check, with timeConsumeActiveWithZuanShi compared
        /// with xiaoFeiRMB and claimed tiers recorded by xiaoFeiRMB.
        /// </summary>
        public bool IsMulitDayXiaoFeiCanGetAward(int subID)
        {
            if (!this.IsActiveOpen(ActivityType.ACT_TIME_TOTALCONSUME, subID))
                return false;
            if (ActivityPropertyMgr.GetSingleton().mMulitDayXiaoFeiLimitAward.ContainsKey(subID))
            {
                for (int i = 0; i < ActivityPropertyMgr.GetSingleton().mMulitDayXiaoFeiLimitAward[subID].Count; i++)
                {
                    MulitDayXiaoFeiLimitAward award = ActivityPropertyMgr.GetSingleton().mMulitDayXiaoFeiLimitAward[subID][i];
                    if (PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi[award.subID] >= award.xiaoFeiRMB)
                    {
                        if (!(PlayState.mainPlayer.Attribute.timeConsumeActiveAward.ContainsKey(award.subID) && PlayState.mainPlayer.Attribute.timeConsumeActiveAward[award.subID].Contains(award.xiaoFeiRMB)))
                        {
                            return true;
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// For each exchange activity and each exchangeable entry, counts the materials the player
        /// holds strictly more of than required, and returns true when every material counts.
        /// Example: an entry needing 2 of X fails when the player holds exactly 2. An entry with no
        /// materials matches at once, since 0 equals its material count.
        /// </summary>
        public bool IsExchangeGoodsCanGet()
        {
            MainPlayer player = PlayState.mainPlayer;
            // A null main player gives false, and the open state of the exchange activity is never
            // consulted.
            if(player!=null)
            {
                foreach(var pair in ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList)
                {
                    for(int j=0;j<ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList[pair.Key].exchangeGoodsList.Count;j++)
                    {
                        int num=0;
                        // Material names are keys into the player's goods dictionary; a good that
                        // is missing simply does not count.
                        Dictionary<string,MainPlayerGoodsInfo>mGoodList=player.Attribute.mGoodsList;
                        for(int i=0;i<ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList[pair.Key].exchangeGoodsList[j].exchangeMaterial.Count;i++)
                        {
                          string goodId=ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList[pair.Key].exchangeGoodsList[j].exchangeMaterial[i].materialName;
                          int goodNum=ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList[pair.Key].exchangeGoodsList[j].exchangeMaterial[i].materialCount;
                          MainPlayerGoodsInfo goodInfo=null;
                          mGoodList.TryGetValue(goodId,out goodInfo);
                          if(null!=goodInfo)
                          {
                              if (goodInfo.mCount > goodNum)
                              {
                                  num++;
                              }
                          }
                        }
                        if(ActivityPropertyMgr.GetSingleton().mExchangeGoodsInfoList[pair.Key].exchangeGoodsList[j].exchangeMaterial.Count==num)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checked only after isBoughtFound. True when any fund column has needLevel at or below
        /// the player's level and isGot is false.
        /// </summary>
        public bool IsKaiFuJiJinAwardCanGet()
        {
            MainPlayer player=PlayState.mainPlayer;
            if(player!=null)
            {
                if(ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
                {
                    for(int i=0;i<ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count;i++)
                    {
                        if(player.Attribute.mLevel >= ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel && !ActivityPropertyMgr.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].isGot)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// The vipLevel requirement is a single value on gradeAwardInfo shared by every level
		/// entry, while needLevel and isGetAward belong to each entry. Example: a player at level
		/// 30 and VIP 2, against vipLevel 3, gets false for every entry.
		/// </summary>
		public bool IsGradeAwardCanGet()
		{
			MainPlayer player = PlayState.mainPlayer;
			if (player != null)
			{
				for (int i = 0; i < ActivityPropertyMgr.GetSingleton().gradeAwardInfo.gradeAwardInfoList.Count; i++)
				{
					GradeAwardInfo info = ActivityPropertyMgr.GetSingleton().gradeAwardInfo;
					if(player.Attribute.mLevel >= info.gradeAwardInfoList[i].needLevel
						&&player.Attribute.mVIPLevel >= info.vipLevel && !info.gradeAwardInfoList[i].isGetAward)
					{
						return true;
					}
				}
			}
			return false;
		}


        /// <summary>
        /// Fields start from their initializers, so every IsActiveOpen check fails until mTitleList
        /// is filled.
        /// </summary>
        public ActivityStatusInfo()
        {
           
        }
        /// <summary>
        /// 活动是否开启
        /// </summary>
        /// <param name="type">主类型</param>
        /// <param name="subID">子类型</param>
        /// <returns></returns>
        public bool IsActiveOpen(ActivityType type,int subID=0)
        {
            // Activity types that can run as several instances need a positive subID. With 0 or
            // less, this logs an error and answers false instead of searching.
            if(type==ActivityType.ACT_GIFT_BUY || type == ActivityType.ACT_EXCHANGE)//可重复使用的活动
			{
				if (subID <= 0)
				{
					Debug.LogError(string.Format("ActivityStatusInfo.IsActiveOpen在尝试获取类型为{0}的活动开启状态时，传入的subID小于等于0，可重复的活动类型必须传入大于0的subID。", type.ToString()));
					return false;
				}
			}
            // Other types match on exact type and subID, so a call that leaves out subID finds
            // only titles whose subID is 0.
            return mTitleList.Exists(m=>m.type ==(int)type&&m.subID==subID);
        }

        /// <summary>
        /// Linear scan that returns the first entry with the same type and subID. It returns null
        /// when the title is not open or had an empty endTime.
        /// </summary>
        public CActivityEndTime GetActivityEndTime(ActivityType type, int subID )
        {
            foreach (CActivityEndTime endTime in mActivityEndTime)
            {
                if (endTime.type == type && endTime.subID == subID)
                    return endTime;
            }
            return null;
        }

        /// <summary>
        /// Replaces the status from a full server update. Reset runs first, so titles from an
        /// earlier update that are absent now become closed. Fields that Reset does not clear, such
        /// as the mLastQuery... replies, keep their previous values.
        /// </summary>
        public void UnPacket(CCMsgUpdateActivityStatus info)
        {
            Reset();
            // Each title is recorded, given an end-time entry if it has one, and then handled by
            // type. Types without a case are only recorded.
            for (int i = 0; i < info.titleList.Count; i++)
            {
                mTitleList.Add(info.titleList[i]);
                //构造活动结束时间列表
                if (info.titleList[i].endTime.Length > 0)
                    mActivityEndTime.Add(new CActivityEndTime((ActivityType)info.titleList[i].type, info.titleList[i].subID, info.titleList[i].endTime));

                switch ((ActivityType)info.titleList[i].type)
                {
                    case ActivityType.ACT_7DAY_QIANDAO:
                        {
                            // Sign-in state comes from message-level fields, so it is applied only
                            // when the sign-in title is listed.
                            mTodaySignIn = info.todayHas7DayQiandao;
                            mCur7DaySignInCount = info.cur7DayQianDaoCount;
                        }
                        break;
                    case ActivityType.ACT_ENERGY_AWARD:
                        {
                            char[] Spliter = { '_' };
                            mIsOpenGainVp = true;
                            mCurVPAwardType = info.curActiveTiLiAwardType;
                            // Convert.ToInt32 throws on a piece that is not a number, which would
                            // leave UnPacket stopped partway with the lists half rebuilt.
                            string[] strGainedVpTypes = info.curDayTiLiAwardType.Split(Spliter, System.StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < strGainedVpTypes.Length; j++)
                            {
                                listGainedVpType.Add(System.Convert.ToInt32(strGainedVpTypes[j]));
                            }
                        }
                        break;
                    case ActivityType.ACT_3_DAY_CHONGZHI:
                        {
                            // Stored on every update, while the config request below goes out only
                            // on the first update.
                            mAwarded3DayChongZhiGoods = info.awarded3DayChongZhiGoods;
							if(false == this.initedAllInfo)
                            	Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequest3DayChongZhiConfigInfo, null);
                        }
                        break;
                    // Types with no per-instance data send their request with a null payload.
                    case ActivityType.ACT_REBATE:
						if(false == this.initedAllInfo)
						{
	                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyUseZuanShiAwardInfo, null);
						}
                        break;
                    case ActivityType.ACT_VIP_BUY:
						if(false == this.initedAllInfo)
						{
							Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryVIPGiftConfigInfo, null);
						}
                        break;
                    case ActivityType.ACT_DAILY_CHONGZHI:
                        {
                            // Reads the same awarded3DayChongZhiGoods field as the 3-day case and
                            // writes the same property.
                            mAwarded3DayChongZhiGoods = info.awarded3DayChongZhiGoods;
							if(false == this.initedAllInfo)
							{
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQueryDailyChongZhiAwardInfo, null);
							}
                        }
						break;
					case ActivityType.ACT_SINGLE_CHONGZHI:
					{
						if(false == this.initedAllInfo)
						{
							Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQuerySingleChognZhiInfo, null);
						}
					}
						break;
                    // For time-limited activities the request carries the title's subID, so each
                    // listed instance gets its own query.
                    case ActivityType.ACT_TIME_TOTALPAY:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimePayActiveAwardInfo ret = new CCMsgTimePayActiveAwardInfo();
	                            ret.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimePayActiveAwardInfo, ret);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_DAYPAY:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeDayPayActiveAwardInfo dayRet = new CCMsgTimeDayPayActiveAwardInfo();
	                            dayRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeDayPayActiveAwardInfo, dayRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_RANKPAY:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeRankPayActivityAwardInfo rankRet = new CCMsgTimeRankPayActivityAwardInfo();
	                            rankRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeRankPayActivityAwardInfo, rankRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_RANKCHARGE:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeRankChargeActivityAwardInfo rankRet = new CCMsgTimeRankChargeActivityAwardInfo();
	                            rankRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeRankChargeActivityAwardInfo, rankRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_WUJIANG:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeWujiangActivityAwardInfo wujiangRet = new CCMsgTimeWujiangActivityAwardInfo();
	                            wujiangRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeWujiangActivityAwardInfo, wujiangRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_VIP:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeVipActivityAwardInfo vipRet = new CCMsgTimeVipActivityAwardInfo();
	                            vipRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeVipActivityAwardInfo, vipRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_OPTIONALCHARGE:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeOptionalAwardInfo timeOptionalRet = new CCMsgTimeOptionalAwardInfo();
	                            timeOptionalRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeOptionalChargeActivityAwardInfo, timeOptionalRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_LIMITBUY:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeLimitBuyActivityAwardInfo timeLimitBuyRet = new CCMsgTimeLimitBuyActivityAwardInfo();
	                            timeLimitBuyRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeLimitBuyActivityAwardInfo, timeLimitBuyRet);
							}
                        }
                        break;
                    case ActivityType.ACT_TIME_TOTALCONSUME:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgTimeConsumeActiveAwardInfo timeConsumeRet = new CCMsgTimeConsumeActiveAwardInfo();
	                            timeConsumeRet.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeConsumeActiveAwardInfo, timeConsumeRet);
							}
                        }
                        break;
                    case ActivityType.ACT_MagicBox:
						if(false == this.initedAllInfo)
						{
							Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestMagicBoxInfo, null);
						}
						break;
                    case ActivityType.ACT_GOODS_EXCHANGE:
                        {
							if(false == this.initedAllInfo)
							{
	                            CCMsgRequestExchangeGoodsInfo exchangeGoodsInfo = new CCMsgRequestExchangeGoodsInfo();
	                            exchangeGoodsInfo.subID = info.titleList[i].subID;
	                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestExchangeGoodsInfo, exchangeGoodsInfo);
							}
                        }
                        break;
					case ActivityType.ACT_KAIFU_FOUND:
						{
							if(false == this.initedAllInfo)
							{
								Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgKaiFuFoundTableInfo, null);
							}
						}
						break;
					case ActivityType.ACT_DENGJI_AWARD:
						{
							if(false == this.initedAllInfo)
							{
								Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgDengJiAwardInfo, null);
							}
						}
						break;
                    default:
                        break;
                }
            }

            // Set only after the loop, so every title in the first update triggers its query.
            // Titles that first appear in a later update get no query.
            this.initedAllInfo = true;

            // Sorts ascending by index. List.Sort is not stable, so titles with equal index may
            // change order.
            mTitleList.Sort((a, b) => { return a.index > b.index ? 1 : (a.index == b.index ? 0 : -1); });
            // Posted after sorting, so listeners see the final title list.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_ACTIVITY_UI));
            // Updates the activity hint by calling IsCanGainActivity on the main player's
            // mCompleteMember.activityStatusInfo.
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(PlayState.mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
        }
    }
}
