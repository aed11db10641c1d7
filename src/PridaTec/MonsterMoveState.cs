/*
 * Plays the run animation while a monster is in its run state. Movement is not driven here, since
 * Execute and FixedExecute are empty. Exit stops the monster with a zero move. OnEvent sends
 * commands to the abnormal, hit, death, attack, idle, freeze and fear states. Navigation to a
 * position is followed only when the monster can move.
 */
using UnityEngine;

namespace PridaTec
{
    public class MonsterMoveState : State<Monster>
    {
        public override int StateType() { return (int)MonsterState.EMS_RUN; }
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            monster.PlayAction(SKILL_ACTION_TYPE.Run, 1.0f, true);
            mCurEPState = EPState.EnterOver;
        }
        public override void FixedExecute(Monster monster, float fixedDeltaTime)
        {

        }
        public override void Execute(Monster monster, float fDeltaTime)
        {
        }
        public override void Exit(Monster monster)
        {
            // A zero move is issued when leaving, so the monster does not keep its last movement.
            monster.Move(Vector3.zero);
            mCurEPState = EPState.EnterBegin;
        }
        public override bool OnEvent(Monster monster, Event evt)
        {
            // Events that arrive before Enter completes, or after Exit, are swallowed.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_ABNORMAL, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                monster.ChangeState((int)MonsterState.EMS_BEATTACK, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_DEAD, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_ATTACK, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_IDLE, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_NAVIGATION_TO_POS_CMD)
            {
                // With zero move speed the navigation command is not taken, and OnEvent returns
                // false.
                if (monster.GetMoveSpeed() > 0.0f)
                {
                    monster.ChangeState((int)MonsterState.EMS_SPEETTO, evt, true);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_BINGDONG, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_FEAR, evt, true);
                return true;
            }
            return false;
        }
    }
}
