// Stand-in for NGUI: EventDelegate, a call kept in a list (onClick, onChange, onFinished ...). It is
// either a plain callback or a target and the name of its method, found by reflection, called with
// the values of its parameters. A oneShot delegate leaves its list once it has run.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public object value;

        public Parameter() { }

        public Parameter(object value)
        {
            this.value = value;
        }
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    MonoBehaviour mTarget;
    string mMethodName;
    MethodInfo mMethod;
    Parameter[] mParameters;
    Callback mCallback;

    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            for (System.Type t = target.GetType(); t != null && mMethod == null; t = t.BaseType)
            {
                mMethod = t.GetMethod(methodName, Flags | BindingFlags.DeclaredOnly);
            }
        }
        int count = mMethod != null ? mMethod.GetParameters().Length : 0;
        mParameters = new Parameter[count];
        for (int i = 0; i < count; ++i)
        {
            mParameters[i] = new Parameter();
        }
    }

    public Parameter[] parameters
    {
        get { return mParameters; }
    }

    bool isValid
    {
        get { return mCallback != null || (mMethod != null && mTarget != null); }
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        // A destroyed target compares equal to null: its call is dropped.
        if (mMethod == null || mTarget == null)
        {
            return false;
        }
        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; ++i)
        {
            args[i] = mParameters[i] != null ? mParameters[i].value : null;
        }
        mMethod.Invoke(mTarget, args);
        return true;
    }

    bool Matches(Callback call)
    {
        return mCallback != null && mCallback == call;
    }

    // Runs every delegate of the list in order; the list may be changed by the calls themselves.
    // An exception is logged and the rest still run, as the engine goes on after a failed call.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        EventDelegate[] calls = list.ToArray();
        for (int i = 0; i < calls.Length; ++i)
        {
            EventDelegate del = calls[i];
            if (del == null)
            {
                continue;
            }
            try
            {
                del.Execute();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                return list[i];
            }
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null || !ev.isValid || list.Contains(ev))
        {
            return;
        }
        list.Add(ev);
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        list.Add(del);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
