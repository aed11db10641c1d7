/*
 * A singleton that tracks the connection through network and game-state events. While tracking is
 * on (mCareNet), a disconnection opens a waiting overlay, and after a configured wait a prompt
 * offers to reconnect or return to the default state. Callers take ids from CareNet; Update posts
 * each queued id back as an EN_CARE_NET_RET event on frames where the connection is up. Entering
 * PlayState or RoleState turns tracking on, and any state exit turns it off. Server-side closures
 * show a message box chosen by error code. Init must run before Update, and UnInit undoes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PridaTec
{
    public class ConnectDetectSystem : Singleton<ConnectDetectSystem>
    {
        public bool NetState
        {
            get
            {
                return mNetState;
            }
        }

        /// <summary>
        /// False after a close or error event; it goes back to true only through Reset.
        /// </summary>
        private bool mNetState = true;

        public bool OtherPlaceLand
        {
            get
            {
                return mOtherPlaceLand;
            }
        }

        private ConnectDetectUI mConnectDetectUI;

        private EventReceiver mEventReceiver;
        /// <summary>
        /// Next id handed out by CareNet; starts at 1 and only increases.
        /// </summary>
        private int mCareNetRetID = 1;

        /// <summary>
        /// Ids waiting to be posted; CareNetRet drains them, and state changes or leaving through a
        /// prompt discard them.
        /// </summary>
        private Queue<int> mAllCareNetRetID = new Queue<int>();

        private bool mCareNet = false;

        /// <summary>
        /// Prompt currently shown, kept so that Reset or a newer prompt can hide it.
        /// </summary>
        private UI2DBase mMsgBox;

        private bool mOtherPlaceLand;

        /// <summary>
        /// Seconds of unscaled time spent disconnected while tracking; compared with
        /// MaxWaitDisconnectNetWork.
        /// </summary>
        private float mTimeDelta = 0;

        /// <summary>
        /// Keeps the reconnect prompt to one per wait period until its reconnect button clears this
        /// flag.
        /// </summary>
        private bool mMsgBoxOpen;
        private OnClickConnectDetectSystem mOnClickConnectDetectSystem;

        public ConnectDetectSystem()
        {

        }

        /// <summary>
        /// Must be called before Update or Reset, which use the two helper objects without null
        /// checks.
        /// </summary>
        public void Init()
        {
            mConnectDetectUI = new ConnectDetectUI();
            mOnClickConnectDetectSystem = new OnClickConnectDetectSystem();
            mOnClickConnectDetectSystem.Init();
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);

            mEventReceiver.RegisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);

            mEventReceiver.RegisterEvent(EEventName.EN_NET_CLOESED);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_ERROR);

            mEventReceiver.RegisterEvent(EEventName.EN_NET_CLOSED_BY_SERVER);

            mEventReceiver.RegisterEvent(EEventName.EN_GAMETATE_ENTER);
            mEventReceiver.RegisterEvent(EEventName.EN_GAMETATE_EXIST);

            mEventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
        }

        /// <summary>
        /// Nulls the helpers, so Update must not run again until Init is called.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);

            mEventReceiver.UnregisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);

            mEventReceiver.UnregisterEvent(EEventName.EN_NET_CLOESED);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_ERROR);

            mEventReceiver.UnregisterEvent(EEventName.EN_NET_CLOSED_BY_SERVER);

            mEventReceiver.UnregisterEvent(EEventName.EN_GAMETATE_ENTER);
            mEventReceiver.UnregisterEvent(EEventName.EN_GAMETATE_EXIST);

            mEventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);

            mEventReceiver = null;
            mOnClickConnectDetectSystem.UnInit();
            mOnClickConnectDetectSystem = null;
            mConnectDetectUI = null;
        }

        /// <summary>
        /// Returns to the connected baseline: it closes the waiting overlay and hides any stored
        /// prompt. It leaves mCareNet and the id queue to the caller.
        /// </summary>
        private void Reset()
        {
            mNetState = true;
            mTimeDelta = 0;
            mMsgBoxOpen = false;
            mOtherPlaceLand = false;
            mConnectDetectUI.Close();
            if (mMsgBox != null)
            {
                Singleton<MsgBox>.GetSingleton().Hide(mMsgBox);
                mMsgBox = null;
            }
        }
        /// <summary>
        /// Runs every frame. While tracking and disconnected it shows the overlay, counts the wait
        /// and raises the prompt once. On frames where the connection is up, it posts the queued
        /// ids.
        /// </summary>
        public void Update()
        {
            mConnectDetectUI.Update();
            if (mCareNet)
            {
                if (!mNetState)
                {
                    //保证点击菊花下该停也停了
                    mConnectDetectUI.Open();
                    // Open returns at once if the overlay is already open, so it can be called
                    // each frame. Resetting the click detector here closes its overlay and disarms
                    // it, so its Update below cannot open it while this overlay is shown.
                    mOnClickConnectDetectSystem.Reset();

                    // Unscaled time, so a paused or slowed time scale does not stretch the wait.
                    mTimeDelta += Time.unscaledDeltaTime;

                    // Example: with MaxWaitDisconnectNetWork at 10, the prompt appears on the
                    // first frame past 10 seconds of disconnection. It appears only once, because
                    // mMsgBoxOpen is then true.
                    if (mTimeDelta > GlobalSetup.GetSingleton().MaxWaitDisconnectNetWork && !mMsgBoxOpen)
                    {
                        mMsgBoxOpen = true;

                        if (mMsgBox != null)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(mMsgBox);
                            mMsgBox = null;
                        }

                        // Before the prompt, the heartbeat interval and timeout are set very large
                        // and the client is marked as not set up with the server; a later
                        // reconnect success calls FitHeartBeat.
                        Singleton<NetworkManager>.GetSingleton().HeartBeatDeltaTime = 9999999f;
                        Singleton<NetworkManager>.GetSingleton().HeartBeatTimeOut = 9999999f;
                        Singleton<NetworkManager>.GetSingleton().IsInitWithSvr = false;
                        mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100154, "Code.txt"), StrTable.getStr(100155, "Code.txt"), "", StrTable.getStr(100232, "Code.txt"), StrTable.getStr(100156, "Code.txt"),
                           delegate (UI2DBase self)
                           {
                               // Reconnect button: it starts a new client connection and clears
                               // the flag and timer. If the connection is still down, another full
                               // wait passes before the prompt returns.
                               Singleton<NetworkManager>.GetSingleton().ReConnect = true;
                               Singleton<NetworkManager>.GetSingleton().ReConnecting = true;
                               Singleton<NetworkManager>.GetSingleton().Create_C2S_Client();
                               mMsgBoxOpen = false;
                               mTimeDelta = 0;
                               Singleton<MsgBox>.GetSingleton().Hide(self);
                               mMsgBox = null;
                           },
                           delegate (UI2DBase self)
                           {
                               // Second button: it resets, keeps tracking on, discards pending ids
                               // and enters the default state. The third callback does nothing.
                               Reset();
                               mCareNet = true;
                               mAllCareNetRetID.Clear();

                               Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                               mMsgBox = null;
                           },
                           delegate (UI2DBase self)
                           {
                           },
                            null,
                           true);
                    }
                }
                // The click detector is updated only while tracking.
                mOnClickConnectDetectSystem.Update();
            }

            // While disconnected, ids stay queued and are posted on the first connected frame.
            if (mNetState)
            {
                CareNetRet();
            }
        }

        /// <summary>
        /// Posts one EN_CARE_NET_RET event per queued id, in the order the ids were issued, each
        /// with the id under "CareNetRetID".
        /// </summary>
        public void CareNetRet()
        {
            while (mAllCareNetRetID.Count > 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CARE_NET_RET);
                int id = mAllCareNetRetID.Dequeue();
                evt.AddParam("CareNetRetID", id);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// Resets the timer and prompt flag only when tracking turns on, so repeated calls do not
        /// restart a running countdown. Example: two calls return 1 and 2, and the next connected
        /// Update posts 1, then 2.
        /// </summary>
        public int CareNet()
        {
            if (!mCareNet)
            {
                mCareNet = true;
                mTimeDelta = 0;
                mMsgBoxOpen = false;
            }

            int id = mCareNetRetID++;

            mAllCareNetRetID.Enqueue(id);
            return id;
        }

        public void NoCareNet()
        {
            mCareNet = false;
        }

        /// <summary>
        /// Tracks the connection only for server real PVP; otherwise tracking is turned off and any
        /// pending ids remain queued.
        /// </summary>
        public void SetupCareNet()
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                CareNet();
            }
            else
            {
                NoCareNet();
            }
        }

        public bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // Only marks the connection as down; Update reacts only while mCareNet is true.
                case EEventName.EN_NET_CLOESED: //网络关闭
                case EEventName.EN_NET_ERROR:   //网络错误
                    mNetState = false;
                    break;

                // On a fresh connection the client is marked as set up with the server, and the
                // disconnect state is cleared.
                case EEventName.EN_NET_CONNECT_SUCCESS:
                    Singleton<NetworkManager>.GetSingleton().IsInitWithSvr = true;
                    Reset();

                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        GameManager.GetSingleton().IsServerRealPVP = true;
                    }
                    else
                    {
                        GameManager.GetSingleton().IsServerRealPVP = false;
                    }
                    break;
                
                // Pending ids are posted before the queue is cleared, so callers waiting on an id
                // still get their event after a reconnect.
                case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
                {
                    Reset();
                    CareNetRet();
                    mAllCareNetRetID.Clear();

                    Singleton<NetworkManager>.GetSingleton().FitHeartBeat();
                }
                break;

                case EEventName.EN_NET_CLOSED_BY_SERVER:
                    {
                        // The close reason comes from the event parameter and selects which
                        // message box is shown.
                        NetProto.ERROR_TYPE errortype = (NetProto.ERROR_TYPE)evt.GetParam("CLOSEDBYSERVER_ErrorCode");
                        switch (errortype)
                        {
                            // Sets the OtherPlaceLand flag until the next Reset. Both buttons
                            // reset, keep tracking on, discard ids and go to the default state.
                            case NetProto.ERROR_TYPE.MERROR_OtherAddressLoad:
                                mOtherPlaceLand = true;
                                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100154, "Code.txt"), 
                                    StrTable.getStr(100233, "Code.txt"), "", 
                                    StrTable.getStr(100028, "Code.txt"),
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;

                                    mAllCareNetRetID.Clear();
                                    Singleton<MsgBox>.GetSingleton().Hide(self);

                                    Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                                   
                                },
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;
                                    mAllCareNetRetID.Clear();
                                    Singleton<MsgBox>.GetSingleton().Hide(self);

                                    Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                                });

                                break;
                            // The prompt is stored in mMsgBox, so the Reset inside each button
                            // also hides it. Neither button changes the game state.
                            case NetProto.ERROR_TYPE.MERROR_ServerFull:
                                mMsgBox = Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100234, "Code.txt"), 
                                    StrTable.getStr(100235, "Code.txt"), 
                                    StrTable.getStr(100236, "Code.txt"), 
                                    StrTable.getStr(100028, "Code.txt"),
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;
                                    mAllCareNetRetID.Clear();
                                },
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;
                                    mAllCareNetRetID.Clear();
                                });

                                break;
                            // As with the server-full case, the stored prompt is hidden by Reset,
                            // and both buttons then enter the default state.
                            case NetProto.ERROR_TYPE.MERROR_KickOut:
                                mMsgBox = Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle("NetError", 
                                    StrTable.getStr(100237, "Code.txt"), "",
                                    StrTable.getStr(100028, "Code.txt"),
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;
                                    mAllCareNetRetID.Clear();
                                    Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                                    
                                },
                                delegate (UI2DBase self)
                                {
                                    Reset();
                                    mCareNet = true;

                                    mAllCareNetRetID.Clear();
                                    Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                                });
                                break;
                        }
                    }
                    break;

                // Only entering PlayState or RoleState starts tracking from a clean state; other
                // states leave it unchanged.
                case EEventName.EN_GAMETATE_ENTER:
                    {
                        System.Type type = evt.GetParam("StateType") as System.Type;
                        if (type == typeof(PlayState) || type == typeof(RoleState))
                        {
                            Reset();
                            mCareNet = true;
                            mAllCareNetRetID.Clear();
                        }
                    }
                    break;

                // Leaving any state stops tracking and drops the pending ids.
                case EEventName.EN_GAMETATE_EXIST:
                    Reset();
                    mCareNet = false;
                    mAllCareNetRetID.Clear();
                    break;

                case EEventName.EN_UNITY_SCENE_LOAD_BEGIN:
                    Singleton<NetworkManager>.GetSingleton().FitHeartBeat();
                    break;

                case EEventName.EN_NET_CONNECT_ERROR:
                    break;
            }
            return false;
        }
    }
}
