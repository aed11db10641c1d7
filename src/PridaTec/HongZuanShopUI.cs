/*
 * Builds and drives a shop window with two tabs, one listing TeQuanKa cards and one showing a
 * single TeHui offer. Open creates the window and one card item per configured TeQuanKa entry. It
 * copies the player's current TeQuanKa state into per-open storage and asks the server for the
 * TeHui goods ID. Server replies come back through OnEvent, which redraws the TeHui tab or the
 * card states. Update scrolls the table back for the first frames and ticks a countdown to the end
 * of the day. Close undoes Open in reverse, so that no event or update reaches the discarded
 * per-open state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class HongZuanShopUI:BaseUI
    {
        /// <summary>
        /// Per-open state: a fresh instance is built at the start of Open and dropped in Close, so
        /// nothing here lives past one showing of the window.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Read when the instance is constructed, which happens once per Open, so a config
            /// change shows up on the next open.
            /// </summary>
            public List<TeQuanKaProperty> mTeQuanKaCfg = Singleton<TeQuanKaPropertyMgr>.GetSingleton().AllTeQuanKa;
            /// <summary>
            /// Holds the default 1 until the EN_GETRealRmbShopGoodsID reply replaces it with the
            /// server's goods ID; purchases and the TeHui display both read it.
            /// </summary>
            public int mTeHuiID = 1;

            public UITable mUITable = null;
            /// <summary>
            /// Counts Update calls since Open; Update uses it to keep resetting the scroll view for
            /// the first 20 frames.
            /// </summary>
            public int OpenTime = 0;
            /// <summary>
            /// Local snapshot of the player's TeQuanKa list. RefreshTeQuanKaUI and OnClickLingQu
            /// treat an entry's list index as the card ID it belongs to.
            /// </summary>
            public CMsgTeQuanKaInfo mTeQuanKaInfo = new CMsgTeQuanKaInfo();
            public UILabel mTimeLabel = null;
            /// <summary>
            /// Card item objects in the order they were created from mTeQuanKaCfg; each one's name
            /// encodes its PaiXu.
            /// </summary>
            public List<GameObject> mGameobjectList = new List<GameObject>();
            /// <summary>
            /// 立即购买按钮是否点击
            /// </summary>
            public bool isGouMaiClick = false;

            public void Destory()
            {
                
            }
        }

        /// <summary>
        /// Created in Init and kept across opens; it currently holds nothing.
        /// </summary>
        public class PersistenLogicMember
        {
            
        }

        private string mUIName = "HongZuanShopUI";


        /// <summary>
        /// Paths from here to mItem are looked up under the root of the created 2D UI; the mK paths
        /// are looked up under each card item.
        /// </summary>
        string mClose = "Penel/Close";

        string mTeQuanBtn = "TeQuanClick";
        string mTeHuiBtn = "TeHuiClick";

        string mTQbeiJing = "TeQuanClick/BeiJing";
        string mTHbeiJing = "TeHuiClick/BeiJing";

        string mTeHui = "TeHui";


        string mTeQuan = "TeQuanKa";
        string mTable = "TeQuanKa/ScrollView/Table";
        string mLeftBtn = "TeQuanKa/LeftMoveBtn";
        string mRightBtn = "TeQuanKa/RightMoveBtn";
        /// <summary>
        /// Prefab name loaded in Open and instantiated once per TeQuanKa config entry.
        /// </summary>
        string mItem = "TeQuanKa_Item";

        string mKDiBan = "DiBan";
        string mKName = "Name";
        string mKMiaoSu = "MiaoSu";
        string mKDay = "MiaoSu/Day";
        string mKLanZuanCount = "MiaoSu/Count";
        string mKLingQu = "LingQu";
        string mKGouMai = "GouMai";
        string mKHuaFei = "GouMai/Count";

        string mKChiXuShiJian = "LingQu/Day";

      
        //特惠UI

        string mTeHuiName = "TeHui/DiKuang/Name";
        string mTeHuiZeKou = "TeHui/ZeKou";
        string mTeHuiTime = "TeHui/Time";
        string mTeHuiYuanJia = "TeHui/YuanJia";
        string mTeHuiXianJia = "TeHui/XianJia";
        string mTeHuiGouMai = "TeHui/GouMai";

        string mTeHuiZhuanQuan = "TeHui/ZhuanQuan";
        string mTeHuiIcon = "TeHui/Icon";

        string mTeHuiWJ = "TeHui/WJ";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Subscribes to the server replies that OnEvent handles; Open calls it and Close reverses
        /// it with UnRegistNonPersistenEvent.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_GETRealRmbShopGoodsID);
            mEventReceiver.RegisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_TeQuanKaInfo);
            mEventReceiver.RegisterEvent(EEventName.EN_UpdateDayReset);
            mEventReceiver.RegisterEvent(EEventName.EN_GetTeQuanKaPrize_RET);
            mEventReceiver.RegisterEvent(EEventName.EN_GetTeQuanKaOnePrize);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GETRealRmbShopGoodsID);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_TeQuanKaInfo);
            mEventReceiver.UnregisterEvent(EEventName.EN_UpdateDayReset);
            mEventReceiver.UnregisterEvent(EEventName.EN_GetTeQuanKaPrize_RET);
            mEventReceiver.UnregisterEvent(EEventName.EN_GetTeQuanKaOnePrize);
        }

        private void RegistPersistenEvent()
        {
            
        }
        private void UnRegistPersistenEvent()
        {
            
        }

        /// <summary>
        /// Runs once before any Open; it creates the event receiver that both register methods
        /// need, so Open must not come before Init.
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

        /// <summary>
        /// Builds the window in a fixed order: goods ID request, per-open state, UI creation, state
        /// snapshot, button binding, card creation, then update and event hookup. State becomes
        /// open before the cards are built, and events are registered last.
        /// </summary>
        public void Open()
        {
            // A second Open while already open does nothing, so items and bindings are never
            // duplicated.
            if (mState == UIModulesState.open)
                return;
            // Requests the TeHui goods ID; the reply is handled in OnEvent and is what first fills
            // the TeHui tab.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRealRMBShopGoodsID, null, ENetSession.ENS_C2S);
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            // Copies each entry from the player attribute list rather than sharing the list
            // itself, so later replacement or clearing of the snapshot leaves the player list
            // untouched.
            mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Clear();
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mTeQuanKa.Count; i++)
            {
                mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Add(PlayState.mainPlayer.Attribute.mTeQuanKa[i]);
            }
            mUI2DBase.Show("");
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTeHuiBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickTeHui }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTeQuanBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickTeQuan }, null, null, false);
            mState = UIModulesState.open;
            // Cached for Update, which writes the countdown to it every frame.
            mNonPersistenLogicMember.mTimeLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTeHuiTime);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTeHuiGouMai).gameObject, 4, new UIEventListener.VoidDelegate[] { OnClickTeHuiGouMai }, null, null, false);
            mNonPersistenLogicMember.mGameobjectList.Clear();
            mNonPersistenLogicMember.mUITable = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mTable);
            // One prefab instance serves as the template for every card item added in the loop
            // below.
            GameObject pefab = (ResourceControl.ResourceManager.loadImmediateCareLocal(mItem, typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as GameObject);
            for (int i = 0; i < mNonPersistenLogicMember.mTeQuanKaCfg.Count; i++)
            {
                
                GameObject gameobj = NGUITools.AddChild(mNonPersistenLogicMember.mUITable.gameObject, pefab);

                // The name stores PaiXu as 100 minus PaiXu in three digits. For example, PaiXu 3
                // gives "097", and 100 - int.Parse("097") gives back 3. RefreshTeQuanKaUI,
                // OnClickGouMai and OnClickLingQu all decode names this way.
                gameobj.name = (100 - mNonPersistenLogicMember.mTeQuanKaCfg[i].PaiXu).ToString("D3");

                gameobj.transform.FindChild(mKName).GetComponent<UILabel>().text = mNonPersistenLogicMember.mTeQuanKaCfg[i].name;
                gameobj.transform.FindChild(mKHuaFei).GetComponent<UILabel>().text = mNonPersistenLogicMember.mTeQuanKaCfg[i].jiage.ToString();
                CommonUtils.SetUIMainTexture(gameobj.transform.FindChild(mKDiBan).GetComponent<UITexture>(), mNonPersistenLogicMember.mTeQuanKaCfg[i].TextureName);
                // A jiangliID of 0 means the card has no reward library entry, and only the third
                // description text is shown.
                if (mNonPersistenLogicMember.mTeQuanKaCfg[i].jiangliID != 0)
                {
                    List<RewardLibrary.RewardInfo> mUpgradeReward = new List<RewardLibrary.RewardInfo>();
                    mUpgradeReward = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(mNonPersistenLogicMember.mTeQuanKaCfg[i].jiangliID);

                    // -1 marks "no RealRMB currency reward found". Otherwise it takes the amount
                    // of the last DaiBi reward whose ID equals the RealRMB enum value as a string.
                    int mlzCount = -1;
                    for (int j = 0; j < mUpgradeReward.Count; j++)
                    {
                        if (mUpgradeReward[j].mType == RewardLibrary.AnyItemType.DaiBi)
                        {
                            if (mUpgradeReward[j].mID == ((int)DaiBiType.RealRMB).ToString())
                            {
                                mlzCount = mUpgradeReward[j].mNum;
                            }
                        }
                    }
                    // With a RealRMB amount the day count, amount and icon are shown; without one,
                    // the amount and icon are hidden and a different description text is used.
                    if (mlzCount != -1)
                    {
                        gameobj.transform.FindChild(mKDay).GetComponent<UILabel>().text = mNonPersistenLogicMember.mTeQuanKaCfg[i].chixuday.ToString();
                        gameobj.transform.FindChild(mKLanZuanCount).GetComponent<UILabel>().text = mlzCount.ToString();
                        gameobj.transform.FindChild(mKLanZuanCount).gameObject.SetActive(true);
                        gameobj.transform.FindChild(mKMiaoSu + "/Sprite").gameObject.SetActive(true);
                        gameobj.transform.FindChild(mKMiaoSu + "/Label1").GetComponent<UILabel>().text = StrTable.getStr(100605);
                    }
                    else
                    {
                        gameobj.transform.FindChild(mKLanZuanCount).gameObject.SetActive(false);
                        gameobj.transform.FindChild(mKMiaoSu + "/Sprite").gameObject.SetActive(false);
                        gameobj.transform.FindChild(mKMiaoSu + "/Label1").GetComponent<UILabel>().text = StrTable.getStr(100606);
                    }
                    
                }
                else
                {
                    gameobj.transform.FindChild(mKMiaoSu + "/Label1").GetComponent<UILabel>().text = StrTable.getStr(100607);
                }
                mNonPersistenLogicMember.mGameobjectList.Add(gameobj);
                // Each item's buy and claim buttons share one handler apiece, and the handler
                // tells cards apart by the item's name.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, gameobj.transform.FindChild(mKGouMai).gameObject, 4, new UIEventListener.VoidDelegate[] { OnClickGouMai }, null, null, false);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, gameobj.transform.FindChild(mKLingQu).gameObject, 4, new UIEventListener.VoidDelegate[] { OnClickLingQu }, null, null, false);
            }
            // Resets the scroll view once the items exist; Update repeats this for the first 20
            // frames.
            mNonPersistenLogicMember.mUITable.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            // From here on Update runs every frame, so mNonPersistenLogicMember and mTimeLabel
            // must already be set.
            RegistUpdate();
            RefreshTeQuanKaUI();
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Matches every card item with the snapshot entry whose index equals the item's card ID,
        /// found by decoding the item name to PaiXu and looking up the config. An active card moves
        /// its buy button and shows a claim button with remaining days; an expired card moves the
        /// buy button and hides the claim button.
        /// </summary>
        public void RefreshTeQuanKaUI()
        {
            DateTime mTimeNow = CommonUtils.TimeNow;
            for (int i = 0; i < mNonPersistenLogicMember.mGameobjectList.Count; i++)
            {
                for (int j = 0; j < mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Count; j++)
                {
                    int paixu = 100 - int.Parse(mNonPersistenLogicMember.mGameobjectList[i].name);
                    if (Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetTeQuanKaInfoByPaiXu(paixu).ID == j)
                    {
                        // EndTime is parsed with Convert.ToDateTime, which throws FormatException
                        // on a string it cannot parse.
                        if (mTimeNow < Convert.ToDateTime(mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa[j].EndTime))
                        {
                            TimeSpan cha = Convert.ToDateTime(mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa[j].EndTime) - mTimeNow;
                            mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKGouMai).transform.localPosition = new Vector3(-399, -154);
                            mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKLingQu).gameObject.SetActive(true);

                            // Adds one to the whole days left. For example, 2 days and 5 hours
                            // remaining gives Days 2 and shows 3.
                            mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKChiXuShiJian).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100608), cha.Days + 1);
                            // The claim button's colour shows whether today's reward has been
                            // claimed; OnClickLingQu reads the same flag.
                            if (mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa[j].todayHasAward)
                            {
                                mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKLingQu).GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
                            }
                            else
                            {
                                mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKLingQu).GetComponent<UISprite>().color = new Color(255, 255, 255, 255);
                            }
                        }
                        else
                        {
                            mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKGouMai).transform.localPosition = new Vector3(-329, -154);
                            mNonPersistenLogicMember.mGameobjectList[i].transform.FindChild(mKLingQu).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the TeHui tab from the config for mTeHuiID. Only the first reward of its reward
        /// library entry is shown. A WuJiang reward shows the hero panel and hides the item icon
        /// and ring; a Goods reward does the opposite. Any other type changes no panel and leaves
        /// the name empty.
        /// </summary>
        public void RefreshTeHuiUI()
        {
            HongZuanShopCfg mInfo = Singleton<HongZuanShopCfgMgr>.GetSingleton().GetTeQuanKaInfo(mNonPersistenLogicMember.mTeHuiID);
            
            List<RewardLibrary.RewardInfo> mRewardInfoList = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(mInfo.JiangLiID);
            // Indexes element 0 directly, so the reward entry must have at least one reward.
            RewardLibrary.RewardInfo mInfoX = mRewardInfoList[0];
            string IconName = "";
            if (mInfoX.mType == RewardLibrary.AnyItemType.WuJiang)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mTeHuiZhuanQuan).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiIcon).gameObject.SetActive(false);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiWJ).gameObject.SetActive(true);

                // The reward ID is a string and is parsed to uint for the hero config lookup.
                WuJiangPropertyCfg tempWuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(mInfoX.mID));
                IconName = CommonUtils.QualityTextColor(tempWuJiangProperty.strName, tempWuJiangProperty.mPinZhi);

                Transform mWJTrans = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiWJ);

                mWJTrans.FindChild("DingWei").GetComponent<UILabel>().text = tempWuJiangProperty.NewGetHeroDingWei();

                // The energy value shown comes from the hero's first mMingJiang skill, so
                // mMingJiang must not be empty.
                SkillPropertyCfg tempMJProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(tempWuJiangProperty.mMingJiang[0]);
                mWJTrans.FindChild("AoYiLabel").GetComponent<UILabel>().text = ((int)tempMJProperty.uEnergyValue).ToString();

                mWJTrans.FindChild("Name").GetComponent<UILabel>().text = tempWuJiangProperty.strName;

                CommonUtils.SetUIMainTexture(mWJTrans.FindChild("PinZhiKuang").GetComponent<UITexture>(), tempWuJiangProperty.NewGetHeroPinzhiKuang());
                CommonUtils.SetUIMainTexture(mWJTrans.FindChild("Icon").GetComponent<UITexture>(), tempWuJiangProperty.NewGetHeroTexTure());

                CommonUtils.LabelColorGradient(mWJTrans.FindChild("DingWei").GetComponent<UILabel>(), tempWuJiangProperty.mPinZhi);
                CommonUtils.LabelColorOutLine(mWJTrans.FindChild("Name").GetComponent<UILabel>(), tempWuJiangProperty.mPinZhi);
            }
            else if (mInfoX.mType == RewardLibrary.AnyItemType.Goods)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiZhuanQuan).gameObject.SetActive(true);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiIcon).gameObject.SetActive(true);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiWJ).gameObject.SetActive(false);
                GoodsPropertyCfg tempGoodsProperty = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mInfoX.mID);
             
                // Goods show the quality-coloured display name followed by "  x" and the count,
                // for example "  x5" for five.
                IconName = CommonUtils.QualityTextColor(tempGoodsProperty.mDisplayName, (NetProto.PinZhi)(int)tempGoodsProperty.mQuality) + "  x" + mInfoX.mNum;
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTeHuiIcon), tempGoodsProperty.mIconAtlasName, tempGoodsProperty.mIconSpriteName);
            }
            // The buy button colour follows the player's purchase flag, which OnEvent sets after a
            // successful purchase.
            if (PlayState.mainPlayer.Attribute.isBuyRealRMBShopGoods)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiGouMai).GetComponent<UISprite>().color = new Color(0, 0, 0, 255);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHuiGouMai).GetComponent<UISprite>().color = new Color(255, 255, 255, 255);
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTeHuiName).text = IconName;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTeHuiYuanJia).text = mInfo.yuanjia.ToString();
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTeHuiXianJia).text = mInfo.zekoujia.ToString();
            // The discount is the sale price times 10 over the original price, with no decimals.
            // For example, zekoujia 60 and yuanjia 100 gives 6.0, shown as "6". An original price
            // of 0 would divide by zero.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTeHuiZeKou).text = string.Format(StrTable.getStr(100469), (mInfo.zekoujia * 10f / mInfo.yuanjia).ToString("f0"));
        }


        /// <summary>
        /// Runs only while open. Update and event handlers are removed before
        /// mNonPersistenLogicMember is set to null, because both dereference it and would otherwise
        /// hit a null reference.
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
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost();
            }
        }


        /// <summary>
        /// Handles events only while open, and always returns false whatever the event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_GETRealRmbShopGoodsID:
                        // Stores the server-chosen goods ID first so that RefreshTeHuiUI and
                        // OnClickTeHuiGouMai use it.
                        MsgRealRmbShopGoodsID msgInfo = evt.GetParam("info") as MsgRealRmbShopGoodsID;
                        mNonPersistenLogicMember.mTeHuiID = msgInfo.goodsid;
                        RefreshTeHuiUI();
                        break;
                    case EEventName.EN_OPENNEWBAGBAOXIANG_RET:
                        // Sets the purchase flag locally on the reply, so the button colour and
                        // the repeat-purchase check change without waiting for another update.
                        PlayState.mainPlayer.Attribute.isBuyRealRMBShopGoods = true;
                        CommonUtils.ShowRewardCommon(evt.GetParam("info") as CCMsgOpenBaoXiang_Ret);
                        RefreshTeHuiUI();
                        break;
                    case EEventName.EN_GetTeQuanKaPrize_RET:
                    case EEventName.EN_GetTeQuanKaOnePrize:
                        CommonUtils.ShowRewardCommon(evt.GetParam("info") as CCMsgOpenBaoXiang_Ret);
                        break;
                    case EEventName.EN_UPDATE_TeQuanKaInfo:
                        // The new info is compared entry by entry with the old snapshot by index.
                        // Where an entry's end time moved more than 5 days later, a prompt is
                        // shown and YKGouMaiUI is closed. The break ends only the inner loop; the
                        // outer loop goes on to the other entries.
                        CMsgTeQuanKaInfo mTeQuanInfo = evt.GetParam("info") as CMsgTeQuanKaInfo;
                        for (int i = 0; i < mTeQuanInfo.TeQuanKa.Count; i++)
                        {
                            for (int j = 0; j < mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Count; j++)
                            {
                                if (i == j)
                                {
                                    if ((Convert.ToDateTime(mTeQuanInfo.TeQuanKa[i].EndTime) - Convert.ToDateTime(mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa[j].EndTime)).Days > 5)
                                    {

                                        Event msgEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        msgEvent.AddParam("MSG", StrTable.getStr(100277));
                                        Singleton<EventManager>.GetSingleton().PostEvent(msgEvent);
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<YKGouMaiUI>().Close();
                                        break;
                                    }
                                }
                            }
                        }
                        // Replaces the snapshot object itself, then redraws the cards from it.
                        mNonPersistenLogicMember.mTeQuanKaInfo = mTeQuanInfo;
                        RefreshTeQuanKaUI();
                        break;
                    case EEventName.EN_UpdateDayReset:
                        // Reloads the snapshot from the player attributes in the same way as Open;
                        // the cards show the new state the next time RefreshTeQuanKaUI runs.
                        mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Clear();
                        for (int i = 0; i < PlayState.mainPlayer.Attribute.mTeQuanKa.Count; i++)
                        {
                            mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Add(PlayState.mainPlayer.Attribute.mTeQuanKa[i]);
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Called every frame while registered, from Open until Close.
        /// </summary>
        public override void Update(float deltaTime) {
            mNonPersistenLogicMember.OpenTime++;
            // Resetting the scroll view for 20 frames after open, not only once, lets the position
            // settle after the table has laid out its new children.
            if (mNonPersistenLogicMember.OpenTime <= 20)
            {
                mNonPersistenLogicMember.mUITable.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            }

            int mYear = CommonUtils.TimeNow.Year;
            int mMonth = CommonUtils.TimeNow.Month;
            int mDay = CommonUtils.TimeNow.Day;

            // Counts down to 23:59:59 of the current day. For example, at 22:30:00 the span is
            // 1:29:59 and the label reads "01:29:59". The hours field drops whole days, which this
            // same-day span never reaches.
            TimeSpan daojishi = new DateTime(mYear, mMonth, mDay, 23, 59, 59) - CommonUtils.TimeNow;

            mNonPersistenLogicMember.mTimeLabel.text = daojishi.Hours.ToString().PadLeft(2, '0') + ":" + daojishi.Minutes.ToString().PadLeft(2, '0') + ":" + daojishi.Seconds.ToString().PadLeft(2, '0');
            


        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Shows the TeQuanKa panel with its background and hides the TeHui ones, swapping the two
        /// tab sprites; OnClickTeHui does the mirror image.
        /// </summary>
        void OnClickTeQuan(GameObject go)
        {
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTQbeiJing).gameObject.SetActive(true);
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTeQuanBtn).spriteName = "HY_yeqian02";
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTeHuiBtn).spriteName = "HY_yeqian01";

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeQuan).gameObject.SetActive(true);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTHbeiJing).gameObject.SetActive(false);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHui).gameObject.SetActive(false);
        }
        void OnClickTeHui(GameObject go)
        {
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTQbeiJing).gameObject.SetActive(false);
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTeQuanBtn).spriteName = "HY_yeqian01";
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTeHuiBtn).spriteName = "HY_yeqian02";

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeQuan).gameObject.SetActive(false);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTHbeiJing).gameObject.SetActive(true);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTeHui).gameObject.SetActive(true);

        }

        /// <summary>
        /// Recovers PaiXu from the parent item's name, looks up that card's ID, and opens the buy
        /// window for it.
        /// </summary>
        void OnClickGouMai(GameObject go)
        {
            int paixu = 100 - int.Parse(go.transform.parent.name);
            int id = Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetTeQuanKaInfoByPaiXu(paixu).ID;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<YKGouMaiUI>().Open(id);

            
        }
        void OnClickLingQu(GameObject go)
        {
            // Starts as true, so a card with no matching snapshot entry is treated as already
            // claimed and gets the prompt instead of a request.
            bool hasLingQu = true;
            for (int i = 0; i < mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa.Count; i++)
            {
                if (Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetTeQuanKaInfoByPaiXu(100 - int.Parse(go.transform.parent.name)).ID == i)
                {
                    hasLingQu = mNonPersistenLogicMember.mTeQuanKaInfo.TeQuanKa[i].todayHasAward;
                }
            }

            if(!hasLingQu)
            {
                MsgTeQuanKaOpt mMsgInfo = new MsgTeQuanKaOpt();

                int paixu = 100 - int.Parse(go.transform.parent.name);
                int mType = Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetTeQuanKaInfoByPaiXu(paixu).ID;
                mMsgInfo.type = (eTeQuanKaType)(mType);
                // Sends the claim request with the card ID cast to eTeQuanKaType; the result comes
                // back as EN_GetTeQuanKaPrize_RET or EN_GetTeQuanKaOnePrize.
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgGetYueKaPrize, mMsgInfo, ENetSession.ENS_C2S);
            }
            else
            {
                Event msgEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                msgEvent.AddParam("MSG", StrTable.getStr(100609));
                Singleton<EventManager>.GetSingleton().PostEvent(msgEvent);
            }  
        }

        /// <summary>
        /// A purchase goes ahead only if the player has not yet bought the TeHui offer and holds at
        /// least its sale price in RealRMB. Otherwise a prompt or a two-button box is shown and
        /// nothing is sent.
        /// </summary>
        void OnClickTeHuiGouMai(GameObject go)
        {
            if (!PlayState.mainPlayer.Attribute.isBuyRealRMBShopGoods)
            {
                HongZuanShopCfg mInfo = Singleton<HongZuanShopCfgMgr>.GetSingleton().GetTeQuanKaInfo(mNonPersistenLogicMember.mTeHuiID);
                if (PlayState.mainPlayer.Attribute.mCurRealRMB < mInfo.zekoujia)
                {
                    // Of the three callbacks, only the second also posts EN_OPEN_VIP_UI with the
                    // PAY type; every callback hides the box.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100610), mInfo.zekoujia), "", StrTable.getStr(100096), StrTable.getStr(100099), delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        Event event_ = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        event_.AddParam("type", VIPUIType.PAY);
                        Singleton<EventManager>.GetSingleton().PostEvent(event_);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, null, false);
                }
                else
                {
                    // Sends the goods ID the server supplied; the reply EN_OPENNEWBAGBAOXIANG_RET
                    // sets the purchase flag and shows the rewards.
                    MsgBuyRealRMBGoods mMsgInfo = new MsgBuyRealRMBGoods();
                    mMsgInfo.id = mNonPersistenLogicMember.mTeHuiID;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyRealRMBShopGoods, mMsgInfo, ENetSession.ENS_C2S);
                }
            }
            else
            {
                Event msgEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                msgEvent.AddParam("MSG", StrTable.getStr(100611));
                Singleton<EventManager>.GetSingleton().PostEvent(msgEvent);
            }
        }


        /// <summary>
        /// Opens the XinShouTeQuanPrizeUI module through the module manager.
        /// </summary>
        void OnClickChaKanJiangLi(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanPrizeUI>().Open();
        }

    }
}
