/*
 * Shows the level-up popup, with the old and new level, when the main player levels up. OnEvent
 * handles EN_MAINPLAYER_LEVELUP. Inside the listed FB region types, while NewZhangJieUI is not
 * open, it stores the previous level in a persistent hook; otherwise it hands a
 * DelegateNewLevelUpUI to DelegateOpenUIMgr. A later NewZhangJie or NewDaTing open event releases
 * the hook in the same way. Open builds the LevelUp prefab and AddTween animates it. The arrow's
 * tween ends in ShowParticle, which binds the OK button to Close. Close tears down the per-open
 * state and posts EN_DELEGATE_UI_CLOSE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PublicEnum;

namespace PridaTec
{
    public class NewLevelUpUI : BaseUI
    {
        #region 逻辑相关联
        /// <summary>
        /// Per-open state. Destory stops the coroutines through the same GameManager that holds
        /// them, so they cannot keep running after Close.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// The level before the rise, written into the LevelBefore label by AddTween.
            /// </summary>
            public int mLastLevel = 0;

            /// <summary>
            /// OpenFunAnimation reads these by index 0 to 2, one item per valid condition.
            /// </summary>
            public List<GameObject> mOpenFunItems = new List<GameObject>();
            public Coroutine mLevelUpAnimation = null;
            public Coroutine mOpenFunAnimation = null;
            public void Destory()
            {
                if (null != mLevelUpAnimation)
                {
                    GameManager.GetSingleton().StopCoroutine(mLevelUpAnimation);
                    mLevelUpAnimation = null;
                }
                if (null != mOpenFunAnimation)
                {
                    GameManager.GetSingleton().StopCoroutine(mOpenFunAnimation);
                    mOpenFunAnimation = null;
                }
            }
        }

        /// <summary>
        /// Kept from Init to UnInit; it carries a level-up that was deferred while inside an
        /// FB-type region.
        /// </summary>
        private class PersistenLogicMember
        {
            /// <summary>
            /// True while a deferred popup waits for a NewZhangJie or NewDaTing open event.
            /// </summary>
            public bool mHook = false;

            /// <summary>
            /// Overwritten by each deferred level-up. Going from 10 to 11 and then from 11 to 12
            /// leaves 11, so the popup later shows 11 against the current level.
            /// </summary>
            public uint mLastLevel = 0;
        }

        /// <summary>
        /// Chooses between the two prefab names in Open, which currently always picks LevelUp.
        /// </summary>
        private enum FunType
        {
            LevelUp = 0,
            FunOpen = 1,
        }

        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver;

        #endregion

        #region 成员
        private string mUINameLevelUp = "NewLevelUp";//等级提升
        private string mUINameWithFun = "NewGameFunOpenUI";//功能开启
        private string mLevelUpKillEvent = "KillEvent";
        private string mLevelUpParticle = "Particle";
        private string mWithFunBtn = "Btn";
        private string mWithFunItem = "Item";
        private string mWhitFunItemIcon = "Icon";
        private string mWhitFunItemEffect = "Effect";
        private string mWhitFunItemLabel = "Label";
        private string mBtn_Ok = "Btn_Ok";
        /// <summary>
        /// Child paths below are looked up relative to the created UI root by the CommonUtils calls
        /// in AddTween and ShowParticle.
        /// </summary>
        private string mLevelBefore = "Tween/LevelBefore";
        private string mLevelNow = "Tween/LevelNow";
        private string mJianTou = "Tween/JianTou";
        private string mParticle = "Tween/JianTou/Particle";
        #endregion

        #region 事件注册

        private void RegistNonPersistenEvent()
        { }

        private void UnRegistNonPersistenEvent()
        {
        }

        /// <summary>
        /// The level-up event triggers the popup; the two open events release one that was
        /// deferred.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_NEWDATING_OPEN);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_NEWZHANGJIE_OPEN);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_NEWDATING_OPEN);
        }

        #endregion

        #region public 接口

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // The receiver must exist before RegistPersistenEvent, which dereferences it.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            // Unregisters before dropping the receiver; an open popup is not closed here.
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// lastLevel is the level shown as "before"; the current level is read from PlayState when
        /// the labels are set.
        /// </summary>
        public void Open(int lastLevel)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mLastLevel = lastLevel;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayUI>().Handle();

            // type is fixed to LevelUp, so the ternary always gives mUINameLevelUp and AddTween
            // always runs.
            FunType type = FunType.LevelUp;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(type == FunType.LevelUp ? mUINameLevelUp : mUINameWithFun, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            if (type == FunType.LevelUp)
            {
                // Must follow Create2DUI and the mLastLevel assignment, since AddTween looks up
                // children of mUI2DBase and writes mLastLevel into a label.
                AddTween();
            }
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // Makes the level just shown the new baseline in NewDaTingMainUISystem and clears its
            // IsShowLevelUp flag.
            NewDaTingMainUISystem.IsShowLevelUp = false;
            NewDaTingMainUISystem.mLevelBefore = PlayState.mainPlayer.Attribute.mLevel;

            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                UnRegistNonPersistenEvent();
                // Coroutines are stopped before the UI they touch is destroyed.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost("");
                // Posted only when an open popup actually closes, with Type ConditionPrompt.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                evt.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }
        #endregion

        #region 事件处理

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        ERegionType t = Region.getRegionType(PlayState.regionResId);
                        // In these region types the popup is deferred unless NewZhangJieUI is
                        // open. The break inside leaves the switch and skips the immediate open
                        // below.
                        if (t == ERegionType.ERT_FB ||
                            t == ERegionType.ERT_FB_2 ||
                            t == ERegionType.ERT_FB_3 ||
                            t == ERegionType.ERT_FB_4 ||
                            t == ERegionType.ERT_FB_4 ||
                            t == ERegionType.ERT_FB_5 ||
                            t == ERegionType.ERT_FB_6)
                        {
                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().mState != UIModulesState.open)
                            {
                                mPersistenLogicMember.mHook = true;
                                // Pre carries the previous level, for example 14 when the player
                                // reaches 15.
                                mPersistenLogicMember.mLastLevel = Convert.ToUInt32(evt.GetParam("Pre"));
                                break;
                            }
                        }

                        // Outside those regions, or while NewZhangJieUI is open, opening is handed
                        // to DelegateOpenUIMgr rather than calling Open directly.
                        DelegateNewLevelUpUI dele = new DelegateNewLevelUpUI(Convert.ToUInt32(evt.GetParam("Pre")));
                        Singleton<DelegateOpenUIMgr>.GetSingleton().Open(dele);
                        break;
                    }

                case EEventName.EN_UI_NEWZHANGJIE_OPEN:
                case EEventName.EN_UI_NEWDATING_OPEN:
                    if (mPersistenLogicMember.mHook == true)
                    {
                        // The hook is cleared before opening, so a later open event does not show
                        // the same popup twice.
                        mPersistenLogicMember.mHook = false;
                        DelegateNewLevelUpUI dele = new DelegateNewLevelUpUI(mPersistenLogicMember.mLastLevel);
                        Singleton<DelegateOpenUIMgr>.GetSingleton().Open(dele);
                    }
                    // This runs on every NewZhangJie or NewDaTing open event, whether or not a
                    // popup was pending.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OpenGamePlayUI>().Handle();
                    break;
            }
            return false;

        }

        public override void Update(float deltaTime)
        {

        }

        #endregion

        #region 动效管理

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Waits 0.15 s of real time, which Time.timeScale does not affect. mState is checked again
        /// because Close may have run during the wait; if still open, it plays the particle and
        /// sound and makes the KillEvent child close the popup.
        /// </summary>
        private System.Collections.IEnumerator LevelUpAnimation()
        {
            yield return new WaitForSecondsRealtime(0.15f);

            if (mState == UIModulesState.open)
            {
                mUI2DBase.GameObject.transform.FindChild(mLevelUpParticle).gameObject.GetComponent<NGUIParticle>().HandleCreate(null);
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_046", UISoundManager.UISoundType._force);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLevelUpKillEvent).gameObject,
                    0, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            }
        }

        /// <summary>
        /// Reveals up to three function items, waiting 1 s between items and 0.5 s after the last.
        /// With two conditions: item 0, 1 s, item 1, 0.5 s, then the button. An empty list throws
        /// at validCondition[0], and conditions past the third are not shown.
        /// </summary>
        private System.Collections.IEnumerator OpenFunAnimation(List<OpeningCondition> validCondition)
        {
            // Yields one frame before the first item appears.
            yield return null;

            if (mState == UIModulesState.open)
            {
                SetFunItem(validCondition[0], mNonPersistenLogicMember.mOpenFunItems[0]);
                yield return new WaitForSecondsRealtime(validCondition.Count == 1 ? 0.5f : 1f);
            }
            // Every step checks mState again, because Close can run during any wait.
            if (mState == UIModulesState.open && validCondition.Count > 1)
            {
                SetFunItem(validCondition[1], mNonPersistenLogicMember.mOpenFunItems[1]);
                yield return new WaitForSecondsRealtime(validCondition.Count == 2 ? 0.5f : 1f);
            }
            if (mState == UIModulesState.open && validCondition.Count > 2)
            {
                SetFunItem(validCondition[2], mNonPersistenLogicMember.mOpenFunItems[2]);
                yield return new WaitForSecondsRealtime(0.5f);
            }

            if (mState == UIModulesState.open)
            {
                // The button fades in over 1 s, but it becomes clickable after only 0.5 s, partway
                // through the fade.
                TweenAlpha alpha = CommonUtils.GetGameObject(mUI2DBase, mWithFunBtn).AddComponent<TweenAlpha>();
                alpha.from = 0;
                alpha.to = 1;
                alpha.style = UITweener.Style.Once;
                alpha.duration = 1f;
                alpha.animationCurve = new AnimationCurve(
                    new Keyframe(0, 0, 0, 1),
                    new Keyframe(1, 1, 1, 0));
                yield return new WaitForSecondsRealtime(0.5f);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWithFunBtn).gameObject,
                    0, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            }
        }

        /// <summary>
        /// Fills one item: activates it, plays its effect and moves the effect's first child to the
        /// effect's origin, sets the name label, requests the icon texture through the delayed
        /// asset loader and plays a sound.
        /// </summary>
        private void SetFunItem(OpeningCondition oc, GameObject item)
        {
            item.SetActive(true);
            NGUIParticle np = item.transform.FindChild(mWhitFunItemEffect).gameObject.GetComponent<NGUIParticle>();
            np.HandleCreate(null);
            np.transform.GetChild(0).localPosition = Vector3.zero;
            item.transform.FindChild(mWhitFunItemLabel).gameObject.GetComponent<UILabel>().text = oc.name;
            UITexture ut = item.transform.FindChild(mWhitFunItemIcon).gameObject.GetComponent<UITexture>();
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, ut, oc.logTex, null, 2, null);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_008", UISoundManager.UISoundType._force);
        }

        /// <summary>
        /// Hides both labels and the arrow, then fades them in on a timeline. The before label
        /// shows from 0.3 to 0.6 s; the now label and the arrow fade and slide right from 0.7 to
        /// 1.2 s.
        /// </summary>
        private void AddTween()
        {
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelBefore).alpha = 0f;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelNow).alpha = 0f;
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).alpha = 0f;

            GameObject tBefor = CommonUtils.GetGameObject(mUI2DBase, mLevelBefore);
            tBefor.AddComponent<TweenAlpha>();
            TweenAlpha alphaBefor = tBefor.GetComponent<TweenAlpha>();
            alphaBefor.from = 0f;
            alphaBefor.to = 1;
            alphaBefor.style = UITweener.Style.Once;
            alphaBefor.duration = 0.3f;
            alphaBefor.delay = 0.3f;
            alphaBefor.animationCurve = new AnimationCurve(
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f));

            GameObject tNow = CommonUtils.GetGameObject(mUI2DBase, mLevelNow);
            tNow.AddComponent<TweenAlpha>();
            TweenAlpha alphaNow = tNow.GetComponent<TweenAlpha>();
            alphaNow.from = 0f;
            alphaNow.to = 1;
            alphaNow.style = UITweener.Style.Once;
            alphaNow.duration = 0.5f;
            alphaNow.delay = 0.7f;
            alphaNow.animationCurve = new AnimationCurve(
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f));
            tNow.AddComponent<TweenPosition>();
            TweenPosition tpNow = tNow.GetComponent<TweenPosition>();
            // Slides 50 units, from x 76 to x 126, at fixed y 32.
            tpNow.from = new Vector3(76f, 32f, 0f);
            tpNow.to = new Vector3(126f, 32f, 0f);
            tpNow.style = UITweener.Style.Once;
            tpNow.duration = 0.5f;
            tpNow.delay = 0.7f;
            tpNow.animationCurve = new AnimationCurve(
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f));

            GameObject tBtn = CommonUtils.GetGameObject(mUI2DBase, mJianTou);
            tBtn.AddComponent<TweenAlpha>();
            TweenAlpha alphaBtn = tBtn.GetComponent<TweenAlpha>();
            alphaBtn.from = 0f;
            alphaBtn.to = 1;
            alphaBtn.style = UITweener.Style.Once;
            alphaBtn.duration = 0.5f;
            alphaBtn.delay = 0.7f;
            alphaBtn.animationCurve = new AnimationCurve(
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f));
            tBtn.AddComponent<TweenPosition>();
            TweenPosition tpBtn = tBtn.GetComponent<TweenPosition>();
            // Slides 52 units, from x -51 to x 1, at fixed y 35.
            tpBtn.from = new Vector3(-51f, 35f, 0f);
            tpBtn.to = new Vector3(1f, 35f, 0f);
            tpBtn.style = UITweener.Style.Once;
            tpBtn.duration = 0.5f;
            tpBtn.delay = 0.7f;
            tpBtn.animationCurve = new AnimationCurve(
                new Keyframe(0f, 0f, 0f, 0f),
                new Keyframe(1f, 1f, 0f, 0f));

            // The before label shows mLastLevel and the now label shows the player's current
            // level, for example 14 and 15.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelBefore).text = mNonPersistenLogicMember.mLastLevel.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelNow).text = PlayState.mainPlayer.Attribute.mLevel.ToString();

            // The arrow's slide ends at 1.2 s, together with the now label's tweens, so
            // ShowParticle runs once the whole intro has finished.
            CommonUtils.GetComponent<TweenPosition>(mUI2DBase, mJianTou).AddOnFinished(ShowParticle);

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_046", UISoundManager.UISoundType._force);
        }

        private void ShowParticle()
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBtn_Ok).gameObject,
                9, new UIEventListener.VoidDelegate[] { mBtn_OkOnClick }, null, null, false);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle).HandleCreate(null);

            // Turning the arrow off and on again fires OnDisable and OnEnable on it and its
            // children, including the particle just created under it.
            GameObject arrow = CommonUtils.GetGameObject(mUI2DBase, mJianTou);
            arrow.SetActive(false);
            arrow.SetActive(true);
        }

        private void mBtn_OkOnClick(GameObject go)
        {
            // Clicking OK takes the same Close path as the other close bindings.
            Close();
        }
        #endregion
    }
}
