/*
 * Keeps a list of pending network-message helpers. Each helper pairs a connection-care request
 * with an optional finish event. Register builds an entry that subscribes to EN_CARE_NET_RET and
 * asks ConnectDetectSystem for a care ID. Once the matching reply arrives, the entry calls its
 * handle delegate on an unscaled-time interval until its finish event is delivered and the result
 * delegate agrees to stop. The manager's Update runs once per call: it queues a finished entry for
 * removal, ticks the live ones, and drops at most one queued entry once its target frame has
 * passed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class DelegateSendNetMsgManager:Singleton<DelegateSendNetMsgManager>
    {
        public delegate void HandleDelegate(); 
        public delegate bool HandleEventDelegate(Event evt); 
        /// <summary>
        /// Delayed-removal record holding the entry ID and the frame number from which Update may
        /// drop it from the list.
        /// </summary>
        private struct UnRegisterInfo
        {
            public int mID;
            public int mFrameCount;
            public UnRegisterInfo(int id,int frameCount)
            {
                mID = id;
                mFrameCount = frameCount;
            }
        }

        
        class delegateNetMsg
        {
            /// <summary>
            /// A counter shared by all entries and pre-incremented, so the first ID handed out is
            /// 2.
            /// </summary>
            static int mGUID = 1;
            public int mID;
            /// <summary>
            /// -1 means no care request is outstanding; it is set from CareNet() and cleared once
            /// the matching reply is seen.
            /// </summary>
            int mCareNetID = -1;

            EventReceiver mEventReceiver;
            EEventName mFinishEventName;
            bool mWaitResult = false;
            const float mWaitResultTimeLimit = 3f;
            /// <summary>
            /// Seconds of unscaled time since the last handle call; the handle fires once this
            /// exceeds the 3-second limit.
            /// </summary>
            float mWaitResultTime = 0f;
            HandleDelegate mHandle = null;
            HandleEventDelegate mResult = null;

            public bool mFinish = false;
            public delegateNetMsg(HandleDelegate handle,HandleEventDelegate result,EEventName finishEventName)
            {
                mID = ++mGUID;
                mHandle = handle;
                mResult = result;
                mFinishEventName = finishEventName;
                
                mEventReceiver = new EventReceiver(this.OnEvent);
                // EN_CARE_NET_RET is registered both on the receiver and with EventManager; the
                // finish event is only registered on the receiver.
                mEventReceiver.RegisterEvent(EEventName.EN_CARE_NET_RET);
                Singleton<EventManager>.GetSingleton().RegisterEvent(this.mEventReceiver, EEventName.EN_CARE_NET_RET);
                if (mFinishEventName != EEventName.EN_NONE)
                    mEventReceiver.RegisterEvent(mFinishEventName);
                mCareNetID = Singleton<ConnectDetectSystem>.GetSingleton().CareNet();
            }
            /// <summary>
            /// The first call unsubscribes and drops the delegates; later calls return at once
            /// because mFinish is already set.
            /// </summary>
            public void Destory()
            {
                if (mFinish)
                    return;

                mEventReceiver.UnregisterEvent(EEventName.EN_CARE_NET_RET);
                Singleton<EventManager>.GetSingleton().UnregisterEvent(this.mEventReceiver, EEventName.EN_CARE_NET_RET);
                if (mFinishEventName != EEventName.EN_NONE)
                    mEventReceiver.UnregisterEvent(mFinishEventName);
                mCareNetID = -1;
                mHandle = null;
                mResult = null;

                mFinishEventName = EEventName.EN_NONE;


                mWaitResult = false;
                mWaitResultTime = 0f;
                mFinish = true;
            }

            bool OnEvent(Event evt)
            {
                if (mFinish)
                    return false;
                if (evt.GetName() == EEventName.EN_CARE_NET_RET)
                {
                    if (System.Convert.ToInt32(evt.GetParam("CareNetRetID")) == mCareNetID)
                    {
                        mWaitResult = true;
                        // Starting above the limit makes the next Update call the handle at once
                        // (4 > 3), after which the timer restarts from 0 and the handle repeats
                        // every 3 seconds.
                        mWaitResultTime = mWaitResultTimeLimit+1;
                        // Clearing the ID keeps later EN_CARE_NET_RET replies from matching this
                        // entry again.
                        mCareNetID = -1;
                    }
                }
                else if (evt.GetName() == mFinishEventName)
                {
                    // With no result delegate the entry always finishes on its finish event;
                    // otherwise the delegate's return value decides, and false keeps the entry
                    // waiting.
                    bool destory = true;
                    if (mResult != null)
                    {
                        // MsgID lets the result callback tell which registered entry the event
                        // belongs to.
                        evt.AddParam("MsgID",mID);
                        destory = mResult(evt);
                    }
                    if(destory)
                        Destory();//一定要最后执行，要不然下面的代码没有执行
                }
                return true;
            }

            public void Update()
            {
                if (mFinish)
                    return;
                if (mWaitResult)
                {
                    mWaitResultTime += UnityEngine.Time.unscaledDeltaTime;
                    if (mWaitResultTime > mWaitResultTimeLimit)
                    {
                        if (mHandle != null)
                            mHandle();
                        mWaitResultTime = 0;
                    }
                }
            }
        }

        List<delegateNetMsg> mdelegateNetMsgs = new List<delegateNetMsg>();
        public int Register(HandleDelegate handle,HandleEventDelegate result,EEventName finishEventName = EEventName.EN_NONE)
        {
            delegateNetMsg temp = new delegateNetMsg(handle, result, finishEventName);
            mdelegateNetMsgs.Add(temp);
            return temp.mID;
        }
        public void UnRegister(int id)
        {
            for (int i = 0; i < mdelegateNetMsgs.Count; ++i)
            {
                if (mdelegateNetMsgs[i].mID == id)
                {
                    mdelegateNetMsgs[i].Destory();
                    // Removal from the list is deferred two frames; for example, a call on frame
                    // 100 lets Update drop the entry on frame 102 or later.
                    mUnRegisterInfos.Add(new UnRegisterInfo(id,UnityEngine.Time.frameCount+2));
                    break;
                }
            }
        }

        List<UnRegisterInfo> mUnRegisterInfos = new List<UnRegisterInfo>();
        public void Update()
        {
			// Only the first finished entry found is queued per call, so several finished entries
			// are handled over several frames.
			for (int i = 0; i < mdelegateNetMsgs.Count; ++i)
			{
				if (mdelegateNetMsgs[i].mFinish) 
				{
					UnRegister(mdelegateNetMsgs[i].mID);
					break;
				}
			}

            for (int i = 0; i < mdelegateNetMsgs.Count; ++i)
            {
                if (!mdelegateNetMsgs[i].mFinish)
                    mdelegateNetMsgs[i].Update();
            }

            // Only the head of the queue is checked, giving one removal per frame; the head is
            // dequeued even when no entry with its ID remains in the list.
            if (mUnRegisterInfos.Count > 0 && mUnRegisterInfos[0].mFrameCount <= UnityEngine.Time.frameCount)
            {
                for (int i = 0; i < mdelegateNetMsgs.Count; ++i)
                {
                    if (mdelegateNetMsgs[i].mID == mUnRegisterInfos[0].mID)
                    {
                        mdelegateNetMsgs.RemoveAt(i);
                        break;
                    }
                }
                mUnRegisterInfos.RemoveAt(0);
            }
        }
    }
}
