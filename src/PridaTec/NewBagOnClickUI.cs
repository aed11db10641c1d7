/*
 * Shows a popup for one bag item where the player picks a quantity and then either sells the item
 * or opens/uses it, depending on the mode passed to Open. Init creates the event receiver. Open
 * builds the 2D UI, binds the buttons and calls Refresh, which fills the labels and resets the
 * quantity to 1. The reduce, add and max handlers move that quantity within bounds and keep the
 * count and price labels in step. The action button sends a sell or open request to the server,
 * OnEvent closes the popup when the matching reply event arrives, and Close tears down the
 * per-open state and the UI.
 */
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class NewBagOnClickUI : BaseUI
    {
        /// <summary>
        /// These strings are object names or child paths under mUI2DBase, looked up through
        /// CommonUtils; a slash addresses a nested child.
        /// </summary>
        private string mUIName = "NewBagForSaleOrUseUI";
        private string mKillEvent = "KillEvent";
        private string mCloseButton = "CloseButton";

        private string mUseOrSaleLabel = "UseOrSaleLabel";
        private string mItemData = "Item";
        private string mItemSuiPian = "Item/SuiPian";
        private string mUseOrSaleNameLabel = "UseOrSaleNameLabel";
        private string mUseOrSaleNumLabel = "UseOrSaleNumLabel";
        private string mSalePrize = "SalePrize";
        private string mSalePrizeNum = "SalePrize/Prize";
        private string mReduceButton = "ReduceButton";
        private string mAddButton = "AddButton";
        private string mMaxButton = "MaxButton";
        private string mNumGoods = "NumGoods";
        private string mUseOrSaleOnClickButton = "UseOrSaleOnClick";
        private string mUseOrSaleOnClickLabel = "UseOrSaleOnClick/Label";

        private NonPersistenLogicMember mNonPersistenLogicMember = null;//非本类创建的控件,不能OnDestroy的时候释放,需要自己释放
        private PersistenLogicMember mPersistenLogicMember = null;//本类创建的控件,在OnDestroy的时候自己即可释放
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Holds the state of one opening: the goods, the selected quantity and the mode. It is
        /// created in Open and nulled in Close, so every handler that reads it is only valid while
        /// the popup is open.
        /// </summary>
        class NonPersistenLogicMember
        {
            public MainPlayerGoodsInfo GoodInfo = null;
            public int NumNow;
            /// <summary>
            /// Every method treats UseType 1 as the sale branch and any other value as the use
            /// branch.
            /// </summary>
            public int UseType;

            public void Destory()
            {
                GoodInfo = null;
            }
        }

        class PersistenLogicMember
        {

        }

        /// <summary>
        /// Open registers these two server reply events only after Refresh, and Close unregisters
        /// them, so they reach OnEvent only while mNonPersistenLogicMember exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Init must run before Open, because Open's event registration uses the receiver created
        /// here, with OnEvent as its handler.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// This only nulls the receiver; the two non-persistent events are unregistered in Close,
        /// not here.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(MainPlayerGoodsInfo goodsinfo, int UseType)
        {
            // A second Open while the popup is already open is ignored, including its goodsinfo
            // and UseType arguments.
            if(mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The popup is created at depth Level_1910 and shown right away; mUI2DBase must exist
            // before the bindings and Refresh below look up its children.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            // The goods and the mode must be stored before Refresh runs, since Refresh reads both
            // to choose labels and look up the config.
            mNonPersistenLogicMember.GoodInfo = goodsinfo;
            mNonPersistenLogicMember.UseType = UseType;

            // Each of the five buttons is bound through UIButtonDelayMgr with this popup as owner,
            // rather than through a direct click listener.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mReduceButton).gameObject, 9, new UIEventListener.VoidDelegate[] { ReduceButtonOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mAddButton).gameObject, 9, new UIEventListener.VoidDelegate[] { AddButtonOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mMaxButton).gameObject, 9, new UIEventListener.VoidDelegate[] { MaxButtonOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mUseOrSaleOnClickButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mUseOrSaleOnClickButtonOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, 9, new UIEventListener.VoidDelegate[] { mCloseOnClick });

            Refresh();
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Looks up the item config by mOriName, fills the mode-specific labels, toggles the
        /// fragment marker, builds the item icon and resets the quantity to 1.
        /// </summary>
        private void Refresh()
        {
            GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.GoodInfo.mOriName);
            if(mNonPersistenLogicMember.UseType == 1)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrize).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleLabel).text = StrTable.getStr(100818);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNameLabel).text = StrTable.getStr(100819);
                // The price label starts at the unit price because the quantity starts at 1.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = goodcfg.mPrice.ToString();
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mUseOrSaleOnClickButton), "TY_anniu02");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleOnClickLabel).text = StrTable.getStr(100820);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrize).gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleLabel).text = StrTable.getStr(100821);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNameLabel).text = StrTable.getStr(100822);
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mUseOrSaleOnClickButton), "TY_anniu01");
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleOnClickLabel).text = StrTable.getStr(100823);
            }

            // The SuiPian child is shown only for the two fragment attribute types and hidden for
            // all others.
            if (goodcfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN ||
                goodcfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
            {
                CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(false);
            }
                

            
            // The converted item info gets its name overwritten with the config's display name
            // before the icon is built.
            AnyItemInfo anyitem = new AnyItemInfo();
            goodcfg.ConvertBaseInfoToAnyItemInfo(anyitem);
            anyitem.mName = goodcfg.mDisplayName;
            new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, mItemData), anyitem);

            // The markup colours only the selected count; owning 12 shows "1 / 12" with the 1
            // coloured.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = "[F3E201]1[-]" + " / " + mNonPersistenLogicMember.GoodInfo.mCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = "1";

            mNonPersistenLogicMember.NumNow = 1;
        }

        //call back
        private void ReduceButtonOnClick(GameObject go)
        {
            // The quantity never goes below 1; a click at 1 returns without touching the labels.
            if (mNonPersistenLogicMember.NumNow <= 1)
            {
                return;
            }

            GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.GoodInfo.mOriName);

            mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.NumNow - 1;

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = "[F3E201]" + mNonPersistenLogicMember.NumNow + "[-]" + " / " + mNonPersistenLogicMember.GoodInfo.mCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();

            if (mNonPersistenLogicMember.UseType == 1)
            {
                // The price is unit price times quantity; with a price of 20, stepping from 4 down
                // to 3 shows 60.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (goodcfg.mPrice * mNonPersistenLogicMember.NumNow).ToString();
            }
        }

        private void AddButtonOnClick(GameObject go)
        {
            // The upper bound is the smaller of the owned count and 50. Owning 30 stops at 30, and
            // owning 80 stops at 50.
            if (mNonPersistenLogicMember.NumNow >= mNonPersistenLogicMember.GoodInfo.mCount||
                mNonPersistenLogicMember.NumNow >= 50)
            {
                return;
            }

            GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.GoodInfo.mOriName);

            mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.NumNow + 1;

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = "[F3E201]" + mNonPersistenLogicMember.NumNow + "[-]" + " / " + mNonPersistenLogicMember.GoodInfo.mCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();
            if (mNonPersistenLogicMember.UseType == 1)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (goodcfg.mPrice * mNonPersistenLogicMember.NumNow).ToString();
            }
        }

        private void MaxButtonOnClick(GameObject go)
        {
            GoodsPropertyCfg goodcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.GoodInfo.mOriName);

            // In sale mode Max jumps straight to the full owned count with no 50 or 500 bound, so
            // owning 80 selects 80.
            if (mNonPersistenLogicMember.UseType == 1)
            {
                mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.GoodInfo.mCount;
            }
            else
            {
                // In use mode Max is bounded by 500. Owning 800 selects 500, and owning 120
                // selects 120. If the quantity already equals either value, the method returns
                // before rewriting the labels.
                if (mNonPersistenLogicMember.NumNow == mNonPersistenLogicMember.GoodInfo.mCount||
                    mNonPersistenLogicMember.NumNow == 500)
                {
                    return;
                }

                if(mNonPersistenLogicMember.GoodInfo.mCount > 500)
                {
                    mNonPersistenLogicMember.NumNow = 500;
                    
                }
                else
                {
                    mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.GoodInfo.mCount;
                }
            }

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = "[F3E201]" + mNonPersistenLogicMember.NumNow + "[-]" + " / " + mNonPersistenLogicMember.GoodInfo.mCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();

            if (mNonPersistenLogicMember.UseType == 1)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (goodcfg.mPrice * mNonPersistenLogicMember.NumNow).ToString();
            }
        }

        /// <summary>
        /// Only sends the request and leaves the popup open; closing waits for the reply event in
        /// OnEvent.
        /// </summary>
        private void mUseOrSaleOnClickButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.UseType == 1)
            {
                // The sell message carries a list, filled here with one entry for this item and
                // the chosen quantity.
                CSellGoods temp = new CSellGoods();
                temp.oriName = mNonPersistenLogicMember.GoodInfo.mOriName;
                temp.count = mNonPersistenLogicMember.NumNow;

                CCMsgSellGoods msg = new CCMsgSellGoods();
                msg.sellGoods.Add(temp);
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSellGoods, msg, ENetSession.ENS_C2S);
            }
            else
            {
                // In use mode a request is sent only for consumable goods; for any other type the
                // click does nothing.
                if(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.GoodInfo.mOriName).mType ==
                   PublicEnum.EGoodsType.EGT_CONSUM)
                {
                    CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                    msg.oriName = mNonPersistenLogicMember.GoodInfo.mOriName;
                    msg.count = mNonPersistenLogicMember.NumNow;
                    // isSingle is true only when exactly one item is selected.
                    if (mNonPersistenLogicMember.NumNow > 1)
                    {
                        msg.isSingle = false;
                    }
                    else
                    {
                        msg.isSingle = true;
                    }

                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgOpenBaoXiang,
                                                            msg, ENetSession.ENS_C2S);
                }
            }
        }

        private void mCloseOnClick(GameObject go)
        {
            Close();
        }

        public override void Close()
        {
            // Close does nothing unless the popup is open, so a call after it has already shut has
            // no effect.
            if (mState == UIModulesState.open)
            {
                // Events are unregistered before mNonPersistenLogicMember is nulled, so OnEvent,
                // which reads that member, is not reached afterwards.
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

        /// <summary>
        /// Returns false for every event, handled or not.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_TUPDATE_USEGOODREBACK:
                    {
                        // This reply closes the popup only in sale mode; in use mode it is ignored
                        // and the popup waits for EN_OPENNEWBAGBAOXIANG_RET.
                        if(mNonPersistenLogicMember.UseType == 1)
                        {
                            Close();
                        }
                    }
                    break;
                case EEventName.EN_OPENNEWBAGBAOXIANG_RET:
                    {
                        // The reward display is fed the "info" parameter cast to
                        // CCMsgOpenBaoXiang_Ret, and then the popup closes whatever the mode.
                        CommonUtils.ShowRewardCommon(evt.GetParam("info") as CCMsgOpenBaoXiang_Ret);
                        Close();
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// No per-frame work is done; all updates come from button clicks and events.
        /// </summary>
        public override void Update(float deltaTime)
        {
            
        }
    }
}
