/*
 * Chases the monster's current target along a NavMesh path. It hands control back to idle when the
 * path runs out, the monster stalls, or the target is gone, dead or inactive. Enter picks the
 * animation, syncs it to other clients in real PVP, resets the navigation counters and runs the
 * chase_enter script. Execute recomputes the path every second frame and steps toward the next
 * unreached corner at the monster's move speed. OnEvent turns incoming commands into state changes
 * once Enter has finished.
 */
namespace PridaTec
{
    using System;
    using UnityEngine;

    public class MonsterChaseState : State<Monster>
    {
        private NavMeshPath mPath = new NavMeshPath();
        private int mCurCorner;
        private float mNoMoveTime;
        private float mColliedNoMoveTime;
        private float mMoveRoundTime;
        private bool mNavigationOver;
        private bool twoFrameUpdate;
        private Vector3 oldPos1 = Vector3.zero;
        private Vector3 oldPos2 = Vector3.zero;
        private bool changeRemPos = true;

        public override int StateType()
        {
            // Matches this state's index in the MonsterStates factory table.
            return 2;
        }

        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            monster.AiRotate();
            // A local monster runs unless its run speed is effectively zero. A remote one plays
            // the action named by the event's skillName parameter, so evt must not be null in that
            // case.
            SKILL_ACTION_TYPE skillName = SKILL_ACTION_TYPE.Run;
            if (local)
            {
                if (monster.Attribute.mMonsterProperty.RunSpeed <= 0.00001f)
                {
                    skillName = SKILL_ACTION_TYPE.Idle;
                }
            }
            else
            {
                skillName = (SKILL_ACTION_TYPE)evt.GetParam("skillName");
            }
            monster.PlayAction(skillName, 1f);
            if (GameManager.GetSingleton().IsServerRealPVP && local && Singleton<AiManager>.GetSingleton().isMainAI())
            {
                NetProto.CCMsgSyncEvent request = new NetProto.CCMsgSyncEvent();
                request.sync_wj = Skill.FillMessageData(monster);
                // Without an event, 15 is sent as the event type.
                request.event_type = (evt != null) ? (int) evt.GetName() : 15;
                request.skill_action_type = (NetProto.E_SKILL_ACTION_TYPE) skillName;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, request, ENetSession.ENS_C2S);
                if (monster.RealPVPsyncComponent != null)
                {
                    monster.RealPVPsyncComponent.SyncImmdiately();
                }
            }
            // Reset on each entry so corners or stall time from an earlier chase cannot end this
            // one early.
            this.mNavigationOver = false;
            this.mCurCorner = 0;
            this.mNoMoveTime = 0f;
            this.mColliedNoMoveTime = 0f;
            this.mMoveRoundTime = 0f;
            Singleton<AiManager>.GetSingleton().CallScript(monster, "chase_enter");
            this.mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Monster monster, float fDeltaTime)
        {
            if ((monster.Target == null) || monster.Target.IsDie || !monster.Target.GetDynamicModel().mGameObject.gameObject.activeSelf)
            {
                // This requests idle but does not return; the move block below still runs while a
                // target object exists.
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_IDLE, null, true);
            }
            if ((monster.Target != null) && (monster.Attribute.mMonsterProperty.RunSpeed >= 0.00001f))
            {
                // The path is recalculated on every other call and restarts at corner 0; in
                // between, the stored path and corner index are reused. Area mask -1 allows all
                // NavMesh areas.
                this.twoFrameUpdate = !this.twoFrameUpdate;
                if (this.twoFrameUpdate)
                {
                    NavMesh.CalculatePath(monster.GetPosition(), monster.Target.GetPosition(), -1, this.mPath);
                    this.mCurCorner = 0;
                }
                // With a partial or invalid path the monster does not move this frame.
                if (this.mPath.status == NavMeshPathStatus.PathComplete)
                {
                    if (this.mCurCorner < this.mPath.corners.Length)
                    {
                        Vector3 a = this.mPath.corners[this.mCurCorner] - monster.GetPosition();
                        // Corners within about 0.71 units (squared distance 0.5) count as reached,
                        // and passing the last corner ends navigation.
                        while (a.sqrMagnitude <= 0.5f)
                        {
                            this.mCurCorner++;
                            if (this.mCurCorner == this.mPath.corners.Length)
                            {
                                this.mNavigationOver = true;
                                break;
                            }
                            a = this.mPath.corners[this.mCurCorner] - monster.GetPosition();
                        }
                        if (!this.mNavigationOver)
                        {
                            // oldPos1 and oldPos2 take turns holding the position from before the
                            // move, so the check below compares against the position from before
                            // the previous frame's move, covering two frames of motion.
                            if(changeRemPos){
                                oldPos1 = monster.GetPosition();
                            }
                            else{
                                oldPos2 = monster.GetPosition();
                            }
                            a.Normalize();
                            // y is cleared after normalizing, so on a slope the horizontal step is
                            // shorter than move speed × deltaTime. A purely vertical direction
                            // becomes zero, so the monster neither moves nor turns.
                            a.y = 0f;
                            if (a != Vector3.zero)
                            {
                                monster.Controller.MoveByDisplace(a * fDeltaTime * monster.GetMoveSpeed());
                                monster.SetRotation(Quaternion.LookRotation(a));
                            }
                            if(changeRemPos){
                                // Stall time grows only on the frames that run this check, by one
                                // frame's deltaTime each time, and only Enter resets it; once it
                                // reaches 1 the chase ends.
                                if((monster.GetPosition() - (changeRemPos ? oldPos2 : oldPos1)).magnitude < 0.02f){
                                    this.mNoMoveTime += fDeltaTime;
                                    if(this.mNoMoveTime >= 1){
                                        this.mNavigationOver = true;
                                    }
                                }
                            }
                            changeRemPos = !changeRemPos;
                        }
                    }
                    else
                    {
                        // An empty corner list, or a corner index already past the end, also ends
                        // the chase.
                        this.mNavigationOver = true;
                    }
                }
            }
            if (this.mNavigationOver)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_IDLE, null, true);
            }
        }

        public override void Exit(Monster monster)
        {
            // Back to EnterBegin so OnEvent swallows events until the next Enter completes.
            this.mCurEPState = EPState.EnterBegin;
            Singleton<AiManager>.GetSingleton().CallScript(monster, "chase_exit");
        }

        public override bool OnEvent(Monster monster, Event evt)
        {
            if (this.mCurEPState == EPState.EnterBegin)
            {
                // Returning true marks the event as handled, so events are absorbed rather than
                // passed on while the state is not entered.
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
            if (evt.GetName() == EEventName.EN_ATTACK_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_ATTACK, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_IDLE_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_IDLE, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_BINGDONG, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_FEAE_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_FEAR, evt, true);
                return true;
            }
            if (evt.GetName() == EEventName.EN_NAVIGATION_TO_POS_CMD)
            {
                monster.ChangeState((int)EStateType.ESTATE_MONSTER_NAVIGATION_TO_POS, evt, true);
                return true;
            }
            // Events not listed above, including EN_NAVIGATION_CMD, are left for the caller.
            return false;
        }
    }
}
