/*
 * Shows the "KillAllEvent" 2D layer at depth Level_9000000 for a limited number of frames, then
 * closes it automatically. Open stores the requested frame count, clamped to at most 5, together
 * with the current Time.frameCount, and registers for Update. Update compares the frames elapsed
 * since then with the limit and calls Close. Close unregisters, drops the per-open state and
 * destroys the layer.
 */
using UnityEngine;
using NetProto;


namespace PridaTec
{
    public class KillAllEventCountFrameUI : BaseUI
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
            public int mPersistentFrame = 0;
            public int mframeCount = 0;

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

        public void Open(int persistentFrame)
        {
            // Ignored while open, so a second request cannot extend a running one.
            if (mState == UIModulesState.open)
                return;
            // Values above 5 are logged as an error and then clamped, e.g. a request of 8 runs
            // with 5.
            if (persistentFrame >5)
            {
                Debug.LogError(string.Format ("KillAllEventCountFrameUI中请求调用的时间大于5帧，请求的帧数为:{0}", persistentFrame));
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mPersistentFrame = Mathf.Min (persistentFrame,5);
            // The start frame that Update counts from.
            mNonPersistenLogicMember.mframeCount = Time.frameCount;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("KillAllEvent", UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");


            mState = UIModulesState.open;

            // Update is registered only after the state is open and the per-open state exists.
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

        /// <summary>
        /// Closes once the frames elapsed exceed the limit. With a limit of 2 opened on frame 100,
        /// frames 101 and 102 keep the layer shown and frame 103 closes it. A limit of 0 closes it
        /// on the first later frame.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (Time.frameCount - mNonPersistenLogicMember.mframeCount > mNonPersistenLogicMember.mPersistentFrame)
            {
                this.Close();
            }
        }

    }
}
