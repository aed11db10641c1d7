/*
 * Keeps one State instance per state type for an owner and routes updates and events to the
 * current state and an optional global state. States are registered with AddState and started with
 * SetCurrentState. ChangeState switches them: it exits the current state, remembers it as the
 * previous one and enters the new one with the triggering event.
 */
using System.Collections.Generic;

namespace PridaTec
{
    using UnityEngine;

    public class StateMachine<T>
    {
        public StateMachine(T owner)
        {
            m_pOwner = owner;
            m_pCurrentState = null;
            m_pPreviousState = null;
            m_pGlobalState = null;
            list = new Dictionary<int, State<T>>();
        }

        public void AddState(int stateType, State<T> s)
        {
            // Null states are ignored, and the first registration for a type is kept.
            if (s == null || list.ContainsKey(stateType))
            {
                return;
            }
            list[stateType] = s;
        }

        public void SetCurrentState(int stateType, bool local = true)
        {
            // The type must be registered, or the dictionary lookup throws; Enter receives no
            // event.
            m_pCurrentState = list[stateType];
            m_pCurrentState.Enter(m_pOwner, null, local);
        }

        public void Update(float fDeltaTime)
        {
            if (m_pGlobalState != null)
            {
                m_pGlobalState.Execute(m_pOwner, fDeltaTime);
            }
            if (m_pCurrentState != null)
            {
                m_pCurrentState.Execute(m_pOwner, fDeltaTime);
            }
        }

        public void ChangeState(int stateType, Event evt, bool local = true)
        {
            // Requires a current state, so SetCurrentState must run first; the new type must also
            // be registered, and a failed lookup happens after the old state has already exited.
            m_pCurrentState.Exit(m_pOwner);
            m_pPreviousState = m_pCurrentState;
            m_pCurrentState = list[stateType];
            m_pCurrentState.Enter(m_pOwner, evt, local);
        }

        public State<T> CurrentState()
        {
            return m_pCurrentState;
        }

        public State<T> GlobalState()
        {
            return m_pGlobalState;
        }

        public State<T> PreviousState()
        {
            return m_pPreviousState;
        }

        /// <summary>
        /// 处理事件都调用this函数
        /// </summary>
        public bool HandleEvent(Event evt)
        {
            // The current state is offered the event first; the global state sees only events the
            // current state returns false for.
            if (m_pCurrentState != null)
            {
                if (m_pCurrentState.OnEvent(m_pOwner, evt))
                {
                    return true;
                }
            }
            if (m_pGlobalState != null)
            {
                if (m_pGlobalState.OnEvent(m_pOwner, evt))
                {
                    return true;
                }
            }
            return false;
        }

        T m_pOwner;
        State<T> m_pCurrentState;
        State<T> m_pPreviousState;
        State<T> m_pGlobalState;
        Dictionary<int, State<T>> list;
    }
}
