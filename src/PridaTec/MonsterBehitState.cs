/*
 * Holds a monster in its hit reaction. Enter plays the BeHit action and, on some entries, deletes
 * every sound element from that action's phases. The per-frame methods do nothing, so the state is
 * left only through OnEvent. OnEvent returns to idle when a skill whose name starts with "BeHit"
 * ends, and hands off to dead, a fresh hit, abnormal, BINGDONG or FEAE on those commands.
 */
using System;
using UnityEngine;
namespace PridaTec
{
    public class MonsterBehitState : State<Monster>
    {

        public override int StateType()
        {
            return (int)EPlayerState.EPS_BEHIT;
        }
        
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            var skill = monster.PlayAction(SKILL_ACTION_TYPE.BeHit);
            // Random.Range(0, 100) on integers yields 0..99, and only 51..99 pass, so the sounds
            // are removed on 49 of 100 entries.
            if (skill != null && UnityEngine.Random.Range(0, 100) > 50)
            {
                for (int i = 0; i < skill.skillPhaseList.Count; ++i)
                {
                    skill.skillPhaseList[i].DeleteAllSoundElement();
                }
            }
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
            mCurEPState = EPState.EnterBegin;
        }
        
        /// <summary>
        /// Events are swallowed until Enter has finished. An EN_SkillEND_CMD for a name not
        /// starting with "BeHit" falls through to return false.
        /// </summary>
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                if (((string)(evt.GetParam("SkillName"))).StartsWith("BeHit"))
                {
                    monster.ChangeState((int)EPlayerState.EPS_IDLE, evt, true);
                    return true;
                }
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_DEAD, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                // A new hit re-enters this state, so PlayAction restarts the reaction.
                monster.ChangeState((int)EPlayerState.EPS_BEHIT, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_ABNORMAL, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_BINGDONG, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                monster.ChangeState((int)EPlayerState.EPS_FEAE, evt, true);
                return true;
            }
            return false;
        }
    }
}
