/*
 * Shows a reward popup for one chest index. Opening builds a 2D UI, binds the close button, the
 * KillEvent object and the confirm button to one close handler, turns every reward entry from
 * RewardLibrary into an item info, and passes that list to a reward list view. Per-opening objects
 * live in a nested holder that Close destroys and drops, while the event receiver made in Init
 * lasts until UnInit. Open returns early while already open, and Close acts only from the open
 * state, so repeated calls do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class NELYRewardUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI; the strings below are child paths looked up under that
        /// created UI through CommonUtils.
        /// </summary>
        string mUIName = "NELYReward";
        string mKillEvent = "KillEvent";
        string mCloseBtn = "GuanBi";
        string mConfirmBtn = "Btn";
        string mConfirmLabel = "Btn/Label";
        string mRewards = "Reward";

        /// <summary>
        /// Created fresh by each Open and set to null by Close, so it is null whenever the popup is
        /// not open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;

        EventReceiver mEventReceiver;

        private class NonPersistenLogicMember
        {
            ////////////////////////模块子类//////////////////////
            public RewardListUI mRewardListUI;
            ////////////////////////模块子类//////////////////////
            public int mBaoXiangIndex;
            /// <summary>
            /// Starts false in each new holder, so the first Update after every opening resets the
            /// scroll once.
            /// </summary>
            public bool mScrollReset;


            /// <summary>
            /// Destroys the list view and clears the reference, so a second call skips it.
            /// </summary>
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
               
            }
           
        }

        class PersistenLogicMember
        {
           
        }

        PersistenLogicMember mPersistenLogicMember;
        // 非持续性的事件注册
        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        // 持续性的事件注册
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        // 初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // The receiver routes to OnEvent, which returns false for every event.
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        //反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }


        // 打开
        public void Open(int baoxiangIndex)
        {
            // Without this guard a second UI and a second holder would be created over the live
            // ones.
            if (mState == UIModulesState.open)
            {
                // 当前已经处于打开状态，直接返回
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mBaoXiangIndex = baoxiangIndex;

        

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            //关闭界面
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mCloseBtn).gameObject, CommonUtils.eButtonID.eBID_Close, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);

            // The KillEvent object closes the popup through the same handler but binds with no
            // button ID.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mKillEvent).gameObject, CommonUtils.eButtonID.eBID_None, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);

            //确定按钮
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase, mConfirmBtn).gameObject, CommonUtils.eButtonID.eBID_Confirm, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);


            List<AnyItemInfo> itemInfoList = new List<AnyItemInfo>();
            // Each element is itself an indexed collection, and every entry in it becomes one item
            // info, so groups of 2 and 3 entries give a list of 5 in that order.
            var rewards = RewardLibrary.GetSingleton().GetRewardInfo(baoxiangIndex);

            foreach (var reward in rewards)
            {
                for(int i = 0; i < reward.Count; i++)
                {    
                    var rewardItem = reward[i];
                    var itemInfo = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();

                    itemInfo.FillData(rewardItem.mType, rewardItem.mID, rewardItem.mNum);
                    itemInfoList.Add(itemInfo);
                }
               
            }

            // Built after the loop so the view receives the complete item list.
            mNonPersistenLogicMember.mRewardListUI = new RewardListUI(this, CommonUtils.GetGameObject(mUI2DBase, mRewards), itemInfoList);


            mUI2DBase.Show("");

            mState = UIModulesState.open;

            // Registered only after the holder exists, since Update reads mScrollReset from it.
            RegistUpdate();
            RegistNonPersistenEvent();

        }

        // 关闭
        public override void Close()
        {
            // Update is unregistered before the holder is nulled, because Update dereferences it.
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();


                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                // Nulling makes Update's null check skip until the next Open.
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        // 协议事件处理
        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            if(mUI2DBase != null && !mNonPersistenLogicMember.mScrollReset)
            {
                // Runs once on the first frame after opening, so the reward list starts at its
                // beginning and can then be scrolled freely. It looks up the "Container"
                // child, and that child must carry a UIScrollView.
                CommonUtils.GetGameObject(mUI2DBase, mRewards).transform.FindChild("Container").GetComponent<UIScrollView>().ResetPosition();
                mNonPersistenLogicMember.mScrollReset = true;
            }
        }

        // 返回
        void CloseOnClick(GameObject obj)
        {
            // Shared by all three button bindings, so each of them closes the popup the same way.
            Close();
        }

    }
}
