/*
 * Keeps a monster invulnerable while it is in this state: Enter turns the flag on, and Exit turns
 * it off.
 */
using UnityEngine;

namespace PridaTec
{
    public class MonsterWuDiState : State<Monster>
    {
        public override int StateType() { return (int)MonsterState.EMS_WUDIJIANSTATE; }

        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            monster.setInWuDi(true, true);
            mCurEPState = EPState.EnterOver;
        }
        public override void Execute(Monster monster, float fDeltaTime)
        {
        }
        public override void Exit(Monster unit)
        {
            unit.setInWuDi(false, true);
            mCurEPState = EPState.EnterBegin;
        }
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            // Death is still accepted. The method returns false afterwards, the same as for every
            // other event.
            if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_DEAD, evt, true);
            }
            return false;
        }
    }
}
