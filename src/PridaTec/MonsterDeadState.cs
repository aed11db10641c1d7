/*
 * Plays out a monster's death. Enter marks the monster as dying and untargetable, then takes one
 * of two paths. With a death skill, it plays that skill, syncing it in real-time PVP, and leaves
 * IsDie, buff removal and the EN_MONSTER_DIED broadcast to OnEvent when that skill's end event
 * arrives. Without one, it sets IsDie, may play the Dead action, and does those steps at once.
 * Execute then sets IsDelete once AiNeedTime reports DeadDisappearTime, or immediately for a
 * self-exploding monster. Exit restores the blocking, controller and target flags.
 */
using System;
using UnityEngine;
using NetProto;
namespace PridaTec
{
    public class MonsterDeadState : State<Monster>
    {

        public override int StateType()
        {
            return (int)EPlayerState.EPS_DEAD;
        }
        
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
			monster.DeathLastTime = 0.0f;
            monster.mCanBeTarget=false;
			monster.IsInDead = true;
            // Monsters whose AI type is EAI_12 or EAI_13 keep their head HP bar.
            if (monster._headHp.HeadBarPanel != null)
            {
                if (monster.GetAI().Type()!=EAiType.EAI_12&&monster.GetAI().Type()!=EAiType.EAI_13)
                {
                    monster.RetrieveHeadHp();
                }
            }
            var deadSkill = monster.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL);
            if (deadSkill != null)
            {
				// Setting this to false holds back Execute's disappear countdown until OnEvent
				// sees the death skill end. It starts as true, so the path without a death skill
				// counts down at once.
				mDeadSkillOver =false;
				mDeadSkillCfg = deadSkill.Skill;
				if (mDeadSkillCfg.uSummonWujiangCount > 0) 
				{
					monster.HasDeadSummon=true;
				}
                // The monster turns toward a living attacker, except in ETR_XIAGU regions for
                // monsters whose mGKGlobalID is 10 or 20.
                if (evt.HasParam("attacker"))
                {
                    Unit attacker = evt.GetParam("attacker") as Unit;
                    if (attacker != null && !attacker.IsDie)
                    {
						Vector3 vAteemp=attacker.GetPosition()-monster.GetPosition();
						if(Region.getRegionType(PlayState.regionResId)!=PublicEnum.ERegionType.ETR_XIAGU||(monster.mGKGlobalID!=10&&monster.mGKGlobalID!=20))
						{
							monster.SetRotation(vAteemp);
						}
                    }
                }
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Here the main AI check alone decides who sends the message. Other clients
                    // play the same guid with the last argument true.
                    var nGuid = ++PlayerAttackState.skillGuid;
                    if (Singleton<AiManager>.GetSingleton().isMainAI())
                    {
                        CCMsgSyncEvent ccMsg = new CCMsgSyncEvent();
                        ccMsg.sync_wj = Skill.FillMessageData(monster);
                        ccMsg.event_type = (int)EEventName.EN_DEAD_CMD;
                        ccMsg.skill_info = new CCMsgSkillInfo();
                        ccMsg.skill_info.skill_id = (int)mDeadSkillCfg.uId;
                        ccMsg.skill_info.skill_guid = nGuid;
                        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                        ccMsg.skill_info.server_time = (long)((System.DateTime.Now - dtStart).TotalSeconds * 1000);
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccMsg, ENetSession.ENS_C2S);
                    }
                    monster.PlaySkill(mDeadSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mDeadSkillCfg.uId, nGuid, !Singleton<AiManager>.GetSingleton().isMainAI());
                    

                    if (Singleton<AiManager>.GetSingleton().isMainAI() && monster.RealPVPsyncComponent != null)
                        monster.RealPVPsyncComponent.SyncImmdiately();
                }
                else
                {
                    monster.PlaySkill(mDeadSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mDeadSkillCfg.uId);
                }
            }
            else
            {
                monster.IsDie = true;
                // The Dead action is skipped when the model is already playing "Down" or the
                // monster self-exploded, which the attack state sets for EAI_4.
                if (monster.GetDynamicModel().mCurSkill == null || monster.GetDynamicModel().mCurSkill.skillName != "Down")
                {
                    if (monster.mSelfExplode == false)
                    {
                        if (evt.HasParam("attacker"))
                        {
                            Unit attacker = evt.GetParam("attacker") as Unit;
                            if (attacker != null && !attacker.IsDie)
                            {
                                Vector3 vAteemp = attacker.GetPosition() - monster.GetPosition();
                                if (Region.getRegionType(PlayState.regionResId) != PublicEnum.ERegionType.ETR_XIAGU || (monster.mGKGlobalID != 10 && monster.mGKGlobalID != 20))
                                {
                                    monster.SetRotation(vAteemp);
                                }
                            }
                        }
                        monster.PlayAction(SKILL_ACTION_TYPE.Dead);
                    }
                }
                
                if (monster.mSelfExplode)
                {
                    // A self-exploding monster has its died effect turned off.
                    monster.GetDynamicModel().mHasDiedEffect = false;
                }
                monster.GetDynamicModel().SetCanBeBlocked(false);
                monster.RemoveAllBuff();
                Event e_monsterdied=Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTER_DIED);
                e_monsterdied.AddParam("DeathUnit",monster);
                Singleton<EventManager>.GetSingleton().PostEvent(e_monsterdied);
                if (Region.IsRealTimeTeam) 
                {
                	Singleton<RegionServerManager>.GetSingleton().SyncMonsterDead(monster.mSycServerID);
                }
            }
            // Both paths end up with blocking off, including the death skill path, which does not
            // clear it earlier.
            if(monster.GetDynamicModel().GetCanBeBlocked()){
            	monster.GetDynamicModel().SetCanBeBlocked(false);
            }

            // The controller stays disabled while dead, and Exit enables it again.
            if (monster.GetDynamicModel().mPreGameObj.CharacterController != null)
            {
                monster.GetDynamicModel().mPreGameObj.CharacterController.enabled = false;
            }

            mCurEPState = EPState.EnterOver;
        }
        
        public override void FixedExecute(Monster monster, float fixedDeltaTime)
        {
            return;
        }
       

		
        
        /// <summary>
        /// The disappear countdown runs only after mDeadSkillOver is true. It starts at once on the
        /// path without a death skill and after the skill ends otherwise. IsDelete is set when
        /// AiNeedTime returns true for DeadDisappearTime.
        /// </summary>
        public override void Execute(Monster monster, float fDeltaTime)
        {
			if(mDeadSkillOver)
			{
				monster.IsDie=true;
				if (monster.AiNeedTime(monster.Attribute.mMonsterProperty.DeadDisappearTime, fDeltaTime))
	            {
					monster.IsDelete=true;
				}
            }
            
            // Self-exploding monsters are deleted on the first Execute, without waiting for
            // DeadDisappearTime.
            if (monster.mSelfExplode)
            {
                if (monster.GetDynamicModel().GetCanBeBlocked())
                {
                    monster.GetDynamicModel().SetCanBeBlocked(false);
                }
                monster.IsDelete = true;
            }
        }
        
        /// <summary>
        /// Reverses Enter's flag changes so the monster can be blocked, moved and targeted again.
        /// </summary>
        public override void Exit(Monster monster)
        {
            monster.GetDynamicModel().SetCanBeBlocked(true);
            if (monster.GetDynamicModel().mPreGameObj.CharacterController != null)
            {
                monster.GetDynamicModel().mPreGameObj.CharacterController.enabled = true;
            }
			monster.mCanBeTarget=true;
            
            mCurEPState = EPState.EnterBegin;
			monster.IsInDead = false;
        }
        
        /// <summary>
        /// Only the end of the death skill and EN_MONSTER_REBORN are consumed. Every other command
        /// returns false, so a dying monster does not react to attacks, hits or movement here.
        /// Reborn is consumed without a state change.
        /// </summary>
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
			// The end of the death skill does what the path without a death skill did in Enter: it
			// sets IsDie, removes buffs, broadcasts EN_MONSTER_DIED with the monster as
			// "DeathUnit", and reports the death to the region server in real-time team play.
			if (mDeadSkillCfg != null && evt.GetName() == EEventName.EN_SkillEND_CMD)
			{
				if ((string)(evt.GetParam("SkillName")) == mDeadSkillCfg.strSkillResName)
				{
				
					monster.IsDie=true;
					mDeadSkillOver=true;
					monster.RemoveAllBuff();
					Event e_monsterdied=Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTER_DIED);
					e_monsterdied.AddParam("DeathUnit",monster);
					Singleton<EventManager>.GetSingleton().PostEvent(e_monsterdied);
		        	if (Region.IsRealTimeTeam) 
		        	{
		        		Singleton<RegionServerManager>.GetSingleton().SyncMonsterDead(monster.mSycServerID);
		        	}
				}
                else
                {
                    Debug.Log("1111");
                }
                
				return true;
			}	
            else if (evt.GetName() == EEventName.EN_MONSTER_REBORN)
            {
                return true;
            }
            return false;
        }

				private SkillPropertyCfg mDeadSkillCfg;
				private bool mDeadSkillOver=true;
    }
}
