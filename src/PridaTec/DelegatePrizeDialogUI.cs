/*
 * Queued reward dialog with weight 10, the highest among these dialogs, holding either a
 * prize-item list or a reward-info list for PrizeDialog.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class DelegatePrizeDialogUI : DelegateBaseUI
    {   
        private List<PrizeDialog.PrizeItemInfo> mPrizesList;
        private List<RewardLibrary.RewardInfo> mRewardList;
        private PrizeDialog.ConfirmDelegate mConfirmDelegate;
        private bool mIsAutoChangeLine;
        private bool mIsVictory;
        private string mTiShi;
        /// <summary>
        /// Sets the prize-item list and leaves the reward list null, so Open takes the prize
        /// branch.
        /// </summary>
        public DelegatePrizeDialogUI(List<PrizeDialog.PrizeItemInfo> prizeList, PrizeDialog.ConfirmDelegate confirmDelegate, bool isAutoChangeLine = false,bool isVictory=false,string tishi="")
        {
            mWeight = 10;
            mPrizesList = prizeList;
            mRewardList = null;
            mConfirmDelegate = confirmDelegate;
            mIsAutoChangeLine = isAutoChangeLine;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
            mIsVictory = isVictory;
            mTiShi = tishi;
        }
        /// <summary>
        /// Sets the reward-info list and leaves the prize list null, so Open takes the reward
        /// branch.
        /// </summary>
        public DelegatePrizeDialogUI(List<RewardLibrary.RewardInfo> rewardInfo, PrizeDialog.ConfirmDelegate confirmDelegate, bool isAutoChangeLine = false, bool isVicTory = false,string tishi="")
        {
            mWeight = 10;
            mPrizesList = null;
            mRewardList = rewardInfo;
            mConfirmDelegate = confirmDelegate;
            mIsAutoChangeLine = isAutoChangeLine;
            mType = PridaTec.DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt;
            mIsVictory = isVicTory;
            mTiShi = tishi;
        }
        public override void Open()
        {
            // The branch is chosen by which list is non-null. If the prize constructor was given
            // null, both are null and the reward overload runs with a null list.
            if (mPrizesList != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().OpenImplement(mPrizesList, mConfirmDelegate, mIsAutoChangeLine, mIsVictory,mTiShi);
            }
            else
            { 
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().OpenImplement(mRewardList, mConfirmDelegate, mIsAutoChangeLine, mIsVictory,mTiShi);
            }
        }
    }
}
