/*
 * Runs the bag window. Init subscribes to goods add, remove and set events. Open builds the window
 * from a 2D prefab, caches every widget it touches and wires the click handlers. Close destroys
 * spawned items and drops all cached references. Goods are kept as BagItem entries in
 * mBagItemLists and spread over six tab tables sorted by descending quality, and a detail panel
 * shows the first child of the active table after each refresh. The sell and multi-open dialogs
 * keep a clamped counter and send CCMsgSellGoods or CCMsgOpenBaoXiang through NetworkManager. Box
 * rewards play back one at a time through tween callbacks, pausing for WuJiangZhanShi on awards of
 * type 2, while Update runs a ten-second watchdog and a double-charge-card countdown.
 */
using System;
using System.Collections.Generic;

using NetProto;

using ProtoBuf;

using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Every member is per instance except mWuJiangZhanShiItems. Most widget fields are null until
    /// Open runs and are nulled again by Close, so the click handlers rely on the window being open
    /// when they fire.
    /// </summary>
    public class BagUISystem
    {
        //Bag
        string mBagUIName = @"BagSystem";

        /// <summary>
        /// Paths below the window root. The Close button and the BlackClose backdrop both go to
        /// OnCloseClick, so either one closes the whole window.
        /// </summary>
        string mCloseButtonStr = "Close";
        string mBackCloseStr = "BlackClose";

        /// <summary>
        /// Tab buttons, one per category. Open binds each one to its OnBiaoQian handler, and that
        /// handler swaps which scroll view and table are current.
        /// </summary>
        string mBiaoQianHunShiStr = "LeiXingBiaoQian_4_6/HunShi/WeiXuanZhong";
        string mBiaoQianSuiPianStr = "LeiXingBiaoQian_4_6/SuiPian/WeiXuanZhong";
        string mBiaoQianJinJieStr = "LeiXingBiaoQian_4_6/JinJie/WeiXuanZhong";
        string mBiaoQianShiGuangStr = "LeiXingBiaoQian_4_6/ShiGuang/WeiXuanZhong";
        string mBiaoQianQiTaStr = "LeiXingBiaoQian_4_6/QiTa/WeiXuanZhong";
        string mBiaoQianBaoXiangStr = "LeiXingBiaoQian_4_6/BaoXiang/WeiXuanZhong";

        /// <summary>
        /// Original name of the item shown in the detail panel. The empty string means no
        /// selection, and the sell, open-box, use and countdown code check it before doing
        /// anything. OnItemClicked rewrites it, and Close resets it.
        /// </summary>
        private string mCurSelectItemOriName = "";

        /// <summary>
        /// Each scroll view path is the parent of the matching table path below it. Only one of the
        /// six views is active at a time.
        /// </summary>
        string mContextHunShiViewName = "BagContext/ScrollViewHunShi";
        string mContextSuiPianViewName = "BagContext/ScrollViewSuiPian";
        string mContextJinJieViewName = "BagContext/ScrollViewJinJie";
        string mContextShiGuangViewName = "BagContext/ScrollViewShiGuang";
        string mContextQiTaViewName = "BagContext/ScrollViewQiTa";
        string mContextBaoXiangViewName = "BagContext/ScrollViewBaoXiang";

        /// <summary>
        /// Tables whose children are BagItem widgets. Open sets BagComparisonFun as the custom sort
        /// on each one, and the child lists read from them feed RefreshXiangXiMiaoSu.
        /// </summary>
        string mContextHunShiTableName = "BagContext/ScrollViewHunShi/HunShi";
        string mContextSuiPianTableName = "BagContext/ScrollViewSuiPian/SuiPian";
        string mContextJinJieTableName = "BagContext/ScrollViewJinJie/JinJie";
        string mContextShiGuangTableName = "BagContext/ScrollViewShiGuang/ShiGuang";
        string mContextQiTaTableName = "BagContext/ScrollViewQiTa/QiTa";
        string mContextBaoXiangTableName = "BagContext/ScrollViewBaoXiang/BaoXiang";

        //获取物品面板道具信息
        string mItemMiaoShuZhuMianBan = "XiangXiXianShi_7";
        /// <summary>
        /// Paths relative to the detail panel root, resolved in SetupMiaoShuObjects. OnUseGoods
        /// resolves the icon, quality, name and count paths again against the XueHua popup, which
        /// uses the same child layout.
        /// </summary>
        string mItemIconName = "Icon";
        string mItemPinZhiName = "PinZhi";
        string mItemNameTextStr = "GoodsName";
        string mItemNameTextStr1 = "GoodsName/GoodsName";
        string mItemCoutStr = "GoodsCount";
        string mJianYaoMiaoShuTextName = "NoBaoXiang/MiaoSuLabel";
        string mItemPriceStr = "NoBaoXiang/GoodsPrice";
        string mItemSellStr = "SellButton";
        string mItemSellLabelStr = "SellButton/Label";
        string mItemSellLabel1Str = "SellButton/Label/Label";

        /// <summary>
        /// Open-box button inside the detail panel. The box tab shows it and every other tab hides
        /// it.
        /// </summary>
        string mItemOpenBaoXiangStr = "OpenBaoXiang";
        string mItemOpenBaoXiangLabelStr = "OpenBaoXiang/Label";
        string mItemOpenBaoXiangLabel1Str = "OpenBaoXiang/Label/Label";
        /// <summary>
        /// Path used under the detail panel and, by SetupSellObjects, under the sell dialog.
        /// </summary>
        string mItemSuiPianIconStr = "SuiPianIcon";

        /// <summary>
        /// Sibling nodes inside the detail panel, found once in SetupMiaoShuObjects. Each holds a
        /// different description layout.
        /// </summary>
        string mNoBaoXiangStr = "NoBaoXiang";
        string mBaoXiangStr = "BaoXiang";
        string mUseGoodsStr = "UseGoods";
        string mDoublePayCardStr = "DoublePayCard";
        string mJianYaoMiaoShuTextBaoXiangName = "BaoXiang/MiaoSuLabel";
        string mJianYaoMiaoShuUseGoodsName = "UseGoods/MiaoSuLabel";
        //出售
        string mSellBoxStr = "SellSystem";
        /// <summary>
        /// Paths relative to mSellBox. The count buttons and labels found here are driven by the
        /// OnSell handlers.
        /// </summary>
        string mSellPinZhiIconStr = "PinZhi";
        string mSellIconStr = "Icon";
        string mSellItemNameStr = "GoodsName";
        string mSellItemNameStr1 = "GoodsName/GoodsName";
        string mSellItemHaveCountStr = "GoodsCount";
        string mSellOneItemPriceStr = "SinglePrice_BackGround_5/SinglePrice";
        string mSellJianSaoButtonStr = "JianSaoButton";
        string mSellZhengJiaButtonStr = "ZhenJiaButton";
        string mSellMaxButtonStr = "MaxButton";
        string mSellCurCountStr = "CurCount";
        string mSellCurMaxCountStr = "MaxCount";
        string mSellZhuiZhongPriceStr = "AllPrice_BackGround_5/AllPrice";
        string mSellOKButtonStr = "SellOKButton";
        string mSellCloseButtonStr = "SellClose";
        string mSellMaskBackStr = "BlackClose";

        //开宝物
        string mOpenBaoXiangStr = "BaoWu";
        /// <summary>
        /// Paths relative to mOpenBaoXiang, the reward panel. ItemsBack is the parent node for
        /// reward entries.
        /// </summary>
        string mBaoWuLabelStr = "BaoXiangLabel";
        string mBaoWuSpriteStr = "BaoXiang";
        string mBaoWuLingQuButtonStr = "LingQuButton";
        string mBaoWuCloseStr = "Close";
        string mBaowuParentStr = "ItemsBack";

        /// <summary>
        /// Marker on the box tab, shown while PlayState.mainPlayer.hasBaoXiang() is true. Open and
        /// BaoXiangOnGoodsModify refresh it.
        /// </summary>
        string mBaoXiangTiShiStr = "LeiXingBiaoQian_4_6/BaoXiang/TiShi";
        /// <summary>
        /// Root of the XueHua popup. Its Close and Confirm children are wired in
        /// SetupXueHuaUseObjects.
        /// </summary>
        string mUseXueHua = "XueHua";

        /// <summary>
        /// Reopen panel, offered after a reward is claimed while boxes of the same name remain.
        /// </summary>
        string mReOpenBaoXiangStr = "LianXuKaiQi";
        string mReOpenBaoWuLabelStr = "BaoXiangLabel";
        string mReOpenBaoWuSpriteStr = "BaoXiang";
        string mReOpenBaoXiangButtonStr = "ReOpenButton";
        string mReOpenBaoXiangCloseStr = "Close";

        //马上打开宝箱
        string mMoreOpenBaoXiangSystemStr = "MoreOpenBaoXiangSystem";
        /// <summary>
        /// Paths relative to the multi-open dialog, which mirrors the sell dialog's minus, plus,
        /// max and confirm controls.
        /// </summary>
        string mMoreOpenBaoXiangSystemIconStr = "Icon";
        string mMoreOpenBaoXiangSystemPinZhiStr = "PinZhi";
        string mMoreOpenBaoXiangSystemGoodsNameStr = "GoodsName";
        string mMoreOpenBaoXiangSystemGoodsName1Str = "GoodsName/GoodsName";
        string mMoreOpenBaoXiangSystemGoodsCountStr = "GoodsCount";
        string mMoreOpenBaoXiangSystemJianSaoButtonStr = "JianSaoButton";
        string mMoreOpenBaoXiangSystemZhenJiaButtonStr = "ZhenJiaButton";
        string mMoreOpenBaoXiangSystemMaxButtonStr = "MaxButton";
        string mMoreOpenBaoXiangSystemOpenStr = "Open";
        string mMoreOpenBaoXiangSystemCurCountStr = "CurCount";
        string mMoreOpenBaoXiangSystemMaxCountStr = "MaxCount";
        string mMoreOpenBaoXiangSystemCloseStr = "Close";

        //快速打开宝箱-结果
        string mMoreOpenBaoXiangSystemMoreItemsStr = "MoreItems";
        /// <summary>
        /// Results panel for a multi-open. Both its Close and QueDing buttons go to
        /// OnMoreOpenBaoXiangSystemMoreItemsClose.
        /// </summary>
        string mMoreOpenBaoXiangSystemMoreItemsCloseStr = "XianShi_5_20/Close";
        string mMoreOpenBaoXiangSystemMoreItemsOkStr = "XianShi_5_20/QueDing";
        string mMoreOpenBaoXiangSystemMoreItemsScrollViewStr = "XianShi_5_20/RongQi";
        string mMoreOpenBaoXiangSystemMoreItemsTableStr = "XianShi_5_20/RongQi/Table";

        //双倍使用卡的显示
        string mDoublePayCardDescStr = "DoublePayCard/MiaoSuBeiJing/Desc";
        string mDoublePayCardGoodsPriceStr = "DoublePayCard/GoodsPrice";
        string mDoublePayCardTimeStr = "DoublePayCard/MiaoSuBeiJing/CountDown";
        /// <summary>
        /// Marker on the QiTa tab, shown while the player has a double-pay card.
        /// </summary>
        string mDoublePayCardTiShiStr = "LeiXingBiaoQian_4_6/QiTa/TiShi";
        /// <summary>
        /// Name of the box being opened, kept apart from mCurSelectItemOriName so the reward flow
        /// is not tied to the detail selection. OnReOpenBaoXiangClick sets it, and OnBaoWuClick
        /// clears it when the count reaches zero.
        /// </summary>
        private string mCurSelectBaoXiangOriName = "";

        /// <summary>
        /// Lifecycle flag. Open returns early when it is already open, Close runs only when it is
        /// open, and OnEvent plus both _Ret handlers act only while it is open.
        /// </summary>
        UIModulesState mState = UIModulesState.init;

        UIScrollView mContextHunShiScrollView = null;
        UITable mContextHunShiTable = null;


        UIScrollView mContextSuiPianScrollView = null;
        UITable mContextSuiPianTable = null;

        UIScrollView mContextJinJieScrollView = null;
        UITable mContextJinJieTable = null;

        UIScrollView mContextShiGuangScrollView = null;
        UITable mContextShiGuangTable = null;

        UIScrollView mContextQiTaScrollView = null;
        UITable mContextQiTaTable = null;

        UIScrollView mContextBaoXiangScrollView = null;
        UITable mContextBaoXiangTable = null;

        /// <summary>
        /// Aliases for one of the six table and scroll view pairs, set by the tab handlers.
        /// DeleteItem(GoodsPropertyCfg) repositions whichever table is current.
        /// </summary>
        UITable mCurrentTable = null;
        UIScrollView mCurrentScrollView = null;

        /// <summary>
        /// Detail panel widgets cached by SetupMiaoShuObjects and written by UpdateMiaoShuUI.
        /// </summary>
        GameObject mMiaoshuGO = null;
        UISprite mItemMiaoShuIcon = null;
        UISprite mItemPinZhi = null;
        UILabel mItemNameLabel = null;
        UILabel mItemNameLabel1 = null;
        UILabel mItemCountLabel = null;
        UILabel mJianYaoMiaoShuLabel = null;
        UILabel mItemPriceLabel = null;
        UILabel mJianYaoMiaoShuBaoXiangLabel = null;
        UILabel mJianYaoMiaoShuUseGoodsLabel = null;
        GameObject mItemSellButton = null;
        UILabel mItemSellLabel = null;
        UILabel mItemSellLabel1 = null;
        GameObject mItemOpenBaoXiang = null;
        UILabel mItemOpenBaoXiangLabel = null;
        UILabel mItemOpenBaoXiangLabel1 = null;
        GameObject mItemSuiPianIcon = null;
        /// <summary>
        /// Sell dialog widgets cached by SetupSellObjects.
        /// </summary>
        GameObject mSellBox = null;
        UISprite mSellPinZhiIcon = null;
        UISprite mSellIcon = null;
        UILabel mSellItemName = null;
        UILabel mSellItemName1 = null;
        UILabel mSellItemHaveCount = null;
        UILabel mSellOneItemPrice = null;
        GameObject mSellJianSaoButton = null;
        GameObject mSellZhengJiaButton = null;
        GameObject mSellMaxButton = null;
        UILabel mSellCurCount = null;
        UILabel mSellCurMaxCount = null;
        UILabel mSellZhuiZhongPrice = null;
        GameObject mSellOKButton = null;
        GameObject mSellCloseButton = null;
        GameObject mSellMaskBack = null;
        GameObject mSellSuiPianIcon = null;

        GameObject mNoBaoXiangNode = null;
        GameObject mBaoXiangNode = null;
        GameObject mUseGoodsNode = null;
        GameObject mDoublePayCardNode = null;

        /// <summary>
        /// One-based index of the reward item whose tween was handled last. 0 means no reward has
        /// played yet. OnBagBaoXiangItemTweenFinished advances it, and BaoWuClose and Close reset
        /// it.
        /// </summary>
        private int mCurTweenItemId = 0;

        /// <summary>
        /// Sell quantity, clamped to [1, mCurSellMaxCount]. mCurSellPrice is the unit price used
        /// for the total. OnSellCloseClicked resets all three.
        /// </summary>
        private int mCurSellCount = 1;
        private int mCurSellMaxCount = 1;
        private int mCurSellPrice = 0;

        /// <summary>
        /// Multi-open quantity and its cap. The same clamp rules as selling apply, and
        /// OnOpenBoxCloseClicked resets both to 1.
        /// </summary>
        private int mCurOpenMoreBaoXiangCount = 1;
        private int mCurOpenMoreBaoMaxCount = 1;

        /// <summary>
        /// mBagItemLists holds one BagItem per GoodsPropertyCfg, because AddItem merges counts.
        /// mBagBaoXiangItems holds reward items in playback order, and mBagMoreBaoXiangItems holds
        /// multi-open results.
        /// </summary>
        private List<BagItem> mBagItemLists = new List<BagItem>();
        private List<BagBaoXiangItem> mBagBaoXiangItems = new List<BagBaoXiangItem>();
        private List<BagMoreBaoXiangItem> mBagMoreBaoXiangItems = new List<BagMoreBaoXiangItem>();

        /// <summary>
        /// Static, so it is shared by every instance. Close and BaoWuClose clear it.
        /// </summary>
        public static List<BagBaoXiangItem> mWuJiangZhanShiItems = new List<BagBaoXiangItem>();
        /// <summary>
        /// Indices in mBagBaoXiangItems already handed to WuJiangZhanShi. When the finish event
        /// re-enters the playback, that item continues instead of being shown again.
        /// </summary>
        private List<int> mWuJiangZhanShiedID = new List<int>();

        /// <summary>
        /// Created in Init. It routes the registered events to OnEvent.
        /// </summary>
        private EventReceiver eventReciver;
        private UI2DBase mUI2DBase;

        GameObject mOpenBaoXiang = null;
        UILabel mBaoWuLabel = null;
        UISprite mBaoWuSprite = null;

        GameObject mBaoXiangTiShi = null;

        GameObject mBaoWuParent = null;

        GameObject mReOpenBaoXiang = null;
        UILabel mReOpenBaoWuLabel = null;
        UISprite mReOpenBaoWuSprite = null;

        /// <summary>
        /// mBaoWuOpenLastTime is a realtime stamp shared by the 1 s and 0.5 s click throttles. The
        /// start time lets Update detect a reward playback that has stalled with the buttons
        /// disabled.
        /// </summary>
        float mBaoWuOpenLastTime = 0f;
        float mEnableOpenBaoXiangButtonStartTime = 0f;
        /// <summary>
        /// False while reward playback runs. EnableOpenBaoXiangButton sets it, and the claim and
        /// close buttons follow it.
        /// </summary>
        public bool mEnableOpenBaoXiangButton = true;

        /// <summary>
        /// Delegate attached to the current reward tween's onFinished list.
        /// OnBagBaoXiangItemTweenFinished removes it again with RemoveOnFinishedAll.
        /// </summary>
        EventDelegate mBaoWuEventDelegate = null;

        GameObject mMoreOpenBaoXiangSystem = null;
        UISprite mMoreOpenBaoXiangSystemIcon = null;
        UISprite mMoreOpenBaoXiangSystemPinZhi = null;
        UILabel mMoreOpenBaoXiangSystemGoodsName = null;
        UILabel mMoreOpenBaoXiangSystemGoodsName1 = null;
        UILabel mMoreOpenBaoXiangSystemGoodsCount = null;
        GameObject mMoreOpenBaoXiangSystemJianSaoButton = null;
        GameObject mMoreOpenBaoXiangSystemZhenJiaButton = null;
        GameObject mMoreOpenBaoXiangSystemMaxButton = null;
        GameObject mMoreOpenBaoXiangSystemOpen = null;
        UILabel mMoreOpenBaoXiangSystemCurCount = null;
        UILabel mMoreOpenBaoXiangSystemMaxCount = null;
        GameObject mMoreOpenBaoXiangSystemClose = null;

        GameObject mMoreOpenBaoXiangSystemMoreItems = null;
        GameObject mMoreOpenBaoXiangSystemMoreItemsClose = null;
        GameObject mMoreOpenBaoXiangSystemMoreItemsOk = null;
        UIScrollView mMoreOpenBaoXiangSystemMoreItemsScrollView = null;
        UITable mMoreOpenBaoXiangSystemMoreItemsTable = null;

        /// <summary>
        /// XueHua popup root, found in SetupXueHuaUseObjects.
        /// </summary>
        GameObject mXueHua = null;

        UILabel mDoublePayCardDescLabel = null;
        UILabel mDoublePayCardTimeLabel = null;
        UILabel mDoublePayCardGoodsPriceLabel = null;
        GameObject mDoublePayCardTiShiGameObject = null;

        /// <summary>
        /// Seconds summed from Update's deltaTime. The double-charge-card countdown runs once it
        /// reaches 1.
        /// </summary>
        public double TimeCount;


        /// <summary>
        /// Adds the window prefab and the BagItem prefab names to the caller's preload list. It
        /// appends without checking for duplicates.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(mBagUIName);
            allPrefabsName.Add(BagItem.mItemPrefabName);
        }

        // 预加载用于实例化的Item
        public void GetPreInstanceUIItem()
        {
            //BagUISystem
            Singleton<UIPoolManager>.GetSingleton().AddPreInstanceUIItem(BagItem.mItemPrefabName,100);

        }

        /// <summary>
        /// Must run before Open. It creates the receiver and subscribes to scene-load and the three
        /// goods events, which OnEvent handles only while the window is open.
        /// </summary>
        public void Init()
        {
            mUI2DBase = null;

            // The receiver must exist before RegisterEvent is called. unInit assumes Init has run.
            eventReciver = new EventReceiver(OnEvent);
            
            eventReciver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            eventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            eventReciver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Marks the module unInit, so Open's guard no longer matches open, and unsubscribes the
        /// four events Init registered.
        /// </summary>
        public void unInit()
        {
            mState = UIModulesState.unInit;
            eventReciver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            eventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            eventReciver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        /// <summary>
        /// Table sort callback that orders children by the quality of the goods config looked up by
        /// each Transform's name, highest first. For example, quality 5 against quality 3 returns
        /// -1, so the quality 5 item comes first. Equal qualities return 0.
        /// </summary>
        public static int BagComparisonFun(Transform x, Transform y)
        {
            GoodsPropertyCfg xPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(x.name);
            GoodsPropertyCfg yPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(y.name);
            // A name with no config on either side compares as equal, so unknown items keep no
            // defined place relative to others.
            if (null != xPropertyCfg && null != yPropertyCfg)
            {
                if (xPropertyCfg.mQuality > yPropertyCfg.mQuality)
                {
                    return -1;
                }
                else if (xPropertyCfg.mQuality < yPropertyCfg.mQuality)
                {
                    return 1;
                }
				else
				{
					return 0;
				}
            }
			else
			{
				return 0;
			}
        }

		/// <summary>
		/// Cached child lists per tab. AddItem refreshes them when an item is added outside the
		/// initial load, and RefreshXiangXiMiaoSu selects the first entry of the current one.
		/// </summary>
		private List<Transform> mContextHunShiTableChilds;
		private List<Transform> mContextSuiPianTableChilds;
		private List<Transform> mContextJinJieTableChilds;
		private List<Transform> mContextShiGuangTableChilds;
		private List<Transform> mContextQiTaTableChilds;
		private List<Transform> mContextBaoXiangTableChilds;
		private List<Transform> mCurContexTableChilds;

        /// <summary>
        /// Builds the window and caches the widgets. Each FindChild path must exist in the
        /// BagSystem prefab, or the chained .gameObject access throws before the state becomes
        /// open. The order matters: the widgets are cached, then items are added, then the HunShi
        /// tab is selected, and only then is mState set to open.
        /// </summary>
        public void Open()
        {
            // A second Open while already open does nothing, so handlers are never bound twice to
            // the same widgets.
            if (UIModulesState.open == mState)
                return;
            // Depth level 1000 with default scene interaction. Destory2DUI in Close releases this
            // window.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mBagUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mContextHunShiScrollView = mUI2DBase.GameObject.transform.FindChild(mContextHunShiViewName).gameObject.GetComponent<UIScrollView>();
            mContextSuiPianScrollView = mUI2DBase.GameObject.transform.FindChild(mContextSuiPianViewName).gameObject.GetComponent<UIScrollView>();
            mContextJinJieScrollView = mUI2DBase.GameObject.transform.FindChild(mContextJinJieViewName).gameObject.GetComponent<UIScrollView>();
            mContextShiGuangScrollView = mUI2DBase.GameObject.transform.FindChild(mContextShiGuangViewName).gameObject.GetComponent<UIScrollView>();
            mContextQiTaScrollView = mUI2DBase.GameObject.transform.FindChild(mContextQiTaViewName).gameObject.GetComponent<UIScrollView>();
            mContextBaoXiangScrollView = mUI2DBase.GameObject.transform.FindChild(mContextBaoXiangViewName).gameObject.GetComponent<UIScrollView>();

            mContextHunShiTable = mUI2DBase.GameObject.transform.FindChild(mContextHunShiTableName).gameObject.GetComponent<UITable>();
            // Every table gets the same quality comparator, so all tabs list the highest-quality
            // goods first.
            mContextHunShiTable.onCustomSort = BagComparisonFun; 
            mContextSuiPianTable = mUI2DBase.GameObject.transform.FindChild(mContextSuiPianTableName).gameObject.GetComponent<UITable>();
            mContextSuiPianTable.onCustomSort = BagComparisonFun;
            mContextJinJieTable = mUI2DBase.GameObject.transform.FindChild(mContextJinJieTableName).gameObject.GetComponent<UITable>();
            mContextJinJieTable.onCustomSort = BagComparisonFun;
            mContextShiGuangTable = mUI2DBase.GameObject.transform.FindChild(mContextShiGuangTableName).gameObject.GetComponent<UITable>();
            mContextShiGuangTable.onCustomSort = BagComparisonFun;
            mContextQiTaTable = mUI2DBase.GameObject.transform.FindChild(mContextQiTaTableName).gameObject.GetComponent<UITable>();
            mContextQiTaTable.onCustomSort = BagComparisonFun;
            mContextBaoXiangTable = mUI2DBase.GameObject.transform.FindChild(mContextBaoXiangTableName).gameObject.GetComponent<UITable>();
            mContextBaoXiangTable.onCustomSort = BagComparisonFun;

            // The HunShi tab starts as current, before any tab handler has run.
            mCurrentTable = mContextHunShiTable;
            mCurrentScrollView = mContextHunShiScrollView;

			// May still be null here if no child list has been captured yet. RefreshXiangXiMiaoSu
			// handles null by hiding the detail panel.
			mCurContexTableChilds = mContextHunShiTableChilds;

            // Clicking any category tab swaps the visible table. The handlers receive the clicked
            // GameObject but do not use it.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianHunShiStr).gameObject).onClick += OnBiaoQianHunShiClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianSuiPianStr).gameObject).onClick += OnBiaoQianSuiPianClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianJinJieStr).gameObject).onClick += OnBiaoQianJinJieClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianShiGuangStr).gameObject).onClick += OnBiaoQianShiGuangClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianQiTaStr).gameObject).onClick += OnBiaoQianQiTaClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBiaoQianBaoXiangStr).gameObject).onClick += OnBiaoQianBaoXiangClicked;

            // Reward panel pieces. The claim button leads to OnBaoWuClick and the close button to
            // OnBaoWuClose.
            mOpenBaoXiang = mUI2DBase.GameObject.transform.FindChild(mOpenBaoXiangStr).gameObject;
            mBaoWuLabel = mOpenBaoXiang.transform.FindChild(mBaoWuLabelStr).GetComponent<UILabel>();
            mBaoWuSprite = mOpenBaoXiang.transform.FindChild(mBaoWuSpriteStr).GetComponent<UISprite>();
            mBaoWuParent = mOpenBaoXiang.transform.FindChild(mBaowuParentStr).gameObject;

            mBaoXiangTiShi = mUI2DBase.GameObject.transform.FindChild(mBaoXiangTiShiStr).gameObject;

            UIEventListener.Get(mOpenBaoXiang.transform.FindChild(mBaoWuLingQuButtonStr).gameObject).onClick += OnBaoWuClick;
            UIEventListener.Get(mOpenBaoXiang.transform.FindChild(mBaoWuCloseStr).gameObject).onClick += OnBaoWuClose;

            // The reopen panel's button starts another single open through OnReOpenBaoXiangClick.
            mReOpenBaoXiang = mUI2DBase.GameObject.transform.FindChild(mReOpenBaoXiangStr).gameObject;
            mReOpenBaoWuLabel = mReOpenBaoXiang.transform.FindChild(mReOpenBaoWuLabelStr).GetComponent<UILabel>();
            mReOpenBaoWuSprite = mReOpenBaoXiang.transform.FindChild(mReOpenBaoWuSpriteStr).GetComponent<UISprite>();
            UIEventListener.Get(mReOpenBaoXiang.transform.FindChild(mReOpenBaoXiangButtonStr).gameObject).onClick += OnReOpenBaoXiangClick;
            UIEventListener.Get(mReOpenBaoXiang.transform.FindChild(mReOpenBaoXiangCloseStr).gameObject).onClick += OnReOpenBaoXiangClose;

            //马上打开宝物
            mMoreOpenBaoXiangSystem = mUI2DBase.GameObject.transform.FindChild(mMoreOpenBaoXiangSystemStr).gameObject;
            // Multi-open dialog widgets. The minus, plus and max buttons adjust
            // mCurOpenMoreBaoXiangCount, and Open confirms it.
            mMoreOpenBaoXiangSystemIcon = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemIconStr).GetComponent<UISprite>();
            mMoreOpenBaoXiangSystemPinZhi = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemPinZhiStr).GetComponent<UISprite>();
            mMoreOpenBaoXiangSystemGoodsName = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemGoodsNameStr).GetComponent<UILabel>();
            mMoreOpenBaoXiangSystemGoodsName1 = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemGoodsName1Str).GetComponent<UILabel>();
            mMoreOpenBaoXiangSystemGoodsCount = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemGoodsCountStr).GetComponent<UILabel>();

            mMoreOpenBaoXiangSystemJianSaoButton = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemJianSaoButtonStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemJianSaoButton).onClick += OnOpenBoxJianItemClicked;

            mMoreOpenBaoXiangSystemZhenJiaButton = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemZhenJiaButtonStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemZhenJiaButton).onClick += OnOpenBoxJiaItemClicked;

            mMoreOpenBaoXiangSystemMaxButton = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemMaxButtonStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemMaxButton).onClick += OnOpenBoxMaxItemClicked;

            mMoreOpenBaoXiangSystemOpen = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemOpenStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemOpen).onClick += OnOpenBoxOKClicked;

            mMoreOpenBaoXiangSystemCurCount = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemCurCountStr).GetComponent<UILabel>();
            mMoreOpenBaoXiangSystemMaxCount = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemMaxCountStr).GetComponent<UILabel>();

            mMoreOpenBaoXiangSystemClose = mMoreOpenBaoXiangSystem.transform.FindChild(mMoreOpenBaoXiangSystemCloseStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemClose).onClick += OnOpenBoxCloseClicked;

            //快速打开宝箱-结果
            mMoreOpenBaoXiangSystemMoreItems = mUI2DBase.GameObject.transform.FindChild(mMoreOpenBaoXiangSystemMoreItemsStr).gameObject;
            // Results panel. Close and QueDing share one handler that destroys the listed results.
            mMoreOpenBaoXiangSystemMoreItemsClose = mMoreOpenBaoXiangSystemMoreItems.transform.FindChild(mMoreOpenBaoXiangSystemMoreItemsCloseStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemMoreItemsClose).onClick += OnMoreOpenBaoXiangSystemMoreItemsClose;
            mMoreOpenBaoXiangSystemMoreItemsOk = mMoreOpenBaoXiangSystemMoreItems.transform.FindChild(mMoreOpenBaoXiangSystemMoreItemsOkStr).gameObject;
            UIEventListener.Get(mMoreOpenBaoXiangSystemMoreItemsOk).onClick += OnMoreOpenBaoXiangSystemMoreItemsClose;
            mMoreOpenBaoXiangSystemMoreItemsScrollView = mMoreOpenBaoXiangSystemMoreItems.transform.FindChild(mMoreOpenBaoXiangSystemMoreItemsScrollViewStr).GetComponent<UIScrollView>();
            mMoreOpenBaoXiangSystemMoreItemsTable = mMoreOpenBaoXiangSystemMoreItems.transform.FindChild(mMoreOpenBaoXiangSystemMoreItemsTableStr).GetComponent<UITable>();

            // The detail panel root is cached here and again inside SetupMiaoShuObjects. Both
            // resolve the same path.
            mMiaoshuGO = mUI2DBase.GameObject.transform.FindChild(mItemMiaoShuZhuMianBan).gameObject;
            mDoublePayCardTiShiGameObject = mUI2DBase.GameObject.transform.FindChild(mDoublePayCardTiShiStr).gameObject;

            // These helpers read mUI2DBase, so they must run after Create2DUI. SetupMiaoShuObjects
            // and SetupSellObjects leave their panels inactive.
            SetupMiaoShuObjects();
            SetupSellObjects();
            SetupXueHuaUseObjects();

            // The close button and the backdrop both close the whole window.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButtonStr).gameObject).onClick += OnCloseClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBackCloseStr).gameObject).onClick += OnCloseClick;

            // The goods copy below runs only when a main player exists. With firstOpti true,
            // AddItem skips the per-item child-list refresh during this bulk load.
            MainPlayer theMainPlayer = PlayState.mainPlayer;
			
            if (null != theMainPlayer)
            {
                List<MainPlayerGoodsInfo> goodsLists = new List<MainPlayerGoodsInfo>();
                int count = goodsLists.Count;
                if (count > 0)
                {
                    //按道具添加顺序添加
                    int i = 0;
                    for (i = 0; i < count; i++)
                    {
                        AddItem(goodsLists[i].mOriName, goodsLists[i].mCount, true);
                    }
                }
            }

            // Points back at the HunShi list before refreshing. OnBiaoQianHunShiClicked then
            // re-reads the list from the table after repositioning it.
            mCurContexTableChilds = mContextHunShiTableChilds;
            RefreshXiangXiMiaoSu();
            // Passing null is allowed because the tab handler ignores its argument. This also
            // hides the open-box button and sets the sell label text for the start tab.
            OnBiaoQianHunShiClicked(null);
            // The tab markers reflect current holdings when the window opens. Goods events keep
            // the box marker in step afterwards.
            mBaoXiangTiShi.SetActive(theMainPlayer.hasBaoXiang());
            mDoublePayCardTiShiGameObject.SetActive(theMainPlayer.hasDoublePayCard());
			
            // The state becomes open only after Show, so events arriving during construction are
            // ignored by OnEvent.
            mUI2DBase.Show("");
            mState = UIModulesState.open;
		

        }

        /// <summary>
        /// Tears down everything Open built: spawned item objects are destroyed, reward playback
        /// state is reset, the 2D UI is released and each cached widget reference is nulled. Event
        /// subscriptions stay in place, so OnEvent keeps receiving events but ignores them until
        /// the next Open.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Each BagItem destroys its own widget before the list is cleared.
                for (int i = 0; i < mBagItemLists.Count; ++i)
                {
                    mBagItemLists[i].Destroy();
                }
                mBagItemLists.Clear();

                for (int i = 0; i < mBagBaoXiangItems.Count; ++i)
                {
                    mBagBaoXiangItems[i].Destroy();
                }
                mBagBaoXiangItems.Clear();

                for (int i = 0; i < mBagMoreBaoXiangItems.Count; ++i)
                {
                    mBagMoreBaoXiangItems[i].Destroy();
                }
                mBagMoreBaoXiangItems.Clear();

                // Clearing the playback bookkeeping and re-enabling the button flag means a later
                // Open starts reward playback fresh.
                mWuJiangZhanShiItems.Clear();
                mWuJiangZhanShiedID.Clear();
                mBaoWuEventDelegate = null;
                mCurTweenItemId = 0;
                mEnableOpenBaoXiangButton = true;

                // Child lists are dropped so they cannot point at destroyed transforms of the old
                // window.
                mContextHunShiTableChilds = null;
                mContextSuiPianTableChilds = null;
                mContextJinJieTableChilds = null;
                mContextShiGuangTableChilds = null;
                mContextQiTaTableChilds = null;
                mContextBaoXiangTableChilds = null;

                // Hide runs before Destory2DUI, and the reference is nulled so a late handler
                // fails fast instead of touching a destroyed window.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mMiaoshuGO = null;
                
                mItemMiaoShuIcon = null;
                mItemPinZhi = null;
                mItemNameLabel = null;
                mItemNameLabel1 = null;
                mItemCountLabel = null;
                mJianYaoMiaoShuLabel = null;
                mItemPriceLabel = null;
                mJianYaoMiaoShuBaoXiangLabel = null;
                mJianYaoMiaoShuUseGoodsLabel = null;
                mCurSelectItemOriName = "";
                mItemSellButton = null;
                mItemSellLabel = null;
                mItemSellLabel1 = null;
                mItemOpenBaoXiang = null;
                mItemOpenBaoXiangLabel = null;
                mItemOpenBaoXiangLabel1 = null;
                mItemSuiPianIcon = null;

                mUseGoodsNode = null;

                mDoublePayCardNode = null;

                mSellBox = null;
                mSellPinZhiIcon = null;
                mSellIcon = null;
                mSellItemName = null;
                mSellItemName1 = null;
                mSellItemHaveCount = null;
                mSellOneItemPrice = null;
                mSellJianSaoButton = null;
                mSellZhengJiaButton = null;
                mSellMaxButton = null;
                mSellCurCount = null;
                mSellCurMaxCount = null;
                mSellZhuiZhongPrice = null;
                mSellOKButton = null;
                mSellCloseButton = null;
                mSellMaskBack = null;
                mSellSuiPianIcon = null;
                mContextHunShiScrollView = null;
                mContextHunShiTable = null;

                mContextSuiPianScrollView = null;
                mContextSuiPianTable = null;

                mContextJinJieScrollView = null;
                mContextJinJieTable = null;

                mContextShiGuangScrollView = null;
                mContextShiGuangTable = null;

                mContextQiTaScrollView = null;
                mContextQiTaTable = null;

                mContextBaoXiangScrollView = null;
                mContextBaoXiangTable = null;

                mCurrentTable = null;
                mCurrentScrollView = null;

                mOpenBaoXiang = null;
                mBaoWuLabel = null;
                mBaoWuSprite = null;
                mReOpenBaoXiang = null;
                mReOpenBaoWuLabel = null;
                mReOpenBaoWuSprite = null;

                mMoreOpenBaoXiangSystem = null;
                mMoreOpenBaoXiangSystemIcon = null;
                mMoreOpenBaoXiangSystemPinZhi = null;
                mMoreOpenBaoXiangSystemGoodsName = null;
                mMoreOpenBaoXiangSystemGoodsName1 = null;
                mMoreOpenBaoXiangSystemGoodsCount = null;
                mMoreOpenBaoXiangSystemJianSaoButton = null;
                mMoreOpenBaoXiangSystemZhenJiaButton = null;
                mMoreOpenBaoXiangSystemMaxButton = null;
                mMoreOpenBaoXiangSystemOpen = null;
                mMoreOpenBaoXiangSystemCurCount = null;
                mMoreOpenBaoXiangSystemMaxCount = null;
                mXueHua = null;

                mDoublePayCardDescLabel = null;
                mDoublePayCardTimeLabel = null;
                mDoublePayCardGoodsPriceLabel = null;

                // Only now can Open build the window again.
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Event sink for the receiver. It always returns true, and every case is skipped unless
        /// the window is open.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                switch (evt.GetName())
                {
                    // A scene change closes the window so it does not outlive the scene's UI.
                    case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
                        {
                            Close();
                        }
                        break;
                    // Each goods event carries oriName and count. The bag entry is updated first,
                    // and then the box marker and box-selection bookkeeping are refreshed.
                    case EEventName.EN_MAINPLAYER_ADD_GOODS:
                        {
                            string oriName = evt.GetParam("oriName") as string;
                            int count = (int)evt.GetParam("count");
                            AddItem(oriName, count);
                            BaoXiangOnGoodsModify(oriName);
                        }
                        break;
                    case EEventName.EN_MAINPLAYER_REMOVE_GOODS:
                        {
                            string oriName = evt.GetParam("oriName") as string;
                            int count = (int)evt.GetParam("count");
                            RemoveItem(oriName, count);
                            BaoXiangOnGoodsModify(oriName);
                        }
                        break;
                    case EEventName.EN_MAINPLAYER_SET_GOODS:
                        {
                            string oriName = evt.GetParam("oriName") as string;
                            int count = (int)evt.GetParam("count");
                            SetItem(oriName, count);
                            BaoXiangOnGoodsModify(oriName);
                        }
                        break;
                    // Registered only by WuJiangZhanShi and unregistered here on first delivery,
                    // so each showcase resumes reward playback exactly once.
                    case EEventName.EN_SG_VIEW_WUJIANG_FINISH:
                        {
                            eventReciver.UnregisterEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH);
                            OnBagBaoXiangItemTweenFinished();
                        }
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Resolves the detail panel widgets. The sell button and the open-box button both get
        /// OnSellItem.
        /// </summary>
        void SetupMiaoShuObjects()
        {
            GameObject xiangXiXianShiObject = mUI2DBase.GameObject.transform.FindChild(mItemMiaoShuZhuMianBan).gameObject;
            mItemMiaoShuIcon = xiangXiXianShiObject.transform.FindChild(mItemIconName).gameObject.GetComponent<UISprite>();
            mItemPinZhi = xiangXiXianShiObject.transform.FindChild(mItemPinZhiName).gameObject.GetComponent<UISprite>();
            mItemNameLabel = xiangXiXianShiObject.transform.FindChild(mItemNameTextStr).gameObject.GetComponent<UILabel>();
            mItemNameLabel1 = xiangXiXianShiObject.transform.FindChild(mItemNameTextStr1).gameObject.GetComponent<UILabel>();
            mItemCountLabel = xiangXiXianShiObject.transform.FindChild(mItemCoutStr).gameObject.GetComponent<UILabel>();
            mJianYaoMiaoShuLabel = xiangXiXianShiObject.transform.FindChild(mJianYaoMiaoShuTextName).gameObject.GetComponent<UILabel>();
            mItemPriceLabel = xiangXiXianShiObject.transform.FindChild(mItemPriceStr).gameObject.GetComponent<UILabel>();
            mJianYaoMiaoShuBaoXiangLabel = xiangXiXianShiObject.transform.FindChild(mJianYaoMiaoShuTextBaoXiangName).gameObject.GetComponent<UILabel>();
            mJianYaoMiaoShuUseGoodsLabel = xiangXiXianShiObject.transform.FindChild(mJianYaoMiaoShuUseGoodsName).gameObject.GetComponent<UILabel>();
            mItemSellButton = xiangXiXianShiObject.transform.FindChild(mItemSellStr).gameObject;
            mItemSellLabel = xiangXiXianShiObject.transform.FindChild(mItemSellLabelStr).gameObject.GetComponent<UILabel>();
            mItemSellLabel1 = xiangXiXianShiObject.transform.FindChild(mItemSellLabel1Str).gameObject.GetComponent<UILabel>();
            mItemOpenBaoXiang = xiangXiXianShiObject.transform.FindChild(mItemOpenBaoXiangStr).gameObject;
            mItemOpenBaoXiangLabel = xiangXiXianShiObject.transform.FindChild(mItemOpenBaoXiangLabelStr).gameObject.GetComponent<UILabel>();
            mItemOpenBaoXiangLabel1 = xiangXiXianShiObject.transform.FindChild(mItemOpenBaoXiangLabel1Str).gameObject.GetComponent<UILabel>();
            mItemSuiPianIcon = xiangXiXianShiObject.transform.FindChild(mItemSuiPianIconStr).gameObject;

            mNoBaoXiangNode = xiangXiXianShiObject.transform.FindChild(mNoBaoXiangStr).gameObject;
            mBaoXiangNode = xiangXiXianShiObject.transform.FindChild(mBaoXiangStr).gameObject;
            mUseGoodsNode = xiangXiXianShiObject.transform.FindChild(mUseGoodsStr).gameObject;
            mDoublePayCardNode = xiangXiXianShiObject.transform.FindChild(mDoublePayCardStr).gameObject;
            mDoublePayCardDescLabel = xiangXiXianShiObject.transform.FindChild(mDoublePayCardDescStr).gameObject.GetComponent<UILabel>();
            mDoublePayCardTimeLabel = xiangXiXianShiObject.transform.FindChild(mDoublePayCardTimeStr).gameObject.GetComponent<UILabel>();
            mDoublePayCardGoodsPriceLabel = xiangXiXianShiObject.transform.FindChild(mDoublePayCardGoodsPriceStr).gameObject.GetComponent<UILabel>();
            // Both buttons share one handler, so the two actions are not told apart here.
            UIEventListener.Get(mItemSellButton).onClick += OnSellItem;
            UIEventListener.Get(mItemOpenBaoXiang).onClick += OnSellItem;
            //模板作为预制物件。非Active状态
            xiangXiXianShiObject.SetActive(false);
        }

        /// <summary>
        /// Resolves the sell dialog. The minus, plus and max buttons change the quantity, OK sends
        /// the sale, and both the close button and the mask call OnSellCloseClicked.
        /// </summary>
        void SetupSellObjects()
        {
            mSellBox = mUI2DBase.GameObject.transform.FindChild(mSellBoxStr).gameObject;
            mSellPinZhiIcon = mSellBox.transform.FindChild(mSellPinZhiIconStr).gameObject.GetComponent<UISprite>();
            mSellIcon = mSellBox.transform.FindChild(mSellIconStr).gameObject.GetComponent<UISprite>();
            mSellItemName = mSellBox.transform.FindChild(mSellItemNameStr).gameObject.GetComponent<UILabel>();
            mSellItemName1 = mSellBox.transform.FindChild(mSellItemNameStr1).gameObject.GetComponent<UILabel>();
            mSellItemHaveCount = mSellBox.transform.FindChild(mSellItemHaveCountStr).gameObject.GetComponent<UILabel>();
            mSellOneItemPrice = mSellBox.transform.FindChild(mSellOneItemPriceStr).gameObject.GetComponent<UILabel>();
            mSellJianSaoButton = mSellBox.transform.FindChild(mSellJianSaoButtonStr).gameObject;
            UIEventListener.Get(mSellJianSaoButton).onClick += OnSellJianItemClicked;
            mSellZhengJiaButton = mSellBox.transform.FindChild(mSellZhengJiaButtonStr).gameObject;
            UIEventListener.Get(mSellZhengJiaButton).onClick += OnSellJiaItemClicked;
            mSellMaxButton = mSellBox.transform.FindChild(mSellMaxButtonStr).gameObject;
            UIEventListener.Get(mSellMaxButton).onClick += OnSellMaxItemClicked;
            mSellCurCount = mSellBox.transform.FindChild(mSellCurCountStr).gameObject.GetComponent<UILabel>();
            mSellCurMaxCount = mSellBox.transform.FindChild(mSellCurMaxCountStr).gameObject.GetComponent<UILabel>();
            mSellZhuiZhongPrice = mSellBox.transform.FindChild(mSellZhuiZhongPriceStr).gameObject.GetComponent<UILabel>();
            mSellOKButton = mSellBox.transform.FindChild(mSellOKButtonStr).gameObject;
            UIEventListener.Get(mSellOKButton).onClick += OnSellOKClicked;
            mSellCloseButton = mSellBox.transform.FindChild(mSellCloseButtonStr).gameObject;
            UIEventListener.Get(mSellCloseButton).onClick += OnSellCloseClicked;
            mSellMaskBack = mSellBox.transform.FindChild(mSellMaskBackStr).gameObject;
            UIEventListener.Get(mSellMaskBack).onClick += OnSellCloseClicked;

            // The SuiPian marker is found by the detail panel's path string, reused here under the
            // sell box.
            mSellSuiPianIcon = mSellBox.transform.FindChild(mItemSuiPianIconStr).gameObject;
            //出售模板
            mSellBox.SetActive(false);
        }

        /// <summary>
        /// Wires the XueHua popup. The handlers are assigned with =, which replaces any handler
        /// already on those listeners rather than adding to it.
        /// </summary>
        void SetupXueHuaUseObjects()
        {
            this.mXueHua = this.mUI2DBase.GameObject.transform.FindChild(mUseXueHua).gameObject;
            // Close only hides the popup and keeps the typed text.
            UIEventListener.Get(this.mXueHua.transform.FindChild("Close").gameObject).onClick =
                delegate(GameObject go)
                {
                    this.mXueHua.SetActive(false);
                };
            UIEventListener.Get(this.mXueHua.transform.FindChild("Confirm").gameObject).onClick = this.OnConfirmUseXueHuaClicked;
        }

        /// <summary>
        /// Validates the popup text only while an item is selected. The checks run in order: too
        /// long, then empty, then filtered words. A text that passes all three hides the popup and
        /// closes the whole bag window.
        /// </summary>
        private void OnConfirmUseXueHuaClicked(GameObject go)
        {
            if (this.mCurSelectItemOriName != "")
            {
                string xueHuaText = this.mXueHua.transform.GetComponentInChildren<UIInput>().value;
                // Length limit in characters. A 25-character entry gets the StrTable format string
                // filled with 20.
                int xuehuatext_MAX_LEN = 20;
                if (xueHuaText.Length > xuehuatext_MAX_LEN)
                {
                    // Prompts go out as EN_SHORTPROMPT_SHOW_MSG with the text in the MSG
                    // parameter.
                    Event newEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    newEvent.AddParam("MSG", string.Format(StrTable.getStr(101229u), xuehuatext_MAX_LEN));
                    Singleton<EventManager>.GetSingleton().SendEvent(newEvent);
                }
                else
                {
                    // Empty text is checked only after the length check, so any text of 1 to 20
                    // characters reaches the word filter.
                    if (xueHuaText.Length == 0)
                    {
                        Event newEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        newEvent.AddParam("MSG", StrTable.getStr(101228u));
                        Singleton<EventManager>.GetSingleton().SendEvent(newEvent);

                    }
                    else
                    {
                        if (CommonUtils.ContainsDirtyWord(xueHuaText))
                        {
                            Event newEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            newEvent.AddParam("MSG", StrTable.getStr(101230u));
                            // This branch uses PostEvent while the other two prompts use
                            // SendEvent.
                            Singleton<EventManager>.GetSingleton().PostEvent(newEvent);
                        }
                        else
                        {
                            // The popup is hidden before Close, because Close does not null or
                            // hide mXueHua itself.
                            this.mXueHua.SetActive(false);
                            Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges counts per goods config. Non-positive counts are ignored, a config already listed
        /// just gains count, and a new config gets a new BagItem. firstOpti marks the bulk load in
        /// Open, which skips refreshing the six child lists after each new item.
        /// </summary>
        private void AddItem(string oriName, int count, bool firstOpti = false)
        {
            // A zero or negative add leaves the bag unchanged. SetItem therefore cannot create an
            // entry with count 0.
            if (count <= 0)
            {
                return;
            }

            GoodsPropertyCfg property = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);

            // Matching compares GoodsPropertyCfg references, so an entry is found only when the
            // config manager returns the same object for the name.
            BagItem item = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty == property; });
            if (null == item)
            {
                GameObject itemPrefab = null;
                item = new BagItem(itemPrefab, property, count, firstOpti);
                if (null != item)
                {
                    mBagItemLists.Add(item);
                    // After a single live add, all six child lists are re-read, because the new
                    // widget may land in any category table.
                    if (!firstOpti)
                    {
                        mContextHunShiTableChilds = mContextHunShiTable.GetChildList();
                        mContextSuiPianTableChilds = mContextSuiPianTable.GetChildList();
                        mContextJinJieTableChilds = mContextJinJieTable.GetChildList();
                        mContextShiGuangTableChilds = mContextShiGuangTable.GetChildList();
                        mContextQiTaTableChilds = mContextQiTaTable.GetChildList();
                        mContextBaoXiangTableChilds = mContextBaoXiangTable.GetChildList();
                    }
                }
            }
            else
            {
                // For example, an entry holding 3 that receives an add of 2 shows 5 after
                // UpdateItem.
                item.mCount += count;
                item.UpdateItem();
            }
        }

        /// <summary>
        /// Subtracts count from the matching entry. When the result is zero or below, it clamps to
        /// 0 and deletes the entry through DeleteItem(GoodsPropertyCfg), which also repositions the
        /// current table and refreshes the detail panel. Non-positive counts are ignored.
        /// </summary>
        public void RemoveItem(string oriName, int count)
        {
            int i = 0;
            if (count <= 0)
            {
                return;
            }

            GoodsPropertyCfg property = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);

            List<BagItem> items = mBagItemLists.FindAll(delegate(BagItem x) { return x.mGoodsProperty == property; });
            for (i = 0; i < items.Count; i++)
            {
                items[i].mCount -= count;
                // Removing 5 from an entry of 3 clamps to 0 instead of leaving -2, and the entry
                // is deleted.
                if (items[i].mCount <= 0)
                {
                    items[i].mCount = 0;
                    DeleteItem(property);
                }
                else
                {
                    items[i].UpdateItem();
                }
            }
        }

        /// <summary>
        /// Replaces the count outright. With no entry it falls back to AddItem, which ignores
        /// counts of zero or below. With an entry, a count of zero or below deletes it, and any
        /// other count updates the widget.
        /// </summary>
        public void SetItem(string oriName, int count)
        {
            GoodsPropertyCfg property = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            List<BagItem> items = mBagItemLists.FindAll(delegate(BagItem x) { return x.mGoodsProperty == property; });
            if (0 == items.Count)
            {
                AddItem(oriName, count);
            }
            else
            {
                foreach (BagItem item in items)
                {
                    {
                        item.mCount = count;
                        if (item.mCount <= 0)
                        {
                            item.mCount = 0;
                            DeleteItem(property);
                        }
                        else
                        {
                            item.UpdateItem();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name-based variant. It resolves the config, destroys and unlists the entry if present,
        /// then refreshes the detail panel without repositioning the table.
        /// </summary>
        private void DeleteItem(string oriName)
        {
            GoodsPropertyCfg property = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
            BagItem item = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty == property; });
            if (null != item)
            {
                item.Destroy();
                mBagItemLists.Remove(item);
            }
            RefreshXiangXiMiaoSu();
        }

        /// <summary>
        /// Config-based variant used by RemoveItem and SetItem. After removal, the current table is
        /// repositioned and its child list re-read before RefreshXiangXiMiaoSu picks the first
        /// child, so the panel does not show the deleted item.
        /// </summary>
        private void DeleteItem(GoodsPropertyCfg property)
        {
            BagItem item = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty == property; });
            if (null != item)
            {
                item.Destroy();
                mBagItemLists.Remove(item);
            }
            // Only the visible tab's table is repositioned. The other tabs are laid out again when
            // their tab is next clicked.
            mCurrentTable.Reposition();
			mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        /// <summary>
        /// Keeps the detail panel in step with the current tab. With one or more children it
        /// selects the first as if clicked. With a null or empty list it hides the panel.
        /// </summary>
        private void RefreshXiangXiMiaoSu()
        {
			if (null != mCurContexTableChilds && mCurContexTableChilds.Count > 0)
            {
				OnItemClicked(mCurContexTableChilds[0].gameObject);
            }
            else
            {
                mMiaoshuGO.SetActive(false);
            }
        }

        /// <summary>
        /// Selection handler for item widgets. It clears the selection first, so a click on a
        /// GameObject that belongs to no BagItem leaves nothing selected, and the panel keeps its
        /// previous contents.
        /// </summary>
        public void OnItemClicked(GameObject go)
        {
            mCurSelectItemOriName = "";
            BagItem bItem = mBagItemLists.Find(delegate(BagItem x) { return x.mBagItem == go; });
            if (null != bItem)
            {
                mCurSelectItemOriName = bItem.mGoodsProperty.mOriginalName;
                UpdateMiaoShuUI(bItem);
            }
        }

        /// <summary>
        /// Fills the detail panel only when item is the current selection. A call for any other
        /// item changes nothing, so widget updates for non-selected items never overwrite the
        /// panel.
        /// </summary>
        internal void UpdateMiaoShuUI(BagItem item)
        {
            if (mCurSelectItemOriName == item.mGoodsProperty.mOriginalName)
            {
                if (!mMiaoshuGO.activeSelf)
                {
                    mMiaoshuGO.SetActive(true);
                }

                CommonUtils.SetIcon(mItemMiaoShuIcon, item.mGoodsProperty.mIconAtlasName, item.mGoodsProperty.mIconSpriteName);
                mItemPinZhi.spriteName = item.mPinZhiTexture.spriteName;
                mItemNameLabel.text = item.mGoodsProperty.mDisplayName;
                mItemNameLabel1.text = item.mGoodsProperty.mDisplayName;
                mItemCountLabel.text = item.mCount.ToString();
            }
        }

        /// <summary>
        /// Fills the sell dialog from the selected item and stores the unit price and the owned
        /// count as the clamp limit. The total uses the current mCurSellCount. For example, a price
        /// of 250 with count 3 shows 750, formatted with N0 grouping.
        /// </summary>
        private void UpdateSellUI()
        {
            if (mCurSelectItemOriName != "")
            {
                BagItem bItem = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty.mOriginalName == mCurSelectItemOriName; });
                if (null != bItem)
                {
                    mSellPinZhiIcon.spriteName = bItem.mPinZhiTexture.spriteName;
                    mSellIcon.atlas = bItem.mItemIcon.atlas;
                    mSellIcon.spriteName = bItem.mItemIcon.spriteName;
                    mSellItemName.text = bItem.mGoodsProperty.mDisplayName;
                    mSellItemName1.text = bItem.mGoodsProperty.mDisplayName;
                    mSellItemHaveCount.text = bItem.mCount.ToString();
                    mSellOneItemPrice.text = bItem.mGoodsProperty.mPrice.ToString("N0");
                    mSellCurCount.text = mCurSellCount.ToString();
                    mSellCurMaxCount.text = "/" + bItem.mCount.ToString();
                    mSellZhuiZhongPrice.text = (bItem.mGoodsProperty.mPrice * mCurSellCount).ToString("N0");
                    // The price is stored as int for the later OnSell total recalculations.
                    mCurSellPrice = (int)bItem.mGoodsProperty.mPrice;
                    mCurSellMaxCount = bItem.mCount;
                    CommonUtils.UpdateSuiPianIcon(bItem.mGoodsProperty, mSellSuiPianIcon);
                }
            }
        }

        /// <summary>
        /// Handler for both the sell and the open-box buttons in the detail panel. It does anything
        /// only when an item is selected.
        /// </summary>
        private void OnSellItem(GameObject go)
        {
            if (mCurSelectItemOriName != "")
            {
                mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty.mOriginalName == mCurSelectItemOriName; });
            }
        }

        /// <summary>
        /// Copies the item's icon, quality frame, name and count into the XueHua popup, reusing the
        /// detail panel's child paths, then shows the popup.
        /// </summary>
        private void OnUseGoods(BagItem item)
        {
            UISprite useGoodIcon = this.mXueHua.transform.FindChild(mItemIconName).gameObject.GetComponent<UISprite>();
            UISprite useGoodPinZhi = this.mXueHua.transform.FindChild(mItemPinZhiName).gameObject.GetComponent<UISprite>();
            UILabel useGoodName = this.mXueHua.transform.FindChild(mItemNameTextStr).gameObject.GetComponent<UILabel>();
            UILabel useGoodName1 = this.mXueHua.transform.FindChild(mItemNameTextStr1).gameObject.GetComponent<UILabel>();
            UILabel useGoodCount = this.mXueHua.transform.FindChild(mItemCoutStr).gameObject.GetComponent<UILabel>();
            CommonUtils.SetIcon(useGoodIcon, item.mGoodsProperty.mIconAtlasName, item.mGoodsProperty.mIconSpriteName);
            useGoodPinZhi.spriteName = item.mPinZhiTexture.spriteName;
            useGoodName.text = item.mGoodsProperty.mDisplayName;
            useGoodName1.text = item.mGoodsProperty.mDisplayName;
            useGoodCount.text = item.mCount.ToString();

            this.mXueHua.SetActive(true);
        }

        private void OnMoreOpenBaoXiangSystem()
        {
        }

        /// <summary>
        /// Minus button. It decrements and clamps at 1, then rewrites the count and the total. For
        /// example, going from 1 gives 0, which clamps back to 1.
        /// </summary>
        private void OnSellJianItemClicked(GameObject go)
        {
            mCurSellCount--;
            if (mCurSellCount < 1)
            {
                mCurSellCount = 1;
            }
            mSellCurCount.text = mCurSellCount.ToString();
            mSellZhuiZhongPrice.text = (mCurSellPrice * mCurSellCount).ToString("N0");
        }

        /// <summary>
        /// Plus button. It increments and clamps at mCurSellMaxCount. With 4 owned, the count stops
        /// at 4, and at a price of 250 the total reads 1,000.
        /// </summary>
        private void OnSellJiaItemClicked(GameObject go)
        {
            mCurSellCount++;
            if (mCurSellCount > mCurSellMaxCount)
            {
                mCurSellCount = mCurSellMaxCount;
            }
            mSellCurCount.text = mCurSellCount.ToString();
            mSellZhuiZhongPrice.text = (mCurSellPrice * mCurSellCount).ToString("N0");
        }

        /// <summary>
        /// Max button. It jumps straight to the owned count and recomputes the total.
        /// </summary>
        private void OnSellMaxItemClicked(GameObject go)
        {
            mCurSellCount = mCurSellMaxCount;
            mSellCurCount.text = mCurSellCount.ToString();
            mSellZhuiZhongPrice.text = (mCurSellPrice * mCurSellCount).ToString("N0");
        }

        /// <summary>
        /// Sends one CSellGoods entry with the selected name and the chosen count. The dialog
        /// closes and the counters reset whether or not anything was selected.
        /// </summary>
        private void OnSellOKClicked(GameObject go)
        {
            if (mCurSelectItemOriName != "")
            {
                CCMsgSellGoods cMsgSellGoods = new CCMsgSellGoods();
                CSellGoods cSellGoods = new CSellGoods();
                cSellGoods.oriName = mCurSelectItemOriName;
                cSellGoods.count = mCurSellCount;
                cMsgSellGoods.sellGoods.Add(cSellGoods);
                // The client does not change the bag here. The new count comes back through the
                // goods events handled in OnEvent.
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSellGoods, cMsgSellGoods, ENetSession.ENS_C2S);
            }
            OnSellCloseClicked(null);
        }

        /// <summary>
        /// Resets the counter to 1, the cap to 1 and the price to 0, so the next sale starts clean,
        /// then hides the dialog.
        /// </summary>
        private void OnSellCloseClicked(GameObject go)
        {
            this.mCurSellCount = 1;
            this.mCurSellMaxCount = 1;
            this.mCurSellPrice = 0;
            this.mSellBox.SetActive(false);
        }

        /// <summary>
        /// Multi-open minus. It clamps at 1, the same rule as the sell counter.
        /// </summary>
        private void OnOpenBoxJianItemClicked(GameObject go)
        {
            mCurOpenMoreBaoXiangCount--;
            if (mCurOpenMoreBaoXiangCount < 1)
            {
                mCurOpenMoreBaoXiangCount = 1;
            }
            mMoreOpenBaoXiangSystemCurCount.text = mCurOpenMoreBaoXiangCount.ToString();
        }

        /// <summary>
        /// Multi-open plus. It clamps at mCurOpenMoreBaoMaxCount.
        /// </summary>
        private void OnOpenBoxJiaItemClicked(GameObject go)
        {
            mCurOpenMoreBaoXiangCount++;
            if (mCurOpenMoreBaoXiangCount > mCurOpenMoreBaoMaxCount)
            {
                mCurOpenMoreBaoXiangCount = mCurOpenMoreBaoMaxCount;
            }
            mMoreOpenBaoXiangSystemCurCount.text = mCurOpenMoreBaoXiangCount.ToString();
        }

        /// <summary>
        /// Multi-open max. It sets the counter to the cap.
        /// </summary>
        private void OnOpenBoxMaxItemClicked(GameObject go)
        {
            mCurOpenMoreBaoXiangCount = mCurOpenMoreBaoMaxCount;
            mMoreOpenBaoXiangSystemCurCount.text = mCurOpenMoreBaoXiangCount.ToString();
        }

        /// <summary>
        /// Confirms a multi-open. Clicks less than 1 second after the last open are dropped.
        /// Otherwise the stamp is renewed, a non-single CCMsgOpenBaoXiang goes out for the selected
        /// item, and the dialog closes.
        /// </summary>
        private void OnOpenBoxOKClicked(GameObject go)
        {
            // For example, a second click 0.4 s after the first returns here without sending. The
            // stamp is shared with OnReOpenBaoXiangClick.
            if (Time.realtimeSinceStartup - mBaoWuOpenLastTime < 1f)
            {
                return;
            }

            mBaoWuOpenLastTime = Time.realtimeSinceStartup;

            if (mCurSelectItemOriName != "")
            {
                 CCMsgOpenBaoXiang cMsgOpenBaoXiang = new CCMsgOpenBaoXiang();
                 cMsgOpenBaoXiang.oriName = mCurSelectItemOriName;
                 cMsgOpenBaoXiang.count = mCurOpenMoreBaoXiangCount;
                 // isSingle false marks this as a batch open. Its results come back through
                 // OnOpenBaoXiangMore_Ret.
                 cMsgOpenBaoXiang.isSingle = false;
                 Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgOpenBaoXiang, cMsgOpenBaoXiang, ENetSession.ENS_C2S);
            }
            OnOpenBoxCloseClicked(null);
        }

        /// <summary>
        /// Resets the counter and the cap to 1 and hides the multi-open dialog.
        /// </summary>
        private void OnOpenBoxCloseClicked(GameObject go)
        {
            mCurOpenMoreBaoXiangCount = 1;
            mCurOpenMoreBaoMaxCount = 1;
            mMoreOpenBaoXiangSystem.SetActive(false);
        }

        /// <summary>
        /// Destroys the listed result widgets before hiding the results panel, so the next batch
        /// starts with an empty list.
        /// </summary>
        private void OnMoreOpenBaoXiangSystemMoreItemsClose(GameObject go)
        {
            for (int i = 0; i < mBagMoreBaoXiangItems.Count; ++i)
            {
                mBagMoreBaoXiangItems[i].Destroy();
            }
            mBagMoreBaoXiangItems.Clear();
            mMoreOpenBaoXiangSystemMoreItems.SetActive(false);
        }

        /// <summary>
        /// Makes HunShi the current tab: only its scroll view is active, the open-box button is
        /// hidden, and the sell label gets its text. The other five tab handlers follow the same
        /// steps for their own table.
        /// </summary>
        private void OnBiaoQianHunShiClicked(GameObject go)
        {
            mCurrentTable = mContextHunShiTable;
            mCurrentScrollView = mContextHunShiScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextSuiPianScrollView.gameObject.SetActive(false);
            mContextJinJieScrollView.gameObject.SetActive(false);
            mContextShiGuangScrollView.gameObject.SetActive(false);
            mContextQiTaScrollView.gameObject.SetActive(false);
            mContextBaoXiangScrollView.gameObject.SetActive(false);

            // The open-box button belongs to the box tab only, so every other tab hides it.
            mItemOpenBaoXiang.SetActive(false);

            mItemSellLabel.text = StrTable.getStr(100131u);
            mItemSellLabel1.text = StrTable.getStr(100131u);
            // The table is laid out, the scroll view reset to its start, and the child list read
            // from the table, and only then does RefreshXiangXiMiaoSu select the first child.
            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        private void OnBiaoQianSuiPianClicked(GameObject go)
        {
            mCurrentTable = mContextSuiPianTable;
            mCurrentScrollView = mContextSuiPianScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextHunShiScrollView.gameObject.SetActive(false);
            mContextJinJieScrollView.gameObject.SetActive(false);
            mContextShiGuangScrollView.gameObject.SetActive(false);
            mContextQiTaScrollView.gameObject.SetActive(false);
            mContextBaoXiangScrollView.gameObject.SetActive(false);

            mItemOpenBaoXiang.SetActive(false);
            mItemSellLabel.text = StrTable.getStr(100131u);
            mItemSellLabel1.text = StrTable.getStr(100131u);
            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        private void OnBiaoQianJinJieClicked(GameObject go)
        {
            mCurrentTable = mContextJinJieTable;
            mCurrentScrollView = mContextJinJieScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextHunShiScrollView.gameObject.SetActive(false);
            mContextSuiPianScrollView.gameObject.SetActive(false);
            mContextShiGuangScrollView.gameObject.SetActive(false);
            mContextQiTaScrollView.gameObject.SetActive(false);
            mContextBaoXiangScrollView.gameObject.SetActive(false);

            mItemOpenBaoXiang.SetActive(false);
            mItemSellLabel.text = StrTable.getStr(100131u);
            mItemSellLabel1.text = StrTable.getStr(100131u);
            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        private void OnBiaoQianShiGuangClicked(GameObject go)
        {
            mCurrentTable = mContextShiGuangTable;
            mCurrentScrollView = mContextShiGuangScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextHunShiScrollView.gameObject.SetActive(false);
            mContextSuiPianScrollView.gameObject.SetActive(false);
            mContextJinJieScrollView.gameObject.SetActive(false);
            mContextQiTaScrollView.gameObject.SetActive(false);
            mContextBaoXiangScrollView.gameObject.SetActive(false);

            mItemOpenBaoXiang.SetActive(false);
            mItemSellLabel.text = StrTable.getStr(100131u);
            mItemSellLabel1.text = StrTable.getStr(100131u);
            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        private void OnBiaoQianQiTaClicked(GameObject go)
        {
            mCurrentTable = mContextQiTaTable;
            mCurrentScrollView = mContextQiTaScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextHunShiScrollView.gameObject.SetActive(false);
            mContextSuiPianScrollView.gameObject.SetActive(false);
            mContextJinJieScrollView.gameObject.SetActive(false);
            mContextShiGuangScrollView.gameObject.SetActive(false);
            mContextBaoXiangScrollView.gameObject.SetActive(false);

            mItemOpenBaoXiang.SetActive(false);
            mItemSellLabel.text = StrTable.getStr(100131u);
            mItemSellLabel1.text = StrTable.getStr(100131u);
            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        /// <summary>
        /// Box tab. Like the other tabs, plus it shows the open-box button and relabels both
        /// buttons with box-specific StrTable text.
        /// </summary>
        private void OnBiaoQianBaoXiangClicked(GameObject go)
        {
            mCurrentTable = mContextBaoXiangTable;
            mCurrentScrollView = mContextBaoXiangScrollView;
            mCurrentScrollView.gameObject.SetActive(true);
            mContextHunShiScrollView.gameObject.SetActive(false);
            mContextSuiPianScrollView.gameObject.SetActive(false);
            mContextJinJieScrollView.gameObject.SetActive(false);
            mContextShiGuangScrollView.gameObject.SetActive(false);
            mContextQiTaScrollView.gameObject.SetActive(false);

            mItemOpenBaoXiang.SetActive(true);
            mItemSellLabel.text = StrTable.getStr(100132u);
            mItemSellLabel1.text = StrTable.getStr(100132u);
            mItemOpenBaoXiangLabel.text = StrTable.getStr(100133u);
            mItemOpenBaoXiangLabel1.text = StrTable.getStr(100133u);

            mCurrentTable.Reposition();
            mCurrentScrollView.ResetPosition();
            mCurContexTableChilds = mCurrentTable.GetChildList();
            RefreshXiangXiMiaoSu();
        }

        /// <summary>
        /// Close button and backdrop handler. It closes the whole window.
        /// </summary>
        private void OnCloseClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Ends a reward playback. It hides the reward panel, destroys the reward widgets, clears
        /// the showcase lists and the tween delegate, and resets the tween index to 0 so the next
        /// open starts from the first reward.
        /// </summary>
        private void BaoWuClose()
        {
            mOpenBaoXiang.SetActive(false);
            for (int i = 0; i < mBagBaoXiangItems.Count; ++i)
            {
                mBagBaoXiangItems[i].Destroy();
            }
            mBagBaoXiangItems.Clear();

            mWuJiangZhanShiItems.Clear();
            mWuJiangZhanShiedID.Clear();

            mBaoWuEventDelegate = null;

            mCurTweenItemId = 0;
        }

        /// <summary>
        /// Shows the reward panel for mCurSelectBaoXiangOriName with the coloured name, an X and
        /// the remaining count. Quality picks the opened-box sprite: 1 and 2 share one sprite, 3
        /// has its own, and 4 and 5 share a third. Any other quality leaves the sprite unchanged.
        /// </summary>
        private void BaoWuOpen()
        {
            mOpenBaoXiang.SetActive(true);
            if (mCurSelectBaoXiangOriName != "")
            {
                BagItem bItem = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty.mOriginalName == mCurSelectBaoXiangOriName; });
                if (null != bItem)
                {
                    mBaoWuLabel.text = CommonUtils.GoodsOrEquipColorText(mCurSelectBaoXiangOriName) + " X " + bItem.mCount;
                    switch (bItem.mGoodsProperty.mQuality)
                    {
                        case 1:
                        case 2:
                            CommonUtils.SetIcon(mBaoWuSprite, "JiChuTuBiao_New_2", "tongbaoxiang_dakai");
                            break;
                        case 3:
                            CommonUtils.SetIcon(mBaoWuSprite, "JiChuTuBiao_New_2", "yinbaoxiang_dakai");
                            break;
                        case 4:
                        case 5:
                            CommonUtils.SetIcon(mBaoWuSprite, "JiChuTuBiao_New_2", "jingbaoxiang_dakai");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Claim button. It ends the playback, then offers the reopen panel if boxes of the same
        /// name remain. The label is updated even when the count is 0. At 0 the panel stays hidden
        /// and the box selection is cleared.
        /// </summary>
        private void OnBaoWuClick(GameObject go)
        {
            BaoWuClose();
            if (mCurSelectBaoXiangOriName != "")
            {
                BagItem bItem = mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty.mOriginalName == mCurSelectBaoXiangOriName; });
                if (null != bItem)
                {
                    mReOpenBaoWuLabel.text = CommonUtils.GoodsOrEquipColorText(mCurSelectBaoXiangOriName) + " X " + bItem.mCount;
                    // The count read here is whatever the goods events have already applied to
                    // this entry.
                    if (bItem.mCount > 0)
                    {
                        mReOpenBaoXiang.SetActive(true);
                        // Same quality buckets as BaoWuOpen, but with the closed-box sprites.
                        switch (bItem.mGoodsProperty.mQuality)
                        {
                            case 1:
                            case 2:
                                CommonUtils.SetIcon(mReOpenBaoWuSprite, "JiChuTuBiao_New_2", "tongbaoxiang_guanbi");
                                break;
                            case 3:
                                CommonUtils.SetIcon(mReOpenBaoWuSprite, "JiChuTuBiao_New_2", "yinbaoxiang_guanbi");
                                break;
                            case 4:
                            case 5:
                                CommonUtils.SetIcon(mReOpenBaoWuSprite, "JiChuTuBiao_New_2", "jingbaoxiang_guanbi");
                                break;
                        }
                    }
                    else
                    {
                        mCurSelectBaoXiangOriName = "";
                    }
                }
            }
        }
        /// <summary>
        /// Close button on the reward panel. It ends the playback the same way the claim button
        /// does, but never offers a reopen.
        /// </summary>
        private void OnBaoWuClose(GameObject go)
        {
            BaoWuClose();
        }

        /// <summary>
        /// Reopen button. Clicks within 0.5 s of the last open are dropped. Otherwise it adopts the
        /// detail selection as the box being opened, builds a single-open message, shows the reward
        /// panel and disables its buttons until playback ends.
        /// </summary>
        private void OnReOpenBaoXiangClick(GameObject go)
        {
            if (Time.realtimeSinceStartup - mBaoWuOpenLastTime < 0.5f)
            {
                return;
            }

            mBaoWuOpenLastTime = Time.realtimeSinceStartup;

            // The box name comes from the detail panel's selection at the moment of the click.
            mCurSelectBaoXiangOriName = mCurSelectItemOriName;

            mReOpenBaoXiang.SetActive(false);
            CCMsgOpenBaoXiang cMsgOpenBaoXiang = new CCMsgOpenBaoXiang();
            cMsgOpenBaoXiang.oriName = mCurSelectBaoXiangOriName;
            cMsgOpenBaoXiang.count = 1;
            cMsgOpenBaoXiang.isSingle = true;

            BaoWuOpen();
            // Disabling also stamps the start time that Update's ten-second watchdog measures
            // from.
            EnableOpenBaoXiangButton(false);
        }

        /// <summary>
        /// Shows or hides the reward panel's claim and close buttons together, so a playback cannot
        /// be left halfway. Only disabling records a start time.
        /// </summary>
        private void EnableOpenBaoXiangButton(bool enable)
        {
            mEnableOpenBaoXiangButton = enable;
            if (!enable)
            {
                mEnableOpenBaoXiangButtonStartTime = Time.realtimeSinceStartup;
            }
            mOpenBaoXiang.transform.FindChild(mBaoWuLingQuButtonStr).gameObject.SetActive(enable);
            mOpenBaoXiang.transform.FindChild(mBaoWuCloseStr).gameObject.SetActive(enable);
        }

        /// <summary>
        /// Hides only the reopen panel and keeps the box selection.
        /// </summary>
        private void OnReOpenBaoXiangClose(GameObject go)
        {
            mReOpenBaoXiang.SetActive(false);
        }

        /// <summary>
        /// Reply to a single open. Outside the open state it does nothing. Otherwise it shows the
        /// reward panel and starts playback with the tween index as left by BaoWuClose or Close.
        /// Its return value is always true.
        /// </summary>
        public bool OnOpenBaoXiang_Ret(CCMsgOpenBaoXiang_Ret openBaoXiangRet)
        {
            if (mState != UIModulesState.open)
            {
                return true;
            }
            BaoWuOpen();
            OnBagBaoXiangItemTweenFinished();

            return true;
        }


        /// <summary>
        /// Reply to a multi-open. It shows the results panel, lays out its table and resets the
        /// scroll view to the start. Like the single reply, it ignores replies while the window is
        /// not open.
        /// </summary>
        public bool OnOpenBaoXiangMore_Ret(CCMsgOpenBaoXiang_Ret openBaoXiangRet)
        {
            if (mState != UIModulesState.open)
            {
                return true;
            }
            mMoreOpenBaoXiangSystemMoreItems.SetActive(true);
            mMoreOpenBaoXiangSystemMoreItemsTable.Reposition();
            mMoreOpenBaoXiangSystemMoreItemsScrollView.ResetPosition();

            return true;
        }

        /// <summary>
        /// Steps reward playback forward, one call per finished tween. With 3 rewards: at index 0
        /// it starts item 0 and moves to 1. Each later call cleans up the previous item, starts the
        /// next one and increments. At index 3 no item is left, the index becomes 4, which exceeds
        /// 3, and the buttons are re-enabled.
        /// </summary>
        public void OnBagBaoXiangItemTweenFinished()
        {
            if (mCurTweenItemId > 0)
            {
                // Index minus one is the item whose tween just ended. Its delegates are removed so
                // a replayed tween does not call back into this method again.
                mBagBaoXiangItems[mCurTweenItemId - 1].mTweenScale.RemoveOnFinishedAll();

                //字面意思，编辑器内改变状态，同步复制到代码
                mBagBaoXiangItems[mCurTweenItemId - 1].mBagItem.SetActive(true);
                mBagBaoXiangItems[mCurTweenItemId - 1].mBagItem.SetActive(false);
                mBagBaoXiangItems[mCurTweenItemId - 1].mBagItem.SetActive(true);
            }

            // An item whose award type is 2 and that has not been shown yet pauses the sequence at
            // the same index. The EN_SG_VIEW_WUJIANG_FINISH event then calls this method again,
            // finds the index recorded, and plays the item normally.
            if (mBagBaoXiangItems.Count > mCurTweenItemId)
            {
                if (!mWuJiangZhanShiedID.Contains(mCurTweenItemId) && mBagBaoXiangItems[mCurTweenItemId].mAwardInfo != null && mBagBaoXiangItems[mCurTweenItemId].mAwardInfo.type == 2)
                {
                    WuJiangZhanShi(mBagBaoXiangItems[mCurTweenItemId].mAwardInfo);
                    mWuJiangZhanShiedID.Add(mCurTweenItemId);
                    // Returning here keeps mCurTweenItemId unchanged, so the same item is handled
                    // again on re-entry.
                    return;
                }
                // Activates the item and chains the next step onto its scale tween's onFinished
                // list.
                mBagBaoXiangItems[mCurTweenItemId].SetActive();
                mBaoWuEventDelegate = new EventDelegate(OnBagBaoXiangItemTweenFinished);
                mBagBaoXiangItems[mCurTweenItemId].mTweenScale.onFinished.Add(mBaoWuEventDelegate);

            }
            mCurTweenItemId++;
            // Only going past the last item re-enables the buttons. With an empty reward list, the
            // first call moves the index from 0 to 1 and re-enables at once.
            if (mCurTweenItemId > mBagBaoXiangItems.Count)
            {
                EnableOpenBaoXiangButton(true);
            }
        }

        /// <summary>
        /// Subscribes to the finish event first, then posts EN_OPEN_SG_VIEW_WUJIANG_UI with
        /// display, model, star and description data taken from the main player's data for
        /// awardInfo.roles.index. The finish event resumes playback through OnEvent.
        /// </summary>
        private void WuJiangZhanShi(NetProto.CCMsgDrawBaoXiangAwrad awardInfo)
        {
            // Registered before the post, so a finish that arrives quickly is still received.
            eventReciver.RegisterEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH);

            WuJiangInfo theWuJiangData = PlayState.mainPlayer.GetWuJiangDataByID(awardInfo.roles.index);

            Event evt_OpenSG_View_WuJiang_UI = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
            evt_OpenSG_View_WuJiang_UI.AddParam(
                "Type", 1
            );
            evt_OpenSG_View_WuJiang_UI.AddParam(
                "DisPlayName", theWuJiangData.WuJiangCfg.strName
            );
            evt_OpenSG_View_WuJiang_UI.AddParam(
                "ModeName", theWuJiangData.WuJiangCfg.strModel
            );
            evt_OpenSG_View_WuJiang_UI.AddParam(
                "StarCount", theWuJiangData.Stars
            );

            evt_OpenSG_View_WuJiang_UI.AddParam(
                "WuJiangCfg", theWuJiangData.WuJiangCfg
            );

            evt_OpenSG_View_WuJiang_UI.AddParam(
                "HeroDingWei", theWuJiangData.WuJiangCfg.mDingWeiDesc
            );

            evt_OpenSG_View_WuJiang_UI.AddParam(
                "HeroDesc", theWuJiangData.WuJiangCfg.mLifeDesc
            );

            Singleton<EventManager>.GetSingleton().PostEvent(evt_OpenSG_View_WuJiang_UI);
        }

        /// <summary>
        /// Keeps the box-tab marker in step with holdings after any goods change. A change to the
        /// box currently being opened triggers a lookup of its entry.
        /// </summary>
        private void BaoXiangOnGoodsModify(string goodsOrignalName)
        {
            mBaoXiangTiShi.SetActive(PlayState.mainPlayer.hasBaoXiang());

            if (goodsOrignalName == mCurSelectBaoXiangOriName)
            {
                mBagItemLists.Find(delegate(BagItem x) { return x.mGoodsProperty.mOriginalName == mCurSelectBaoXiangOriName; });
            }
        }

        /// <summary>
        /// Public refresh of the double-pay-card marker. The null check lets it be called while the
        /// window is closed, when the reference is null.
        /// </summary>
        public void SetDoublePayCardTiShi()
        {
            if (mDoublePayCardTiShiGameObject != null)
            {
                mDoublePayCardTiShiGameObject.SetActive(PlayState.mainPlayer.hasDoublePayCard());
            }
        }

        /// <summary>
        /// Per-frame tick. It runs the stalled-playback watchdog first, then the once-a-second
        /// double-charge-card countdown for the selected item.
        /// </summary>
        public void Update(float deltaTime)
        {
            // If the reward buttons have stayed disabled for more than 10 s, each frame forces one
            // playback step until the index passes the end and the buttons come back.
            if (!mEnableOpenBaoXiangButton
                && Time.realtimeSinceStartup - mEnableOpenBaoXiangButtonStartTime > 10f
                )
            {
                OnBagBaoXiangItemTweenFinished();
            }

            // deltaTime is summed into TimeCount, and the countdown block runs once the sum
            // reaches 1.
            TimeCount += deltaTime;
            if (TimeCount >= 1)
            {
                // Returns early when no config matches the selected name, for example when nothing
                // is selected.
                GoodsPropertyCfg goodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mCurSelectItemOriName);
                if (goodsCfg == null)
                    return;
                // Only double-charge cards with a duration parameter get a countdown.
                // mCustomParam2 is read as a number of days.
                if (goodsCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_DOUBLE_CHARGECARD
                    && goodsCfg.mCustomParam2 != null)
                {
                    //查询玩家可用的双倍充值卡
                    DoubleChargeCardInfo cardInfo = null;
                    // Linear search of the activity manager's card list for the first entry whose
                    // oriName matches the selection.
                    for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo.Count; i++)
                    {
                        if ((mCurSelectItemOriName == Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo[i].oriName))
                        {
                            cardInfo = Singleton<ActivityPropertyMgr>.GetSingleton().mDoubleChargeCardInfo[i];
                            break;
                        }
                    }

                    DateTime now = CommonUtils.TimeNow;
                    DateTime curTime = CommonUtils.TimeNow;
                    string showTime = null;

                    if (cardInfo != null)
                    {
                        // The card's acquisition time is parsed with the fixed "yyyy-MM-dd
                        // HH:mm:ss" pattern and a null format provider.
                        curTime = DateTime.ParseExact(cardInfo.getTime, "yyyy-MM-dd HH:mm:ss", null);
                        showTime = null;
                    }
                    // With no card, or with the full duration already elapsed, the label shows the
                    // expiry text and the countdown stops.
                    if (cardInfo == null || (now - curTime).TotalDays >= Convert.ToDouble(goodsCfg.mCustomParam2))
                    {
                        mDoublePayCardTimeLabel.text = StrTable.getStr(101271u);
                        return;
                    }
                    DateTime countdownNow = CommonUtils.TimeNow;

                    if ((now - curTime).TotalDays >= Convert.ToDouble(goodsCfg.mCustomParam2))
                    {
                        mDoublePayCardTimeLabel.text = StrTable.getStr(101271u);
                    }
                    // Remaining time is the duration in seconds minus the elapsed seconds, split
                    // into days, hours, minutes and seconds. For example, a duration of 3 days
                    // with 1 d 2 h 30 min 15 s elapsed leaves 163785 s, which splits into 1 day,
                    // 21 h, 29 min and 45 s.
                    double elapsedSeconds = (countdownNow - curTime).TotalSeconds;
                    double leftSeconds = Convert.ToInt32(goodsCfg.mCustomParam2) * 24 * 60 * 60 - elapsedSeconds;
                    double day = (int)(leftSeconds / (24 * 60 * 60));
                    double leftAfterDay = leftSeconds - day * 24 * 60 * 60;
                    double hour = (int)(leftAfterDay / (60 * 60));
                    double leftAfterHour = leftAfterDay - hour * 60 * 60;
                    double minute = (int)(leftAfterHour / 60);
                    double second = leftAfterHour - minute * 60;
                    // The largest non-zero unit picks the format. With 1 day left, the day, hour
                    // and minute format gets (1, 21, 29). The seconds-only text appears once less
                    // than a minute remains.
                    if (day > 0)
                    {
                        showTime = string.Format(StrTable.getStr(100065u), (int)day, (int)hour, (int)minute);
                    }
                    else if (hour > 0)
                    {
                        showTime = string.Format(StrTable.getStr(100066u), (int)hour, (int)minute);
                    }
                    else if (minute > 0)
                    {
                        showTime = string.Format(StrTable.getStr(100067u), (int)minute);
                    }
                    else
                    {
                        showTime = string.Format(StrTable.getStr(100068u), (int)second);
                    }
                    // A negative remainder shows a separate StrTable text instead of the formatted
                    // countdown.
                    if (leftAfterHour < 0)
                    {
                        mDoublePayCardTimeLabel.text = StrTable.getStr(101272u);
                        return;
                    }
                    mDoublePayCardTimeLabel.text = showTime;
                }
            }
        }
    }
}
