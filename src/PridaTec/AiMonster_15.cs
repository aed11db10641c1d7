/*
 * Turns a monster into an untargetable member of the main player's team that walks to a point set
 * from outside. Init hides it from targeting, attaches a protect-sign effect, moves it to
 * MAINPLAYER_TEAM and picks its entry state. SetDestionation stores the point, and Update keeps
 * ordering navigation there while the monster is Idle. Every event is accepted without action.
 */
using UnityEngine;

namespace PridaTec
{
    public class AiMonster_15 : MonsterAiBase
    {
        public override EAiType Type()
        {
            return EAiType.EAI_5;
        }

        AiMonsterFactroy mFactory;
        Vector3 mNavDestination = Vector3.zero;
        bool mHasDestionation = false;
        bool mStopNav = false;
        GameObject mProtectSignEffect = null;
        public AiMonster_15(AiMonsterFactroy aiFactory)
        {
            mFactory = aiFactory;
        }
        public override void Init(Unit unit)
        {
            mMonster = unit as Monster;
            mMonster.mCanBeTarget = false;
            // The effect object is kept so Destory can remove it before base teardown.
            mProtectSignEffect = FxEffectManager.Instance().CreateProtectSignEffectToGameObj(mMonster.GetDynamicModel().GetGameObject());
            Singleton<AiManager>.GetSingleton().Build(mMonster.Attribute.mMonsterProperty.OriName, Singleton<LuaManager>.GetSingleton().getLuaState());
            Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mMonster);
            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mMonster, false);
            if (mMonster.mPlayCome && FxSkillManager.Instance().HasSkill("Come", mMonster.GetDynamicModel()))
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Come, true);
            else
                mMonster.GetFSM().SetCurrentState((int)EMonsterState.Idle, true);
        }
        public override void Destory()
        {
            if (mProtectSignEffect != null)
            {
                GameObject.Destroy(mProtectSignEffect);
            }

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
        /// Replaces any earlier destination; Update acts on it only while the monster is Idle.
        /// </summary>
        public void SetDestionation(Vector3 pos)
        {
            mHasDestionation = true;
            mNavDestination = pos;
        }

        public override void Update(float fDeltaTime)
        {
            if (Enable == false)
            {
                return;
            }
            EMonsterState curAiState = (EMonsterState)(mMonster.GetFSM().CurrentState().StateType());
            if (curAiState == EMonsterState.Idle && mHasDestionation && mStopNav == false)
            {
                // A squared distance of 0.5 means a radius of about 0.71 units. While farther
                // away, a navigation order goes out on every Idle frame. Once closer, the
                // destination is cleared and no further orders follow.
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
            }
        }

        public override bool OnEvent(Event evt)
        {
            return true;
        }

        public override AiBase Clone(Unit unit)
        {
            return mFactory.CreateAi(Type()) as AiMonster_15;
        }
    }
}
