/*
 * Plays a slide-in, pulse and slide-out animation for the level-type banner, then closes itself.
 * Open builds the 2D UI and starts StarAnimation on GameManager, keeping the coroutine handle in
 * per-open state so that Close can stop it. When the animation ends, StarAnimation calls Close.
 * Close destroys the UI, posts EN_UI_PVEPVPTypePromptUI_CLOSE and calls ClosePost. The event
 * receiver registers no events, and OnEvent returns false.
 */
using UnityEngine;
using System.Collections;

namespace PridaTec
{
    /// <summary>
    /// 关卡类型提示   PVEPVP
    /// </summary>
    public class PVEPVPTypePromptUI : BaseUI
    {
        /// <summary>
        /// Per-open state holding only the animation coroutine, so Close can stop it partway.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public Coroutine mStarAnimation;

            // 销毁
            public void Destory()
            {
                if (null != mStarAnimation)
                {
                    GameManager.GetSingleton().StopCoroutine(mStarAnimation);
                    mStarAnimation = null;
                }
            }
        }

        private class PersistenLogicMember
        {

        }

        /// <summary>
        /// Name passed to Create2DUI. The animation acts on this UI's "Root" child.
        /// </summary>
        private string mUIName = "PVEPVPTypePrompt";    	            // UI名称

        private NonPersistenLogicMember mNonPersistenLogicMember;       // 非持久性逻辑成员
        private PersistenLogicMember mPersistenLogicMember;             // 持久性逻辑成员

        private EventReceiver mEventReceiver;                           // 事件接受 者

        // 注册非持久性消息
        private void RegistNonPersistenEvent()
        {

        }

        // 反注册非持久性消息
        private void UnRegistNonPersistenEvent()
        {

        }

        // 注册持久性消息
        private void RegistPersistenEvent()
        {

        }

        // 反注册持久性消息
        private void UnRegistPersistenEvent()
        {

        }

        // 初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        // 反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        // 打开
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Created fresh on each open, so the coroutine handle never carries over from an
            // earlier open.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // 创建2DUI
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show();

            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            // Started after the state is set to open, because each animation step checks that
            // state before touching the UI.
            mNonPersistenLogicMember.mStarAnimation = GameManager.GetSingleton().StartCoroutine(StarAnimation());

            // 打开备份
            OpenPost();
        }

        // 关闭
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                // Stops the animation if it is still running, so it does not call Close again
                // after the UI is gone.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // The close event is posted after the UI is destroyed and the state is close, so
                // listeners run after teardown.
                mState = UIModulesState.close;

                // 发出UI关闭时间
                EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_UI_PVEPVPTypePromptUI_CLOSE) );

                // 关闭时的数据备份
                ClosePost("");
            }
        }

        // 事件
        private bool OnEvent( Event evt )
        {
            return false;
        }

        // 更新
        public override void Update( float deltaTime)
        {

        }

        /// <summary>
        /// Timeline in real seconds: slide in from x 1011 to 0 over 0.3 s with a wait of 0.5, pulse
        /// the scale between 1 and 0.8 for 0.6 s, hold for 0.7 s, slide out to -1011 over 0.3 s,
        /// then Close. The total is about 2.1 s.
        /// </summary>
        IEnumerator StarAnimation()
        {
            if ( UIModulesState.open == mState )
            {
                TweenPosition tweenPosition = CommonUtils.GetGameObject(mUI2DBase, "Root").AddComponent<TweenPosition>();
                tweenPosition.from = new Vector3(1011, 0, 0);
                tweenPosition.to = new Vector3(0, 0, 0);
                tweenPosition.style = UITweener.Style.Once;
                tweenPosition.duration = 0.3f;
                Keyframe[] keyframesRotation = new Keyframe[3];
                keyframesRotation[0] = new Keyframe(0.0f, -0.08832735f, 2, 2);
                keyframesRotation[1] = new Keyframe(0.1768765f, 0.77132f, 0.9050965f, 0.9050965f);
                keyframesRotation[2] = new Keyframe( 1, 1, 0, 0 );
                tweenPosition.animationCurve = new AnimationCurve(keyframesRotation);
                yield return new WaitForSecondsRealtime(0.5f);
            }

            if (UIModulesState.open == mState )
            {
                // Removes the slide-in tween before the slide-out adds its own TweenPosition, so
                // that GetComponent later finds only one.
                GameObject.DestroyImmediate(CommonUtils.GetGameObject(mUI2DBase, "Root").GetComponent<TweenPosition>());
            }

            if ( UIModulesState.open == mState )
            {
                TweenScale tween = CommonUtils.GetGameObject(mUI2DBase, "Root").AddComponent<TweenScale>();
                tween.from = new Vector3(1, 1, 1 );
                tween.to = new Vector3(0.8f, 0.8f, 0.8f );
                // PingPong with a 0.2 s duration swings back and forth until the tween is disabled
                // after 0.6 s, and stops at whatever scale it has reached.
                tween.style = UITweener.Style.PingPong;
                tween.duration = 0.2f;
                Keyframe[] keyframesScale = new Keyframe[2];
                keyframesScale[0] = new Keyframe(0, 0, 0, 1);
                keyframesScale[1] = new Keyframe(1, 1, 1, 0);
                tween.animationCurve = new AnimationCurve(keyframesScale);
                yield return new WaitForSecondsRealtime(0.6f);
                tween.enabled = false;

                yield return new WaitForSecondsRealtime(0.7f);
            }

            if ( UIModulesState.open == mState )
            {
                GameObject.DestroyImmediate(CommonUtils.GetGameObject(mUI2DBase, "Root").GetComponent<TweenAlpha>());
            }

            if ( UIModulesState.open == mState )
            {
                // The slide-out mirrors the slide-in, moving to the opposite side over the same
                // 0.3 s.
                TweenPosition tweenPosition = CommonUtils.GetGameObject(mUI2DBase, "Root").AddComponent<TweenPosition>();
                tweenPosition.from = new Vector3(0, 0, 0);
                tweenPosition.to = new Vector3(-1011, 0, 0);
                tweenPosition.style = UITweener.Style.Once;
                tweenPosition.duration = 0.3f;
                Keyframe[] keyframesRotation = new Keyframe[2];
                keyframesRotation[0] = new Keyframe(0, 0, 2, 2);
                keyframesRotation[1] = new Keyframe(1, 1, 0, 0);
                tweenPosition.animationCurve = new AnimationCurve(keyframesRotation);
                yield return new WaitForSecondsRealtime( 0.3f );
            }

            if (UIModulesState.open == mState )
            {
                GameObject.DestroyImmediate(CommonUtils.GetGameObject(mUI2DBase, "Root").GetComponent<TweenPosition>());
            }

            // Close only acts while the state is open, so reaching this line after an earlier
            // close does nothing.
            Close();
        }
    }
}
