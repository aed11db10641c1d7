/*
 * Plays a player unit's spawn animation. A local spawn uses the Come skill when the model has one
 * and Born otherwise; a remote spawn takes the action from the event. In server real-PVP outside
 * arena-like modes, local spawns of units owned by the main player, or of robot units, are
 * reported to the server. The state moves to idle on an idle command or when the Come animation
 * ends.
 */
using UnityEngine;

using NetProto;
namespace PridaTec
{
    public class PlayerBornState : State<Player>
    {
        public override int StateType() {return (int)PlayerState.EPS_BORN;}
		public override void Enter(Player player, Event evt, bool local=true)
		{
            if (player == null)
            {
                return;
            }

            // The target is cleared on every spawn.
            player.Target = null;

            SKILL_ACTION_TYPE eat = SKILL_ACTION_TYPE.Born;
            if (local)
            {
                if (FxSkillManager.Instance().HasSkill("Come", player.GetDynamicModel()))
                {
                    eat = SKILL_ACTION_TYPE.Come;
                }
                
            }
            else
            {
                // A remote event must carry "skillActionType" as the network enum, which is then
                // cast to the local action type.
                eat = (SKILL_ACTION_TYPE)(E_SKILL_ACTION_TYPE)(evt.GetParam("skillActionType"));
            }

			FxSkill skill = player.PlayAction(eat, 1.0f, true);

            WuJiang wj = player as WuJiang;
            if (GameManager.GetSingleton().IsServerRealPVP && wj != null 
                && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid ||
                wj.mIsRobotWuJiang) && local)
            {
                PublicEnum.ERegionType mapgroup = Region.getCurRegionType();

                if (!GameManager.GetSingleton().IsJJCLike())
                {
                    CCMsgSyncEvent ccsyncE = new CCMsgSyncEvent();

                    ccsyncE.sync_wj = Skill.FillMessageData(player);
                    // A null event is reported as EN_BORN_CMD.
                    ccsyncE.event_type = evt == null ? (int)EEventName.EN_BORN_CMD : ((int)evt.GetName());
                    ccsyncE.skill_action_type = (E_SKILL_ACTION_TYPE)eat;
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, ccsyncE, ENetSession.ENS_C2S);
                }
            }

            mCurEPState = EPState.EnterOver;
		}
		public override void Execute(Player player, float fDeltaTime)
		{

		} 
		public override void Exit(Player player)
		{
            mCurEPState = EPState.EnterBegin;
		}
		public override bool OnEvent(Player player, Event evt)
		{
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
			if (evt.GetName() == EEventName.EN_IDLE_CMD)
			{
				player.ChangeState((int)PlayerState.EPS_IDLE, evt);
				return true;
			}
			else if (evt.GetName() == EEventName.EN_DEAD_CMD)
			{
				player.ChangeState((int)PlayerState.EPS_DEAD, evt);
				return true;
			}
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string strSkillName = (string)(evt.GetParam("SkillName"));
                // Only the end of a Come animation leaves this state. When Born ends, the unit
                // waits for an idle command.
                if (strSkillName.StartsWith(SKILL_ACTION_TYPE.Come.ToString()))
                {
                    player.ChangeState((int)PlayerState.EPS_IDLE, evt);
                }
            }
			return false;
		}
    }
}
