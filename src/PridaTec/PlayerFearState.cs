/*
 * Keeps a feared unit wandering. It picks a random point within mFearRadius of itself, runs toward
 * it along a NavMesh path, and picks a new point on arrival or after about two seconds. Enter
 * chooses the first point and faces it, and Execute rebuilds the path every frame and steps the
 * CharacterController toward the current corner. OnEvent leaves the state on abnormal, death,
 * freeze or fear-end commands, and plays hit reactions without leaving.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class PlayerFearState : State<Player>
    {
        /// <summary>
        /// Reused by NavMesh.CalculatePath every frame, so no new path object is created per frame.
        /// </summary>
        NavMeshPath mPath = new NavMeshPath();
        /// <summary>
        /// Index of the next corner to head for; reset to 0 whenever a new destination is chosen.
        /// </summary>
        private int mCurCorner = 0;
        private bool mNavigationOver; // 导航完成标记
        private Vector3 mDestination;
        /// <summary>
        /// Seconds after which a new random destination is forced, even if the current one was not
        /// reached.
        /// </summary>
        private float mFearIntervalTime = 2;
        private float mCurFearTime = 0;
        /// <summary>
        /// Passed as both radius arguments of GetAroundRandomPos when a destination is chosen.
        /// </summary>
        private float mFearRadius = 4;
        public override int StateType()
        {
            return (int)UnitStateType.Fear;
        }
        public override void Enter(Player monster, Event evt, bool local = true)
        {
            // Chooses the destination around the current position; the flattened direction then
            // turns the model to face it by yaw only.
            CommonUtils.GetAroundRandomPos(monster.GetPosition(), monster.GetPosition(), ref mDestination, mFearRadius, mFearRadius, monster.GetBodyRadius());
            Vector3 vTDir = mDestination - monster.GetDynamicModel().GetTransform().position;
            vTDir.y = 0;
            monster.GetDynamicModel().GetTransform().rotation = Quaternion.LookRotation(vTDir);
            // Units whose speed is effectively zero (at most 1e-5) idle in place instead of
            // running; Execute likewise skips movement for them.
            if (monster.GetMoveSpeed() <= 1e-05f)
            {
                monster.PlayAction(SKILL_ACTION_TYPE.Idle);
            }
            else
            {
                monster.PlayAction(SKILL_ACTION_TYPE.Run);
            }
            mNavigationOver = false;
            mCurCorner = 0;
            mCurEPState = EPState.EnterOver;
        }
        public override void Execute(Player player, float fDeltaTime)
        {
            // Units with a sync component that has no sender are left untouched here: no movement
            // and no fear timer update.
            if (player.RealPVPsyncComponent != null && player.RealPVPsyncComponent.mSender == null)
                return;
            if (!(player.GetMoveSpeed() < 1e-05f))
            {
                // The path is rebuilt from the current position each frame while mCurCorner keeps
                // its value; corner 0 lies at or near the start point, inside the 0.5
                // squared-distance threshold, so the loop below skips it.
                NavMesh.CalculatePath(player.GetPosition(), mDestination, -1, mPath);
                if (mPath.status == NavMeshPathStatus.PathComplete)
                {
                    if (mCurCorner < mPath.corners.Length)
                    {
                        Vector3 dir = mPath.corners[mCurCorner] - player.GetPosition();
                        // A corner within sqrt(0.5), about 0.71 units, counts as reached; running
                        // past the last corner ends navigation for this destination.
                        while (dir.sqrMagnitude <= 0.5f)
                        {
                            mCurCorner++;
                            if (mCurCorner == mPath.corners.Length)
                            {
                                mNavigationOver = true;
                                break;
                            }
                            dir = mPath.corners[mCurCorner] - player.GetPosition();
                        }
                        if (!mNavigationOver)
                        {
                            Vector3 vOldPos = player.GetPosition();
                            dir.Normalize();
                            dir.y = -Mathf.Max(player.Controller.Controller.stepOffset, dir.magnitude);
                            dir.y = 0;
                            // The flattened vector is zero only when the corner lies straight
                            // above or below; the unit then neither moves nor turns.
                            if (dir != Vector3.zero)
                            {
                                // Moves speed × deltaTime along the flat direction; for example,
                                // speed 5 in a 0.02 s frame gives 0.1 units.
                                player.Controller.Controller.Move(dir * fDeltaTime * player.GetMoveSpeed());
                                player.SetRotation(Quaternion.LookRotation(dir));
                            }
                        }
                    }
                    else
                    {
                        mNavigationOver = true;
                    }
                }
            }
            // The timer is checked before it is increased, so the forced re-pick happens on the
            // first frame after mCurFearTime exceeds 2 s; the timer also runs for units that
            // cannot move.
            if (mCurFearTime > mFearIntervalTime)
            {
                mNavigationOver = true;
                mCurFearTime = 0;
            }
            else
            {
                mCurFearTime += fDeltaTime;
            }
            // A new random point is picked around the current position and corner tracking
            // restarts.
            if (mNavigationOver)
            {
                mNavigationOver = false;
                mCurCorner = 0;
                CommonUtils.GetAroundRandomPos(player.GetPosition(), player.GetPosition(), ref mDestination, mFearRadius, mFearRadius, player.GetBodyRadius());
            }
        }
        public override void Exit(Player monster)
        {
            // The AI script hook chase_exit runs first; when it returns true, Exit stops before
            // resetting mCurEPState.
            if (Singleton<AiManager>.GetSingleton().CallScript(monster, "chase_exit"))
            {
                return;
            }
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // Before Enter completes, every event is reported as handled.
            if (mCurEPState == EPState.EnterBegin)
                return true;

            if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                player.ChangeState((int)UnitStateType.Abnormal, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                player.ChangeState((int)UnitStateType.PlayerDead, evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BINGDONG_CMD)
            {
                player.ChangeState((int)UnitStateType.Frozen, evt);
                return true;
            }
            if (evt.GetName() == EEventName.EN_FEAE_END_CMD)
            {
                player.ChangeState((int)UnitStateType.Idle, evt);
                return true;
            }
            if (evt.GetName() == EEventName.EN_BEHIT)
            {
                // A hit plays BeHit without leaving fear; Random.Range(0, 100) yields 0–99, so the
                // values 51–99, 49 out of 100, strip the sound elements from every phase of that
                // hit skill.
                FxSkill fxSkill = player.PlayAction(SKILL_ACTION_TYPE.BeHit);
                if (fxSkill != null && UnityEngine.Random.Range(0, 100) > 50)
                {
                    for (int i = 0; i < fxSkill.skillPhaseList.Count; i++)
                    {
                        fxSkill.skillPhaseList[i].DeleteAllSoundElement();
                    }
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD && ((string)(evt.GetParam("SkillName"))).StartsWith("BeHit"))
            {
                // When a BeHit skill ends, the Run or Idle loop comes back, chosen by the same
                // speed test as in Enter.
                if (player.GetMoveSpeed() <= 1e-05f)
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Idle);
                }
                else
                {
                    player.PlayAction(SKILL_ACTION_TYPE.Run);
                }
                return true;
            }
            return false;
        }
    }
}
