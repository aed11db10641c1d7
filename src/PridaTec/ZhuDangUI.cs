/*
 * Shows a 2D screen that closes itself on a timer. Open creates the screen at depth Level_1910
 * with a countdown capped at 8 seconds, and Update subtracts unscaled time each tick, calling
 * Close when the countdown reaches zero. Calling Open again while open only replaces the remaining
 * time; passing -1 then also stops the countdown, so the screen stays until Close is called. The
 * event hooks are empty.
 */
using UnityEngine;

namespace PridaTec
{
    public class ZhuDangUI : BaseUI
    {
        string mUIName = "ZhuDang";

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;

        EventReceiver mEventReceiver;
        void RegistNonPersistenEvent()
        {
           
        }

        void UnRegistNonPersistenEvent()
        {
          
        }

        void RegistPersistenEvent()
        {
           
        }

        void UnRegistPersistenEvent()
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

        /// <summary>
        /// On a first Open, -1 does not stop the countdown because usetime starts true. Update then
        /// closes the screen on the first tick, since -1 is already at or below 0.
        /// </summary>
        public void Open(float closetime = 8f)
        {
            if (mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember != null){
                    // This path does not cap the value at 8, unlike a first Open.
                    mNonPersistenLogicMember.closetime = closetime;
                    if (closetime == -1f)
                        mNonPersistenLogicMember.usetime = false;
                }
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);
            mUI2DBase.Show("");
            mNonPersistenLogicMember.closetime = closetime;
            // Values above 8 are clamped, for example 10 becomes 8, and an error is logged.
            if (mNonPersistenLogicMember.closetime > 8)
            {
                mNonPersistenLogicMember.closetime = 8;
                Debug.LogError("现在规定值不能大于8秒。");
            }

            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();

            OpenPost();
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

                // ClosePost runs only after the 2D UI is destroyed and the state is close.
                ClosePost("");
            }
        }

        /// <summary>
        /// The only handled event has an empty body, and the method always returns false.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_TUPDATE_ZDFBHOUSECOUNT:
                    if (mState == UIModulesState.open) {
                    
                    }
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.usetime)
            {
                // Counts down in unscaled time, so a changed time scale does not slow it.
                mNonPersistenLogicMember.closetime -= Time.unscaledDeltaTime;
                if (mNonPersistenLogicMember.closetime <= 0)
                {
                    // Resets the countdown to 8 before Close discards the member object.
                    mNonPersistenLogicMember.closetime = 8;
                    Close();
                }
            }
        }

        private class NonPersistenLogicMember
        {
            public void Destory()
            {
                
            }
            /// <summary>
            /// Seconds left before Update closes the screen.
            /// </summary>
            public float closetime = 8;
            /// <summary>
            /// When false, Update leaves closetime alone and the screen stays open.
            /// </summary>
            public bool usetime = true;
        }

        private class PersistenLogicMember
        {

        }
    }
}
