/*
 * Idle behaviour for player units. Enter plays idle and, in server real-PVP, marks idles that came
 * from remote and reports local idles of units owned by the main player or robot units. Each
 * Execute may show a random shout line, and counts down a delay before requesting a fight voice.
 * On receiving clients, it also switches between run and idle animations as sync data starts and
 * stops. OnEvent sends commands to move, attack, hit, navigation, freeze, fear and other states.
 */
using UnityEngine;
using System.Collections.Generic;

using NetProto;
namespace PridaTec
{
	public class PlayerIdleState : State<Player>
	{
        public override int StateType() {return (int)PlayerState.EPS_IDLE;}
		public override void Enter(Player player, Event evt, bool local=true)
		{
			FxSkill skill = player.PlayAction (SKILL_ACTION_TYPE.Idle, 1.0f, true);
            // The voice delay is reloaded from config on every entry.
            mFightVoiceDelayTime = Singleton<FightCfg>.GetSingleton().mFightVoiceDelayTime;
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                if (!local)
                {
                    skill.fromRemote = true;
                }
                WuJiang wj = player as WuJiang;
                // Reported only for local entries of units with WuJiangInfo whose parent is the
                // main player, or of robot units.
                if (GameManager.GetSingleton().IsServerRealPVP && wj != null && wj.WuJiangInfo != null
                    && (wj.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid ||
                    wj.mIsRobotWuJiang) && local)
                {
                    CCMsgSyncEvent ccsyncE = new CCMsgSyncEvent();

                    ccsyncE.sync_wj = Skill.FillMessageData(wj);
                    ccsyncE.event_type = evt == null ? (int)EEventName.EN_IDLE_CMD : ((int)evt.GetName());

                    // An idle that follows a BeHit animation is sent with the BeHit action type.
                    // Other idles leave that field at its default.
                    if (evt != null && evt.HasParam("SkillName") && ((string)evt.GetParam("SkillName")).StartsWith("BeHit"))
                    {
                        ccsyncE.skill_action_type = NetProto.E_SKILL_ACTION_TYPE.E_SAT_BeHit;
                    }
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent, ccsyncE, ENetSession.ENS_C2S);
                }
            }

            mCurEPState = EPState.EnterOver;
		}
		public override void Execute(Player player, float fDeltaTime)
		{
            WuJiang wuJiang = player as WuJiang;
            if (wuJiang != null && wuJiang.mIsTalkOverIntervalTime)
            {
                List<string> listStr = wuJiang.Attribute.mWuJiangPropertyCfg.mIdleHanHuaStrs;
                int count = listStr.Count;
                if (count > 0)
                {
                    // Range(0, 99) yields 0 to 98. The 58 values above 40 show a line, and the
                    // other 41 values start a cooldown.
                    int probability = 40; //概率是40%;
                    if (!mHanHuaFailed)
                    {
                        if (UnityEngine.Random.Range(0, 99) > probability)
                        {
                            // The integer Range excludes its upper bound, so the index is always
                            // between 0 and count - 1.
                            int index = UnityEngine.Random.Range(0, count);
                            string str = listStr[index];
                            wuJiang.CreateTalkUI(str, 1.0f);
                        }
                        else 
                        {
                            mHanHuaFailed = true;
                            mHanHuaFailedTime = Time.realtimeSinceStartup;
                        }
                    }
                    if (mHanHuaFailed) 
                    {
                        // After a failed roll, rolls pause for a third of the unit's talk
                        // interval. For example, an interval of 9 s gives a 3 s pause.
                        if (Time.realtimeSinceStartup - mHanHuaFailedTime > (wuJiang.mTalkIntervalTime / 3))
                        {
                            mHanHuaFailed = false;
                        }
                    }
                }
            }
            if (player.GetType() == UnitType.UT_WuJiang)
            {
                // Once the delay reaches zero, the fight voice is requested on every later frame
                // while the unit stays idle.
                if (mFightVoiceDelayTime <= 0.0f)
                {
                    RoleVoiceManager.GetSingleton().WantPlayVoice(player as WuJiang, RoleVoiceType.FightNormal);
                }
                else
                {
                    mFightVoiceDelayTime -= fDeltaTime;
                }
            }
            // On receiving clients, run plays once when sync data flows and straight-line
            // displacement is finished. Idle plays once when the sync stops. mPlayRunAction keeps
            // either animation from restarting every frame.
            if (player.RealPVPsyncComponent != null && player.RealPVPsyncComponent.mReceiver != null)
            {
                if (! mPlayRunAction &&  player.RealPVPsyncComponent.mReceiver.isSyn() && player.isRectlinerDisplaceFinished())
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Run);
                    mPlayRunAction = true;
                }
                else if (mPlayRunAction && !player.RealPVPsyncComponent.mReceiver.isSyn())
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Idle);
                    mPlayRunAction = false;
                }
            }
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

			if (evt.GetName() == EEventName.EN_MOVE_CMD)
			{
				player.ChangeState((int)PlayerState.EPS_MOVE, evt);
				return true;
			}
            else if (evt.GetName() == EEventName.EN_ATTACK_CMD)
			{
				player.ChangeState((int)PlayerState.EPS_ATTACK, evt);
				return true;
			}
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                player.ChangeState((int)PlayerState.EPS_BEHIT, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_ABNORMAL, evt);
                return true;
            }
			else if (evt.GetName() == EEventName.EN_NAVIGATION_CMD)
			{
                // Navigation is taken only when the move speed is above 0.001. Otherwise the event
                // is not consumed.
                if (player.GetMoveSpeed() > 0.001f)
                {
                    player.ChangeState((int)PlayerState.EPS_NAVIGATION, evt);
                    return true;
                }
			}
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_DEAD, evt);
                return true;
            }
			else if (evt.GetName() == EEventName.EN_ENTER_MINGJIANG)
			{
				// This branch changes state but still returns false.
				player.ChangeState((int)PlayerState.EPS_MJ, evt);
			}
            else if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_VICTORYSTATE, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BORN_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_BORN, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SPEEDTO_ATTACK)
            {
                player.ChangeState((int)PlayerState.EPS_SPEETTO, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_BINGDONG, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_FEAR, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                player.ChangeState((int)PlayerState.EPS_IDLE, evt);
                return true;
            }
			return false;
		}
        /// <summary>
        /// Set after a failed shout roll, and cleared once a third of the talk interval has passed
        /// since mHanHuaFailedTime.
        /// </summary>
        bool mHanHuaFailed;
        float mHanHuaFailedTime;
        /// <summary>
        /// Seconds left before fight voices are requested. It is loaded from FightCfg in Enter.
        /// </summary>
        float mFightVoiceDelayTime = 0.0f;
        /// <summary>
        /// Whether the receiver-side run animation is currently playing.
        /// </summary>
        bool mPlayRunAction = false;
	}
}
