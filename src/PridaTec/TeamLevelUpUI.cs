/*
 * Shows a level-up popup for the main player. Open builds the 2D UI, fills the unlock area through
 * RefreshShow, lays out and animates the old and new level numbers through AddTween, and records
 * the shown level in NewDaTingMainUISystem. When the arrow's slide finishes, ShowParticle starts
 * the effect and binds the OK button, whose click calls Close. Close destroys the per-showing
 * member and the UI, then posts an EN_DELEGATE_UI_CLOSE event. Init and UnInit cover the
 * persistent members, while Open and Close cover each showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class TeamLevelUpUI : BaseUI
    {
        /// <summary>
        /// Passed to Create2DUI on every Open to create this window.
        /// </summary>
        private string mUIName = "TeamLevelUpUI";

        #region AssetName
        /// <summary>
        /// Paths are relative to the created UI root and are looked up again through CommonUtils on
        /// each access. Tween groups the level labels and arrow, and XianShi holds the two title
        /// and label rows.
        /// </summary>
        private string mBtn_Ok = "Btn_Ok";
        private string mLevelBefore = "Tween/LevelBefore";
        private string mLevelNow = "Tween/LevelNow";
        private string mJianTou = "Tween/JianTou";
        private string mParticle = "Tween/JianTou/Particle";
        private string mXianShi = "XianShi";
        private string mTitle1 = "XianShi/Title1";
        private string mTitle2 = "XianShi/Title2";
        private string mT1Label = "XianShi/Title1/Label";
        private string mT1Labe2 = "XianShi/Title2/Label";
        private string mFengeXian = "FengeXian";
        private string mTween = "Tween";
        #endregion
        /// <summary>
        /// Created on each Open, then destroyed and set to null on Close.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and kept across showings.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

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

        public void Open()
        {
            // A second Open while open returns here, so a second UI is never created over the
            // first.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The UI must exist before RefreshShow, AddTween and the label writes below, because
            // they all resolve paths against mUI2DBase.
            mUI2DBase = Singleton<UIManager>.singleton.Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            
            RefreshShow();
            AddTween();
            // Assumes one level was gained, e.g. at level 12 the labels read "11" and "12".
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelBefore).text = (PlayState.mainPlayer.Attribute.mLevel - 1).ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase,mLevelNow).text = PlayState.mainPlayer.Attribute.mLevel.ToString();

            // This is the TweenPosition added in AddTween, so it finishes after its 0.7 s delay
            // plus 0.5 s duration. Only then does ShowParticle give the OK button its click
            // handler.
            CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mJianTou).AddOnFinished(() =>
            {
                ShowParticle();
            });

            Singleton<UISoundManager>.singleton.PlayUISound("UISounds/UI_StarUp");
            //记录已弹出升级界面的玩家等级
            NewDaTingMainUISystem.IsShowLevelUp = false;
            NewDaTingMainUISystem.mLevelBefore = PlayState.mainPlayer.Attribute.mLevel;
            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Picks one of four layouts, depending on whether a chapter and any daily tasks unlock at
        /// the current level. An empty chapter name means no chapter unlocks. taskList is read
        /// without a null check.
        /// </summary>
        private void RefreshShow()
        {
            string chapterName = Singleton<ChapterConfigManager>.singleton.GetLockNewChapterName((int)PlayState.mainPlayer.Attribute.mLevel);
            List<string> taskList = Singleton<DailyTaskPropertyCfgMgr>.singleton.GetLockNewTask((int)PlayState.mainPlayer.Attribute.mLevel);
            if (chapterName == "")
            {
                // With no chapter, the tasks take the first row under title 101004, and the second
                // row is cleared below.
                if (taskList.Count > 0)
                {

                    CommonUtils.GetGameObject(mUI2DBase, mXianShi).SetActive(true);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle1).text = StrTable.getStr(101004);
                    // Only the first two tasks are shown in this row, e.g. three tasks still go
                    // through format 100841 with taskList[0] and taskList[1].
                    if (taskList.Count > 1)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Label).text = string.Format(StrTable.getStr(100841),taskList[0],taskList[1]);
                    }
                    else
                    { 
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Label).text = string.Format("{0}", taskList[0]);
                    }
                   
                }
                else
                { 
                    //不存在xianshi
                    CommonUtils.GetGameObject(mUI2DBase, mXianShi).SetActive(false);
                }
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Labe2).text = "";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle2).text = "";
                
            }
            else
            {
                // With a chapter, the first row shows its name under title 101005, and the tasks
                // move to the second row.
                CommonUtils.GetGameObject(mUI2DBase, mXianShi).SetActive(true);            
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle1).text = StrTable.getStr(101005);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Label).text = chapterName;

                if (taskList.Count > 0)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle2).text = StrTable.getStr(101004);
                    // The second row lists at most three tasks: 100840 takes three, 100841 takes
                    // two, and a single task is written as is.
                    if (taskList.Count > 2)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Labe2).text = string.Format(StrTable.getStr(100840), taskList[0], taskList[1], taskList[2]);
                    }
                    else if (taskList.Count == 2)
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Labe2).text = string.Format(StrTable.getStr(100841), taskList[0], taskList[1]);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Labe2).text = string.Format("{0}", taskList[0]);
                    }
               
                }
                else 
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mT1Labe2).text = "";
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle2).text = "";        
                }
            }
        }

        /// <summary>
        /// Queries the same chapter and task data again as RefreshShow, so the layout matches the
        /// unlock rows.
        /// </summary>
        private void AddTween()
        {
            string chapterName = Singleton<ChapterConfigManager>.singleton.GetLockNewChapterName((int)PlayState.mainPlayer.Attribute.mLevel);
            List<string> taskList = Singleton<DailyTaskPropertyCfgMgr>.singleton.GetLockNewTask((int)PlayState.mainPlayer.Attribute.mLevel);
           
            // When nothing unlocks, the level group moves down 45 units and the divider is hidden.
            // Otherwise both go back to the origin and the divider is shown.
            if (chapterName == "" && taskList.Count < 1)
            {
                //调整位置
                CommonUtils.GetGameObject(mUI2DBase, mTween).transform.localPosition = new Vector3(0, -45, 0);
                CommonUtils.GetGameObject(mUI2DBase, mFengeXian).SetActive(false);

            }
            else
            {
                //调整位置
                CommonUtils.GetGameObject(mUI2DBase, mTween).transform.localPosition = new Vector3(0, 0, 0);
                CommonUtils.GetGameObject(mUI2DBase, mFengeXian).SetActive(true);
            }
            // Starts all three at zero alpha so they stay hidden until their tween delays pass.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelBefore).alpha = 0f;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelNow).alpha = 0f;
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).alpha = 0f;
            var levelBeforeObj = CommonUtils.GetGameObject(mUI2DBase,mLevelBefore);
            levelBeforeObj.AddComponent<TweenAlpha>();
            var tweenAlpha = levelBeforeObj.GetComponent<TweenAlpha>();
            tweenAlpha.from = 0f;
            tweenAlpha.to = 1f;
            tweenAlpha.style = UITweener.Style.Once;
            tweenAlpha.duration = 0.3f;
            // Timeline: LevelBefore fades in from 0.3 to 0.6 s, and LevelNow and the arrow fade
            // and slide from 0.7 to 1.2 s.
            tweenAlpha.delay = 0.3f;
            // A straight linear curve from (0,0) to (1,1). keyFrames is shared by the three alpha
            // tweens, and keyFrames1 by the two position tweens.
            Keyframe[] keyFrames = new Keyframe[2];
            Keyframe keyFrame = new Keyframe(0, 0);
            keyFrames[0] = keyFrame;
            Keyframe keyFrame1 = new Keyframe(1, 1);
            keyFrames[1] = keyFrame1;
            tweenAlpha.animationCurve = new AnimationCurve(keyFrames);
            var levelNowObj = CommonUtils.GetGameObject(mUI2DBase,mLevelNow);
            levelNowObj.AddComponent<TweenAlpha>();
            var tweenAlpha2 = levelNowObj.GetComponent<TweenAlpha>();
            tweenAlpha2.from = 0f;
            tweenAlpha2.to = 1f;
            tweenAlpha2.style = UITweener.Style.Once;
            tweenAlpha2.duration = 0.5f;
            tweenAlpha2.delay = 0.7f;
            tweenAlpha2.animationCurve = new AnimationCurve(keyFrames);
            levelNowObj.AddComponent<TweenPosition>();
            var tweenPos = levelNowObj.GetComponent<TweenPosition>();
            // LevelNow slides 50 units right, from x 76 to 126, at fixed y 32.
            tweenPos.from = new Vector3(76, 32, 0);
            tweenPos.to = new Vector3(126, 32, 0);
            tweenPos.style = UITweener.Style.Once;
            tweenPos.duration = 0.5f;
            tweenPos.delay = 0.7f;
            Keyframe[] keyFrames1 = new Keyframe[2];
            Keyframe keyFrame2 = new Keyframe(0, 0);
            keyFrames1[0] = keyFrame2;
            Keyframe keyFrame3 = new Keyframe(1, 1);
            keyFrames1[1] = keyFrame3;
            tweenPos.animationCurve = new AnimationCurve(keyFrames1);
            var arrowObj = CommonUtils.GetGameObject(mUI2DBase,mJianTou);
            arrowObj.AddComponent<TweenAlpha>();
            var tweenAlpha3 = arrowObj.GetComponent<TweenAlpha>();
            tweenAlpha3.from = 0f;
            tweenAlpha3.to = 1f;
            tweenAlpha3.style = UITweener.Style.Once;
            tweenAlpha3.duration = 0.5f;
            tweenAlpha3.delay = 0.7f;
            tweenAlpha3.animationCurve = new AnimationCurve(keyFrames);
            arrowObj.AddComponent<TweenPosition>();
            var tweenPos2 = arrowObj.GetComponent<TweenPosition>();
            // The arrow slides 52 units right, from x -51 to 1. Its finish triggers the callback
            // set in Open.
            tweenPos2.from = new Vector3(-51, 35, 0);
            tweenPos2.to = new Vector3(1, 35, 0);
            tweenPos2.style = UITweener.Style.Once;
            tweenPos2.duration = 0.5f;
            tweenPos2.delay = 0.7f;
            tweenPos2.animationCurve = new AnimationCurve(keyFrames1);
        }

        private void ShowParticle()
        {
            // Binds the OK button's click to mBtn_OkOnClick through UIButtonDelayMgr, then starts
            // the particle under the arrow.
            Singleton<UIButtonDelayMgr>.singleton.Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBtn_Ok).gameObject, 9, mBtn_OkOnClick);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle).HandleCreate();
        }

        private void mBtn_OkOnClick(GameObject go)
        {
            Close();
        }

        public override void Close()
        {
            // Acts only while open, so repeated Close calls do nothing.
            if (mState == UIModulesState.open)
            {
                //反注册事件
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.singleton.Destory2DUI(mUI2DBase);
                // Cleared after destruction so no later call reaches the destroyed UI.
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
                // Tells listeners that a ConditionPrompt-type delegated UI has closed. This
                // happens after the state is already close.
                Event evt = Singleton<EventManager>.singleton.CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                evt.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                Singleton<EventManager>.singleton.PostEvent(evt);
            }
        }

        /// <summary>
        /// Every event is answered with false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Per-showing member. Its Destory is called from Close before the reference is dropped.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }
    }
}
