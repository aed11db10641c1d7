/*
 * Drives a two-column charge-reward panel whose left column covers the first and second charge
 * rewards and whose right column covers two cumulative-charge tiers. Open builds the panel, binds
 * its buttons, caches widgets and keeps the activity config items that pass a filter.
 * SetActivityCfgInfo then maps those items to reward lists and IDs. RefreshActivityInfo overlays
 * the server's player data to swap rewards, labels and claim IDs, and then sets which button each
 * column shows. A claim click sends the current claim ID to the server, and the reply event opens
 * a prize dialog and refreshes the panel. Init must run before Open, and SetActivityCfgInfo must
 * run before RefreshActivityInfo, because the refresh reads the IDs that SetActivityCfgInfo
 * writes.
 */
using System;
using System.Collections.Generic;
using msg_php;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 充值界面
    /// </summary>
    class FirstChargeActivityUI : BaseUI
    {
        /// <summary>
        /// 首冲按钮的状态
        /// </summary>
        private ChargeButtonState chargeBtnState = ChargeButtonState.chongzhi;

        /// <summary>
        /// 累冲按钮的状态
        /// </summary>
        private ChargeButtonState leiJiBtnState = ChargeButtonState.chongzhi;
        
        /// <summary>
        /// 按钮状态
        /// </summary>
        public enum ChargeButtonState
        {
            /// <summary>
            /// CheckChargeButtonState returns these values as int and RefreshActivityInfo casts
            /// them back. SetButtonState turns on exactly one of each column's three objects for
            /// each value.
            /// </summary>
            chongzhi,
            kelingqu,
            yilingqu
        }

        /// <summary>
        /// Open creates a fresh instance and Close drops it, so the claim IDs reset to 1 and the
        /// reward lists are rebuilt every time the panel opens.
        /// </summary>
        private class NonPersistenLogicMember
        {
            ///让充值领取不换位显示的对象
            public GameObject mShouChongLabel = null;
            /// <summary>
            /// Replaces mShouChongLabel in the left title once the first-charge reward has been
            /// claimed, so the price area keeps its position while the text changes.
            /// </summary>
            public GameObject mCiChongLabel = null;
            ///按钮对象
            public GameObject mOneLingQuButtonObj = null, mOneChargeButtonObj = null, mOneYiLingQuObj = null,
                              mTwoLingQuButtonObj = null, mTwoChargeButtonObj = null, mTwoYiLingQuObj = null;

            ///价格标签
            public UILabel mChongZhiPriceLabel = null, mLeiChongPriceLabel = null;

            //活动配置的缓存
            public MsgFirstActCfg mMsgFirstActCfg = null;
            
            ///活动配置项列表
            public List<MsgYYActCondCfgItem> listActAwardItems = new List<MsgYYActCondCfgItem>();
            
            ///活动物品
            public List<MsgActGoodsCfg> listFirstGoods = new List<MsgActGoodsCfg>(),
                                        listSecondGoods = new List<MsgActGoodsCfg>(),
                                        listOneTotalChrageGoods = new List<MsgActGoodsCfg>(),
                                        listTwoTotalChrageGoods = new List<MsgActGoodsCfg>();

            ///活动的不同配置ID
            public int firstId = 0, secondId = 0, leiJiChargeId1 = 0, leiJiChargeId2 = 0;

            //领取奖励的ID
            public int firstItemGetRewardID = 1, secondItemGetRewardID = 1;
            
            /// <summary>
            /// Clears and nulls listActAwardItems only when it holds items. The other lists stay as
            /// they are, and Close drops the whole instance straight after this call.
            /// </summary>
            public void Destory()
            {
                if (listActAwardItems.Count != 0)
                {
                    listActAwardItems.Clear();
                    listActAwardItems = null;
                }
            }
        }

        /// <summary>
        /// 运行时逻辑成员
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// 当前充值金额
            /// </summary>
            public long mNowChargePrice = 0;
        }

        ///游戏对象路径表
        private string mUIName = "NewActShouChong",
                       mClose = "Close",
                       mHeroName = "DiBan/HeroName",
                       mShouChongItem = "ShouChongItem",
                       mLeiChongItem = "LeiChongItem",
                       mShouChongTitle = "ShouChongItem/BiaoTi/ShouChongLabel",
                       mCiChongTitle = "ShouChongItem/BiaoTi/CiChongLabel",
                       mYiLingQuMark = "YiLingQu", mRewardPrice = "BiaoTi/RewardPrice",
                       mChongZhiButton = "ChongZhiButton", mChargePrice = "LeiChongItem/ChongZhiButton/ChargePrice",
                       mChongZhiPrice = "LeiChongItem/BiaoTi/ChongZhiPrice",
                       mShouChongTable = "ShouChongItem/Table", mLeiChongTable = "LeiChongItem/Table",
                       mShouChongAward = "ShouChongItem/Table/{0}", mLeiChongAward = "LeiChongItem/Table/{0}",
                       mLingQuButton = "LingQuButton";
        ///非持久化的对象
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        ///持久化的对象
        public PersistenLogicMember mPersistenLogicMember = null;
        //事件接收对象
        EventReceiver mEventReceiver;

        #region Private:注册事件

        /// <summary>
        /// Registered only while the panel is open, so the claim reply reaches OnEvent only when
        /// the cached widgets and config exist.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            //注册消息
            mEventReceiver.RegisterEvent(EEventName.EN_FIRST_CHARGE_GET_REWARD);

        }

        /// <summary>
        /// Close calls this before it drops mNonPersistenLogicMember, so a late reply can no longer
        /// reach OnEvent after the member is gone.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_FIRST_CHARGE_GET_REWARD);
        }

        /// <summary>
        /// Registers nothing at present. Init and UnInit pair it with UnRegistPersistenEvent for
        /// events meant to outlive a single opening of the panel.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {

        }

        #endregion

        #region 生命周期函数

        /// <summary>
        /// 初始化函数
        /// </summary>
        public override void Init()
        {
            // Created once here rather than in Open, so mNowChargePrice survives Close and
            // reopening. UpdateChargeValue can also store a value while the panel is closed.
            mPersistenLogicMember = new PersistenLogicMember();

            // RegistNonPersistenEvent in Open uses this receiver, so Init has to run before the
            // first Open.
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public override void UnInit()
        {
            // UnInit does not close the panel. If the panel is still open, Close would afterwards
            // call UnRegistNonPersistenEvent on a null receiver.
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open()
        {
            // Guards against a second Open, which would create a second panel and bind every
            // button again.
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Per-open state starts here. Every widget lookup and list below writes into this new
            // instance.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // UI
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910,
                                                            UI2DBase.IntractiveWhitSceneType.Default);
            // The five bindings below give the close button OnClickClose, both charge buttons
            // OnClickCharge, and both claim buttons OnClickGetReward. The claim handler works out
            // which column was clicked from the button's parent name.
            mUI2DBase.Show();

            //关闭按钮响应消息
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1,
                                                            new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);

            //首充充值按钮响应消息
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongItem + "/" + mChongZhiButton).gameObject, 1,
                                                            new UIEventListener.VoidDelegate[] { OnClickCharge }, null, null, false);
            //累冲充值按钮响应消息
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLeiChongItem + "/" + mChongZhiButton).gameObject, 1,
                                                            new UIEventListener.VoidDelegate[] { OnClickCharge }, null, null, false);
            //首充领取按钮消息响应
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongItem + "/" + mLingQuButton).gameObject, 1,
                                                            new UIEventListener.VoidDelegate[] { OnClickGetReward }, null, null, false);
            //累冲领取按钮响应消息
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLeiChongItem + "/" + mLingQuButton).gameObject, 1,
                                                            new UIEventListener.VoidDelegate[] { OnClickGetReward }, null, null, false);

            // Only one of these two title labels shows at a time. SetActivityCfgInfo shows
            // ShouChongLabel, and RefreshActivityInfo switches to CiChongLabel after the first
            // claim.
            mNonPersistenLogicMember.mShouChongLabel = CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongTitle).gameObject;
            mNonPersistenLogicMember.mCiChongLabel = CommonUtils.GetTransform(mUI2DBase.GameObject, mCiChongTitle).gameObject;

            // Despite the field names, mChongZhiPriceLabel reads the cumulative item's title price
            // and mLeiChongPriceLabel reads the text on the cumulative charge button.
            mNonPersistenLogicMember.mChongZhiPriceLabel = CommonUtils.GetTransform(mUI2DBase.GameObject, mChongZhiPrice).GetComponent<UILabel>();
            mNonPersistenLogicMember.mLeiChongPriceLabel = CommonUtils.GetTransform(mUI2DBase.GameObject, mChargePrice).GetComponent<UILabel>();

            // Each column has a claim button, a charge button and a claimed mark. SetButtonState
            // activates exactly one object from each trio.
            mNonPersistenLogicMember.mOneLingQuButtonObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongItem + "/" + mLingQuButton).gameObject;
            mNonPersistenLogicMember.mOneChargeButtonObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongItem + "/" + mChongZhiButton).gameObject;
            mNonPersistenLogicMember.mOneYiLingQuObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mShouChongItem + "/" + mYiLingQuMark).gameObject;

            mNonPersistenLogicMember.mTwoLingQuButtonObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mLeiChongItem + "/" + mLingQuButton).gameObject;
            mNonPersistenLogicMember.mTwoChargeButtonObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mLeiChongItem + "/" + mChongZhiButton).gameObject;
            mNonPersistenLogicMember.mTwoYiLingQuObj = CommonUtils.GetTransform(mUI2DBase.GameObject, mLeiChongItem + "/" + mYiLingQuMark).gameObject;

            //获取缓存的配置
            mNonPersistenLogicMember.mMsgFirstActCfg = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(YYActivityType.YYACT_FIRST_CHARGE) as MsgFirstActCfg;
            // A placeholder only; SetActivityCfgInfo overwrites this label with the formatted
            // target amount before the panel is used.
            mNonPersistenLogicMember.mChongZhiPriceLabel.text = "0"; //初始化价格信息
            //获取当前打开界面使用的活动配置类
            MsgYYActCondCfg currentActCfg = mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg;

            // 根据活动配置item的类型和时间来获得活动配置的物品资源
            mNonPersistenLogicMember.listActAwardItems.Clear();
            // Keeps only items with open_time 0 whose target_type is neither 8 nor 9, in config
            // order. Positions [2] and [3] used later therefore depend on that order. For example,
            // items ordered as types 32, 33, 20, 20 give [2] and [3] as the two cumulative items.
            for (int i = 0; i < currentActCfg.cfg_item_list.Count; i++)
            {
                if (currentActCfg.cfg_item_list[i].open_time == 0 &&
                    currentActCfg.cfg_item_list[i].target_type != 8 && currentActCfg.cfg_item_list[i].target_type != 9)
                {
                    mNonPersistenLogicMember.listActAwardItems.Add(currentActCfg.cfg_item_list[i]);
                }
            }

            //设置活动配置信息
            SetActivityCfgInfo();
            //设置活动服务器信息
            RefreshActivityInfo();

            // The state becomes open only after both setup steps; neither of those methods checks
            // mState.
            mState = UIModulesState.open;
            //注册事件
            RegistNonPersistenEvent();

            // Base-class hook that runs after the panel is fully set up and its events are
            // registered.
            OpenPost();
        }

        /// <summary>
        /// 关闭函数
        /// </summary>
        public override void Close()
        {
            // Only an open panel is torn down, so a repeated Close does nothing and posts no
            // second event.
            if (mState == UIModulesState.open)
            {
                //反注册消息
                UnRegistNonPersistenEvent();
                // Unregistering happens first, then the per-open data is dropped, then the 2D UI
                // is hidden and destroyed.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost();

                //首充领取完毕事件
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.FIRST_CHARAGE_ALL_GETTED);
                // Posted on every Close from the open state, whatever has actually been claimed.
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }

        }

        /// <summary>
        /// 接受事件
        /// </summary>
        /// <param name="evt"></param>
        /// <returns></returns>
        bool OnEvent(Event evt)
        {
            // Events are ignored unless the panel is open. The method returns false in every case.
            if (mState == UIModulesState.open)
            {
                EEventName eventType = evt.GetName();
                switch (eventType)
                {
                    ///领取奖励的返回消息 此时服务器已经 发放完成了
                    case EEventName.EN_FIRST_CHARGE_GET_REWARD:
                        // The id is matched against the full cfg_item_list, not the filtered
                        // listActAwardItems, so items dropped by the filter can still trigger the
                        // dialog.
                        int id = (int)evt.GetParam("id");
                        for (int i = 0; i < mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg.cfg_item_list.Count; i++)
                        {
                            //符合条件弹出弹出框
                            if (mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg.cfg_item_list[i].id == id)
                            {
                                List<PrizeDialog.PrizeItemInfo> itemList = new List<PrizeDialog.PrizeItemInfo>();
                                for (int j = 0; j < mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg.cfg_item_list[i].award_list.Count; j++)
                                {
                                    MsgActGoodsCfg temp = mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg.cfg_item_list[i].award_list[j];
                                    PrizeDialog.PrizeItemInfo tempInfo = new PrizeDialog.PrizeItemInfo();
                                    // Award types map as 1 to WuJiang, 2 to Goods and anything
                                    // else to DaiBi, the same mapping RefreshAwardItemInfo uses.
                                    if (temp.type == 1)
                                        tempInfo.mType = RewardLibrary.AnyItemType.WuJiang;
                                    else if (temp.type == 2)
                                        tempInfo.mType = RewardLibrary.AnyItemType.Goods;
                                    else
                                        tempInfo.mType = RewardLibrary.AnyItemType.DaiBi;
                                    tempInfo.mNum = temp.count;
                                    tempInfo.mID = temp.name;
                                    itemList.Add(tempInfo);
                                }

                                // The dialog shows the configured award list. The refresh then
                                // updates the buttons, and the inner break stops at the first item
                                // whose id matches.
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(itemList);
                                RefreshActivityInfo();
                                break;
                            }
                        }
                        break;
                }
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
        #endregion

        #region ButtonClick

        //关闭界面
        private void OnClickClose(GameObject go)
        {
            // Close also posts FIRST_CHARAGE_ALL_GETTED and frees the panel.
            Close();
        }

        //充值界面
        private void OnClickCharge(GameObject go)
        {
            // Both charge buttons open the same VIP UI module. The panel itself is left open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
        }

        //领取奖励
        private void OnClickGetReward(GameObject go)
        {
            int getRewardID = 0;
            // The claim buttons sit under ShouChongItem or LeiChongItem. A parent named
            // ShouChongItem sends firstItemGetRewardID, and any other parent sends
            // secondItemGetRewardID.
            if (go.transform.parent.name.Contains("ShouChong"))
            {
                getRewardID = mNonPersistenLogicMember.firstItemGetRewardID;
            }
            else
            {
                getRewardID = mNonPersistenLogicMember.secondItemGetRewardID;
            }

            MsgYYActProto msg = new MsgYYActProto();
            // msg.id identifies the activity, while yy_act_first_charge.id carries the config item
            // id being claimed. RefreshActivityInfo may already have advanced that item id, for
            // example to secondId.
            msg.id = mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.actid;
            msg.yy_act_first_charge = new MsgYYCondActOnProto();
            msg.yy_act_first_charge.id = getRewardID;

            // Nothing changes locally here. The panel updates only when EN_FIRST_CHARGE_GET_REWARD
            // comes back and OnEvent refreshes.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg, ENetSession.ENS_C2S);

        }

        #endregion

        #region 方法接口

        /// <summary>
        /// 刷新活动信息-数据来自于服务器
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateChargeData(MsgYYActCondPlayerData msg)
        {
            // Refreshes only while open. RefreshActivityInfo reads the player data cached on
            // mMsgFirstActCfg.
            if (mState == UIModulesState.open)
            {
                RefreshActivityInfo();
            }
        }

        /// <summary>
        /// 刷新当前充值的金额
        /// </summary>
        public void UpdateChargeValue(long value)
        {
            // Stored even when closed. RefreshActivityInfo overwrites the value from any
            // target_type 20 entry in the player data.
            mPersistenLogicMember.mNowChargePrice = value;//当前归属于界面持久化成员
            if (mState == UIModulesState.open)
            {
                RefreshActivityInfo();
            }
        }

        /// <summary>
        /// 显示物品奖励信息
        /// </summary>
        /// <param name="listGoodsInfo"></param>
        public void RefreshAwardItemInfo(List<MsgActGoodsCfg> listGoodsInfo, bool isFirstCharge)
        {

            // There are four fixed slots, 0 to 3. With three goods, slots 0 to 2 are filled and
            // slot 3 is hidden; goods past the fourth are never shown.
            for (int i = 0; i < 4; i++)
            {
                GameObject Awardpanel;
                if (isFirstCharge)
                {
                    // The column's path template becomes a slot path, for example
                    // "ShouChongItem/Table/2" for i = 2.
                    Awardpanel = CommonUtils.GetGameObject(mUI2DBase, string.Format(mShouChongAward, i));
                }
                else
                {
                    Awardpanel = CommonUtils.GetGameObject(mUI2DBase, string.Format(mLeiChongAward, i));
                }
                if (i < listGoodsInfo.Count)
                {
                    Awardpanel.SetActive(true);
                    MsgActGoodsCfg goodsCfg = listGoodsInfo[i];

                    AnyItemInfo itemInfo =
                        Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();

                    // For a hero (type 1), the name is parsed as uint for the property lookup. The
                    // hero name label is a single shared label, so the last hero in the list sets
                    // its text.
                    if (listGoodsInfo[i].type == 1)
                    {
                        (CommonUtils.GetGameObject(Awardpanel, "Fragment") as GameObject).SetActive(false);
                        itemInfo.FillData(RewardLibrary.AnyItemType.WuJiang, goodsCfg.name, goodsCfg.count);

                        //获取武将的名称并显示
                        WuJiangPropertyCfg property = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(goodsCfg.name));
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mHeroName).GetComponent<UILabel>().text = property.strName;
                    }
                    else if (listGoodsInfo[i].type == 2)
                    {
                        // For goods (type 2), the fragment marker shows only for the two fragment
                        // attribute kinds and is hidden for all other goods.
                        GoodsPropertyCfg property = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsCfg.name);

                        //碎片类特殊显示
                        if (property.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN ||
                            property.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                        {
                            (CommonUtils.GetGameObject(Awardpanel, "Fragment") as GameObject).SetActive(true);
                        }
                        else
                        {
                            (CommonUtils.GetGameObject(Awardpanel, "Fragment") as GameObject).SetActive(false);
                        }
                        itemInfo.FillData(RewardLibrary.AnyItemType.Goods, goodsCfg.name, goodsCfg.count);
                    }
                    else
                    {
                        (CommonUtils.GetGameObject(Awardpanel, "Fragment") as GameObject).SetActive(false);
                        // Any type other than 1 or 2 is filled as DaiBi with the fragment marker
                        // hidden.
                        itemInfo.FillData(RewardLibrary.AnyItemType.DaiBi, goodsCfg.name, goodsCfg.count);
                    }
                    itemInfo.mDefaultOnPressEnable = true;

                    // A new AnyItemUI is attached to the slot on every call, so each refresh
                    // rebuilds the slot's display.
                    new AnyItemUI(this, Awardpanel, itemInfo);
                }
                else
                {
                    Awardpanel.SetActive(false);
                }

            }
        }

        //读取所有类型的配置信息并刷新界面
        public void SetActivityCfgInfo()
        {
            // The matches below replace these lists with the config items' own award_list
            // references rather than copying into them. A list with no matching item stays empty.
            mNonPersistenLogicMember.listFirstGoods.Clear();
            mNonPersistenLogicMember.listSecondGoods.Clear();
            mNonPersistenLogicMember.listOneTotalChrageGoods.Clear();
            mNonPersistenLogicMember.listTwoTotalChrageGoods.Clear();

            // These stay 0 if the config has no item with id 3 or id 4.
            int firstRechargeCount = 0, secondRechargeCount = 0;

            //获取 首冲的配置价格
            foreach (MsgYYActCondCfgItem item in mNonPersistenLogicMember.mMsgFirstActCfg.ActCfg.yy_act_first_charge.cfg.cfg_item_list)
            {
                //第一次充值
                if (item.id == 3)
                    firstRechargeCount = item.target_param;
                //第二次充值
                if (item.id == 4)
                    secondRechargeCount = item.target_param;
            }
            // 区分首充、次充和累计充值
            for (int i = 0; i < mNonPersistenLogicMember.listActAwardItems.Count; i++)
            {
                //首次充值
                if (mNonPersistenLogicMember.listActAwardItems[i].target_type == 32)
                {
                    mNonPersistenLogicMember.listFirstGoods = mNonPersistenLogicMember.listActAwardItems[i].award_list;

                    mNonPersistenLogicMember.firstId = mNonPersistenLogicMember.listActAwardItems[i].id;
                }
                //第二次充值
                else if (mNonPersistenLogicMember.listActAwardItems[i].target_type == 33)
                {
                    mNonPersistenLogicMember.listSecondGoods = mNonPersistenLogicMember.listActAwardItems[i].award_list;

                    mNonPersistenLogicMember.secondId = mNonPersistenLogicMember.listActAwardItems[i].id;
                }
                //总计充值一次
                else if (mNonPersistenLogicMember.listActAwardItems[i].target_type == 20 && mNonPersistenLogicMember.listActAwardItems[i].target_param == firstRechargeCount)
                {
                    mNonPersistenLogicMember.listOneTotalChrageGoods = mNonPersistenLogicMember.listActAwardItems[i].award_list;

                    mNonPersistenLogicMember.leiJiChargeId1 = mNonPersistenLogicMember.listActAwardItems[i].id;
                }
                //总计充值两次
                else if (mNonPersistenLogicMember.listActAwardItems[i].target_type == 20 && mNonPersistenLogicMember.listActAwardItems[i].target_param == secondRechargeCount)
                {
                    mNonPersistenLogicMember.listTwoTotalChrageGoods = mNonPersistenLogicMember.listActAwardItems[i].award_list;

                    mNonPersistenLogicMember.leiJiChargeId2 = mNonPersistenLogicMember.listActAwardItems[i].id;
                }
            }

            //显示物品的信息
            RefreshAwardItemInfo(mNonPersistenLogicMember.listFirstGoods, true);
            // The initial view shows first-charge goods on the left and tier-one cumulative goods
            // on the right. RefreshActivityInfo may swap either column.
            RefreshAwardItemInfo(mNonPersistenLogicMember.listOneTotalChrageGoods, false);
            // This needs at least three filtered items. With a current amount of 0 and
            // [2].target_param of 6, the label shows "0/6".
            mNonPersistenLogicMember.mLeiChongPriceLabel.text = string.Format("{0}/{1}", mPersistenLogicMember.mNowChargePrice, mNonPersistenLogicMember.listActAwardItems[2].target_param);
            // String 100525 from StrTable is used as a format with the target amount as argument
            // {0}.
            mNonPersistenLogicMember.mChongZhiPriceLabel.text = string.Format(StrTable.getStr(100525), mNonPersistenLogicMember.listActAwardItems[2].target_param);
            //价格标签显示
            mNonPersistenLogicMember.mShouChongLabel.SetActive(true);
            // The first-charge title shows by default. RefreshActivityInfo switches the titles
            // once the first reward is claimed.
            mNonPersistenLogicMember.mCiChongLabel.SetActive(false);

        }

        /// <summary>
        /// 根据服务器过来的值刷新界面信息
        /// </summary>
        private void RefreshActivityInfo()
        {
            // Without player data the method returns before the labels, button states and refresh
            // event, leaving the states from SetActivityCfgInfo and the defaults.
            if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData == null)
            {
                Debug.Log("数据为空，打开失败");
                return;
            }
            //更新充值数量
            for (int i = 0; i < mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.total_cnt_list.Count; i++)
            {
                //累计金额的判断
                if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.total_cnt_list[i].target_type == 20)
                {
                    // If several type 20 entries exist, the last one in total_cnt_list sets the
                    // amount.
                    mPersistenLogicMember.mNowChargePrice = mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.total_cnt_list[i].target_param;
                }
            }
            //按最新金额刷新累冲标签，已领取第一档时下面会改写
            mNonPersistenLogicMember.mLeiChongPriceLabel.text = string.Format("{0}/{1}", mPersistenLogicMember.mNowChargePrice, mNonPersistenLogicMember.listActAwardItems[2].target_param);
            //根据完成数据中的ID和物品配置的ID对应显示物品
            for (int i = 0; i < mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list.Count; i++)
            {
                //对应首冲状态显示
                if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list[i].id == mNonPersistenLogicMember.firstId)
                {
                    //首冲领取显示
                    if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list[i].is_get)
                    {
                        // Once the first-charge reward is claimed, the left column shows
                        // second-charge goods and the second-charge title, and its claim button
                        // sends secondId.
                        RefreshAwardItemInfo(mNonPersistenLogicMember.listSecondGoods, true);
                        //价格标签显示
                        mNonPersistenLogicMember.mShouChongLabel.SetActive(false);
                        mNonPersistenLogicMember.mCiChongLabel.SetActive(true);

                        //设置获取奖励的ID
                        mNonPersistenLogicMember.firstItemGetRewardID = mNonPersistenLogicMember.secondId;
                    }
                }
                //累冲状态显示
                if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list[i].id == mNonPersistenLogicMember.leiJiChargeId1)
                {//总计充值一次 领取了
                    // If tier one is claimed, the right column moves to tier two using
                    // [3].target_param. With a current amount of 12 and 30, it shows "12/30" and
                    // claims send leiJiChargeId2. This needs at least four filtered items.
                    if (mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list[i].is_get)
                    {
                        RefreshAwardItemInfo(mNonPersistenLogicMember.listTwoTotalChrageGoods, false);
                        mNonPersistenLogicMember.mLeiChongPriceLabel.text = string.Format("{0}/{1}", mPersistenLogicMember.mNowChargePrice, mNonPersistenLogicMember.listActAwardItems[3].target_param);
                        mNonPersistenLogicMember.mChongZhiPriceLabel.text = string.Format(StrTable.getStr(100525), mNonPersistenLogicMember.listActAwardItems[3].target_param);
                        //设置奖励的ID
                        mNonPersistenLogicMember.secondItemGetRewardID = mNonPersistenLogicMember.leiJiChargeId2;
                    }
                    else
                    {
                        // Tier one is finished but not claimed, so the right column stays on tier
                        // one and claims send leiJiChargeId1.
                        RefreshAwardItemInfo(mNonPersistenLogicMember.listOneTotalChrageGoods, false);
                        mNonPersistenLogicMember.mLeiChongPriceLabel.text = string.Format("{0}/{1}", mPersistenLogicMember.mNowChargePrice, mNonPersistenLogicMember.listActAwardItems[2].target_param);
                        mNonPersistenLogicMember.mChongZhiPriceLabel.text = string.Format(StrTable.getStr(100525), mNonPersistenLogicMember.listActAwardItems[2].target_param);
                        //设置奖励的ID
                        mNonPersistenLogicMember.secondItemGetRewardID = mNonPersistenLogicMember.leiJiChargeId1;
                    }
                }
            }
            // Posted on every refresh that gets past the player-data check, so other listeners can
            // update.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FIRST_CHARGE_REFRESH);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            //领取状态
            chargeBtnState = (ChargeButtonState)CheckChargeButtonState(mNonPersistenLogicMember.firstId, mNonPersistenLogicMember.secondId);
            // Each column's state comes from its two ids: first and second charge on the left, the
            // two cumulative tiers on the right.
            leiJiBtnState = (ChargeButtonState)CheckChargeButtonState(mNonPersistenLogicMember.leiJiChargeId1, mNonPersistenLogicMember.leiJiChargeId2);
            SetButtonState();
        }

        //根据传过来的两个ID判断按钮状态
        public int CheckChargeButtonState(int id1, int id2)
        {
            // Per id, the code is 0 when the id is absent from finish_data_list, 1 when finished
            // but not claimed, and 2 when claimed. A later entry with the same id overwrites an
            // earlier one.
            int state1 = 0, state2 = 0;
            //区分首冲状态，获得首冲的充值奖励物品
            foreach (MsgYYActCondPlayerData.FinishData finishData in mNonPersistenLogicMember.mMsgFirstActCfg.mMsgPlayerOneYYActData.player_data.finish_data_list)
            {
                // If id1 and id2 are equal, both codes are set from the same entry.
                if (finishData.id == id1)
                {
                    //二层判断 根据 finishData的是否领取状态判断按钮的样式
                    if (!finishData.is_get)
                        state1 = 1;
                    else
                        state1 = 2;
                }
                if (finishData.id == id2)
                {
                    if (!finishData.is_get)
                        state2 = 1;
                    else
                        state2 = 2;
                }
            }

            //两个状态码 0 0的状态显示充值  任一为1显示领取
            if ((state1 == 0 || state1 == 2) && state2 == 0)
                return (int)ChargeButtonState.chongzhi;
            else if (state1 == 1 || state2 == 1)
                return (int)ChargeButtonState.kelingqu;
            else if (state1 == 2 && state2 == 2)
                return (int)ChargeButtonState.yilingqu;

            // The checks above give: (0,0) and (2,0) charge, any 1 claimable, and (2,2) claimed.
            // The only case that falls through is (0,2), which also shows charge.
            return (int)ChargeButtonState.chongzhi;
        }


        //根据做好的状态码设置按钮的样式
        private void SetButtonState()
        {
            // Each state equals exactly one enum value, so exactly one object per column is active
            // after these six calls.
            mNonPersistenLogicMember.mOneLingQuButtonObj.SetActive(chargeBtnState == ChargeButtonState.kelingqu ? true : false);
            mNonPersistenLogicMember.mOneChargeButtonObj.SetActive(chargeBtnState == ChargeButtonState.chongzhi ? true : false);
            mNonPersistenLogicMember.mOneYiLingQuObj.SetActive(chargeBtnState == ChargeButtonState.yilingqu ? true : false);
            mNonPersistenLogicMember.mTwoLingQuButtonObj.SetActive(leiJiBtnState == ChargeButtonState.kelingqu ? true : false);
            mNonPersistenLogicMember.mTwoChargeButtonObj.SetActive(leiJiBtnState == ChargeButtonState.chongzhi ? true : false);
            mNonPersistenLogicMember.mTwoYiLingQuObj.SetActive(leiJiBtnState == ChargeButtonState.yilingqu ? true : false);
        }
        #endregion
    }


}
