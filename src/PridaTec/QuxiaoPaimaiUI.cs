/*
 * Shows the details of one auction listing and lets the player cancel it. Open fills the item
 * icon, quality frame, stock, prices and remaining time from the MsgAHItem, and keeps its guid and
 * type. The cancel button asks for confirmation; only on confirm does it send a CANCEL_SELL
 * request carrying the fee computed in Open.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class QuxiaoPaimaiUI : BaseUI
    {
        public class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }
        /// <summary>
        /// Static, so every instance shares it; it is created in Open and cleared in Close.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// goodsType, guid and paimaidijia are filled in Open and read later by the confirm
        /// callback in SendCanle.
        /// </summary>
        int goodsType;
        void RegistNonPersistenEvent()
        {

        }
        void UnRegistNonPersistenEvent()
        {

        }

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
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
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();

            return false;
        }
        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Ignored if the panel is already open. msg.name is the key into the goods config, and
        /// goodsProperty is used without a null check, so the name must resolve to a config entry.
        /// </summary>
        public void Open(MsgAHItem msg)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            mUI2DBase.Show("");

            guid = msg.guid;
            goodsType = (int)msg.type;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseClick }); ;

            GoodsPropertyCfg goodsProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(msg.name);//物品属性
            CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoods).GetComponent<UISprite>(),
                AnyItemUI.GetPinJieAltasName((PinZhi)goodsProperty.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)goodsProperty.mQuality));//品阶

            UISprite Icon = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mIcon).GetComponent<UISprite>();
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, Icon, goodsProperty.mIconAtlasName, goodsProperty.mIconSpriteName, 2);

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsNum).GetComponent<UILabel>().text = CommonUtils.GetGoodsCount(goodsProperty.mOriginalName).ToString();//剩余数量
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(goodsProperty.mDisplayName, (PinZhi)(int)goodsProperty.mQuality);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoodsDis).GetComponent<UILabel>().text = goodsProperty.mDescribe;
            // The one-price label shows the per-unit fixed price times the quantity, e.g. 20 × 5 =
            // 100.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYikoujia).GetComponent<UILabel>().text = (msg.fixed_price * msg.count).ToString();
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMaxprice).GetComponent<UILabel>().text = (msg.high_price).ToString();

            // Cancel fee: base price × count × Shouxufei / 10000, rounded up. With base 50, count
            // 3 and Shouxufei 500: 150 × 0.05 = 7.5, which is shown and sent as 8.
            paimaidijia = (Mathf.CeilToInt(goodsProperty.PaimaiDijia * msg.count * (Singleton<AHCfg>.GetSingleton().Shouxufei / 10000f)));


            // The end time is begin_time plus the listing duration, both widened to long before
            // adding. GetTime1970 turns it into a date, the local current time is subtracted, and
            // ShowTime displays the difference.
            System.TimeSpan kLeaveTime = CommonUtils.GetTime1970((long)msg.begin_time + (long)msg.time) - CommonUtils.TimeNow.ToLocalTime();
            PaiMaiHangUIcs.ShowTime(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTime).GetComponent<UILabel>(), kLeaveTime);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuxiaoBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { SendCanle }); ;

            OpenPost();
        }

        int paimaidijia;
        /// <summary>
        /// Opens a confirm box whose text includes the fee; only the confirm callback sends
        /// anything, and the other two just hide the box.
        /// </summary>
        void SendCanle(GameObject obj)
        {
            Singleton<MsgBox>.GetSingleton().
                ShowTwoButtonCancle(
                StrTable.getStr(100034),
                string.Format(StrTable.getStr(100960), paimaidijia),
                "",
                StrTable.getStr(100096),
                StrTable.getStr(100028),
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                },
                delegate (UI2DBase self)
                {
                    // The request reuses the guid, type and fee stored by Open; the fee goes out
                    // as uint, the same value shown in the box.
                    MsgAHProto msg = new MsgAHProto();
                    msg.sub_proto = MsgAHProto.eSubProtoID.CANCEL_SELL;
                    msg.cancel = new MsgAHCancelSell();
                    msg.cancel.guid = guid;
                    msg.cancel.price = (uint)paimaidijia;
                    msg.cancel.type = (uint)goodsType;

                    Singleton<NetworkManager>.GetSingleton().Send(
                        NetProto.NET_MSG_C2S.NET_C2SMsgAHProto, msg, ENetSession.ENS_C2S);
                    // Only the box is hidden after sending; this panel stays open.
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                },
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                },
                null,
                false,
                UI2DBase.DepthLevel.Level_5000,
                NGUIText.Alignment.Left,
                "");


        }

        void CloseClick(GameObject obj)
        {
            this.Close();
        }

        /// <summary>
        /// Child paths under the panel root; they must match its hierarchy.
        /// </summary>
        private string mUIName = "QuxiaoPaimaiUI";
        private string mCloseBtn = "CloseBtn";
        private string mGoods = "Goods";
        private string mIcon = "Goods/Icon";
        private string mGoodsName = "Goods/Name";
        private string mGoodsNum = "Goods/HaveNum";
        private string mGoodsDis = "GoodsDis/Dis";
        private string mTime = "Time/Num";
        private string mYikoujia = "Yikoujia/Num";
        private string mMaxprice = "MaxPrice/Num";
        private string mQuxiaoBtn = "QuxiaoBtn";
        string guid = string.Empty;

    }
}
