/*
 * Shows one listed item with its current highest offer and lets the player raise that offer or pay
 * the full buyout price. Open reads a MsgAHItem and fills the labels from the item's
 * GoodsPropertyCfg. It also works out the next offer and the buyout total, and binds the raise,
 * buyout and close buttons. SendJiajia and SendYiKoujia compare the player's mCurRealRMB with the
 * amount still owed, then either show a top-up dialog or send a BUY request. After a raise the
 * button is greyed out, and Update re-enables it once mJingJiaTimes reaches two seconds.
 */
using System;
using UnityEngine;
using NetProto;


namespace PridaTec
{
    public class PaimaiJingjiaUI : BaseUI
    {
        /// <summary>
        /// Per-open state: Open creates it, and Close destroys it and sets the static reference
        /// back to null.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UILabel mJingjiaLabel;
			/// <summary>
			/// Seconds since the last raise click: SendJiajia sets it to 0, and Update counts it up
			/// until it reaches 2.
			/// </summary>
			public float mJingJiaTimes;

            public void Destory()
            {
                mJingjiaLabel = null;
				mJingJiaTimes = 0;
            }
        }

        /// <summary>
        /// Static, so every instance shares it. Update and SendJiajia dereference it, so they need
        /// Open to have run and Close not to have run since.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        EventReceiver mEventReceiver;

        private string mUIName = "PaimaiJingjiaUI";
        private string mCloseBtn = "CloseBtn";
        private string mGoods = "Goods";
        private string mIcon = "Goods/Icon";
        private string mGoodsName = "Goods/Name";
        private string mGoodsNum = "Goods/HaveNum";
        private string mNum = "Goods/Num";
        private string mGoodsDis = "GoodsDis/Dis";
        private string mCurPrice = "DangqianJia/Num";
        private string mChujia = "mChujia/Num";
        private string mDanjia = "Danjia/Num";
        private string mJiajia = "AddPrcie/jiajiaNum";
        private string mYikoujia = "Yikoujia/jiajiaNum";
        private string mJiajiaBtn = "AddPriceBtn";
        private string mJiaJiaBtnLabel = "AddPriceBtn/Label";
        private string mYikoujiaBtn = "YikoyjiaBtn";
        private string Goodsguid = string.Empty;
        /// <summary>
        /// Price sent with a raise request. It is the current highest offer when nobody holds it,
        /// and otherwise that offer plus the GetJiajiaNum step.
        /// </summary>
        int Addprice;

        /// <summary>
        /// Buyout price for the whole stack (per-unit buyout times msg.count), sent unchanged by
        /// SendYiKoujia.
        /// </summary>
        int Yikoyjia;
        /// <summary>
        /// The player's own standing offer: msg.high_price when the player holds it, otherwise 0.
        /// It is subtracted from every amount the player must be able to afford.
        /// </summary>
        uint mMyselfPrice;

        int GoodsType;

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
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

        /// <summary>
        /// Does nothing unless open. Update and events are unregistered before the shared state is
        /// destroyed and nulled. Then the 2D UI is hidden and destroyed, and ClosePost runs last
        /// with the state already close.
        /// </summary>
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
                ClosePost("");
            }
        }

        /// <summary>
        /// RegistNonPersistenEvent registers nothing, and every event is reported as not handled.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// Counts mJingJiaTimes up to 2 seconds. From then on, every call restores the raise
        /// button's colour tint, bright sprite and white label, undoing the grey state set by
        /// SendJiajia.
        /// </summary>
        public override void Update(float deltaTime)
        {

			if(mNonPersistenLogicMember.mJingJiaTimes < 2)
			{
				mNonPersistenLogicMember.mJingJiaTimes += deltaTime;
			}

			if(mNonPersistenLogicMember.mJingJiaTimes >= 2)
			{
				mUI2DBase.GameObject.transform.FindChild(mJiajiaBtn).gameObject.GetComponent<UIButtonColor>().enabled = true;
				CommonUtils.BrightGreyIcon (mUI2DBase.GameObject.transform.FindChild(mJiajiaBtn).gameObject.GetComponentInChildren<UISprite>(),true);
				mUI2DBase.GameObject.transform.FindChild(mJiajiaBtn).gameObject.GetComponentInChildren<UILabel>().color = Color.white;

			}
		}
        /// <summary>
        /// A second Open while open is ignored. The static state and the 2D UI exist and the state
        /// is open before any widget is filled in.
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

			// Looked up by msg.name. It supplies the quality frame, icon, name, description and
			// the base price used when no offer exists yet.
			GoodsPropertyCfg GoodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(msg.name);

            CommonUtils.SetIcon(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mGoods).GetComponent<UISprite>()
			                    ,AnyItemUI.GetPinJieAltasName((PinZhi)GoodsCfg.mQuality)
			                    ,AnyItemUI.GetPinJieSpriteName((PinZhi)GoodsCfg.mQuality));

			UISprite mIconSprite= (UISprite)mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mIcon).GetComponent<UISprite>();

			UIAssetDelayCommandMgr.GetSingleton().SetDelayIcon(this, mIconSprite, GoodsCfg.mIconAtlasName, GoodsCfg.mIconSpriteName, 2);


			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mGoodsNum).GetComponent<UILabel>().text = CommonUtils.GetGoodsCount(GoodsCfg.mOriginalName).ToString();
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mNum).GetComponent<UILabel>().text = msg.count.ToString();
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(GoodsCfg.mDisplayName,(PinZhi)GoodsCfg.mQuality);
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mGoodsDis).GetComponent<UILabel>().text = GoodsCfg.mDescribe;

			// With an existing offer, the unit price is that offer divided by the count, e.g. 250
			// for 3 items shows 83.3. With none, the config's PaimaiDijia is the unit price and is
			// multiplied by the count for the total.
			if(msg.high_price != 0)
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mCurPrice).GetComponent<UILabel>().text = msg.high_price.ToString();
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mDanjia).GetComponent<UILabel>().text = ((float)msg.high_price / (float)msg.count).ToString("F1");
			}
			else
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mCurPrice).GetComponent<UILabel>().text = (GoodsCfg.PaimaiDijia * msg.count).ToString();
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mDanjia).GetComponent<UILabel>().text = GoodsCfg.PaimaiDijia.ToString();
			}

			// The own-offer column is filled only when msg.high_price_pl equals the main player's
			// guid.
			if(msg.high_price_pl == PlayState.mainPlayer.Attribute.mGuid)
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mChujia).GetComponent<UILabel>().text = msg.high_price.ToString();
				mMyselfPrice = msg.high_price;
			}
			else
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mChujia).GetComponent<UILabel>().text = "0";
				mMyselfPrice = 0;
			}

			// Remaining buyout cost, e.g. a per-unit buyout of 100 for 3 items with an own offer
			// of 250 shows 50.
			mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mYikoujia).GetComponent<UILabel>().text = (PaimaiGoodsXiangxi.GetYikoujia(msg.name) * msg.count - mMyselfPrice).ToString();

			// Three cases. If nobody holds the item, the raise sends msg.high_price as it stands.
			// If the player holds it, the label shows only the step, but Addprice still adds it to
			// the current offer. If someone else holds it, the label and Addprice both show step
			// plus offer. Step 6 on 200 gives 206 in both held cases.
			if(msg.high_price_pl == 0)
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mJiajia).GetComponent<UILabel>().text = msg.high_price.ToString();
				Addprice = (int)msg.high_price;
			}
			else if(msg.high_price_pl == PlayState.mainPlayer.Attribute.mGuid)
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mJiajia).GetComponent<UILabel>().text = ((int)GetJiajiaNum(msg.name, (int)msg.count ,(int)msg.price)).ToString();
				Addprice = (int)(GetJiajiaNum(msg.name, (int)msg.count ,(int)msg.price) + msg.high_price);
			}
			else
			{
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mJiajia).GetComponent<UILabel>().text = ((int)GetJiajiaNum(msg.name, (int)msg.count ,(int)msg.price) + msg.high_price).ToString();
				Addprice = (int)(GetJiajiaNum(msg.name, (int)msg.count ,(int)msg.price) + msg.high_price);
			}

			Yikoyjia = (int)(PaimaiGoodsXiangxi.GetYikoujia(msg.name)) * (int)msg.count;


            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiajiaBtn).gameObject, 4, new UIEventListener.VoidDelegate(SendJiajia));
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mYikoujiaBtn).gameObject, 4, new UIEventListener.VoidDelegate(SendYiKoujia));
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, 4, new UIEventListener.VoidDelegate(CloseClick));

			mNonPersistenLogicMember.mJingjiaLabel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiaJiaBtnLabel).GetComponent<UILabel>();
			// The raise button text is one of two table strings, chosen by whether anyone holds
			// the highest offer.
			if(msg.high_price_pl != 0)
			{
				mNonPersistenLogicMember.mJingjiaLabel.text = StrTable.getStr(100903);
			}
			else
			{
				mNonPersistenLogicMember.mJingjiaLabel.text = StrTable.getStr(100904);
			}

            OpenPost();
        }


		/// <summary>
		/// Raise step: (per-unit buyout minus danjia) times JiajiaXishu/10000 times the count,
		/// rounded up. Example: buyout 100, danjia 60, JiajiaXishu 333 and count 3 give 40 × 0.0333
		/// × 3 = 3.996, returned as 4. A danjia above the buyout gives a negative step.
		/// </summary>
		public static float GetJiajiaNum(string goodsid,int goodscount,int danjia)
		{
			GoodsPropertyCfg GoodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsid);
			return Mathf.CeilToInt((((int)PaimaiGoodsXiangxi.GetYikoujia(goodsid) - danjia) * (Singleton<AHCfg>.GetSingleton().JiajiaXishu / 10000f) * goodscount));
		}

		/// <summary>
		/// A grey label means the button is cooling down, so the click only shows a prompt.
		/// Otherwise the button is greyed and the timer reset before the funds check, so Update
		/// unlocks it 2 seconds later on either path.
		/// </summary>
		private void SendJiajia(GameObject obj)
		{
            if (obj.GetComponentInChildren<UILabel>().color == Color.grey)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(100334)));
                EventManager.GetSingleton().PostEvent(evt);
                return;
            }

            foreach(UIButtonColor mcolor in obj.GetComponents<UIButtonColor>())
            {
                mcolor.enabled = false;
            }

            CommonUtils.BrightGreyIcon (obj.GetComponentInChildren<UISprite>(),false);
            obj.GetComponentInChildren<UILabel>().color = Color.grey;

            mNonPersistenLogicMember.mJingJiaTimes = 0;

            // Only the gap between the new offer and the own standing offer must be covered, e.g.
            // Addprice 206 over an own offer of 200 needs 6. When short, every dialog choice
            // restores the button colours, and the second also posts EN_OPEN_VIP_UI with
            // VIPUIType.PAY.
            if (PlayState.mainPlayer.Attribute.mCurRealRMB < Addprice - mMyselfPrice)
			{
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100905), Addprice - mMyselfPrice), "",
                    StrTable.getStr(100096), StrTable.getStr(100099),
                    (self) =>
                    {
                        CommonUtils.BrightGreyIcon (obj.GetComponentInChildren<UISprite>(),true);
                        obj.GetComponentInChildren<UILabel>().color = Color.white;
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) =>
                    {
                        CommonUtils.BrightGreyIcon (obj.GetComponentInChildren<UISprite>(),true);
                        obj.GetComponentInChildren<UILabel>().color = Color.white;
                        Singleton<MsgBox>.GetSingleton().Hide(self);

                        Event Openevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        Openevent.AddParam("type", VIPUIType.PAY);
                        EventManager.GetSingleton().PostEvent(Openevent);

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) =>
                    {
                        CommonUtils.BrightGreyIcon (obj.GetComponentInChildren<UISprite>(),true);
                        obj.GetComponentInChildren<UILabel>().color = Color.white;
                        Singleton<MsgBox>.GetSingleton().Hide(self); 
                    });
            }
            else
            {
                // The request carries the full new offer Addprice, not the difference checked
                // above.
                MsgAHProto msg = new MsgAHProto();
                msg.sub_proto = MsgAHProto.eSubProtoID.BUY;
                msg.buy_req = new MsgAHBuyReq();
                msg.buy_req.guid = Goodsguid;
                msg.buy_req.price = (uint)Addprice;
                msg.buy_req.type = (uint)GoodsType;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, msg, ENetSession.ENS_C2S);
            }
		}
		/// <summary>
		/// Same funds check and dialog as SendJiajia, measured against Yikoyjia minus the own
		/// offer, but with no cooldown or greying. The request sends the full Yikoyjia.
		/// </summary>
		private void SendYiKoujia(GameObject obj)
		{
            if (PlayState.mainPlayer.Attribute.mCurRealRMB < Yikoyjia - mMyselfPrice)
			{
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100905), Yikoyjia - mMyselfPrice), "",
                    StrTable.getStr(100096), StrTable.getStr(100099),
                    (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); },
                    (self) =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        evt.AddParam("type", VIPUIType.PAY);
                        EventManager.GetSingleton().PostEvent(evt);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); });
            }
            else
            {
                MsgAHProto msg = new MsgAHProto();
                msg.sub_proto = MsgAHProto.eSubProtoID.BUY;
                msg.buy_req = new MsgAHBuyReq();
                msg.buy_req.guid = Goodsguid;
                msg.buy_req.price = (uint)Yikoyjia;
                msg.buy_req.type = (uint)GoodsType;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAHProto, msg, ENetSession.ENS_C2S);
            }


        }

        private void CloseClick(GameObject obj)
        {
            Close();
        }
    }
}
