/*
 * Freezes a player. Entering stops the current skill and pauses the animator, and leaving sets
 * animator speed back to 1. While frozen, OnEvent lets only the death, victory and freeze-end
 * commands move the unit on, to the dead, victory or idle state. In server real-time PVP, Execute
 * counts frame time; once the count passes three seconds it asks the server for the hit-retreat
 * state and starts counting again.
 */
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class PlayerBingDongState : State<Player>
    {
        /// <summary>
        /// Seconds counted by Execute since Enter or since the last hit-retreat request. Enter
        /// resets it to zero.
        /// </summary>
        float mCurTime = 0;

        public override int StateType ()
        {
            return (int)EState.EST_BINGDONG;
        }

        public override void Enter(Player player, Event evt, bool local = true)
        {
            player.GetDynamicModel().BreakCurSkill(false);
            player.GetDynamicModel().mAnimator.speed = 0;
            mCurTime = 0;
            mCurEPState = EPState.EnterOver;
        }

        public override void Exit(Player player)
        {
            player.GetDynamicModel().mAnimator.speed = 1.0f;
            mCurEPState = EPState.EnterBegin;
        }

        public override void Execute(Player unit, float fDeltaTime)
        {
            if (GameManager.GetSingleton().IsServerRealPVP == true)
            {
                // The check runs before this frame's delta is added, so the request goes out on
                // the first frame after the count has passed 3.0.
                if (mCurTime> 3.0f)
                {
                    mCurTime = 0;
                    NetProto.CCMsgRequestState tempMsg = new NetProto.CCMsgRequestState();
                    tempMsg.wj = Skill.FillMessageData(unit);
                    tempMsg.state = (int)EState.EST_HITRETREAT;
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestState, tempMsg);
                    return;
                }
                mCurTime += fDeltaTime;
            }
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // Until Enter has finished, or after Exit, every event is reported as handled and
            // nothing else happens.
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.mName == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)EState.EST_DEAD ,evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_VICTORY_CMD)
            {
                player.ChangeState((int)EState.EST_VICTORY,evt);
                return true;
            }
            else if (evt.mName == EEventName.EN_BINGDONG_END_CMD)
            {
                player.ChangeState((int)EState.EST_IDLE,evt);
                return true;
            }
            return false;
        }
    }
}
