/*
 * Base for per-unit states: every hook defaults to doing nothing and StateType to -1, while Enter
 * and Exit set mCurEPState, which subclasses check to ignore events outside the state.
 */
namespace PridaTec
{
    using UnityEngine;

    public class State<T>
    {
        public virtual int StateType()
        {
            return -1;
        }
        public virtual void Enter(T unit, Event evt,bool local=true)
        {
            mCurEPState = EPState.EnterOver;
        }
        
        public virtual void FixedExecute(T unit, float fixedDeltaTime)
        {
        }
        
        public virtual void Execute(T unit, float fDeltaTime)
        {
        }

        public virtual void Exit(T unit)
        {
            mCurEPState = EPState.EnterBegin;
        }

        public virtual bool OnEvent(T unit, Event evt)
        {
            return false;
        }

        protected EPState mCurEPState;

        /// <summary>
        /// Skill config being performed, set by subclasses such as PlayerSpeedToState.
        /// </summary>
        protected SkillPropertyCfg mProcessSkillCfg;
    }
}
