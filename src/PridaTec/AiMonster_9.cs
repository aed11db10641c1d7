/*
 * Drives a monster on MONSTER_TEAM_1 that walks to a point given through SetDestionation. Idle
 * sends navigation commands until the monster is within a squared distance of 0.5 of that point.
 * While navigating, a monster with a skill in slot 1 samples its position about every 2 seconds
 * and casts when it has moved less than 1 unit. When that slot-1 skill ends, OnEvent moves the
 * model to the "UnCollideRoleAndRole" layer. The navigation branch restores the layer recorded in
 * Init once about 3 seconds have built up on the other layer.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_9 : MonsterAiBase
    {
        AiMonsterFactroy mFactory = null;

        /// <summary>
        /// The model's GameObject layer, recorded in Init and restored after the no-collision
        /// period.
        /// </summary>
        private int mOldLayer;
        private bool mHasDestionation = false;
        private bool mStopNav = false;
        /// <summary>
        /// True when slot 1 of mSkillCDs holds a skill. The position check while navigating and the
        /// layer switch in OnEvent both depend on it.
        /// </summary>
        private bool mHasAttackSkill = false;
        /// <summary>
        /// Seconds since the last position sample. At under 2 the navigation branch only counts up
        /// and returns.
        /// </summary>
        private float mLastRecordTime = 0f;
        /// <summary>
        /// Position at the last sample. It starts at Vector3.zero, so the first comparison is
        /// against the origin.
        /// </summary>
        private Vector3 mLastPosition = Vector3.zero;

        private Vector3 mNavDestination = Vector3.zero;
        /// <summary>
        /// Seconds spent on a layer other than mOldLayer while in NavigationToPos.
        /// </summary>
        private float mUnCollTime = 0f;

        public override EAiType Type()
        {
            return EAiType.EAI_9;
        }

        public AiMonster_9(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }

        /// <summary>
        /// The monster leaves its current team before joining MONSTER_TEAM_1. mOldLayer is read
        /// after the first FSM state is set.
        /// </summary>
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mMonster);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MONSTER_TEAM_1, mMonster, true);
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.MoveIn, true);
            }
            else
            {
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
            }
            // Not used later in this method.
            IGameState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play);
            if (mMonster.mSkillCDs[1] != null)
            {
                mHasAttackSkill = true;
            }
            mOldLayer = mMonster.GetDynamicModel().mGameObject.layer;
        }

        public override void Destory()
        {
            base.Destory();
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }
        public override void Dispose()
        {
            mFactory = null;
            mMonster = null;
            base.Dispose();
        }

        /// <summary>
        /// Only stores the point. Idle sends the navigation commands on later frames.
        /// </summary>
        public void SetDestionation(Vector3 pos)
        {
            mHasDestionation = true;
            mNavDestination = pos;
        }

        public override void Update(float fDeltaTime)
        {
            if (!Enable)
            {
                return;
            }
            EMonsterState state = (EMonsterState)mMonster.GetFSM().CurrentState().StateType();
            switch (state)
            {
                case EMonsterState.Idle:
                    {
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "idle_update"))
                        {
                            return;
                        }
                        // While a destination is set and navigation is not paused, Idle sends a
                        // command every frame until arrival, then clears the flag. Either way it
                        // returns.
                        if (mHasDestionation && !mStopNav)
                        {
                            if ((mNavDestination - mMonster.GetPosition()).sqrMagnitude > 0.5f)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_TO_POS_CMD);
                                evt.AddParam("Destination", mNavDestination);
                                evt.AddParam("Way", NavagitionToPosWay.Nomal);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                            }
                            else
                            {
                                mHasDestionation = false;
                            }
                            return;
                        }

                        // A paused walk resumes once no enemy is within 30 units.
                        if (mStopNav && !Singleton<UnitManager>.GetSingleton().HasAroundEnemyTeam(mMonster, 30) )
                        {
                            mStopNav = false;
                        }

                        break;
                    }
                case EMonsterState.NavigationToPos:
                    {
                        if (Singleton<AiManager>.GetSingleton().CallScript(mMonster, "chase_update"))
                        {
                            return;
                        }
                        // Without a slot-1 skill, navigation gets no layer handling and no
                        // position check.
                        if (!mHasAttackSkill)
                        {
                            break;
                        }
                        // The restore check runs before the increment, so the layer is reset on
                        // the first frame after the total reaches 3 seconds.
                        if (mUnCollTime >= 3)
                        {
                            mMonster.GetDynamicModel().SetLayer(mOldLayer);
                            mUnCollTime = 0f;
                        }

                        if (mMonster.GetDynamicModel().GetGameObject().layer != mOldLayer)
                        {
                            mUnCollTime += fDeltaTime;
                        }

                        // The position is checked once per window of just over 2 seconds. Frames
                        // inside the window return early.
                        if (mLastRecordTime < 2)
                        {
                            mLastRecordTime += fDeltaTime;
                            return;
                        }
                        // A squared distance below 1 means the monster moved less than 1 unit in
                        // that window. If slot 1 is ready it becomes the current skill; UseSkill
                        // is called in either case, using whatever mCurSkill holds.
                        if ((mMonster.GetPosition() - mLastPosition).sqrMagnitude < 1)
                        {
                            if (mMonster.mSkillCDs[1].IsReady)
                            {
                                mMonster.mCurSkill = mMonster.mSkillCDs[1];
                            }
                            mMonster.UseSkill();
                        }
                        // The window restarts and the position is re-sampled whether or not a
                        // skill was cast.
                        mLastRecordTime = 0f;
                        mLastPosition = mMonster.GetPosition();
                        break;
                    }
                case EMonsterState.Move:
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mMonster.eventReceiver);
                        break;
                    }
            }
        }

        /// <summary>
        /// When the skill that ended is the slot-1 skill, the model moves to the no-collision
        /// layer. The navigation branch then starts counting mUnCollTime toward the 3-second
        /// restore. All events return true.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            EEventName en = evt.GetName();
            if (en == EEventName.EN_SkillEND_CMD && mHasAttackSkill && mMonster.GetDynamicModel().mCurSkill != null && mMonster.GetDynamicModel().mCurSkill.skillId == mMonster.mSkillCDs[1].Skill.uId)
            {
                mMonster.GetDynamicModel().SetLayer(LayerMask.NameToLayer("UnCollideRoleAndRole"));
            }
            return true;
        }
        /// <summary>
        /// Accepts any event and does nothing.
        /// </summary>
        public bool OnSelfEvent(Event evt)
        {
            return true;
        }
        /// <summary>
        /// The unit argument is not used. The factory supplies a new instance, or null if it
        /// returns another type.
        /// </summary>
        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_9;
        }
    }
}
