/*
 * Plays a monster's entrance. If the monster has a skill in its COMESKILL slot, it finds a target,
 * turns and casts that skill; otherwise the generic Come action plays. In server real-PVP mode,
 * the main AI client first sends two sync events: the state change, and the skill cast with a new
 * skill guid and a millisecond timestamp. Every client, main or not, then plays the skill with the
 * same guid. The state lasts until the entrance action or skill ends and then goes idle. Death,
 * freezing, hits and fear interrupt it.
 */
using UnityEngine;

using NetProto;
namespace PridaTec
{
    public class MonsterComeState : State<Monster>
    {
        /// <summary>
        /// Kept so OnEvent can recognise the end of the entrance skill by its resource name. It
        /// stays null until a come skill is found.
        /// </summary>
        SkillPropertyCfg mComeSkillCfg;
        public override int StateType() { return (int)MonsterState.EMS_COME; }
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            Monster.SkillCD skillCD = monster.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_COMESKILL) as Monster.SkillCD;

            FxSkill fxSkill = null;

            if (skillCD != null)
            {
                mComeSkillCfg = skillCD.Skill;

                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // skillGuid is a static counter shared with PlayerAttackState. It is
                    // incremented first, so this cast gets a new id that is used both in the
                    // message and in PlaySkill.
                    PlayerAttackState.skillGuid++;
                    int skillGuid = PlayerAttackState.skillGuid;

                    BaseController bc = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;

                    bool isMainAi = AiManager.GetSingleton().isMainAI();
                    if (isMainAi)
                    {
                        CCMsgSyncEvent ccsyncE = new CCMsgSyncEvent();
                        ccsyncE.sync_wj = Skill.FillMessageData(monster);
                        ccsyncE.event_type = (int)MonsterState.EMS_COME;
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, ccsyncE, ENetSession.ENS_C2S);

                        ccsyncE = new CCMsgSyncEvent();
                        ccsyncE.sync_wj = Skill.FillMessageData(monster);
                        ccsyncE.event_type = (int)EEventName.EN_SKILL_EVENT;
                        ccsyncE.skill_info = new CCMsgSkillInfo();
                        ccsyncE.skill_info.skill_id = (int)mComeSkillCfg.uId;
                        ccsyncE.skill_info.skill_guid = skillGuid;
                        // The Unix epoch is converted to local time, so subtracting it from local
                        // Now gives milliseconds since the epoch. For example, 1.5 s past the
                        // epoch becomes 1500.
                        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                        ccsyncE.skill_info.server_time = (long)((System.DateTime.Now - startTime).TotalSeconds * 1000);

                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, ccsyncE, ENetSession.ENS_C2S);
                    }

                    monster.FindTarget(null);
                    monster.AiRotate();

                    // The last argument is true on every client except the main AI client.
                    fxSkill = monster.PlaySkill(mComeSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mComeSkillCfg.uId, skillGuid, !isMainAi);

                    Debug.Log("play skill id " + mComeSkillCfg.uId + " skillGuid : " + skillGuid);

                    if (isMainAi && monster.RealPVPsyncComponent != null)
                    {
                        // Pushes the monster's sync data at once, right after the cast starts.
                        monster.RealPVPsyncComponent.SyncImmdiately();
                    }
                    
                }
                else
                {
                    monster.FindTarget(null);
                    monster.AiRotate();

                    fxSkill = monster.PlaySkill(mComeSkillCfg.strSkillResName, 1, SkillPhaseType.perform, mComeSkillCfg.uId);
                }
            }
            else
            {
                SKILL_ACTION_TYPE eat = SKILL_ACTION_TYPE.Come;

                fxSkill = monster.PlayAction(eat, 1.0f, true);
                // Exit calls RestoreAlwaysAnimation on every path, including the skill path that
                // never called AlwaysAnimation.
                monster.GetDynamicModel().AlwaysAnimation();
            }

            // Both branches must produce a skill, because it is dereferenced here.
            fxSkill.Update(0); // 防止第一帧延迟

            mCurEPState = EPState.EnterOver;
        }
        public override void Execute(Monster monster, float fDeltaTime)
        {

        }
        public override void Exit(Monster unit)
        {
            unit.GetDynamicModel().RestoreAlwaysAnimation();

            mCurEPState = EPState.EnterBegin;
        }
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }

            if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string strSkillName = (string)(evt.GetParam("SkillName"));
                // Either the generic Come action name or the configured skill's resource name ends
                // the entrance.
                if (strSkillName == SKILL_ACTION_TYPE.Come.ToString() ||
                    (mComeSkillCfg != null && strSkillName == mComeSkillCfg.strSkillResName))
                {
                    monster.ChangeState((int)MonsterState.EMS_IDLE, evt, true);
                }
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_DEAD, evt, true);
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_BINGDONG, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                monster.ChangeState((int)MonsterState.EMS_BEATTACK, evt, true);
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
