// Stand-in for the Unity engine (UnityEngine.MonoBehaviour and the yield instructions of coroutines).
// The engine calls Awake, OnEnable, Start, Update, ... by name (SceneGraph, EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mOnEnableCalled;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = SceneGraph.CallByName(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: " + GetType().Name + " has no coroutine " + methodName);
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.mRoutine == routine); }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.mMethodName == methodName); }

        public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Invokes.Cancel(this, null); }

        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

        public bool IsInvoking() { return Invokes.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }
    }

    public class YieldInstruction
    {
    }

    // Resumed once keepWaiting answers false, checked once a frame after Update.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    // Counts unscaled time from its construction.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double mEndTime;

        public WaitForSecondsRealtime(float time) { mEndTime = Time.sUnscaledTime + time; }

        public override bool keepWaiting { get { return Time.sUnscaledTime < mEndTime - Time.Epsilon; } }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        Func<bool> mPredicate;

        public WaitUntil(Func<bool> predicate) { mPredicate = predicate; }

        public override bool keepWaiting { get { return !mPredicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        Func<bool> mPredicate;

        public WaitWhile(Func<bool> predicate) { mPredicate = predicate; }

        public override bool keepWaiting { get { return mPredicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal string mMethodName;
        internal bool mDone;
        internal Coroutine mWaitingParent;
        internal object mWait;
        internal int mYieldFrame;
        internal int mYieldPhase;
        internal double mResumeAt;

        internal Coroutine() { }
    }
}
