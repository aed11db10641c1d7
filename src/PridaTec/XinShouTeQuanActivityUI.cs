/*
 * Runs a novice-privilege activity panel that has two views: one for the charging period and one
 * for claiming daily prizes. One EventReceiver is created in Init and receives the server config
 * and player-info events. Both are cached in a persistent member that outlives the panel, and the
 * config handler derives a list of distinct charge thresholds from it. Open builds one row per
 * threshold and then calls RefreshUI, which shows the charging view with a countdown kept current
 * by Update, or the claiming view. Widgets and the end time for one opening live in a separate
 * member that Open creates and Close discards. The info handler reads mCfg, so the config event
 * has to arrive before the info event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// 新手特权活动UI类
    /// </summary>
    class XinShouTeQuanActivityUI : BaseUI
    {
        /// <summary>
        /// 每次打开UI需要重新设置的部分
        /// </summary>
        private class NonPersistenLogicMember
        {
            public GameObject mShouChongLabel;
            public GameObject mCiChongLabel;

            public GameObject mOneLingQuButtonObj;
            public GameObject mOneChargeButtonObj;
            public GameObject mOneYiLingQuObj;

            public GameObject mTwoLingQuButtonObj;
            public GameObject mTwoChargeButtonObj;
            public GameObject mTwoYiLingQuObj;

            public UILabel mChongZhiPriceLabel;
            public UILabel mLeiChongPriceLabel;
            public UILabel mTimeLabel;

            /// <summary>
            /// Set only by RefreshUI's charging view: account creation time plus cutoffhour hours.
            /// Update counts down to it.
            /// </summary>
            public DateTime mEndTime;
            /// <summary>
            /// Parent of the threshold rows built in Open. Its parent object must carry the
            /// UIScrollView that Open and Update reset.
            /// </summary>
            public UITable mUITable;
            /// <summary>
            /// Counts Update calls since this member was created in Open. The scroll view is reset
            /// during the first 20 calls.
            /// </summary>
            public int OpenTime;

            //整个活动的物品
            public List<NetProto.MsgYYActCondCfgItem> listActAwardItems = new List<NetProto.MsgYYActCondCfgItem>();

            /// <summary>
            /// Called by Close just before the whole member is dropped.
            /// </summary>
            public void Destory()
            {
                if (listActAwardItems.Count != 0)
                {
                    listActAwardItems.Clear();
                    listActAwardItems = null;
                }
            }
        }
        /// <summary>
        /// Created fresh by every Open and set to null by Close, so Update and RefreshUI can only
        /// use it while the panel is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created once in Init and kept across Close, so config and player data received while the
        /// panel is closed are still there at the next Open.
        /// </summary>
        public class PersistenLogicMember
        {
            //服务器下发的新手特权活动配置
            public NetProto.CCMsgActivityNovicePrivilegeCfg mCfg;
            /// <summary>
            /// Player progress. RefreshUI treats prizeday -1 as the charging view and any other
            /// value as the claiming view. The info handler treats 0 as the activity having ended.
            /// </summary>
            public NetProto.CCMsgActivityNovicePrivilegeInfo mInfo;
            /// <summary>
            /// Written by the info handler along with the main hall entry toggle.
            /// </summary>
            public bool isOpen = false;

            //每档充值金额对应的档级名称
            public Dictionary<int, string> mDangCi = new Dictionary<int, string>();

            /// <summary>
            /// Charge values from the day-sorted daily prizes, where only a run of consecutive
            /// equal values collapses into one entry. For example, days valued 60,60,300,300,680
            /// give [60,300,680].
            /// </summary>
            public List<int> mDangCiJinE = new List<int>();


        }
        public PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;

        #region BaseUI

        /// <summary>
        /// Prefab name, followed by child paths resolved relative to the panel's root object.
        /// </summary>
        string mUIName = "NewActXinShouTeQuan";
        string mClose = "Close";
        string mLingQuCiShu = "LingQuCiShu";
        string mGuiZe = "GuiZe/1/Label";
        string mShengYuTime = "Time/TimeLabel";
        string mChaKanPrize = "ChanKanPrize";
        string mTiShi = "TiShi";



        /// <summary>
        /// The Xia1 group is the charging view shown when prizeday is -1.
        /// </summary>
        string mCurChongZhi = "Xia1/Cur";
        string mAginChongZhi = "Xia1/Agin";
        string mChongZhi = "Xia1/ChongZhi";

        /// <summary>
        /// The Xia2 group is the claiming view. PriZe/1 and PriZe/2 are the two slots for the day's
        /// goods.
        /// </summary>
        string mCurPrize1 = "Xia2/PriZe/1";
        string mCurPrize2 = "Xia2/PriZe/2";
        string mCanGetZuanShi = "Xia2/Count";
        string mLingQuPrize = "Xia2/LingQu";

        string mTable = "Xia1/ScrollViewList/Table";
        string mItem = "XinShouTeQuan_Item";
        /// <summary>
        /// The prize event matters only while the panel is visible, so it is registered in Open and
        /// unregistered in Close.
        /// </summary>
        private void RegistNonPersistenEvent()
        {

            mEventReceiver.RegisterEvent(EEventName.YYACT_GETXINSHOUTEQUANPrize);

        }

        private void UnRegistNonPersistenEvent()
        {

            mEventReceiver.UnregisterEvent(EEventName.YYACT_GETXINSHOUTEQUANPrize);
        }
        /// <summary>
        /// Config and info are registered for the module's lifetime, from Init to UnInit, so they
        /// are cached even while the panel is closed.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.YYACT_GETXINSHOUTEQUANCFG);
            mEventReceiver.RegisterEvent(EEventName.YYACT_GETXINSHOUTEQUANINFO);

        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.YYACT_GETXINSHOUTEQUANCFG);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_GETXINSHOUTEQUANINFO);
        }

        /// <summary>
        /// Must run before any server event or Open, because OnEvent and Open use both the
        /// persistent member and the receiver created here.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);


            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Leaves the persistent data in place and only stops listening for it.
        /// </summary>
        public override void UnInit()
        {

            UnRegistPersistenEvent();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once if the panel is already open. Otherwise it creates the per-open state
        /// and the UI, then fills the panel from the cached config and info.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Must exist before any later step, since Close and Update dereference it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            // Close is bound before the data checks so the panel can still be dismissed when
            // config or info is missing. In that case Open returns with state open but without
            // update, refresh or prize event registration.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });


            mState = UIModulesState.open;

            if (mPersistenLogicMember.mCfg == null)
            {
                Debug.LogError("服务器没有下发配置下来,搞快找阿强");
                return;
            }
            if (mPersistenLogicMember.mInfo == null)
            {
                Debug.LogError("服务器没有下发玩家数据下来,搞快找阿强");
                return;
            }

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mChongZhi).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickCharge });
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mChaKanPrize).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickChaKanJiangLi });
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLingQuPrize).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickLingQu });
            // The rules text is formatted with the config's cutoff hour count.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGuiZe).text = string.Format(StrTable.getStr(101189), mPersistenLogicMember.mCfg.cutoffhour);
            mNonPersistenLogicMember.mTimeLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuTime);
            mNonPersistenLogicMember.mUITable = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mTable);
            // Vertical gap between threshold rows.
            mNonPersistenLogicMember.mUITable.padding.y = 5;
            GameObject mUIAsset = ResourceManager.loadImmediateCareLocal(mItem, typeof(GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;

            // One row per distinct threshold, in the order of mDangCiJinE.
            for (int i = 0; i < mPersistenLogicMember.mDangCiJinE.Count; i++)
            {
                GameObject gO = NGUITools.AddChild(mNonPersistenLogicMember.mUITable.gameObject, mUIAsset);
                // Names count down from 100 as three-digit strings: i=0 gives "100" and i=2 gives
                // "098".
                gO.name = (100-i).ToString("D3");
                gO.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101190), mPersistenLogicMember.mDangCiJinE[i]);
                int ticketCount = 0;
                // Sums the coin-ticket goods of every day whose required charge is at most this
                // row's threshold. For example, days 1 to 3 at 60 with 10 tickets each and day 4
                // at 300 with 20 tickets give x30 on row 60 and x50 on row 300.
                for(int j=0;j<mPersistenLogicMember.mCfg.daliyPrize.Count;j++)
                {
                    if (mPersistenLogicMember.mDangCiJinE[i] >= mPersistenLogicMember.mCfg.daliyPrize[j].chargevalue )
                    {
                        for(int k=0;k< mPersistenLogicMember.mCfg.daliyPrize[j].goodslist.Count;k++)
                        {
                            if (mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[k].goodstype == (int)NetProto.EHuoBiType.E_BIND_COIN)
                            {
                                // Goods are matched by type bound coin and by a name equal to the
                                // ticket item id written as a string.
                                if(mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[k].goodsname == ((int)RewardLibrary.EConstItemID.COIN_TICKET).ToString())
                                {
                                    ticketCount += mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[k].goodscount;
                                }
                            }
                        }
                    }
                }
                gO.transform.FindChild("Count").GetComponent<UILabel>().text = "x"+ticketCount;
            }
            // Brings the list back to its start after the rows have been added.
            mNonPersistenLogicMember.mUITable.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();

            //使scl重新计算下 下拉重排 
            mNonPersistenLogicMember.mUITable.gameObject.transform.parent.GetComponent<UIScrollView>().UpdatePosition();

            // Update starts running from here, and it needs mTimeLabel and mUITable, which were
            // assigned above.
            RegistUpdate();

            // RefreshUI runs before the prize event is registered, then OpenPost completes the
            // open.
            RefreshUI();
            RegistNonPersistenEvent();

            OpenPost();

        }
        //刷新UI
        public void RefreshUI()
        {
            // Reads mInfo and mCfg without null checks. Open reaches here only after checking
            // both, and the info handler calls it only while the panel is open.
            if(mPersistenLogicMember.mInfo.prizeday == -1)
            {
                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, "Xia1").gameObject.SetActive(true);
                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, "Xia2").gameObject.SetActive(false);
                // The deadline is account creation plus cutoffhour hours. For example, creation at
                // 10:00 with cutoffhour 72 ends three days later at 10:00.
                DateTime crtTime = PlayState.mainPlayer.Attribute.mAccountCreateTime;
                TimeSpan support = new TimeSpan(0, mPersistenLogicMember.mCfg.cutoffhour, 0, 0);
                DateTime newTime = crtTime.Add(support);
                mNonPersistenLogicMember.mEndTime = newTime;


                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mShengYuTime).parent.gameObject.SetActive(true);
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiShi).text = StrTable.getStr(101191);
                // Counts every daily prize already reached by the player's total charge. That
                // count is the number of days the player will be able to claim.
                int claimableDays = 0;
                for (int j = 0; j < mPersistenLogicMember.mCfg.daliyPrize.Count; j++)
                {
                    if (mPersistenLogicMember.mCfg.daliyPrize[j].chargevalue <= mPersistenLogicMember.mInfo.totalchargedvalue)
                    {
                        claimableDays += 1;
                    }
                }
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLingQuCiShu).text = string.Format(StrTable.getStr(101192), claimableDays);
                // The total charge is shown divided by 10.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCurChongZhi).text = string.Format(StrTable.getStr(101193), mPersistenLogicMember.mInfo.totalchargedvalue / 10);
                // Takes the first threshold, in list order, that exceeds the total and shows the
                // amount still missing. For example, a total of 100 with [60,300,680] picks 300
                // and shows 200. It stays -1 once no threshold is larger, and then the alternate
                // message is shown.
                int chaE = -1;
                for (int i = 0; i < mPersistenLogicMember.mDangCiJinE.Count; i++)
                {
                    if (mPersistenLogicMember.mInfo.totalchargedvalue < mPersistenLogicMember.mDangCiJinE[i])
                    {
                        chaE = mPersistenLogicMember.mDangCiJinE[i];
                        break;
                    }
                }
                if(chaE != -1)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAginChongZhi).text = string.Format(StrTable.getStr(101194)
                                 , chaE - mPersistenLogicMember.mInfo.totalchargedvalue);
                }
                else
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAginChongZhi).text = string.Format(StrTable.getStr(101195)
                                 , "");
                }
               

            }
            else
            {
                // Claiming view: the claim button text switches depending on whether today's prize
                // has already been taken.
                if (mPersistenLogicMember.mInfo.todayHasPrized)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mLingQuPrize).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100243);
                }
                else
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mLingQuPrize).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100242);
                }
               
                
                
                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, "Xia2").gameObject.SetActive(true);
                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, "Xia1").gameObject.SetActive(false);

                // The countdown's parent is hidden, and Update also stops writing to it because
                // prizeday is not -1.
                mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mShengYuTime).parent.gameObject.SetActive(false);
                // Tier number is the position (from 1) of the last threshold the total reaches,
                // and it stays 1 if none is reached. For example, a total of 350 with [60,300,680]
                // gives 2.
                int dangCi = 1;
                for(int i=0;i<mPersistenLogicMember.mDangCiJinE.Count;i++)
                {
                    if(mPersistenLogicMember.mInfo.totalchargedvalue >= mPersistenLogicMember.mDangCiJinE[i])
                    {
                        dangCi = i+1;
                    }
                }
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiShi).text = string.Format(StrTable.getStr(101196),dangCi);
                // Coin tickets summed over every daily prize whose required charge the player's
                // total has reached.
                int total = 0;
                for(int j=0;j<mPersistenLogicMember.mCfg.daliyPrize.Count;j++)
                {
                    for(int i=0;i< mPersistenLogicMember.mCfg.daliyPrize[j].goodslist.Count;i++)
                    {
                        if(mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[i].goodstype == (int)NetProto.EHuoBiType.E_BIND_COIN)
                        {
                            if(mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[i].goodsname == ((int)RewardLibrary.EConstItemID.COIN_TICKET).ToString()&& mPersistenLogicMember.mCfg.daliyPrize[j].chargevalue <= mPersistenLogicMember.mInfo.totalchargedvalue)
                            {
                                total += mPersistenLogicMember.mCfg.daliyPrize[j].goodslist[i].goodscount;
                            }
                        }
                    }
                }

                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCanGetZuanShi).text = "x"+total;


                // Looks for the daily prize whose day equals the current prizeday. If several
                // match, the last one wins.
                NetProto.CCMsgNovicePrivilegeDaliyPrize item = null;
                for(int i=0;i< mPersistenLogicMember.mCfg.daliyPrize.Count;i++)
                {
                    if (mPersistenLogicMember.mCfg.daliyPrize[i].day == mPersistenLogicMember.mInfo.prizeday)
                    {
                        item = mPersistenLogicMember.mCfg.daliyPrize[i];
                    }
                }
                if(item!=null)
                {
                    // With one good, slot 1 is centred at x 0 and slot 2 is hidden. With two
                    // goods, slot 1 moves to x -59 and slot 2 is shown. Any other count leaves the
                    // slots as they were.
                    if (item.goodslist.Count == 1)
                    {
                        AnyItemInfo prizeInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        prizeInfo.FillData((RewardLibrary.AnyItemType)item.goodslist[0].goodstype, item.goodslist[0].goodsname, item.goodslist[0].goodscount);
                        // Clearing mName before building the AnyItemUI; the same is done for each
                        // prize slot below.
                        prizeInfo.mName = null;
                        new AnyItemUI(this, mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize1).gameObject, prizeInfo);
                        mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize1).localPosition = new Vector3(0f, 67.7f, 0f);
                        mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize2).gameObject.SetActive(false);
                    }
                    if (item.goodslist.Count == 2)
                    {
                        AnyItemInfo firstPrizeInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        firstPrizeInfo.FillData((RewardLibrary.AnyItemType)item.goodslist[0].goodstype, item.goodslist[0].goodsname, item.goodslist[0].goodscount);
                        firstPrizeInfo.mName = null;
                        new AnyItemUI(this, mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize1).gameObject, firstPrizeInfo);

                        AnyItemInfo secondPrizeInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                        secondPrizeInfo.FillData((RewardLibrary.AnyItemType)item.goodslist[1].goodstype, item.goodslist[1].goodsname, item.goodslist[1].goodscount);
                        secondPrizeInfo.mName = null;
                        new AnyItemUI(this, mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize2).gameObject, secondPrizeInfo);
                        mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize1).localPosition = new Vector3(-59f, 67.7f, 0f);
                        mUI2DBase.GetComponent<Transform>(mUI2DBase.GameObject.transform, mCurPrize2).gameObject.SetActive(true);

                    }
                }
                else
                {
                    Debug.LogError("服务器没有下发玩家数据下来,搞快找阿强");
                }
                // Remaining claims equal the qualifying days minus prizeday, plus one if today is
                // not yet claimed. For example, 5 qualifying days at prizeday 3 give 3 when
                // unclaimed and 2 when claimed. A prizeday of 0 forces the result to 0.
                int yibiaoshi = 0;
     
                for (int j = 0; j < mPersistenLogicMember.mCfg.daliyPrize.Count; j++)
                {
                    if (mPersistenLogicMember.mCfg.daliyPrize[j].chargevalue <= mPersistenLogicMember.mInfo.totalchargedvalue)
                    {
                        yibiaoshi += 1;
                    }
                }
                int keling = 1;
              
                keling = yibiaoshi - mPersistenLogicMember.mInfo.prizeday + (mPersistenLogicMember.mInfo.todayHasPrized == true ? 0 : 1);
                if(mPersistenLogicMember.mInfo.prizeday == 0)
                {
                    keling = 0;
                }
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLingQuCiShu).text = string.Format(StrTable.getStr(101197), keling);
                
            }

        }

        /// <summary>
        /// Acts only while open. It undoes the per-open registrations and state, destroys the UI
        /// and reports the close, while the persistent events and data stay.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Handles the events registered above and returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.YYACT_GETXINSHOUTEQUANCFG:
                    {
                        mPersistenLogicMember.mCfg = null;
                        NetProto.CCMsgActivityNovicePrivilegeCfg info = evt.GetParam("info") as NetProto.CCMsgActivityNovicePrivilegeCfg;

                        mPersistenLogicMember.mCfg = info;

                        // Sorts daily prizes by day ascending, so the threshold list and the
                        // per-day lookups follow day order.
                        mPersistenLogicMember.mCfg.daliyPrize.Sort(delegate (NetProto.CCMsgNovicePrivilegeDaliyPrize a, NetProto.CCMsgNovicePrivilegeDaliyPrize b)
                        {
                            if (a.day > b.day)
                                return 1;
                            else if (a.day == b.day)
                                return 0;
                            else if (a.day < b.day)
                                return -1;
                            return 0;
                        });

                        mPersistenLogicMember.mDangCi.Clear();
                        mPersistenLogicMember.mDangCiJinE.Clear();
                        // -1 serves as the starting value, so day one's charge value always starts
                        // tier 1. Each change of value from the previous day adds the next tier,
                        // and mDangCi maps that value to a name formatted with the tier number.
                        int lastChargeValue = -1;
                        int dangci = 0;
                        for (int i=0;i <mPersistenLogicMember.mCfg.daliyPrize.Count;i++)
                        {
                            if (mPersistenLogicMember.mCfg.daliyPrize[i].chargevalue != lastChargeValue)
                            {
                                lastChargeValue = mPersistenLogicMember.mCfg.daliyPrize[i].chargevalue;
                                dangci += 1;
                                mPersistenLogicMember.mDangCi[mPersistenLogicMember.mCfg.daliyPrize[i].chargevalue] = string.Format(StrTable.getStr(101198), dangci);
                                mPersistenLogicMember.mDangCiJinE.Add(mPersistenLogicMember.mCfg.daliyPrize[i].chargevalue);
                            }
                        }

                    }
                    break;
                case EEventName.YYACT_GETXINSHOUTEQUANINFO:
                    {
                        // Uses mCfg.daliyPrize, so the config event must already have been
                        // handled. The hall entry is switched on only when daily prizes exist and
                        // prizeday is not 0, and switched off in every other case.
                        mPersistenLogicMember.mInfo = null;
                        NetProto.CCMsgActivityNovicePrivilegeInfo info = evt.GetParam("info") as NetProto.CCMsgActivityNovicePrivilegeInfo;

                        mPersistenLogicMember.mInfo = info;

                        if (mPersistenLogicMember.mCfg.daliyPrize != null)
                        {
                            if (mPersistenLogicMember.mCfg.daliyPrize.Count > 0)
                            {
                                //活动未结束
                                if (mPersistenLogicMember.mInfo.prizeday != 0)
                                {

                                    mPersistenLogicMember.isOpen = true;
                                    NewDaTingMainUISystem newUIModules = NewUIModulesManager.GetSingleton().GetUIModules<NewDaTingMainUISystem>();
                                    newUIModules.OpenXinShouTeQuan(true);

                                }
                                else
                                {
                                    mPersistenLogicMember.isOpen = false;
                                    NewDaTingMainUISystem newUIModules = NewUIModulesManager.GetSingleton().GetUIModules<NewDaTingMainUISystem>();
                                    //活动结束
                                    newUIModules.OpenXinShouTeQuan(false);
                                }
                                // A visible panel is refreshed at once, and a closed one picks up
                                // the new info at the next Open.
                                if (mState == UIModulesState.open)
                                {
                                    RefreshUI();
                                }
                            }
                            else
                            {
                                mPersistenLogicMember.isOpen = false;
                                NewDaTingMainUISystem newUIModules = NewUIModulesManager.GetSingleton().GetUIModules<NewDaTingMainUISystem>();
                                newUIModules.OpenXinShouTeQuan(false);
                            }
                        }
                        else
                        {
                            mPersistenLogicMember.isOpen = false;
                            NewDaTingMainUISystem newUIModules = NewUIModulesManager.GetSingleton().GetUIModules<NewDaTingMainUISystem>();
                            newUIModules.OpenXinShouTeQuan(false);
                        }

                    }
                    break;
                case EEventName.YYACT_GETXINSHOUTEQUANPrize:
                    {
                        // Used only while the panel is open and the payload is present. Each award
                        // becomes a prize entry, and the entries are shown together in one prize
                        // dialog.
                        NetProto.MsgYYActAwards awards = evt.GetParam("info") as NetProto.MsgYYActAwards;
                        if (mState == UIModulesState.open)
                        {
                            if (awards != null)
                            {
                                List<PrizeDialog.PrizeItemInfo> tList = new List<PrizeDialog.PrizeItemInfo>();
                                for (int i = 0; i < awards.award_list.Count; ++i)
                                {
                                    var item = new PrizeDialog.PrizeItemInfo();
                                    item.mType = (RewardLibrary.AnyItemType)awards.award_list[i].type;
                                    item.mNum = awards.award_list[i].count;
                                    item.mID = awards.award_list[i].name;
                                    tList.Add(item);
                                }
                                NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(tList);
                            }
                            
                        }
                    }
                    break;
                case EEventName.EN_FIRST_CHARGE_GET_REWARD:
                    {
                        int state = (int)evt.GetParam("id");
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs between RegistUpdate in Open and UnRegistUpdate in Close, while the per-open member
        /// exists.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.OpenTime += 1;
            if (mNonPersistenLogicMember.OpenTime <= 20)
            {
                mNonPersistenLogicMember.mUITable.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();

            }

            // The countdown is written only in the charging view.
            if(mPersistenLogicMember.mCfg != null && mPersistenLogicMember.mInfo.prizeday == -1)
            {
                TimeSpan wan = mNonPersistenLogicMember.mEndTime - CommonUtils.TimeNow;

                // Hours include whole days, so 2 days 3 h 5 m 9 s is shown as "51:05:09". Each
                // part is padded to at least two digits.
                mNonPersistenLogicMember.mTimeLabel.text = (wan.Days * 24 + wan.Hours).ToString().PadLeft(2,'0') + ":" + wan.Minutes.ToString().PadLeft(2, '0') + ":" + wan.Seconds.ToString().PadLeft(2, '0');
            }
           
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Opens the VIP module, where charging happens.
        /// </summary>
        private void OnClickCharge(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
        }

        /// <summary>
        /// Opens the separate module that lists the activity prizes.
        /// </summary>
        private void OnClickChaKanJiangLi(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<XinShouTeQuanPrizeUI>().Open();
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="go"></param>
        private void OnClickLingQu(GameObject go)
        {
            // If today's prize was already taken, only a short prompt is posted. Otherwise a prize
            // request with no body is sent, and the server's reply is handled by the prize event
            // case.
            if (mPersistenLogicMember.mInfo.todayHasPrized)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101199));
                EventManager.GetSingleton().PostEvent(evt);
            }
            else
            {
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgNovicePrivilege_GetPrize, null, ENetSession.ENS_C2S);
            }

        }
       

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGetReward(GameObject go)
        {
            // Sends a YY activity request whose id and nested first-charge id are both 1.
            NetProto.MsgYYActProto proto = new NetProto.MsgYYActProto();
            proto.id = 1;
            proto.yy_act_first_charge = new NetProto.MsgYYCondActOnProto();
            proto.yy_act_first_charge.id = 1;
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, proto, ENetSession.ENS_C2S);
        }
        #endregion
    }
}
