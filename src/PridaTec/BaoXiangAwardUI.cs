/*
 * Shows the goods from one reward library id in a dialog at depth level 1900. Open creates a fresh
 * NonPersistenLogicMember holding a RewardListUI built on the Reward child. The Close and OK
 * buttons both call Close, which destroys that member before tearing down the UI, so per-opening
 * objects never outlive a single showing.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
	public class BaoXiangAwardUI : BaseUI {
        string mUIName = "BaoXiangAwardUI";
        string mRewards = "Reward";

		public override void Init()
        {
            mState = UIModulesState.init;
		}
		
		public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(int rewardLibraryID)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // A new member is created on every opening and released in Close.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
                UI2DBase.DepthLevel.Level_1900,
                UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember.mRewardListUI = new RewardListUI(
                this, mUI2DBase.FindChild(mRewards).gameObject,
                Singleton<RewardLibrary>.GetSingleton().GetRewardGoodsInfo(
                rewardLibraryID,false));

            UIEventListener.Get(mUI2DBase.FindChild("Close").gameObject).onClick
                = OnClickClose;

            UIEventListener.Get(mUI2DBase.FindChild("OK").gameObject).onClick
                = OnClickClose;

            mUI2DBase.Show("");

            mState = UIModulesState.open;
		}
		
		public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // The reward list is destroyed before the UI that contains its GameObject.
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            mState = UIModulesState.close;
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Groups the objects that live only while the dialog is open; Destory tears down the list
        /// UI and nulls it, so a second call does nothing more.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public RewardListUI mRewardListUI = null;  // 可获得物品列表界面
            public void Destory()
            {
                if (mRewardListUI != null)
                {
                    mRewardListUI.Destory();
                    mRewardListUI = null;
                }
            }
        }

        NonPersistenLogicMember mNonPersistenLogicMember = null;
	}
}
