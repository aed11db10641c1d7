/*
 * An NPC unit whose events go to a state machine created in the constructor for this instance;
 * GetFSM returns that machine so callers can drive its states directly.
 */
using System;

namespace PridaTec
{
    [System.Serializable]
    public class Npc : Unit
    {
        protected StateMachine<Npc> stateMachine;

        public Npc(int id, FxDynamicModel model, uint resId):base(id, model, resId)
        {
            stateMachine = new StateMachine<Npc>(this);
        }

        public StateMachine<Npc> GetFSM()
        {
            return stateMachine;
        }

        public override bool OnEvent(Event evt)
        {
            // An event addressed to a different unit is reported as handled, so it never reaches
            // this NPC's state machine.
            if (evt.HasParam("unit") && evt.GetParam("unit") != this)
            {
                return true;
            }

            if (stateMachine.HandleEvent(evt))
            {
                return true;
            }
            return false;
        }

        public override UnitType GetType()
        {
            return UnitType.UT_Npc;
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }
    }

}
