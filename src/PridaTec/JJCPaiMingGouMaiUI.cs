/*
 * Runs a purchase dialog for arena tickets. Open reads the ticket item, unit price and purchase
 * limit from JJCPaiMingCfgMgr, caps the limit by what the player's total currency can pay, then
 * fills the labels and item icon and binds the buttons. The reduce, add and max buttons move
 * NumNow within the cap and refresh the count and cost labels. The buy button rechecks the
 * remaining allowance and balance, then either sends a BUY_TICKET request for NumNow or shows a
 * dialog. Per-open state lives in mNonPersistenLogicMember, created in Open and dropped in Close,
 * so Init must run before Open and the handlers only work while the window is open.
 */
using UnityEngine;
using System;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    public class JJCPaiMingGouMaiUI : BaseUI
    {
        /// <summary>
        /// Holds values that exist only while the window is open: the ticket item id, the
        /// purchasable cap, the unit price and the chosen quantity.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public string mOriName;
            public int mMaxCount;
            public int mJiaGe;
            /// <summary>
            /// Chosen quantity: Open sets it to 1, reduce stops at 1, add stops at mMaxCount, and
            /// max sets it to mMaxCount.
            /// </summary>
            public int NumNow;
            public void Destory()
            {
            }
        }
        private class PersistenLogicMember
        {
        }

        // Non Persiten
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        // Persiten
        private PersistenLogicMember mPersistenLogicMember = null;
        // EventReceiver
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Called in Open and undone in Close, so these two events reach OnEvent only while the
        /// window is open.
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
        /// Open registers events through mEventReceiver, so the receiver created here must exist
        /// before Open runs.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;

        }

        /// <summary>
        /// mEventReceiver is cleared here, and Close unregisters through it, so Close has to run
        /// before UnInit.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;


            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // Returning on a second call keeps a second 2D UI and duplicate button bindings from
            // being created.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");

            mState = UIModulesState.open;

            mNonPersistenLogicMember.mOriName = Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPaiaoDaoJu;
            mNonPersistenLogicMember.mJiaGe = int.Parse(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPiaoJiaGe);
            // Remaining allowance is the configured limit minus the count in mLiXianJJCBuyCount;
            // with limit "10" and 3 bought this gives 7.
            mNonPersistenLogicMember.mMaxCount = int.Parse(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPiaoGouMai) - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCBuyCount;
            // Integer division gives how many tickets the whole balance pays for; with 250 and
            // price 40 that is 6, which is below 7 and becomes the cap.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() / mNonPersistenLogicMember.mJiaGe < mNonPersistenLogicMember.mMaxCount)
            {
                mNonPersistenLogicMember.mMaxCount = PlayState.mainPlayer.Attribute.GetAllRMB() / mNonPersistenLogicMember.mJiaGe;
            }
            mNonPersistenLogicMember.NumNow = 1;

            // Builds an item description from the goods config so AnyItemUI can draw the ticket's
            // quality, icon and name under the mItemData node.
            AnyItemInfo SigItemInfo2 = new AnyItemInfo();

            GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
            SigItemInfo2.mType = RewardLibrary.AnyItemType.Goods;
            SigItemInfo2.mID = mNonPersistenLogicMember.mOriName;
            SigItemInfo2.mPinZhi = (PinZhi)(int)goodsPropertyCfg.mQuality;
            SigItemInfo2.Icon[0] = goodsPropertyCfg.mIconAtlasName;
            SigItemInfo2.Icon[1] = goodsPropertyCfg.mIconSpriteName;
            SigItemInfo2.mName = goodsPropertyCfg.mDisplayName;
            new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, mItemData), SigItemInfo2);

            // Shows how many of the ticket item the player already holds.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHave).text = CommonUtils.GetGoodsCount(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPaiaoDaoJu).ToString();

            // Count and cost labels start at quantity 1 and cost equal to one unit price.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
            // This text uses the raw limit minus bought count, not the balance-capped mMaxCount,
            // so it can show more than the add button allows.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mCanGet).text = string.Format(StrTable.getStr(101413, "Code.txt"), int.Parse(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPiaoGouMai) - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCBuyCount, Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPiaoGouMai);



            // Each button is bound through UIButtonDelayMgr with this UI as owner; the delegates
            // only forward to the handlers below.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianShaoButton).gameObject, UIButtonDelayMgr.EventType.eNormal, delegate(GameObject gbj)
              {
                  ReduceButtonOnClick(gbj);
              });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mAddButton).gameObject, UIButtonDelayMgr.EventType.eNormal, delegate(GameObject gbj)
            {
                AddButtonOnClick(gbj);
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mMaxButton).gameObject, UIButtonDelayMgr.EventType.eNormal, delegate(GameObject gbj)
            {
                MaxButtonOnClick(gbj);
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mGouMaiClickButton).gameObject, UIButtonDelayMgr.EventType.eNormal, delegate(GameObject gb)
            {
                GouMaiOnClick(gb);
            });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, UIButtonDelayMgr.EventType.eNormal, delegate(GameObject gb)
            {
                mCloseOnClick(gb);
            });

            RegistNonPersistenEvent();

            // OpenPost runs last, after labels, bindings and events are in place.
            OpenPost();
        }


        /// <summary>
        /// Keeps NumNow at 1 or above and rewrites count and total cost as price times quantity,
        /// e.g. 3 at price 40 becomes 2 and 80.
        /// </summary>
        private void ReduceButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.NumNow <= 1)
            {
                return;
            }
            GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
            mNonPersistenLogicMember.NumNow--;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();

        }

        /// <summary>
        /// Stops at mMaxCount, the limit from Open that already holds both the allowance and the
        /// balance cap.
        /// </summary>
        private void AddButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.NumNow >= mNonPersistenLogicMember.mMaxCount)
            {
                return;
            }
            GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
            mNonPersistenLogicMember.NumNow++;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }
        /// <summary>
        /// Sets the quantity to the cap from Open, so the cost label shows mJiaGe times mMaxCount.
        /// </summary>
        private void MaxButtonOnClick(GameObject go)
        {
            GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
            mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.mMaxCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }


        /// <summary>
        /// Three outcomes: no allowance left shows a short prompt; a balance covering price times
        /// NumNow sends the purchase, possibly after a confirmation dialog; otherwise a dialog
        /// offers the VIP pay page.
        /// </summary>
        private void GouMaiOnClick(GameObject go)
        {
            // Recomputes the allowance from config and buy count rather than using mMaxCount,
            // which also holds the balance cap.
            if (int.Parse(Singleton<JJCPaiMingCfgMgr>.GetSingleton().MenPiaoGouMai) - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCBuyCount <= 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101415, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                // Affordability is judged on GetAllRMB; mCurRMB is compared separately below to
                // decide whether to confirm first.
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow)
                {
                    // When mCurRMB alone is short but the combined balance covers the cost and
                    // CurUsRDTips is set, a confirmation dialog is shown and the return skips the
                    // direct send; cost 120, mCurRMB 100 and total 150 show the dialog.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow
                    && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        // Passes the total cost and the part mCurRMB can't cover, cost minus
                        // mCurRMB, 20 in the example above.
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026, "Code.txt")
                            , mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow
                            , mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow - PlayState.mainPlayer.Attribute.mCurRMB
                            , StrTable.getStr(100096, "Code.txt")
                            , StrTable.getStr(100176, "Code.txt")
                            , delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }
                            , delegate(UI2DBase self)
                            {
                                // The confirm button builds the same BUY_TICKET request as the
                                // direct path, closes this window, then hides the box.
                                MsgActProtos SbMsg = new MsgActProtos();
                                SbMsg.act_type = eActType.AT_OFFLINE_ARENA;
                                SbMsg.offline_arena = new MsgOfflineArena();
                                SbMsg.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.BUY_TICKET;
                                SbMsg.offline_arena.cnt = new MsgInt();
                                SbMsg.offline_arena.cnt.value = mNonPersistenLogicMember.NumNow;

                                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, SbMsg);
                                this.Close();
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }
                            , delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }
                            , delegate(UI2DBase self)
                            {
                                // Flips CurUsRDTips; once false, the check above is skipped and
                                // later purchases send directly.
                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                            }
                          , true
                          , null
                          , true
                          , UI2DBase.DepthLevel.Level_5000
                        );

                        return;

                    }
                    // The request carries only the quantity; allowance and balance are checked on
                    // the client before it.
                    MsgActProtos mMsg = new MsgActProtos();
                    mMsg.act_type = eActType.AT_OFFLINE_ARENA;
                    mMsg.offline_arena = new MsgOfflineArena();
                    mMsg.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.BUY_TICKET;
                    mMsg.offline_arena.cnt = new MsgInt();
                    mMsg.offline_arena.cnt.value = mNonPersistenLogicMember.NumNow;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, mMsg);
                    // The window closes right after sending, without waiting for a reply.
                    this.Close();
                }
                else
                {
                    // The message shows the total cost; the second button opens the VIP pay page
                    // through EN_OPEN_VIP_UI before hiding the box.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(101414, "Code.txt"), mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100099, "Code.txt")
                  , delegate(UI2DBase self)
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  }
                  , delegate(UI2DBase self)
                  {
                      Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                      evt.AddParam("type", VIPUIType.PAY);
                      Singleton<EventManager>.GetSingleton().SendEvent(evt);
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  }
                  , delegate(UI2DBase self)
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  }
                  , null);
                }
            }
        }

        private void mCloseOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Acts only while open, so later calls do nothing: it unregisters events, drops per-open
        /// state and destroys the 2D UI before ClosePost.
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

        /// <summary>
        /// No event name has a case here; every event reaches default and returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch (eEventName)
            {


            default:
                {
                }
                break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Name passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "JJCPaiMing_GouMai";
        private string mKillEvent="KillEvent";

        // UIPath
        private string mCloseButton = "CloseButton";

        /// <summary>
        /// Child paths below are looked up under mUI2DBase through CommonUtils.
        /// </summary>
        private string mHave="YongYou";
        /// <summary>
        /// Label for the total cost, price times quantity.
        /// </summary>
        private string mHuaFei = "HuaFei/Count";

        private string mGouMaiCount = "Count";
        private string mCanGet = "CanGet";

        private string mDiKuang = "Item";
        private string mIcon = "Item/Icon";
        private string mItemData = "Item";

        private string mJianShaoButton = "JianButton";
        private string mAddButton = "AddButton";


        private string mMaxButton = "MaxButton";

 

        private string mGouMaiClickButton = "GouMai";
    }
}//! PridaTec
