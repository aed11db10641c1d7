/*
 * Runs a purchase dialog for one shop item paid for with the player's daily activity score. Open
 * stores the item's purchase cap, unit price, slot index, shop type and config key in per-open
 * state, builds the UI, binds the buttons and fills name, description and icon from the goods
 * config. The plus, minus and max buttons move the chosen quantity and redraw the total through
 * ChangePrice. The buy button checks the score again, posts a local event and sends a network
 * purchase request. Init must run before Open because Open registers events on the receiver that
 * Init creates.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace PridaTec
{
    public class NELYGouMaiUI : BaseUI
    {
        #region PrivateVar

        private string mUIName = "NELYGoodsDetailInfo";
        /// <summary>
        /// Paths of child objects under the created UI root, resolved in Open; slash-separated
        /// entries reach nested children.
        /// </summary>
        string mClose = "Close";
        string mBuyBtn = "BuyBtn";
        string mName = "Name";
        string mPrice = "Price";
        string mIcon = "ICON";
        string mMiaoSu = "MiaoSu";
        string mShengYuBuy = "Goods/ShengYuGouMai";
        string mGouMainum = "PiamaiShuliang/Num";
        string mBtnjian = "PiamaiShuliang/JianBtn";
        string mBtnjia = "PiamaiShuliang/jiaBtn";
        string mBtnmax = "PiamaiShuliang/MaxBtn";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        /// <summary>
        /// Holds everything that lives for one open: Open creates a fresh instance and Close drops
        /// it, so quantity and item data never carry over between opens.
        /// </summary>
        class NonPersistenLogicMember
        {
            public int mRefreshCost;
            /// <summary>
            /// Overwritten by Open with the caller's max; it bounds the quantity together with what
            /// the score can afford.
            /// </summary>
            public int mMaxCount = 1;
            public int mCurBuyCount = 1;
            public int mGoodPrice;
            public string mIndex = "0";
            /// <summary>
            /// Sent to the server as its enum value minus one.
            /// </summary>
            public NELYShangPing ShopType;
            /// <summary>
            /// Key into GoodsPropertyCfgMgr for display data, and also the goods name sent in the
            /// purchase request.
            /// </summary>
            public string mName;
            public UILabel mPriceLabel;
            public UILabel GouMaiCount;
            public void Destory()
            {

            }

        }
        class PersistenLogicMember
        {

        }
        #endregion

        #region Register and Unregist

        /// <summary>
        /// Registered only while open, so only an open dialog reacts to a shop update.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATESHOP);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATESHOP);
        }

        void RegistPersistenEvent()
        {

        }
        void UnRegistPersistenEvent()
        {
        }
        #endregion
        #region PublicFun
        /// <summary>
        /// Creates the event receiver that every later register and unregister call uses, and
        /// leaves the dialog in the init state.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A second call while open is ignored, so the first item stays shown.
        /// </summary>
        public void Open(int max, int price, string index, NELYShangPing shangping, string Name)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The UI must exist before the button bindings and label lookups below, which all
            // resolve paths under its root object.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.mMaxCount = max;
            mNonPersistenLogicMember.mGoodPrice = price;
            mNonPersistenLogicMember.mIndex = index;
            mNonPersistenLogicMember.ShopType = shangping;
            mNonPersistenLogicMember.mName = Name;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 9, OnClickClose, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtnjia).gameObject, 9, OnClickJia, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtnjian).gameObject, 9, OnClickJian, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtnmax).gameObject, 9, OnClickMax, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBuyBtn).gameObject, 9, OnClickGouMai, null, null, false);
            mNonPersistenLogicMember.mPriceLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPrice);
            mNonPersistenLogicMember.GouMaiCount = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGouMainum);
            // Shows the unit price as the total for a quantity of 1, matching the default
            // mCurBuyCount.
            ChangePrice(mNonPersistenLogicMember.mGoodPrice, 1);
            mNonPersistenLogicMember.GouMaiCount.text = "1";
            // The display name is coloured by the config's quality value cast to the network
            // quality enum.
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mName);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mName).text = CommonUtils.QualityTextColor(cfg.mDisplayName, (NetProto.PinZhi)cfg.mQuality);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMiaoSu).text = cfg.mDescribe;
            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mIcon), cfg.mIconAtlasName, cfg.mIconSpriteName);
            mUI2DBase.Show("");
            // The state becomes open before the event registration; OnEvent ignores everything
            // unless open.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// The upper bound is min(mMaxCount, DailyActScore / mGoodPrice) with integer division.
        /// Example: score 250, price 100, max 5 gives 2; at count 2 a message box appears and the
        /// count stays 2.
        /// </summary>
        private void OnClickJia(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);
            int day = PlayState.mainPlayer.Attribute.DailyActScore / mNonPersistenLogicMember.mGoodPrice;
            int mGetmax = day > mNonPersistenLogicMember.mMaxCount ? mNonPersistenLogicMember.mMaxCount : day;
            if (mNonPersistenLogicMember.mCurBuyCount >= mGetmax)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100287, "Code.txt"));
                return;
            }
            mNonPersistenLogicMember.mCurBuyCount++;
            mNonPersistenLogicMember.GouMaiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(mNonPersistenLogicMember.mGoodPrice, mNonPersistenLogicMember.mCurBuyCount);
        }
        /// <summary>
        /// The quantity never goes below 1; at 1 the click only plays the sound.
        /// </summary>
        private void OnClickJian(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);
            if (mNonPersistenLogicMember.mCurBuyCount <= 1)
            {
                return;
            }
            mNonPersistenLogicMember.mCurBuyCount--;
            mNonPersistenLogicMember.GouMaiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(mNonPersistenLogicMember.mGoodPrice, mNonPersistenLogicMember.mCurBuyCount);
        }
        /// <summary>
        /// Jumps to the same bound the plus button uses, but never below 1. Example: score 50,
        /// price 100 gives 0, so the count becomes 1 and ChangePrice shows the total in red.
        /// </summary>
        private void OnClickMax(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);
            int day = PlayState.mainPlayer.Attribute.DailyActScore / mNonPersistenLogicMember.mGoodPrice;
            int mGetmax = day > mNonPersistenLogicMember.mMaxCount ? mNonPersistenLogicMember.mMaxCount : day;
            if (mGetmax == 0)
                mGetmax = 1;
            mNonPersistenLogicMember.mCurBuyCount = mGetmax;
            mNonPersistenLogicMember.GouMaiCount.text = mNonPersistenLogicMember.mCurBuyCount.ToString();
            ChangePrice(mNonPersistenLogicMember.mGoodPrice, mNonPersistenLogicMember.mCurBuyCount);
        }
        /// <summary>
        /// The score is checked again against the full total. If it falls short, a short prompt is
        /// posted and nothing is sent. Otherwise the slot and cost event goes out first, then the
        /// server request. The dialog stays open here and closes only through the close button or
        /// an EN_NIER_UPDATESHOP event.
        /// </summary>
        private void OnClickGouMai(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            if (PlayState.mainPlayer.Attribute.DailyActScore < mNonPersistenLogicMember.mGoodPrice * mNonPersistenLogicMember.mCurBuyCount)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100742, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0);

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_DIANJINUM);
            evt.AddParam("weizhi", mNonPersistenLogicMember.mIndex);
            evt.AddParam("cost", mNonPersistenLogicMember.mCurBuyCount * mNonPersistenLogicMember.mGoodPrice);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            NetProto.MsgBuyDailyActShopGoods netMsg = new NetProto.MsgBuyDailyActShopGoods();
            netMsg.goods_ori_name = mNonPersistenLogicMember.mName;
            netMsg.goods_num = mNonPersistenLogicMember.mCurBuyCount;
            // Example: a ShopType whose value is 1 is sent as shop_type 0.
            netMsg.shop_type = (int)mNonPersistenLogicMember.ShopType - 1;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBuyDailyActShopGoods, netMsg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Shows price × count. The colour tag is red when the score is below that total and white
        /// otherwise, and "[-]" ends the colour in the label markup.
        /// </summary>
        private void ChangePrice(int goodsPrice, int count)
        {
            if (PlayState.mainPlayer.Attribute.DailyActScore < goodsPrice * count)
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FF0000]", goodsPrice * count);
            }
            else
            {
                mNonPersistenLogicMember.mPriceLabel.text = string.Format("{0}{1}[-]", "[FFFFFF]", goodsPrice * count);
            }
        }
        void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Does nothing unless open. Otherwise it unregisters the open-time events, drops the
        /// per-open state, destroys the UI and only then calls ClosePost.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        #endregion
        #region Event Handle
        /// <summary>
        /// Returns false in every case. While open, a shop update closes the dialog so it no longer
        /// shows stale item data.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }
            switch (evt.GetName())
            {
				case EEventName.EN_NIER_UPDATESHOP:
					{
						this.Close();
					}
					break;
                default:
                break;
            }
            return false;
        }
        #endregion

        public override void Update(float deltaTime)
        {

        }
    }
}
