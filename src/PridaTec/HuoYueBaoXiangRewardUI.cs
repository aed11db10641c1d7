/*
 * Shows the reward panel for one activity treasure box and lets the player claim it. Open takes
 * the box index, decides whether the player may claim it by comparing it with the player's
 * activity value, and then builds the 2D panel. It binds the close button, and binds the confirm
 * button only when the box can be claimed; otherwise it greys that button out. It expands the
 * box's reward library entry into a flat item list for the reward list widget. Confirm sends the
 * claim request for the stored index and then closes, and Close releases the reward widget before
 * destroying the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    class HuoYueBaoXiangRewardUI : BaseUI
    {
        /// <summary>
        /// Holds state that exists only while the panel is open; Open creates a fresh instance and
        /// Close destroys it and drops the reference.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Releases the reward list widget and clears the reference, so calling this twice does
            /// nothing the second time.
            /// </summary>
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
            }

            public RewardListUI mRewardListUI;
            /// <summary>
            /// The box index passed to Open, used both as the activity threshold and as the value
            /// sent in the claim request.
            /// </summary>
            public int          mBaoXiangIndex;
        }

        private class PersistenLogicMember
        {
        }

        private NonPersistenLogicMember     mNonPersistenLogicMember = null;
        private PersistenLogicMember        mPersistenLogicMember = null;

        private const string mUIName          = "HuoYueBaoXiangReward";
        private const string mKillEvent       = "KillEvent";
        private const string mCloseBtn        = "GuanBi";
        private const string mConfirmBtn      = "Btn";
        private const string mConfirmLabel    = "Btn/Label";
        private const string mRewards         = "Reward";

        private EventReceiver mEventReceiver = null;


        #region responber

        #region event

        private void RegistNonPersistenEvent()
        { 
            
        }

        private void UnRegistNonPersistenEvent()
        {
            
        }

        private void RegistPersistenEvent()
        { 
        
        }

        private void UnRegistPersistenEvent()
        {
            
        }

        #endregion

        #region evtHandle


        #endregion

        #endregion

        #region base

        /// <summary>
        /// Called once before any Open; it creates the event receiver, but OnEvent returns false
        /// and no events are registered, so the receiver handles nothing.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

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
        /// Does nothing if the panel is already open, so a second call cannot build a duplicate
        /// panel.
        /// </summary>
        public void Open(int baoxiangIndex)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mBaoXiangIndex = baoxiangIndex;

            HuoYuePropertyCfg huoYuePropertyCfg = DailyTaskPropertyCfgMgr.GetSingleton().GetHuoYueCfg(baoxiangIndex);

            // Example: with an activity value of 60, index 50 gives can_get and index 80 gives
            // can_not_get, since the test is value >= index.
            MainPlayer.HuoYueBaoXiangState icontype = (PlayState.mainPlayer.Attribute.HuoYueValue >= baoxiangIndex) ? MainPlayer.HuoYueBaoXiangState.can_get : MainPlayer.HuoYueBaoXiangState.can_not_get;

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, (int)UIButtonDelayMgr.BtnClassify.Close, new UIEventListener.VoidDelegate[] { CloseOnClick });

            // Only the claimable case gets a click handler on the confirm button, so an
            // unclaimable box's button does nothing when pressed.
            if (icontype == MainPlayer.HuoYueBaoXiangState.can_get)
            {
                UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, (int)UIButtonDelayMgr.BtnClassify.ChooseHuoyueGift, new UIEventListener.VoidDelegate[] { ConfirmOnClick });
            }
            else if (icontype == MainPlayer.HuoYueBaoXiangState.can_not_get)
            {
                // Greys out the confirm sprite and its label to show that the box cannot be
                // claimed yet.
                CommonUtils.BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mConfirmBtn), false);
                CommonUtils.BrightGreyLabel(CommonUtils.GetComponent<UILabel>(mUI2DBase, mConfirmLabel), false);
            }

            List<AnyItemInfo> anyItemInfoList = new List<AnyItemInfo>();
            
            // The config's mOriginName is converted to an int and used as the reward library id,
            // so it must hold a numeric value; the result is a list of reward groups.
            List<List<RewardLibrary.RewardInfo>> giftReward = new List<List<RewardLibrary.RewardInfo>>(RewardLibrary.GetSingleton().GetRewardInfo(Convert.ToInt32(huoYuePropertyCfg.mOriginName)));

            // Flattens every group into one list, one item entry per reward, keeping the group
            // order and then the order within each group.
            for (int i = 0; i < giftReward.Count; i++)
            {
                List<RewardLibrary.RewardInfo> rewardInfo = giftReward[i];

                for (int j = 0; j < rewardInfo.Count; j++)
                {
                    RewardLibrary.RewardInfo reward = rewardInfo[j];

                    AnyItemInfo anyItemInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    anyItemInfo.FillData(reward.mType, reward.mID, reward.mNum);
                    anyItemInfoList.Add(anyItemInfo);
                }
            }

            // The reward widget is kept in the non-persistent member so Close can destroy it with
            // the panel.
            mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), anyItemInfoList);

            mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Does work only when open: it unregisters events, frees the reward widget, then hides and
        /// destroys the 2D panel and clears mUI2DBase.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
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
            return false;
        }

        #endregion

        #region  update

        public override void Update(float deltaTime)
        {

        }
        #endregion

        #region action

        private void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Sends the claim request without waiting for a reply; the panel closes at once, so any
        /// result must be shown elsewhere.
        /// </summary>
        private void ConfirmOnClick(UnityEngine.GameObject obj)
        {
            MsgHuoYuePrize msg = new MsgHuoYuePrize();

            msg.huoyue = mNonPersistenLogicMember.mBaoXiangIndex;

            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestHuoYuePrize, msg, ENetSession.ENS_C2S);

            Close();
        }

        #endregion
        #endregion
    }
}
