/*
 * Freezes a monster: Enter breaks the current skill and sets the animator speed to 0, and Exit
 * sets it back to 1. OnEvent leaves the state only on death, or on the freeze-end command, which
 * returns the monster to idle.
 */
using UnityEngine;

using NetProto;
namespace PridaTec
{
    public class MonsterBingDongState : State<Monster>
    {
        public override int StateType() { return (int)MonsterState.EMS_BINGDONG; }

        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            monster.GetDynamicModel().BreakCurSkill(false);
            monster.GetDynamicModel().mAnimator.speed = 0.0f;

            mCurEPState = EPState.EnterOver;
        }

        public override void Exit(Monster monster)
        {
            // Speed is set back to exactly 1, not to whatever value it had before freezing.
            monster.GetDynamicModel().mAnimator.speed = 1.0f;
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_DEAD, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_END_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_IDLE, null, true);
                return true;
            }
            return false;
        }
    }
}
