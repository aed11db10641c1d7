/*
 * Shows a one-off reveal panel for a received item described by the static CurrentInfo, which the
 * caller fills in before calling Open. Open creates the 2D panel and, only for the WuJiang type, a
 * nested WuJiangModule that fills labels and stars from CurrentInfo. The HouRen, TuZhi and other
 * types get the panel with no module. Update must run every frame while the panel is open so the
 * module can create its 3D model. The confirm button calls Finish, which closes the module, posts
 * a finish event, destroys the panel and then runs CurrentInfo's one-shot callback.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Data read by Open, Finish and the module; mType is compared with GSendGoodsType values cast
    /// to int, and only mWuJiangDesc is altered before display.
    /// </summary>
    public class GetSpecialGoodsViewSystemInfo
    {
        public int mType;
        public string mDisPlayName = "";
        public WuJiangPropertyCfg mWuJiangCfg;
        public string mWuJiangModeName = "";
        public int mWuJiangStar = -1;
        public string mWuJiangDingWei = "";
        public string mWuJiangDesc = "";
        public string mWuJiangLiLiang = "";
        public string mWuJiangZhiLi = "";
        public string mWuJiangMinJie = "";
        public bool mWuJiangIsSuiPian = false;
        public int mWuJiangSuiPianCount = 0;
        /// <summary>
        /// Run at most once, by Finish, which clears it before the call.
        /// </summary>
        public GetSpecialGoodsViewSystem.VoidDelegate mHandleFinish;
    }

    public class GetSpecialGoodsViewSystem
    {
        public delegate void VoidDelegate();

        /// <summary>
        /// Per-open state: a new instance is made on every Open and dropped on Close, so no module
        /// carries over between showcases.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public WuJiangModule mWuJiangModule;
        }
        public UIModulesState mState;
        /// <summary>
        /// Static and shared by all instances; Finish reads mType again, so it must still match the
        /// value that Open used.
        /// </summary>
        public static GetSpecialGoodsViewSystemInfo CurrentInfo = new GetSpecialGoodsViewSystemInfo();
        private UI2DBase mUI2DBase;
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private string mUIName = "HuoQuJiangPingZhangShi";

        public GetSpecialGoodsViewSystem()
        {
        }

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                // Non-WuJiang types create no module, so this null check is what keeps Update safe
                // for them.
                if (mNonPersistenLogicMember.mWuJiangModule != null)
                {
                    mNonPersistenLogicMember.mWuJiangModule.Update();
                }
            }
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            // Created before the switch so that Update can dereference it for every type.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            switch (CurrentInfo.mType)
            {
                case (int)GSendGoodsType.WuJiang:
                    {
                        mNonPersistenLogicMember.mWuJiangModule = new WuJiangModule();
                        // Passing Finish makes the module's confirm button end the whole showcase.
                        mNonPersistenLogicMember.mWuJiangModule.Init(mUI2DBase, Finish);
                        mNonPersistenLogicMember.mWuJiangModule.Open(CurrentInfo);
                    }
                    break;
                case (int)GSendGoodsType.HouRen:
                    break;
                case (int)GSendGoodsType.TuZhi:
                    break;
                default:
                    break;
            }

            // Show and the open state are applied after the switch, whatever the type.
            mUI2DBase.Show("");
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Only Finish calls the module's Close; this path just drops the reference.
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// The module must be closed before Close runs, because Close sets mNonPersistenLogicMember
        /// to null.
        /// </summary>
        void Finish()
        {
            switch (CurrentInfo.mType)
            {
                case (int)GSendGoodsType.WuJiang:
                    {
                        mNonPersistenLogicMember.mWuJiangModule.Close();
                        EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_SG_VIEW_WUJIANG_FINISH));
                    }
                    break;
                default:
                    break;
            }

            // State becomes close before the callback runs, so a callback that calls Open again
            // passes the guard and builds a new panel.
            Close();
            if (CurrentInfo.mHandleFinish != null)
            {
                VoidDelegate handle = CurrentInfo.mHandleFinish;
                // Cleared before the call so the next showcase does not reuse a stale callback.
                CurrentInfo.mHandleFinish = null;
                handle();
            }
        }

        /// <summary>
        /// Drives the WuJiang sub-panel inside the shared 2D panel: Init finds the sub-panel and
        /// hooks the confirm button, Open fills it, Update creates the 3D model, and Close hides it
        /// all and releases the model.
        /// </summary>
        class WuJiangModule
        {
            UI2DBase mUI2DBase;
            VoidDelegate mFinishHandle;
            GameObject mUIObject;
            GetSpecialGoodsViewSystemInfo mInfo;
            /// <summary>
            /// Accumulated by Update; with a threshold of 0, the model is created on the first open
            /// frame that has a positive unscaled delta time.
            /// </summary>
            float mDelayViewModel = 0.0f;
            UIModel mWuJiangModel;
            UIModulesState mState;
            /// <summary>
            /// mUIName is looked up under the panel root, and the other paths are looked up under
            /// mUIObject.
            /// </summary>
            string mUIName = "XianShi_5_20/WuJiangMianBan";
            string mOperationPlane = "XianShi_5_20/GongNeng";
            string mWuJiangName = "XianShi_5_20/GongNeng/MingCheng";
            string mStar = "XianShi_5_20/GongNeng/XinJi";
            string mDescribe = "XianShi_5_20/GongNeng/MiaoShu";
            string mConfirmButton = "XianShi_5_20/GongNeng/QueDing";
            string mModle = "XianShi_5_20/3DMoXing";
            string mHeroDingWei = "XianShi_5_20/GongNeng/SpriteHeroIntro/HeroDingWei";
            string mHeroLiLiang = "XianShi_5_20/GongNeng/SpriteHeroIntro/HeroLiLiang";
            string mHeroZhiLi = "XianShi_5_20/GongNeng/SpriteHeroIntro/HeroZhiLi";
            string mHeroMinJie = "XianShi_5_20/GongNeng/SpriteHeroIntro/HeroMinJie";
            string mHeroDesc = "XianShi_5_20/GongNeng/SpriteHeroIntro/HeroDesc";
        
            public void Init(UI2DBase ui2DBase, VoidDelegate finishHandle)
            {
                mUI2DBase = ui2DBase;
                mFinishHandle = finishHandle;
                mUIObject = mUI2DBase.GameObject.transform.FindChild(mUIName).gameObject;
                // BindEvent needs mUIObject, so it has to come after the lookup.
                BindEvent();
                mState = UIModulesState.init;
            }

            public void Open(GetSpecialGoodsViewSystemInfo info)
            {
                mInfo = info;
                Refresh();
                mState = UIModulesState.open;
            }
        
            void BindEvent()
            {
                UIEventListener.Get(mUIObject.transform.FindChild(mConfirmButton).gameObject).onClick += CloseButtonOnClick;
            }

            void Refresh()
            {
                CommonUtils.SetLabelWithShadow(mUIObject, mWuJiangName, "Shadow", mInfo.mDisPlayName);

                // Each star count has its own group named by the count: if GetStarViewCount
                // returns 3, the group "…/XinJi/3" is used and its first three children are set.
                GameObject star = mUIObject.transform.FindChild(mStar + "/" + WuJiangUpStarProperty.GetStarViewCount(mInfo.mWuJiangStar).ToString()).gameObject;
                for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(mInfo.mWuJiangStar); ++i)
                {
                    // GetChild is zero-based while the star index i starts at 1, hence i - 1.
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon(mInfo.mWuJiangStar, i, star.transform.GetChild(i - 1).GetComponent<UISprite>());
                }
                mUIObject.transform.FindChild(mStar + "/" + WuJiangUpStarProperty.GetStarViewCount(mInfo.mWuJiangStar).ToString()).gameObject.SetActive(true);
                string starWord = string.Format(StrTable.getStr(100259), mInfo.mWuJiangStar.ToString());
                // The fragment count is appended only when the item is marked as fragments.
                if (mInfo.mWuJiangIsSuiPian) { starWord += string.Format(StrTable.getStr(100260), mInfo.mWuJiangSuiPianCount.ToString()); }
                CommonUtils.SetLabelWithShadow(mUIObject, mDescribe, "Shadow", starWord);

                CommonUtils.SetLabel(mUIObject, mHeroDingWei, mInfo.mWuJiangDingWei);
                // Turns the two-character sequence backslash-n in the text into real line breaks.
                CommonUtils.SetLabel(mUIObject, mHeroDesc, mInfo.mWuJiangDesc.Replace("\\n", "\n"));
                CommonUtils.SetLabel(mUIObject, mHeroLiLiang, mInfo.mWuJiangLiLiang);
                CommonUtils.SetLabel(mUIObject, mHeroZhiLi, mInfo.mWuJiangZhiLi);
                CommonUtils.SetLabel(mUIObject, mHeroMinJie, mInfo.mWuJiangMinJie);

                mUIObject.SetActive(true);
                // Close sets alpha to 0 and resets this tween, so each showing fades in from the
                // start.
                mUIObject.transform.FindChild(mOperationPlane).gameObject.GetComponent<TweenAlpha>().PlayForward();
            }

            public void Close()
            {
                // The group is recomputed from mInfo, so mWuJiangStar must be unchanged since
                // Refresh for the same group to be hidden.
                mUIObject.transform.FindChild(mStar + "/" + WuJiangUpStarProperty.GetStarViewCount(mInfo.mWuJiangStar).ToString()).gameObject.SetActive(false);
                UIModelManager.GetSingleton().RemoveUIRender(mWuJiangModel);
                mWuJiangModel = null;
                mUIObject.transform.FindChild(mOperationPlane).gameObject.GetComponent<UIWidget>().alpha = 0;
                mUIObject.transform.FindChild(mOperationPlane).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                mUIObject.SetActive(false);

                RoleVoiceManager.GetSingleton().StopWuJiangVoice();
                mState = UIModulesState.close;
            }

            void CloseButtonOnClick(GameObject obj)
            {
                // This is the system's Finish, passed in through Init.
                mFinishHandle();
            }

            public void Update()
            {
                if (UIModulesState.open == mState)
                {
                    // The null check limits creation to one model per open, and later frames skip
                    // this block.
                    if (mWuJiangModel == null)
                    {
                        mDelayViewModel += Time.unscaledDeltaTime;
                        if (mDelayViewModel > 0.0f)
                        {
                            mWuJiangModel = UIModelManager.GetSingleton().CreateUIModel(mInfo.mWuJiangModeName);
                            // The model is rendered into a texture that this UITexture displays.
                            mUIObject.transform.FindChild(mModle).gameObject.GetComponent<UITexture>().mainTexture = mWuJiangModel.renderTexture;
                            mWuJiangModel.PlayAnimation("Come", null);

                            RoleVoiceManager.GetSingleton().PlayWuJiangVoice(mInfo.mWuJiangCfg, RoleVoiceType.Come, null);
                            mWuJiangModel.Update();
                        }
                    }
                }
            }
        }
    }
}
