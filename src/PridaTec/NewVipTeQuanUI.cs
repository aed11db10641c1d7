/*
 * A VIP privilege window that shows the player's progress toward the next VIP level and lets the
 * user browse from level 0 to the maximum VIP level. For each browsed level it shows the
 * description list, the gift goods, the gift prices and a buy control. Open creates the UI, claims
 * TopUI's back button, hides other UIs, binds the buttons and sets the browsed level to the
 * player's own level. RefreshVipInfo draws the player's real progress once. RefreshCurLevelInfo
 * rebuilds the per-level part on every left or right step. BUYVIPGIFTSUCCESS is registered only
 * while the window is open. Close undoes Open's steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class NewVipTeQuanUI : BaseUI
    {
        private string mUIName = "NewVipTeQuanUI";

        private string mNode = "Node";

        private string mLeiJiChongZhiNum = "LeiJiChongZhiNum";

        private string mJinDuTiao = "JinDuDi";

        private string mRechargeBtn = "Recharge";

        private string mNexVipLevel = "NextVipLevel";

        /// <summary>
        /// This label is nested under NextVipLevel, so hiding that node at the maximum level also
        /// hides the remaining-amount text.
        /// </summary>
        private string mChongZhiNum = "NextVipLevel/ChongZhiNum";


        private string mVipLevel = "VipLevel";

        private string mLeftBtn = "LeftBtn";
        private string mRightBtn = "RightBtn";


        private string mCurVIPInfo = "CurVIPInfo";



        private string mLiBao = "TeQuanGift/mLiBao";
        private string mCostPrice = "TeQuanGift/CostPrice";
        private string mNowPrice = "TeQuanGift/NowPrice";

        /// <summary>
        /// There are seven fixed gift slots. Goods beyond the seventh are not shown, and unused
        /// slots are hidden.
        /// </summary>
        string[] mGoodsInfo = new string[]
        {
            "TeQuanGift/GoodsInfo/0",
            "TeQuanGift/GoodsInfo/1",
            "TeQuanGift/GoodsInfo/2",
            "TeQuanGift/GoodsInfo/3",
            "TeQuanGift/GoodsInfo/4",
            "TeQuanGift/GoodsInfo/5",
            "TeQuanGift/GoodsInfo/6",
         };

        private string mBuyBtn = "TeQuanGift/BuyBtn";
        private string mIsBuy = "TeQuanGift/IsBuy";
        private string mNewVipTeQuanUIShowView = "NewVipTeQuanUIShowView";
        private string mNewVIPDesItem = "NewVIPDesItem";
        private string mMaxVipTips = "MaxVipTips";
        class NonPersistenLogicMember
        {

            /// <summary>
            /// The level being browsed, which can differ from the player's actual VIP level.
            /// </summary>
            public int mCurlevel;
            public GameObject mNode;
            public GameObject ScrollItem;

            public VIPDesCfg mVipDesCfg;
            public VipCfg mVIPCfg;
            /// <summary>
            /// Upper bound for RightBtn, read once in Open.
            /// </summary>
            public int MaxVipLevel = 0;

            public void Destory()
            {

            }
        }

        class PersistenLogicMember
        {
         
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;

        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
            // Registered in Open and unregistered in Close, so gift-purchase results are handled
            // only while the window is shown.
            mEventReceiver.RegisterEvent(EEventName.BUYVIPGIFTSUCCESS);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.BUYVIPGIFTSUCCESS);
        }

        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {

        }

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }


            mNonPersistenLogicMember = new NonPersistenLogicMember();


            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500);

            // Claims TopUI's back button for this window; Close releases it with
            // UnRegisterBackEvent.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100842u));

            // Hides every other UI except this one; Close brings them back with RestoreHideAll
            // after this UI is destroyed.
            UIManager.GetSingleton().HideAll(mUI2DBase);


            mUI2DBase.Show("");
            mState = UIModulesState.open;

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mRechargeBtn).gameObject, 9, RechargeBtnbtn);

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mLeftBtn).gameObject, 9, LeftBtn);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mRightBtn).gameObject, 9, RightBtn);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UIWidget>(mUI2DBase, mBuyBtn).gameObject, 9, BuyTeQuanBtnOnClick);

            mNonPersistenLogicMember.mCurlevel = PlayState.mainPlayer.Attribute.mVIPLevel;

            mNonPersistenLogicMember.mNode = CommonUtils.GetGameObject(mUI2DBase, mNode);


            mNonPersistenLogicMember.MaxVipLevel = VipManager.GetSingleton().VIPMaxLevel;

            // RefreshVipInfo always reflects the player's real level, while RefreshCurLevelInfo
            // takes the browsed level.
            RefreshVipInfo();

            RefreshCurLevelInfo(mNonPersistenLogicMember.mCurlevel);

            RegistNonPersistenEvent();

            OpenPost();


        }



        /// <summary>
        /// A linear scan of the levels whose gift the player has bought; true on the first match.
        /// </summary>
        bool IsBuyCurTeQuanGift(int mlevel)
        {
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mVIPHadBuyGoods.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.mVIPHadBuyGoods[i] == mlevel)
                {
                    return true;
                }
            }
            return false;
        }

        private void RefreshCurLevelInfo(int mlevel)
        {

            // Clears the Node before adding a fresh view, so repeated left and right clicks do not
            // stack description views.
            CommonUtils.DestoryAllChildGameObject(mNonPersistenLogicMember.mNode);

            mNonPersistenLogicMember.mVipDesCfg = VIPDesMgr.GetSingleton().GetVIPDesCfg(mlevel);

            mNonPersistenLogicMember.ScrollItem = mUI2DBase.AddSubModule(mNewVipTeQuanUIShowView, mNewVipTeQuanUIShowView, "Node");

            mNonPersistenLogicMember.ScrollItem.transform.localPosition = new Vector3(41f,0,0f);

            GameObject wrapObj = CommonUtils.GetGameObject(mNonPersistenLogicMember.ScrollItem, "Wrap");

            UIWrapContent wrapContent = wrapObj.GetComponent<UIWrapContent>();


            int Count = mNonPersistenLogicMember.mVipDesCfg.mVIPDes.Count;

            // The wrap's real indices run from minIndex up to 0, and WrapCallBack negates them.
            // For example, 5 descriptions give minIndex -4, so real indices 0 to -4 map to entries
            // 0 to 4.
            wrapContent.minIndex = Count > 1 ? -(Count-1) : 1;
            wrapContent.maxIndex = 0;
            wrapContent.onInitializeItem = WrapCallBack;


            GameObject itemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mNewVIPDesItem);



            // At most 8 item objects are created; the wrap content reuses them as the list
            // scrolls.
            int itemCount = Count > 8 ? 8 : Count;

            for (int i = 0; i < itemCount; i++)
            {
                GameObject item = GameObject.Instantiate(itemPrefab);
                CommonUtils.AddChild(wrapObj, item);
            }




            VipCfg mVIPCfg = VipManager.GetSingleton().GetVIPCfg(mlevel);

            mNonPersistenLogicMember.mVIPCfg = mVIPCfg;
            // The gift's goods come from the reward library entry named by this level's config.
            int giftLibraryId = mVIPCfg.mVipGiftGoodsLibraryID;

            List<AnyItemInfo> goods = new List<AnyItemInfo>();
            goods = RewardLibrary.GetSingleton().GetRewardGoodsInfo(giftLibraryId);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mCurVIPInfo).text = string.Format(StrTable.getStr(100843u),mlevel);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLiBao).text = string.Format(StrTable.getStr(100844u), mlevel); 

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mCostPrice).text = mVIPCfg.mVipGiftCostPrice.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNowPrice).text = mVIPCfg.mVipGiftNowPrice.ToString();

            // For example, 3 goods fill slots 0 to 2 and hide slots 3 to 6.
            for (int i = 0; i < mGoodsInfo.Length; i++)
            {
                GameObject slot = CommonUtils.GetGameObject(mUI2DBase, mGoodsInfo[i]);

                if (i < goods.Count)
                {
                    slot.SetActive(true);
                    new AnyItemUI(this, slot, goods[i]);
                }
                else
                {
                    slot.SetActive(false);
                }
            }

            // The buy button and the bought marker are always set as a pair, one shown and one
            // hidden, based on the purchase list.
            if (IsBuyCurTeQuanGift(mlevel))
            {
                CommonUtils.GetGameObject(mUI2DBase, mBuyBtn).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mIsBuy).SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mBuyBtn).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, mIsBuy).SetActive(false);
            }
        }

        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Turns the wrap's non-positive real index into a list index; for example, -2 gives 2.
            // An index past the end hides the item.
            int Index = 0 - realIndex;
            if (Index < mNonPersistenLogicMember.mVipDesCfg.mVIPDes.Count)
            {
                go.SetActive(true);
                RefreshItem(go, Index);
                return;
            }
            go.SetActive(false);
        }

        private void RefreshItem(GameObject go, int index)
        {
            UILabel desLabel = go.GetComponent<UILabel>();

            desLabel.text = mNonPersistenLogicMember.mVipDesCfg.mVIPDes[index];
        }

        private void LeftBtn(GameObject go)
        {
            // Stops at level 0; one step lower would be -1.
            if (mNonPersistenLogicMember.mCurlevel - 1 < 0)
            {
                return;
            }
            mNonPersistenLogicMember.mCurlevel--;
            RefreshCurLevelInfo(mNonPersistenLogicMember.mCurlevel);

        }

        private void RightBtn(GameObject go)
        {
            // MaxVipLevel is inclusive; a step to MaxVipLevel + 1 is refused.
            if (mNonPersistenLogicMember.mCurlevel + 1 > mNonPersistenLogicMember.MaxVipLevel)
            {
                return;
            }
            mNonPersistenLogicMember.mCurlevel++;
            RefreshCurLevelInfo(mNonPersistenLogicMember.mCurlevel);
        }

        private void RechargeBtnbtn(GameObject go)
        {
            // Closes first, so hidden UIs are restored and the back button is released before the
            // other window opens.
            Close();
            NewUIModulesManager.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
        }

        private void BuyTeQuanBtnOnClick(GameObject go)
        {
            // The player's VIP level must be at least the browsed level. For example, a VIP 3
            // player viewing level 5 gets a short prompt and nothing is sent.
            if (PlayState.mainPlayer.Attribute.mVIPLevel < mNonPersistenLogicMember.mCurlevel)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100845u));

                EventManager.GetSingleton().PostEvent(evt);

                return;
            }

            // Compares the gift's current price with GetAllRMB; if the price is higher, a prompt
            // is shown instead of a purchase.
            if (mNonPersistenLogicMember.mVIPCfg.mVipGiftNowPrice > PlayState.mainPlayer.Attribute.GetAllRMB())
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100846u));
                EventManager.GetSingleton().PostEvent(evt);
                return;
            }

 
            // The confirmation box takes three callbacks. Only the second sends the buy request;
            // the others just hide the box.
            MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u), string.Format(StrTable.getStr(100807u),mNonPersistenLogicMember.mVIPCfg.mVipGiftNowPrice), "", StrTable.getStr(100096u), StrTable.getStr(100176u),
                (UI2DBase self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                },
                (UI2DBase self) =>
                {
                    NetProto.CCMsgBuyVipGift mmsgData = new NetProto.CCMsgBuyVipGift();
                    // The request carries the browsed level, not the player's level. The widgets
                    // change only when BUYVIPGIFTSUCCESS arrives.
                    mmsgData.viplevel = mNonPersistenLogicMember.mCurlevel;
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgBuyVIPGift, mmsgData, ENetSession.ENS_C2S);
                    MsgBox.GetSingleton().Hide(self);
                },
                (UI2DBase self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                });
        }

        /// <summary>
        /// For example, 300 bought against 500 needed for the next level shows "300 / 500", shows
        /// 200 as remaining and sets the slider to 0.6. At the maximum level the slider is full,
        /// the total is shown alone and the max tips node appears.
        /// </summary>
        private void RefreshVipInfo()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mVipLevel).text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();

            int maxVipLevel = VipManager.GetSingleton().VIPMaxLevel;
            int mCurLevelAllCount = PlayState.mainPlayer.Attribute.mCurBuyZuanShi;
            int mCurLeveNeeds = VipManager.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel + 1);

         
            UISlider mTiao = CommonUtils.GetComponent<UISlider>(mUI2DBase, mJinDuTiao);

            GameObject mTips = CommonUtils.GetGameObject(mUI2DBase, mMaxVipTips);

            UILabel LeiJiChongZhiNum = CommonUtils.GetComponent<UILabel>(mUI2DBase, mLeiJiChongZhiNum);

            UILabel nextVipLevelLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mNexVipLevel);
            
            if (PlayState.mainPlayer.Attribute.mVIPLevel < maxVipLevel)
            {

                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChongZhiNum).text = (mCurLeveNeeds - mCurLevelAllCount).ToString();
                nextVipLevelLabel.gameObject.SetActive(true);
                nextVipLevelLabel.text = (PlayState.mainPlayer.Attribute.mVIPLevel + 1).ToString();

                LeiJiChongZhiNum.text = string.Format("{0} / {1}", mCurLevelAllCount, mCurLeveNeeds);

                mTips.SetActive(false);

                mTiao.value = (float)mCurLevelAllCount / (float)mCurLeveNeeds;

            }
            else
            {
                nextVipLevelLabel.gameObject.SetActive(false);
                LeiJiChongZhiNum.text = string.Format("{0}", mCurLevelAllCount);
                mTips.SetActive(true);
                mTiao.value = 1f;
            }
        }

        /// <summary>
        /// Works only while open. Events are unregistered first and the back button is released
        /// before the UI is destroyed. Other UIs are restored only after this UI is gone, and
        /// ClosePost runs last.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                UIManager.GetSingleton().RestoreHideAll();

                mState = UIModulesState.close;
                ClosePost("");
            }
        }



        private bool OnEvent(Event evt)
        {
            EEventName mEventName = evt.GetName();

            // Only the widgets of the level shown now are switched. A later RefreshCurLevelInfo
            // works the state out again from mVIPHadBuyGoods.
            if (mEventName== EEventName.BUYVIPGIFTSUCCESS)//购买成功
            {
                CommonUtils.GetGameObject(mUI2DBase, mBuyBtn).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mIsBuy).SetActive(true); 
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// TopUI's back-button handler, registered in Open.
        /// </summary>
        private void ExistOnClick(GameObject go)
        {
            Close();
        }

    }
}
