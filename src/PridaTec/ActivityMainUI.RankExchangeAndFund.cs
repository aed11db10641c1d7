/*
 * Refreshes the detail panels of several timed activities in the activity window: pay and charge
 * ranks, hero-call rewards, VIP rewards, single-charge picks, limited buys, multi-day consumption,
 * the magic box, goods exchange and the opening fund. Most panel refreshers share one path. They
 * find the ActDetailPanel that matches the activity type and sub-ID, and stop if it is missing or
 * hidden. They fill labels from format templates cached per sub-ID, then destroy the old rows,
 * build new ones from ActivityPropertyMgr data and reposition the UITable. The rank panel stores
 * its sub-ID in curParChargeSubID for the click handlers, and RefreshBuyButton ends by rebuilding
 * the fund panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public partial class ActivityMainUI
    {
        /// <summary>
        /// Rebuilds the rank panel for one sub-ID. The type chooses which cached templates, row
        /// dictionary, rank table and click handler apply. Only ACT_TIME_RANKPAY selects the pay
        /// collections; any other type falls through to the charge ones in each ternary below.
        /// </summary>
        void RefreshPayOrChargeRank(NetProto.ActivityType type, int subID)
        {
            // The lookup matches both type and sub-ID, so several instances of one activity type
            // each keep their own panel. If nothing matches, or the panel is hidden, the method
            // returns without touching anything.
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == type && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            Dictionary<int, string> zhiFlag = type == NetProto.ActivityType.ACT_TIME_RANKPAY ? mPayRankZhiFlag : mChargeRankZhiFlag;
            Dictionary<int, string> titleFlag = type == NetProto.ActivityType.ACT_TIME_RANKPAY ? mPayRankTitleFlag : mChargeRankTitleFlag;
            Dictionary<int, string> shuomingFlag = type == NetProto.ActivityType.ACT_TIME_RANKPAY ? mPayRankShuoMingFlag : mPayRankShuoMingFlag;
            
            UILabel paylabel = fatherObj.transform.FindChild(mPayOrChargeRankLable).GetComponent<UILabel>();
            // On the first refresh of a sub-ID, the label's untouched text is stored as a format
            // template. Later refreshes format from the stored template, because the label itself
            // then holds formatted text with no placeholder left in it.
            if (!zhiFlag.ContainsKey(subID))
                zhiFlag.Add(subID, paylabel.text);
            // The rank starts at 5001. It is replaced only when the manager holds an entry for
            // this sub-ID under the matching type and that value is above zero. For example, a
            // stored rank of 0 and a missing key both display 5001, while a stored 37 displays 37.
            int rank = 5001;
            if (type == NetProto.ActivityType.ACT_TIME_RANKPAY
                && Singleton<ActivityPropertyMgr>.GetSingleton().mPayRankRank.ContainsKey(subID)
                && Singleton<ActivityPropertyMgr>.GetSingleton().mPayRankRank[subID] > 0)
                rank = Singleton<ActivityPropertyMgr>.GetSingleton().mPayRankRank[subID];
            else if (type == NetProto.ActivityType.ACT_TIME_RANKCHARGE
                && Singleton<ActivityPropertyMgr>.GetSingleton().mChargeRankRank.ContainsKey(subID)
                && Singleton<ActivityPropertyMgr>.GetSingleton().mChargeRankRank[subID] > 0)
                rank = Singleton<ActivityPropertyMgr>.GetSingleton().mChargeRankRank[subID];
            // The cached template must contain a {0} placeholder, which receives the rank.
            paylabel.text = string.Format(zhiFlag[subID], rank);
            
            UILabel paytitle = fatherObj.transform.FindChild(mPayOrChargeRankTitle).GetComponent<UILabel>();
            if (!titleFlag.ContainsKey(subID))
                titleFlag.Add(subID, paytitle.text);
            // The title and the description both receive one string-table entry as {0}: one entry
            // for the pay type and another for every other type.
            paytitle.text = string.Format(titleFlag[subID],
                type == NetProto.ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(101270) : StrTable.getStr(100361));

            UILabel paymiaoshu = fatherObj.transform.FindChild(mPayOrChargeRankShuoMing).GetComponent<UILabel>();
            if (!shuomingFlag.ContainsKey(subID))
                shuomingFlag.Add(subID, paymiaoshu.text);
            paymiaoshu.text = string.Format(shuomingFlag[subID],
                type == NetProto.ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(101270) : StrTable.getStr(100361));
            // Copies the depth of the title table's parent UIPanel onto this table's parent
            // UIPanel, so the rows draw at the same depth as the title list. Every panel refresher
            // below repeats this step.
            UITable uiTable = fatherObj.transform.FindChild(mPayOrChargeActivityTable).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;

            Dictionary<int, List<PayOrChargeRankItem>> paychargerankitems=type==NetProto.ActivityType.ACT_TIME_RANKPAY
                ? mPayRankItems : mChargeRankItems;

            // The rank table must hold an entry for this sub-ID. The loop below indexes it
            // directly, which throws KeyNotFoundException if the entry is absent.
            Dictionary<int, List<RankPayOrChargeInfo>> paychargeranklist = type == NetProto.ActivityType.ACT_TIME_RANKPAY
                ? Singleton<ActivityPropertyMgr>.GetSingleton().mPayRankInfo : Singleton<ActivityPropertyMgr>.GetSingleton().mChargeRankInfo;

            // The row list is reused per sub-ID: it is created empty on the first visit, and on
            // later visits its old rows are destroyed and the list is cleared. Each refresh
            // therefore shows exactly the current rank entries, with no rows left over from the
            // previous data.
            List<PayOrChargeRankItem> paychargerankitem = null;
            if (paychargerankitems.ContainsKey(subID))
                paychargerankitem = paychargerankitems[subID];
            else
            {
                paychargerankitem = new List<PayOrChargeRankItem>();
                paychargerankitems.Add(subID, paychargerankitem);
            }
            for (int i = 0; i < paychargerankitem.Count; ++i)
            {
                paychargerankitem[i].Destory();
            }
            paychargerankitem.Clear();
            for (int i = 0; i < paychargeranklist[subID].Count; ++i)
            {
                // Each row attaches itself under uiTable. The Reposition call after the loop lays
                // out all new rows in one pass.
                paychargerankitem.Add(new PayOrChargeRankItem(uiTable, paychargeranklist[subID][i], type));
            }
            uiTable.Reposition();

            // One shared field holds the sub-ID for both click handlers. Whichever rank panel was
            // refreshed last decides which list is requested.
            curParChargeSubID = subID;
            // Assigning onClick, rather than adding to it, leaves exactly one handler on the
            // button even after repeated refreshes.
            if (type == NetProto.ActivityType.ACT_TIME_RANKPAY)
            {
             UIEventListener.Get(fatherObj.transform.FindChild(mPayOrChargeRankBtn).gameObject).onClick =
                    PayRankOnClick;
            }
            else if(type == NetProto.ActivityType.ACT_TIME_RANKCHARGE)
            {
                UIEventListener.Get(fatherObj.transform.FindChild(mPayOrChargeRankBtn).gameObject).onClick =
                ChargeRankOnClick;
            }
        }

        /// <summary>
        /// Opens the rank list window first, then asks the server for the pay rank list of
        /// curParChargeSubID. The window is already open before any reply arrives.
        /// </summary>
        void PayRankOnClick(UnityEngine.GameObject obj)
        {
            Singleton<UIModulesManager>.GetSingleton().PayOrChagreRankList.Open();
            NetProto.CCMsgMyTimeRankActicityInfo canvass = new NetProto.CCMsgMyTimeRankActicityInfo();
            canvass.subId = curParChargeSubID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTimePayActivityRankList, canvass, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Same sequence as PayRankOnClick, but it sends the charge rank-list message ID.
        /// </summary>
        void ChargeRankOnClick(UnityEngine.GameObject obj)
        {
            Singleton<UIModulesManager>.GetSingleton().PayOrChagreRankList.Open();
            NetProto.CCMsgMyTimeRankActicityInfo canvass = new NetProto.CCMsgMyTimeRankActicityInfo();
            canvass.subId = curParChargeSubID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTimeChargeActivityRankList, canvass, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Rebuilds the hero-call reward plane for a sub-ID. It stops early when the manager has no
        /// reward info for that sub-ID. Any existing plane is destroyed and removed before the new
        /// one is added, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        void RefreshCallWuJiangGetAward(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_TIME_WUJIANG && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;
            if (!Singleton<ActivityPropertyMgr>.GetSingleton().mCallWuJiangGetAwardInfo.ContainsKey(subID))
                return;

            // The tip update runs only after the panel and data checks pass, so a hidden panel
            // leaves the tip untouched.
            UpdateCallWuJiangGetAwardTip(subID);
            if (mCallWuJiangPlane.ContainsKey(subID))
            {
                mCallWuJiangPlane[subID].Destory();
                mCallWuJiangPlane.Remove(subID);
            }
            CallWuJiangPlane plane = new CallWuJiangPlane(fatherObj, Singleton<ActivityPropertyMgr>.GetSingleton().mCallWuJiangGetAwardInfo[subID]);
            // The claim status is refreshed on the new plane before it is registered in
            // mCallWuJiangPlane.
            plane.RefreshLingQuStatus();

            mCallWuJiangPlane.Add(subID, plane);
        }

        /// <summary>
        /// Rebuilds the VIP reward panel. The level label is formatted with the main player's
        /// current VIP level, and the reward rows are recreated from mVIPAwardInfo for this sub-ID.
        /// </summary>
        void RefreshVIPAward(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_TIME_VIP && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            UpdateVIPAwardTip(subID);
            
            UILabel viplevellable = fatherObj.transform.FindChild(mVIPAwardVIPLevel).GetComponent<UILabel>();
            // As with the rank labels, the first visit caches the raw label text as the template
            // for every later format.
            if (!mVIPAwardZhiFlag.ContainsKey(subID))
                mVIPAwardZhiFlag.Add(subID, viplevellable.text);
            viplevellable.text = string.Format(mVIPAwardZhiFlag[subID], PlayState.mainPlayer.Attribute.mVIPLevel);
            
            UITable uiTable = fatherObj.transform.FindChild(mVIPAwardActivityTable).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            List<VIPAwardItem> vipawarditem = null;
            if (mVIPAwardItems.ContainsKey(subID))
                vipawarditem = mVIPAwardItems[subID];
            else
            {
                vipawarditem = new List<VIPAwardItem>();
                mVIPAwardItems.Add(subID, vipawarditem);
            }
            for (int i = 0; i < vipawarditem.Count; ++i)
            {
                vipawarditem[i].Destory();
            }
            vipawarditem.Clear();
            // mVIPAwardInfo must contain this sub-ID, or the indexer throws.
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo[subID].Count; ++i)
            {
                vipawarditem.Add(new VIPAwardItem(uiTable, Singleton<ActivityPropertyMgr>.GetSingleton().mVIPAwardInfo[subID][i]));
            }
            // Claim status is refreshed in a second pass, after every row exists, rather than
            // while each row is being built.
            for (int i = 0; i < vipawarditem.Count; ++i)
            {
                vipawarditem[i].RefreshLingQuStatus();
            }
            uiTable.Reposition();
        }

        /// <summary>
        /// Rebuilds the single-charge reward-choice panel: tip, table depth, row list and claim
        /// status. It follows the VIP pattern but has no formatted label.
        /// </summary>
        void RefreshSingleChargeSelectAward(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_TIME_OPTIONALCHARGE && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            UpdateSingleChargeSelectAwardTip(subID);
            UITable uiTable = fatherObj.transform.FindChild(mSingleChargeSelectAwardActivityTable).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            List<SingleChargeSelectAwardItem> singleChargeSelectAwarditem = null;
            if (mSingleChargeSelectAwardItems.ContainsKey(subID))
                singleChargeSelectAwarditem = mSingleChargeSelectAwardItems[subID];
            else
            {
                singleChargeSelectAwarditem = new List<SingleChargeSelectAwardItem>();
                mSingleChargeSelectAwardItems.Add(subID, singleChargeSelectAwarditem);
            }
            for (int i = 0; i < singleChargeSelectAwarditem.Count; ++i)
            {
                singleChargeSelectAwarditem[i].Destory();
            }
            singleChargeSelectAwarditem.Clear();
            // mSingleChargeSelectAwardInfo must hold this sub-ID, or the indexer throws.
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo[subID].Count; ++i)
            {
                singleChargeSelectAwarditem.Add(new SingleChargeSelectAwardItem(uiTable, Singleton<ActivityPropertyMgr>.GetSingleton().mSingleChargeSelectAwardInfo[subID][i]));
            }
            for (int i = 0; i < singleChargeSelectAwarditem.Count; ++i)
            {
                singleChargeSelectAwarditem[i].RefreshLingQuStatus();
            }
            uiTable.Reposition();
        }

        /// <summary>
        /// Rebuilds the limited-buy reward panel using the same destroy, rebuild, status and
        /// reposition sequence as the other reward panels.
        /// </summary>
        void RefreshBuyAppointGoodsGetAward(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_TIME_LIMITBUY && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            UpdateBuyAppointGoodsGetAwardTip(subID);
            UITable uiTable = fatherObj.transform.FindChild(mBuyAppointGoodsGetAwardActivityTable).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            List<BuyAppointGoodsGetAwardItem> buyappointgoodsgetawardarditem = null;
            if (mBuyAppointGoodsGetAwardItems.ContainsKey(subID))
                buyappointgoodsgetawardarditem = mBuyAppointGoodsGetAwardItems[subID];
            else
            {
                buyappointgoodsgetawardarditem = new List<BuyAppointGoodsGetAwardItem>();
                mBuyAppointGoodsGetAwardItems.Add(subID, buyappointgoodsgetawardarditem);
            }
            for (int i = 0; i < buyappointgoodsgetawardarditem.Count; ++i)
            {
                buyappointgoodsgetawardarditem[i].Destory();
            }
            buyappointgoodsgetawardarditem.Clear();
            // mBuyAppointGoodsInfoAwardInfo must hold this sub-ID, or the indexer throws.
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID].Count; ++i)
            {
                buyappointgoodsgetawardarditem.Add(new BuyAppointGoodsGetAwardItem(uiTable, Singleton<ActivityPropertyMgr>.GetSingleton().mBuyAppointGoodsInfoAwardInfo[subID][i]));
            }
            for (int i = 0; i < buyappointgoodsgetawardarditem.Count; ++i)
            {
                buyappointgoodsgetawardarditem[i].RefreshLingQuStatus();
            }
            uiTable.Reposition();
        }

        /// <summary>
        /// Rebuilds the multi-day consumption panel. It formats the accumulated amount and the
        /// day-count title, then recreates the reward rows from mMulitDayXiaoFeiLimitAward.
        /// </summary>
        void RefreshMulitDayXiaoFeiGetAward(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_TIME_TOTALCONSUME && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            UpdateMulityDayXiaoFeiTip(subID);
            
            UILabel mulityajilc = fatherObj.transform.FindChild(mMulitDayXiaoFeiLeiJiChongZhi).GetComponent<UILabel>();
            if (!mMulitDayLeiJiXiaoFeiFlag.ContainsKey(subID))
                mMulitDayLeiJiXiaoFeiFlag.Add(subID, mulityajilc.text);
            // The amount shown is the player's timeConsumeActiveWithZuanShi entry for this sub-ID,
            // or 0 when the player has none.
            mulityajilc.text = string.Format(mMulitDayLeiJiXiaoFeiFlag[subID],
                PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi.ContainsKey(subID)
                ? PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi[subID] : 0);

            UILabel mulityaTitle = fatherObj.transform.FindChild(mMulitDayXiaoFeiLeiTitle).GetComponent<UILabel>();
            if (!mMulitDayLeiJiXiaoFeiTitleFlag.ContainsKey(subID))
                mMulitDayLeiJiXiaoFeiTitleFlag.Add(subID, mulityaTitle.text);
            // The title is reformatted only when a begin time is known and a matching end-time
            // record exists. Otherwise the label keeps its current text, which on the first visit
            // is the raw template.
            if (Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiBeginTime.ContainsKey(subID))
            {
                CActivityEndTime end = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mActivityEndTime.Find((m) =>
                {
                    return m.type == NetProto.ActivityType.ACT_TIME_TOTALCONSUME && m.subID == subID;
                });
                if (end != null)
                {
                    // The day count is the end date minus the parsed begin time. TimeSpan.Days
                    // truncates, so a gap of six days and 23 hours gives 6, and exactly seven days
                    // gives 7. DateTime.Parse throws FormatException if the stored begin string
                    // cannot be parsed.
                    TimeSpan sp = end.endDate - DateTime.Parse(Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiBeginTime[subID]);
                    mulityaTitle.text = string.Format(mMulitDayLeiJiXiaoFeiTitleFlag[subID],
                        CommonUtils.GetChineseNumber(sp.Days));
                }
            }

            UITable uiTable = fatherObj.transform.FindChild(mMulitDayXiaoFeiActivityTable).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            List<MulitXioaFeiAwardItem> mulityxiaofeiawarditem = null;
            if (mMulitDayXiaoFeiAwardItems.ContainsKey(subID))
                mulityxiaofeiawarditem = mMulitDayXiaoFeiAwardItems[subID];
            else
            {
                mulityxiaofeiawarditem = new List<MulitXioaFeiAwardItem>();
                mMulitDayXiaoFeiAwardItems.Add(subID, mulityxiaofeiawarditem);
            }
            for (int i = 0; i < mulityxiaofeiawarditem.Count; ++i)
            {
                mulityxiaofeiawarditem[i].Destory();
            }
            mulityxiaofeiawarditem.Clear();
            // mMulitDayXiaoFeiLimitAward must hold this sub-ID, or the indexer throws.
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward[subID].Count; ++i)
            {
                mulityxiaofeiawarditem.Add(new MulitXioaFeiAwardItem(uiTable, Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayXiaoFeiLimitAward[subID][i]));
            }
            for (int i = 0; i < mulityxiaofeiawarditem.Count; ++i)
            {
                mulityxiaofeiawarditem[i].RefreshLingQuStatus();
            }
            uiTable.Reposition();
        }

        /// <summary>
        /// Refreshes the magic box panel, which is matched by type alone, so the first panel of
        /// that type in the list is used.
        /// </summary>
        void RefreshMagicBox()
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_MagicBox);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (null == fatherObj)
                return;

            // The first visible refresh calls MarkPlaneChange(true) once. The flag then keeps
            // later refreshes from repeating the call.
            if (!mMagicBoxFirstTime)
            {
                mUI2DBase.MarkPlaneChange(true);
                mMagicBoxFirstTime = true;
            }

            // An EmptyMonoBehaviour is added if the panel lacks one. Any coroutines already
            // running on that component are stopped before ResetRefresh receives the panel.
            if (null == fatherObj.GetComponent<EmptyMonoBehaviour>())
                fatherObj.AddComponent<EmptyMonoBehaviour>();
            fatherObj.GetComponent<EmptyMonoBehaviour>().StopAllCoroutines();
            mMagicBox.ResetRefresh(fatherObj);
        }
        /// <summary>
        /// Does nothing unless the window state is open. Otherwise it updates the title tip first
        /// and then the panel.
        /// </summary>
        public void RefreshExchangeGoodsAll(int subID)
        {
            if (mState != UIModulesState.open)
                return;
            RefreshExchangeGoodsTitle(subID);
            RefreshExchangeGoodsPanel(subID);
        }
        /// <summary>
        /// Turns the title tip on as soon as one exchange entry can be fully paid from the player's
        /// goods; otherwise it turns the tip off. mExchangeGoodsInfoList must hold this sub-ID. If
        /// the player is null, the loops are skipped and the tip is turned off.
        /// </summary>
        public void RefreshExchangeGoodsTitle(int subID)
        {
            ActTitleItem title = mTitleList.Find(m => m.mType == NetProto.ActivityType.ACT_GOODS_EXCHANGE && m.mSubID == subID);
            if (title == null)
                return;
            MainPlayer player = PlayState.mainPlayer;
            if (player != null)
            {
                for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList[subID].exchangeGoodsList.Count; i++)
                {
                    int currentCount = 0;
                    // currentCount counts the materials of this entry that the player holds in the
                    // required amount. Example: an entry needs 2 of A and 1 of B, and the player
                    // has 3 of A and none of B. currentCount ends at 1, below 2, so the loop moves
                    // on.
                    for (int j = 0; j < Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList[subID].exchangeGoodsList[i].exchangeMaterial.Count; j++)
                    {
                        string goodsName = Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList[subID].exchangeGoodsList[i].exchangeMaterial[j].materialName;
                        int goodsCount = Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList[subID].exchangeGoodsList[i].exchangeMaterial[j].materialCount;
                        MainPlayerGoodsInfo goods = null;
                        // TryGetValue leaves goods null when the name is not in the player's list,
                        // so that material counts as not held.
                        player.Attribute.mGoodsList.TryGetValue(goodsName, out goods);
                        if (goods != null && goods.mCount >= goodsCount)
                        {
                            currentCount++;
                        }
                    }
                    // An entry with zero materials also passes, since 0 <= 0, and turns the tip
                    // on.
                    if (Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfoList[subID].exchangeGoodsList[i].exchangeMaterial.Count <= currentCount)
                    {
                        title.SetTiShi(true);
                        return;
                    }
                }
            }
            title.SetTiShi(false);
        }
        /// <summary>
        /// Rebuilds the goods-exchange panel. The scroll view, table and labels are looked up and
        /// stored in fields, and the title, description and rows are read from mExchangeGoodsInfo.
        /// </summary>
        void RefreshExchangeGoodsPanel(int subID)
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_GOODS_EXCHANGE && m.mSubID == subID);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (fatherObj == null)
                return;
            _mExchangeGoodsScrollView = fatherObj.transform.FindChild(_mExchangeGoodsScrollViewName).GetComponent<UIScrollView>();
            _mExchangeGoodsTable = fatherObj.transform.FindChild(_mExchangeGoodsTableName).GetComponent<UITable>();
            _mExchangeGoodsTitle = fatherObj.transform.FindChild(_mExchangeGoodsTitleName).GetComponent<UILabel>();
            _mEchangeGoodsDesc = fatherObj.transform.FindChild(_mExchangeGoodsDescName).GetComponent<UILabel>();

            _mExchangeGoodsTitle.text = Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfo.Title;
            _mEchangeGoodsDesc.text = Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfo.Desc;

            
            // The _mEGItems row list is one shared list, not kept per sub-ID. Its rows are
            // destroyed and the list cleared before the new rows are built.
            for (int i = 0; i < _mEGItems.Count; ++i)
            {
                _mEGItems[i].Destory();
            }
            _mEGItems.Clear();
            UITable uiTable = fatherObj.transform.FindChild(_mExchangeGoodsTableName).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            if (_mEGItems.Count == 0)
            {
                for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfo.exchangeGoodsList.Count; i++)
                {
                    ExchangeGoodItem item = new ExchangeGoodItem(uiTable.gameObject, Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfo.exchangeGoodsList[i]);
                    _mEGItems.Add(item);
                }
                // The table is repositioned before ResetPosition, so the scroll view resets
                // against the bounds of the newly laid-out rows.
                _mExchangeGoodsTable.Reposition();
                _mExchangeGoodsScrollView.ResetPosition();
            }
        }
        public void ClickToRefresh()
        {
            
        }
        /// <summary>
        /// Rebuilds the opening-fund panel, which is always matched with sub-ID 0. The title tip is
        /// refreshed first, even when the panel is missing or hidden.
        /// </summary>
        public void RefreshKaiFuFoundUI()
        {
            RefreshKaiFuTitleTiShi();
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_KAIFU_FOUND && m.mSubID == 0);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (fatherObj == null)
                return;
            UIScrollView texScrollView = fatherObj.transform.FindChild(RongQi).GetComponent<UIScrollView>();
            UITable tableT = fatherObj.transform.FindChild(Table).GetComponent<UITable>();

            UILabel title = fatherObj.transform.FindChild(title1).GetComponent<UILabel>();
            UILabel des1 = fatherObj.transform.FindChild(miaoShu1).GetComponent<UILabel>();
            UILabel des2 = fatherObj.transform.FindChild(miaoShu2).GetComponent<UILabel>();
            UILabel des3 = fatherObj.transform.FindChild(miaoShu3).GetComponent<UILabel>();
            UILabel time = fatherObj.transform.FindChild(huoDongTime).GetComponent<UILabel>();
            GameObject vip = fatherObj.transform.FindChild(VIPLimit).gameObject;
            UILabel lingQu = fatherObj.transform.FindChild(getMiaoShu).GetComponent<UILabel>();
            GameObject buybtn = fatherObj.transform.FindChild(buy).gameObject;
            GameObject boughtObj = fatherObj.transform.FindChild(bought).gameObject;

            MainPlayer player = PlayState.mainPlayer;
            title.text = Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.title;
            // descText is split on underscores and must yield at least three parts. Fewer parts
            // throw IndexOutOfRangeException, and any parts beyond the third are ignored.
            string[] toSperate = Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.descText.Split('_');
            des1.text = toSperate[0];
            des2.text = toSperate[1];
            des3.text = toSperate[2];
            time.text = StrTable.getStr(101234);

            // The string-table template receives the start and end times as {0} and {1}. Every
            // underscore in the result is then replaced with a dot.
            string shijian = string.Format(time.text, 
                                            Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.startTime, 
                                            Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.endTime);
            time.text =  shijian.Replace("_", ".");
            // Assigning onClick keeps a single buy handler no matter how often the panel is
            // rebuilt.
            UIEventListener.Get(buybtn).onClick = onBuy;
            RefreshGetDes();
            // The VIP hint label is formatted with the required VIP level before the purchase
            // state decides which objects are visible.
            vip.GetComponent<UILabel>().text = string.Format(StrTable.getStr(101236), Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.needVIP);
            // Chooses between three states. If the fund is bought, the buy button and VIP hint are
            // hidden and the bought marker is shown. If the player's VIP level is high enough,
            // only the buy button is shown. Otherwise the objects keep their current active states
            // and only the VIP label text is reformatted.
            if (Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
            {
                buybtn.SetActive(false);
                vip.SetActive(false);
                boughtObj.SetActive(true);
            }
            else if (player.Attribute.mVIPLevel >= Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.needVIP && !Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
            {
                buybtn.SetActive(true);
                vip.SetActive(false);
                boughtObj.SetActive(false);
            }
            else
            {
                vip.GetComponent<UILabel>().text = string.Format(vip.GetComponent<UILabel>().text, Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.needVIP);
            }

            // Old fund rows are destroyed, and the row list and the Award map are cleared.
            // RefreshBuyButton looks up Award by each column's needLevel, so those keys must be
            // present again before it runs.
            for (int i = 0; i < mItems.Count; ++i)
            {
                mItems[i].Destory();
            }
            mItems.Clear();
            Award.Clear();
            UITable uiTable = fatherObj.transform.FindChild(Table).GetComponent<UITable>();
            uiTable.transform.parent.GetComponent<UIPanel>().depth =
                mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            if (mItems.Count == 0)
            {
                for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
                {
                    // Each fund row receives the player's current level along with its column
                    // data.
                    OpenServiceFund item = new OpenServiceFund(uiTable.gameObject, Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i], player.Attribute.mLevel);
                    mItems.Add(item);
                }

                // Finds the first column the player has reached by level but not yet claimed,
                // moves the table's local y to 154 * i - 43, and returns. For example, i = 0 gives
                // -43 and i = 2 gives 265. If no column qualifies, the position stays unchanged.
                for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
                {
                    tableT.Reposition();
                    if (player.Attribute.mLevel >= Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel)
                    {
                        if (!Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].isGot)
                        {
                            fatherObj.transform.FindChild(Table).transform.localPosition = new Vector3(
                                fatherObj.transform.FindChild(Table).transform.localPosition.x,
                                (154 * i) - 43,
                                fatherObj.transform.FindChild(Table).transform.localPosition.z);
                            return;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies a purchase result to the fund panel and then shows the claim buttons. A
        /// successful result switches the panel to the bought state and is then reset, so it takes
        /// effect only once.
        /// </summary>
        public void RefreshBuyButton()
        {
            ActDetailPanel detailPanel = mDetailPanel.Find(m => m.mType == NetProto.ActivityType.ACT_KAIFU_FOUND && m.mSubID == 0);
            if (detailPanel == null)
                return;
            if (detailPanel.mPanel.activeSelf == false)
                return;
            GameObject fatherObj = detailPanel.mPanel.gameObject;
            if (fatherObj == null)
                return;
            GameObject vip = fatherObj.transform.FindChild(VIPLimit).gameObject;
            GameObject buybtn = fatherObj.transform.FindChild(buy).gameObject;
            GameObject boughtObj = fatherObj.transform.FindChild(bought).gameObject;

            if (Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuBuyFoundResult.isSuccessed)
            {
                buybtn.SetActive(false);
                vip.SetActive(false);
                boughtObj.SetActive(true);
                Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuBuyFoundResult.Reset();
            }

            //显示领取按钮
            string getBtn = "GainBtn";
            string getBtnGrey = "GainBtnGrey";
            MainPlayer mainPlayer = PlayState.mainPlayer;
            // For every column whose needLevel the player has reached, the active claim button is
            // shown, the grey one is hidden, and the button's label is set from the string table.
            for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo.Count; i++)
            {
                if (mainPlayer.Attribute.mLevel >= Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel)
                {
                    // Award is keyed by needLevel cast to uint, so columns that share a needLevel
                    // address the same entry. A level with no entry throws KeyNotFoundException.
                    Award[(uint)Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel].transform.FindChild(getBtn).gameObject.SetActive(true);
                    Award[(uint)Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel].transform.FindChild(getBtnGrey).gameObject.SetActive(false);
                    Award[(uint)Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.kaiFuFoundAwardColumnInfo[i].needLevel].transform.FindChild(getBtn).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101162);
                }
            }

            // Finishes by running RefreshKaiFuFoundUI, which rebuilds the whole fund panel,
            // including its rows, from the current table info.
            RefreshKaiFuFoundUI();
        }
    }
}
