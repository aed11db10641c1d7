/*
 * Runs a popup for buying some quantity of one goods item. Open builds the 2D UI, binds five
 * buttons and fills in the item icon, EXP text, unit price and currency icon from the goods
 * config. The add, remove and max buttons change ShopCount and redraw the total price and count
 * labels. Buy sends a MsgBuyGoods to the server, sometimes after a confirmation box. The server
 * reply reaches UpdateGoodsInfo, which shows a result prompt, fires OnResfhItemCount on success,
 * posts EN_EXITBUYGOODS and closes. Init must run before Open, and Close resets the count, price
 * and ID.
 */
using System;
using UnityEngine;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    class BuyGoodsUI : BaseUI
    {
        /// <summary>
        /// Holds state for one opening of the popup: the count label and the goods' money type.
        /// Open creates it and Close drops it, so the buttons can only use it while the popup is
        /// open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel ShopCount;
            /// <summary>
            /// The goods' money type from config. A value of 1 makes AddClick check mCurJinBi and
            /// lets BuyClick skip the confirmation box. Any other value checks the RMB totals
            /// instead.
            /// </summary>
            public int type;
            public void Destory()
            {}

        }

        private class PersistenLogicMember
        {}

        private string mUIName = "BuyGoodsUI";

        /// <summary>
        /// The order matters because Open binds index 0 to CloseClick, 1 to RemoveClick, 2 to
        /// AddClick, 3 to MaxClick and 4 to BuyClick.
        /// </summary>
        private string[] mBtn = new string[] 
        {
            "Btn/closebtn",
            "Btn/removeBtn",
            "Btn/addBtn",
            "Btn/MaxBtn",
            "Btn/BuyBtn"
        };

        /// <summary>
        /// Index 0 is the price label. It shows the unit price at open and then Pirce * ShopCount
        /// after each count change. Index 1 is the count label.
        /// </summary>
        private string[] mValue = new string[]
        {
            "Value/price",
            "Value/buyValue"
        };

        private string mGoodsName = "RewardGoodsItem"; 

        private string mMoneyType = "TextAndSprite/moneytype";
             
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        //商品或经验丹数量
        private int ShopCount=1;
        //通用商品每个价格
        private int Pirce;
        //商品ID
        private string ID;

		// 商品成功购买回调
		public delegate void ResfhItemCount(int Goodsindex);
		/// <summary>
		/// Open attaches RoleLevelupUI.RefshRewardItem and Close detaches it, so repeated openings
		/// do not stack the handler. UpdateGoodsInfo invokes it directly on a successful purchase.
		/// </summary>
		public ResfhItemCount OnResfhItemCount;

        #region 注册非持久对象事件

        void RegistNonPersistenEvent()
        {
        }

        void UnRegistNonPersistenEvent()
        {
        }
        #endregion

        #region 注册持久  对象事件
        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }
        #endregion

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            // The receiver is registered for the add and remove goods events. OnEvent returns
            // false for every event without acting on it.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Undoes Init in the reverse order: update, persistent events, then the two goods events,
        /// before the receiver is released.
        /// </summary>
        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public override void Close()
        {
            // BuyClick, CloseClick and UpdateGoodsInfo can all reach Close, and this guard makes
            // only the first call after Open do anything.
            if (mState != UIModulesState.open)
            {
                return;
            }
            UnRegistNonPersistenEvent();

            // The per-opening members go before the UI is destroyed. After this, no button handler
            // may run until the next Open.
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;
            // Open never resets ShopCount itself, so this reset is what makes the next opening
            // start at a count of 1.
            ShopCount = 1;
            Pirce = 0;
            ID = "";


            OnResfhItemCount -= RoleLevelupUI.RefshRewardItem;
        }
        private bool OnEvent(Event evt)
        {
            return false;
        }
        public override void Update(float deltaTime)
        {
        }
        public void Open(string id)
        {
            // While the popup is open, a second Open is ignored, including its id, so the first
            // goods item stays shown.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // This must exist before InitGoodsItem writes the count label and money type into it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                    UI2DBase.DepthLevel.Level_2000, 
                    UI2DBase.IntractiveWhitSceneType.Default);

            mState = UIModulesState.open;
            RegistNonPersistenEvent();


            mUI2DBase.Show();



            // The count label is fetched once and cached, and every count change writes to it.
            mNonPersistenLogicMember.ShopCount = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mValue[1]).GetComponent<UILabel>();

			// Each button goes through UIButtonDelayMgr with the same arguments, and only the
			// target transform and callback change.
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn[0]).gameObject, 1, new UIEventListener.VoidDelegate[] { CloseClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn[1]).gameObject, 1, new UIEventListener.VoidDelegate[] { RemoveClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn[2]).gameObject, 1, new UIEventListener.VoidDelegate[] { AddClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn[3]).gameObject, 1, new UIEventListener.VoidDelegate[] { MaxClick }, null, null, false);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn[4]).gameObject, 1, new UIEventListener.VoidDelegate[] { BuyClick }, null, null, false);


            // Paired with the detach in Close, so UpdateGoodsInfo has a handler to invoke while
            // the popup is open.
            OnResfhItemCount += RoleLevelupUI.RefshRewardItem;
            InitGoodsItem(id);
        }

        //初始化Item
        void InitGoodsItem(string id)
        {
            // The goods config supplies the quality, display name, icon atlas and sprite, the EXP
            // bonus (mCustomParam1), the shop price and the money type.
            GoodsPropertyCfg goodscfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(id);

            AnyItemInfo info = new AnyItemInfo();
            info.mID = id;
            info.mPinZhi = (PinZhi)goodscfg.mQuality;
            info.mName = goodscfg.mDisplayName;
            info.Icon[0] = goodscfg.mIconAtlasName;
            info.Icon[1] = goodscfg.mIconSpriteName;

            AnyItemUI item = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsName), info);

            CommonUtils.GetGameObject(mUI2DBase.GameObject, mGoodsName + "/exp").GetComponent<UILabel>().text = "EXP  +" + goodscfg.mCustomParam1;

            CommonUtils.GetGameObject(mUI2DBase.GameObject, mValue[0]).GetComponent<UILabel>().text = goodscfg.mShopPrice.ToString();
            // The unit price is kept as an int for later totals. For example, a shop price of 50
            // gives Pirce 50, and with a count of 3 the price label shows 150.
            Pirce = Convert.ToInt32(goodscfg.mShopPrice);

            int moneytype = Convert.ToInt32(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(id).mMoneyType);
            
            GetMoneySpriteType(CommonUtils.GetGameObject(mUI2DBase.GameObject, mMoneyType).GetComponent<UISprite>(), moneytype);
       
            long type = PlayState.mainPlayer.Attribute.GetPlayerTypeByMoney(moneytype);

            ID = id;
            // The label shows ShopCount, which is 1 on a first opening or after a Close.
            mNonPersistenLogicMember.ShopCount.text = ShopCount.ToString();
            mNonPersistenLogicMember.type = moneytype;
        }

        //加一
        void AddClick(GameObject obj)
        {
            // Checks whether one more unit is affordable. For example, with price 50, count 3 and
            // a jinbi balance of 180, the check is 4*50=200 > 180, so the prompt shows and the
            // count stays at 3.
            if ((ShopCount + 1) * Pirce > (mNonPersistenLogicMember.type == 1 ? PlayState.mainPlayer.Attribute.mCurJinBi : PlayState.mainPlayer.Attribute.GetAllRMB()))
            {

                Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt2.AddParam("MSG", StrTable.getStr(100351, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt2);
                return;
            }

            ShopCount++;
            CommonUtils.GetGameObject(mUI2DBase.GameObject, mValue[0]).GetComponent<UILabel>().text = (Pirce * ShopCount).ToString();
            mNonPersistenLogicMember.ShopCount.text = ShopCount.ToString();
        }

        //减一
        void RemoveClick(GameObject obj)
        {
            // The count never drops below 1 through this button. At 1, the prompt shows and
            // nothing changes.
            if (ShopCount <= 1)
            {
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt1.AddParam("MSG", StrTable.getStr(100352, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                return;
            }

            ShopCount--;
            CommonUtils.GetGameObject(mUI2DBase.GameObject, mValue[0]).GetComponent<UILabel>().text = (Pirce * ShopCount).ToString();
            mNonPersistenLogicMember.ShopCount.text = ShopCount.ToString();
        }

        //达到最大购买数量
        void MaxClick(GameObject obj)
        {
            // The affordable count is the balance returned for the goods' money type divided by
            // the unit price, using integer division. For example, 530 / 50 = 10. This needs Pirce
            // to be nonzero, which InitGoodsItem sets from config.
            int buynum = (int)PlayState.mainPlayer.Attribute.GetPlayerTypeByMoney( Convert.ToInt32(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(ID).mMoneyType)) / Pirce;

            // The result is capped at 100, so a balance of 6000 at price 50 gives 100 rather than
            // 120.
            if (buynum >= 100)
            {
                buynum = 100;
            }

            // When the count is already at the maximum, the prompt shows. The assignment below
            // still runs but leaves the count unchanged.
            if (ShopCount == buynum)
            {
                Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt2.AddParam("MSG", StrTable.getStr(100351, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt2);
            }

            // This can set the count to 0 when the balance is below one unit price, and BuyClick
            // handles that case by closing.
            ShopCount = buynum;
            CommonUtils.GetGameObject(mUI2DBase.GameObject, mValue[0]).GetComponent<UILabel>().text = (Pirce * ShopCount).ToString();
            mNonPersistenLogicMember.ShopCount.text = ShopCount.ToString();
        }

        //购买道具
        void BuyClick(GameObject obj)
        {
            // A count of 0 can only come from MaxClick. Buying then closes the popup without
            // sending anything.
            if (ShopCount <= 0)
            {
                Close();
                return;
            }
            //免费点券和总点券够，非绑点券不够，且绑点券购买未禁用
            if (mNonPersistenLogicMember.type != 1 && PlayState.mainPlayer.Attribute.mCurRMB < ShopCount * Pirce
                && PlayState.mainPlayer.Attribute.GetAllRMB() >= ShopCount * Pirce && PlayState.mainPlayer.mCompleteMember.CurUsRDTips )
            {

                // The box is shown when the goods are not type 1, mCurRMB alone cannot cover the
                // total, GetAllRMB can, and CurUsRDTips is set. The box receives the total and the
                // shortfall. For example, count 2, price 50 and mCurRMB 60 give 100 and 40.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026, "Code.txt"),
                                                                ShopCount * Pirce,
                                                                ShopCount * Pirce - PlayState.mainPlayer.Attribute.mCurRMB,
                                                                 StrTable.getStr(100096, "Code.txt"),
                                                                 StrTable.getStr(100176, "Code.txt"),
                                                                 (self) =>//保存设置
                                                                 {
                                                                     // 关闭保存设置提示
                                                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     return;
                                                                 },
                                                                 (self) => {
                                                                     //确定按钮 购买确定界面
                                                                     MsgBuyGoods msg = new MsgBuyGoods();
                                                                     // The confirm callback sends the same message as the
                                                                     // direct path. It reads ID and ShopCount when the
                                                                     // button is pressed, not when the box opened.
                                                                     msg.goods_ori_name = ID;
                                                                     msg.goods_num = ShopCount;
                                                                     Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyGoods, msg, ENetSession.ENS_C2S);
                                                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     return;
                                                                 },
                                                                  (self) =>//取消按钮 购买确定界面
                                                                 {
                                                                     Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                     return;
                                                                 },
                                                                 (self) => 
                                                                 {
                                                                      //点券赠送提示 每次取反
                                                                      PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                                                                          
                                                                     return; 
                                                                 }, true, null, true, UI2DBase.DepthLevel.Level_5000);
                // This return keeps the direct send below from running while the box waits. Once
                // the fourth callback has toggled CurUsRDTips to false, later buys skip the box.
                return;
            }

            // No box is needed here, so the request goes straight out. The popup stays open until
            // UpdateGoodsInfo handles the reply.
            MsgBuyGoods msg = new MsgBuyGoods();
            msg.goods_ori_name = ID;
            msg.goods_num = ShopCount;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyGoods, msg, ENetSession.ENS_C2S);

        }

        //关闭购买
        void CloseClick(GameObject obj)
        {
            Close();
        }

        //购买返回
        public void UpdateGoodsInfo(MsgBuyGoods info)
        {
            // Replies that arrive after the popup has closed are ignored.
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (info == null)
            {
                Debug.LogError("info is null");
                return;
            }
            // Only BGGET_NO_ERROR counts as success. Every other error type gets the same failure
            // prompt.
            EBuyGoodsErrorType errType = info.error_type;
            if (errType == EBuyGoodsErrorType.BGGET_NO_ERROR)
            {
                 Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100277, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

				// The handler attached in Open receives RoleLevelupUI.GoodsIndex.
				OnResfhItemCount(RoleLevelupUI.GoodsIndex);
            }
            else
            {
                 Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100353, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            
         
            // EN_EXITBUYGOODS is posted on both success and failure, before the popup closes.
            Event evt2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_EXITBUYGOODS);
            Singleton<EventManager>.GetSingleton().PostEvent(evt2);

            Close();
        }


        /// <summary>
        /// Money type 1 sets the gold icon at 34x36, and type 2 sets the other atlas icon at 38x30.
        /// Any other value leaves the sprite as it was.
        /// </summary>
        private void GetMoneySpriteType(UISprite sprite, int type)
        {
            switch (type)
            {
                case 1:
                    CommonUtils.SetIcon(sprite, "JiChuTuBiao", "TY_jinbi");
                    sprite.width = 34;
                    sprite.height = 36;
                    break;
                case 2:
                    CommonUtils.SetIcon(sprite, "JiChuTuBiao2", "TY_zuanshi");
                    sprite.width = 38;
                    sprite.height = 30;
                    break;
            }
        }
    }
}
