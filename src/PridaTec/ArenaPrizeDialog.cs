/*
 * Shows a popup listing up to five reward items for either an arena season prize or a stage-up
 * prize. Open creates the 2D UI and wires the close and OK buttons, both of which end in Close.
 * Refresh must come after Open, because it does nothing unless the dialog is open; it fills in the
 * stage name, the title and tip chosen by the prize type, and the reward slots. Close releases the
 * item widgets that Refresh created before destroying the UI.
 */
using System.Collections.Generic;

using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ArenaPrizeDialog : BaseUI
    {
        string mUIName = "ArenaPrizeDialog";
        string mStageName = "XianShi_5_20/CurDuanWei";
        /// <summary>
        /// Path of a reward slot; Refresh replaces {0} with the slot index 0 to 4.
        /// </summary>
        private string mPrizeItem = "XianShi_5_20/{0}";

        string mCloseBtn = "XianShi_5_20/CloseBtn";
        string mOkBtn = "XianShi_5_20/OK";

        /// <summary>
        /// One widget per shown reward, at most five; Refresh creates them and Close releases them.
        /// </summary>
        AnyItemUI[] item;

        private PrizeType mPrizeType = PrizeType.Season;

        public enum PrizeType
        {
            Season,
            Stage
        }

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(PrizeType prizeType)
        {
            // A second Open while the dialog is already open returns early, so the first prize
            // type stays in force.
            if (mState == UIModulesState.open)
                return;

            mPrizeType = prizeType;

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);

            // The close button goes through UIButtonDelayMgr while OK uses a plain click listener;
            // both handlers only call Close.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOkBtn).gameObject).onClick = OnClickOK;
            mUI2DBase.Show(string.Empty);
            mState = UIModulesState.open;
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // item is filled by Refresh; an opened dialog that was never refreshed has item
                // null and nothing to release.
                if (item != null)
                for (int i = 0; i < item.Length; i++)
                {
                    // Each reward's item info is deleted from AnyItemInfoManager before its widget
                    // is destroyed.
                    AnyItemInfoManager.GetSingleton().DeleteAnyItemInfo(item[i].mAynItemInfo);
                    item[i].Destory();
                }

                item = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        private void OnClickOK(GameObject go)
        {
            Close();
        }

        public void Refresh(ArenaStageProperty property,ArenaStageProperty nextProperty = null)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // The stage name always comes from the player's current stage, not from the property
            // passed in.
            mUI2DBase.GameObject.transform.FindChild(mStageName).gameObject.GetComponent<UILabel>().text = ArenaStagePropertyMgr.GetSingleton().GetArenaStageName(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage);

            Transform TiShi = mUI2DBase.FindChild("XianShi_5_20");

            if (mPrizeType == PrizeType.Season)
            {
                TiShi.FindChild("Title").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100268u);
                TiShi.FindChild("TiShi").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100269u);
            }
            else if (mPrizeType == PrizeType.Stage)
            {
                TiShi.FindChild("Title").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100270u);
                // The Stage type formats the tip with nextProperty.mName, so callers that open
                // with Stage pass a nextProperty.
                TiShi.FindChild("TiShi").gameObject.GetComponent<UILabel>().text = string.Format( StrTable.getStr(100271u),nextProperty.mName);
            }

            List<AnyItemInfo> infos = null;

            // When both are given, property wins and its season prizes are listed; otherwise the
            // level-up prizes of nextProperty are listed.
            if (property != null)
                infos = RewardLibrary.GetSingleton().GetRewardGoodsInfo(property.mSeasonPrizesId);
            else if(nextProperty != null)
                infos = RewardLibrary.GetSingleton().GetRewardGoodsInfo(nextProperty.mLevelUpPrizesId);
            
            // With three rewards the array has length 3, slots 0 to 2 get widgets and slots 3 and
            // 4 are hidden; with eight rewards only the first five are shown.
            item = new AnyItemUI[Mathf.Min(infos.Count, 5)];

            for (int i = 0; i < 5; i++)
            {
                if (i < infos.Count)
                {
                    AnyItemInfo info = infos[i];
                    item[i] = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPrizeItem, i)).gameObject, info);
                }
                else
                {
                    CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mPrizeItem, i)).gameObject, false);
                }
            }
        }
    }
}
