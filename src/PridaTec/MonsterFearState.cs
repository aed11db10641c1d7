/*
 * Makes a monster flee to random points. Enter reads the total time, re-pick interval, radius and
 * speed multiplier from the event, then picks a point around the monster, faces it, and plays run,
 * or idle when run speed is zero. Each Execute recomputes a NavMesh path to that point and moves
 * the character controller toward the current corner. Reaching the last corner, or the interval
 * timer running out, picks a new point. When a positive total time has passed, the monster returns
 * to idle. Clients that only receive real-PVP sync skip all of this.
 */
using UnityEngine;

namespace PridaTec
{
    public class MonsterFearState : State<Monster>
    {
        /// <summary>
        /// Index into mPath.corners of the corner being walked to. Each new destination resets it
        /// to 0.
        /// </summary>
        int mCurCorner = 0;
        /// <summary>
        /// One path object is reused and recalculated every frame.
        /// </summary>
        NavMeshPath mPath = new NavMeshPath();
        bool mNavigationOver = false;
        /// <summary>
        /// Interval and radius keep the last event's values, because Enter does not reset them. The
        /// defaults are 2 s and 4 units.
        /// </summary>
        float mFearIntervalTime = 2.0f;
        float mFearRadius = 4.0f;
        /// <summary>
        /// A value of -1 or below means no time limit. Enter resets it on every entry.
        /// </summary>
        float mFearAllTime = -1.0f;
        Vector3 mDestination;
        /// <summary>
        /// Time since the last destination pick, which Enter does not reset. mCurFearAllTime below
        /// is the total time spent in fear.
        /// </summary>
        float mCurFearTime = 0.0f;
        float mCurFearAllTime = 0.0f;
        float mOldSpeed;
        float mOldAnimatorSpeed;
        public override int StateType() { return (int)MonsterState.EMS_FEAR; }
        public override void Enter(Monster monster, Event evt, bool local = true)
        {
            mFearAllTime = -1.0f;
            mNavigationOver = false;
            mCurCorner = 0;
            mCurFearAllTime = 0.0f;
            // The run speed and animator speed are saved before SpeedUp scales RunSpeed. Exit
            // restores the run speed.
            mOldSpeed = monster.Attribute.mMonsterProperty.RunSpeed;
            mOldAnimatorSpeed = monster.GetDynamicModel().mAnimator.speed;
            float animaSpeed = 1.0f;
            // With a null event, run plays at 1.2x speed and RunSpeed is left unchanged.
            if (evt != null)
            {
                if (evt.HasParam("FearAllTime"))
                {
                    // Each parameter must be a boxed float, or the cast fails.
                    mFearAllTime = (float)(evt.GetParam("FearAllTime"));
                }
                if (evt.HasParam("FearItervalTime"))
                {
                    mFearIntervalTime = (float)(evt.GetParam("FearItervalTime"));
                }
                if (evt.HasParam("FearRadius"))
                {
                    mFearRadius = (float)(evt.GetParam("FearRadius"));
                }
                if (evt.HasParam("SpeedUp"))
                {
                    // SpeedUp scales RunSpeed, and the same value scales the animation speed.
                    monster.Attribute.mMonsterProperty.RunSpeed *= (float)(evt.GetParam("SpeedUp"));
                    animaSpeed *= (float)(evt.GetParam("SpeedUp"));
                }
            }
            else
            {
                animaSpeed = 1.2f;
            }

            // The same radius is passed as both bounds around the monster's current position,
            // along with its body radius.
            CommonUtils.GetAroundRandomPos(monster.GetPosition(), monster.GetPosition(), ref mDestination, mFearRadius, mFearRadius, monster.GetBodyRadius());

            // y is flattened so the monster only turns about the vertical axis.
            Vector3 forward = mDestination - monster.GetDynamicModel().GetTransform().position;
            forward.y = 0;
            monster.GetDynamicModel().GetTransform().rotation = Quaternion.LookRotation(forward);

			// A run speed at or below 0.00001 counts as unable to move.
			if (monster.Attribute.mMonsterProperty.RunSpeed <= 0.00001f)
			{
				monster.PlayAction (SKILL_ACTION_TYPE.Idle, 1.0f, true);
			}
			else
			{
				monster.PlayAction (SKILL_ACTION_TYPE.Run, animaSpeed, true);
			}
            mCurEPState = EPState.EnterOver;
        }
        public override void FixedExecute(Monster monster, float fixedDeltaTime)
        {

        }
        public override void Execute(Monster monster, float fDeltaTime)
        {
            if (monster.RealPVPsyncComponent != null)
            {
                if (monster.RealPVPsyncComponent.mSender == null) //接收者不进行移动同步
                {
                    return;
                }
            }

            if (monster.Attribute.mMonsterProperty.RunSpeed >= 0.00001f)
            {
                // An area mask of -1 allows every NavMesh area. The path is recalculated from the
                // current position on each frame.
                NavMesh.CalculatePath(monster.GetPosition(), mDestination, -1, mPath);
                if (mPath.status == NavMeshPathStatus.PathComplete)
                {
                    // When the corner index is already past the end, navigation counts as finished
                    // and a new point is picked below.
                    if (mCurCorner < mPath.corners.Length)
                    {
                        Vector3 subPos = mPath.corners[mCurCorner] - monster.GetPosition();
                        // A corner within about 0.71 units (squared distance 0.5) counts as
                        // reached. The loop skips every such corner, and reaching the last one
                        // ends navigation.
                        while (subPos.sqrMagnitude <= 0.5f)
                        {
                            mCurCorner++;
                            if (mCurCorner == mPath.corners.Length)
                            {
                                mNavigationOver = true;
                                break;
                            }
                            subPos = mPath.corners[mCurCorner] - monster.GetPosition();
                        }
                        if (mNavigationOver == false)
                        {
                            Vector3 prePos = monster.GetPosition();
                            subPos.Normalize();
                            subPos.y = -Mathf.Max(monster.Controller.Controller.stepOffset, subPos.magnitude);
							subPos.y = 0;
							// The horizontal direction is zero only when the corner is straight
							// above or below. In that case the monster neither moves nor turns
							// this frame.
							if (subPos != Vector3.zero) 
							{
								// Distance per frame is direction times frame time times move
								// speed. For example, speed 5 with a 0.02 s frame moves up to 0.1
								// units.
								monster.Controller.Controller.Move (subPos * fDeltaTime * monster.GetMoveSpeed ());
								monster.SetRotation(Quaternion.LookRotation(subPos)); 
							}
                        }
                    }
                    else
                    {
                        mNavigationOver = true;
                    }
                }
            }
            // After each interval (2 s by default), a new destination is forced even if the old
            // one was not reached.
            if (mCurFearTime > mFearIntervalTime)
            {
                mNavigationOver = true;
                mCurFearTime = 0.0f;
            }
            else
            {
                mCurFearTime += fDeltaTime;
            }
            mCurFearAllTime += fDeltaTime;
            // With FearAllTime 5, fear ends on the first frame where the accumulated time exceeds
            // 5 s.
            if (mFearAllTime > 0.0f && mCurFearAllTime > mFearAllTime)
            {
                mNavigationOver = true;
                mCurFearTime = 0.0f;
                mCurCorner = 0;
                monster.ChangeState((int)MonsterState.EMS_IDLE, null, true);
            }
            // Reached by arriving, by timeout or by the total-time end. It clears the flag and
            // picks a fresh random point.
            if (mNavigationOver == true)
            {
                mNavigationOver = false;
                mCurCorner = 0;
                CommonUtils.GetAroundRandomPos(monster.GetPosition(), monster.GetPosition(), 
                    ref mDestination, mFearRadius, mFearRadius, monster.GetBodyRadius());
            }
        }
        public override void Exit(Monster monster)
        {
            mCurEPState = EPState.EnterBegin;
            // If the chase_exit script call returns true, RunSpeed is not restored and keeps any
            // SpeedUp multiplier.
            if (AiManager.GetSingleton().CallScript(monster, "chase_exit"))
                return;
            monster.Attribute.mMonsterProperty.RunSpeed = mOldSpeed;
        }
        public override bool OnEvent(Monster monster, Event evt)
        {
            if (mCurEPState == EPState.EnterBegin)
            {
                return true;
            }
            if (evt.GetName() == EEventName.EN_ABNORMAL_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_ABNORMAL, evt, true);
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
            else if (evt.GetName() == EEventName.EN_FEAE_END_CMD)
            {
                monster.ChangeState((int)MonsterState.EMS_IDLE, evt, true);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_BEHIT)
            {
                // Plays a hit animation without leaving fear. For random values 51 to 99, 49 out
                // of 100, the animation's sounds are removed.
                FxSkill skill = monster.PlayAction(SKILL_ACTION_TYPE.BeHit);
                if (skill != null)
                {
                    int random = UnityEngine.Random.Range(0, 100);
                    if (random > 50)
                    {
                        for (int i = 0; i < skill.skillPhaseList.Count; i++)
                        {
                            skill.skillPhaseList[i].DeleteAllSoundElement();
                        }
                    }
                }
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SkillEND_CMD)
            {
                string strSkillName = (string)(evt.GetParam("SkillName"));
                if (strSkillName.StartsWith("BeHit"))
                {
                    // After the hit animation ends, run or idle resumes at speed 1.0, not at the
                    // SpeedUp animation speed.
                    if (monster.Attribute.mMonsterProperty.RunSpeed <= 0.00001f)
                    {
                        monster.PlayAction(SKILL_ACTION_TYPE.Idle, 1.0f, true);
                    }
                    else
                    {
                        monster.PlayAction(SKILL_ACTION_TYPE.Run, 1.0f, true);
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
