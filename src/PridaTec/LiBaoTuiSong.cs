/*
 * Shows a popup for one server-pushed offer stored in mPersistenLogicMember.mMsgFromSever, which
 * must be set before Open because Open reads it without a check. Init creates the persistent
 * members and the event receiver. Open then builds the 2D UI, binds the two buttons, fills the
 * title, prices and a reward item list from the message, and registers for the buy-result event.
 * The go-to button branches on RMBGoodsID: it either checks the player's balance and sends an
 * in-game buy request, or asks for an SDK pay id. When the buy result arrives, the goods become
 * prize entries in the prize dialog and the popup closes; Close also clears the message, so a new
 * one is needed before the next Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    class LiBaoTuiSong : BaseUI
    {
        /// <summary>
        /// Holds the labels, table, item list and goods that exist only while the popup is open;
        /// Open creates a fresh instance and Close drops it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UILabel mOriPriceLabel = null;
            public UILabel mNowPriceLabel = null;
            public UITable mRewardTable = null;

            public ItemListSubUI mItemList = null;
            /// <summary>
            /// SetGoodsItem replaces this initial empty list with the message's GoodsInfo, so
            /// OnEvent reads the goods that were shown.
            /// </summary>
            public List<NetProto.CMsgGoods> mGoodsList = new List<NetProto.CMsgGoods>();

            /// <summary>
            /// Only a non-empty goods list is cleared and set to null; an empty one is left in
            /// place. The item list sub-UI is torn down through its own Destory before the
            /// reference is dropped.
            /// </summary>
            public void Destory()
            {
                if (mGoodsList.Count != 0)
                {
                    mGoodsList.Clear();
                    mGoodsList = null;
                }
                if (mItemList != null)
                {
                    mItemList.Destory();
                    mItemList = null;
                }
            }
        }

        NonPersistenLogicMember mNonPersistenLogicMember;

        public class PersistenLogicMember
        {
            /// <summary>
            /// Set from outside this class before Open; read by Open, SetGoodsItem and OnClickGoTo,
            /// and set to null by Close.
            /// </summary>
            public NetProto.CCMsgTuiSongInfo mMsgFromSever = null;
        }

        public PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its callback and nulled in UnInit, so event registration
        /// only works between those two calls.
        /// </summary>
        EventReceiver mEventReceiver = null;

        // UI界面
        string mUIName = "NewActLiBaoTuiSong";
        /// <summary>
        /// Child paths looked up under the created UI root; a path with a slash, such as
        /// "Price/OriPrice", goes through a nested child.
        /// </summary>
        string mClose = "Close";
        string mTitle = "Title";
        string mOriPrice = "Price/OriPrice";
        string mNowPrice = "Price/NowPrice";
        string mGoToBtn = "GoToBtn";
        string mReward = "Reward";

        /// <summary>
        /// The buy-result event is only listened for while the popup is open: Open registers it
        /// last, and Close unregisters it first.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_TUI_SONG_BUY_RET);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_TUI_SONG_BUY_RET);
        }

        /// <summary>
        /// Empty: this popup needs no events outside the open period.
        /// </summary>
        private void RegistPersistenEvent()
        {
		}

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open, which uses mPersistenLogicMember, and before
        /// RegistNonPersistenEvent, which needs the receiver.
        /// </summary>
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
            // A second Open while already open returns here, so the UI and its button bindings are
            // not created twice.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            
			// 绑定事件
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
				this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject,
				4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnClickClose) },
				null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this, CommonUtils.GetTransform(mUI2DBase.GameObject, mGoToBtn).gameObject,
                4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnClickGoTo) },
                null, null, false);

            mNonPersistenLogicMember.mOriPriceLabel = mUI2DBase.GameObject.transform.FindChild(mOriPrice).GetComponent<UILabel>();
            mNonPersistenLogicMember.mNowPriceLabel = mUI2DBase.GameObject.transform.FindChild(mNowPrice).GetComponent<UILabel>();
            mNonPersistenLogicMember.mRewardTable = mUI2DBase.GameObject.transform.FindChild(mReward).GetComponent<UITable>();

            // The title label shows the message's strDesc.
            mUI2DBase.GameObject.transform.FindChild(mTitle).GetComponent<UILabel>().text = mPersistenLogicMember.mMsgFromSever.strDesc;

            string tempMoney = "";
            // A zero RMBGoodsID picks one pair of string-table texts for the currency suffix and
            // the button label, and any other value picks the other pair; OnClickGoTo branches on
            // the same test.
            if (mPersistenLogicMember.mMsgFromSever.RMBGoodsID == 0)
            {
                tempMoney = StrTable.getStr(100687, "Code.txt");
                CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format("{0}/{1}", mGoToBtn, "Label")).GetComponent<UILabel>().text = StrTable.getStr(100688, "Code.txt");
            }
            else
            {
                tempMoney = StrTable.getStr(100689, "Code.txt");
                CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format("{0}/{1}", mGoToBtn, "Label")).GetComponent<UILabel>().text = StrTable.getStr(100690, "Code.txt");
            }

            // NGUI's [s]...[-] markup draws the old price struck through; with oldPrice 60,
            // newPrice 30 and suffix X the labels read "[s]60X[-]" and "30X".
            mNonPersistenLogicMember.mOriPriceLabel.text = string.Format("[s]{0}{1}[-]", mPersistenLogicMember.mMsgFromSever.oldPrice, tempMoney);
            mNonPersistenLogicMember.mNowPriceLabel.text = string.Format("{0}{1}", mPersistenLogicMember.mMsgFromSever.newPrice, tempMoney);
            // Runs after mUI2DBase exists, because it looks up the Reward child of the created UI.
            SetGoodsItem();

            // The state is set to open before the event is registered, so a buy result handled
            // afterwards finds the popup open when OnEvent calls Close.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            // Only acts when open, so a second call, such as the close button after a buy result,
            // does nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mPersistenLogicMember.mMsgFromSever = null;//销毁消息
                

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost();
            }
        }

        /// <summary>
        /// Called for registered events and returns false in every case. For a buy result it builds
        /// one Goods prize entry per goods item, using count and oriName. An empty list is only
        /// logged; the prize dialog still opens, with no entries.
        /// </summary>
        bool OnEvent(Event evt) 
        {
            EEventName name = evt.GetName();

            if (name == EEventName.EN_TUI_SONG_BUY_RET)
            {
                if (mNonPersistenLogicMember.mGoodsList.Count == 0)
                {
                    Debug.LogError("奖励为空");
                }

                List<PrizeDialog.PrizeItemInfo> listPrize = new List<PrizeDialog.PrizeItemInfo>();

                for (int i = 0; i < mNonPersistenLogicMember.mGoodsList.Count; i++)
                {
                    PrizeDialog.PrizeItemInfo tempPrzieItem = new PrizeDialog.PrizeItemInfo();
                    tempPrzieItem.mType = RewardLibrary.AnyItemType.Goods;

                    tempPrzieItem.mNum = mNonPersistenLogicMember.mGoodsList[i].count;
                    tempPrzieItem.mID = mNonPersistenLogicMember.mGoodsList[i].oriName;

                    listPrize.Add(tempPrzieItem);
                }
                NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(listPrize);

                // Close sets the per-open members and the message to null, so it runs only after
                // the prize list has been built.
                Close();
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        void OnClickClose(GameObject go) 
        {
            Close();
        }

        /// <summary>
        /// With RMBGoodsID 0, newPrice is compared with the player's mCurRealRMB. For example, a
        /// price of 30 with a balance of 20 shows a box whose confirm button posts EN_OPEN_VIP_UI
        /// with type PAY, and nothing is sent. With a balance of 30, a buy request carrying the
        /// message ID is sent. A non-zero RMBGoodsID sends a pay-id request with that ID as order
        /// type and newPrice as the price. This method never closes the popup.
        /// </summary>
        void OnClickGoTo(GameObject go)
        {
            if (mPersistenLogicMember.mMsgFromSever.RMBGoodsID == 0)
            {
                if (mPersistenLogicMember.mMsgFromSever.newPrice > PlayState.mainPlayer.Attribute.mCurRealRMB)
                {
                    MsgBox.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100360, "Code.txt"), "", StrTable.getStr(100361, "Code.txt"),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            
                            Event tEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            tEvent.AddParam("type", VIPUIType.PAY);
                            EventManager.GetSingleton().PostEvent(tEvent);
                        },
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        });

                    return;
                }
                NetProto.CMsgTuiSongBuy buy = new NetProto.CMsgTuiSongBuy();

                buy.buyid = mPersistenLogicMember.mMsgFromSever.ID;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTuiSongBuy, buy, ENetSession.ENS_C2S);
            }
            else
            {
                //下单
                //开始购买
                NetProto.CCMsgSdkPayIdAsk payid = new NetProto.CCMsgSdkPayIdAsk();
                payid.orderType = mPersistenLogicMember.mMsgFromSever.RMBGoodsID;
                payid.orderPriceRMB = mPersistenLogicMember.mMsgFromSever.newPrice;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSdkPayIdAsk, payid, ENetSession.ENS_C2S);
            }

        }

        /// <summary>
        /// Makes one AnyItemInfo per goods item, in the same order, filled as the Goods type with
        /// oriName and count. They are handed to an ItemListSubUI under the Reward child, which
        /// Destory in the per-open members later tears down.
        /// </summary>
        void SetGoodsItem()
        {
            mNonPersistenLogicMember.mGoodsList = mPersistenLogicMember.mMsgFromSever.GoodsInfo;

            AnyItemInfo[] tempItemList = new AnyItemInfo[mNonPersistenLogicMember.mGoodsList.Count];
            for (int i = 0; i < mNonPersistenLogicMember.mGoodsList.Count; ++i)
            {
                AnyItemInfo tempAnyItemInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                NetProto.CMsgGoods tempGood = mNonPersistenLogicMember.mGoodsList[i];

                tempItemList[i] = tempAnyItemInfo;
                tempAnyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, tempGood.oriName, tempGood.count);
            }
            mNonPersistenLogicMember.mItemList = new ItemListSubUI(this, mUI2DBase.GameObject.transform.FindChild(mReward).gameObject, tempItemList, null, false);
        }
    }
}
