/*
 * Routes activity events to whichever per-activity controller the shared NonPersistenLogicMember
 * holder currently has, updates red-point markers on the activity list, and ticks countdowns each
 * frame. It also implements the continuous-recharge panel. OnEvent picks a case by event name and
 * checks either a controller reference or ActType, then usually pushes new player data into that
 * controller before asking it to redraw. Update ticks only the controller that matches the current
 * ActType. ContinuousRecharge builds its panel from config in its constructor, sends claim
 * requests to the server, and expects later server data in the order UpDateSysData then UpDateUI.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using msg_php;
using System;

namespace PridaTec
{
    public partial class NewActListUI : BaseUI
    {
        #region 属性和变量

        /// <summary>
        /// Per-open state that OnEvent and Update read: the activity configs (ActId), the map from
        /// list item to index into ActId, the selected index, the current ActType and one
        /// controller slot per activity kind. Destory has no body, so nothing here is released by
        /// it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public int itemCountEveryLine = 0;
            public int ActCount;
            public UIWrapContent wrap;
            public List<MsgYYActCfg> ActId = new List<MsgYYActCfg>();
            /// <summary>
            /// RefreshRedPoint uses each value as an index into ActId, so every value must be below
            /// ActId.Count.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            /// <summary>
            /// OnEvent compares this with YYACT_VIPGIFT_ACTID to decide whether the VIP gift
            /// controller is refreshed.
            /// </summary>
            public int mXuanZhongIndex;
            public ContinuousRecharge mMsgContinuousRecharge;
            public DanBiChongZhi mDanBiChongZhi;
            public DuoBeiDiaoLuo mDuoBeiDiaoLuo;
            public XianShiZheKou mXianShiZheKou;
            public ChaoZhiLiBao mChaoZhiLiBao;
            public YYActGrowthFun mYYActGrowthFun;
            public SpecialRecharge mSpecialRecharge;
            public YYActTimeLimitExChange mYYActTimeLimitExChange;
            public YYActTiLiGet mYYActTiLiGet;
            public YYActVIPGift mYYActVIPGift;
            public YYActFBGuanZhu mYYActFBGuanZhu;
            public YYActSharAndDis mYYActSharAndDis;
			/// <summary>
			/// Most OnEvent cases and every Update branch except the TiLi one are gated on this
			/// value.
			/// </summary>
			public YYActivityType ActType;
            /// <summary>
            /// Update ticks the special recharge controller only when that controller's own config
            /// actid equals this value.
            /// </summary>
            public int NowOpenActID;

            public void Destory()
            {
            }
        }

        class PersistenLogicMember
        {
        }

        string mUIName
            = "NewActListUI";
        string mScrollWrap
            = "ScrollList/Wrap";
        string mNode
            = "Node";
        string mNewActListActItem
            = "NewActListActItem";
        string mActName
            = "ActName";
        string mSiDai
            = "SiDai";
        string mActMark
            = "ActMark";
        string mIcon
            = "Icon";
        /// <summary>
        /// Selected and unselected sprite names for list buttons, used as a pair.
        /// </summary>
        string mXuanZhongSprName
            = "PHB_liebiaoanniu02";
        string mUnXuanZhong
            = "PHB_liebiaoanniu01";
        string mNewActDailyRechargeItem =
             "NewActDailyRechargeItem";
        #endregion

        #region 事件处理

        /// <summary>
        /// Returns false for every event, including the ones it handles. Where a case does both
        /// steps, UpDateSysData runs before UpDateUI so that the redraw sees the new data.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.YYACT_CONTINUERECHARGE:
                    if (mNonPersistenLogicMember.mMsgContinuousRecharge!=null)
                    {
                        // A missing or differently typed parameter becomes null through the as
                        // cast, and the comparison below then throws.
                        MsgContinuousRechargePlayerData info = evt.GetParam("MsgContinuousRechargePlayerData") as MsgContinuousRechargePlayerData;
                        // The comparison must run before UpDateSysData replaces mRechargeData,
                        // because it compares the old end-prize state with the new one. A rise
                        // means the final reward was just granted. Otherwise any incoming data
                        // with GetPrizeToday above zero opens the daily reward dialog.
                        if (mNonPersistenLogicMember.mMsgContinuousRecharge.mRechargeData.GetEndPrize < info.GetEndPrize)
                        {
                            mNonPersistenLogicMember.mMsgContinuousRecharge.GetFinalRewardSuccess();
                        }
                        else if (info.GetPrizeToday > 0)
                        {
                            // GetRewardSuccess runs while mRechargeData still holds the previous
                            // data, so GetCurDay picks the day just claimed. Example: old
                            // GetPrizeCount 2 and GetPrizeToday 0 give index 2.
                            mNonPersistenLogicMember.mMsgContinuousRecharge.GetRewardSuccess();
                        }
                        mNonPersistenLogicMember.mMsgContinuousRecharge.UpDateSysData(info);
                        mNonPersistenLogicMember.mMsgContinuousRecharge.UpDateUI();
                    }
                    break;
                case EEventName.YYACT_MEIRIDANBICHONGZHI:
                    if (mNonPersistenLogicMember.mDanBiChongZhi != null)
                    {
                        MsgYYActCondPlayerData info = evt.GetParam("info") as MsgYYActCondPlayerData;
                        mNonPersistenLogicMember.mDanBiChongZhi.UpDateSysData(info);
                        mNonPersistenLogicMember.mDanBiChongZhi.UpDateUI();
                    }
                    break;
                case EEventName.YYACT_DUOBEIDIAOLUO:
                     if (mNonPersistenLogicMember.mDuoBeiDiaoLuo != null)
                    {
                        MsgYYActCondPlayerData info = evt.GetParam("info") as MsgYYActCondPlayerData;
                        mNonPersistenLogicMember.mDuoBeiDiaoLuo.UpDateSysData(info);
                        mNonPersistenLogicMember.mDuoBeiDiaoLuo.UpDateUI();
                    }
                    break;
                case EEventName.YYACT_XIANSHIZHEKOU:
                      if (mNonPersistenLogicMember.mXianShiZheKou != null)
                    {
                        // The discount purchase window is closed before the new shop data is
                        // applied.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MeiRiZheKouGouMaiUI>().Close();
                        MsgYYActTimeOffShopPlayerData info = evt.GetParam("info") as MsgYYActTimeOffShopPlayerData;
                        mNonPersistenLogicMember.mXianShiZheKou.UpDateSysData(info);
                        mNonPersistenLogicMember.mXianShiZheKou.UpDateUI();
                    }
                    break;
                case EEventName.YYACT_CHAOZHILIBAO:
                    if (mNonPersistenLogicMember.mChaoZhiLiBao != null)
                    {
                        MsgYYActBuyGoodsPlayerData info = evt.GetParam("info") as MsgYYActBuyGoodsPlayerData;
                        mNonPersistenLogicMember.mChaoZhiLiBao.UpDateSysData(info);
                        mNonPersistenLogicMember.mChaoZhiLiBao.UpDateUI();
                    }
                    break;
                case EEventName.YYACT_GROWTHFUNBUYORGETSUCCESS:
                    // Unlike the cases above, this one is gated on ActType rather than a null
                    // check, so mYYActGrowthFun must be set whenever the growth fund is the
                    // current type.
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GROWTH_FUND)
                    {
                        // The unboxing cast needs the parameter to be a boxed int. Any other type
                        // throws InvalidCastException.
                        int _num = (int)evt.GetParam("getnum");
                        MsgYYActCondPlayerData info = evt.GetParam("playerdata") as MsgYYActCondPlayerData;

                        MsgActGoodsCfg gfCfg = evt.GetParam("mMsgActGoodsCfg") as MsgActGoodsCfg;
                        // A getnum of 1 shows only a short prompt. Any other value opens
                        // PrizeDialog with the single goods entry carried by the event. Either
                        // way, player data, tips and items are refreshed afterwards.
                        if (_num == 1)
                        {
                            Event msg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            msg.AddParam("MSG", StrTable.getStr(100277, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(msg);
                        }
                        else
                        {
                            List<PrizeDialog.PrizeItemInfo> itemList = new List<PrizeDialog.PrizeItemInfo>();
                            PrizeDialog.PrizeItemInfo item = new PrizeDialog.PrizeItemInfo();

                            item.mType = (RewardLibrary.AnyItemType)(gfCfg.type);
                            item.mNum = gfCfg.count;
                            item.mID = gfCfg.name;
                            itemList.Add(item);
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(itemList);
                        }
                        mNonPersistenLogicMember.mYYActGrowthFun.RefreshPlayerData(info);
                        mNonPersistenLogicMember.mYYActGrowthFun.RefreshTipsUI();
                        mNonPersistenLogicMember.mYYActGrowthFun.CreatItemCont();
                    }
                    break;
                case EEventName.YYACT_SPECIALRECHARGESUS:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_SPECIAL_COND)
                    {
                        // A success only replaces the player data and rebuilds the items. The
                        // finish case below also replaces the condition counter array.
                        MsgYYActCondPlayerData info = evt.GetParam("playerdata") as MsgYYActCondPlayerData;
                        mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondPlayerData = info;
                        mNonPersistenLogicMember.mSpecialRecharge.CreatItemCont();
                    }
                    break;
                case EEventName.YYACT_SPECIALRECHARGEFINISHMIS:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_SPECIAL_COND)
                    {
                        MsgYYActCondPlayerData info = evt.GetParam("playerdata") as MsgYYActCondPlayerData;
                        mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondPlayerData = info;
                        mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondCntinfo = evt.GetParam("mMsgYYActCondCnt") as int[];
                        mNonPersistenLogicMember.mSpecialRecharge.CreatItemCont();
                    }
                    break;
                case EEventName.YYACT_SPECIALRECHARGECond:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_SPECIAL_COND)
                    {
                        MsgYYActCondCnt info = evt.GetParam("mMsgYYActCondCnt") as MsgYYActCondCnt;
                        // The counter array is indexed by target_type, so it must be longer than
                        // any target_type the server sends.
                        mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondCntinfo[info.target_type] =(int) info.target_param;
                        // Each config item with a matching target_type is refreshed through the
                        // mActID entry whose value equals that config index. Example: if config
                        // items 1 and 4 both have target_type 3, the entries with values 1 and 4
                        // are refreshed.
                        for (int i = 0; i < mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondCfgItem.Count; i++)
                        {
                            if (mNonPersistenLogicMember.mSpecialRecharge.mMsgYYActCondCfgItem[i].target_type == info.target_type)
                            {
                                foreach (var item in mNonPersistenLogicMember.mSpecialRecharge.mActID)
                                {
                                    if (item.Value == i)
                                    {
                                        mNonPersistenLogicMember.mSpecialRecharge.RefreshItem(item.Key, item.Value);
                                        // Only the first mActID entry that points at config index
                                        // i is refreshed.
                                        break;
                                    }
                                }                               
                            }
                        }
                    }
                    break;
                case EEventName.YYACT_GOODSEXCHANGESUCCSS:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GOODS_EXCHANGE)
                    {
                        // The stored exchange data is replaced and the exchange list rebuilt from
                        // it.
                        mNonPersistenLogicMember.mYYActTimeLimitExChange.mMsgYYActGoodsExhangePlayerData = evt.GetParam("playerdata") as MsgYYActGoodsExhangePlayerData;
                        mNonPersistenLogicMember.mYYActTimeLimitExChange.CreatItemCont();
                    }
                    break;
                case EEventName.EN_GET_TILI_MSG:
                    if (mNonPersistenLogicMember.mYYActTiLiGet != null && mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GET_PHYSTREGTH)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_012", UISoundManager.UISoundType._continue);
                        // The granted amount comes from the tili field of the reply and is shown
                        // through format string 100790.
                        int _TiLiNum = (evt.GetParam("info") as CCMsgeGetTiLiRet).tili;
                        Event msg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        msg.AddParam("MSG", string.Format(StrTable.getStr(100790, "Code.txt"),_TiLiNum));
                        Singleton<EventManager>.GetSingleton().PostEvent(msg);
                        // A claim reply redraws with false, while the refresh event below redraws
                        // with true.
                        mNonPersistenLogicMember.mYYActTiLiGet.RefreshUI(false);
                    }
                    break;

                case EEventName.EN_GET_TILI_REFRESH:
                    if (mNonPersistenLogicMember.mYYActTiLiGet != null && mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GET_PHYSTREGTH )
                    {
                        mNonPersistenLogicMember.mYYActTiLiGet.RefreshUI(true);
                    }
                    // Here the VIP gift refresh also checks the controller for null, which the
                    // later VIP cases do not.
                    if (mNonPersistenLogicMember.mYYActVIPGift != null && mNonPersistenLogicMember.mXuanZhongIndex == YYACT_VIPGIFT_ACTID)
                    {
                        mNonPersistenLogicMember.mYYActVIPGift.RefreshCurJiangLi();
                    }
                    break;
                // Gold and RMB changes fall through to the same handling, which rebuilds the
                // exchange items.
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                case EEventName.EN_MAINPLAYER_RMB_UPDATE:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GOODS_EXCHANGE)
                    {
                        mNonPersistenLogicMember.mYYActTimeLimitExChange.CreatItemCont();
                    }
                    break;
                case EEventName.EN_MAINPLAYER_REALRMB_UPDATE:
                    if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GOODS_EXCHANGE)
                    {
                        mNonPersistenLogicMember.mYYActTimeLimitExChange.CreatItemCont();
                    }
                    // There is no null check here, so mYYActVIPGift must be set whenever
                    // mXuanZhongIndex equals YYACT_VIPGIFT_ACTID.
                    if (mNonPersistenLogicMember.mXuanZhongIndex == YYACT_VIPGIFT_ACTID)
                    {
                        mNonPersistenLogicMember.mYYActVIPGift.RefreshCurJiangLi();
                    }
                    break;
                case EEventName.EN_GETVIPGIFTSUCCESS:
                    if (mNonPersistenLogicMember.mXuanZhongIndex == YYACT_VIPGIFT_ACTID)
                    {
                        mNonPersistenLogicMember.mYYActVIPGift.RefreshCurJiangLi();
                    }
                    break;
                case EEventName.YYACT_ALLLISTACTIVITYREDPOINT:
                    RefreshRedPoint();
                    break;
            }
            return false;
        }

        /// <summary>
        /// For each list item, the activity id is looked up in ActivityManager's red-point table,
        /// and the item's TiShi child is shown or hidden to match the stored flag. Items whose id
        /// is absent from the table keep their current marker. Every item must have a TiShi child.
        /// </summary>
        void RefreshRedPoint()
        {
            foreach (var item in mNonPersistenLogicMember.mItemRealIndex)
            {
                bool _IsOpen;
                if (Singleton<ActivityManager>.GetSingleton().mYYActRedPointState.TryGetValue(mNonPersistenLogicMember.ActId[item.Value].actid, out _IsOpen))
                {
                    if (_IsOpen)
                    {
                        item.Key.transform.Find("TiShi").gameObject.SetActive(true);
                    }
                    else
                    {
                        item.Key.transform.Find("TiShi").gameObject.SetActive(false);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Each branch ticks a controller only when ActType matches its kind and the controller
        /// exists. Special recharge also requires its actid to equal NowOpenActID. The TiLi
        /// controller is ticked whenever it exists, whatever ActType is.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_ContinuousRecharge && mNonPersistenLogicMember.mMsgContinuousRecharge != null)
            {
                mNonPersistenLogicMember.mMsgContinuousRecharge.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_CHARGE_VALUE && mNonPersistenLogicMember.mDanBiChongZhi != null)
            {
                mNonPersistenLogicMember.mDanBiChongZhi.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_SPECIAL_COND && mNonPersistenLogicMember.mSpecialRecharge != null && mNonPersistenLogicMember.mSpecialRecharge.mYYACTSpecialRecharge.ActCfg.actid == mNonPersistenLogicMember.NowOpenActID)
            {
                mNonPersistenLogicMember.mSpecialRecharge.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_GOODS_EXCHANGE && mNonPersistenLogicMember.mYYActTimeLimitExChange != null)
            {
                mNonPersistenLogicMember.mYYActTimeLimitExChange.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_TimeOff && mNonPersistenLogicMember.mXianShiZheKou != null)
            {
                mNonPersistenLogicMember.mXianShiZheKou.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_BuyGoods && mNonPersistenLogicMember.mChaoZhiLiBao != null)
            {
                mNonPersistenLogicMember.mChaoZhiLiBao.UpDate();
            }
            if (mNonPersistenLogicMember.ActType == YYActivityType.YYACT_DOUBLE_DROP && mNonPersistenLogicMember.mDuoBeiDiaoLuo != null)
            {
                mNonPersistenLogicMember.mDuoBeiDiaoLuo.UpDate();
            }
            if (mNonPersistenLogicMember.mYYActTiLiGet != null)
            {
                mNonPersistenLogicMember.mYYActTiLiGet.UpDate();
            }
        }

        #region 连续充值
        partial class ContinuousRecharge
        {
            /// <summary>
            /// Owning UI, used for delay-button binding and item widgets.
            /// </summary>
            BaseUI mBaseUI;

            /// <summary>
            /// Activity config whose actid goes into every claim request and is used to look up the
            /// end time.
            /// </summary>
            MsgYYActCfg YYActInfo;

            /// <summary>
            /// Recharge config: PrizeEveryDay holds per-day requirements indexed by claim count,
            /// EndPrize holds the final rewards and EndPrizeDayCount the number of days.
            /// </summary>
            MsgContinuousRechargeCfg mActInfo;
            /// <summary>
            /// Public because OnEvent compares against it before replacing it. GetPrizeCount is
            /// used as the number of daily prizes claimed, counting today's claim once
            /// GetPrizeToday is above zero.
            /// </summary>
            public MsgContinuousRechargePlayerData mRechargeData;
            MsgActGoodsCfg mFinalRewardInfo;

            /// <summary>
            /// Entries with day not equal to 0, sorted by day in ascending order. Indices here
            /// match PrizeEveryDay only when PrizeEveryDay has no day-0 entry and is already in day
            /// order.
            /// </summary>
            List<MsgContinuousRechargePrizeEveryDay> RewardEverydayInfo = new List<MsgContinuousRechargePrizeEveryDay>();


            /// <summary>
            /// Panel instance created under Node. All paths below are resolved relative to it.
            /// </summary>
            GameObject NodePerNode;

            /// <summary>
            /// Chest spacing, 598 divided by EndPrizeDayCount. Example: 7 days gives about 85.43
            /// per chest.
            /// </summary>
            float mJianGe;

            string mItemName
                = "NewActDailyRechargeItem";
            string mActTime
                = "ActLabel/ActTime";
            string mRechargeNum
                = "TiShi/RechargeNum";
            /// <summary>
            /// Formatted with a slot index of 0 to 3 for the daily reward widgets.
            /// </summary>
            string mJiangLiItem
                = "JiangLi/{0}";

            string mRechargeTips
                = "RechargeTips";
            string mGetButton
                = "GetButton";
            string mGetLabel
                = "GetLabel";
            string mRechargeDailyTimes
                = "Reward/RechargeDailyTimes";

            string mSlider
                = "Reward/JinDuDi";
            /// <summary>
            /// Seven chest paths. ButtonOnClick reads the number after the underscore in the
            /// clicked object's name as the chest index.
            /// </summary>
            string[] mRewardItem = {
                "Reward/BaoXiang_0",
                "Reward/BaoXiang_1",
                "Reward/BaoXiang_2",
                "Reward/BaoXiang_3",
                "Reward/BaoXiang_4",
                "Reward/BaoXiang_5",
                "Reward/BaoXiang_6",
            };
            string[] mRewardIsGet = {
                "Reward/BaoXiang_0/IsGet",
                "Reward/BaoXiang_1/IsGet",
                "Reward/BaoXiang_2/IsGet",
                "Reward/BaoXiang_3/IsGet",
                "Reward/BaoXiang_4/IsGet",
                "Reward/BaoXiang_5/IsGet",
                "Reward/BaoXiang_6/IsGet",
            };
            string mFinalReward
                = "Reward/FinalReward";

            string mOpenedBaoXiangAltas
                = "JiChuTuBiao5";
            string mOpenedBaoXiangSpr
                = "JJC_baoxiang3";
            string mUnOpenBaoXiangAltas
                = "JiChuTuBiao3";
            string mUnOpenBaoXiangSpr
                = "JJC_baoxiang1";

            MsgContinueActCfg mMsgContinueActCfg;

            /// <summary>
            /// Expects cfg to be a MsgContinueActCfg. Any other type becomes null through the as
            /// cast, and the next line throws.
            /// </summary>
            public ContinuousRecharge(BaseUI BaseUI, YYActBase cfg)
            {
                mBaseUI = BaseUI;
                mMsgContinueActCfg = cfg as MsgContinueActCfg;
                YYActInfo = mMsgContinueActCfg.ActCfg;
                mActInfo = YYActInfo.ContinuousRecharge;

                // DestroyImmediate removes any earlier Node in the same frame, so only the new
                // panel remains to be found by that name.
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"))
                {
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = BaseUI.mUI2DBase.AddSubModule(mItemName, "Node");
                // Fixed offset of the panel inside the base UI.
                NodePerNode.transform.localPosition = new Vector3(107, -26, 0);
                mRechargeData = mMsgContinueActCfg.mMsgPlayerOneYYActData;
                // Day-0 entries are left out of the display list.
                for (int i = 0; i < mActInfo.PrizeEveryDay.Count; i++)
                {
                    if (mActInfo.PrizeEveryDay[i].day != 0)
                        RewardEverydayInfo.Add(mActInfo.PrizeEveryDay[i]);
                }
                RewardEverydayInfo.Sort((a, b) => {
                    return a.day.CompareTo(b.day);
                });
                // EndPrize must have at least one entry. Only the first is shown as the final
                // reward widget.
                mFinalRewardInfo = mActInfo.EndPrize[0];
                // With EndPrizeDayCount at 0 this float division gives infinity, but the loop
                // below then positions nothing.
                mJianGe = (float)598 / mActInfo.EndPrizeDayCount;
                for (int i = 0; i < mRewardItem.Length; i++)
                {
                    // Only the first EndPrizeDayCount chests, at most seven, are positioned and
                    // bound. Example: 5 days places chests 0 to 4 at x = -199 + 119.6 × i, and
                    // chests 5 and 6 keep their prefab position and get no click handler.
                    if (i < mActInfo.EndPrizeDayCount)
                    {
                        var item = CommonUtils.GetGameObject(NodePerNode, mRewardItem[i]);
                        item.transform.localPosition = new Vector3(-199 + mJianGe * i, -257, 0);
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, item, (int)ConstDelayButtonType.DELAYBUTTON_YYACTIVITY_ContinueReward, new UIEventListener.VoidDelegate[] { ButtonOnClick },null,null,false);
                    }
                }

                // The main button always opens the VIP UI, whatever its label reads.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, CommonUtils.GetGameObject(NodePerNode, mGetButton), (int)ConstDelayButtonType.DELAYBUTTON_YYACTIVITY_ContinueRechargeGoCharge, new UIEventListener.VoidDelegate[] { GetOrChargeOnClick }, null, null, false);

                // The panel is filled once here. Later server updates go through UpDateUI.
                RefreshTipsLabel(); 
                LoadTexture();
                RefershGoodItem();
                RefreshAdvanceForCharge();
            }

            /// <summary>
            /// Sends dayPrize 0, whereas daily claims always send at least 1. Nothing is sent
            /// unless IsCanGetFinalReward allows it.
            /// </summary>
            void GetFinalRewardOnClick(GameObject go)
            {
                if (IsCanGetFinalReward())
                {
                    MsgYYActProto vMsg = new MsgYYActProto();
                    int ActId = YYActInfo.actid;
                    vMsg.id = ActId;
                    vMsg.ContinuousRecharge = new MsgContinuousRecharge();
                    vMsg.ContinuousRecharge.dayPrize = 0;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, vMsg);
                }
            }

            /// <summary>
            /// False once the end prize is taken. If today is already claimed, it needs every day
            /// claimed. If not, it allows the claim when exactly one day remains and today's charge
            /// meets that day's requirement. Example: 7 days, 6 claimed, and today's charge at
            /// least PrizeEveryDay[6].needchargezuanshi gives true.
            /// </summary>
            bool IsCanGetFinalReward()
            {
                if (mRechargeData.GetEndPrize > 0)
                {
                    return false;
                }
                else
                {
                    if (mRechargeData.GetPrizeToday > 0)
                    {
                        if (mActInfo.EndPrizeDayCount == mRechargeData.GetPrizeCount && mRechargeData.GetEndPrize < 1)
                            return true;
                    }
                    else if ((mRechargeData.GetPrizeCount + 1) == mActInfo.EndPrizeDayCount && mRechargeData.CurDayChargeZuanShi >= mActInfo.PrizeEveryDay[mRechargeData.GetPrizeCount].needchargezuanshi)
                    {

                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Only swaps the reference. Nothing is redrawn until UpDateUI is called.
            /// </summary>
            public void UpDateSysData(MsgContinuousRechargePlayerData RechargeData)
            {
                mRechargeData = RechargeData;
            }

            public void UpDateSysInfo(MsgYYActCondCnt info)
            {
            }


            /// <summary>
            /// Redraws the tips label and the advance display. It does not itself call
            /// RefershGoodItem.
            /// </summary>
            public void UpDateUI()
            {
                RefreshTipsLabel();
                RefreshAdvanceForCharge();
            }

           /// <summary>
           /// Three states. If today is claimable, the button shows string 100242 and the claimed
           /// label is hidden. If today is claimed, the button is hidden and the claimed label
           /// shown. Otherwise the button shows 100099. The PrizeEveryDay index is evaluated only
           /// when today is unclaimed, because &amp;&amp; short-circuits.
           /// </summary>
           void RefreshButon()
            {
                var go = CommonUtils.GetGameObject(NodePerNode, mGetButton);
                var getLabel = CommonUtils.GetGameObject(NodePerNode, mGetLabel);
                if (mRechargeData.GetPrizeToday < 1 && mRechargeData.CurDayChargeZuanShi >= mActInfo.PrizeEveryDay[mRechargeData.GetPrizeCount].needchargezuanshi)
                {
                    go.SetActive(true);
                    CommonUtils.GetComponent<UILabel>(go, "Label").text = StrTable.getStr(100242, "Code.txt");
                    getLabel.SetActive(false);
                }
                else
                {
                    if (mRechargeData.GetPrizeToday > 0)
                    {
                        go.SetActive(false);
                        CommonUtils.GetComponent<UILabel>(go, "Label").text = StrTable.getStr(100243, "Code.txt");
                        getLabel.SetActive(true);
                    }
                    else
                    {
                        go.SetActive(true);
                        CommonUtils.GetComponent<UILabel>(go, "Label").text = StrTable.getStr(100099, "Code.txt");
                        getLabel.SetActive(false);
                    }
                }
            }

            /// <summary>
            /// Index of the day currently displayed. Example: GetPrizeCount 3 gives 3 while today
            /// is unclaimed and 2 once it is claimed.
            /// </summary>
            int GetCurDay()
            {
                if(mRechargeData.GetPrizeToday < 1)
                {
                    return mRechargeData.GetPrizeCount ;
                }
                else
                {
                    return mRechargeData.GetPrizeCount  - 1;
                }
            }
            /// <summary>
            /// Claims only when today is unclaimed, the tapped chest equals GetPrizeCount and
            /// today's charge meets that day's requirement. Example: count 2, BaoXiang_2 tapped and
            /// enough charged sends dayPrize 3. Any other tap, such as BaoXiang_4, opens a preview
            /// of RewardEverydayInfo[4].
            /// </summary>
            void ButtonOnClick(GameObject go)
            {
                // A name without an underscore followed by a number makes this line throw.
                var _RewardEveryday = int.Parse(go.name.Split('_')[1]);

                if (mRechargeData.GetPrizeToday < 1 && _RewardEveryday == mRechargeData.GetPrizeCount && mRechargeData.CurDayChargeZuanShi >= mActInfo.PrizeEveryDay[mRechargeData.GetPrizeCount].needchargezuanshi)
                {
                    MsgYYActProto vMsg = new MsgYYActProto();
                    int ActId = YYActInfo.actid;
                    vMsg.id = ActId;
                    vMsg.ContinuousRecharge = new MsgContinuousRecharge();
                    vMsg.ContinuousRecharge.dayPrize = GetCurDay() + 1;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, vMsg);
                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CheckContinueRewardUI>().Open(RewardEverydayInfo[_RewardEveryday]);
                }
            }

            void GetOrChargeOnClick(GameObject go)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
            }

            /// <summary>
            /// Called from OnEvent before the new data is stored, so GetCurDay still points at the
            /// day just claimed. Types other than WuJiang and Goods are shown as DaiBi.
            /// </summary>
            public void  GetRewardSuccess()
            {
                List<MsgActGoodsCfg> _MsgActGoodsCfg = new List<MsgActGoodsCfg>();
                     _MsgActGoodsCfg = RewardEverydayInfo[GetCurDay()].PrizeByDay;

                List<PrizeDialog.PrizeItemInfo> itemList = new List<PrizeDialog.PrizeItemInfo>();

                for (int i = 0; i < _MsgActGoodsCfg.Count; i++)
                {
                    MsgActGoodsCfg cfg = _MsgActGoodsCfg[i];
                    PrizeDialog.PrizeItemInfo item = new PrizeDialog.PrizeItemInfo();

                    if (cfg.type == (int)RewardLibrary.AnyItemType.WuJiang)
                    {
                        item.mType = RewardLibrary.AnyItemType.WuJiang;
                    }
                    else if (cfg.type == (int)RewardLibrary.AnyItemType.Goods)
                    {
                        item.mType = RewardLibrary.AnyItemType.Goods;
                    }
                    else
                    {
                        item.mType = RewardLibrary.AnyItemType.DaiBi;
                    }
                    item.mNum = cfg.count;
                    item.mID = cfg.name;
                    itemList.Add(item);
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(itemList);
            }
            /// <summary>
            /// Lists every EndPrize entry, not only the first one shown on the panel, with the same
            /// type mapping as the daily dialog.
            /// </summary>
            public void GetFinalRewardSuccess()
            {
                List<MsgActGoodsCfg> _MsgActGoodsCfg = new List<MsgActGoodsCfg>();
                _MsgActGoodsCfg = mActInfo.EndPrize;

                List<PrizeDialog.PrizeItemInfo> itemList = new List<PrizeDialog.PrizeItemInfo>();

                for (int i = 0; i < _MsgActGoodsCfg.Count; i++)
                {
                    MsgActGoodsCfg cfg = _MsgActGoodsCfg[i];
                    PrizeDialog.PrizeItemInfo item = new PrizeDialog.PrizeItemInfo();

                    if (cfg.type == (int)RewardLibrary.AnyItemType.WuJiang)
                    {
                        item.mType = RewardLibrary.AnyItemType.WuJiang;
                    }
                    else if (cfg.type == (int)RewardLibrary.AnyItemType.Goods)
                    {
                        item.mType = RewardLibrary.AnyItemType.Goods;
                    }
                    else
                    {
                        item.mType = RewardLibrary.AnyItemType.DaiBi;
                    }
                    item.mNum = cfg.count;
                    item.mID = cfg.name;
                    itemList.Add(item);
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(itemList);
            }

            /// <summary>
            /// Once today's requirement is met, shows 100791 if unclaimed or 100792 if claimed.
            /// Otherwise it formats the amount charged and the amount still needed. Example:
            /// requirement 300 and 120 charged give 120 and 180.
            /// </summary>
            void RefreshTipsLabel()
            {
                var go = CommonUtils.GetComponent<UILabel>(NodePerNode, mRechargeTips);
                if (mRechargeData.CurDayChargeZuanShi >= mActInfo.PrizeEveryDay[GetCurDay()].needchargezuanshi)
                {
                    if (mRechargeData.GetPrizeToday < 1)
                        go.text = StrTable.getStr(100791, "Code.txt");
                    else
                        go.text = StrTable.getStr(100792, "Code.txt");
                }
                else
                {
                    // The remaining amount, the branch test and the target label all use
                    // GetCurDay as the day index.
                    go.text = string.Format(StrTable.getStr(100793, "Code.txt"), mRechargeData.CurDayChargeZuanShi, mActInfo.PrizeEveryDay[GetCurDay()].needchargezuanshi - mRechargeData.CurDayChargeZuanShi);
                }
                // Requirement for the displayed day.
                var RechargeNum = CommonUtils.GetComponent<UILabel>(NodePerNode, mRechargeNum);
                RechargeNum.text = mActInfo.PrizeEveryDay[GetCurDay()].needchargezuanshi.ToString();

                var RechargeDailyTimes = CommonUtils.GetComponent<UILabel>(NodePerNode, mRechargeDailyTimes);
                // Total number of days needed for the final reward.
                RechargeDailyTimes.text = string.Format(StrTable.getStr(100794, "Code.txt"), mActInfo.EndPrizeDayCount);
            }

            /// <summary>
            /// Called every frame through Update. More than 24 hours left shows days and hours, for
            /// example 30 hours as 1 and 6. Otherwise it shows hours and minutes, so 23.5 hours
            /// gives 23 and 30. After the end time the span is negative, so the second branch shows
            /// negative values.
            /// </summary>
            public void UpDate()
            {
                var vTimeSpan = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(YYActInfo) - CommonUtils.TimeNow;

                if (vTimeSpan.TotalHours > 24.0)
                {
                    CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100088, "Code.txt"), vTimeSpan.Days, vTimeSpan.Hours);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100066, "Code.txt"), vTimeSpan.Hours, vTimeSpan.Minutes);
                }
            }

            void LoadTexture()
            {
            }


            /// <summary>
            /// Shows the prizes for the displayed day: index GetPrizeCount - 1 once today is
            /// claimed, otherwise GetPrizeCount.
            /// </summary>
            void RefershGoodItem()
            {
                List<MsgActGoodsCfg> _MsgActGoodsCfg = new List<MsgActGoodsCfg>();
                if(mRechargeData.GetPrizeToday > 0)
                {
                    _MsgActGoodsCfg = RewardEverydayInfo[mRechargeData.GetPrizeCount - 1].PrizeByDay;
                }
                else
                {
                    _MsgActGoodsCfg = RewardEverydayInfo[mRechargeData.GetPrizeCount].PrizeByDay;
                }
                // There are four reward slots. Slots past the entry count are hidden, so 2 entries
                // hide slots 2 and 3.
                for (int i = 0; i < 4; i++)
                {
                    if (i > _MsgActGoodsCfg.Count - 1)
                    {
                        CommonUtils.GetGameObject(NodePerNode, string.Format(mJiangLiItem, i)).SetActive(false);
                    }
                }

                for (int i = 0; i < _MsgActGoodsCfg.Count; i++)
                {
                    MsgActGoodsCfg cfg = _MsgActGoodsCfg[i];
                    var go = CommonUtils.GetGameObject(NodePerNode, string.Format(mJiangLiItem, i));

                    var vItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    vItemInfo.FillData((RewardLibrary.AnyItemType)(cfg.type), cfg.name, cfg.count);

                    vItemInfo.mDefaultOnPressEnable = true;
                    // Each AnyItemUI binds its item data to the slot object, and the item's
                    // default press handling is switched on.
                    AnyItemUI RewardItem = new AnyItemUI(mBaseUI, go, vItemInfo);
                }

                var finalRewardCfg = mFinalRewardInfo;
                var FinalRewardinfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                FinalRewardinfo.FillData((RewardLibrary.AnyItemType)(finalRewardCfg.type), finalRewardCfg.name, finalRewardCfg.count);
                FinalRewardinfo.mDefaultOnPressEnable = true;
                // The final reward widget is also the final reward claim button, checked through
                // IsCanGetFinalReward.
                FinalRewardinfo.mOnClick = GetFinalRewardOnClick;
                var FinalReward = CommonUtils.GetGameObject(NodePerNode, mFinalReward);
                AnyItemUI Rewarditem = new AnyItemUI(mBaseUI, FinalReward, FinalRewardinfo);

            }
        }
        #endregion
    }
}
