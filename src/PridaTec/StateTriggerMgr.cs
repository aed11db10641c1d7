using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Polls the registered triggers while the story state is entered. Triggers register themselves
    /// only while entered, and all are dropped on Exit.
    /// </summary>
    public class StateTriggerMgr : Singleton<StateTriggerMgr>
    {
        bool mEnter;
        List<BaseStateTrigger> mCurStateTriggers = new List<BaseStateTrigger>();

        public StateTriggerMgr()
        {

        }

        public void Enter()
        {
            if (mEnter)
                return;

            mEnter = true;
        }

        public void Exit()
        {
            if (!mEnter)
                return;

            // Triggers that have not fired are released before clearing, so event-based ones
            // drop their receivers; fired ones already ran Destory when they fired.
            for (int i = 0; i < mCurStateTriggers.Count; i++)
            {
                mCurStateTriggers[i].Release();
            }
            mCurStateTriggers.Clear();

            mEnter = false;
        }

        public void Register(BaseStateTrigger stateTrigger)
        {
            // A trigger created while not entered is silently ignored and will never be polled.
            if (!mEnter)
                return;

            mCurStateTriggers.Add(stateTrigger);
        }
        
        public void Update()
        {
            if(mEnter)
            {
                // Fired triggers stay in the list. Their Update returns at once on mTriggered, but
                // MapLoadFinishTrigger has no such guard because its Update is empty.
                for(int i=0;i<mCurStateTriggers.Count;i++)
                {
                    mCurStateTriggers[i].Update();
                }
            }
        }
    }
}
