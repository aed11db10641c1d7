/*
 * Drives a VIP recharge screen that shows the player's VIP level, their progress toward the next
 * level, and a sorted list of diamond packages; clicking a package sends a pay request to the
 * server. Init creates one event receiver and subscribes to the open event for the module's
 * lifetime. Open builds the 2D UI, binds buttons, subscribes to purchase updates and fills both
 * sections. Close undoes these steps and acts only while open. The Items map ties each package
 * GameObject to its config, and a click looks up its config there.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
using ProtoBuf;

namespace PridaTec
{
    class NewVIPUISystem : BaseUI
    {
        /// <summary>
        /// State that lives only while the screen is open: Open creates it and Close destroys it.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Destroys each recorded package object immediately, then empties the map so no
            /// destroyed object stays as a key.
            /// </summary>
            public void Destory()
            {
                foreach (var item in Items)
                {
                    GameObject.DestroyImmediate(item.Key);
                }

                Items.Clear();
            }
            /// <summary>
            /// The key is an instantiated package object and the value is its config; BuyVIPOnclick
            /// reads the config here, so every clickable package must be added.
            /// </summary>
            public Dictionary<GameObject, UserPayCfg> Items = new Dictionary<GameObject, UserPayCfg>();
        };

        class PersistenLogicMember
        {
          
        };

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Delivers both the persistent and the open-only events to OnEvent.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// The prefab name and the child paths looked up under the UI root or a package item; a
        /// slash walks down nested children.
        /// </summary>
        string mUIName = "VIPRechargeUI";
        string mKillEvent = "KillEvent";
        string mTexture = "Texture";
        string mVipLevel = "VipLevel";
        string mChongZhiNum = "NextVipLevel/ChongZhiNum";
        string mNextLevel = "NextVipLevel";
        string mCheckVIPbtn = "CheckVIP";
        string mSlider = "JinDuDi";
        string mLeiJiChongZhiNum = "LeiJiChongZhiNum";
        string mShowTable = "ShowView/ShowTable";
        string mVIPRechargeItemNew = "VIPRechargeItemNew";
        string mTextureName = "CZ_datu";
        string mMaxVipTips = "MaxVipTips";
        string mChongZhiItem = "VIPRechargeItemNew";
        string mRechargeNumSpr = "RechargeNumSpr";
        string mBaoXiangTexture = "BaoXiang";
        string mRechargeNum = "RechargeNum";
        string mTuiJian = "TuiJian";
        string mExtraReward = "ExtraReward";
        public static string payIDParam = "PayID";

        /// <summary>
        /// Open-only subscription: added in Open and removed in Close, so purchase updates reach
        /// OnEvent only while the UI exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
        }
        /// <summary>
        /// Persistent subscription, held from Init to UnInit, so the open event is heard while the
        /// screen is closed.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_VIP_UI);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_VIP_UI);
        }

        public override void Init()
        {

            mPersistenLogicMember = new PersistenLogicMember();

            // The receiver must exist before RegistPersistenEvent, which calls it.
            mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;


        }

        public override void UnInit()
        {
            // Unsubscribes before the receiver is dropped.
            UnRegistPersistenEvent();

            mEventReceiver = null;


            mState = UIModulesState.unInit;
        }
        public void Open()
        {
            // Without this guard a second open would create another UI and register the update
            // event twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
             
            // A new map for this session; Close destroys and drops it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100361), null);
          
            // Creates the screen at depth level 1500, then hides every other 2D UI except this
            // one; Close undoes this with RestoreHideAll.
            mUI2DBase = (Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default));

            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show("");
            
            mState = UIModulesState.open;
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTexture), mTextureName, null, (int)ResourcesType.IMAGE_UI_2D_TREASURE);
			Singleton<UIButtonDelayMgr>.GetSingleton().Bind (this, CommonUtils.GetComponent<UIWidget> (mUI2DBase, mCheckVIPbtn).gameObject, EDelayButtonType.Cli_2, CheckVIPbtn);
            // Subscribed only after mUI2DBase exists, because the refresh triggered by the event
            // reads it.
            RegistNonPersistenEvent();

            RefreshVipInfo();
            RefreshChongZhi();
            OpenPost();
        }

        /// <summary>
        /// Example: level 3, max 10, 250 recharged, 400 needed for level 4 gives ChongZhiNum "150",
        /// next level "4", "250 / 400" and a slider at 0.625. At max level the next-level label is
        /// hidden, only the total is shown and the slider is full.
        /// </summary>
        private void RefreshVipInfo()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mVipLevel).text = PlayState.mainPlayer.Attribute.mVIPLevel.ToString();
            int mVIPMaxLevel = Singleton<VipManager>.GetSingleton().VIPMaxLevel;
            int mVipCorTotleRechargeValue = PlayState.mainPlayer.Attribute.mCurBuyZuanShi;
            int mNextNeedDiamond = Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel + 1);
            UISlider slider = CommonUtils.GetComponent<UISlider>(mUI2DBase, mSlider);
            GameObject maxVipTips = CommonUtils.GetGameObject(mUI2DBase, mMaxVipTips);
            UILabel mLeiJiChongZhiNumLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mLeiJiChongZhiNum);
            UILabel mNextLevelLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mNextLevel);

            if (PlayState.mainPlayer.Attribute.mVIPLevel < mVIPMaxLevel)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mChongZhiNum).text = (mNextNeedDiamond - mVipCorTotleRechargeValue).ToString();
                mNextLevelLabel.gameObject.SetActive(true);
                mNextLevelLabel.text = (PlayState.mainPlayer.Attribute.mVIPLevel + 1).ToString();
                mLeiJiChongZhiNumLabel.text = string.Format("{0} / {1}", mVipCorTotleRechargeValue, mNextNeedDiamond);
                maxVipTips.SetActive(false);
                // The float casts keep integer division from rounding the ratio down to 0.
                slider.value = (float)mVipCorTotleRechargeValue / (float)mNextNeedDiamond;
            }
            else
            {
                mNextLevelLabel.gameObject.SetActive(false);
                mLeiJiChongZhiNumLabel.text = string.Format("{0}", mVipCorTotleRechargeValue);
                maxVipTips.SetActive(true);
                slider.value = 1;
            }
        }

        /// <summary>
        /// Fills one package item: click binding, icon, diamond count, extra reward and price.
        /// </summary>
        void RefreshVIPItem(GameObject go, UserPayCfg cfg)
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind (this, go, EDelayButtonType.Cli_2, BuyVIPOnclick);
            // Lets drags that start on the item scroll the surrounding list.
            go.AddComponent<UIDragScrollView>();
            UITexture txr = CommonUtils.GetComponent<UITexture>(go, mBaoXiangTexture);
			// Once the texture loads, the callback resizes the widget to the loaded image.
			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture (this, txr, cfg.icon, null, (int)ResourcesType.PHOTO_UI_2D_TREASUREGET, (texture) => {
				CommonUtils.AdjustSizeByResoruce(txr);
			});
            CommonUtils.GetComponent<UILabel>(go, mRechargeNum).text =  string.Format( StrTable.getStr(100847), cfg.ZuanShiCount );
            // While the extra-award timer has time left, the TuiJian marker is shown and
            // ZuanShiExtAward is displayed; otherwise the marker is hidden and ZuanShiAward is
            // shown.
            if (cfg.GetExtAwardTimeLeft() > 0)
            {
                CommonUtils.GetComponent<UISprite>(go, mTuiJian).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(go, mExtraReward).text = string.Format(StrTable.getStr(100848), cfg.ZuanShiExtAward);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(go, mTuiJian).gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(go, mExtraReward).text = string.Format(StrTable.getStr(100848), cfg.ZuanShiAward);
            }
            // rmbCount is in hundredths, so 499 is shown as "$ 4.99".
            CommonUtils.GetComponent<UILabel>(go, "RechargeNumLabel").text =string.Format("$ {0:F2}",(float)cfg.rmbCount / 100);
        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException if the clicked object is not in
        /// Items.
        /// </summary>
        void BuyVIPOnclick(GameObject go)
        {
            NetProto.CCMsgSdkPayIdAsk msg = new NetProto.CCMsgSdkPayIdAsk();
            // The config ID is sent directly as the order type.
            msg.orderType = (int)mNonPersistenLogicMember.Items[go].ID; //直接使用PAYID
            msg.orderPriceRMB = (int)mNonPersistenLogicMember.Items[go].rmbCount;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSdkPayIdAsk, msg, ENetSession.ENS_C2S);
           
        }



        /// <summary>
        /// Rebuilds the package list from the current buy list each time it is called.
        /// </summary>
        void RefreshChongZhi()
        {
            List<UserPayCfg> userPayCfgs = UserPayCfg.GetCurBuyList();
            bool has1cz = PlayState.mainPlayer.Attribute.mHas1stChongZhi;
            // Sort order: recommended packages first, then Type ascending, then rmbCount
            // descending. For example, with equal Type a 999 package comes before a 499 one.
            userPayCfgs.Sort((a,b) => {
                if (a.IsRecommand && !b.IsRecommand)
                    return -1;
                if (!a.IsRecommand && b.IsRecommand)
                    return 1;
                if (a.Type < b.Type)
                    return -1;
                if (a.Type > b.Type)
                    return 1;

                if (a.rmbCount < b.rmbCount)
                    return 1;
                if (a.rmbCount > b.rmbCount)
                    return -1;
                return 1;
                });


            GameObject chongZhiTemplate = ResourceManager.LoadPrefabCareLocal(mChongZhiItem);

            GameObject showTable = CommonUtils.GetGameObject(mUI2DBase, mShowTable);

            // Removes the previous items so a refresh does not add duplicates.
            CommonUtils.DestoryAllChildGameObject(showTable);

            for (int i = 0; i < userPayCfgs.Count; i++)
            {
                GameObject chongzhiItemGo = GameObject.Instantiate(chongZhiTemplate) as GameObject;
                // The object name is the config ID.
                chongzhiItemGo.name = userPayCfgs[i].ID.ToString();
                CommonUtils.AddChild(showTable, chongzhiItemGo);
                RefreshVIPItem(chongzhiItemGo, userPayCfgs[i]);
                mNonPersistenLogicMember.Items[chongzhiItemGo] = userPayCfgs[i];
            }


            // Lays out the table once, after all items are added.
            showTable.GetComponent<UITable>().Reposition();
        }
        public override void Close()
        {

            // Runs only when open, so calling Close twice or before Open does nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                // The UI is hidden and destroyed before RestoreHideAll brings the other hidden UIs
                // back.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mUI2DBase = null;
                mState = UIModulesState.close;
             
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                ClosePost("");
            }
        }

        /// <summary>
        /// Handles both subscriptions and always returns false.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                EEventName eventName = evt.GetName();
                if (eventName == EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE )
                {
                    // After a purchase, progress and the package list are rebuilt from the new
                    // totals.
                    RefreshVipInfo();
                    RefreshChongZhi();
                }
            }

            // Checked regardless of state; Open itself ignores the call when already open.
            if (evt.GetName() == EEventName.EN_OPEN_VIP_UI)
            {
                Open();
            }

            return false;
        }

        public override void Update(float deltaTime)
        {
           
    
        }

        void CheckVIPbtn(GameObject go)
        {
            // Closes first so this screen's hide-all is restored before the privileges screen
            // opens.
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVipTeQuanUI>().Open();
           
        }
        void ExistOnClick( GameObject go)
        {
            Close();
        }
    }
}
