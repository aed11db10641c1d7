/*
 * Shows reward items page by page in a row of slots, with one slot per child of the root object
 * and as many lines as needed to cover all items. Refresh fills the next line, fades its slots in
 * with staggered TweenAlpha delays, and puts a pooled particle effect on slot 0. Each fade's
 * finish handler advances mCurAniIndex and moves the effect on to the next slot. After the last
 * slot of the last line finishes, the finish callback runs and mCurLineMaxIndex becomes -1, which
 * IsPlayFinish reports. Update in auto mode, or ChangeLineIfCan in manual mode, calls Refresh
 * again once every fade on the current line has been counted, and a finished WuJiang slot can
 * pause all fades while GetNewHeroUI is open.
 */
using System;
using UnityEngine;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    public class ItemListSubUI : SubBaseUI
    {
        public delegate void ShowFinishDelegate();

        private NGUIParticle[] mParticleArray;

        /// <summary>
        /// Items to show; this list owns them and hands each back to AnyItemInfoManager in Destory.
        /// </summary>
        private AnyItemInfo[] mItemInfo;
        private AnyItemUI[] mItem;
        private int mCurShowIndex;
        /// <summary>
        /// Number of slots filled on the current line, or -1 once there is nothing more to show.
        /// </summary>
        private int mCurLineMaxIndex;
        /// <summary>
        /// Count of fade finishes on the current line; it is also the slot index that receives the
        /// next particle effect.
        /// </summary>
        private int mCurAniIndex;
        private bool misAutoChangeLine;
        private ShowFinishDelegate mShowFinishDelegate;

        /// <summary>
        /// Formatted with a slot index, so 2 gives "2/Effect", the particle child under slot object
        /// "2".
        /// </summary>
        private string mEffect = "{0}/Effect";
        public ItemListSubUI(BaseUI baseUI, GameObject root, AnyItemInfo[] itemInfo, ShowFinishDelegate callBack = null, bool isAutoChangeLine = false)
            : base(baseUI, root)
        {
            mItemInfo = itemInfo;
            // Slot count equals the root's child count, so the children must be named 0 to n-1 and
            // each must carry a TweenAlpha and an Effect child.
            mParticleArray = new NGUIParticle[root.transform.childCount];
            mItem = new AnyItemUI[root.transform.childCount];

            for (int i = 0; i < root.transform.childCount; ++i)
            {
                mParticleArray[i] = root.transform.FindChild(string.Format(mEffect,i)).gameObject.GetComponent<NGUIParticle>();
                mItem[i] = new AnyItemUI(baseUI, root.transform.FindChild(i.ToString()).gameObject);

                // Staggers fade-ins by slot index: slot 3 starts after 0.6 s in auto mode and
                // after 0.45 s otherwise.
                if (isAutoChangeLine)
                {
                    root.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().delay = 0.2f * i;
                }
                else
                {
                    root.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().delay = 0.15f * i;
                }
            }

            mCurShowIndex = -1;

            mCurLineMaxIndex = 0;

            mShowFinishDelegate = callBack;
            misAutoChangeLine = isAutoChangeLine;

            Refresh();
        }

        public override void Destory()
        {
            // Returns any pooled effect still attached to a slot before the array is dropped.
            for (int i = 0; i < mParticleArray.Length; ++i)
            {
                if (mParticleArray[i].mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleArray[i].mInstance);
                    mParticleArray[i].UnHandleMatche();

                }
            }


            mParticleArray = null;
            if (mItem != null)
            {
                for (int i = 0; i < mItem.Length; ++i)
                {
                    mItem[i].Destory();
                }
                Array.Clear(mItem, 0, mItem.Length);
                mItem = null;
            }
            // The infos are deleted here, so the array passed to the constructor must not be used
            // after Destory.
            for (int i = 0; i < mItemInfo.Length; ++i)
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemInfo[i]);
            }
            mItemInfo = null;

            base.Destory();
        }

        public void ShowPromptText()
        {
            // Forwards to every item, including items on lines not yet shown.
            for (int i = 0; i < mItemInfo.Length; ++i)
            {
                mItemInfo[i].ShowPromptText();
            }
        }

        private void Refresh()
        {
            ++mCurShowIndex;

            if (mCurShowIndex < mItemInfo.Length / mItem.Length)
            {
                mCurLineMaxIndex = mItem.Length;
            }
            else if (mCurShowIndex == mItemInfo.Length / mItem.Length &&
                mItemInfo.Length % mItem.Length != 0)
            {
                mCurLineMaxIndex = mItemInfo.Length % mItem.Length;
            }
            else
            {
                mCurLineMaxIndex = -1;
            }

            if (mCurLineMaxIndex == -1)
            {
                return;
            }

            // Restarts the finish count for the new line.
            mCurAniIndex = 0;

            for (int i = 0; i < mItem.Length; ++i)
            {
                if (i < mCurLineMaxIndex)
                {
                    mItem[i].mRoot.SetActive(true);
                    mItem[i].Refresh(mItemInfo[mCurShowIndex * mItem.Length + i]);
                    // Rewinding before PlayForward makes a reused slot fade in again from its
                    // start value.
                    mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                    // Slots 0 to 4 each get their own handler, so mIsAniPlayed can count only a
                    // slot's first finish per line.
                    if (i == 0)
                    {
                        mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().SetOnFinished(ItemAniFinished0);
                    }
                    else if (i == 1)
                    {
                        mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().SetOnFinished(ItemAniFinished1);
                    }
                    else if (i == 2)
                    {
                        mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().SetOnFinished(ItemAniFinished2);
                    }
                    else if (i == 3)
                    {
                        mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().SetOnFinished(ItemAniFinished3);
                    }
                    else if (i == 4)
                    {
                        mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().SetOnFinished(ItemAniFinished4);
                    }
                    mItem[i].mRoot.gameObject.GetComponent<TweenAlpha>().PlayForward();

                    // Clears the slot's flag so that its next finish counts for this line.
                    mIsAniPlayed[i] = false;
                }
                else
                {
                    mItem[i].mRoot.SetActive(false);
                }
            }

            // Makes the UITable lay out again after slots were shown or hidden.
            mRoot.GetComponent<UITable>().repositionNow = true;

            // The first slot's effect starts at once; later slots receive theirs from
            // ItemAniFinished.
            if (mParticleArray[0].mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleArray[0].mInstance);
                mParticleArray[0].UnHandleMatche();
            }
            mParticleArray[0].HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_wuping_jinse").ParticleGO);
        }

        /// <summary>
        /// One first-finish flag per handled slot, reset by Refresh for each filled slot.
        /// </summary>
        bool[] mIsAniPlayed = new bool[5];

        private void ItemAniFinished0()
        {
            if (!mIsAniPlayed[0])
            {
                mIsAniPlayed[0] = true;
                ItemAniFinished();
            }
        }
        private void ItemAniFinished1()
        {
            if (!mIsAniPlayed[1])
            {
                mIsAniPlayed[1] = true;
                ItemAniFinished();
            }
        }
        private void ItemAniFinished2()
        {
            if (!mIsAniPlayed[2])
            {
                mIsAniPlayed[2] = true;
                ItemAniFinished();
            }
        }
        private void ItemAniFinished3()
        {
            if (!mIsAniPlayed[3])
            {
                mIsAniPlayed[3] = true;
                ItemAniFinished();
            }
        }
        private void ItemAniFinished4()
        {
            if (!mIsAniPlayed[4])
            {
                mIsAniPlayed[4] = true;
                ItemAniFinished();
            }
        }
        /// <summary>
        /// Counts one finish, then moves the effect to the next slot by count, not by which slot
        /// finished.
        /// </summary>
        private void ItemAniFinished()
        {
            ++mCurAniIndex;

            if (mCurAniIndex < mCurLineMaxIndex)
            {
                if (mParticleArray[mCurAniIndex].mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleArray[mCurAniIndex].mInstance);
                    mParticleArray[mCurAniIndex].UnHandleMatche();

                }
                mParticleArray[mCurAniIndex].HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_wuping_jinse").ParticleGO);
            }
            else if (mCurShowIndex + 1 == mItemInfo.Length / mItem.Length
                && mItemInfo.Length % mItem.Length == 0
             || (mCurShowIndex + 1) > mItemInfo.Length / mItem.Length)
            {
                if (mShowFinishDelegate != null)
                {
                    // The -1 that IsPlayFinish reads is set here only when a callback was
                    // supplied.
                    mCurLineMaxIndex = -1;
                    mShowFinishDelegate();
                }
            }

            // Looks at the slot whose finish was just counted, at index mCurAniIndex - 1.
            if (mCurAniIndex <= mItem.Length && mItem[mCurAniIndex - 1].mAynItemInfo.mType == AnyItemType.WuJiang)
            {
                WuJiangInfo _info = PlayState.mainPlayer.GetWuJiangDataByIndex(Convert.ToInt32(mItem[mCurAniIndex - 1].mAynItemInfo.mID));
                // A hero counts as new when its config id is in PrizeDialog.mNewHeroid and not yet
                // in GetNewHeroUI.AllGetHeroID. A null _info leaves the flag false, so the second
                // loop only runs when _info is set.
                bool isNewHero = false;
                for (int i = 0; i < PrizeDialog.mNewHeroid.Count; i++)
                {
                    if (_info != null && _info.WuJiangCfg.uId == PrizeDialog.mNewHeroid[i])
                    {
                        isNewHero = true;
                        break;
                    }
                }
                if (isNewHero)
                {
                    for (int i = 0; i < GetNewHeroUI.AllGetHeroID.Count; i++)
                    {
                        if (_info.WuJiangCfg.uId == GetNewHeroUI.AllGetHeroID[i])
                        {
                            isNewHero = false;
                            break;
                        }
                    }
                }
                if (isNewHero)
                {
                    // Disables every slot's fade while the hero popup is open; the popup's close
                    // callback enables them again, so the remaining fades and finish counts
                    // resume.
                    for (int i = 0; i < mRoot.transform.childCount; i++)
                    {
                        mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().enabled = false;
                    }
                    WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(mItem[mCurAniIndex - 1].mAynItemInfo.mID));
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GetNewHeroUI>().Open(cfg, UI2DBase.DepthLevel.Level_1910, delegate()
                    {
                        for (int i = 0; i < mRoot.transform.childCount; i++)
                        {
                            mRoot.transform.FindChild(i.ToString()).gameObject.GetComponent<TweenAlpha>().enabled = true;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// In auto mode only, moves to the next line once the finish count reaches the line's slot
        /// count.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (misAutoChangeLine)
            {
                if (mCurAniIndex >= mCurLineMaxIndex)
                {
                    if (mCurShowIndex < mItemInfo.Length / mItem.Length + (mItemInfo.Length % mItem.Length == 0 ? 0 : 1))
                    {
                        Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// Manual counterpart of Update, driven by the OK button; it does nothing in auto mode or
        /// while the current line is still fading.
        /// </summary>
        public void ChangeLineIfCan()
        {
            if (misAutoChangeLine)
            {
                return;
            }

            if (mCurAniIndex >= mCurLineMaxIndex)
            {
                if (mCurShowIndex < mItemInfo.Length / mItem.Length + (mItemInfo.Length % mItem.Length == 0 ? 0 : 1))
                {
                    Refresh();
                }
            }

        }
        /// <summary>
        /// True after the last line's final finish when a callback was given, or once Refresh has
        /// moved past the last line.
        /// </summary>
        public bool IsPlayFinish()
        {
            return mCurLineMaxIndex == -1;
        }
    }
}
