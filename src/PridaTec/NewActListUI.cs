/*
 * Runs a scrolling list of activities with a detail panel for the selected one. Open takes each
 * server activity flagged for the list that has begun and not ended, adds client-built pseudo
 * entries (stamina claim, VIP gift, and a share entry when the player flag allows it), sorts them
 * by SortID from high to low and binds them to a recycling wrap list that holds at most 8 item
 * objects. Clicking an item moves the highlight and calls OpenRightActInfo, which keeps one panel
 * object alive for the chosen activity. All per-open state lives in mNonPersistenLogicMember,
 * which Open creates and Close destroys. Open also registers the screen's events through the
 * receiver that Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;
using System.Linq;

namespace PridaTec
{
    public partial class NewActListUI : BaseUI
    {
        /// <summary>
        /// Client-side ids for pseudo activities. OpenRightActInfo and GetYYACTIcon match on these,
        /// and the list lookup takes the first entry with a given actid, so a server activity with
        /// the same id would shadow or be shadowed by the pseudo entry.
        /// </summary>
        private const int YYACT_TILI_ACTID = 100000;
        private const int YYACT_VIPGIFT_ACTID = 100001;
        private const int YYACT_FBGUANZHU_ACTID = 100002;
        private const int YYACT_FBSHARANDDIS_ACTID = 100003;
        /// <summary>
        /// Exists only between Open and Close and is null otherwise. It holds the sorted list, the
        /// selection, the item-to-row map and the single live panel.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init; nothing else in this class reads it.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Built in Init with OnEvent as its callback. Both the register and unregister methods go
        /// through it, so it must exist before Open runs.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Registers 17 events for the open screen. It runs at the end of Open, after the list and
        /// the first panel exist. Any event added here must also be removed in
        /// UnRegistNonPersistenEvent, or it stays registered after Close.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.YYACT_CONTINUERECHARGE);
            mEventReceiver.RegisterEvent(EEventName.YYACT_MEIRIDANBICHONGZHI);
            mEventReceiver.RegisterEvent(EEventName.YYACT_XIANSHIZHEKOU);
            mEventReceiver.RegisterEvent(EEventName.YYACT_CHAOZHILIBAO);
            mEventReceiver.RegisterEvent(EEventName.YYACT_GROWTHFUNBUYORGETSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.YYACT_SPECIALRECHARGESUS);
            mEventReceiver.RegisterEvent(EEventName.YYACT_SPECIALRECHARGEFINISHMIS);
            mEventReceiver.RegisterEvent(EEventName.YYACT_SPECIALRECHARGECond);
            mEventReceiver.RegisterEvent(EEventName.YYACT_GOODSEXCHANGESUCCSS);
            mEventReceiver.RegisterEvent(EEventName.EN_GET_TILI_MSG);
            mEventReceiver.RegisterEvent(EEventName.EN_GET_TILI_REFRESH);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_GETVIPGIFTSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.YYACT_ALLLISTACTIVITYREDPOINT);
        }

        /// <summary>
        /// Removes the same 17 events that RegistNonPersistenEvent adds. The order differs, but
        /// each event is removed by name, so the order has no effect.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.YYACT_ALLLISTACTIVITYREDPOINT);
            mEventReceiver.UnregisterEvent(EEventName.EN_GETVIPGIFTSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REALRMB_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_RMB_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_GOODSEXCHANGESUCCSS);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_CONTINUERECHARGE);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_MEIRIDANBICHONGZHI);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_XIANSHIZHEKOU);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_CHAOZHILIBAO);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_GROWTHFUNBUYORGETSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_SPECIALRECHARGESUS);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_SPECIALRECHARGEFINISHMIS);
            mEventReceiver.UnregisterEvent(EEventName.YYACT_SPECIALRECHARGECond);
            mEventReceiver.UnregisterEvent(EEventName.EN_GET_TILI_MSG);
            mEventReceiver.UnregisterEvent(EEventName.EN_GET_TILI_REFRESH);
        }

        /// <summary>
        /// Called from Init but registers nothing, so every event this screen handles is tied to
        /// the open period.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        /// <summary>
        /// Counterpart of RegistPersistenEvent, called from UnInit; it also does nothing.
        /// </summary>
        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// The receiver is created before RegistPersistenEvent, which would need it. Setting the
        /// state to init lets Open's guard pass on the first call.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver. Open after UnInit with no new Init would reach
        /// RegistNonPersistenEvent with a null receiver.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the whole screen. The steps follow a fixed order: create the state, create the
        /// UI, collect and sort the entries, size the wrap, open the first panel, and only then
        /// register events.
        /// </summary>
        public void Open()
        {
            // A second Open while already open does nothing, so the state and UI are not built
            // twice.
            if (mState == UIModulesState.open)
                return;
            // Fresh state on each open, so the previous list, selection and panel from an earlier
            // open are not reused.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // The top bar sends its back button to ExistOnClick and shows a title plus four
            // currency counters while this screen is up.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100787), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_TILI, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });
            // Hides every other 2D UI except this one and the top bar. Close undoes this with
            // RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase, Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase });
            mUI2DBase.Show();
            mState = UIModulesState.open;
            // Paired with UnRegistUpdate in Close.
            RegistUpdate();
            for (int i = 0; i < Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg.Count; i++)//后端的真实活动
            {
                MsgYYActCfg actCfg = Singleton<ActivityManager>.GetSingleton().m_lisYYActCfg[i];
                // An activity enters the list only when all three hold: flagged InActList, begun,
                // and not yet ended.
                if (actCfg.InActList && Singleton<ActivityManager>.GetSingleton().IsBeginThisActivity(actCfg) && (!Singleton<ActivityManager>.GetSingleton().IsEndThisActivity(actCfg)))
                {
                    mNonPersistenLogicMember.ActId.Add(actCfg);
                }
            }
            //每天登陆领取体力
            MsgYYActCfg mYYActTiLiGet = new MsgYYActCfg();
            mYYActTiLiGet.name = StrTable.getStr(100788);
            // 20000 sits above the VIP entry (19999) and the share entry (19997), so stamina comes
            // first among the pseudo entries. Server activities with a higher SortID still come
            // before it.
            mYYActTiLiGet.SortID = 20000;
            mYYActTiLiGet.actid = YYACT_TILI_ACTID;
            mYYActTiLiGet.acttype = 0;//表示假的活动
            mYYActTiLiGet.BiaoQian = "BQ_5";
            // The pseudo entries are added after the server entries but before sorting, so their
            // place in the list depends only on SortID.
            mNonPersistenLogicMember.ActId.Add(mYYActTiLiGet);
            //VIP礼包活动
            mNonPersistenLogicMember.ActId.Add(ActVipGiftInfo());
            // The share entry is only listed when this player attribute is set.
            if (PlayState.mainPlayer.Attribute.IsOpenFaceBookShareAct)
            {
                mNonPersistenLogicMember.ActId.Add(ActFBSharAndDisInfo());
            }
            // Sorts from high to low by subtracting SortIDs. For a1 = 19999 and a2 = 20000 the
            // result is 1, so 20000 comes first. List.Sort is not stable, so entries with equal
            // SortID may land in any order.
            mNonPersistenLogicMember.ActId.Sort((a1, a2) => { return a2.SortID - a1.SortID; });
            if (mNonPersistenLogicMember.ActId.Count < 1)
            {
                Debug.Log("当前活动列表活动个数：" + mNonPersistenLogicMember.ActId.Count);
                return;
            }
            // The first sorted entry starts out selected. mXuanZhongIndex holds an actid, not a
            // list index.
            mNonPersistenLogicMember.mXuanZhongIndex = mNonPersistenLogicMember.ActId[0].actid;
            mNonPersistenLogicMember.ActCount = mNonPersistenLogicMember.ActId.Count;
            mNonPersistenLogicMember.itemCountEveryLine = 1;
            // Row count is the ceiling of entries divided by items per row. For example, 5 entries
            // with 1 per row give (5-1)/1+1 = 5 rows; with 2 per row they would give 4/2+1 = 3.
            int actmaxindex = (mNonPersistenLogicMember.ActCount - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;
            GameObject wrapObject = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScrollWrap).gameObject;
            mNonPersistenLogicMember.wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mScrollWrap);
            // The wrap's rows run toward negative indices, and WrapCallBack negates realIndex to
            // get the list index. With 5 rows, minIndex is -4 and maxIndex is 0, so realIndex 0
            // through -4 maps to ActId[0] through ActId[4]. A single row uses the range 0 to 1
            // instead.
            if (actmaxindex == 1)
            {
                mNonPersistenLogicMember.wrap.minIndex = 0; mNonPersistenLogicMember.wrap.maxIndex = 1;
            }
            else
            {
                mNonPersistenLogicMember.wrap.minIndex = -actmaxindex + 1; mNonPersistenLogicMember.wrap.maxIndex = 0;
            }
            mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;
            // The item template is loaded once, and every row object is a clone of it.
            GameObject mActItemOne = ResourceManager.LoadPrefabCareLocal(mNewActListActItem);
            //init all
            int createCount = actmaxindex > 8 ? 8 : actmaxindex;
            for (int i = 0; i < createCount; i++)
            {
                GameObject actItem = (GameObject)GameObject.Instantiate(mActItemOne);
                CommonUtils.AddChild(wrapObject, actItem);
                // Each clone shares ActItemOnClick, which uses mItemRealIndex to find which row
                // the clicked object is showing.
                UIEventListener.Get(actItem).onClick = ActItemOnClick;
            }
            // Opens the panel for the initial selection before events are registered.
            OpenRightActInfo(mNonPersistenLogicMember.mXuanZhongIndex);
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Returns a new VIP gift pseudo entry on each call. Its actid routes it to the
        /// YYActVIPGift panel and the HD_TB7 icon.
        /// </summary>
        private MsgYYActCfg ActVipGiftInfo()
        {
            MsgYYActCfg mYYActVIPGift = new MsgYYActCfg();
            mYYActVIPGift.name = StrTable.getStr(100789);
            mYYActVIPGift.SortID = 19999;
            mYYActVIPGift.actid = YYACT_VIPGIFT_ACTID;
            mYYActVIPGift.acttype = 0;//表示假的活动
            mYYActVIPGift.BiaoQian = "BQ_5";
            return mYYActVIPGift;
        }

        /// <summary>
        /// Builds a pseudo entry with SortID 19998 and ribbon BQ_3, the same layout as the other
        /// pseudo-entry builders.
        /// </summary>
        private MsgYYActCfg ActFBguanzhuInfo()
        {
            MsgYYActCfg mYYActFBGuanZhu = new MsgYYActCfg();
            mYYActFBGuanZhu.name = StrTable.getStr(101405);
            mYYActFBGuanZhu.SortID = 19998;
            mYYActFBGuanZhu.actid = YYACT_FBGUANZHU_ACTID;
            mYYActFBGuanZhu.acttype = 0;
            mYYActFBGuanZhu.BiaoQian = "BQ_3";
            return mYYActFBGuanZhu;
        }

        /// <summary>
        /// Builds the share pseudo entry. Its actid selects the YYActSharAndDis panel, which is
        /// created without a server config.
        /// </summary>
        private MsgYYActCfg ActFBSharAndDisInfo()
        {
            MsgYYActCfg mYYActSharAndDis = new MsgYYActCfg();
            mYYActSharAndDis.name = StrTable.getStr(101406);
            mYYActSharAndDis.SortID = 19997;
            mYYActSharAndDis.actid = YYACT_FBSHARANDDIS_ACTID;
            mYYActSharAndDis.acttype = 0;
            mYYActSharAndDis.BiaoQian = "BQ_3";
            return mYYActSharAndDis;
        }

        /// <summary>
        /// Nulls the panel fields of the six server activity kinds except the one matching type.
        /// The stamina, VIP, multi-drop, value-pack and the two pseudo-activity panels are left
        /// untouched.
        /// </summary>
        private void SetNullForItem(msg_php.YYActivityType type)
        {
            if (type != msg_php.YYActivityType.YYACT_CHARGE_VALUE)
                mNonPersistenLogicMember.mDanBiChongZhi = null;
            if (type != msg_php.YYActivityType.YYACT_ContinuousRecharge)
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
            if (type != msg_php.YYActivityType.YYACT_GROWTH_FUND)
                mNonPersistenLogicMember.mYYActGrowthFun = null;
            if (type != msg_php.YYActivityType.YYACT_TimeOff)
                mNonPersistenLogicMember.mXianShiZheKou = null;
            if (type != msg_php.YYActivityType.YYACT_SPECIAL_COND)
                mNonPersistenLogicMember.mSpecialRecharge = null;
            if (type != msg_php.YYActivityType.YYACT_GOODS_EXCHANGE)
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
        }

        /// <summary>
        /// Finds the first list entry with this actid, then picks a panel by which config section
        /// is non-null. The sections are checked in a fixed order (ContinuousRecharge, cond,
        /// multi-drop, time-off shop, buy-goods, growth fund, special cond, goods exchange), and
        /// the first match wins. Pseudo entries are matched by actid only after every section check
        /// fails. Server-backed panels receive ActivityManager.AllYYActCfg[actid]. The first ten
        /// branches null all eleven other panel fields and set ActType. The acttype 22 and share
        /// branches leave mYYActVIPGift and ActType as they were. If nothing matches, no field
        /// changes except NowOpenActID.
        /// </summary>
        private void OpenRightActInfo(int Actid)
        {
            MsgYYActCfg tempcfg = null;
            for (int i = 0; i < mNonPersistenLogicMember.ActId.Count; i++)
            {
                if (mNonPersistenLogicMember.ActId[i].actid == Actid)
                {
                    tempcfg = mNonPersistenLogicMember.ActId[i];
                    break;
                }
            }
            // Set before any branch runs, so it records the requested id even when no entry or
            // panel matched.
            mNonPersistenLogicMember.NowOpenActID = Actid;
            // Continuous recharge is checked first, so a config that also carries a cond section
            // still opens as continuous recharge.
            if (tempcfg != null && tempcfg.ContinuousRecharge != null)
            {
                mNonPersistenLogicMember.mMsgContinuousRecharge = new ContinuousRecharge(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_ContinuousRecharge;
            }
            else if (tempcfg != null && tempcfg.yy_act_cond_cfg != null)
            {
                mNonPersistenLogicMember.mDanBiChongZhi = new DanBiChongZhi(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_CHARGE_VALUE;
            }
            else if (tempcfg != null && tempcfg.yy_act_multi_drop != null)
            {
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = new DuoBeiDiaoLuo(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_DOUBLE_DROP;
            }
            else if (tempcfg != null && tempcfg.yy_act_timeoffshop != null)
            {
                mNonPersistenLogicMember.mXianShiZheKou = new XianShiZheKou(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_TimeOff;
            }
            else if (tempcfg != null && tempcfg.yy_act_buy_goods != null)
            {
                mNonPersistenLogicMember.mChaoZhiLiBao = new ChaoZhiLiBao(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_BuyGoods;
            }
            else if (tempcfg != null && tempcfg.yy_act_growth_fund != null)
            {
                mNonPersistenLogicMember.mYYActGrowthFun = new YYActGrowthFun(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_GROWTH_FUND;
            }
            else if (tempcfg != null && tempcfg.yy_act_special_cond_cfg != null)
            {
                mNonPersistenLogicMember.mSpecialRecharge = new SpecialRecharge(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_SPECIAL_COND;
            }
            else if (tempcfg != null && tempcfg.yy_act_goods_exchange != null)
            {
                mNonPersistenLogicMember.mYYActTimeLimitExChange = new YYActTimeLimitExChange(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_GOODS_EXCHANGE;
            }
            else if (tempcfg != null && tempcfg.actid == YYACT_TILI_ACTID)
            {
                mNonPersistenLogicMember.mYYActTiLiGet = new YYActTiLiGet(this);
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mYYActVIPGift = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_NONE;
            }
            else if (tempcfg != null && tempcfg.actid == YYACT_VIPGIFT_ACTID)
            {
                mNonPersistenLogicMember.mYYActVIPGift = new YYActVIPGift(this);
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
                mNonPersistenLogicMember.ActType = msg_php.YYActivityType.YYACT_NONE;
            }
            else if (tempcfg != null && tempcfg.acttype == 22)
            {
                mNonPersistenLogicMember.mYYActFBGuanZhu = new YYActFBGuanZhu(this, Singleton<ActivityManager>.GetSingleton().AllYYActCfg[tempcfg.actid]);
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActSharAndDis = null;
            }
            else if (tempcfg != null && tempcfg.actid == YYACT_FBSHARANDDIS_ACTID)
            {
                mNonPersistenLogicMember.mYYActSharAndDis = new YYActSharAndDis(this);
                mNonPersistenLogicMember.mYYActTiLiGet = null;
                mNonPersistenLogicMember.mYYActTimeLimitExChange = null;
                mNonPersistenLogicMember.mMsgContinuousRecharge = null;
                mNonPersistenLogicMember.mDanBiChongZhi = null;
                mNonPersistenLogicMember.mXianShiZheKou = null;
                mNonPersistenLogicMember.mYYActGrowthFun = null;
                mNonPersistenLogicMember.mSpecialRecharge = null;
                mNonPersistenLogicMember.mDuoBeiDiaoLuo = null;
                mNonPersistenLogicMember.mChaoZhiLiBao = null;
                mNonPersistenLogicMember.mYYActFBGuanZhu = null;
            }
        }

        /// <summary>
        /// Called by the wrap each time it places an item object at a row. realIndex is zero or
        /// negative here, so negating it gives the list index. For example, realIndex -3 shows
        /// ActId[3]. Objects past the end of the list are hidden, not removed. Nothing happens
        /// unless the screen is open.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                // The map is rewritten on every placement, so for each recycled object it always
                // holds the row that object currently shows. Click handling depends on this.
                mNonPersistenLogicMember.mItemRealIndex[go] = -realIndex;
                int i = -realIndex;
                if (i < mNonPersistenLogicMember.ActId.Count)
                {
                    go.SetActive(true);
                    RefreshActTips(go, mNonPersistenLogicMember.ActId[i]);
                }
                else
                    go.SetActive(false);
            }
        }

        /// <summary>
        /// Restyles a row from its config. The highlight compares actid against the selection, so a
        /// row that scrolls back into view gets the right sprite again.
        /// </summary>
        private void RefreshActTips(GameObject go, MsgYYActCfg cfg)
        {
            if (cfg.actid == mNonPersistenLogicMember.mXuanZhongIndex)
                go.GetComponent<UISprite>().spriteName = mXuanZhongSprName;
            else
                go.GetComponent<UISprite>().spriteName = mUnXuanZhong;
            CommonUtils.GetComponent<UILabel>(go, mActName).text = cfg.name;
            UISprite icon = CommonUtils.GetComponent<UISprite>(go, mIcon);
            string spriteName = GetYYACTIcon(cfg.acttype, cfg.actid);
            // HD_TB8 comes from the JiChuTuBiao6 atlas and every other icon from JiChuTuBiao5.
            CommonUtils.SetIcon(icon, spriteName == "HD_TB8" ? "JiChuTuBiao6" : "JiChuTuBiao5", spriteName);
            CommonUtils.AdjustSizeByResoruce(icon);
            // The ribbon sprite is taken directly from BiaoQian; the pseudo entries here set BQ_5
            // or BQ_3.
            CommonUtils.GetComponent<UISprite>(go, mSiDai).spriteName = cfg.BiaoQian;
            bool contain;
            // The red dot shows only when ActivityManager has an entry for this actid and that
            // entry is true. A missing key hides it.
            if(Singleton<ActivityManager>.GetSingleton().mYYActRedPointState.TryGetValue(cfg.actid,out contain))
            {
                if(contain)
                    go.transform.FindChild("TiShi").gameObject.SetActive(true);
                else
                    go.transform.FindChild("TiShi").gameObject.SetActive(false);
            }
            else
                go.transform.FindChild("TiShi").gameObject.SetActive(false);
        }

        /// <summary>
        /// Maps an activity type to an icon sprite name. For YYACT_NONE it uses the actid to tell
        /// the pseudo activities apart. Unknown types, and YYACT_NONE with any other actid, return
        /// an empty string.
        /// </summary>
        private string GetYYACTIcon(int type, int actid)
        {
            switch ((msg_php.YYActivityType)type)
            {
                case msg_php.YYActivityType.YYACT_ContinuousRecharge: return "HD_TB2";
                case msg_php.YYActivityType.YYACT_GROWTH_FUND: return "HD_TB1";
                case msg_php.YYActivityType.YYACT_SPECIAL_COND: return "HD_TB3";
                case msg_php.YYActivityType.YYACT_TimeOff: return "HD_TB4";
                case msg_php.YYActivityType.YYACT_DOUBLE_DROP: return "HD_TB3";
                case msg_php.YYActivityType.YYACT_CHARGE_VALUE: return "HD_TB3";
                case msg_php.YYActivityType.YYACT_GOODS_EXCHANGE: return "HD_TB4";
                case msg_php.YYActivityType.YYACT_BuyGoods: return "HD_TB3";
                case msg_php.YYActivityType.YYACT_DIAN_ZHAN: return "HD_TB8";
                case msg_php.YYActivityType.YYACT_NONE:
                    {
                        if (actid == YYACT_TILI_ACTID)
                            return "HD_TB6";
                        else if (actid == YYACT_VIPGIFT_ACTID)
                            return "HD_TB7";
                        else if (actid == YYACT_FBGUANZHU_ACTID)
                            return "HD_TB8";
                        else if (actid == YYACT_FBSHARANDDIS_ACTID)
                            return "HD_TB8";
                        return "";
                    }
                default: return "";
            }
        }

        /// <summary>
        /// Clicking the row that is already selected does nothing. Otherwise the clicked object
        /// gets the selected sprite. The first mapped object showing the old selection is reset to
        /// the unselected sprite. Then the selection moves to the new actid and its panel is
        /// opened.
        /// </summary>
        private void ActItemOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.mXuanZhongIndex == mNonPersistenLogicMember.ActId[mNonPersistenLogicMember.mItemRealIndex[go]].actid)
                return;
            go.GetComponent<UISprite>().spriteName = mXuanZhongSprName;
            // Only bound item objects are searched, so a previously selected row that has scrolled
            // out gets its style back from RefreshActTips when it is bound again.
            foreach (var pair in mNonPersistenLogicMember.mItemRealIndex)
            {
                if (mNonPersistenLogicMember.ActId[pair.Value].actid == mNonPersistenLogicMember.mXuanZhongIndex)
                {
                    pair.Key.GetComponent<UISprite>().spriteName = mUnXuanZhong;
                    break;
                }
            }
            mNonPersistenLogicMember.mXuanZhongIndex = mNonPersistenLogicMember.ActId[mNonPersistenLogicMember.mItemRealIndex[go]].actid;
            OpenRightActInfo(mNonPersistenLogicMember.mXuanZhongIndex);
        }

        /// <summary>
        /// Back-button handler registered with the top bar in Open.
        /// </summary>
        private void ExistOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Runs only while open, so calling it twice is harmless. The update and events are
        /// unregistered before the state is destroyed, so no handler runs against the null
        /// mNonPersistenLogicMember. The own UI is destroyed before RestoreHideAll brings the
        /// hidden UIs back. Setting the state to close lets a later Open pass its guard.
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
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Releases the back button that Open registered, so the top bar no longer calls
                // ExistOnClick for this screen.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost();
            }
        }
    }
}
