/*
 * Runs a purchase window where the main player picks a count and sends a
 * NetProto.MsgBuyDailyActTicket request. Init creates the event receiver once. Open builds the 2D
 * UI, stores the price and the largest allowed count in a fresh NonPersistenLogicMember, fills the
 * labels and binds five buttons. The add, reduce and max buttons change NumNow and refresh the
 * count and cost labels, while the buy button checks the remaining allowance and the currency
 * before sending. Close tears the UI down and drops the per-open state; Open must come after Init,
 * because it registers events on the receiver Init creates.
 */
using UnityEngine;

namespace PridaTec
{
    public class NELYMenPiaoGouMai : BaseUI
    {
        /// <summary>
        /// State that exists only while the window is open: mMaxCount caps NumNow, mJiaGe is the
        /// price of one unit, and NumNow is the chosen count.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int mMaxCount;
            public int mJiaGe;
            public int NumNow;

            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }

        private NELYMenPiaoGouMai.NonPersistenLogicMember mNonPersistenLogicMember;
        private NELYMenPiaoGouMai.PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Prefab name passed to Create2DUI; the strings below are child paths inside that UI,
        /// fetched with GetComponent.
        /// </summary>
        private string mUIName = "NELYMenPiao_GouMai";
        private string mKillEvent = "KillEvent";
        private string mCloseButton = "CloseButton";
        private string mHave = "YongYou";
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

        private EventReceiver mEventReceiver;

        /// <summary>
        /// These two events are registered on each Open and removed in Close, so the receiver holds
        /// them only while the window is shown.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
        }

        void RegistPersistenEvent()
        {

        }

        void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Done once per Init. mEventReceiver must exist before Open registers events on it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new NELYMenPiaoGouMai.PersistenLogicMember();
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
            // A second Open while already open returns here, so no second UI is created and the
            // buttons are not bound twice.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Fresh per-open state, so a count or cap from an earlier opening never carries over.
            mNonPersistenLogicMember = new NELYMenPiaoGouMai.NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            mNonPersistenLogicMember.mJiaGe = Singleton<DailyShopMgr>.GetSingleton().menpiaojiage;
            // The cap starts as the remaining purchases: shop base count plus the VIP level's
            // extra, minus what was already bought. It is then lowered to what total currency
            // affords. Example: base 5, VIP extra 3 and 2 bought give 6, while GetAllRMB 250 at
            // price 50 allows 5, so mMaxCount is 5.
            mNonPersistenLogicMember.mMaxCount = Singleton<DailyShopMgr>.GetSingleton().menpiaocishu
                + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNELYMenPiaoGouMai
                - (int)PlayState.mainPlayer.Attribute.BuyDailyaActTicketCount;
            // Integer division truncates, so 260 at price 50 still allows 5.
            if ((int)(PlayState.mainPlayer.Attribute.GetAllRMB() / mNonPersistenLogicMember.mJiaGe) < mNonPersistenLogicMember.mMaxCount)
            {
                mNonPersistenLogicMember.mMaxCount = (int)(PlayState.mainPlayer.Attribute.GetAllRMB() / mNonPersistenLogicMember.mJiaGe);
            }
            // NumNow starts at 1 even when mMaxCount is 0 or below. The buy handler checks the
            // allowance and funds again before sending.
            mNonPersistenLogicMember.NumNow = 1;

            mUI2DBase.GetComponent<UILabel>(mHave).text = PlayState.mainPlayer.Attribute.DailyActTicket.ToString();
            mUI2DBase.GetComponent<UILabel>(mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            mUI2DBase.GetComponent<UILabel>(mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
            // Shows the remaining allowance and the full allowance (base plus VIP extra); neither
            // figure is capped by currency.
            mUI2DBase.GetComponent<UILabel>(mCanGet).text = string.Format(StrTable.getStr(101430),
                (Singleton<DailyShopMgr>.GetSingleton().menpiaocishu
                + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNELYMenPiaoGouMai
                - (int)PlayState.mainPlayer.Attribute.BuyDailyaActTicketCount),
                (Singleton<DailyShopMgr>.GetSingleton().menpiaocishu
                + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNELYMenPiaoGouMai));


            // Each button is bound through UIButtonDelayMgr on press events to a single handler.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetComponent<UISprite>(mJianShaoButton).gameObject,
                UIButtonDelayMgr.EvenType.EvenType_Press, new UIEventListener.VoidDelegate[] { ReduceButtonOnClick }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetComponent<UISprite>(mAddButton).gameObject,
                UIButtonDelayMgr.EvenType.EvenType_Press, new UIEventListener.VoidDelegate[] { AddButtonOnClick }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetComponent<UISprite>(mMaxButton).gameObject,
                UIButtonDelayMgr.EvenType.EvenType_Press, new UIEventListener.VoidDelegate[] { MaxButtonOnClick }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetComponent<UISprite>(mGouMaiClickButton).gameObject,
                UIButtonDelayMgr.EvenType.EvenType_Press, new UIEventListener.VoidDelegate[] { GouMaiOnClick }, null, null);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetComponent<UISprite>(mCloseButton).gameObject,
              UIButtonDelayMgr.EvenType.EvenType_Press, new UIEventListener.VoidDelegate[] { mCloseOnClick }, null, null);

            RegistNonPersistenEvent();
            OpenPost();
        }

        void ReduceButtonOnClick(GameObject go)
        {
            // This button never takes NumNow below 1.
            if (mNonPersistenLogicMember.NumNow <= 1)
            {
                return;
            }
            mNonPersistenLogicMember.NumNow--;
            mUI2DBase.GetComponent<UILabel>(mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            mUI2DBase.GetComponent<UILabel>(mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }

        void AddButtonOnClick(GameObject go)
        {
            // Stops at mMaxCount, so adding never passes the cap computed in Open.
            if (mNonPersistenLogicMember.NumNow >= mNonPersistenLogicMember.mMaxCount)
            {
                return;
            }
            mNonPersistenLogicMember.NumNow++;
            mUI2DBase.GetComponent<UILabel>(mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            mUI2DBase.GetComponent<UILabel>(mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }

        void MaxButtonOnClick(GameObject go)
        {
            // Jumps to mMaxCount with no lower bound, so a cap of 0 shows a count and a cost of 0.
            mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.mMaxCount;
            mUI2DBase.GetComponent<UILabel>(mGouMaiCount).text = mNonPersistenLogicMember.NumNow.ToString();
            mUI2DBase.GetComponent<UILabel>(mHuaFei).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }

        void GouMaiOnClick(GameObject go)
        {
            // Recomputes the remaining allowance from the live player attributes instead of using
            // the cap from Open. With none left, it only posts a short prompt built from string
            // 101415.
            if (Singleton<DailyShopMgr>.GetSingleton().menpiaocishu
                + Singleton<VipManager>.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNELYMenPiaoGouMai
                - (int)PlayState.mainPlayer.Attribute.BuyDailyaActTicketCount > 0)
            {
                // Total currency must cover NumNow * mJiaGe; for example, 3 units at 50 need 150.
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow)
                {
                    // When mCurRMB alone is short and CurUsRDTips is still on, a confirm box shows
                    // the cost and the shortfall beyond mCurRMB. For example, a cost of 150 with
                    // mCurRMB 100 shows 50. The request is then sent only from that box's confirm
                    // button.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow) &&
                        PlayState.mainPlayer.Attribute.GetAllRMB() >= (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow) &&
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                    {
                        //提示没有钻石了是否要从水晶中抵扣
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                                    StrTable.getStr(100026),
                                    (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow),
                                    (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow) - PlayState.mainPlayer.Attribute.mCurRMB,
                                    StrTable.getStr(100096),
                                    StrTable.getStr(100176),
                                    (UI2DBase self) =>
                                    {
                                        //引导用的按钮
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    (UI2DBase self) =>
                                    {
                                        // Reads NumNow when the confirm button is pressed. This
                                        // happens before Close, which sets
                                        // mNonPersistenLogicMember to null.
                                        NetProto.MsgBuyDailyActTicket req = new NetProto.MsgBuyDailyActTicket();
                                        req.TicketNum = mNonPersistenLogicMember.NumNow;
                                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgBuyDailyActTicket, req);
                                        Close();
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    (UI2DBase self) =>
                                    {
                                        //取消的按钮
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    (UI2DBase self) =>
                                    {
                                        //不再提示后点击确认
                                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                                    }, true);

                        // Returns so that the direct purchase below does not also run while the
                        // box is up.
                        return;
                    }

                    // Either mCurRMB covers the cost or the tip is turned off, so the request is
                    // sent at once. TicketNum must be set before Close clears the per-open state.
                    NetProto.MsgBuyDailyActTicket req = new NetProto.MsgBuyDailyActTicket();
                    req.TicketNum = mNonPersistenLogicMember.NumNow;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgBuyDailyActTicket, req);
                    Close();
                }
                else
                {
                    // When total currency is short, a box shows the formatted cost, and its
                    // confirm button sends EN_OPEN_VIP_UI with type VIPUIType.PAY.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                                    StrTable.getStr(100026),
                                    string.Format(StrTable.getStr(101414), (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow)),
                         "",
                         StrTable.getStr(100096),
                         StrTable.getStr(100099),
                         (UI2DBase self) =>
                         {
                             //引导用的按钮
                             Singleton<MsgBox>.GetSingleton().Hide(self);
                         },
                         (UI2DBase self) =>
                         {
                             Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                             evt.AddParam("type", VIPUIType.PAY);
                             Singleton<EventManager>.GetSingleton().SendEvent(evt);
                             Singleton<MsgBox>.GetSingleton().Hide(self);
                         },
                         (UI2DBase self) =>
                         {
                             Singleton<MsgBox>.GetSingleton().Hide(self);
                         },
                         null);
                }
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101415));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        void mCloseOnClick(GameObject go)
        {
            Close();
        }

        public override void Close()
        {
            // Acts only when open, so a repeated Close, or a Close after the buy button already
            // closed the window, does nothing.
            if (mState == UIModulesState.open)
            {
                // Events are removed before the UI is destroyed and the state is set to close, and
                // ClosePost runs last.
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

        bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
    }
}
