/*
 * Holds a monster in place and sometimes shows one of its idle talk lines. In real PVP it switches
 * between run and idle animations to follow what the sync receiver reports. Enter plays idle and
 * lets the idle_enter script take over if it handles the entry; otherwise it sends a sync event.
 * Execute rolls for talk and watches the sync receiver. OnEvent maps commands to other monster
 * states once entry is done, and Exit runs idle_exit.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MonsterIdleState : State<Monster>
    {
        /// <summary>
        /// Set when a talk roll fails; rolling then pauses for a third of the monster's talk
        /// interval.
        /// </summary>
        private bool mHanHuaFailed;
        private float mHanHuaFailedTime;
        /// <summary>
        /// Records whether the sync logic last started Run, so Run and Idle are each played once
        /// per change rather than every frame.
        /// </summary>
        private bool mPlayRunAction;

        public override int StateType()
        {
            return 1;
        }

        /// <summary>
        /// Plays idle before the AI script runs; a script that handles idle_enter skips the network
        /// sync but still marks the state EnterOver so OnEvent handles events.
        /// </summary>
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            monster.PlayAction(SKILL_ACTION_TYPE.Idle, 1f);
            if (Singleton<AiManager>.GetSingleton().CallScript(monster, "idle_enter"))
            {
                this.mCurEPState = EPState.EnterOver;
                return;
            }
            if (GameManager.GetSingleton().IsServerRealPVP && local && Singleton<AiManager>.GetSingleton().isMainAI())
            {
                NetProto.CCMsgSyncEvent request = new NetProto.CCMsgSyncEvent();
                request.sync_wj = Skill.FillMessageData(monster);
                // With no event, 1 is sent as the event type; skill_action_type is set only when
                // the triggering skill name starts with BeHit.
                request.event_type = (evt != null) ? (int) evt.GetName() : 1;
                if ((evt != null) && evt.HasParam("SkillName") && ((string) evt.GetParam("SkillName")).StartsWith("BeHit"))
                {
                    request.skill_action_type = NetProto.E_SKILL_ACTION_TYPE.E_SAT_BeHit;
                }
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, request, ENetSession.ENS_C2S);
            }
            this.mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Monster monster, float fDeltaTime)
        {
            if (monster.mIsTalkOverIntervalTime)
            {
                List<string> idleHanHuaStrs = monster.Attribute.mMonsterProperty.mIdleHanHuaStrs;
                int count = idleHanHuaStrs.Count;
                if (count > 0)
                {
                    // Random.Range with ints excludes the upper bound, so rolls run from 0 to 98,
                    // and 58 of the 99 values (41 to 98) show a line.
                    int talkThreshold = 40;
                    if (!this.mHanHuaFailed)
                    {
                        if (UnityEngine.Random.Range(0, 0x63) > talkThreshold)
                        {
                            int index = UnityEngine.Random.Range(0, count);
                            monster.CreateTalkUI(idleHanHuaStrs[index], 1f);
                        }
                        else
                        {
                            this.mHanHuaFailed = true;
                            this.mHanHuaFailedTime = Time.realtimeSinceStartup;
                        }
                    }
                    // The failure cooldown uses real time since startup, so it is not affected by
                    // time scale. Example: a talk interval of 9 gives a 3-second wait before
                    // rolling again.
                    if (this.mHanHuaFailed && ((Time.realtimeSinceStartup - this.mHanHuaFailedTime) > (((float) monster.mTalkIntervalTime) / 3f)))
                    {
                        this.mHanHuaFailed = false;
                    }
                }
            }
            if (monster.RealPVPsyncComponent != null)
            {
                if (monster.RealPVPsyncComponent.mReceiver != null)
                {
                    // Run starts only after any straight-line displacement has finished, and Idle
                    // returns as soon as the receiver stops syncing.
                    if ((!this.mPlayRunAction && monster.RealPVPsyncComponent.mReceiver.isSyn()) && monster.isRectlinerDisplaceFinished())
                    {
                        monster.PlayAction(SKILL_ACTION_TYPE.Run, 1f);
                        this.mPlayRunAction = true;
                    }
                    else if (this.mPlayRunAction && !monster.RealPVPsyncComponent.mReceiver.isSyn())
                    {
                        monster.PlayAction(SKILL_ACTION_TYPE.Idle, 1f);
                        this.mPlayRunAction = false;
                    }
                }
            }
        }

        public override void Exit(Monster monster)
        {
            // Resetting to EnterBegin makes OnEvent swallow events until Enter runs again.
            this.mCurEPState = EPState.EnterBegin;
            Singleton<AiManager>.GetSingleton().CallScript(monster, "idle_exit");
        }

        public override bool OnEvent(Monster monster, Event evt)
        {
            if (this.mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_ABNORMAL, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_BEHIT)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_BEHIT, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_DEAD, evt, true);
                return true;
            }
            // Navigation commands change state only when the monster can move; otherwise they fall
            // through and end up unhandled.
            if (evt.GetName() == EEventName.EN_NAVIGATION_CMD && monster.GetMoveSpeed() > 0f)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_CHASE, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_ATTACK, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_BINGDONG, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_NAVIGATION_TO_POS_CMD && monster.GetMoveSpeed() > 0f)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_NAVIGATION_TO_POS, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_FEAR, evt, true);
                return true;
            }
            // EN_IDLE_CMD requests the idle state again; any other event returns false.
            if (evt.GetName() != EEventName.EN_IDLE_CMD)
            {
                return false;
            }
            monster.ChangeState((int)EStateType.ESTATE_MONSTER_IDLE, evt, true);
            return true;
        }
    }
}
