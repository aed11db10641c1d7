// Stand-in for the Unity engine: the frame loop, which the host (Launcher, tests) drives by hand.
// Not part of the engine's API. One Step() is one frame, in the engine's order:
//   time advances by FrameTime (deterministic); pending Start calls; FixedUpdate and the trigger
//   contacts as many times as fixed steps fit; Update; Invoke calls that are due; coroutines that
//   are due; LateUpdate; the frame's Destroy calls; WaitForEndOfFrame coroutines; a requested scene
//   load; after Application.Quit, OnApplicationQuit once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Seconds one frame advances the clock (unscaled); the game asks for 30 frames a second.
        public static double FrameTime { get; set; } = 1.0 / 30.0;

        // Set by Application.Quit; the host stops running frames when it sees it.
        public static bool QuitRequested { get; internal set; }

        static bool sQuitSent;
        static bool sInStep;

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            if (sInStep) throw new InvalidOperationException("EngineLoop.Step called from inside a frame");
            sInStep = true;
            try
            {
                Time.BeginFrame(FrameTime);
                RunPendingStarts();

                // The number of fixed steps in one frame has no cap here, unlike Unity, where
                // Time.maximumDeltaTime limits how much time a single frame may catch up.
                while (Time.sFixedTime + Time.fixedDeltaTime <= Time.sTime + Time.Epsilon)
                {
                    Time.sFixedTime += Time.fixedDeltaTime;
                    Time.sInFixedStep = true;
                    try
                    {
                        CallAll(lc => lc.FixedUpdate);
                        Triggers.Step();
                    }
                    finally
                    {
                        Time.sInFixedStep = false;
                    }
                }

                RunPendingStarts();
                CallAll(lc => lc.Update);
                Invokes.Run();
                Coroutines.Run(false);
                CallAll(lc => lc.LateUpdate);
                SceneGraph.FlushDestroys();
                Coroutines.Run(true);
                SceneGraph.FlushDestroys();
                UnityEngine.SceneManagement.SceneManager.FinishLoad();

                if (QuitRequested && !sQuitSent)
                {
                    sQuitSent = true;
                    CallAll(lc => lc.OnApplicationQuit);
                }
            }
            finally
            {
                sInStep = false;
            }
        }

        static void RunPendingStarts()
        {
            List<MonoBehaviour> pending = SceneGraph.sPendingStart;
            // Start may enable more behaviours; those start in this pass too.
            while (pending.Count > 0)
            {
                MonoBehaviour[] batch = pending.ToArray();
                pending.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.mDestroyed || b.mStarted || !b.mOnEnableCalled) continue;
                    b.mStarted = true;
                    LifeCycle.Call(b, LifeCycle.Of(b).Start);
                }
            }
        }

        static void CallAll(Func<LifeCycle, MethodInfo> pick)
        {
            MonoBehaviour[] all = SceneGraph.sBehaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (b.mDestroyed || !b.mOnEnableCalled || !b.mStarted) continue;
                MethodInfo m = pick(LifeCycle.Of(b));
                if (m != null) LifeCycle.Call(b, m);
            }
        }
    }

    // Coroutines of all behaviours, resumed once a frame after Update (or at the end of the frame).
    internal static class Coroutines
    {
        static readonly List<Coroutine> sActive = new List<Coroutine>();
        static int sPhase;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (owner.mDestroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.mOwner = owner;
            c.mRoutine = routine;
            c.mMethodName = methodName;
            owner.mCoroutines.Add(c);
            sActive.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.mDone) return;
            object current;
            try
            {
                if (!c.mRoutine.MoveNext())
                {
                    Finish(c);
                    return;
                }
                current = c.mRoutine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                End(c);
                return;
            }
            if (c.mDone) return;
            c.mYieldFrame = Time.frameCount;
            c.mYieldPhase = sPhase;
            c.mWait = current;
            WaitForSeconds ws = current as WaitForSeconds;
            if (ws != null)
            {
                c.mResumeAt = Time.sTime + ws.mSeconds;
                return;
            }
            Coroutine child = current as Coroutine;
            IEnumerator nested = current as IEnumerator;
            if (child == null && nested != null && !(current is CustomYieldInstruction))
            {
                child = Start(c.mOwner, nested, null);
                c.mWait = child;
            }
            if (child != null)
            {
                if (child.mDone) c.mWait = null;
                else child.mWaitingParent = c;
            }
        }

        static void Finish(Coroutine c)
        {
            End(c);
            Coroutine parent = c.mWaitingParent;
            if (parent != null && !parent.mDone && parent.mWait == c) Advance(parent);
        }

        static void End(Coroutine c)
        {
            c.mDone = true;
            c.mOwner.mCoroutines.Remove(c);
            sActive.Remove(c);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in owner.mCoroutines.ToArray())
                if (match(c)) End(c);
        }

        internal static void Run(bool endOfFrame)
        {
            int phase = ++sPhase;
            foreach (Coroutine c in sActive.ToArray())
            {
                if (c.mDone || !Due(c, endOfFrame, phase)) continue;
                Advance(c);
            }
        }

        static bool Due(Coroutine c, bool endOfFrame, int phase)
        {
            object w = c.mWait;
            if (w is WaitForEndOfFrame) return endOfFrame && c.mYieldPhase < phase;
            if (endOfFrame || w is Coroutine) return false;
            if (c.mYieldFrame >= Time.frameCount) return false;
            WaitForSeconds ws = w as WaitForSeconds;
            if (ws != null) return Time.sTime >= c.mResumeAt - Time.Epsilon;
            CustomYieldInstruction cy = w as CustomYieldInstruction;
            if (cy != null)
            {
                try
                {
                    return !cy.keepWaiting;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    End(c);
                    return false;
                }
            }
            return true;
        }
    }

    // Invoke and InvokeRepeating calls, run after Update on scaled time.
    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour mOwner;
            internal string mMethod;
            internal double mAt;
            internal float mRepeat;
            internal bool mDead;
        }

        static readonly List<Entry> sEntries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            Entry e = new Entry();
            e.mOwner = owner;
            e.mMethod = method;
            e.mAt = Time.sTime + time;
            e.mRepeat = repeat;
            sEntries.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in sEntries)
                if (e.mOwner == (object)owner && (method == null || e.mMethod == method)) e.mDead = true;
            sEntries.RemoveAll(e => e.mDead);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in sEntries)
                if (!e.mDead && e.mOwner == (object)owner && (method == null || e.mMethod == method)) return true;
            return false;
        }

        internal static void Run()
        {
            double now = Time.sTime + Time.Epsilon;
            foreach (Entry e in sEntries.ToArray())
            {
                if (e.mDead || now < e.mAt) continue;
                if (e.mOwner.mDestroyed)
                {
                    e.mDead = true;
                    continue;
                }
                if (e.mRepeat > 0f) e.mAt += e.mRepeat;
                else e.mDead = true;
                SceneGraph.CallByName(e.mOwner, e.mMethod, null);
            }
            sEntries.RemoveAll(e => e.mDead);
        }
    }
}
