/*
 * Shows a purchase window for one entry of the activity identified by mActid, lets the player
 * choose a quantity, and sends the buy request to the server. Open splits the packed item string
 * into fields, builds the NGUI window, binds the buttons, and calls Refresh to fill the item card
 * and labels. The reduce, add and max handlers then change NumNow and rewrite the quantity and
 * total-cost labels. The buy handler compares NumNow times mJiaGe with the player's currency, then
 * either shows a dialog or sends a MsgYYActProto. Per-open state lives in mNonPersistenLogicMember
 * only between Open and Close, and Init must run first because it creates the receiver that Open
 * registers on.
 */
using NetProto;
using ProtoBuf;
using System;
using UnityEngine;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    /// <summary>
    /// 每日折扣购买界面
    /// </summary>
    public class MeiRiZheKouGouMaiUI : BaseUI
    {
        /// <summary>
        /// Holds all state for one open window; Open creates a fresh instance and Close discards
        /// it, so nothing carries over between openings.
        /// </summary>
        private class NonPersistenLogicMember
        {
            #region 数据引用
            /// <summary>
            /// Activity id, copied into the purchase packet's id field.
            /// </summary>
            public int mActid;

            /// <summary>
            /// The full packed string passed to Open, kept unchanged; the server receives this as
            /// goods_res_name, not mOriName.
            /// </summary>
            public string mName;

            /// <summary>
            /// First '*' field of mName; Refresh handles 1, 2 and 3 and leaves the item card at its
            /// defaults for any other value.
            /// </summary>
            public int mType;

            /// <summary>
            /// Second '*' field of mName and the config key used by Refresh; for types 1 and 3 it
            /// must parse as a number.
            /// </summary>
            public string mOriName;

            /// <summary>
            /// Upper bound for NumNow used by the add and max buttons, and shown after the slash in
            /// the quantity label.
            /// </summary>
            public int mMaxCount;

            /// <summary>
            /// Cost of one unit; every total shown or checked is this times NumNow, e.g. 30 × 3 =
            /// 90.
            /// </summary>
            public int mJiaGe;

            /// <summary>
            /// 使用数量，出售数量
            /// </summary>
            public int NumNow;

            /// <summary>
            /// 剩余数量
            /// </summary>
            public int Count;
            #endregion

            public void Destory()
            {
                
            }
        }

        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// Null while the window is closed; set in Open and cleared in Close, so the click handlers
        /// rely on the window being open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init and dropped in UnInit; both register helpers below call through it, so
        /// they must run between those two.
        /// </summary>
        private EventReceiver mEventReceiver;


        #region data define

        /// <summary>
        /// Prefab name passed to Create2DUI; the strings that follow are child paths under that
        /// window, resolved by CommonUtils lookups.
        /// </summary>
        private string mUIName = "XianShiZheKou_GouMai";
        private string mKillEvent = "KillEvent";
        private string mCloseButton = "CloseButton";
        private string mItemData = "Item";
        /// <summary>
        /// Toggled in Refresh: visible only for type-2 goods whose attribute is one of the two
        /// SUIPIAN kinds.
        /// </summary>
        private string mItemSuiPian = "Item/SuiPian";
        private string mCount = "Item/Count";

        private string mUseOrSaleNumLabel = "UseOrSaleNumLabel";

        private string mSalePrizeNum = "SalePrize/Prize";

        private string mJianShaoButton = "ReduceButton";
        private string mAddButton = "AddButton";
        private string mMaxButton = "MaxButton";
        private string mNumGoods = "NumGoods";

        private string mGouMaiClickButton = "UseOrSaleOnClick";
        #endregion


        #region regist event

        /// <summary>
        /// Registered in Open after Refresh and removed in Close, so these two events are only
        /// listened for while the window is shown.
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
        #endregion


        #region extern function

        /// <summary>
        /// Creates the receiver before registering, because RegistPersistenEvent and the later
        /// RegistNonPersistenEvent both use it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        #endregion
        #region intern function

        /// <summary>
        /// name must hold at least three '*'-separated fields, type*id*count; e.g. "2*X*5" gives
        /// mType 2, mOriName "X" and Count 5. Fewer fields throw IndexOutOfRangeException, and a
        /// non-numeric first or third field throws FormatException. A second call while the window
        /// is open returns at once, so its arguments are ignored.
        /// </summary>
        public void Open(string name,int maxcount,int jiage,int actid)
        {
            if (mState == UIModulesState.open) return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // The window is created, shown and marked open before the fields are parsed, so a
            // parse exception below leaves it shown with the state already open.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                 UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            mNonPersistenLogicMember.mName = name;
            mNonPersistenLogicMember.mOriName = name.Split('*')[1];
            mNonPersistenLogicMember.mType = int.Parse(name.Split('*')[0]);
            mNonPersistenLogicMember.mMaxCount = maxcount;
            mNonPersistenLogicMember.mJiaGe = jiage;
            mNonPersistenLogicMember.mActid = actid;
            mNonPersistenLogicMember.NumNow = 1;
            mNonPersistenLogicMember.Count = int.Parse(name.Split('*')[2]);
            // Buttons are bound through UIButtonDelayMgr with this as owner; each lookup expects a
            // UISprite on the named child.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianShaoButton).gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, ReduceButtonOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mAddButton).gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, AddButtonOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mMaxButton).gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, MaxButtonOnClick);


            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mGouMaiClickButton).gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, mUseOrSaleOnClickButtonOnClick);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, mCloseOnClick);


            // Refresh must follow the field assignments above, since it reads mType, mOriName,
            // Count, mJiaGe and NumNow.
            Refresh();

            RegistNonPersistenEvent();
            OpenPost();

            
        }


        /// <summary>
        /// 刷新
        /// </summary>
        void Refresh()
        {
            // Picks the config source by mType, then copies id, quality, icon atlas and sprite,
            // and display name into p for the shared item card.
            AnyItemInfo p = new AnyItemInfo();
            if (mNonPersistenLogicMember.mType == 1)
            {
                // Type 1 parses mOriName as uint, so a non-numeric id throws here.
                var wujiangpro = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(mNonPersistenLogicMember.mOriName));
                p.mType = AnyItemType.WuJiang;
                p.mID = mNonPersistenLogicMember.mOriName;
                p.mPinZhi = wujiangpro.mPinZhi;
                p.Icon[0] = wujiangpro.uBigHeadAtalsName;
                p.Icon[1] = wujiangpro.uBigHeadSpriteName;
                p.mName = wujiangpro.strName;
                CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(false);
            }
            if (mNonPersistenLogicMember.mType == 2)
            {
                var goodspro = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mOriName);
                p.mType = AnyItemType.Goods;
                p.mID = mNonPersistenLogicMember.mOriName;
                p.mPinZhi = (PinZhi)(int)goodspro.mQuality;
                p.Icon[0] = goodspro.mIconAtlasName;
                p.Icon[1] = goodspro.mIconSpriteName;
                p.mName = goodspro.mDisplayName;
                if (goodspro.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN
                    || goodspro.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN)
                {
                    CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(false);
                }
                
            }

            if(mNonPersistenLogicMember.mType==3)
            {//货币
                // Type 3 casts the parsed mOriName to MoneyType before looking up its info.
                var goodspro = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(mNonPersistenLogicMember.mOriName));
                p.mType = AnyItemType.DaiBi;
                p.mID = mNonPersistenLogicMember.mOriName;
                p.mPinZhi = (PinZhi)goodspro.mPinZhi;
                p.Icon[0] = goodspro.mIconAtlasName;
                p.Icon[1] = goodspro.mIconSpriteName;
                p.mName = goodspro.StrName;
                CommonUtils.GetGameObject(mUI2DBase, mItemSuiPian).SetActive(false);
            }
            // Shows the cost of a single unit; this equals the total because NumNow is 1 right
            // after Open.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = mNonPersistenLogicMember.mJiaGe.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mCount).text = mNonPersistenLogicMember.Count.ToString();

            AnyItemUI itemUi = new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, mItemData), p);
          


            // Quantity label shows NumNow wrapped in NGUI color markup, then the maximum; e.g.
            // NumNow 1 and mMaxCount 10 reads as 1 /10.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = string.Format("[F3E201]{0}[-] /{1}",mNonPersistenLogicMember.NumNow,mNonPersistenLogicMember.mMaxCount);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();
        }

        /// <summary>
        /// Lowers NumNow by one down to a floor of 1, then rewrites the quantity label, the count
        /// label and the total cost; e.g. with mJiaGe 30, going from NumNow 3 to 2 shows 60.
        /// </summary>
        private void ReduceButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.NumNow <= 1)
            {
                return;
            }
            mNonPersistenLogicMember.NumNow --;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = string.Format("[F3E201]{0}[-] / {1}", mNonPersistenLogicMember.NumNow, mNonPersistenLogicMember.mMaxCount);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }

        /// <summary>
        /// Raises NumNow by one until it reaches mMaxCount; at the limit the click does nothing and
        /// the labels stay as they are.
        /// </summary>
        private void AddButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.NumNow >= mNonPersistenLogicMember.mMaxCount)
            {
                return;
            }
            mNonPersistenLogicMember.NumNow++;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = string.Format("[F3E201]{0}[-] / {1}", mNonPersistenLogicMember.NumNow,  mNonPersistenLogicMember.mMaxCount);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();

        }

        /// <summary>
        /// Sets NumNow straight to mMaxCount with no check of its own, so a mMaxCount of 0 sets
        /// NumNow and the total to 0.
        /// </summary>
        private void MaxButtonOnClick(GameObject go)
        {
            mNonPersistenLogicMember.NumNow = mNonPersistenLogicMember.mMaxCount;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mUseOrSaleNumLabel).text = string.Format("[F3E201]{0}[-] / {1}", mNonPersistenLogicMember.NumNow, mNonPersistenLogicMember.mMaxCount);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mNumGoods).text = mNonPersistenLogicMember.NumNow.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mSalePrizeNum).text = (mNonPersistenLogicMember.mJiaGe * mNonPersistenLogicMember.NumNow).ToString();
        }


        /// <summary>
        /// Decides by total = NumNow × mJiaGe. Above GetAllRMB, a dialog offers to open the VIP pay
        /// page. Above mCurRMB but within GetAllRMB while CurUsRDTips is set, a confirm dialog
        /// shows the total and the shortfall and sends only on confirm. Otherwise the request goes
        /// out at once. E.g. mCurRMB 50, GetAllRMB 120 and total 90 take the confirm path with a
        /// shortfall of 40.
        /// </summary>
        private void mUseOrSaleOnClickButtonOnClick(GameObject go)
        {
            if (mNonPersistenLogicMember.NumNow*mNonPersistenLogicMember.mJiaGe > PlayState.mainPlayer.Attribute.GetAllRMB())
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                StrTable.getStr(100026, "Code.txt"),
                string.Format(StrTable.getStr(100721, "Code.txt"), mNonPersistenLogicMember.NumNow* mNonPersistenLogicMember.mJiaGe),
                "",
                StrTable.getStr(100096, "Code.txt"),
                StrTable.getStr(100099, "Code.txt"),
                  (self) =>
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  },
                  (self) =>
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                      // This callback hides the box and posts EN_OPEN_VIP_UI with type PAY; no
                      // purchase is sent on this path.
                      var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                      evt.AddParam("type", VIPUIType.PAY);
                      Singleton<EventManager>.GetSingleton().PostEvent(evt);
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  },
                  (self) =>
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  },
                  null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left);
                
                return;
            }
            else if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.NumNow * mNonPersistenLogicMember.mJiaGe && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.NumNow * mNonPersistenLogicMember.mJiaGe && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // The two numbers passed are the total and the amount above mCurRMB, e.g. 90 and
                // 40.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                StrTable.getStr(100026, "Code.txt"),
                mNonPersistenLogicMember.NumNow * mNonPersistenLogicMember.mJiaGe,
                mNonPersistenLogicMember.NumNow * mNonPersistenLogicMember.mJiaGe - PlayState.mainPlayer.Attribute.mCurRMB, 
                StrTable.getStr(100096, "Code.txt"),
                StrTable.getStr(100176, "Code.txt"),
                  (self) =>
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  },
                  (self) =>
                  {
                      // The confirm callback builds the same packet as the direct path below,
                      // reading NumNow at the moment of confirming.
                      var packet = new MsgYYActProto();
                      packet.id = mNonPersistenLogicMember.mActid;
                      packet.yy_act_timeoffshop_player_data = new NetProto.MsgYYActTimeOffShopPlayerData();
                      packet.yy_act_timeoffshop_player_data.goods_res_name = mNonPersistenLogicMember.mName;
                      packet.yy_act_timeoffshop_player_data.goods_count = mNonPersistenLogicMember.NumNow;
                      Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, packet);
                      Singleton<MsgBox>.GetSingleton().Hide(self);

                  },
                  (self) =>
                  {
                      Singleton<MsgBox>.GetSingleton().Hide(self);
                  },
                  (self) =>
                  {
                      // Last callback flips CurUsRDTips; once it is false, later purchases where
                      // mCurRMB falls short but GetAllRMB covers the total skip this dialog and
                      // send directly.
                      PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                  },
                  true, null, true, UI2DBase.DepthLevel.Level_5000);
                return;
            }

            // Reached when mCurRMB covers the total, or when the tip flag is off; the window stays
            // open after sending.
            var packet1 = new MsgYYActProto();
            packet1.id = mNonPersistenLogicMember.mActid;
            packet1.yy_act_timeoffshop_player_data = new NetProto.MsgYYActTimeOffShopPlayerData();
            packet1.yy_act_timeoffshop_player_data.goods_res_name = mNonPersistenLogicMember.mName;
            packet1.yy_act_timeoffshop_player_data.goods_count = mNonPersistenLogicMember.NumNow;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, packet1);
        }

        private void mCloseOnClick(GameObject go)
        {
            Close();
        }


        /// <summary>
        /// Runs only when open; events are unregistered and the logic member dropped before the UI
        /// is destroyed, then ClosePost reports the close.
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

        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
              
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        #endregion

    }
}
