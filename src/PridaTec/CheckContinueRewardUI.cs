/*
 * Shows a reward popup for the prizes listed in a MsgContinuousRechargePrizeEveryDay message. Open
 * builds the TreasureReward widget and fills its message, title and button text from the string
 * table. It turns each PrizeByDay entry into an item and hands that list to a RewardListUI placed
 * under the Reward node. The close and confirm buttons both lead to Close, which tears down the
 * list, hides and destroys the widget and resets the state. Per-open data lives in
 * NonPersistenLogicMember, rebuilt on each Open and dropped on Close, and mState keeps both calls
 * from running twice.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class CheckContinueRewardUI : BaseUI
    {
        private string mUIName = "TreasureReward";
        private string mKillEvent = "KillEvent";
        private string mCloseBtn = "GuanBi";
        private string mConfirmBtn = "Btn";
        private string mConfirmLabel = "Btn/Label";
        private string mRewards = "Reward";
        private string mMsg = "Msg";
        private string mTitle = "Title";
        #region 界面逻辑数据成员
        class NonPersistenLogicMember
        {
            public RewardListUI mRewardListUI;
            /// <summary>
            /// Destroys the reward list and clears the reference, so a second call finds null and
            /// does nothing.
            /// </summary>
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
            }
        };
        NonPersistenLogicMember mNonPersistenLogicMember;
        class PersistenLogicMember
        {
            
        };
        PersistenLogicMember mPersistenLogicMember;
        #endregion
        #region 界面消息注册与反注册
        void RegistNonPersistenEvent()
        {
          
        }
        void UnRegistNonPersistenEvent()
        {
           
        }
        void RegistPersistenEvent()
        {
          
        }
        void UnRegistPersistenEvent()
        {
           
        }
        #endregion
        // 构造函数
        public CheckContinueRewardUI()
        {
        }
        #region 事件接收器
        EventReceiver mEventReceiver;
        #endregion
        #region 界面打开或关闭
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
	  public void Open(MsgContinuousRechargePrizeEveryDay mRewardInfo)
        {
            // A second Open while already open is ignored, so the widget and the reward list are
            // never built twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMsg).text = StrTable.getStr(100467);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle).text = StrTable.getStr(100468);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mConfirmLabel).text = StrTable.getStr(100176);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, 1, CloseOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, 1, CloseOnClick);


            List<AnyItemInfo> mContealRewardItems = new List<AnyItemInfo>();

            // Builds one item per PrizeByDay entry, in message order, casting the entry type to
            // the reward item type and passing name and count through; an empty PrizeByDay gives
            // RewardListUI an empty list.
            for (int i = 0; i < mRewardInfo.PrizeByDay.Count; i++)
            {
                AnyItemInfo mItem = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo() as AnyItemInfo;

                mItem.FillData((RewardLibrary.AnyItemType)mRewardInfo.PrizeByDay[i].type, mRewardInfo.PrizeByDay[i].name, mRewardInfo.PrizeByDay[i].count);
                mItem.mDefaultOnPressEnable = false;
                mContealRewardItems.Add(mItem);
            }

            // The list view belongs to the per-open member and is destroyed through its Destory
            // when the popup closes.
            mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), mContealRewardItems);

            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
			OpenPost();
        }

		public override void Close()
        {
            // Close acts only from the open state, so calling it twice, or before Open, changes
            // nothing; the reward list is destroyed before the widget that holds it.
            if (mState == UIModulesState.open)
            {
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
        #endregion

        #region 消息回调
        bool OnEvent(Event evt)
        {
            switch (evt.mID)
            {
            }

            // No event ids are handled, so every event falls through and the receiver returns
            // false.
            return false;
        }
        #endregion

        #region 界面更新
        public override void Update(float deltaTime)
        {
            
        }
        #endregion


        #region 界面控件响应事件

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }
        #endregion


    };
}
