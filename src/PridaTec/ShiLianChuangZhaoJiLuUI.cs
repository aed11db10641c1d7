/*
 * Shows a result record screen: Open builds a 2D UI, fills the level name and pass time labels
 * from configs and the result message, and starts a coroutine that fades the root in and then
 * binds the continue button. Clicking continue closes the screen, clears the result's fastest flag
 * and hands the result to ShiLianMainUI.HandleAwardsUI. Per-open data lives in
 * NonPersistenLogicMember, created in Open and released in Close, while mState makes repeated Open
 * or Close calls do nothing.
 */
using UnityEngine;
using System.Collections;

namespace PridaTec
{
    public class ShiLianChuangZhaoJiLuUI : BaseUI
    {
        /// <summary>
        /// Holds data that exists only while the screen is open; Destory stops the animation
        /// coroutine so it cannot bind the button after the UI is destroyed.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public NetProto.MsgShiLianResult mMsgShiLianResult;
            public Coroutine mCoroutine;
            public void Destory()
            {
                if (mCoroutine != null)
                {
                    // The coroutine was started on GameManager, so it must be stopped on the same
                    // object.
                    GameManager.GetSingleton().StopCoroutine(mCoroutine);
                    mCoroutine = null;
                }
            }
        }

        private class PersistenLogicMember
        {

        }

        /// <summary>
        /// Null whenever the screen is closed.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;

        private PersistenLogicMember mPersistenLogicMember = null;


        //控件名字------------------------------

        string mUIName = "ShiLianChuangZhaoJiLu";

        /// <summary>
        /// Control paths are relative to the created UI root.
        /// </summary>
        string mRoot = "Root";

        string mLevelName = "Root/Name";

        string mShiJian = "Root/ShiJian";

        string mContinue = "Root/JiXu";

        //-------------------------------------

        private EventReceiver mEventReceiver = null;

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

        //public function ---------------------------

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// An already open screen ignores the call, so the first result shown is kept.
        /// </summary>
        public void Open(NetProto.MsgShiLianResult result)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mMsgShiLianResult = result;
            //播放音效
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_007", UISoundManager.UISoundType._force, 0f);

            //---------------------------------------------
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            //赋值
            ShiLianLevelCfg levelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel);
            // The level's mResID selects the region config whose name appears in the title.
            RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)levelCfg.mResID);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mLevelName).text = string.Format(StrTable.getStr(100977, "Code.txt"), levelCfg.id, regionPropertyCfg.mName);

            // Seconds become whole milliseconds, e.g. pass_time 12.345 gives 12345 before
            // formatting.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mShiJian).text = string.Format(StrTable.getStr(100978, "Code.txt"), CommonUtils.GetMillisecondTimeFormat((int)(result.pass_time * 1000)));

            mUI2DBase.Show("");

            // Must come before StartCoroutine, because the coroutine checks mState synchronously
            // on its first step and would skip the animation otherwise.
            mState = UIModulesState.open;
            //播放动画 
            mNonPersistenLogicMember.mCoroutine = GameManager.GetSingleton().StartCoroutine(ShiLianAnimation());
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                // Stopping the coroutine here keeps a pending fade from touching the destroyed UI.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {


        }
        //-------------------------------------
        //控件逻辑 


        void CloseOnClick(GameObject obj)
        {
            // Read before Close, which sets mNonPersistenLogicMember to null.
            NetProto.MsgShiLianResult result = mNonPersistenLogicMember.mMsgShiLianResult;
            Close();
            // The flag is cleared on the same result object passed on to the awards handler.
            result.pass_status.is_fastest = false;
            ShiLianMainUI.HandleAwardsUI(result);
        }

        IEnumerator ShiLianAnimation()
        {
            if (mState == UIModulesState.open)
            {
                //展示界面
                TweenAlpha tweenAlpha = CommonUtils.GetGameObject(mUI2DBase, mRoot).AddComponent<TweenAlpha>();
                tweenAlpha.from = 0;
                tweenAlpha.to = 1;
                tweenAlpha.style = UITweener.Style.Once;
                tweenAlpha.duration = 0.75f;
                Keyframe[] ks = new Keyframe[2];
                // Tangents of 1 at both ends match the 0-to-1 slope, giving a straight linear
                // fade.
                ks[0] = new Keyframe(0f, 0f, 0f, 1f);
                ks[1] = new Keyframe(1f, 1f, 1f, 0f);
                tweenAlpha.animationCurve = new AnimationCurve(ks);

                // Real time matches the 0.75 second tween regardless of time scale.
                yield return new WaitForSecondsRealtime(0.75f);

                // The continue button is bound only after the fade finishes.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mContinue), 9, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            }
            yield return null;
        }
    }
}
