/*
 * Wraps a character model shown in UI. It creates the model when constructed, can parent it to a
 * UI object, and plays skill animations on it. PlaySkill starts a skill and sets mInSkilling,
 * which blocks further skills unless the caller passes canBreak. The skill-end event handler
 * filters by model id; when a skill other than Idle ends, it plays Idle and clears the flag.
 * Destory unregisters the event and removes the model.
 */
using System;
using PridaTec;
using UnityEngine;
namespace PridaTec
{
    public class UIRoleModelMoudle
    {
        /// <summary>
        /// PlayRandom picks one of these four names; the integer Random.Range excludes its upper
        /// bound, so the index is 0 to 3.
        /// </summary>
        private static string[] skillName = new string[4] { "Skill_A", "Skill_B", "Skill_MJ", "Victory" };

        public FxDynamicModel mFxDynamicModel;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Set by PlaySkill, and cleared by the skill-end event or ForceSetInSkillingFalse.
        /// </summary>
        private bool mInSkilling = false;

        public void ForceSetInSkillingFalse()
        {
            mInSkilling = false;
        }
        public UIRoleModelMoudle(string prefabName, GameObject parent, Vector3 Position, Vector3 rot, Vector3 Scale)
        {
            // rot is read as Euler angles in degrees.
            Quaternion quat = Quaternion.Euler(rot);
            mFxDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, prefabName, Position, quat, Scale);
			
            // Marked as a UI model only when creation succeeded.
            if (mFxDynamicModel != null)
                mFxDynamicModel.mIsUIDynamicModel = true;
            // With a parent, the same position, rotation and scale are applied as local values
            // relative to that parent.
            if (null != parent && mFxDynamicModel != null)
            {
                mFxDynamicModel.mGameObject.transform.parent = parent.transform;
                mFxDynamicModel.mGameObject.transform.localPosition = Position;
                mFxDynamicModel.mGameObject.transform.localRotation = quat;
                mFxDynamicModel.mGameObject.transform.localScale = Scale;

            }
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
        }

        public void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
            if (mFxDynamicModel != null)
            {
                mFxDynamicModel.mGameObject.transform.parent = null;
                FxDyanmcModelManager.Instance().RemoveDynamicModel(mFxDynamicModel.mID);
                mFxDynamicModel = null;
            }
        }
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MOVIE_SkillEND_CMD:
                    // Events for other models are ignored by comparing ids; the event is expected
                    // to carry a FxDynamicModel under "dynamicModel".
                    if (mFxDynamicModel != null && (evt.GetParam("dynamicModel") as FxDynamicModel).mID == mFxDynamicModel.mID)
                    {
                        // When Idle itself ends, nothing is replayed, which stops Idle from
                        // restarting itself forever.
                        if (!((string)evt.GetParam("SkillName")).Equals("Idle"))
                        {
                            FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mFxDynamicModel);
                            mInSkilling = false;
                        }
                    }
                    break;
                default:
                    break;
            }
            return false;
        }
        public void PlaySkill(string skillName , bool canBreak = false)
        {
            // canBreak lets a new skill cut into one that is still playing; without it, calls made
            // while a skill runs are dropped.
            if (mFxDynamicModel != null && (!mInSkilling || canBreak) )
            {
                mFxDynamicModel.BreakCurSkillForMovie();
                FxSkillManager.Instance().PlaySkillForMovie(skillName, 1, SkillPhaseType.perform, mFxDynamicModel);
                mInSkilling = true;
            }
        }
        public void PlayRandom()
        {
            PlaySkill(skillName[UnityEngine.Random.Range(0 , skillName.Length)]);
        }

        /// <summary>
        /// Rotates the model about its own up axis by value degrees.
        /// </summary>
        public void Rot(float value)
        {
            if (mFxDynamicModel != null)
            {
                mFxDynamicModel.mGameObject.transform.Rotate(Vector3.up, value);
            }
        }
    }
}
