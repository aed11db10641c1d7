/*
 * Shows a showcase window for one configured model, opened when an EN_MODELZHANSHI event arrives
 * carrying an ID. Open may pause a playing movie timeline, creates the window on the movie UI
 * layer, and starts the StarAnimation coroutine. That coroutine works in three stages: it widens
 * the backdrop, spawns the model and an effect while fading in the info nodes, then types out the
 * texts. Update steps the model's disabled Animator with unscaled time. Close, reached through the
 * close button, restores the pause, stops the coroutine and destroys the window, with
 * mNonPersistenLogicMember carrying the per-open state between the two.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace PridaTec
{
    public class ModeZhanShiUI : BaseUI
    {
        /// <summary>
        /// State for one open window, including the coroutine handle and the saved pause flag.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public int mID;
            public Coroutine mStarAnimation;
            /// <summary>
            /// Timeline pause value saved in Open when a movie is playing, and written back in
            /// Close.
            /// </summary>
            public bool mOldPauseTimeLine;

            /// <summary>
            /// Set in stage two of StarAnimation; Update skips the animation step while it is still
            /// null.
            /// </summary>
            public NGUIParticle model;

            /// <summary>
            /// Stops the coroutine on the same host that started it, chosen again by mIsEditor, so
            /// the flag must not change between Open and Close.
            /// </summary>
            public void Destory()
            {
                if (mStarAnimation != null)
                {
                    if (MovieManager.mIsEditor)
                    {
                        Singleton<MovieCommonManager>.GetSingleton().mMovieCommonHelper.StopCoroutine(mStarAnimation);
                    }
                    else
                    {
                        GameManager.GetSingleton().StopCoroutine(mStarAnimation);
                    }
                    mStarAnimation = null;
                }
            }

        }

        private class PersistenLogicMember
        {
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;

        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;


        #region define data

        /// <summary>
        /// Prefab name for Create2DUI_Movie; the paths below are children of that window.
        /// </summary>
        private string mUIName = "ModelZhanShi";

        private string mBack = "Back";

        private string mClose = "Back/Node/Close";
        private string mDingWeiNode = "Back/Node/DingWei";

        private string mGoneLueNode = "Back/Node/GongLue";

        private string mJianJieNode = "Back/Node/JianJie";

        private string mBiShaNode = "Back/Node/BiSha";
        private string mName = "Back/Node/Name";
        private string mDingWeiLable = "Back/Node/DingWei/DingWeiLabel";
        private string mDingWeiSprite = "Back/Node/DingWei/DingWeiSprite";

        private string mGoneLueLable = "Back/Node/GongLue/GoneLueLable";
        private string mJianJieLable = "Back/Node/JianJie/JianJieLable";
        private string mBiShaNameShuLable = "Back/Node/BiSha/BiShaNameShuLable";
        private string mBiShaMiaoShuLable = "Back/Node/BiSha/BiShaMiaoShuLable";
        private string mBiShaSprite = "Back/Node/BiSha/BiShaSprite";
        private string mParticle = "Back/Node/Particle";

        private string mModel = "Back/Node/Model";

        #endregion

        #region regist event
        void RegistNonPersistenEvent()
        {
            
        }

        void UnRegistNonPersistenEvent()
        {
            
        }

        /// <summary>
        /// Registered for the module's lifetime, from Init to UnInit, so the event can open the
        /// window at any time.
        /// </summary>
        void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MODELZHANSHI);
        }

        void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MODELZHANSHI);
        }

        #endregion


        #region extern function
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        #endregion

        #region intern function
        /// <summary>
        /// Ignored while already open; RegistUpdate lets Update drive the model once StarAnimation
        /// creates it.
        /// </summary>
        public void Open(int id)
        {
            if (mState == UIModulesState.open) return;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mID = id;
            // During a playing movie, the current pause value is kept and the timeline is paused
            // for as long as the window is up.
            if(MovieManager.mIsPlaing)
            {
                mNonPersistenLogicMember.mOldPauseTimeLine = Singleton<MovieScriptManager>.GetSingleton().mPauseTimeLine;
                Singleton<MovieScriptManager>.GetSingleton().mPauseTimeLine = true;
            }
            // Outside both editor and movie playback, movie UI mode is opened here and closed
            // again in Close under the same test.
            if(!MovieManager.mIsEditor&& !MovieManager.mIsPlaing)
            {
                Singleton<UIManager>.GetSingleton().OpenMovie();
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie(mUIName,
                UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            RegistUpdate();
            
            RegistNonPersistenEvent();
            // The editor uses the movie helper as coroutine host and the game uses GameManager;
            // Destory stops the coroutine on the matching host.
            if(MovieManager.mIsEditor)
            {
                mNonPersistenLogicMember.mStarAnimation =
                    Singleton<MovieCommonManager>.GetSingleton().mMovieCommonHelper.StartCoroutine(StarAnimation());
            }
            else
            {
                mNonPersistenLogicMember.mStarAnimation =
                    GameManager.GetSingleton().StartCoroutine(StarAnimation());
            }
         
            OpenPost();
        }

        /// <summary>
        /// Each step mirrors Open: update registration, movie mode, timeline pause with an
        /// EN_MODELZHANSHI_CLOSE event, then the coroutine stop and window teardown. These rely on
        /// the flags having the same values as when Open ran.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                if(!MovieManager.mIsEditor && !MovieManager.mIsPlaing)
                {
                    Singleton<UIManager>.GetSingleton().CloseMovie();
                }
                UnRegistNonPersistenEvent();
                if(MovieManager.mIsPlaing)
                {
                    // Writes back the saved value rather than false, so a timeline already paused
                    // before Open stays paused.
                    Singleton<MovieScriptManager>.GetSingleton().mPauseTimeLine = mNonPersistenLogicMember.mOldPauseTimeLine;
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MODELZHANSHI_CLOSE);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }

        }

        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_MODELZHANSHI:
                    {
                        // The ID parameter goes through Convert.ToInt32, so a non-numeric string
                        // throws before Open runs.
                        int id = System.Convert.ToInt32(evt.GetParam("ID"));
                        Open(id);
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// The Animator is disabled in StarAnimation, so it advances only through this call, by
        /// Time.unscaledDeltaTime, which keeps it moving regardless of Time.timeScale.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if(mState!= UIModulesState.open)
                return;
            if (null != mNonPersistenLogicMember.model)
            {
                mNonPersistenLogicMember.model.mInstance.GetComponentInChildren<Animator>().Update(Time.unscaledDeltaTime);
            }
        }

        #endregion

        #region 逻辑
        /// <summary>
        /// Bound only in stage two of StarAnimation, and guarded so a click after closing does
        /// nothing.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            Close();
        }
        /// <summary>
        /// Each stage checks mState again because Close can run during a wait; Close also stops the
        /// coroutine through Destory.
        /// </summary>
        IEnumerator StarAnimation()
        {
            ModelZhanShiData mCfg = Singleton<ModelZhanShiDataMgr>.GetSingleton().GetModelZhanShiData(mNonPersistenLogicMember.mID);
            SkillPropertyCfg mSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mCfg.mBiShaSkillID);
            // A missing skill logs an error and ends the coroutine after one frame, leaving the
            // window open with none of the stages run.
            if (mSkill == null)
            {
                Debug.LogError(string.Format("必杀技ID:{0},找不到。",mCfg.mBiShaSkillID));
                yield return null;
                yield break;
            }
            
            if (mState == UIModulesState.open)
            {
                // Stage one widens Back from 118 to 938 over 0.5 s; the following realtime wait
                // matches the tween length.
                var back = CommonUtils.GetGameObject(mUI2DBase, mBack).AddComponent<TweenWidth>();
                back.from = 118;
                back.to = 938;
                back.style = UITweener.Style.Once;
                back.duration = 0.5f;
                back.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(0.1220219f, 0.2903193f, 0, 0),
                   new Keyframe(0.3043468f, 0.306681f, 0.3087557f, 0.3087557f),
                   new Keyframe(1f, 1f, 0, 0));
                yield return new WaitForSecondsRealtime(0.5f);
            }

            if (mState == UIModulesState.open)
            {
                var particle = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle);
                particle.HandleCreate("eff_ui_hx_jiesuoxitong");
                particle.mInstance.transform.localScale = new Vector3(386.0809f, 386.0809f, 386.0809f);
                // The model prefab is named by mCfg.mResName and scaled by a fixed factor times
                // mCfg.mScale (e.g. mScale 2 gives 186.0824 on each axis), then turned 180° about
                // Y and moved by mPosOffset.
                mNonPersistenLogicMember.model = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mModel);
                mNonPersistenLogicMember.model.HandleCreate(mCfg.mResName);
                mNonPersistenLogicMember.model.mInstance.transform.localScale = new Vector3(93.0412f * mCfg.mScale, 93.0412f * mCfg.mScale, 93.0412f * mCfg.mScale);
                mNonPersistenLogicMember.model.mInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);
                mNonPersistenLogicMember.model.mInstance.transform.localPosition += mCfg.mPosOffset;
                // Disabling the Animator hands stepping over to Update; the single manual step
                // here poses the model before the first Update.
                mNonPersistenLogicMember.model.GetComponentInChildren<Animator>().enabled = false;
                mNonPersistenLogicMember.model.GetComponentInChildren<Animator>().Update(Time.unscaledDeltaTime);
                // Each info node fades from alpha 0 to 1 over 0.5 s with the same two-key curve.
                var tween = CommonUtils.GetGameObject(mUI2DBase, mDingWeiNode).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                tween = CommonUtils.GetGameObject(mUI2DBase, mGoneLueNode).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                tween = CommonUtils.GetGameObject(mUI2DBase, mJianJieNode).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                tween = CommonUtils.GetGameObject(mUI2DBase, mBiShaNode).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBiShaSprite),
                    mSkill.uIconAtlasName, mSkill.uIconSpriteName, UIAssetDelayCommandMgr.Priority.Middle, null);
                tween = CommonUtils.GetGameObject(mUI2DBase, mClose).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                // The close button is bound only here, so it can't close the window before stage
                // two runs.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, tween.gameObject, UIButtonDelayMgr.MouseType.MT_CLICK, CloseOnClick);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mName).text = mCfg.mName;
                tween = CommonUtils.GetGameObject(mUI2DBase, mName).AddComponent<TweenAlpha>();
                tween.from = 0;
                tween.to = 1;
                tween.style = UITweener.Style.Once;
                tween.duration = 0.5f;
                tween.animationCurve = new AnimationCurve(
                   new Keyframe(0f, 0, 2f, 2f),
                   new Keyframe(1f, 1f, 0, 0));
                // Stage three starts 0.25 s later, while the fades are still running.
                yield return new WaitForSecondsRealtime(0.25f);
            }

            if (mState == UIModulesState.open)
            {
                var lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mDingWeiLable);
                lable.text = mCfg.mDingWei;
                // Adding a TypewriterEffect and resetting it reveals each label's text from the
                // start.
                lable.gameObject.AddComponent<TypewriterEffect>().ResetToBeginning();
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mDingWeiSprite).spriteName = mCfg.mDingWeiSprite;

                lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoneLueLable);
                lable.text = mCfg.mGongLue;
                lable.gameObject.AddComponent<TypewriterEffect>().ResetToBeginning();

                lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mJianJieLable);
                lable.text = mCfg.mJianJie;
                lable.gameObject.AddComponent<TypewriterEffect>().ResetToBeginning();

                lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mBiShaNameShuLable);
                lable.text = mSkill.GetSkillName();
                lable.gameObject.AddComponent<TypewriterEffect>().ResetToBeginning();

                lable = CommonUtils.GetComponent<UILabel>(mUI2DBase, mBiShaMiaoShuLable);
                // tempStr gets one dot plus four per character of the skill name, e.g. a
                // 3-character name gives 13 dots; it sits in its own markup block ahead of
                // strSkillDesc.
                string tempStr = ".";
                for (int i = 0; i < mSkill.GetSkillName().Length; i++)
                {
                    tempStr += "....";
                }
                lable.text =string.Format("[00000000]{0}[-]{1}",tempStr,mSkill.strSkillDesc);
                lable.gameObject.AddComponent<TypewriterEffect>().ResetToBeginning();
            }
        }
        #endregion
    }
}
