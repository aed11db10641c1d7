/*
 * Runs a two-ended teleport between a pair of region triggers. Open spawns the endpoint effects
 * and activates both triggers, enter is called when a unit touches one of them, and Update then
 * plays a timed sequence of effects, a full-screen UI and events that move the unit to the other
 * end. triggerState stops the pair from bouncing a unit straight back: entering one end locks the
 * other until exist reports that the unit left it. Init must run before enter, Close or UnInit
 * remove the effects, UI and triggers, and IsFinish turns true after Close.
 */
using System;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class RegionPortal
    {
        public int mID;
        public int mTriggerId = -1;
        public int mTriggerId2 = -1;
        public string mEffectResourceName = "portal01";
        public Vector3 mBeginPos = Vector3.zero;
        public Vector3 mEndPos = Vector3.zero;
        public float mBeginYaw = 0;
        public float mEndYaw = 0;
        public float mBeginTimeDelta = 0;
        public float mEndTimeDelta = 0;
        public Unit mTriggeredUnit;

        private int mPortalState = 1;//1:init,2:beginEffectEnd,3:screenEffectEnd,4:endPortalEffectEnd
        private int[] triggerState = new int[2] { 1, 1 };//两个triggerID作为一对传送阵，进入任何一个trigger，另外一个trigger变为执行状态
        private RegionState mState;
        private Region mRegion;
        private EventReceiver mEventReceiver;
        private GameObject mEffectObj;
        private GameObject mEffectObj2;
        private UI2DBase mUI2DBase;
        private float mPortalTimeDelta;
        private bool mOpen;
        /// <summary>
        /// 0 when the unit came in through mTriggerId, 1 otherwise; Update uses it to pick the
        /// destination it posts.
        /// </summary>
        private int mEnterTriggerIDIndex = 0;

        public RegionPortal(Region region)
        {
            mRegion = region;
        }

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            // Equal IDs would map both ends to index 0 in enter and exist, so the two ends could
            // not be told apart.
            if (mTriggerId == mTriggerId2)
            {
                UnityEngine.Debug.LogError("传送阵的2个trigger不能一样");
            }
            mState = RegionState.INIT;
        }

        public void UnInit()
        {
            // Stops the teardown from running twice.
            if (mState == RegionState.UNINIT)
            {
                return;
            }

            dispose();

            mState = RegionState.UNINIT;
        }
        private void Destory()
        {
            if (null != mEffectObj)
            {
                GameObject.DestroyImmediate(mEffectObj);
                mEffectObj = null;
            }
            if (null != mEffectObj2)
            {
                GameObject.DestroyImmediate(mEffectObj2);
                mEffectObj2 = null;
            }
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }
            // Both trigger IDs are handed back to the region whether or not their effects were
            // created.
            mRegion.UninitRegionTrigger(mTriggerId);
            mRegion.UninitRegionTrigger(mTriggerId2);
        }

        public void dispose()
        {
            Destory();
            mEventReceiver = null;
        }

        public void enter(int triggerID, Unit triggeredUnit)
        {
            // Any ID other than mTriggerId maps to index 1, so only the two configured IDs should
            // be passed here.
            int triggerTriggerIDIndex = triggerID == mTriggerId ? 0 : 1;
            // This event is posted on every call, before any of the checks below, and carries the
            // opposite end's position raised 0.02 on y; for example, entering via mTriggerId sends
            // mEndPos and mEndYaw.
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_PORTAL_TRIGGER);
            evt.AddParam("Pos", (triggerTriggerIDIndex == 0 ? mEndPos : mBeginPos) + new Vector3(0.0f, 0.02f, 0.0f));
            evt.AddParam("Yaw", (triggerTriggerIDIndex == 0 ? mEndYaw : mBeginYaw));
            evt.AddParam("Unit", triggeredUnit);
            EventManager.GetSingleton().PostEvent(evt);

            if (triggeredUnit != null)//有的传送门是挑战代表pk传送门，代表pk传送门触发者不是主角自动传送
            {
                WuJiang wujiang = triggeredUnit as WuJiang;
                // A general owned by another player still produced the trigger event above, but it
                // does not start the local transition.
                if (wujiang != null && wujiang.ParentPlayerGUID != PlayState.mainPlayer.Attribute.mGuid)
                {
                    return;
                }
            }

            // While a transition is running, further contacts are ignored until Update sets the
            // state back to INIT.
            if (RegionState.ENTER == mState)
            {
                return;
            }
            //有一方处于穿越状态不能触发
            if (triggerState[triggerTriggerIDIndex] < 1)
            {
                return;
            }

            int otherTriggerTriggerIDIndex = (triggerID == mTriggerId) ? 1 : 0;
            // Locks the destination end. Both counters start at 1, so entering end 0 drops end 1
            // to 0, and a unit arriving there cannot enter again until exist on that trigger
            // raises it back to 1.
            triggerState[otherTriggerTriggerIDIndex]--;

            mEnterTriggerIDIndex = triggerTriggerIDIndex;
            mTriggeredUnit = triggeredUnit;

            Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_PORTAL_ENTER);
            EventManager.GetSingleton().PostEvent(e);
            // Resets the timer and the step counter so that Update restarts its sequence from step
            // 1.
            this.mPortalTimeDelta = 0;

            mPortalState = 1;
            mState = RegionState.ENTER;
        }

        public void exist(int triggerID)
        {
            int triggerTriggerIDIndex = triggerID == mTriggerId ? 0 : 1;
            // Leaving any end raises its counter; with no lock active this pushes it above 1,
            // which still passes the check in enter.
            triggerState[triggerTriggerIDIndex]++;
        }

        public void Open()
        {
            if (mOpen)
            {
                return;
            }

            // With an empty effect name neither effect object is created, but the triggers below
            // are still activated.
            if (!mEffectResourceName.Equals(""))
            {
                mEffectObj = GameObject.Instantiate<GameObject>(ResourceManager.LoadPrefab(mEffectResourceName));

                mEffectObj.transform.parent = GameManager.GetSingleton().DontDestroyOnLoadRootNode.transform;
                mEffectObj.transform.localPosition = mBeginPos;
                mEffectObj.transform.localScale = Vector3.one;
                mEffectObj.transform.localRotation = Quaternion.Euler(0.0f, mBeginYaw, 0.0f);
                // The end effect is created only when the second trigger ID is positive.
                if (mTriggerId2 > 0)
                {
                    mEffectObj2 = GameObject.Instantiate<GameObject>(ResourceManager.LoadPrefab(mEffectResourceName));

                    mEffectObj2.transform.parent = GameManager.GetSingleton().DontDestroyOnLoadRootNode.transform;
                    mEffectObj2.transform.localPosition = mEndPos;
                    mEffectObj2.transform.localScale = Vector3.one;
                    mEffectObj2.transform.localRotation = Quaternion.Euler(0.0f, mEndYaw, 0.0f);
                }
            }

            mRegion.InitRegionTrigger(mTriggerId);
            mRegion.InitRegionTrigger(mTriggerId2);

            mOpen = true;
        }

        public void Close()
        {
            Destory();

            // EXIST is the state IsFinish checks for.
            mState = RegionState.EXIST;
        }

        public void Update()
        {
            if (mState == RegionState.ENTER)
            {
                // Unscaled time keeps the sequence running even when the game's time scale is
                // slowed or paused.
                this.mPortalTimeDelta += Time.unscaledDeltaTime;

                // Step 1 runs on the first Update in ENTER. The first child of the Begin node
                // carries a duration in tenths of a second as its name; for example, a child named
                // 15 sets mBeginTimeDelta to 1.5.
                if (1 == mPortalState)
                {
                    // A blank effect name leaves mEffectObj null, and the begin effect is skipped.
                    Transform beginTransform = null != mEffectObj ? mEffectObj.transform.FindChild("Begin") : null;
                    if (null != beginTransform)
                    {
                        beginTransform.gameObject.SetActive(true);
                        Transform childTransform = beginTransform.GetChild(0);
                        int time;
                        if (null != childTransform && Int32.TryParse(childTransform.name, out time))
                        {
                            this.mBeginTimeDelta = time / 10.0f;
                        }
                    }

                    // If no duration child was parsed, the configured mBeginTimeDelta value stays
                    // in use.
                    mPortalState = 2;
                }
                else if (mPortalTimeDelta > mBeginTimeDelta && 2 == mPortalState)
                {
                    // Any screen UI left from an earlier transition is destroyed before a new
                    // PortalScreen one is created.
                    if (mUI2DBase != null)
                    {
                        mUI2DBase.Hide();
                        Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                        mUI2DBase = null;
                    }
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("PortalScreen", UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
                    mUI2DBase.Show("");

                    mPortalState = 3;
                }
                else if (mPortalTimeDelta > 0.6f + mBeginTimeDelta && 3 == mPortalState)
                {
                    // Step 3 fires 0.6 s after the begin effect's duration. The End effect is
                    // moved to mEndPos whichever end was entered.
                    Transform endTransform = null != mEffectObj ? mEffectObj.transform.FindChild("End") : null;
                    if (null != endTransform)
                    {
                        endTransform.gameObject.SetActive(true);
                        endTransform.position = mEndPos;
                        Transform childTransform = endTransform.GetChild(0);
                        int time;
                        if (null != childTransform && Int32.TryParse(childTransform.name, out time))
                        {
                            this.mEndTimeDelta = time / 10.0f;
                        }
                    }
                    // EN_PORTAL_VALID carries the destination chosen from mEnterTriggerIDIndex, by
                    // the same rule enter used for EN_PORTAL_TRIGGER.
                    Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_PORTAL_VALID);
                    e.AddParam("Pos", (mEnterTriggerIDIndex == 0 ? mEndPos : mBeginPos) + new Vector3(0.0f, 0.02f, 0.0f));
                    e.AddParam("Yaw", (mEnterTriggerIDIndex == 0 ? mEndYaw : mBeginYaw));
                    e.AddParam("Unit", mTriggeredUnit);
                    EventManager.GetSingleton().PostEvent(e);
                    mPortalState = 4;
                }
                else if (mPortalTimeDelta > 1.2f + mBeginTimeDelta + mEndTimeDelta && 4 == mPortalState)
                {
                    // Step 4 ends the transition 1.2 s plus both effect durations after entering;
                    // for example, begin 1.5 and end 0.8 show the screen after 1.5 s, post VALID
                    // after 2.1 s and post EXIT after 3.5 s.
                    Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_PORTAL_EXIT);
                    EventManager.GetSingleton().PostEvent(e);

                    // Back in INIT the portal accepts new entries; step 5 matches no branch, so
                    // Update idles until enter sets it back to 1.
                    mState = RegionState.INIT;
                    mPortalState = 5;
                }
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            return true;
        }

        public bool IsOpen()
        {
            return mOpen;
        }

        public bool IsFinish()
        {
            return mState == RegionState.EXIST;
        }
    }
}
