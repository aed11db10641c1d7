/*
 * Shows reward popups. Open only queues the prizes as a DelegatePrizeDialogUI with
 * DelegateOpenUIMgr, and OpenImplement does the building. OpenImplement turns each prize into a
 * pooled AnyItemInfo and hands the items to an ItemListSubUI that animates them line by line,
 * starting a looping effect when the list finishes. The OK button either advances the list or,
 * once it has finished, runs the confirm callback and closes. Close releases the effect and the
 * list, clears mNewHeroid and posts EN_DELEGATE_UI_CLOSE.
 */
using System;
using System.Collections.Generic;
using static PridaTec.RewardLibrary;
using UnityEngine;

namespace PridaTec
{
    public class PrizeDialog : BaseUI
    {

        /// <summary>
        /// Hero config ids that ItemListSubUI checks to decide whether a won WuJiang opens
        /// GetNewHeroUI; the list is static and is cleared whenever an open dialog closes.
        /// </summary>
        public static List<uint> mNewHeroid = new List<uint>();

        /// <summary>
        /// Prize entry whose mType, mID and mNum are passed to AnyItemInfo.FillData.
        /// </summary>
        public class PrizeItemInfo
        {
            public AnyItemType mType;
            public string mID;
            public int mNum;
        }


        public delegate void ConfirmDelegate();

        /// <summary>
        /// Holds the item list only while the dialog is open; Close destroys and drops it.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public ItemListSubUI mItemList;
            public void Destroy()
            {
                mItemList.Destory();
            }
        }
        private string mUIName = "PrizeDialog";

        public NonPersistenLogicMember mNonPersistenLogicMember;

        private string mContentRoot = "XianShi/Table";
        private string mOK = "XianShi/OK";
        private string mEffect = "XianShi/Effect";
        private string mTitle = "XianShi/Title";
        private string mTiShi = "XianShi/TiShi";

        private NGUIParticle mParticle;

        private ConfirmDelegate mConfirmDelegate;
        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Hides the dialog by scaling it to zero instead of deactivating it, so it keeps its state
        /// and its registered Update. The call is ignored unless the dialog is open.
        /// </summary>
        public void Hide(bool isHide)
        {
            if (mState == UIModulesState.open)
            {
                if (isHide)
                {
                    mUI2DBase.GameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    mUI2DBase.GameObject.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Only queues the dialog; nothing is built until OpenImplement runs.
        /// </summary>
        public void Open(List<PrizeItemInfo> prizes, ConfirmDelegate confirmDelegate = null, bool isAutoChangeLine = false, bool isVictory = false, string tishi = "")
        {
            DelegatePrizeDialogUI _ui = new DelegatePrizeDialogUI(prizes, confirmDelegate, isAutoChangeLine, isVictory, tishi);
            Singleton<DelegateOpenUIMgr>.GetSingleton().Open(_ui);
        }
        public void Open(List<RewardInfo> prizes, ConfirmDelegate confirmDelegate = null, bool isAutoChangeLine = false, bool isVictory = false, string tishi = "")
        {
            DelegatePrizeDialogUI _ui = new DelegatePrizeDialogUI(prizes, confirmDelegate, isAutoChangeLine, isVictory, tishi);

            Singleton<DelegateOpenUIMgr>.GetSingleton().Open(_ui);
        }

        public void OpenImplement(List<PrizeDialog.PrizeItemInfo> prizes, ConfirmDelegate confirmDelegate = null, bool isAutoChangeLine = false, bool isVictory = false, string tishi = "")
        {
            // An open dialog ignores further prizes, and the new confirm callback is not stored
            // either.
            if (mState == UIModulesState.open)
            {
                return;
            }

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007");

            mConfirmDelegate = confirmDelegate;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOK).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickOk });
            if (isVictory)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTitle), "shenglitu", null, 2);
            }

            // The tip label is touched only for non-empty text; otherwise it keeps its prefab
            // state.
            if (tishi != "")
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiShi).text = tishi;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiShi).gameObject.SetActive(true);
            }

            // Each prize gets its own pooled AnyItemInfo. ItemListSubUI takes ownership of these
            // and deletes them in its Destory.
            AnyItemInfo[] anyItemInfoArray = new AnyItemInfo[prizes.Count];

            for (int i = 0; i < prizes.Count; ++i)
            {
                AnyItemInfo itemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                PrizeItemInfo prizeItemInfo = prizes[i];
                itemInfo.FillData(prizeItemInfo.mType, prizeItemInfo.mID, prizeItemInfo.mNum);
                anyItemInfoArray[i] = itemInfo;

            }

            mParticle = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The finish callback swaps any attached effect for the looping reward effect. Because
            // this callback is never null, the list can reach its finished state and OK can close
            // the dialog.
            mNonPersistenLogicMember.mItemList = new ItemListSubUI(this, mUI2DBase.GameObject.transform.FindChild(mContentRoot).gameObject,
                anyItemInfoArray, delegate()
                {
                    if (mParticle.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance);
                        mParticle.UnHandleMatche();
                    }
                    mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_huodewuping_loop_tongyong").ParticleGO);
                }, isAutoChangeLine);

            mUI2DBase.Show();

            mState = UIModulesState.open;
            RegistUpdate();


            OpenPost();
        }

        /// <summary>
        /// Same steps as the PrizeItemInfo overload, but mType, mID and mNum are read from
        /// RewardInfo.
        /// </summary>
        public void OpenImplement(List<RewardInfo> prizes, ConfirmDelegate confirmDelegate = null, bool isAutoChangeLine = false, bool isVictory = false, string tishi = "")
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007");

            mConfirmDelegate = confirmDelegate;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mOK).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickOk });
            if (isVictory)
            {
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mTitle), "shenglitu", null, 2);
            }

            if (tishi != "")
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiShi).text = tishi;
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTiShi).gameObject.SetActive(true);
            }

            AnyItemInfo[] anyItemInfoArray = new AnyItemInfo[prizes.Count];

            for (int i = 0; i < prizes.Count; ++i)
            {
                AnyItemInfo itemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                RewardInfo prizeItemInfo = prizes[i];
                itemInfo.FillData(prizeItemInfo.mType, prizeItemInfo.mID, prizeItemInfo.mNum);
                anyItemInfoArray[i] = itemInfo;

            }

            mParticle = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mItemList = new ItemListSubUI(this, mUI2DBase.GameObject.transform.FindChild(mContentRoot).gameObject,
                anyItemInfoArray, delegate()
                {
                    if (mParticle.mInstance != null)
                    {
                        Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance);
                        mParticle.UnHandleMatche();
                    }
                    mParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_huodewuping_loop_tongyong").ParticleGO);
                }, isAutoChangeLine);

            mUI2DBase.Show();

            mState = UIModulesState.open;
            RegistUpdate();

            OpenPost();
        }
 
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Returns the dialog's own effect to the pool; the list returns its slot effects
                // in its Destory.
                if (mParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticle.mInstance);
                    mParticle.UnHandleMatche();
                }

                if (mNonPersistenLogicMember != null)
                {
                    mNonPersistenLogicMember.Destroy();
                    mNonPersistenLogicMember = null;
                }
                // Cleared so the next dialog starts with no pending new heroes.
                mNewHeroid.Clear();
                UnRegistUpdate();

                mParticle = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                Event closeEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                closeEvent.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                Singleton<EventManager>.GetSingleton().PostEvent(closeEvent);
                ClosePost("");
            }
        }

        private void OnClickOk(GameObject go)
        {
            // Until the list finishes, OK asks it to change line, which does nothing in auto mode
            // or while a line is still fading. Once the list has finished, the confirm callback
            // runs before Close.
            if (mNonPersistenLogicMember.mItemList.IsPlayFinish())
            {
                if (mConfirmDelegate != null)
                {
                    mConfirmDelegate();
                }
                Close();
            }
            else
            {
                mNonPersistenLogicMember.mItemList.ChangeLineIfCan();
            }
        }


        public override void Update(float deltaTime)
        {
            // Drives automatic line changes; runs between RegistUpdate in OpenImplement and
            // UnRegistUpdate in Close.
            mNonPersistenLogicMember.mItemList.Update(deltaTime);
        }
    }
}
