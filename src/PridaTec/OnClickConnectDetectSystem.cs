/*
 * Detects a stalled connection after user clicks. An EN_ONCLICK_MSG arms detection and sends a
 * heartbeat. If no EN_RECV_MSG arrives within 3 seconds of unscaled time while armed, the overlay
 * opens. Any received message disarms detection and closes the overlay. Update is driven only by
 * ConnectDetectSystem while it is tracking.
 */
using UnityEngine;

namespace PridaTec
{
    public class OnClickConnectDetectSystem
    {
        private OnClickConnectDetectUI mOnClickConnectDetectUI;
        private EventReceiver mEventReceiver;

        private bool mEnableOnClickNetDetect;

        private float mNetMsgRecvTimeDelta;

        public OnClickConnectDetectSystem()
        {
            
        }
        
        public void Init()
        {
            mOnClickConnectDetectUI = new OnClickConnectDetectUI();
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_ONCLICK_MSG);
            mEventReceiver.RegisterEvent(EEventName.EN_RECV_MSG);
        }

        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_ONCLICK_MSG);
            mEventReceiver.UnregisterEvent(EEventName.EN_RECV_MSG);
            mEventReceiver = null;
            mOnClickConnectDetectUI = null;
        }

        public void Update()
        {
            mNetMsgRecvTimeDelta += Time.unscaledDeltaTime;
            // Example: a click at 0 s and another at 2 s with nothing received opens the overlay
            // just past 3 s. The timer then restarts, and Open does nothing while the overlay is
            // already shown.
            if (mNetMsgRecvTimeDelta > 3 && mEnableOnClickNetDetect)
            {
                mNetMsgRecvTimeDelta = 0;
                mOnClickConnectDetectUI.Open();
            }
        }

        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_RECV_MSG:
                    Reset();
                    break;

                // Only the first click resets the timer, so further clicks do not postpone the
                // overlay; each click still sends a heartbeat.
                case EEventName.EN_ONCLICK_MSG:
                    if (!mEnableOnClickNetDetect)
                    {
                        Reset();
                    }
                    mEnableOnClickNetDetect = true;
                    Singleton<NetworkManager>.GetSingleton().OnHeartBeat();
                    break;
            }
            return true;
        }

        public void Reset()
        {
            mEnableOnClickNetDetect = false;
            mNetMsgRecvTimeDelta = 0;
            mOnClickConnectDetectUI.Close();
        }
    }
}
