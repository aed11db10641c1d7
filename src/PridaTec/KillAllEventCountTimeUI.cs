/*
 * Shows the "KillAllEvent" 2D layer at depth Level_9000000 for a given number of seconds of real
 * time, then closes it automatically. Open stores the duration and the current
 * Time.realtimeSinceStartup and registers for Update. Each Update checks whether the duration has
 * passed and then calls Close. Close unregisters, drops the per-open state and destroys the layer.
 */
using NetProto;
using UnityEngine;


namespace PridaTec
{
    public class KillAllEventCountTimeUI : BaseUI
    {
        /// <summary>
        /// Created in Open and set to null in Close. Update reads it, so Update only works between
        /// those two calls.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private EventReceiver mEventReceiver = null;
        private class NonPersistenLogicMember
        {
            public float mPersistentTime = 0;
            public float mTime = 0;

            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }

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

        public void Open(float persistentTime)
        {
            // Ignored while open, so a running countdown is neither restarted nor extended.
            if (mState == UIModulesState.open)
                return;
            // Values above 15 seconds are only logged. Unlike the frame-based variant, the value
            // is used unclamped.
            if (persistentTime > 15.0f)
            {
                Debug.LogError(string.Format ("KillAllEventCountTimeUI中请求调用的时间大于10秒，请求的秒数为:{0}", persistentTime));
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mPersistentTime = persistentTime;
            // Uses realtimeSinceStartup, which keeps advancing regardless of Time.timeScale.
            mNonPersistenLogicMember.mTime = Time.realtimeSinceStartup;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("KillAllEvent", UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");


            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

            }
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            // Closes at or after the limit. Opened at 10.0 s with 1.5 s, it closes on the first
            // Update at 11.5 s or later. A limit of 0 or less closes it on the first Update.
            if (Time.realtimeSinceStartup - mNonPersistenLogicMember.mTime >= mNonPersistenLogicMember.mPersistentTime)
            {
                this.Close();
            }
        }

    }
}
