/*
 * Runs a shop screen for one of three shop types: it shows the player's stored goods list, opens a
 * detail popup for a chosen item, and sends refresh and buy requests to the server. Init must run
 * first, because Open uses the persistent red-point dictionary and the event receiver that Init
 * creates. Open builds a fresh NonPersistenLogicMember that every later step reads; Close destroys
 * it and sets it to null. Server replies come back through GetGoodsInfo, which rebuilds the item
 * list, and BuyGoodsRef, which marks one slot sold out. The refresh price is picked from a
 * '|'-separated config string, indexed by the number of refreshes already used.
 */
using NetProto;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// type=NetProto.EShopType.EST_PLAYER-----玩家商店
    /// type=NetProto.EShopType.EST_UNION-----公会商店
    /// type=NetProto.EShopType.EST_BATTLE-----战场商店
    /// 在做逻辑判断时候需要注意注意
    /// </summary>
    class CommonShopUI : BaseUI
    {
        private string mUIName = "CommonShop";

        //正常商店
        private string mNormalShop_DaoJiShi = "XianShi_5_20/BaiHuo/DaoJiShi";
        /// <summary>
        /// These paths are resolved with FindChild under the main shop UI root in Open and
        /// GetGoodsInfo, not under the detail popup.
        /// </summary>
        private string mNormalShop_ShuaXingCiShu = "XianShi_5_20/BaiHuo/ShuaXingCiShu";
        private string mNormalShopContainer = "XianShi_5_20/ShangPing/BaiHuo_Table";
        private string mRefreshButton = "XianShi_5_20/ShuaXing";
        private string mRefreshCost = "XianShi_5_20/ShuaXing/Cost";

        //商品详情
        private string mGoodsDetailPopUI = "GoodsDetailInfo";//物品详情UI名字
        private string mClosePop = "Close";//关闭购买弹出面板
        private string mBuyBtn = "BuyBtn";//点击购买按钮

        /// <summary>
        /// From here down, paths are resolved under the detail popup root in SetGoodsBuyInfo.
        /// mGoodsSptire is also the parent of quality children named "1" to "5".
        /// </summary>
        private string mGoodsName = "Goods/GoodsName";//物品名字
        private string mGoodsSptire = "Goods/GoodsSptire"; // 物品图片
        private string mIsSuiPian = "Goods/GoodsSptire/SuiPian";
        private string mGoodsBuyCount = "Goods/BuyCount";//购买数量
        private string mGoodsMiaoShu = "Goods/GoodsMiaoShu";//物品描述

        private string mMineGoodsCountText = "Goods/MineGoodsCount"; //可以兑换多少

        private string mPrice = "Goods/Price"; //价格
        private string mHuoBi_JinBi = "Goods/Price/HuoBi/JinBi"; //金币
        private string mHuoBi_HongZuan = "Goods/Price/HuoBi/HongZuan";//红钻
        private string mHuoBi_LanZuan = "Goods/Price/HuoBi/LanZuan";//蓝钻
        private string mHuoBi_Union = "Goods/Price/HuoBi/GongHuiBi";//工会币

        /// <summary>
        /// Copied from the shop config in Open. RefreshOnClick and GetGoodsInfo both reject an
        /// empty value or one without '|', so a single price with no separator counts as a config
        /// error. Example: "10|20|50" gives 20 when refresh_count is 1, and 50 for any count of 2
        /// or more.
        /// </summary>
        private string strRefreshSpend = "";//刷新花费
   
        /// <summary>
        /// Set in SetGoodsBuyInfo and sent as FieldNum in the buy request. BuyGoodsRef matches the
        /// returned FieldNum against list positions, so the reply reaches the right slot only when
        /// this ID equals the item's index.
        /// </summary>
        private int iNowClickGoodsID;

        /// <summary>
        /// Open sets this to the shop's own currency for the top bar. SetGoodsBuyInfo then replaces
        /// it per item, and OnBuyGoods reads it to pick which balance to check.
        /// </summary>
        private PublicEnum.MoneyType moneyType;
        /// <summary>
        /// Price of the item last shown in the popup; OnBuyGoods compares it with the chosen
        /// balance.
        /// </summary>
        private int iGoodsPrice;

        /// <summary>
        /// Static, so it keeps its value across openings. BuyGoodsRef compares the bought hero's
        /// config ID with it, opens FirstGetNewHeroUI on a match, and then resets it to 0.
        /// </summary>
        public static int GetNewHeroID = 0;

        /// <summary>
        /// One wrapper per goods slot, in the order the server sent them; AddGoodsItem passes each
        /// wrapper its index. The list lives outside NonPersistenLogicMember, so it survives Close,
        /// but Close always leaves it empty.
        /// </summary>
        private List<GoodsItemAttribute> listGoodsAttribute = new List<GoodsItemAttribute>();

        #region 生命周期
        /// <summary>
        /// Created new on each Open and set to null by Close. Every method that reads it assumes
        /// the screen is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across openings, so red-point flags per shop type persist
        /// while the screen is closed.
        /// </summary>
        public class PersistenLogicMember
        {
            //商店类型 ----- 红点 
            public Dictionary<NetProto.EShopType, bool> mRedPointOfShop = new Dictionary<NetProto.EShopType, bool>();
        }
        public PersistenLogicMember mPersistenLogicMember;


        /// <summary>
        /// State that exists only while the screen is open: widget references, the shop type and
        /// the current goods info.
        /// </summary>
        class NonPersistenLogicMember
        {
            public Dictionary<int, GameObject> mAllGoodsItems_Shop = new Dictionary<int, GameObject>(); //商品物品GameObject字典

            /// <summary>
            /// Goods items are placed under this table. GetGoodsInfo sets repositionNow after a
            /// rebuild so the table lays the new items out again.
            /// </summary>
            public UITable mStoreTable;//非神秘商店的表
            public UILabel mRefreshCount;//刷新剩余次数
            public UILabel mNextRefreshTime;//下次刷新时间

            public UI2DBase mGoodsDetailPop = null;

            /// <summary>
            /// Open overwrites this with the requested type before anything reads it.
            /// </summary>
            public NetProto.EShopType mShopType = NetProto.EShopType.EST_PLAYER;//默认为玩家商店
            /// <summary>
            /// Open assigns the player attribute's own object, so sold-out flags written by
            /// BuyGoodsRef change that shared object until GetGoodsInfo swaps in another instance.
            /// </summary>
            public MsgShopInfo listShopInfo = null; //拿到的商品列表


            /// <summary>
            /// Only drops references. Close hides and destroys the popup UI itself before calling
            /// this.
            /// </summary>
            public void Destory()
            {
                mGoodsDetailPop = null;
                if (listShopInfo != null)
                {
                    listShopInfo = null;
                }
            }


            public void Update(float deltaTime)
            {


            }
        }

        /// <summary>
        /// Created in Init with OnEvent as its callback. Only the refresh-effect event is
        /// registered, and only while the screen is open.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open and undone in Close, so PLAY_SHOP_REFRESH_EFFECT reaches
        /// OnEvent only while the screen is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.PLAY_SHOP_REFRESH_EFFECT);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.PLAY_SHOP_REFRESH_EFFECT);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Must run before Open, because Open uses mPersistenLogicMember through
        /// SetAutoRefreshState and uses mEventReceiver when registering events.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Sets the receiver to null. The refresh-effect event is unregistered by Close, not here.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();


            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once if already open, so calling it with a different shop type does not
        /// switch shops; Close has to run first. The steps must set mState to open before
        /// GetGoodsInfo, which draws only in that state.
        /// </summary>
        public void Open(NetProto.EShopType type)
        {
            if (UIModulesState.open == mState)
                return;

            RegistUpdate();
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mShopType = type;

            // The main screen sits at Level_1000 and the detail popup at Level_1910, so the popup
            // draws above the goods list.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();

            //拿到商店的initShopInfo
            if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_PLAYER)
            {
                // Each known type picks its shop info from the player attribute and its currency
                // for the top bar. Any other type only logs an error, leaving listShopInfo null
                // and moneyType as it was.
                mNonPersistenLogicMember.listShopInfo = PlayState.mainPlayer.Attribute.mShopInfos;
                moneyType = PublicEnum.MoneyType.MT_TILI;
            }
            else if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_UNION)
            {
                mNonPersistenLogicMember.listShopInfo = PlayState.mainPlayer.Attribute.mUnionShopInfos;
                moneyType = PublicEnum.MoneyType.MT_UNIONBI;
            }
            else if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_BATTLE)
            {
                mNonPersistenLogicMember.listShopInfo = PlayState.mainPlayer.Attribute.mBattlefieldShopInfos;
                moneyType = PublicEnum.MoneyType.MT_BattlePrize;
            }
            else
            {
                Debug.LogError("没有找到这个类型的商店，检查代码");
            }
            //拿到弹出详情UI
            mNonPersistenLogicMember.mGoodsDetailPop = Singleton<UIManager>.GetSingleton().Create2DUI(mGoodsDetailPopUI, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            // Shown and then deactivated at once, so the popup exists with its buttons bound but
            // stays hidden until SetGoodsBuyInfo activates it.
            mNonPersistenLogicMember.mGoodsDetailPop.Show();
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
            //配置信息
            ShopPropertyCfg mConfig = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType);

            //关闭其他的UI界面
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            //注册一些返回事件
            UIEventListener.Get(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild("HeiDi").gameObject).onClick += HidePopPanle;
            // Both the close button and the HeiDi backdrop call HidePopPanle. The buy button calls
            // OnBuyGoods through the same delayed binding.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, mClosePop).gameObject, 1,
                new UIEventListener.VoidDelegate[] { HidePopPanle }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, mBuyBtn).gameObject, 1,
                new UIEventListener.VoidDelegate[] { OnBuyGoods }, null, null, false);

            //注册顶部UI
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // The top bar lists red diamonds, blue diamonds, this shop's currency and gold, and
            // its back button runs CloseOnClick.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, mConfig.mName, new List<PublicEnum.MoneyType> { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, moneyType,PublicEnum.MoneyType.MT_JinBi });

            mNonPersistenLogicMember.mNextRefreshTime = mUI2DBase.GameObject.transform.FindChild(mNormalShop_DaoJiShi).GetComponent<UILabel>();
            // Writes the next refresh hour padded to two digits, e.g. 9 becomes "09 : 00".
            // GetGoodsInfo, called later in Open, overwrites this as "09:00".
            mNonPersistenLogicMember.mNextRefreshTime.text = string.Format("{0:D2} : 00", mConfig.GetNextGoodsRefreshTime());
            //注册刷新按钮和读表
            strRefreshSpend = mConfig.mRefreshiSpend;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRefreshButton).gameObject, 1,
                new UIEventListener.VoidDelegate[] { RefreshOnClick }, null, null, false);

            mNonPersistenLogicMember.mStoreTable = mUI2DBase.GameObject.transform.FindChild(mNormalShopContainer).GetComponent<UITable>();

            mNonPersistenLogicMember.mRefreshCount = mUI2DBase.GameObject.transform.FindChild(mNormalShop_ShuaXingCiShu).GetComponent<UILabel>();
            // A configured count above 99 hides the remaining-count label, but its text is still
            // written below.
            if (mConfig.mRefreshCount > 99)
            {
                mUI2DBase.GameObject.transform.FindChild(mNormalShop_ShuaXingCiShu).gameObject.SetActive(false);
            }
            // Remaining count is the config total minus refreshes used. Example: 5 allowed and
            // refresh_count 2 gives "3/5".
            mNonPersistenLogicMember.mRefreshCount.text = (mConfig.mRefreshCount - mNonPersistenLogicMember.listShopInfo.refreash_count).ToString() + "/" + mConfig.mRefreshCount.ToString();

            // Has to come before GetGoodsInfo, or the list, price and labels would not be drawn.
            mState = UIModulesState.open;

            // Sets this shop type's red-point flag to false while the screen is open.
            SetAutoRefreshState(type, false);

            // Passes the stored info object, whose shopType has to match the requested type for
            // anything to be drawn.
            GetGoodsInfo(mNonPersistenLogicMember.listShopInfo);

            //消除红点
            if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_PLAYER)
            {
                // Clears the red points tied to this shop type. The player shop clears two, and
                // other types only log a warning.
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsNewShop>().ChangeState(EEventName.EN_NONE);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<DaTingShiChangRedPoint>().ChangeState(EEventName.EN_NONE);
            }
            else if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_UNION)
            {
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<GongHuiDaTingShangDianRedPoint>().ChangeState(EEventName.EN_NONE);
            }
            else if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_BATTLE)
            {
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<BattlefieldShopRedPoint>().ChangeState(EEventName.EN_NONE);
            }
            else
            {
                Debug.LogWarning("这个类型的商店还没有红点");
            }

            // Registered last, so a refresh-effect event cannot arrive before the items exist.
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Does nothing unless open. RecordLastOpenTime needs the shop type, so it runs
                // before mNonPersistenLogicMember is set to null; goods items are destroyed before
                // the popup and the main UI.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                //记录唯一的刷新时间
                RecordLastOpenTime();

                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                // Destroys every goods item object and empties the list, so a later Open starts
                // with no items.
                ClearGoodsAttrList(listGoodsAttribute);

                mNonPersistenLogicMember.mGoodsDetailPop.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mNonPersistenLogicMember.mGoodsDetailPop);
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                // Unregisters the top bar back handler after the screen is destroyed, so its back
                // button no longer calls CloseOnClick.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                ClosePost();
            }
        }
        #endregion
        /// <summary>
        /// Acts only while open. It plays the refresh effect on every current item when the event's
        /// "info" parameter equals this screen's shop type, and skips it when there are no items.
        /// It always returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                EEventName name = evt.GetName();
                switch (name)
                {
                    case EEventName.PLAY_SHOP_REFRESH_EFFECT:
                        if (listGoodsAttribute.Count == 0)
                            break;
                        NetProto.EShopType t = (NetProto.EShopType)evt.GetParam("info");
                        if (t != mNonPersistenLogicMember.mShopType)
                            break;
                        for (int i = 0; i < listGoodsAttribute.Count; i++)
                        {
                            listGoodsAttribute[i].PlayEffect();
                        }
                        break;
                    default:
                        break;

                }
            }
            return false;
        }

        #region 商品相关
        /// <summary>
        /// Checks, in order: the refresh limit, the price config, the combined diamond balance, and
        /// the prompt for paying partly with the second diamond balance. It sends the refresh
        /// request only if none of these stops it. The limit comes from the config count, while the
        /// price index is clamped to the price array separately.
        /// </summary>
        private void RefreshOnClick(GameObject go)
        {
            //判断刷新次数是否超过
            int iRefreashCount = 0;
            iRefreashCount = mNonPersistenLogicMember.listShopInfo.refreash_count;

            //判断刷新次数是否超过
            if (mNonPersistenLogicMember.listShopInfo.refreash_count >= Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType).mRefreshCount)
            {
                // At or over the configured limit, this plays a sound and posts a short prompt,
                // and no request is sent.
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005");
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                eve.AddParam("MSG", StrTable.getStr(100471u));
                Singleton<EventManager>.GetSingleton().PostEvent(eve);
                return;
            }

            string[] strArray;
            // Each split entry must parse as an int; Convert.ToInt32 throws FormatException on
            // anything else.
            if (strRefreshSpend != "" && strRefreshSpend.Contains("|"))
                strArray = strRefreshSpend.Split('|');
            else
            {
                UnityEngine.Debug.LogError("PlayerShop 刷新消耗配置有问题");
                return;
            }
           
                // A count past the last price reuses the last one. Example: 3 prices and
                // refresh_count 4 gives index 2.
                if (mNonPersistenLogicMember.listShopInfo.refreash_count >= strArray.Length)
                {
                    iRefreashCount = strArray.Length - 1;
                }
            
            //判断钻石数量
            if (((Convert.ToInt32(strArray[iRefreashCount]) > (PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB))))
            {

                // The price is more than mCurRMB and mCurRealRMB combined. A two-button box
                // appears, and one button sends EN_OPEN_VIP_UI with the PAY type before hiding the
                // box.
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005");
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u), string.Format(StrTable.getStr(100472u), strArray[iRefreashCount]),
                    "", StrTable.getStr(100096u), StrTable.getStr(100099u), delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        eve.AddParam("type", VIPUIType.PAY);
                        Singleton<EventManager>.GetSingleton().SendEvent(eve);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
                return;
            }

            //判断是否够货币,给予提示，如果够但是没开开关
            #region
            if ((PlayState.mainPlayer.Attribute.mCurRMB < System.Convert.ToInt32(strArray[iRefreashCount])) && (PlayState.mainPlayer.Attribute.GetAllRMB() >= Convert.ToInt32(strArray[iRefreashCount])) && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // Reached when mCurRMB alone is short, GetAllRMB covers the price and CurUsRDTips
                // is set. The box gets the price and the shortfall, e.g. price 50 and mCurRMB 30
                // give 20. Confirming sends the refresh, and the last delegate toggles
                // CurUsRDTips.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u),
                    Convert.ToInt32(strArray[iRefreashCount]), Convert.ToInt32(strArray[iRefreashCount]) - PlayState.mainPlayer.Attribute.mCurRMB,
                    StrTable.getStr(100096u), StrTable.getStr(100176u), delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        NetProto.MsgShopRefresh shopRefreshMsg = new NetProto.MsgShopRefresh();
                        shopRefreshMsg.shoptype = mNonPersistenLogicMember.mShopType;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRefresh, shopRefreshMsg);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate (UI2DBase self)
                    {
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                    }, true);
                return;
            }
            #endregion

            // The local refresh_count is not changed here; labels change only when GetGoodsInfo
            // receives new info.
            MsgShopRefresh shopRefreshMsgs = new MsgShopRefresh();
            shopRefreshMsgs.shoptype = mNonPersistenLogicMember.mShopType;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRefresh, shopRefreshMsgs);
        }

        /// <summary>
        /// Info for another shop type is ignored and not stored. When the type matches, the info is
        /// stored and the old items are destroyed in every state, but the cost label, the items and
        /// the other labels are redrawn only while open.
        /// </summary>
        public void GetGoodsInfo(NetProto.MsgShopInfo info)
        {
            if (info.shopType == mNonPersistenLogicMember.mShopType)
            {
                mNonPersistenLogicMember.listShopInfo = info;
                ClearGoodsAttrList(listGoodsAttribute);
                #region 绘图
                if (mState == UIModulesState.open)
                {
                    // Same price lookup as RefreshOnClick, so the cost label always shows the
                    // price of the next refresh.
                    int iRefreashCount = 0;
                    iRefreashCount = mNonPersistenLogicMember.listShopInfo.refreash_count;

                    string[] strArray;
                    if (strRefreshSpend != "" && strRefreshSpend.Contains("|"))
                        strArray = strRefreshSpend.Split('|');
                    else
                    {
                        UnityEngine.Debug.LogError("PlayerShop 刷新消耗配置有问题");
                        return;
                    }
                    
                        //判断刷新次数是否超过
                        if (mNonPersistenLogicMember.listShopInfo.refreash_count >= strArray.Length)
                        {
                            iRefreashCount = strArray.Length - 1;
                        }
                        // Shows the price at the clamped index. Example: "10|20|50" with
                        // refresh_count 1 shows 20.
                        mUI2DBase.GameObject.transform.FindChild(mRefreshCost).GetComponent<UILabel>().text = strArray[iRefreashCount];
               

                    //添加商品
                    AddGoodsItem(mNonPersistenLogicMember.listShopInfo.FieldInfo);

                    //更新下次刷新时间
                    ShopPropertyCfg mConfig = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType);
                    // Pads hours under 10 with a leading zero: 7 gives "07:00" and 12 gives
                    // "12:00".
                    mNonPersistenLogicMember.mNextRefreshTime.text = (mConfig.GetNextGoodsRefreshTime() < 10 ? "0" : "") + mConfig.GetNextGoodsRefreshTime().ToString() + ":00";
                    //刷新次数计算
                    mNonPersistenLogicMember.mRefreshCount.text = (mConfig.mRefreshCount - mNonPersistenLogicMember.listShopInfo.refreash_count).ToString() + "/" + mConfig.mRefreshCount.ToString();                    

                    //初始化格子数
                    mNonPersistenLogicMember.mStoreTable.repositionNow = true;

                }
                #endregion
            }
        }

        /// <summary>
        /// Builds one GoodsItemAttribute per slot under mStoreTable and passes its index, which
        /// BuyGoodsRef later matches against FieldNum. An empty list logs a warning and adds
        /// nothing.
        /// </summary>
        private void AddGoodsItem(List<NetProto.MsgShopItem> listGoodItem)
        {
            if (listGoodItem.Count == 0)
            {
                Debug.LogWarning("返回商品为空");
                return;
            }
            for (int i = 0; i < listGoodItem.Count; i++)
            {
                listGoodsAttribute.Add(new GoodsItemAttribute(listGoodItem[i], mNonPersistenLogicMember.mStoreTable, i));
            }

        }
        #endregion

        /// <summary>
        /// Handler for the top bar back button; it runs the full Close.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        //打开商品详情弹出页面
        #region
        public void SetGoodsBuyInfo(GoodsAttributeStrcut info)
        {
            // Fills the popup from the clicked item and stores its ID and price for OnBuyGoods,
            // then plays a sound and activates the popup.
            iNowClickGoodsID = info.mGoodsID;
            Transform mIsSuiPianTrans = mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mIsSuiPian);
            //设置物品名字
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(info.mDisplayName, (PinZhi)Enum.ToObject(typeof(PinZhi), info.mQulity));
            //设置物品图片
            CommonUtils.SetIcon(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsSptire).GetComponent<UISprite>(), info.mGoodsAtlasName, info.mGoodsSpriteName);
            //设置购买物品数量
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsBuyCount).GetComponent<UILabel>().text = info.mGoodsCount.ToString();
            //物品描述
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsMiaoShu).GetComponent<UILabel>().text = info.mDesInfo;

            //消耗信息
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mPrice).GetComponent<UILabel>().text = info.mGoodsPrice.ToString();
            // Shown as-is in the price label and compared by OnBuyGoods against the balance chosen
            // by moneyType.
            iGoodsPrice = info.mGoodsPrice;

            //拥有量
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mMineGoodsCountText).GetComponent<UILabel>().text = info.mMineGoodsCount.ToString();

            //隐藏所有的货币类型
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_JinBi).gameObject.SetActive(false);
            // Every currency icon is hidden first, so at most one shows after the branches below;
            // battle-prize items show none.
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_HongZuan).gameObject.SetActive(false);
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_LanZuan).gameObject.SetActive(false);
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_Union).gameObject.SetActive(false);
            //设置物品品质显示
            for (int i = 1; i <= 5; i++)
            {
                // Activates only the child whose name equals the quality. Example: quality 3 shows
                // "3" and hides the rest; a quality outside 1 to 5 leaves all five hidden.
                if (i == (int)info.mQulity)
                {
                    mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsSptire + "/" + i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mGoodsSptire + "/" + i.ToString()).gameObject.SetActive(false);
                }
            }
            // The SuiPian marker is shown or hidden straight from isSuiPian.
            if (info.isSuiPian)
            {
                mIsSuiPianTrans.gameObject.SetActive(true);
            }
            else
            {
                mIsSuiPianTrans.gameObject.SetActive(false);
            }
            //设置当前需要消耗的货币类型
            if (info.mMoneyType == PublicEnum.MoneyType.MT_JinBi)
            {
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_JinBi).gameObject.SetActive(true);
                // moneyType is only overwritten for these five currencies. For any other item
                // currency it keeps the value from Open or from the previous item shown.
                moneyType = PublicEnum.MoneyType.MT_JinBi;
            }
            else if (info.mMoneyType == PublicEnum.MoneyType.MT_BlueDiamond)
            {
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_LanZuan).gameObject.SetActive(true);
                moneyType = PublicEnum.MoneyType.MT_BlueDiamond;
            }
            else if (info.mMoneyType == PublicEnum.MoneyType.MT_RedDiamond)
            {
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_HongZuan).gameObject.SetActive(true);
                moneyType = PublicEnum.MoneyType.MT_RedDiamond;
            }
            else if (info.mMoneyType == PublicEnum.MoneyType.MT_UNIONBI)
            {
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHuoBi_Union).gameObject.SetActive(true);
                moneyType = PublicEnum.MoneyType.MT_UNIONBI;
            }
            else if (info.mMoneyType == PublicEnum.MoneyType.MT_BattlePrize)
            {
                // No icon exists for this currency, so only moneyType changes.
                moneyType = PublicEnum.MoneyType.MT_BattlePrize;
            }

            ///新增功能，模型精粹刷新的时候判断玩家身上模型精粹的数量
            if (info.mDisplayName.Contains(StrTable.getStr(100473u)))
            {
                // When the display name contains string-table entry 100473, the owned count is
                // replaced by mMoLiJinCui.
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mMineGoodsCountText).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mMoLiJinCui.ToString();
            }

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_002");
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(true);
        }

        /// <summary>
        /// Bound to the backdrop and the close button; it plays a sound and deactivates the popup
        /// without destroying it.
        /// </summary>
        public void HidePopPanle(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_003");
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Checks the balance that matches moneyType: gold, union coin or battle prize. Every other
        /// value goes through the diamond checks. Only when the check passes does it send the buy
        /// request for iNowClickGoodsID.
        /// </summary>
        public void OnBuyGoods(GameObject go)
        {
            MsgShopBuy buyMsg = null;
            if (moneyType == PublicEnum.MoneyType.MT_JinBi)
            {
                // A gold shortfall shows the shortage message and hides the popup. The union and
                // battle-prize checks below post a short prompt and leave the popup open.
                if (PlayState.mainPlayer.Attribute.mCurJinBi < iGoodsPrice)
                {
                    CommonUtils.JinBiLackMsg(iGoodsPrice, UI2DBase.DepthLevel.Level_1920);
                    mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
                    return;
                }
            }
            else if (moneyType == PublicEnum.MoneyType.MT_UNIONBI)
            {
                if (PlayState.mainPlayer.Attribute.mGongHuiBi < iGoodsPrice)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    e.AddParam("MSG", StrTable.getStr(100474u));
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                    return;
                }
            }
            else if (moneyType == PublicEnum.MoneyType.MT_BattlePrize)
            {
                if (PlayState.mainPlayer.Attribute.mGetBattlePrizeNum < iGoodsPrice)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    e.AddParam("MSG", StrTable.getStr(100475u));
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                    return;
                }
            }
            else
            {
                //判断货币是否足够
                if (PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB < iGoodsPrice)
                {
                    // The diamond balances combined are below the price, so the shortage message
                    // appears and the popup is hidden.
                    CommonUtils.RMBLackMsg(iGoodsPrice, UI2DBase.DepthLevel.Level_1900);
                    mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
                    return;
                }
                //判断是否够货币,给予提示，如果够但是没开开关
                if ((PlayState.mainPlayer.Attribute.mCurRMB < iGoodsPrice) && (PlayState.mainPlayer.Attribute.GetAllRMB() >= iGoodsPrice) && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    // Same partial-payment prompt as in RefreshOnClick. Confirming sends the buy
                    // and hides the popup, and the last delegate toggles CurUsRDTips.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u),
                        iGoodsPrice, iGoodsPrice - PlayState.mainPlayer.Attribute.mCurRMB,
                        StrTable.getStr(100096u), StrTable.getStr(100176u), delegate (UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate (UI2DBase self)
                        {
                            //发送购买
                            buyMsg = new MsgShopBuy();
                            buyMsg.shopType = mNonPersistenLogicMember.mShopType;
                            buyMsg.FieldNum = iNowClickGoodsID;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgBuy, buyMsg);
                            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);

                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate (UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        delegate (UI2DBase self)
                        {
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        }, true);
                    return;
                }
            }
            //发送购买
            buyMsg = new MsgShopBuy();
            // Neither a balance nor a sold-out flag changes here; BuyGoodsRef marks the slot when
            // the reply arrives.
            buyMsg.shopType = mNonPersistenLogicMember.mShopType;
            buyMsg.FieldNum = iNowClickGoodsID;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgBuy, buyMsg);
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
        }

        /// <summary>
        /// Handles the buy reply by slot index. It marks the matching wrapper sold out, builds a
        /// name colored by quality, and posts a short prompt with the count. It then sets
        /// Field_SellOut on the matching slot in listShopInfo.
        /// </summary>
        public void BuyGoodsRef(MsgShopBuy msg)
        {
            string missionName = "";
            string goodsName = "";
            uint quality = 0;
            for (int i = 0; i < listGoodsAttribute.Count; i++)
            {
                if (i == msg.FieldNum)
                {
                    //用于接收到兑换的英雄的ID时，produce他
                    if (listGoodsAttribute[i].wj_id != 0 && (int)PlayState.mainPlayer.GetWuJiangDataByID((int)listGoodsAttribute[i].wj_id).WuJiangCfg.uId == GetNewHeroID)
                    {
                        // Opens the first-hero screen once when the bought hero's config ID equals
                        // GetNewHeroID, then resets it to 0 so it does not open again.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstGetNewHeroUI>().Open(GetNewHeroID);
                        GetNewHeroID = 0;
                    }
                    listGoodsAttribute[i].SetSellOut();
                    if (listGoodsAttribute[i].wj_id != 0)
                    {
                        goodsName = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[listGoodsAttribute[i].wj_id].strName;
                        quality = (uint)Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[listGoodsAttribute[i].wj_id].mPinZhi;
                    }
                    else
                    {
                        CommonUtils.GetGoodsInfo(listGoodsAttribute[i].goodsName, ref quality, ref goodsName);
                    }
                    // Hero slots take name and quality from the hero config by wj_id. Other slots
                    // get them through CommonUtils.GetGoodsInfo.
                    missionName = CommonUtils.QualityTextColor(goodsName, (PinZhi)Enum.ToObject(typeof(PinZhi), quality));
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    // The prompt text is string-table entry 100476 formatted with the colored name
                    // and the item count.
                    e.AddParam("MSG", string.Format(StrTable.getStr(100476u), missionName, listGoodsAttribute[i].goodsCount));
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                }
            }
            for (int i = 0; i < mNonPersistenLogicMember.listShopInfo.FieldInfo.Count; i++)
            {
                if (i == msg.FieldNum)
                {
                    // Marks the slot in the stored info as well as on the widget. Because the
                    // stored object is shared with the player attribute, the item shows as sold
                    // out when the shop is opened again.
                    mNonPersistenLogicMember.listShopInfo.FieldInfo[i].Field_SellOut = true;
                }
            }
        }

        /// <summary>
        /// Destroys each item's objects before clearing the list, so no widgets are left under the
        /// table. A null list is ignored.
        /// </summary>
        private void ClearGoodsAttrList(List<GoodsItemAttribute> info)
        {
            if (info != null)
            {
                for (int i = 0; i < info.Count; i++)
                {
                    info[i].DestroySelf();
                }
                info.Clear();
            }
        }

        /// <summary>
        /// Builds today's date at the configured refresh hour and moves it a day ahead if the
        /// current hour is past it. Example: hour 9 at 10:15 gives tomorrow 09:00; at 9:40 it gives
        /// today 09:00. The result is stored per shop type as "yyyy_MM_dd_HH_mm_ss".
        /// </summary>
        private void RecordLastOpenTime()
        {
            ShopPropertyCfg mConfig = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mShopType);
            DateTime theLastfreshTime = new DateTime();

            if (CommonUtils.TimeNow.Hour > mConfig.GetNextGoodsRefreshTime())
            {
                // Month and day are not padded, e.g. "2-5" in the date part, while hour, minute
                // and second are padded to two digits before Convert.ToDateTime parses the string.
                theLastfreshTime = Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, mConfig.GetNextGoodsRefreshTime(), 0, 0));
                theLastfreshTime = theLastfreshTime.AddDays(1);
            }
            else
            {
                theLastfreshTime = Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, mConfig.GetNextGoodsRefreshTime(), 0, 0));
            }
            // Each shop type stores its time in its own UserCfgManager field; any other type only
            // logs a warning.
            if(mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_PLAYER)
            {
                Singleton<UserCfgManager>.GetSingleton().ShopRefreshTime = theLastfreshTime.ToString("yyyy_MM_dd_HH_mm_ss");
            }
            else if(mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_UNION)
            {
                Singleton<UserCfgManager>.GetSingleton().UnionShopRefreshTime = theLastfreshTime.ToString("yyyy_MM_dd_HH_mm_ss");
            }
            else if (mNonPersistenLogicMember.mShopType == NetProto.EShopType.EST_BATTLE)
            {
                Singleton<UserCfgManager>.GetSingleton().BattleShopRefreshTime = theLastfreshTime.ToString("yyyy_MM_dd_HH_mm_ss");
            }
            else
            {
                Debug.LogWarning("这个类型的商店没有记录关闭时间");
            }
        }

        /// <summary>
        /// Reads mNonPersistenLogicMember, so it works only while the screen is open.
        /// </summary>
        public NetProto.EShopType GetShopType()
        {
            return mNonPersistenLogicMember.mShopType;
        }

        #region 红点

        /// <summary>
        /// Inserts or overwrites the red-point flag for a type; the value read by TryGetValue is
        /// not used. Open calls this with false for the shop it opens.
        /// </summary>
        public void SetAutoRefreshState(NetProto.EShopType type, bool isAuto)
        {
            bool redState = false;
            if (!mPersistenLogicMember.mRedPointOfShop.TryGetValue(type, out redState))
            {
                mPersistenLogicMember.mRedPointOfShop.Add(type, isAuto);
            }
            else
            {
                mPersistenLogicMember.mRedPointOfShop[type] = isAuto;
            }
        }

        /// <summary>
        /// Removes every red-point flag, including those of shops not currently open.
        /// </summary>
        public void ClearThisDictary()
        {
            mPersistenLogicMember.mRedPointOfShop.Clear();
        }
        #endregion
    }
}
