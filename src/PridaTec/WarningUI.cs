/*
 * Shows the "Warning" 2D UI at depth Level_1000, plays the "Other/warning" music, and closes
 * itself after 3.84 seconds. Open creates a fresh timer and registers Update, and Update adds
 * Time.unscaledDeltaTime each frame, so time scaling does not stretch the display. PreLoadAsset
 * loads the prefab in advance.
 */
using ResourceControl;

namespace PridaTec
{
    using UnityEngine;

    public class WarningUI : BaseUI
    {
        private  NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;
        private string mName = "Warning";
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Does nothing unless open. The update is unregistered before mNonPersistenLogicMember
        /// becomes null, because Update reads its timer.
        /// </summary>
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

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public void Open()
        {
            if (mState != UIModulesState.open)
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();

                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
                mUI2DBase.Show();
               Singleton<SoundManager>.GetSingleton().PlayMusic("Other/warning");
                mState = UIModulesState.open;

                RegistUpdate();

                RegistNonPersistenEvent();
            }
        }

        private void RegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {

        }

        public void PreLoadAsset()
        {
            ResourceManager.LoadPrefabCareLocal(mName);
        }

        /// <summary>
        /// Ignores deltaTime and uses unscaled time. For example, at 60 fps the window closes after
        /// about 231 frames.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.mExitTime += Time.unscaledDeltaTime;
            if (mNonPersistenLogicMember.mExitTime > 3.84f)
            {
                Close();
            }
        }

        private void UnRegistNonPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Reset on each opening, because Open creates a new holder.
            /// </summary>
            public float mExitTime = 0;

            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }
    }
}
