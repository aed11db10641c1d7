/*
 * Keeps a monster knocked down for the number of seconds in the entering event's "Time" parameter.
 * Execute counts that down and switches to idle once it reaches zero or below. Only dead and
 * BINGDONG commands end the state early.
 */
using UnityEngine;
namespace PridaTec
{
    public class MonsterKnockDownState: State<Monster>
    {
        public override int StateType()
        {
			return (int)EPlayerState.EPS_KNOCKDOWN;
        }
        
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            // The unboxing cast needs a non-null event whose "Time" parameter is a boxed float.
            // Any other type throws.
            time = (float)(evt.GetParam("Time"));
            mCurEPState = EPState.EnterOver;
        }
        
        public override void Execute(Monster monster, float fDeltaTime)
        {
            // Example: with Time 1.0 and 0.25-second frames, the fourth Execute reaches 0 and
            // switches to idle.
            time -= fDeltaTime;
            if (time <= 0)
            {
                monster.ChangeState((int)EPlayerState.EPS_IDLE, null, true);
            }
        }
        
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
			if (evt.GetName() == EEventName.EN_DEAD_CMD)
			{
				monster.ChangeState((int)EPlayerState.EPS_DEAD, evt, true);
                return true;
			}else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_BINGDONG, evt, true);
                return true;
            }
            return false;
        }
        
        float time;
    }
}
