/*
 * Runs the arena shop screen, which shows three goods slots of hero cards, a free or paid refresh
 * button, and a detail popup where the player picks a quantity and buys. Open builds both UI
 * objects, copies refresh settings from the shop property config, then fills the slots through
 * GetGoodsInfo and FullGoodsDate. FullGoodsDate also records each purchasable slot in
 * cGoodsDeteilInfo, which OpenBuyGoodsPanel later reads. The static click fields carry the chosen
 * slot, price and remaining stock from the popup into OnBuyGoods and the quantity buttons. Refresh
 * and buy requests go to the server, and server replies come back through GetGoodsInfo,
 * BuyGoodsRef and the refresh-effect event to redraw the slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Init and UnInit bracket the module's life, while Open and Close can run many times between
    /// them; every per-opening object lives in mNonPersistenLogicMember and is dropped on Close.
    /// </summary>
    internal class ArenaShopUI : BaseUI
    {
        /// <summary>
        /// These three are static, so the slot, unit price and stock chosen by the last
        /// OpenBuyGoodsPanel call stay shared by every instance and remain set after Close until
        /// the next click.
        /// </summary>
        private static int iNowClickGoodsID;
        private static int iGoodsPrice;
        private static int iShengYuCount;
        /// <summary>
        /// Reset to 0 by OnBuyGoods before a buy request; BuyGoodsRef opens the new-hero screen
        /// only when this holds a nonzero id by the time the server reply arrives, then clears it
        /// again.
        /// </summary>
        public static int GetNewHeroId;
        private string mUIName = "ArenaShop";
        /// <summary>
        /// Paths below are child transform paths under the shop's root object, resolved through
        /// mUI2DBase.GetTransform.
        /// </summary>
        private string mRefreshBtn = "XianShi_5_20/ShuaXing";
        private string mRefreshCost = "XianShi_5_20/ShuaXing/Cost";

        private string mDaoJiShi = "XianShi_5_20/DaoJiShi";

        private string mFreeRefreshBtn = "XianShi_5_20/FreeShuaXing";

        private string mFreeRefreshCount = "XianShi_5_20/RemindTime";

        /// <summary>
        /// The {0} in these slot paths takes the slot index; Open, Close and the fill methods use
        /// indices 0 to 2.
        /// </summary>
        private string mGoodsInfo = "XianShi_5_20/Goods_{0}";
        private string mShouQin = "XianShi_5_20/Goods_{0}/ShouQin";
        /// <summary>
        /// These short names are appended after a slot path such as Goods_1 with a "/" separator.
        /// </summary>
        private string mGoodsName = "Name";
        private string mHeroKaPai = "HeroKP";
        private string mHeroType = "HeroType";
        private string mXianGou = "XianGou";
        private string mPrice = "Price";
        private string mParticle = "Effect";
        private string mNoneHero = "None";
        private string mJieSuoLevel = "JieSuo";
        private string mPurpleWeekBuyLimit = "XianShi_5_20/Goods_{0}/WeekXianGou";

        private string mPurpleBuyMark = "XianShi_5_20/Goods_{0}/YiGouMark";
        /// <summary>
        /// The detail popup is a separate 2D UI created in Open; mClosePop, mBuyBtn, mPricePop and
        /// mShengYuBuy are paths inside it.
        /// </summary>
        private string mGoodsDetailPopUI = "JJCGoodsDetailInfo";
        private string mClosePop = "Close";
        private string mBuyBtn = "BuyBtn";
        private string mPricePop = "Goods/Price";
        private string mShengYuBuy = "Goods/ShengYuGouMai";

        #region pop
        /// <summary>
        /// The hero paths are relative to whatever root GetCardNumAndStarUpNeed receives, which is
        /// either a shop slot object or the detail popup.
        /// </summary>
        private string mItemIcon = "hero/Icon";

        private string mJinDuDi = "hero/JinDuDi";

        private string mJinDuTiaoSprite = "hero/JinDuDi/JinDuTiao";

        private string mCardNumLable = "hero/CardNum";
        private string mHreoName = "hero/Name";
        private string mParticl = "hero/Particles";

        private string mWujiangAoYiLable = "hero/AoYiLabel";
        private string mStarNum = "hero/StarNum";
        private string mWujiangDingWei = "hero/DingWei";
        private string mPinZhiKuang = "hero/PinZhiKuang";
        #endregion

        /// <summary>
        /// Rebuilt on every FullGoodsDate call, with one entry for each slot that passed the lock
        /// and limit checks, added in slot order; OpenBuyGoodsPanel indexes into it.
        /// </summary>
        private List<GoodsAttributeStrcut> cGoodsDeteilInfo = new List<GoodsAttributeStrcut>();

        // 购买数量
        private string mpaimainum = "PiamaiShuliang/Num";
        /// <summary>
        /// Quantity buttons inside the detail popup, bound each time SetGoodsBuyInfo fills the
        /// popup.
        /// </summary>
        private string mbtnjian = "PiamaiShuliang/JianBtn";
        private string mbtnjia = "PiamaiShuliang/jiaBtn";
        private string mbtnmax = "PiamaiShuliang/MaxBtn";

        /// <summary>
        /// Null while the screen is closed; methods that dereference it assume Open has already
        /// run.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        #region NonPersistenMember
        /// <summary>
        /// Holds everything that exists only while the shop is open: Open creates a fresh instance
        /// and Close destroys the popup through Destory and drops the instance.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel mRefreshCostLabel;
            public UILabel mPriceLabel;
            public int mRefreshCost;
            public UI2DBase mGoodsDetailPop;
            public UILabel PiamiCount;
            /// <summary>
            /// Purchase quantity in the popup; HidePopPanle and OnBuyGoods reset it to 1 so a new
            /// popup starts at one item.
            /// </summary>
            public int mCurBuyCount = 1;
            /// <summary>
            /// Replaced in Open by the player's stored arena shop info and later by each
            /// GetGoodsInfo or FullGoodsDate argument.
            /// </summary>
            public NetProto.MsgShopInfo listArenaGoodsInfo = new NetProto.MsgShopInfo();
            public ArenaShopCfg mArenaShopCfg;
            /// <summary>
            /// Refresh cost tiers split from the config string; RefreshTime picks one tier by the
            /// number of refreshes already used.
            /// </summary>
            public string[] strRefreshCost;
            /// <summary>
            /// Hides and destroys the detail popup when one exists; the main shop UI is destroyed
            /// separately in Close.
            /// </summary>
            public void Destory()
            {
                if (mGoodsDetailPop != null)
                {
                    mGoodsDetailPop.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mGoodsDetailPop);
                }
            }
        }

        #endregion

        #region PersistenMember
        /// <summary>
        /// Has no members; Init still creates an instance for it.
        /// </summary>
        private class PersistenLogicMember
        {
        }
        #endregion

        #region NonPersistenEvent
        /// <summary>
        /// Paired with UnRegistNonPersistenEvent, so the refresh-effect event reaches OnEvent only
        /// between Open and Close.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.PLAY_SHOP_REFRESH_EFFECT);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.PLAY_SHOP_REFRESH_EFFECT);
        }
        #endregion

        #region PersistenEvent
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }
        #endregion

        /// <summary>
        /// Creates the event receiver that routes to OnEvent; Open registers events on it, so Init
        /// must run before Open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Nulls the receiver, so UnInit must follow Close, which still unregisters through it.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second call while already open returns at once, so no UI is created twice.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
                return;

            // Clears the arena store red-point flag kept on JJCPaiMingPVPUI as soon as the shop is
            // opened.
            JJCPaiMingPVPUI.jjcStoreRedPoint = false;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // HideAll is given the new shop UI so it stays visible; Close undoes this with
            // RestoreHideAll.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            // The popup is created and shown once at a higher depth than the shop, then
            // deactivated; SetGoodsBuyInfo only toggles it active, which keeps its objects
            // available for lookups while it is hidden.
            mNonPersistenLogicMember.mGoodsDetailPop = Singleton<UIManager>.GetSingleton().Create2DUI(mGoodsDetailPopUI, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.mGoodsDetailPop.Show("");
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);

            // Overwrites the arena config's refresh count, cost string, daily refresh time and
            // free count with the arena entry from the shop property config on every Open.
            mNonPersistenLogicMember.mArenaShopCfg = Singleton<ArenaShopCfgMrg>.GetSingleton().GetArenaShopCfg();
            ShopPropertyCfg shopPropertyCfg = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(NetProto.EShopType.EST_ARENA);
            mNonPersistenLogicMember.mArenaShopCfg.goodsRefreshCount = shopPropertyCfg.mRefreshCount;
            mNonPersistenLogicMember.mArenaShopCfg.refreshCost = shopPropertyCfg.mRefreshiSpend;
            mNonPersistenLogicMember.mArenaShopCfg.refreshTime = shopPropertyCfg.mDailyRefreshTime;
            mNonPersistenLogicMember.mArenaShopCfg.freeTime = shopPropertyCfg.mFreeRefreshCount;

            // Uses the goods data already stored on the player instead of requesting it;
            // GetGoodsInfo later redraws from whatever it is given.
            mNonPersistenLogicMember.listArenaGoodsInfo = PlayState.mainPlayer.Attribute.mArenaShopInfos;

            mNonPersistenLogicMember.mRefreshCostLabel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRefreshCost).GetComponent<UILabel>();
            // strRefreshCost is filled whenever a cost is configured; a single value gives one
            // tier. RefreshTime reads it whenever no free refreshes remain.
            if (mNonPersistenLogicMember.mArenaShopCfg.refreshCost != "")
                mNonPersistenLogicMember.strRefreshCost = mNonPersistenLogicMember.mArenaShopCfg.refreshCost.Split('|');

            // Runs before the slots are filled, so the free-refresh label and button visibility
            // are set from the stored refresh count straight away.
            RefreshTime();
            // The countdown label shows only the hour of the next goods refresh with zero minutes;
            // an hour of 5 gives "05 : 00".
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaoJiShi).GetComponent<UILabel>().text = string.Format("{0:D2} : 00", shopPropertyCfg.GetNextGoodsRefreshTime());

            // Each button goes through UIButtonDelayMgr with this module as owner and a delay
            // argument of 1.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRefreshBtn).gameObject, 1,
                delegate(GameObject go)
                {
                    RefreshGoods(go);
                }
            );
            //免费刷新
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFreeRefreshBtn).gameObject, 1,
                delegate(GameObject go)
                {
                    FreeRefresh(go);
                }
            );

            // Binds all three slot objects to OpenBuyGoodsPanel, which works out the slot from the
            // clicked object's name.
            for (int i = 0; i < 3; i++)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, i.ToString())).gameObject, 1,
                    delegate(GameObject go)
                    {
                        OpenBuyGoodsPanel(go);
                    }
                );
            }
            // Tapping the dark backdrop and the Close button both run HidePopPanle, which also
            // resets the quantity.
            UIEventListener.Get(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild("HeiDi").gameObject).onClick += HidePopPanle;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform, mClosePop).gameObject, 1,
                delegate(GameObject go)
                {
                    HidePopPanle(go);
                }
            );

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform, mBuyBtn).gameObject, 1,
                delegate(GameObject go)
                {
                    OnBuyGoods(go);
                }
            );
            // The state must be open before GetGoodsInfo, which draws the slots only in the open
            // state.
            mState = UIModulesState.open;
            // Turns off CommonShopUI's automatic refresh for the arena shop type while this screen
            // is shown.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().SetAutoRefreshState(NetProto.EShopType.EST_ARENA, false);
            GetGoodsInfo(mNonPersistenLogicMember.listArenaGoodsInfo);

            //设置顶部UI
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // The top bar's back action calls CloseOnClick, and the listed currencies are the ones
            // it displays.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick,
                StrTable.getStr(100275, "Code.txt"),
                new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond,
                                                  PublicEnum.MoneyType.MT_BlueDiamond,
                                                  PublicEnum.MoneyType.MT_JJCBi,
                                                  PublicEnum.MoneyType.MT_JinBi});

            // Passes EN_NONE to the arena shop red point, as was done for the jjcStoreRedPoint
            // flag above.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<JJCShopRedPoint>().ChangeState(EEventName.EN_NONE);

            // Event handling starts only after all UI objects exist, since OnEvent reaches into
            // mUI2DBase.
            RegistNonPersistenEvent();

            //打开光效
            OpenPost();
        }

        /// <summary>
        /// Does nothing unless the screen is open, so repeated Close calls are harmless.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                // Must run before Destory and the null assignment below, because it reads the
                // arena config held in mNonPersistenLogicMember.
                RecordLastOpenTime();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                // Slot particles are handed back to the particle pool before the UI that holds
                // them is destroyed.
                for (int i = 0; i < 3; i++)
                {
                    if (mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).mInstance);
                        mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).UnHandleMatche();
                    }
                }
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                // Restores the UIs hidden by HideAll in Open.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase = null;
                mState = UIModulesState.close;

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                //关闭光效
                ClosePost("");
            }
        }

        /// <summary>
        /// Handles the shop refresh-effect event for the arena shop type only; events for other
        /// shop types fall through unchanged.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.PLAY_SHOP_REFRESH_EFFECT:
                    {
                        NetProto.EShopType eShopType = (NetProto.EShopType)evt.GetParam("info");
                        if (eShopType == NetProto.EShopType.EST_ARENA)
                        {
                            List<NetProto.MsgShopItem> info = evt.GetParam("Goods") as List<NetProto.MsgShopItem>;
                            // Uses the length of the "Goods" list to decide how many slots,
                            // counting from Goods_0, get the effect.
                            for (int i = 0; i < info.Count; i++)
                            {
                                if (mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).mInstance != null)
                                {
                                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).mInstance);
                                    mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).UnHandleMatche();
                                }
                                // Any earlier pooled instance is returned first, so each slot
                                // holds one refresh effect at a time.
                                mUI2DBase.GetComponent<NGUIParticle>(string.Format(mGoodsInfo, i.ToString()) + "/" + mParticle).HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shangdian_01", false, 0, false).ParticleGO);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            // Returns false for every event, including the handled one.
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        private void CloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Updates the free-refresh label and switches between the free and paid refresh buttons,
        /// and when no free refreshes remain it also sets the paid refresh cost.
        /// </summary>
        private void RefreshTime()
        {
            // Free refreshes left are the configured free count minus refreshes already used,
            // clamped at 0; freeTime 3 and refreash_count 1 leave 2, shown in green as "2/3".
            int iFreeTime = mNonPersistenLogicMember.mArenaShopCfg.freeTime - mNonPersistenLogicMember.listArenaGoodsInfo.refreash_count;
            iFreeTime = iFreeTime < 0 ? 0 : iFreeTime;
            string remindTime;
            if (iFreeTime == 0)
            {
                remindTime = "[ff0000]";
            }
            else
            {
                remindTime = "[7dff01]";
            }
            // When free refreshes remain, the paid button is hidden and mRefreshCost keeps the
            // value set by GetGoodsInfo.
            if (iFreeTime == 0)
            {
                // With no free refreshes left, the tier index is the paid-refresh count or,
                // when the paid-refresh count reaches the tier count, the last tier. Example:
                // freeTime 2, refreash_count 5, four tiers: |5-2| = 3 < 4, so index 3 is used.
                int index = Math.Abs(mNonPersistenLogicMember.listArenaGoodsInfo.refreash_count - mNonPersistenLogicMember.mArenaShopCfg.freeTime) >= mNonPersistenLogicMember.strRefreshCost.Length ? (mNonPersistenLogicMember.strRefreshCost.Length - 1) : Math.Abs(mNonPersistenLogicMember.listArenaGoodsInfo.refreash_count - mNonPersistenLogicMember.mArenaShopCfg.freeTime);
                // strRefreshCost is only set in Open when the cost string is not empty, and
                // int.Parse throws if a tier is not a whole number.
                mNonPersistenLogicMember.mRefreshCost = int.Parse(mNonPersistenLogicMember.strRefreshCost[index]);
                mNonPersistenLogicMember.mRefreshCostLabel.text = mNonPersistenLogicMember.mRefreshCost.ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFreeRefreshCount).GetComponent<UILabel>().text = string.Format("{0}{1}/{2}[-]", remindTime, iFreeTime, mNonPersistenLogicMember.mArenaShopCfg.freeTime);
                // Exactly one of the two refresh buttons is active after either branch.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRefreshBtn).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFreeRefreshBtn).gameObject.SetActive(false);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFreeRefreshCount).GetComponent<UILabel>().text = string.Format("{0}{1}/{2}[-]", remindTime, iFreeTime, mNonPersistenLogicMember.mArenaShopCfg.freeTime);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRefreshBtn).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFreeRefreshBtn).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Chooses among three outcomes by comparing mRefreshCost with the player's currency
        /// fields: top-up prompt, confirmation prompt, or an immediate request.
        /// </summary>
        private void RefreshGoods(GameObject go)
        {
            // The first check compares the cost with mCurRMB plus mCurRealRMB; with 30 and 50
            // held, any cost above 80 opens the top-up prompt.
            if (mNonPersistenLogicMember.mRefreshCost > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)//钻石不足
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._force, 0f);
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                                                            string.Format(StrTable.getStr(100276, "Code.txt"), mNonPersistenLogicMember.mRefreshCost),
                                                            "",
                                                            StrTable.getStr(100096, "Code.txt"),
                                                            StrTable.getStr(100099, "Code.txt"),
                                                            delegate(UI2DBase self)
                                                            {
                                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                                            },
                                                            delegate(UI2DBase self)
                                                            {
                                                                // The top-up button raises EN_OPEN_VIP_UI with the
                                                                // PAY type and closes the box; no refresh is sent
                                                                // from this branch.
                                                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                                                                evt.AddParam("type", VIPUIType.PAY);
                                                                Singleton<EventManager>.GetSingleton().SendEvent(evt);
                                                                // 打开充值界面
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
                                                            ""
                                                            );
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mRefreshCost && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mRefreshCost && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // Reached when mCurRMB alone is below the cost, GetAllRMB covers it, and the
                // CurUsRDTips flag is set; with cost 60 and mCurRMB 30 the box shows 60 and a
                // shortfall of 30.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026, "Code.txt"),
                                                            mNonPersistenLogicMember.mRefreshCost, mNonPersistenLogicMember.mRefreshCost - PlayState.mainPlayer.Attribute.mCurRMB,
                                                            StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                                                            delegate(UI2DBase self)
                                                            {
                                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                                            },
                                                            delegate(UI2DBase self)
                                                            {
                                                                // Confirming sends the same refresh request as the
                                                                // plain branch below; the UI updates only once the
                                                                // server replies.
                                                                NetProto.MsgShopRefresh info = new NetProto.MsgShopRefresh();
                                                                info.shoptype = NetProto.EShopType.EST_ARENA;
                                                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRefresh, info, ENetSession.ENS_C2S);
                                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                                            },
                                                            delegate(UI2DBase self)
                                                            {
                                                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                                            },
                                                            delegate(UI2DBase self)
                                                            {
                                                                // The box's extra toggle flips CurUsRDTips, so once
                                                                // cleared this confirmation branch is skipped and
                                                                // later refreshes go straight to the request.
                                                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                                                            },
                                                            true,
                                                            null,
                                                            true, UI2DBase.DepthLevel.Level_5000
                                                            );
            }
            else
            {
                // No local deduction or redraw happens here; costs and goods arrive later through
                // GetGoodsInfo.
                NetProto.MsgShopRefresh info = new NetProto.MsgShopRefresh();
                info.shoptype = NetProto.EShopType.EST_ARENA;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRefresh, info, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// Sends the refresh request with no currency check; the refresh button is shown in place
        /// of this one once RefreshTime finds no free refreshes left.
        /// </summary>
        public void FreeRefresh(GameObject go)
        {
            NetProto.MsgShopRefresh info = new NetProto.MsgShopRefresh();
            info.shoptype = NetProto.EShopType.EST_ARENA;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgRefresh, info, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// 购买商品刷新前端界面
        /// </summary>
        /// <param name="msg"></param>
        public void BuyGoodsRef(NetProto.MsgShopBuy msg)
        {
            // Walks the player's stored arena slots but acts only on the one whose index equals
            // msg.FieldNum.
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mArenaShopInfos.FieldInfo.Count; i++)
            {
                if (i == msg.FieldNum)
                {
                    // The hero lookup result is not used here; the new-hero check that follows
                    // reads only the static GetNewHeroId.
                    PlayState.mainPlayer.GetWuJiangDataByID(PlayState.mainPlayer.Attribute.mArenaShopInfos.FieldInfo[i].wj_index);
                    // Opens the new-hero screen only if GetNewHeroId was set to a nonzero id after
                    // OnBuyGoods cleared it, and clears it again so it opens once.
                    if (GetNewHeroId != 0)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstGetNewHeroUI>().Open(GetNewHeroId, UI2DBase.DepthLevel.Level_1000);
                        GetNewHeroId = 0;//显示获得了新武将，再给变0
                    }
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100277, "Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    // Stores the slot's remaining stock as msg.count before the slot is redrawn.
                    PlayState.mainPlayer.Attribute.mArenaShopInfos.FieldInfo[i].Field_GoodsCount = msg.count;
                    // Slot 2 also tracks a purchase count against the VIP level's limit, taken
                    // from msg.ext_param.
                    if (i == 2)
                    {
                        PlayState.mainPlayer.Attribute.mArenaShopInfos.buy_cnt = msg.ext_param;
                        // Reaching the VIP limit exactly switches slot 2 to its bought state: mark
                        // shown, hero hidden, the None object shown, and the card back texture
                        // loaded.
                        if (PlayState.mainPlayer.Attribute.mArenaShopInfos.buy_cnt == Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit)
                        {
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleBuyMark, i)).gameObject.SetActive(true);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, i) + "/hero").gameObject.SetActive(false);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mShouQin, i)).gameObject.SetActive(false);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, i) + "/" + mNoneHero).gameObject.SetActive(true);
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, i) + "/" + mXianGou).gameObject.SetActive(false);
                            mUI2DBase.GetComponent<Transform>(string.Format(mGoodsInfo, i) + "/" + mHeroType).gameObject.SetActive(false);
                            UITexture kapai = mUI2DBase.GetComponent<UITexture>(string.Format(mGoodsInfo, i) + "/" + mHeroKaPai);
                            // Loads the card back texture into the slot's card image through the
                            // delayed texture loader owned by this module.
                            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, kapai, "KP_kabei");
                        }
                    }
                    // Redraws only while open, so a reply that arrives after Close updates the
                    // stored data but no UI.
                    if (mState == UIModulesState.open)
                        FullGoodsDate(PlayState.mainPlayer.Attribute.mArenaShopInfos);
                }
            }
        }

        /// <summary>
        /// 获取商品信息
        /// </summary>
        /// <param name="info"></param>
        public void GetGoodsInfo(NetProto.MsgShopInfo info)
        {
            // Stores the info before the open check, so it is kept even when nothing is drawn.
            mNonPersistenLogicMember.listArenaGoodsInfo = info;
            if (mState == UIModulesState.open)
            {
                FullGoodsDate(mNonPersistenLogicMember.listArenaGoodsInfo);
                // Recomputes the countdown from the arena config's next refresh hour, the same
                // format as in Open.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaoJiShi).GetComponent<UILabel>().text = string.Format("{0:D2} : 00", mNonPersistenLogicMember.mArenaShopCfg.GetNextGoodsRefreshTime());
                string[] sRefreshCost = null;
                // The cost list is split whenever it is not empty; a single value with no
                // separator gives one tier.
                if (mNonPersistenLogicMember.mArenaShopCfg.refreshCost != "")
                    sRefreshCost = mNonPersistenLogicMember.mArenaShopCfg.refreshCost.Split('|');
                // With costs "10|20|50", a refreash_count of 1 gives index 1 and cost 20, while a
                // count of 7 is past the end and uses the last tier, 50; a negative count is
                // raised to index 0.
                int index = mNonPersistenLogicMember.listArenaGoodsInfo.refreash_count >= sRefreshCost.Length ? (sRefreshCost.Length - 1) : mNonPersistenLogicMember.listArenaGoodsInfo.refreash_count;
                if (index < 0)
                    index = 0;
                // RefreshTime then runs and, when free refreshes are used up, replaces this cost
                // with its own tier based on refreash_count minus freeTime.
                mNonPersistenLogicMember.mRefreshCost = int.Parse(sRefreshCost[index]);
                RefreshTime();
            }
        }

        /// <summary>
        /// Redraws every slot from msgInfo and rebuilds cGoodsDeteilInfo; slots 1 and 2 have level
        /// locks and slot 2 also has the VIP weekly limit.
        /// </summary>
        private void FullGoodsDate(NetProto.MsgShopInfo msgInfo)
        {
            mNonPersistenLogicMember.listArenaGoodsInfo = msgInfo;
            List<NetProto.MsgShopItem> listInfo = msgInfo.FieldInfo;
            int iBuyCount = 0;
            string Color = "";
            // Clearing first keeps cGoodsDeteilInfo holding only the goods of this fill.
            cGoodsDeteilInfo.Clear();
            // Slot 1's unlock text is written on every fill; the loop hides it once a blue hero
            // fills that slot.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, 1) + "/" + mJieSuoLevel).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100278, "Code.txt"), mNonPersistenLogicMember.mArenaShopCfg.BlueLockLevel);
            // While slot 2 is level-locked it shows the unlock level and the VIP limit in green.
            if (mNonPersistenLogicMember.mArenaShopCfg.PurpleLockLevel > PlayState.mainPlayer.Attribute.mLevel)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, 2) + "/" + mJieSuoLevel).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100278, "Code.txt"), mNonPersistenLogicMember.mArenaShopCfg.PurpleLockLevel);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleWeekBuyLimit, 2)).GetComponent<UILabel>().text = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit.ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleWeekBuyLimit, 2)).GetComponent<UILabel>().text = CommonUtils.ColorText(Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit.ToString(), CommonUtils.Color.green);
            }
            else
            {
                // At or above the unlock level the slot starts in its bought state with a red 0;
                // the loop's purple branch undoes this when purchases remain.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, 2) + "/" + mJieSuoLevel).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleWeekBuyLimit, 2)).GetComponent<UILabel>().text = "[ff0000]0[-]";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleBuyMark, 2)).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, 2) + "/hero").gameObject.SetActive(false);
            }
            // Slot i of the data maps to Goods_i in the UI, and the price label is set before any
            // lock check.
            for (int iCount = 0; iCount < listInfo.Count; iCount++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mPrice).GetComponent<UILabel>().text = listInfo[iCount].Field_Price.ToString();
                // A locked slot 1 keeps its price, shows the placeholder name, and is left out of
                // cGoodsDeteilInfo.
                if (iCount == 1 && PlayState.mainPlayer.Attribute.mLevel < mNonPersistenLogicMember.mArenaShopCfg.BlueLockLevel)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mGoodsName).GetComponent<UILabel>().text = StrTable.getStr(100279, "Code.txt");
                    continue;
                }
                // Slot 2 is skipped both below its unlock level and when buy_cnt equals the VIP
                // limit; only an exact match counts as used up.
                if (iCount == 2 && (PlayState.mainPlayer.Attribute.mLevel < mNonPersistenLogicMember.mArenaShopCfg.PurpleLockLevel || PlayState.mainPlayer.Attribute.mArenaShopInfos.buy_cnt == Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mGoodsName).GetComponent<UILabel>().text = StrTable.getStr(100280, "Code.txt");
                    continue;
                }
                // wj_index is cast to uint and looked up as a hero config id.
                WuJiangPropertyCfg wujiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfgMine((uint)listInfo[iCount].wj_index);
                // Returns the player's hero data or null when not owned; GetCardNumAndStarUpNeed
                // has a branch for null.
                WuJiangInfo wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID((int)wujiangCfg.uId);

                // Arena goods are always priced in MT_JJCBi, and mGoodsID is the hero config id,
                // which SetGoodsBuyInfo uses for lookups.
                GoodsAttributeStrcut Info = new GoodsAttributeStrcut();
                Info.mDisplayName = CommonUtils.QualityTextColor(wujiangCfg.strName, wujiangCfg.mPinZhi);
                Info.mQulity = (uint)wujiangCfg.mPinZhi;
                Info.mMoneyType = PublicEnum.MoneyType.MT_JJCBi;
                Info.mGoodsPrice = listInfo[iCount].Field_Price;
                Info.mGoodsID = (int)wujiangCfg.uId;
                Info.mGoodsCount = listInfo[iCount].Field_GoodsCount;
                cGoodsDeteilInfo.Add(Info);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/hero").gameObject.SetActive(true);
                // The buy limit shown comes from the arena config by quality; iBuyCount is
                // declared outside the loop, so a quality outside these three keeps the previous
                // slot's value.
                if (wujiangCfg.mPinZhi == NetProto.PinZhi.Green)
                    iBuyCount = mNonPersistenLogicMember.mArenaShopCfg.greenBuyLimit;
                else if (wujiangCfg.mPinZhi == NetProto.PinZhi.Blue)
                {
                    iBuyCount = mNonPersistenLogicMember.mArenaShopCfg.blueBuyLimit;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mNoneHero).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mJieSuoLevel).gameObject.SetActive(false);
                }
                else if (wujiangCfg.mPinZhi == NetProto.PinZhi.Purple)
                {
                    iBuyCount = mNonPersistenLogicMember.mArenaShopCfg.PurpleBuyLimit;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mNoneHero).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mJieSuoLevel).gameObject.SetActive(false);
                    // Remaining purple purchases are the VIP limit minus buy_cnt; a limit of 3
                    // with 1 bought leaves 2 in green, and 0 turns red.
                    int iCanBuy = Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit - msgInfo.buy_cnt;
                    CommonUtils.Color colorType = iCanBuy == 0 ? CommonUtils.Color.red : CommonUtils.Color.green;
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleWeekBuyLimit, iCount)).GetComponent<UILabel>().text = CommonUtils.ColorText(iCanBuy.ToString(), colorType);
                    // With purchases remaining, this reverses the bought state set before the loop
                    // for slot 2.
                    if (iCanBuy >= 0)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPurpleBuyMark, iCount)).gameObject.SetActive(false);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/hero").gameObject.SetActive(true);
                    }
                }
                // Loads the hero's normal card texture, with "KP_TY_Alpha" passed as the second
                // texture name.
                UITexture kapai = mUI2DBase.GetComponent<UITexture>(string.Format(mGoodsInfo, iCount) + "/" + mHeroKaPai);
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, kapai, wujiangCfg.NewGetHeroNormalTexTure(), "KP_TY_Alpha");
                // Stock of 0 turns the limit text red and shows the sold-out mark; any other count
                // uses green.
                if (listInfo[iCount].Field_GoodsCount != 0)
                    Color = "[7dff01]";
                else
                    Color = "[ff0000]";
                //显示是否售罄
                if (listInfo[iCount].Field_GoodsCount == 0)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mShouQin, iCount)).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mShouQin, iCount)).gameObject.SetActive(false);
                }
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(wujiangCfg.strName, wujiangCfg.mPinZhi);
                // The limit text format receives the color, the remaining stock and the quality
                // buy limit, in that order.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mXianGou).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100281, "Code.txt"), Color, listInfo[iCount].Field_GoodsCount, iBuyCount);
                // Fills the slot's card count, star and progress bar from the player's hero data.
                GetCardNumAndStarUpNeed(mUI2DBase.GameObject.transform.FindChild(string.Format(mGoodsInfo, iCount)).gameObject, wujiangInfo);
                wujiangCfg.SetDesSprite(mUI2DBase.GetComponent<Transform>(string.Format(mGoodsInfo, iCount) + "/" + mHeroType).gameObject);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mGoodsInfo, iCount) + "/" + mXianGou).gameObject.SetActive(true);
                mUI2DBase.GetComponent<Transform>(string.Format(mGoodsInfo, iCount) + "/" + mHeroType).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Finds the clicked slot by checking whether each list position's digit appears in the
        /// object's name, so a name like Goods_1 matches position 1; no break is taken, so a later
        /// match overwrites earlier ones.
        /// </summary>
        private void OpenBuyGoodsPanel(GameObject go)
        {
            bool bIsContaint = false;
            for (int i = 0; i < cGoodsDeteilInfo.Count; i++)
            {
                // On a match the price and stock are copied into the static fields used by
                // OnBuyGoods, the quantity buttons and ChangePrice.
                if (go.name.Contains(i.ToString()))
                {
                    iNowClickGoodsID = i;
                    iGoodsPrice = cGoodsDeteilInfo[i].mGoodsPrice;
                    iShengYuCount = cGoodsDeteilInfo[i].mGoodsCount;
                    SetGoodsBuyInfo(cGoodsDeteilInfo[i]);
                    bIsContaint = true;
                }
            }
            // When no entry matches, for example when the list holds fewer entries than the
            // clicked slot number, a short prompt is posted and the popup stays closed.
            if (!bIsContaint)
            {
                Event calEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                calEvt.AddParam("MSG", StrTable.getStr(100282, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(calEvt);
            }
        }

        /// <summary>
        /// Fills the detail popup for one goods entry, binds its quantity buttons, and shows it.
        /// </summary>
        public void SetGoodsBuyInfo(GoodsAttributeStrcut info)
        {
            // Uses the indexer of WuJiangPropertyCfgListMine directly, unlike FullGoodsDate, which
            // goes through GetPropertyCfgMine.
            WuJiangPropertyCfg wujiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().WuJiangPropertyCfgListMine[(uint)info.mGoodsID];
            // Reads the hero's first mMingJiang skill; its energy value, cast to int, becomes the
            // popup's AoYi label.
            SkillPropertyCfg iMingJiangID = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wujiangCfg.mMingJiang[0]);
            WuJiangInfo wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID((int)wujiangCfg.uId);

            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mHreoName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(info.mDisplayName, (NetProto.PinZhi)info.mQulity);
            UITexture pinzhiTexture = mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.GetComponent<UITexture>(mPinZhiKuang);
            UITexture wujiangTextTure = mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.GetComponent<UITexture>(mItemIcon);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, pinzhiTexture, wujiangCfg.NewGetHeroPinzhiKuang(), "KP_di_TY_Alpha");
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, wujiangTextTure, wujiangCfg.NewGetHeroTexTure());
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mShengYuBuy).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100283, "Code.txt"), info.mGoodsCount);
            mNonPersistenLogicMember.mPriceLabel = mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mPricePop).GetComponent<UILabel>();
            // The price turns red when mJJCMoney is below one unit's price; ChangePrice repeats
            // this check for the full quantity.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney < info.mGoodsPrice)
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FF0000]", info.mGoodsPrice);
            }
            else
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FFFFFF]", info.mGoodsPrice);
            }
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mWujiangDingWei).GetComponent<UILabel>().text = wujiangCfg.NewGetHeroDingWei();
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform.FindChild(mWujiangAoYiLable).GetComponent<UILabel>().text = ((int)iMingJiangID.uEnergyValue).ToString();

            // Shows the current quantity, which is 1 after HidePopPanle or OnBuyGoods has reset
            // it.
            mNonPersistenLogicMember.PiamiCount = mUI2DBase.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject.transform, mpaimainum).GetComponent<UILabel>();
            mNonPersistenLogicMember.PiamiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            // The add, subtract and max buttons are bound again every time the popup is filled.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, mbtnjia).gameObject, 1,
                       delegate(GameObject go)
                       {
                           OnClickAddBtn(go);
                       }
                   );

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, mbtnjian).gameObject, 1,
                        delegate(GameObject go)
                        {
                            OnClickSubBtn(go);
                        }
                        );

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, mbtnmax).gameObject, 1,
                        delegate(GameObject go)
                        {
                            OnClickMaxBtn(go);
                        }
                        );
            // Passes the popup root, so the hero paths resolve inside the popup rather than a
            // slot.
            GetCardNumAndStarUpNeed(mNonPersistenLogicMember.mGoodsDetailPop.GameObject, wujiangInfo);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_002");
            // The popup is activated last, after all its labels and textures have been set.
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(true);
        }

        /// <summary>
        /// Resets the quantity to 1 along with hiding the popup, so the next opening starts at one.
        /// </summary>
        private void HidePopPanle(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_003");
            mNonPersistenLogicMember.mCurBuyCount = 1;
            mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
        }

        /// <summary>
        /// 点击购买按钮，购买商品
        /// </summary>
        /// <param name="go"></param>
        public void OnBuyGoods(GameObject go)
        {
            // Checks run in this order: total price against mJJCMoney, stock, then slot 2's VIP
            // allowance; with price 200, quantity 3 and 500 held, 600 is too much and the popup
            // closes.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney < iGoodsPrice * mNonPersistenLogicMember.mCurBuyCount)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005");
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100284, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                //金币不足消失
                mNonPersistenLogicMember.mCurBuyCount = 1;
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
                return;
            }

            // A sold-out item posts a prompt but leaves the popup open and the quantity unchanged.
            if (iShengYuCount == 0)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005");
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100285, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            else if (iNowClickGoodsID == 2 && mNonPersistenLogicMember.mCurBuyCount > Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit - PlayState.mainPlayer.Attribute.mArenaShopInfos.buy_cnt)
            {
                // For slot 2 the quantity may not exceed the VIP limit minus buy_cnt; the prompt
                // shows that remaining number.
                CommonUtils.SortMessageTips(string.Format(StrTable.getStr(100286, "Code.txt"), Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mArenaShopPurpleCardBuyLimit - PlayState.mainPlayer.Attribute.mArenaShopInfos.buy_cnt));
                return;
            }
            else
            {
                // Cleared before sending so BuyGoodsRef reacts only to a new-hero id set after
                // this request.
                GetNewHeroId = 0;
                NetProto.MsgShopBuy info = new NetProto.MsgShopBuy();
                info.shopType = NetProto.EShopType.EST_ARENA;
                // The slot index is sent as the field number, and BuyGoodsRef matches the reply's
                // FieldNum against slot indices in the same way.
                info.FieldNum = iNowClickGoodsID;
                info.count = mNonPersistenLogicMember.mCurBuyCount;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgBuy, info, ENetSession.ENS_C2S);
                // The popup closes at once after sending; stock and labels change only when the
                // reply reaches BuyGoodsRef.
                mNonPersistenLogicMember.mCurBuyCount = 1;
                mNonPersistenLogicMember.mGoodsDetailPop.GameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows a hero's card count against the cards needed for the next star, the star count and
        /// a progress bar, or a MAX state at the top star.
        /// </summary>
        public void GetCardNumAndStarUpNeed(GameObject go, WuJiangInfo wujiangInfo)
        {
            // A hero the player does not own shows "0/1", an empty bar and star 1.
            if (wujiangInfo == null)
            {
                go.transform.GetComponent<UILabel>(mCardNumLable).text = "0/1";
                go.transform.GetComponent<UISlider>(mJinDuDi).value = 0;
                go.GetComponent<UILabel>(mStarNum).text = "1";
                go.transform.GetComponent<UISprite>(mJinDuTiaoSprite).spriteName = "TY_jindutiao01";
                return;
            }
            int iCardNum = wujiangInfo.WuJiangCardNum;
            // The top star depends on the hero's quality.
            int iMaxStar = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wujiangInfo.WuJiangCfg.mPinZhi);
            go.GetComponent<UILabel>(mStarNum).text = wujiangInfo.Stars.ToString();
            // The star-up config for the current quality and star gives hCardConsume, the cards
            // needed for the next star.
            HeroStarUpCfg cfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)wujiangInfo.WuJiangCfg.mPinZhi, wujiangInfo.Stars);
            if (wujiangInfo.Stars < iMaxStar)
            {
                go.transform.GetComponent<UILabel>(mCardNumLable).text = iCardNum.ToString() + "/" + cfg.hCardConsume;
                // The fill ratio is capped at 1; 15 cards against 20 needed gives 0.75, while 25
                // gives 1.
                go.transform.GetComponent<UISlider>(mJinDuDi).value = iCardNum / (float)cfg.hCardConsume > 1 ? 1 : (iCardNum / (float)cfg.hCardConsume);
                if (go.transform.GetComponent<UISlider>(mJinDuDi).value == 1)
                {
                    NGUIParticle ngui = go.transform.GetComponent<NGUIParticle>(mParticl);
                    ngui.HandleCreate();
                    // A full bar creates the particle and sets its scale and position; any other
                    // fill deletes it and switches to the second bar sprite.
                    ngui.mInstance.transform.localScale = new Vector3(175f, 71.4f, 1f);
                    ngui.mInstance.transform.localPosition = new Vector3(15, -153.3f, 1000f);
                    go.transform.GetComponent<UISprite>(mJinDuTiaoSprite).spriteName = "TY_jindutiao01";
                }
                else
                {
                    go.transform.GetComponent<NGUIParticle>(mParticl).HandleDelete();
                    go.transform.GetComponent<UISprite>(mJinDuTiaoSprite).spriteName = "TY_jindutiao02";
                }
            }
            else
            {
                // At the top star the bar is full with the particle shown, whatever the card
                // count.
                go.transform.GetComponent<UILabel>(mCardNumLable).text = "MAX";
                go.transform.GetComponent<UIProgressBar>(mJinDuDi).value = 1;
                NGUIParticle ngui = go.transform.GetComponent<NGUIParticle>(mParticl);
                ngui.HandleCreate();
                ngui.mInstance.transform.localScale = new Vector3(175f, 71.4f, 1f);
                ngui.mInstance.transform.localPosition = new Vector3(15 , -153.3f, 1000f);
                go.transform.GetComponent<UISprite>(mJinDuTiaoSprite).spriteName = "TY_jindutiao01";
            }
        }

        /// <summary>
        /// Adds one to the quantity unless it already reaches the remaining stock, where a message
        /// box is shown instead.
        /// </summary>
        private void OnClickAddBtn(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            // With stock 3 and quantity 3 the add is refused, so the quantity never passes
            // iShengYuCount through this button.
            if (mNonPersistenLogicMember.mCurBuyCount >= iShengYuCount)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100287, "Code.txt"));
                return;
            }
            mNonPersistenLogicMember.mCurBuyCount++;
            mNonPersistenLogicMember.PiamiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(iGoodsPrice, mNonPersistenLogicMember.mCurBuyCount);
        }

        private void OnClickSubBtn(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            // The quantity never drops below 1 through this button.
            if (mNonPersistenLogicMember.mCurBuyCount <= 1)//  数量不足不扣
            {
                return;
            }
            mNonPersistenLogicMember.mCurBuyCount--;
            mNonPersistenLogicMember.PiamiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(iGoodsPrice, mNonPersistenLogicMember.mCurBuyCount);
        }

        private void OnClickMaxBtn(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            // Sets the quantity to the remaining stock, which is 0 for a sold-out item; OnBuyGoods
            // then stops at its stock check.
            mNonPersistenLogicMember.mCurBuyCount = iShengYuCount;
            mNonPersistenLogicMember.PiamiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(iGoodsPrice, mNonPersistenLogicMember.mCurBuyCount);
        }

        /// <summary>
        /// Shows the total price in red when mJJCMoney is below unit price times quantity; 150
        /// times 4 gives 600.
        /// </summary>
        private void ChangePrice(int goodsPrice, int count)
        {
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJJCMoney < goodsPrice * count)
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FF0000]", goodsPrice * count);
            }
            else
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FFFFFF]", goodsPrice * count);
            }
        }

        /// <summary>
        /// 记录商店上次打开的时间
        /// </summary>
        private void RecordLastOpenTime()
        {
            // Builds a time from today's date and the hour given by GetNextGoodsRefreshTime,
            // written as year-month-dayThh:00:00 and parsed by Convert.ToDateTime.
            DateTime time = new DateTime();
            // The test compares only the current hour with the refresh hour; at the refresh hour
            // itself the else branch runs.
            if (CommonUtils.TimeNow.Hour > mNonPersistenLogicMember.mArenaShopCfg.GetNextGoodsRefreshTime())
            {
                time = Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", CommonUtils.TimeNow.Year,
                                                                           CommonUtils.TimeNow.Month,
                                                                           CommonUtils.TimeNow.Day,
                                                                           mNonPersistenLogicMember.mArenaShopCfg.GetNextGoodsRefreshTime(),
                                                                           0, 0));
                time.AddDays(1);
            }
            else
            {
                time = Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", CommonUtils.TimeNow.Year,
                                                                          CommonUtils.TimeNow.Month,
                                                                          CommonUtils.TimeNow.Day,
                                                                          mNonPersistenLogicMember.mArenaShopCfg.GetNextGoodsRefreshTime(),
                                                                          0, 0));
            }
        }
    }
}
