/*
 * Drives three activity panels of NewActListUI: purchase clicks and the countdown for
 * ChaoZhiLiBao, a growth fund that is bought once and then pays a reward per reached target, and a
 * time-limited exchange that trades owned goods for rewards. The two panel classes each replace
 * the base UI's "Node" child with their own prefab. Each fills a UIWrapContent list that recycles
 * a few row prefabs, and records in mActID which data index each recycled row shows. Row buttons
 * use their parent row to find that index and send a MsgYYActProto through NET_C2SMSG_YY_ACT. The
 * click handlers only send requests or show dialogs; local state changes only through the public
 * methods such as RefreshPlayerData.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public partial class NewActListUI : BaseUI
    {
        /// <summary>
        /// 超值礼包
        /// </summary>
        private partial class ChaoZhiLiBao
        {
            /// <summary>
            /// Handles a buy click on a value-pack row. It finds the config entry whose id matches
            /// the row and counts that entry's purchases. It stops with a prompt when the buy limit
            /// is reached. Otherwise it sends a request that depends on the entry's cost money
            /// type.
            /// </summary>
            void ButtonOnClick(GameObject go)
            {
                // The clicked button's parent object must be named with the numeric goods id;
                // int.Parse throws FormatException for any other name.
                int ActID = int.Parse(go.transform.parent.name);
                // Starting at 0 makes an item with no entry in times_list count as never bought.
                int BuyTimes = 0; ;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    if (ActID == RewardEverydayInfo[i].id)
                    {
                        // The whole times_list is scanned without stopping, so if an id appears
                        // twice the last entry's count is used.
                        for (int j = 0; j < mRechargeData.times_list.Count; j++)
                        {
                            if (RewardEverydayInfo[i].id == mRechargeData.times_list[j].id)
                            {
                                BuyTimes = (int)mRechargeData.times_list[j].times;
                            }
                        }
                        // Example: buy_times_limits 2 and times 2 gives 2 >= 2, so only the short
                        // prompt is shown and no request is sent.
                        if (BuyTimes >= RewardEverydayInfo[i].buy_times_limits)
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100802));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        else
                        {
                            // The three cost-type checks are separate ifs, but cost_money_type
                            // holds one value, so at most one branch runs. This RMB branch checks
                            // no balance on the client and asks the SDK for a pay id, using the
                            // goods id as order type.
                            if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RMB)
                            {
                                CCMsgSdkPayIdAsk msg = new CCMsgSdkPayIdAsk();
                                msg.orderType = (int)RewardEverydayInfo[i].id;
                                msg.orderPriceRMB = (int)RewardEverydayInfo[i].cost_money;
                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSdkPayIdAsk, msg);
                            }
                            // The RED currency is compared against mCurRealRMB. The BLUE branch
                            // below uses mCurRMB instead, with the same request shape.
                            if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RED)
                            {
                                if (PlayState.mainPlayer.Attribute.mCurRealRMB >= RewardEverydayInfo[i].cost_money)
                                {
                                    MsgYYActProto msgYYActProto = new MsgYYActProto();
                                    msgYYActProto.id = YYActInfo.actid;
                                    msgYYActProto.yy_act_buy_goods_player_data = new MsgYYActBuyGoodsPlayerData();
                                    msgYYActProto.yy_act_buy_goods_player_data.id = RewardEverydayInfo[i].id;
                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
                                }
                                else
                                {
                                    // Shown when the balance is short. The first and third
                                    // callbacks only close the box, and the second opens the VIP
                                    // UI on its PAY page before closing.
                                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100803), RewardEverydayInfo[i].cost_money), "",
                                    StrTable.getStr(100096), StrTable.getStr(100099),
                                    delegate(UI2DBase self)
                                    {
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    delegate(UI2DBase self)
                                    {
                                        Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                        _event.AddParam("type", VIPUIType.PAY);
                                        Singleton<EventManager>.GetSingleton().SendEvent(_event);
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    delegate(UI2DBase self)
                                    {
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    null,
                                    false,
                                    UI2DBase.DepthLevel.Level_5000,
                                    NGUIText.Alignment.Left,
                                    "UIAtlas/FunctionWindow/FunctionWindow1");
                                }
                            }
                            if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_BLUE)
                            {
                                if (PlayState.mainPlayer.Attribute.mCurRMB >= RewardEverydayInfo[i].cost_money)
                                {
                                    MsgYYActProto msgYYActProto = new MsgYYActProto();
                                    msgYYActProto.id = YYActInfo.actid;
                                    msgYYActProto.yy_act_buy_goods_player_data = new MsgYYActBuyGoodsPlayerData();
                                    msgYYActProto.yy_act_buy_goods_player_data.id = RewardEverydayInfo[i].id;
                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
                                }
                                else
                                {
                                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100804), RewardEverydayInfo[i].cost_money), "",
                                      StrTable.getStr(100096), StrTable.getStr(100099),
                                      delegate(UI2DBase self)
                                      {
                                          Singleton<MsgBox>.GetSingleton().Hide(self);
                                      },
                                      delegate(UI2DBase self)
                                      {
                                          Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                          _event.AddParam("type", VIPUIType.PAY);
                                          Singleton<EventManager>.GetSingleton().SendEvent(_event);
                                          Singleton<MsgBox>.GetSingleton().Hide(self);
                                      },
                                      delegate(UI2DBase self)
                                      {
                                          Singleton<MsgBox>.GetSingleton().Hide(self);
                                      },
                                      null,
                                      false,
                                      UI2DBase.DepthLevel.Level_5000,
                                      NGUIText.Alignment.Left,
                                      "UIAtlas/FunctionWindow/FunctionWindow1");
                                }
                            }
                        }
                        // Stops after the first config entry with a matching id, so later entries
                        // with the same id are never checked.
                        break;
                    }
                }
            }
            /// <summary>
            /// 弹出获得物品界面
            /// </summary>
            public void GetRewardSuccess(List<MsgActGoodsCfg> ActGoods)
            {
                // Each goods config becomes one prize entry: type cast to AnyItemType, count as
                // amount, and name as item id. An empty list still opens the dialog with no
                // entries.
                List<PrizeDialog.PrizeItemInfo> Prize = new List<PrizeDialog.PrizeItemInfo>();
                for (int i = 0; i < ActGoods.Count; i++)
                {
                    var PrizeItem = ActGoods[i];
                    PrizeDialog.PrizeItemInfo info = new PrizeDialog.PrizeItemInfo();
                    info.mType = (RewardLibrary.AnyItemType)PrizeItem.type;
                    info.mNum = PrizeItem.count;
                    info.mID = PrizeItem.name;
                    Prize.Add(info);
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(Prize, null);
            }
            /// <summary>
            /// Recomputes the remaining activity time on each call and writes it into the mActTime
            /// label under NodePerNode.
            /// </summary>
            public void UpDate()
            {
                // Example: with 1 day, 2 hours, 30 minutes and 45 seconds left, the label gets 1,
                // 2 and 30, and seconds are dropped.
                TimeSpan EndTime = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(YYActInfo) - CommonUtils.TimeNow;
                // The label object is only switched on while time remains. It is never switched
                // off here.
                if (EndTime.TotalSeconds > 0)
                {
                    if (CommonUtils.GetGameObject(NodePerNode, mActTime).activeSelf == false)
                    {
                        CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(true);
                    }
                }
                CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100796), EndTime.Days, EndTime.Hours, EndTime.Minutes);
            }
        }
        /// <summary>
        /// 成长基金
        /// </summary>
        class YYActGrowthFun
        {
            /// <summary>
            /// The owning UI. Its mUI2DBase hosts the panel and the scroll list, and it is passed
            /// to button binding and item widgets.
            /// </summary>
            BaseUI mBaseUI;
            GameObject NodePerNode;
            GameObject ScrollItem;
            /// <summary>
            /// Prefab name loaded as this panel under the base UI's "Node" slot.
            /// </summary>
            string mItemName = "YYActGrowthFunUI";
            /// <summary>
            /// These strings are child paths looked up with CommonUtils under the panel or under a
            /// row, so they must match the prefab hierarchy.
            /// </summary>
            string mTipsLabel = "TipsLabel";
            string mNeedDamLabel = "NeedDamLabel";
            string mBuyBtn = "BuyBtn";
            string mButBtnLabel = "BuyBtn/Label";
            string mYYActGrowthItemScrollItem = "YYActGrowthItemScrollItem";
            string mYYActGrowthItem = "YYActGrowthItem";
            string mGood = "Good";
            string mBtn = "Btn";
            string mUnFinish = "UnFinish";
            string mHadGet = "HadGet";
            string mMissionName = "MissionName";
            string mTargetParam = "TargetParam";
            string mIsBuy = "IsBuy";
            /// <summary>
            /// Maps each recycled row object to the data index it currently shows. WrapCallBack
            /// writes it and GetButtonOkClick reads it.
            /// </summary>
            Dictionary<GameObject, int> mActID = new Dictionary<GameObject, int>();
            YYACTGrowthFund mYYACTGrowthFund;
            MsgYYActCfg mMsgYYActCfg;
            MsgYYActCondPlayerData mMsgYYActCondPlayerData;
            /// <summary>
            /// A private copy of the config's condition list, reordered by SordList; row indexes
            /// refer to this order.
            /// </summary>
            List<MsgYYActCondCfgItem> mMsgYYActCondCfgItem;
            /// <summary>
            /// Progress counters indexed by a condition's target_type, read for the row progress
            /// text.
            /// </summary>
            int[] mMsgYYActCondCntinfo;
            /// <summary>
            /// Whether the fund has been bought. It blocks a second purchase and switches the buy
            /// button for the bought marker.
            /// </summary>
            bool IsBuy;
            /// <summary>
            /// cfg must be a YYACTGrowthFund: the result of the as-cast is dereferenced right away,
            /// so any other type throws NullReferenceException.
            /// </summary>
            public YYActGrowthFun(BaseUI baseui, YYActBase cfg)
            {
                mBaseUI = baseui;
                mYYACTGrowthFund = cfg as YYACTGrowthFund;
                mMsgYYActCfg = mYYACTGrowthFund.ActCfg;
                mMsgYYActCondPlayerData = mYYACTGrowthFund.mMsgYYActCondPlayerData;
                mMsgYYActCondCntinfo = mYYACTGrowthFund.mMsgYYActCondCnt;
                IsBuy = mYYACTGrowthFund.IsBuy;
                // Copied into a new list so that sorting it leaves the config's own cfg_item_list
                // order untouched.
                mMsgYYActCondCfgItem = new List<MsgYYActCondCfgItem>(mMsgYYActCfg.yy_act_growth_fund.cfg.cfg_item_list);
                // Any earlier activity panel in the "Node" slot is destroyed at once, so only one
                // panel stays under the base UI.
                if (CommonUtils.GetGameObject(baseui.mUI2DBase, "Node") != null)
                {
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(baseui.mUI2DBase, "Node"));
                }
                NodePerNode = baseui.mUI2DBase.AddSubModule(mItemName, "Node");
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);
                // Only the buy button is bound here; row claim buttons are bound as rows are
                // refreshed.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mBuyBtn).gameObject, UIButtonDelayMgr.UIButtonType.SINGLE, new UIEventListener.VoidDelegate[] { BuyOnClick }, null, null, false);
                // NodePerNode must exist before both calls, because each one looks up its
                // children.
                RefreshTipsUI();
                CreatItemCont();
            }
            /// <summary>
            /// 刷新数据
            /// </summary>
            public void RefreshPlayerData(MsgYYActCondPlayerData mMsgYYActCondData)
            {
                // Stores the new progress data and marks the fund bought. Nothing is redrawn here;
                // the panel changes only when RefreshTipsUI or CreatItemCont runs again.
                mMsgYYActCondPlayerData = mMsgYYActCondData;
                IsBuy = true;
            }
            /// <summary>
            /// Runs its checks in a fixed order: already bought, then VIP level, then balance. The
            /// first failing check shows its message and returns. Only a click that passes all
            /// three opens the purchase confirmation.
            /// </summary>
            void BuyOnClick(GameObject go)
            {
                if (IsBuy == true)
                {
                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    _event.AddParam("MSG", StrTable.getStr(100805));
                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                    return;
                }
                // Example: need_vip 5 and a VIP level of 4 gives 5 > 4, so the VIP prompt shows
                // and nothing is sent.
                if (mMsgYYActCfg.yy_act_growth_fund.need_vip > PlayState.mainPlayer.Attribute.mVIPLevel)
                {
                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    _event.AddParam("MSG", StrTable.getStr(100662));
                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                    return;
                }
                // The cost is compared with GetAllRMB rather than one currency field. When it
                // falls short, the box's second button leads to the VIP PAY page.
                if (mMsgYYActCfg.yy_act_growth_fund.cost_money > PlayState.mainPlayer.Attribute.GetAllRMB())
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100806), mMsgYYActCfg.yy_act_growth_fund.cost_money), "",
                     StrTable.getStr(100096), StrTable.getStr(100099),
                     delegate(UI2DBase self)
                     {
                         Singleton<MsgBox>.GetSingleton().Hide(self);
                     },
                     delegate(UI2DBase self)
                     {
                         Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                         _event.AddParam("type", VIPUIType.PAY);
                         Singleton<EventManager>.GetSingleton().SendEvent(_event);
                         Singleton<MsgBox>.GetSingleton().Hide(self);
                     },
                     delegate(UI2DBase self)
                     {
                         Singleton<MsgBox>.GetSingleton().Hide(self);
                     },
                     null,
                     false,
                     UI2DBase.DepthLevel.Level_5000,
                     NGUIText.Alignment.Left,
                     "UIAtlas/FunctionWindow/FunctionWindow1");
                    return;
                }
                // The request goes out only from the confirm callback. Closing or cancelling the
                // box sends nothing.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100807), mMsgYYActCfg.yy_act_growth_fund.cost_money), "",
                 StrTable.getStr(100096), StrTable.getStr(100176),
                 delegate(UI2DBase self)
                 {
                     Singleton<MsgBox>.GetSingleton().Hide(self);
                 },
                 delegate(UI2DBase self)
                 {
                     MsgYYActProto msgYYActProto = new MsgYYActProto();
                     msgYYActProto.yy_act_growth_fund = new MsgYYCondActOnProto();
                     // param 1 marks this message as the purchase. Claim requests set
                     // yy_act_growth_fund.id instead.
                     msgYYActProto.yy_act_growth_fund.param = 1;
                     msgYYActProto.id = mMsgYYActCfg.actid;
                     Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
                     Singleton<MsgBox>.GetSingleton().Hide(self);
                 },
                 delegate(UI2DBase self)
                 {
                     Singleton<MsgBox>.GetSingleton().Hide(self);
                 },
                 null,
                 false,
                 UI2DBase.DepthLevel.Level_5000,
                 NGUIText.Alignment.Left,
                 "UIAtlas/FunctionWindow/FunctionWindow1");
            }
            /// <summary>
            /// Writes the fund cost and the VIP requirement into their labels. The IsBuy flag
            /// decides whether the buy button or the bought marker is visible; exactly one of the
            /// two is shown.
            /// </summary>
            public void RefreshTipsUI()
            {
                CommonUtils.GetComponent<UILabel>(NodePerNode, mNeedDamLabel).text = mMsgYYActCfg.yy_act_growth_fund.cost_money.ToString();
                CommonUtils.GetComponent<UILabel>(NodePerNode, mTipsLabel).text = string.Format(StrTable.getStr(100808), mMsgYYActCfg.yy_act_growth_fund.need_vip);
                if (IsBuy == true)
                {
                    CommonUtils.GetGameObject(NodePerNode, mBuyBtn).SetActive(false);
                    CommonUtils.GetGameObject(NodePerNode, mIsBuy).SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(NodePerNode, mBuyBtn).SetActive(true);
                    CommonUtils.GetGameObject(NodePerNode, mIsBuy).SetActive(false);
                }
            }
            /// <summary>
            /// Rebuilds the condition scroll list. The old list object is destroyed, a new one is
            /// added, and it is given the wrap range, sort order, callback and pooled rows.
            /// </summary>
            public void CreatItemCont()
            {
                if (CommonUtils.GetGameObject(NodePerNode, mYYActGrowthItemScrollItem) != null)
                {
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(NodePerNode, mYYActGrowthItemScrollItem));
                }
                // Added under the "Node" sub-path of the base UI; the position is a fixed local
                // offset inside the panel.
                ScrollItem = mBaseUI.mUI2DBase.AddSubModule(mYYActGrowthItemScrollItem, mYYActGrowthItemScrollItem, "Node");
                ScrollItem.transform.localPosition = new Vector3(106.0f, -109, 0);
                GameObject Wrap = CommonUtils.GetGameObject(ScrollItem, "Wrap");
                UIWrapContent mWrapContent = Wrap.GetComponent<UIWrapContent>();
                int itemCount = mMsgYYActCondCfgItem.Count;
                // Rows go from index 0 down to -(itemCount-1), because the wrap content counts
                // downward. With 5 items, minIndex is -4 and maxIndex is 0. For 0 or 1 items
                // minIndex becomes 1, above maxIndex.
                mWrapContent.minIndex = itemCount > 1 ? (-itemCount + 1) : 1;
                mWrapContent.maxIndex = 0;
                // Sorting happens before the callback and rows are set up, so every index the wrap
                // content reports refers to the sorted order.
                SordList();
                mWrapContent.onInitializeItem = WrapCallBack;

                GameObject Mode = ResourceManager.LoadPrefabCareLocal(mYYActGrowthItem);
                // At most 4 row objects are made; UIWrapContent recycles them through WrapCallBack
                // as the list scrolls. Example: 10 conditions give 4 rows, and 3 conditions give
                // 3.
                int mShowPageNum = (itemCount > 4 ? 4 : itemCount);
                for (int i = 0; i < mShowPageNum; i++)
                {
                    GameObject row = GameObject.Instantiate(Mode) as GameObject;
                    CommonUtils.AddChild(Wrap, row);
                }
            }
            /// <summary>
            /// Called by UIWrapContent whenever a pooled row moves to a new position. It fills the
            /// row for that position or hides it when no data is left.
            /// </summary>
            void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                // The wrap content counts downward, so realIndex 0, -1 and -2 become data indexes
                // 0, 1 and 2.
                int Index = -realIndex;
                // Positions past the end of the list hide the row instead of reading outside it.
                if (Index < mMsgYYActCondCfgItem.Count)
                {
                    go.SetActive(true);
                    RefreshItem(go, Index);
                    int mLastIndex;
                    // A row that is recycled keeps the same key, so its entry is overwritten with
                    // the new index rather than added again.
                    if (mActID.TryGetValue(go, out mLastIndex))
                    {
                        mActID[go] = Index;
                    }
                    else
                    {
                        mActID.Add(go, Index);
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            /// <summary>
            /// Fills one condition row. It shows the first award item, sets the button, claimed
            /// marker and unfinished marker by state, and writes the target name and progress.
            /// </summary>
            void RefreshItem(GameObject go, int index)
            {
                MsgYYActCondCfgItem mMsgYYActCondCfgItem = this.mMsgYYActCondCfgItem[index];
                GameObject mGoodsGo = CommonUtils.GetGameObject(go, mGood);
                // Only the first award is shown; an empty award_list throws
                // ArgumentOutOfRangeException here.
                MsgActGoodsCfg cfg = mMsgYYActCondCfgItem.award_list[0];
                AnyItemInfo mInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                mInfo.FillData((RewardLibrary.AnyItemType)cfg.type, cfg.name, cfg.count);
                mInfo.mDefaultOnPressEnable = true;
                AnyItemUI mAnyItemUI = new AnyItemUI(mBaseUI, mGoodsGo, mInfo);
                // States come from CurContIsFinish: 1 means finished and claimed, 3 means finished
                // but not claimed, and 2 means not finished. Only state 3 shows a clickable claim
                // button.
                int State = CurContIsFinish(mMsgYYActCondCfgItem);
                if (State == 1)
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(false);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(true);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);
                }
                else if (State == 3)
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(true);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(false);
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, CommonUtils.GetComponent<UISprite>(go, mBtn).gameObject, UIButtonDelayMgr.UIButtonType.SINGLE_3, new UIEventListener.VoidDelegate[] { GetButtonOkClick }, null, null, false);
                }
                else
                {
                    CommonUtils.GetGameObject(go, mBtn).SetActive(false);
                    CommonUtils.GetGameObject(go, mHadGet).SetActive(false);
                    CommonUtils.GetGameObject(go, mUnFinish).SetActive(true);
                }
                CommonUtils.GetComponent<UILabel>(go, mMissionName).text = CommonUtils.ColorText(mMsgYYActCondCfgItem.target_name, CommonUtils.Color.golden);
                // The counter is read by target_type before the switch, so target_type must be a
                // valid index into the counter array even for NONE or LOGIN targets.
                int CurModeValue = mMsgYYActCondCntinfo[mMsgYYActCondCfgItem.target_type];
                string progressText = "";
                // Login targets always show 1/1, and player-level targets show the counter against
                // target_param. NONE and any other target type leave the text empty.
                switch ((msg_php.E_YYAct_TargetType)mMsgYYActCondCfgItem.target_type)
                {
                    case msg_php.E_YYAct_TargetType.E_YY_TT_NONE:
                        progressText = "";
                        break;
                    case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN:
                        progressText = string.Format("( {0}/{1} )", 1, 1);
                        break;
                    case msg_php.E_YYAct_TargetType.E_YY_TT_PLAYER_LEVEL:
                        progressText = string.Format("( {0}/{1} )", CurModeValue, mMsgYYActCondCfgItem.target_param);
                        break;
                }
                CommonUtils.GetComponent<UILabel>(go, mTargetParam).text = progressText;
                // Unfinished rows (state 2) show their progress in red, and all others in white.
                if (State != 2)
                {
                    CommonUtils.GetComponent<UILabel>(go, mTargetParam).color = Color.white;
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(go, mTargetParam).color = Color.red;
                }
            }
            /// <summary>
            /// 排序
            /// </summary>
            void SordList()
            {
                // Higher state comes first, giving claimable (3), then unfinished (2), then
                // claimed (1); ties go by ascending id. Example: ids 7 and 4 both unfinished sort
                // as 4 before 7.
                mMsgYYActCondCfgItem.Sort(delegate(MsgYYActCondCfgItem a, MsgYYActCondCfgItem b)
                {
                    int aStatus = CurContIsFinish(a);
                    int bStatus = CurContIsFinish(b);
                    if (aStatus > bStatus) return -1;
                    else if (aStatus < bStatus) return 1;
                    return a.id - b.id;
                });
            }
            /// <summary>
            /// Finds the condition's id in the player's finish list with a linear scan. Any entry
            /// there means finished, and is_get tells claimed (1) from unclaimed (3). No entry
            /// returns 2.
            /// </summary>
            int CurContIsFinish(MsgYYActCondCfgItem cond)
            {
                for (int i = 0; i < mMsgYYActCondPlayerData.finish_data_list.Count; i++)
                {
                    if (cond.id == mMsgYYActCondPlayerData.finish_data_list[i].id)
                    {
                        if (mMsgYYActCondPlayerData.finish_data_list[i].is_get == true)
                        {
                            return 1;
                        }
                        else
                        {
                            return 3;
                        }
                    }
                }
                //未完成任务
                return 2;
            }
            /// <summary>
            /// 玩家领取奖励请求
            /// </summary>
            void GetButtonOkClick(GameObject go)
            {
                // The button is a child of the row, so the row's entry in mActID gives the index
                // into the sorted list. This only works for a row that WrapCallBack has filled.
                var parent = go.transform.parent.gameObject;
                int Index = mActID[parent];
                MsgYYActProto msgYYActProto = new MsgYYActProto();
                int ID = mMsgYYActCondCfgItem[Index].id;
                msgYYActProto.yy_act_growth_fund = new MsgYYCondActOnProto();
                msgYYActProto.yy_act_growth_fund.id = ID;
                msgYYActProto.id = mMsgYYActCfg.actid;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
            }
        }
        /// <summary>
        /// 限时兑换
        /// </summary>
        partial class YYActTimeLimitExChange
        {
            /// <summary>
            /// Prefab name for this panel. The strings below are child paths inside the panel and
            /// its rows.
            /// </summary>
            string mActUIItem = "YYActTimeLimitExChangeUI";
            string mDaoJiShiLabel = "DaoJiShi/Time";
            string mTipsLabel = "TipsLabel";
            string mYYActTimeLimitExChangeScrollItem = "YYActTimeLimitExChangeScrollItem";
            string mYYActTimeLimitExChangeItem = "YYActTimeLimitExChangeItem";
            /// <summary>
            /// Format paths for the numbered slots: four cost slots under NeedGoods (0 to 3) and
            /// two reward slots under CanGetGoods (0 and 1).
            /// </summary>
            string mNeedGoods = "NeedGoods/{0}";
            string mCanGetGoods = "CanGetGoods/{0}";
            string mCanChangeTimes = "ChangeNum";
            string mBtn = "Btn";
            string mBtnLabel = "Btn/Label";
            string mExcName = "ExcName";
            string mCanGetName = "CanGetName";
            /// <summary>
            /// Row object to data index, kept up to date by WrapCallBack and read by
            /// GetButtonOkClick.
            /// </summary>
            public Dictionary<GameObject, int> mActID = new Dictionary<GameObject, int>();
            BaseUI mBaseUI;
            MsgYYActCfg mMsgYYActCfg;
            public MsgYYActGoodsExhangePlayerData mMsgYYActGoodsExhangePlayerData;
            /// <summary>
            /// Exchange entries in display order. CreatItemCont sizes the list from this field and
            /// the rows index into it.
            /// </summary>
            public List<MsgYYActGoodsExchangeItem> mMsgYYActGoodsExchangeItem = new List<MsgYYActGoodsExchangeItem>();
            GameObject NodePerNode;
            GameObject ScrollItem;
            DateTime mEndTime;
            /// <summary>
            /// cfg must be a YYActTimeLimitExChangeActivity; the result of the as-cast is
            /// dereferenced on the next line.
            /// </summary>
            public YYActTimeLimitExChange(BaseUI BaseUI, YYActBase cfg)
            {
                YYActTimeLimitExChangeActivity mYYActTimeLimitExChangeAct = cfg as YYActTimeLimitExChangeActivity;
                mMsgYYActCfg = mYYActTimeLimitExChangeAct.ActCfg;
                mMsgYYActGoodsExhangePlayerData = mYYActTimeLimitExChangeAct.mMsgYYActGoodsExhangePlayerDataa;
                mBaseUI = BaseUI;
                mEndTime = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(mMsgYYActCfg);
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node") != null)
                {
                    // An earlier activity panel in the "Node" slot is destroyed at once, as in the
                    // growth fund panel.
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                }
                NodePerNode = BaseUI.mUI2DBase.AddSubModule(mActUIItem, "Node");
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);
                // CreatItemCont reads mMsgYYActGoodsExchangeItem as it stands when called, so it
                // runs after ShowCondInList.
                ShowCondInList();
                CreatItemCont();
            }
            /// <summary>
            /// Rebuilds the exchange scroll list the same way as the growth fund list, but with a
            /// different offset and up to 5 pooled rows.
            /// </summary>
            public void CreatItemCont()
            {
                if (CommonUtils.GetGameObject(NodePerNode, mYYActTimeLimitExChangeScrollItem) != null)
                {
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(NodePerNode, mYYActTimeLimitExChangeScrollItem));
                }
                ScrollItem = mBaseUI.mUI2DBase.AddSubModule(mYYActTimeLimitExChangeScrollItem, mYYActTimeLimitExChangeScrollItem, "Node");
                ScrollItem.transform.localPosition = new Vector3(110, -87, 0);
                GameObject Wrap = CommonUtils.GetGameObject(ScrollItem, "Wrap");
                UIWrapContent mWrapContent = Wrap.GetComponent<UIWrapContent>();
                int itemCount = mMsgYYActGoodsExchangeItem.Count;
                // Scroll range runs from -(itemCount-1) to 0, as in the growth fund list. Up to 5
                // rows are pooled.
                mWrapContent.minIndex = itemCount > 1 ? (-itemCount + 1) : 1;
                mWrapContent.maxIndex = 0;
                // Sorted before the callback and rows are set up, so reported indexes match the
                // sorted order.
                SordCondList();
                mWrapContent.onInitializeItem = WrapCallBack;
                GameObject Mode = ResourceManager.LoadPrefabCareLocal(mYYActTimeLimitExChangeItem);
                int mShowPageNum = (itemCount > 5 ? 5 : itemCount);
                for (int i = 0; i < mShowPageNum; i++)
                {
                    GameObject row = GameObject.Instantiate(Mode) as GameObject;
                    CommonUtils.AddChild(Wrap, row);
                }
            }
            /// <summary>
            /// Maps a wrap position to a data index (realIndex -2 gives index 2), fills or hides
            /// the row, and records the row's index in mActID.
            /// </summary>
            void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
            {
                int Index = -realIndex;
                if (Index < mMsgYYActGoodsExchangeItem.Count)
                {
                    go.SetActive(true);
                    RefreshItem(go, Index);
                    int mLastIndex;
                    if (mActID.TryGetValue(go, out mLastIndex))
                    {
                        mActID[go] = Index;
                    }
                    else
                    {
                        mActID.Add(go, Index);
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            /// <summary>
            /// Shortens large counts. Values below 10000 print as they are. From 10000 up, the
            /// value is divided by 10000 and passed to a table format string, so 25000 passes 2.5
            /// and 9999 prints "9999".
            /// </summary>
            string EXNum(int num)
            {
                if (num < 10000)
                {
                    return num.ToString();
                }
                else
                {
                    return string.Format(StrTable.getStr(100809), num / 10000.0f);
                }
            }
            public void RefreshItem(GameObject go, int index)
            {
                MsgYYActGoodsExchangeItem mMsgYYActGoodsExchangeItem = this.mMsgYYActGoodsExchangeItem[index];
                // Shows remaining exchanges over the total. Example: times 3 with 1 used gives
                // "2/3".
                CommonUtils.GetComponent<UILabel>(go, mCanChangeTimes).text = string.Format("{0}/{1}", mMsgYYActGoodsExchangeItem.times - CurCondIsExTimes(mMsgYYActGoodsExchangeItem), mMsgYYActGoodsExchangeItem.times);
                CommonUtils.GetComponent<UILabel>(go, mCanGetName).text = mMsgYYActGoodsExchangeItem.target_name;
                // Only four cost slots exist; slots beyond goods_from's count are hidden, and
                // entries past the fourth are not shown.
                for (int i = 0; i < 4; i++)
                {
                    GameObject mTargetItem = CommonUtils.GetGameObject(go, string.Format(mNeedGoods, i));
                    if (i < mMsgYYActGoodsExchangeItem.goods_from.Count)
                    {
                        mTargetItem.SetActive(true);
                        AnyItemInfo mInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        // The item widget is filled with count -1. The slot's Num label is then
                        // overwritten with owned over needed.
                        mInfo.FillData((RewardLibrary.AnyItemType)mMsgYYActGoodsExchangeItem.goods_from[i].type, mMsgYYActGoodsExchangeItem.goods_from[i].name, -1);
                        AnyItemUI mAnyItemUI = new AnyItemUI(mBaseUI, mTargetItem, mInfo);
                        int ownedCount = CommonUtils.GetAnyNumByType((RewardLibrary.AnyItemType)mMsgYYActGoodsExchangeItem.goods_from[i].type, mMsgYYActGoodsExchangeItem.goods_from[i].name);
                        // Owned counts that cover the need are tinted green with an NGUI color
                        // tag, and others red. Example: 500 owned of 1000 needed shows "500/1000"
                        // with 500 in red.
                        if (ownedCount >= mMsgYYActGoodsExchangeItem.goods_from[i].count)
                        {
                            mTargetItem.transform.FindChild("Num").GetComponent<UILabel>().text = string.Format("[7dff01]{0}[-]/{1}", EXNum(ownedCount), EXNum(mMsgYYActGoodsExchangeItem.goods_from[i].count));
                        }
                        else
                        {
                            mTargetItem.transform.FindChild("Num").GetComponent<UILabel>().text = string.Format("[ff0000]{0}[-]/{1}", EXNum(ownedCount), EXNum(mMsgYYActGoodsExchangeItem.goods_from[i].count));
                        }

                    }
                    else
                    {
                        mTargetItem.SetActive(false);
                    }
                }
                // Two reward slots; extra slots are hidden. Rewards keep the widget's own number
                // text unless the count is above 10000.
                for (int j = 0; j < 2; j++)
                {
                    GameObject mTargetItem = CommonUtils.GetGameObject(go, string.Format(mCanGetGoods, j));
                    if (j < mMsgYYActGoodsExchangeItem.goods_to.Count)
                    {
                        mTargetItem.SetActive(true);
                        AnyItemInfo mInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        mInfo.FillData((RewardLibrary.AnyItemType)mMsgYYActGoodsExchangeItem.goods_to[j].type, mMsgYYActGoodsExchangeItem.goods_to[j].name, mMsgYYActGoodsExchangeItem.goods_to[j].count);
                        AnyItemUI mAnyItemUI = new AnyItemUI(mBaseUI, mTargetItem, mInfo);
                        // Strictly above 10000, so a count of exactly 10000 keeps the widget's own
                        // label, while 20000 is replaced by EXNum's shortened form.
                        if (mMsgYYActGoodsExchangeItem.goods_to[j].count > 10000)
                        {
                            mTargetItem.transform.FindChild("Num").GetComponent<UILabel>().text = EXNum(mMsgYYActGoodsExchangeItem.goods_to[j].count);
                        }
                    }
                    else
                    {
                        mTargetItem.SetActive(false);
                    }
                }
                // Button state: an entry with no exchanges left is greyed out with its own text.
                // Otherwise it is bright and clickable only when every cost item is held in full;
                // short entries are grey and left unbound.
                bool IsCanChange = IsCurActAllGoodsIsEnough(mMsgYYActGoodsExchangeItem);
                int mExTimes = CurCondIsExTimes(mMsgYYActGoodsExchangeItem);
                UISprite bg = CommonUtils.GetComponent<UISprite>(go, mBtn);
                UILabel mLabel = CommonUtils.GetComponent<UILabel>(go, mBtnLabel);
                if (mExTimes >= mMsgYYActGoodsExchangeItem.times)
                {
                    CommonUtils.NewGreyIcon(bg);
                    mLabel.text = StrTable.getStr(100810);
                }
                else
                {
                    if (IsCanChange == true)
                    {
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, CommonUtils.GetComponent<UISprite>(go, mBtn).gameObject, UIButtonDelayMgr.UIButtonType.SINGLE_3, new UIEventListener.VoidDelegate[] { GetButtonOkClick }, null, null, false);
                        CommonUtils.NewBrightIcon(bg);
                        mLabel.text = StrTable.getStr(100769);
                    }
                    else
                    {
                        CommonUtils.NewGreyIcon(bg);
                        mLabel.text = StrTable.getStr(100769);
                    }
                }
            }
            /// <summary>
            /// Sends an exchange request for the row's entry. The button's parent row gives the
            /// index through mActID.
            /// </summary>
            void GetButtonOkClick(GameObject go)
            {
                int Index = mActID[go.transform.parent.gameObject];
                int ID = mMsgYYActGoodsExchangeItem[Index].id;
                MsgYYActProto msgYYActProto = new MsgYYActProto();
                msgYYActProto.id = mMsgYYActCfg.actid;
                msgYYActProto.yy_act_goods_exchange = new MsgYYActGoodsExhangeOnProto();
                msgYYActProto.yy_act_goods_exchange.id = ID;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgYYActProto);
            }
            /// <summary>
            /// True when the player owns at least the required count of this one cost item, counted
            /// by type and name.
            /// </summary>
            bool IsCurCondNumEnough(MsgActGoodsCfg cfg)
            {
                int ownedCount = CommonUtils.GetAnyNumByType((RewardLibrary.AnyItemType)cfg.type, cfg.name);
                if (ownedCount < cfg.count)
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Returns false at the first cost item that falls short. An entry with no cost items
            /// counts as affordable.
            /// </summary>
            bool IsCurActAllGoodsIsEnough(MsgYYActGoodsExchangeItem info)
            {
                for (int i = 0; i < info.goods_from.Count; i++)
                {
                    if (IsCurCondNumEnough(info.goods_from[i]) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
