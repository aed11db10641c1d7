/*
 * Keeps two time-sorted lists of delayed callbacks: m_listTimeInvoke, used when bDeleteWithPlayer
 * is true, and m_clientTimeInvoke, used when it is false. RegInvokeEvent adds an event due at
 * RealTime.time plus the delay. UnRegInvokeEvent and ExitInvokeEvent search a list by callback,
 * and optionally by userData. Destroy and ClientTimeDestroy each empty one list. All state is
 * static: nothing fires until a caller invokes the static Update, which runs at most once per
 * m_updateInterval and fires and removes due events from both lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    //延迟指定时间后执行的事件管理器（非战斗中使用,由具体的UI负责调用）
    class TimeInvokeManager : MonoBehaviour
    {
        //上次执行的时间
        private static float m_lastInterval = 0;
        //检查列表的时间间隔  单位s
        private static float m_updateInterval = 0.01f;
        //事件列表
        private static List<TimeInvokeEvent> m_listTimeInvoke = new List<TimeInvokeEvent>();

        /// <summary>
        /// Holds events registered with bDeleteWithPlayer false; ClientTimeDestroy empties it,
        /// while Destroy leaves it untouched.
        /// </summary>
        private static List<TimeInvokeEvent> m_clientTimeInvoke = new List<TimeInvokeEvent>();
        // The events queued when an Update pass starts; only they may fire in that pass.
        private static HashSet<TimeInvokeEvent> m_pending = new HashSet<TimeInvokeEvent>();

        /// <summary>
        /// One scheduled call: an absolute due time on the RealTime clock, the callback and the
        /// userData handed back to it. The class does not override Equals, so List.Remove and the
        /// HashSet lookups match events by reference.
        /// </summary>
        internal class TimeInvokeEvent
        {
            internal delegate void CallBack(object userData);

            internal float m_invokeTime;
            internal CallBack m_callBack;
            internal object m_userData;
        }

        /// <summary>
        /// A null callback is ignored. Example: with RealTime.time at 12.0 and delayTime 1.5, the
        /// event is due at 13.5. Each registration is a separate event, even for the same callback.
        /// List.Sort is not stable, so events with equal due times may not keep their registration
        /// order.
        /// </summary>
        internal static void RegInvokeEvent(float delayTime, TimeInvokeEvent.CallBack callBack, object userData, bool bDeleteWithPlayer = true)
        {
            if (null == callBack)
            {
                return;
            }
            TimeInvokeEvent evt = new TimeInvokeEvent();
            evt.m_invokeTime = RealTime.time + delayTime;
            evt.m_callBack = callBack;
            evt.m_userData = userData;
            if (bDeleteWithPlayer)
            {
                m_listTimeInvoke.Add(evt);
                //按照时间排序
                m_listTimeInvoke.Sort(ComparTime);
            }
            else
            {
                m_clientTimeInvoke.Add(evt);
                m_clientTimeInvoke.Sort(ComparTime);
            }
        }


        /// <summary>
        /// Removes every event with this callback, whatever its userData. Delegate == compares
        /// target and method, so a newly created delegate for the same method and instance also
        /// matches. After a successful Remove the later items shift left, so i steps back one to
        /// revisit the same index.
        /// </summary>
        internal static void UnRegInvokeEvent(TimeInvokeEvent.CallBack callBack, bool bDeleteWithPlayer = true)
        {
            if (bDeleteWithPlayer)
            {
                for (int i = 0; i < m_listTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_listTimeInvoke[i];
                    if (evt.m_callBack == callBack)
                    {
                        i = (m_listTimeInvoke.Remove(evt) ? (i - 1) : i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_clientTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_clientTimeInvoke[i];
                    if (evt.m_callBack == callBack)
                    {
                        i = (m_clientTimeInvoke.Remove(evt) ? (i - 1) : i);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but userData must also match. Object == is reference
        /// equality, so two separately boxed ints with the same value do not match.
        /// </summary>
        internal static void UnRegInvokeEvent(TimeInvokeEvent.CallBack callBack, object userData, bool bDeleteWithPlayer = true)
        {
            if (bDeleteWithPlayer)
            {
                for (int i = 0; i < m_listTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_listTimeInvoke[i];
                    if (evt.m_callBack == callBack && evt.m_userData == userData)
                    {
                        i = (m_listTimeInvoke.Remove(evt) ? (i - 1) : i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_clientTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_clientTimeInvoke[i];
                    if (evt.m_callBack == callBack && evt.m_userData == userData)
                    {
                        i = (m_clientTimeInvoke.Remove(evt) ? (i - 1) : i);
                    }
                }
            }
        }

        //按执行时间从早到晚排序
        private static int ComparTime(TimeInvokeEvent x, TimeInvokeEvent y)
        {
            return x.m_invokeTime.CompareTo(y.m_invokeTime);
        }

        /// <summary>
        /// Throttle example: if the last pass ran at 5.00, a call at 5.005 returns at once and a
        /// call at 5.01 or later runs. Both lists are tested against the same totalTime. Each due
        /// event is removed before its callback runs, so a callback that unregisters itself or asks
        /// ExitInvokeEvent will not find that event.
        /// </summary>
        public static void Update()
        {
            float totalTime = RealTime.time;
            if (totalTime < m_lastInterval + m_updateInterval)
            {
                return;
            }
            m_lastInterval = totalTime;
            m_pending.Clear();
            m_pending.UnionWith(m_listTimeInvoke);
            //检查时间函数
            for (int i = 0; i < m_listTimeInvoke.Count; i++)
            {
                TimeInvokeEvent evt = m_listTimeInvoke[i];
                if (null == evt.m_callBack)              //无回调函数的事件不执行
                {
                    int nIndex = m_listTimeInvoke.Remove(evt) ? (i - 1) : i;
                    i = nIndex;
                    continue;
                }
                if (evt.m_invokeTime <= totalTime && m_pending.Contains(evt))
                {
                    // Only events queued before this pass fire, so a callback may register itself
                    // again without being fired twice in this pass.
                    int nIndex = m_listTimeInvoke.Remove(evt) ? (i - 1) : i;
                    i = nIndex;
                    evt.m_callBack(evt.m_userData);
                }
            }

            // The client list gets its own snapshot and goes through the same checks as the first
            // list.
            m_pending.Clear();
            m_pending.UnionWith(m_clientTimeInvoke);
            for (int i = 0; i < m_clientTimeInvoke.Count; i++)
            {
                TimeInvokeEvent evt = m_clientTimeInvoke[i];
                if (null == evt.m_callBack)              //无回调函数的事件不执行
                {
                    int nIndex = m_clientTimeInvoke.Remove(evt) ? (i - 1) : i;
                    i = nIndex;
                    continue;
                }
                if (evt.m_invokeTime <= totalTime && m_pending.Contains(evt))
                {
                    int nIndex = m_clientTimeInvoke.Remove(evt) ? (i - 1) : i;
                    i = nIndex;
                    evt.m_callBack(evt.m_userData);
                }
            }
        }

        //销毁所有的事件
        internal static void Destroy()
        {
            m_listTimeInvoke.Clear();
        }

        //销毁所有客户端的事件
        internal static void ClientTimeDestroy()
        {
            m_clientTimeInvoke.Clear();
        }

        //检测指定回调函数是否存在
        internal static bool ExitInvokeEvent(TimeInvokeEvent.CallBack callBack, object userData = null, bool bDeleteWithPlayer = true)
        {
            // userData defaults to null, so a call with only a callback matches only events that
            // were registered with null userData. The two-argument UnRegInvokeEvent, by contrast,
            // ignores userData.
            if (bDeleteWithPlayer)
            {
                for (int i = 0; i < m_listTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_listTimeInvoke[i];
                    if (evt.m_callBack == callBack && evt.m_userData == userData)
                    {
                        return true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_clientTimeInvoke.Count; i++)
                {
                    TimeInvokeEvent evt = m_clientTimeInvoke[i];
                    if (evt.m_callBack == callBack && evt.m_userData == userData)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

}
