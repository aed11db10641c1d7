/*
 * Tracks a unit's passage into and out of a room bound to one region trigger, and can run queued
 * coroutine hooks before each state change completes. Init creates an event receiver shared by an
 * enter queue and an exit queue, and activates the trigger. enter and exist either change the
 * state at once or start a hook queue and wait for an EN_COROUTINE_QUEUE_FINISH event whose
 * InstanceID matches that queue. UnInit releases the trigger and drops the queues, and runs at
 * most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PridaTec
{
    public class Room
    {
        public int mID = -1;
        public int mTriggerId = -1;
        public List<CoroutineData> mEnterLuaFunName = new List<CoroutineData>();
        public List<CoroutineData> mExistLuaFunName = new List<CoroutineData>();

        private RegionState mState;
        private Region mRegion;
        private CoroutineQueue mEnterLuaQueue;
        private CoroutineQueue mExistLuaQueue;
        private EventReceiver mEventReceiver = null;

        public Room(Region region)
        {
            mRegion = region;
        }

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEnterLuaQueue = new CoroutineQueue(mEventReceiver);
            mExistLuaQueue = new CoroutineQueue(mEventReceiver);

            mRegion.InitRegionTrigger(mTriggerId);

            mState = RegionState.INIT;
        }

        public void UnInit()
        {
            if (mState == RegionState.UNINIT)
            {
                return;
            }

            mRegion.UninitRegionTrigger(mTriggerId);

            mEventReceiver = null;
            mRegion = null;
            mEnterLuaFunName.Clear();
            mExistLuaFunName.Clear();
            mEnterLuaQueue = null;
            mExistLuaQueue = null;

            mState = RegionState.UNINIT;

        }

        public void dispose()
        {
            UnInit();
        }

        public void enter()
        {
            // Only a room fresh from Init can be entered, so a second enter is ignored.
            if (RegionState.INIT != mState)
            {
                return;
            }

            // With hooks the room waits in HOOKENTER; OnEvent moves it to ENTER when that queue
            // reports it has finished.
            if (mEnterLuaFunName.Count > 0)
            {
                Queue<CoroutineData> funQueue = new Queue<CoroutineData>();

                for (int i = 0; i < mEnterLuaFunName.Count; ++i)
                {
                    funQueue.Enqueue(mEnterLuaFunName[i]);
                }

                mEnterLuaQueue.Push(funQueue);
                mEnterLuaQueue.Go();

                mState = RegionState.HOOKENTER;
                return;
            }

            RealEnter();
        }

        public void exist(bool force = false)
        {
            // force skips the exit hooks and sets EXIST at once. exist has no state check, so it
            // runs from any state.
            if (!force)
            {
                if (mExistLuaFunName.Count > 0)
                {
                    Queue<CoroutineData> funQueue = new Queue<CoroutineData>();

                    for (int i = 0; i < mExistLuaFunName.Count; ++i)
                    {
                        funQueue.Enqueue(mExistLuaFunName[i]);
                    }
                    mState = RegionState.HOOKEXIST;
                    mExistLuaQueue.Push(funQueue);
                    mExistLuaQueue.Go();
                    return;
                }
                RealExist();
            }
            else
            {
                RealExist();
            }
        }

        public void RealEnter()
        {
            mState = RegionState.ENTER;
        }

        public void RealExist()
        {
            mState = RegionState.EXIST;
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_COROUTINE_QUEUE_FINISH)
            {
                // Both the queue ID and the HOOKENTER state must match, so a late finish event
                // cannot re-enter a room that has moved on.
                if (Convert.ToInt32(evt.GetParam("InstanceID")) == mEnterLuaQueue.InstanceID && mState == RegionState.HOOKENTER)
                {
                    RealEnter();
                }
                // A match on the exit queue sets EXIST without any state check.
                if (Convert.ToInt32(evt.GetParam("InstanceID")) == mExistLuaQueue.InstanceID)
                {
                    RealExist();
                }
            }

            return true;
        }
    }
}
