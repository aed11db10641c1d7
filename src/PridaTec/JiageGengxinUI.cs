/*
 * Shows a price-raise dialog for one auction item and sends the raised bid. Open stores the item's
 * guid and type and computes the new bid from the item's current high price plus a raise amount
 * from PaimaiJingjiaUI. It shows the current total and the new bid and binds three buttons. Raise
 * sends a buy request with the stored values and leaves the dialog open. Cancel and close both
 * call Close, which destroys the panel.
 */
using UnityEngine;
using ResourceControl;

using NetProto;
namespace PridaTec
{
    public class JiageGengxinUI : BaseUI
    {
        #region logicmember
        public class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }
        /// <summary>
        /// Static, so the field is shared by every instance; Open replaces it and Close destroys it
        /// and sets it to null.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        #endregion

        #region 控件路径
        private string mUIName = "JiageGengxinUI";
        private string mCurPrice = "DangqianPrice/Num";
        private string mAddprice = "JiajiaXuyao/Num";
        private string mJiajiaBtn = "JiajiaBtn";
        private string mQuxiaoBtn = "QuxiaoBtn";
        private string mCloseBtn = "CloseBtn";
        #endregion

        #region 变量

        private EventReceiver mEventReceiver = null;
        #endregion

        #region 通用方法
        /// <summary>
        /// Guid of the item being bid on, set by Open and sent unchanged by SendJiajia.
        /// </summary>
        private string Goodsguid = string.Empty;

        #region event

        private void RegistNonPersistenEvent()
        {

        }

        private void UnRegistNonPersistenEvent()
        {

        }
        #endregion

        #region base

        public override void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        #region event

        private bool OnEvent(Event evt)
        {
            evt.GetName();
            return false;
        }

        #endregion

        #region  update

        public override void Update(float deltaTime)
        {
            if (mState != UIModulesState.open)
                return;

        }
        #endregion

        #region action

        #endregion
        #endregion
        /// <summary>
        /// The bid sent in the buy request, computed once in Open; it does not change if the
        /// auction price moves while the dialog is open.
        /// </summary>
        int AddPrice;
        int GoodsType;
        #endregion
        /// <summary>
        /// Does nothing if already open, so the stored item data stays that of the first call until
        /// Close.
        /// </summary>
        public void Open(MsgAHItem msg)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show("");
            Goodsguid = msg.guid;
            GoodsType = (int)msg.type;
            // The raise amount plus the current high price, truncated toward zero by the int cast;
            // example: a raise of 12.5 on a high price of 100 gives 112.
            AddPrice = (int)(PaimaiJingjiaUI.GetJiajiaNum(msg.name, (int)msg.count, (int)msg.price) + (float)msg.high_price);//加价
            // Shows the high price multiplied by the item count; example: price 100 and count 3
            // show 300.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCurPrice).GetComponent<UILabel>().text = (msg.high_price * msg.count).ToString();//当前价格

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAddprice).GetComponent<UILabel>().text = AddPrice.ToString();//加价价格

            // All three buttons share the same delay classification in UIButtonDelayMgr.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiajiaBtn).gameObject, (int)UIButtonDelayMgr.BtnClassify.Onechicken, new UIEventListener.VoidDelegate[] { SendJiajia });//加价
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuxiaoBtn).gameObject, (int)UIButtonDelayMgr.BtnClassify.Onechicken, new UIEventListener.VoidDelegate[] { Canle });//取消

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, (int)UIButtonDelayMgr.BtnClassify.Onechicken, new UIEventListener.VoidDelegate[] { ClsoeClick });//关闭
        }
        /// <summary>
        /// Sends the buy request with the stored guid, bid and type; the dialog stays open, so
        /// pressing again sends the same bid again.
        /// </summary>
        private void SendJiajia(GameObject obj)
        {
            MsgAHProto msg = new MsgAHProto();
            msg.sub_proto = MsgAHProto.eSubProtoID.BUY;
            msg.buy_req = new MsgAHBuyReq();
            msg.buy_req.guid = Goodsguid;
            msg.buy_req.price = (uint)AddPrice;//玩家的价钱
            msg.buy_req.type = (uint)GoodsType;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, msg, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// Cancel and the close button do the same thing: both close the dialog without sending
        /// anything.
        /// </summary>
        private void Canle(GameObject obj)
        {
            Close();
        }
        private void ClsoeClick(GameObject obj)
        {
            Close();
        }
    }
}
