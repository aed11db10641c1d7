/*
 * Runs a monster's hard-control reactions: knock down, knock into the air, hit stagger and
 * dizziness. Enter picks the animation from the prefix of the event's "SkillName" and sets the
 * flag for that effect. OnEvent uses those flags to decide whether a new abnormal command restarts
 * Enter or only records dizziness. When an animation ends, the monster resumes dizziness or goes
 * idle. Exit clears every flag and resets mCurEPState, so events that arrive before the next Enter
 * are swallowed. In server real-PVP mode, Execute re-requests this state about every 3 s, and
 * animation ends are reported to the server instead of changing state locally.
 */
using UnityEngine;

using NetProto;
namespace PridaTec
{
    public class MonsterAbnormalState : State<Monster>
    {
        public override int StateType() { return (int)MonsterState.EMS_ABNORMAL; }
		/// <summary>
		/// One flag per effect now on the monster. Several can be set at once, for example
		/// dizziness recorded while the monster is knocked down.
		/// </summary>
		bool mIsInVertigo;
		bool mIsInFly;
		bool mIsInYingZhi;
		bool mIsInDown;
        /// <summary>
        /// Seconds since the last state request sent by Execute. Neither Enter nor Exit resets it,
        /// so it carries over between visits.
        /// </summary>
        float mCurTime = 0.0f;

		
		public override void Enter(Monster monster, Event evt, bool local = true)
		{
            // Idle stays only when the name matches no branch, meaning it starts with none of
            // Down, Fly or BeHit and is not exactly "Vertigo".
            SKILL_ACTION_TYPE eat = SKILL_ACTION_TYPE.Idle;
            // The event must carry a string "SkillName". OnEvent also calls Enter again with its
            // own event to restart the state under a new effect.
            string strSkillName = (string)(evt.GetParam("SkillName"));
        
            if (strSkillName.StartsWith("Down"))
            {
                eat = SKILL_ACTION_TYPE.Down;
                mIsInDown = true;
            }
            else if (strSkillName.StartsWith("Fly"))
            {
                eat = SKILL_ACTION_TYPE.Fly;
                mIsInFly = true;
                // Being knocked into the air clears the down flag. Down, in the branch above,
                // leaves mIsInFly as it is.
                mIsInDown = false;
            }
            else if (strSkillName.StartsWith("BeHit"))
            {
                eat = SKILL_ACTION_TYPE.BeHit;
                mIsInYingZhi = true;
            }
            else if (strSkillName == "Vertigo")
            {
                eat = SKILL_ACTION_TYPE.Vertigo;
                mIsInVertigo = true;
            }
            FxSkill skill = monster.PlayAction(eat, 1.0f, true);
            
            // Only after this does OnEvent start handling events.
            mCurEPState = EPState.EnterOver;
		}
		public override void Execute(Monster monster, float fDeltaTime)
		{
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                // With 0.016 s frames, mCurTime passes 3.0 after about 188 frames. The request is
                // then sent and the timer restarts at 0, without adding that frame's time.
                if (mCurTime > 3.0f)
                {
                    mCurTime = 0.0f;
                    CCMsgRequestState ccMsgRequestState = new CCMsgRequestState();
                    ccMsgRequestState.wj = Skill.FillMessageData(monster);
                    ccMsgRequestState.state = (int)MonsterState.EMS_ABNORMAL;
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestState, ccMsgRequestState, ENetSession.ENS_C2S);
                }
                else
                {
                    mCurTime += fDeltaTime;
                }
            }
		}
		public override void Exit(Monster unit)
		{
            mIsInFly = false;
            mIsInDown = false;
            mIsInYingZhi = false;
            mIsInVertigo = false;
            mCurEPState = EPState.EnterBegin;
		}
        public override bool OnEvent(Monster monster, Event evt)
        {
            // Before Enter completes, or after Exit, every event is reported as handled and
            // ignored.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_SkillEND_CMD) 
            {
                // E_SAT_End is kept only when no branch matches, and that case returns before the
                // value is used.
                E_SKILL_ACTION_TYPE eat = E_SKILL_ACTION_TYPE.E_SAT_End;
                string strSkillName = (string)(evt.GetParam("SkillName"));

                if (strSkillName.StartsWith("Down"))
                {
                    eat = E_SKILL_ACTION_TYPE.E_SAT_Down;
                    mIsInDown = false;
                }
                else if (strSkillName.StartsWith("Fly"))
                {
                    eat = E_SKILL_ACTION_TYPE.E_SAT_Fly;
                    mIsInFly = false;
                }
                else if (strSkillName.StartsWith("BeHit"))
                {
                    eat = E_SKILL_ACTION_TYPE.E_SAT_BeHit;
                    mIsInYingZhi = false;
                }
                else
                {
                    // The end of the Vertigo animation, or any other name, changes nothing here.
                    // Dizziness ends through EN_ABNORMAL_END_CMD.
                    return true;
                }
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // A message is sent only when the monster has no sync component or this client
                    // is its sender, and then only from the main AI client.
                    if (monster.RealPVPsyncComponent == null || 
                        (monster.RealPVPsyncComponent != null && monster.RealPVPsyncComponent.mSender != null) ) 
                    {
                        if (AiManager.GetSingleton().isMainAI())
                        {
                            CCMsgSyncEvent ccsyncE = new CCMsgSyncEvent();
                            ccsyncE.sync_wj = Skill.FillMessageData(monster);
                            ccsyncE.event_type = (int)EEventName.EN_ABNORMAL_END_CMD;
                            ccsyncE.skill_action_type = eat;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccsyncE, ENetSession.ENS_C2S);
                        }
                    }
                }
                // In real-PVP the code stops here after reporting. The rest of this handler runs
                // only outside real-PVP.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    return true;
                }
                // If dizziness was recorded during the down, fly or stagger animation, the
                // dizziness animation plays now instead of returning to idle.
                if (mIsInVertigo)
                {
                    monster.PlayAction(SKILL_ACTION_TYPE.Vertigo, 1.0f, true);
                }
                else
                {
                    monster.ChangeState((int)MonsterState.EMS_IDLE, null, true);
                }

                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_DEAD, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_BINGDONG, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_END_CMD) 
            {
                string strSkillName = (string)(evt.GetParam("SkillName"));
                // If the monster is down or in the air when dizziness ends, only the flag is
                // cleared and the current animation finishes. A stagger alone does not count, so
                // in that case the monster goes idle.
                if (strSkillName == "Vertigo")
                {
                    if (mIsInDown || mIsInFly)
                        mIsInVertigo = false;
                    else
                        monster.ChangeState((int)MonsterState.EMS_IDLE, null, true);
                }
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                string strSkillName = (string)(evt.GetParam("SkillName"));
                // Down is ignored while the monster is already down or airborne. Otherwise Enter
                // restarts with Down over a stagger or dizziness, and mIsInVertigo stays set.
                if (strSkillName.StartsWith("Down")) 
                {
                    if (mIsInDown)
                    {
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        Enter(monster, evt, true);
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        Enter(monster, evt, true);
                        return true;
                    }
                    Enter(monster, evt, true);
                    return true;
                }
                else if (strSkillName.StartsWith("Fly"))
                {
                    // Fly always restarts, even over Down, because Enter clears mIsInDown.
                    Enter(monster, evt, true);
                    return true;
                }
                else if (strSkillName.StartsWith("BeHit"))
                {
                    // BeHit is ignored while the monster is down or airborne. Otherwise it
                    // restarts the stagger animation.
                    if (mIsInDown)
                    {
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        Enter(monster, evt, true);
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        Enter(monster, evt, true);
                        return true;
                    }
                    Enter(monster, evt, true);
                    return true;
                }
                else if (strSkillName == "Vertigo") 
                {
                    // Under any current effect, dizziness only records its flag and the current
                    // animation keeps playing. The dizziness animation plays only when no flag is
                    // set.
                    if (mIsInDown)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInFly)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInYingZhi)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    else if (mIsInVertigo)
                    {
                        mIsInVertigo = true;
                        return true;
                    }
                    Enter(monster, evt, true);
                    return true;
                }
                
                // Abnormal names outside these four are consumed with no effect.
                return true;
            }
            return false;
        }
    }
}
