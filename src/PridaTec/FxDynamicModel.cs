/*
 * Wraps one pooled, animated character instance for the skill and effect system: the constructor
 * assigns a sequential ID, Create or Editor_Create takes a GameObject from the dynamic model pool
 * and links its GameObjectHolder back to this wrapper, and Destroy returns it to the pool and
 * clears the wrapper's references. In between, it maps animation names onto the Animator's integer
 * "state" parameter and Play or CrossFade calls, and decides whether root motion applies. When a
 * running skill is broken, it undoes the scene effects that skill turned on. Update drives the
 * current action, a pause countdown tied to the scene's time pause, and a tint-alpha fade-in, and
 * other methods swap the skinned mesh's material for ghost or boss-rim variants. Create or
 * Editor_Create must run first, because most members dereference the GameObject, Animator or
 * pooled model they set up.
 */
using System;
using System.Linq;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class FxDynamicModel
    {
        /// <summary>
        /// Only SetCanBeBlocked reads this, to send UT_RemotePlayer models straight to the
        /// non-colliding layer.
        /// </summary>
        public UnitType mUnitType;

        /// <summary>
        /// Built by Create or Editor_Create as the template name, "#" and the ID, for example
        /// "Hero#7", and also written to the GameObject's name so instances of one prefab can be
        /// told apart.
        /// </summary>
        private string mName;

        public string mResName = "";

        /// <summary>
        /// When non-empty, Create loads this resource from the pool instead of mResName;
        /// mTemplateName and the GameObject name still use mResName.
        /// </summary>
        public string mLodResName = "";

        public string mTemplateName;

        /// <summary>
        /// May be null; setHidden, setHiddenForMovie and ResetTarget check for that, but
        /// BreakCurSkill reads its event receiver directly, so a model with a breakable active
        /// skill needs a unit.
        /// </summary>
        public Unit mUnit;

        /// <summary>
        /// Only Editor_Create stores the holder here; Create binds the pool model's holder without
        /// keeping it in this field.
        /// </summary>
        public GameObjectHolder mGameObjectHolder;

        public GameObject mGameObject;

        public bool mHasDiedEffect = true;

        /// <summary>
        /// Set only by Create; the equipment and shadow wrappers skip their work while it is null,
        /// so they do nothing for editor-created models, and AlwaysAnimation needs it set.
        /// </summary>
        public PreDynamicGameModel mPreGameObj;

        /// <summary>
        /// The instantiated shadow child created by EnableFakeShadow(true) and destroyed by
        /// EnableFakeShadow(false), which Destroy calls.
        /// </summary>
        private GameObject mFakeShadowGO;

        /// <summary>
        /// Shared counter across all instances; the constructor increments it before copying it, so
        /// the first ID handed out is 1.
        /// </summary>
        private static int mGuid = 0;

        public int mID;

        /// <summary>
        /// The skill that BreakCurSkill and ResetTarget work on; it is cleared once a break has
        /// run, and Dispose removes it from FxSkillManager during play.
        /// </summary>
        public FxSkill mCurSkill;

        /// <summary>
        /// Advanced by Update every frame while it is non-null.
        /// </summary>
        public FxSkill mCurAction;

        public string mCurAnimation = "";

        public Animator mAnimator;

        /// <summary>
        /// Reset to zero by each PlayAnimation call.
        /// </summary>
        public float mEdAnimPlayTime;

        /// <summary>
        /// True while a pause started by PauseAnimation is counting down in Update.
        /// </summary>
        private bool mPauseTimeBegin;

        /// <summary>
        /// Remaining pause in unscaled seconds; Update reduces it, and Dispose zeroes it if a pause
        /// is still pending.
        /// </summary>
        private float mPauseTime;

        /// <summary>
        /// Shared frame-rate correction that PauseAnimation subtracts from every requested pause
        /// length; the constructor fills it the first time it finds it still zero.
        /// </summary>
        private static float mModifyTime;

        /// <summary>
        /// The layer that SetCanBeBlocked(true) restores; Create captures it from the pooled
        /// GameObject, and SetLayer overwrites it.
        /// </summary>
        private int mOldLayer;

        /// <summary>
        /// Fade-in length in seconds; FadeUpdate zeroes it together with mCurFadeInTime when the
        /// fade completes.
        /// </summary>
        private float mFadeInLastTime;

        private float mCurFadeInTime;

        /// <summary>
        /// Set by FadeIn only when a fade can run; FadeUpdate does nothing while it is false.
        /// </summary>
        private bool mBeginFadeIn;

        /// <summary>
        /// Once set by the parameterless ChangeToGhostShader, later ghost-shader calls and
        /// RestoreOldMaterial leave the material alone; no code here clears it.
        /// </summary>
        private bool mAlwaysGhostShader;

        private bool mHadEnabledNoBackRender;

        /// <summary>
        /// Static, so Dispose clearing it affects every instance.
        /// </summary>
        private static Material mNoBackRenderMaterial;

        /// <summary>
        /// When true, PlayAnimation always turns root motion off, whatever the chosen branch set.
        /// </summary>
        public bool mIsUIDynamicModel;

        /// <summary>
        /// When true, both animation methods turn root motion off as their final step.
        /// </summary>
        public bool mBindGround;

        public bool mIsDispose;

        public Vector3 scaleValue = Vector3.one;

        public NGUIParticle mNGUIParticleParent;

        public Vector3 mNGUIParticleMatchPos;

        public Quaternion mNGUIParticleMatchRot;

        public Vector3 mNGUIParticleMatchScale;

        /// <summary>
        /// The optional LOD resource name defaults to empty, which makes Create load resName
        /// itself.
        /// </summary>
        public FxDynamicModel(UnitType type, string resName, string lodResName = "")
        {
            // IDs come from the static counter, so each new wrapper gets the next number in
            // creation order.
            mGuid++;
            mID = mGuid;
            mUnitType = type;
            mResName = resName;
            mLodResName = lodResName;
            // The correction is 1 / (60 − target frame rate) only when the target is below 60. A
            // target of 30 gives 1/30 ≈ 0.033 s, and a target of 60 or more gives 0, in which case
            // the value stays zero and is recomputed by the next constructor.
            if (mModifyTime == 0f)
            {
                mModifyTime = ((60 - Application.targetFrameRate > 0) ? (1f / (float)(60 - Application.targetFrameRate)) : 0f);
            }
        }

        ~FxDynamicModel()
        {
        }

        /// <summary>
        /// Called only from Destroy, after the GameObject has gone back to the pool. It drops the
        /// skill, ends a pending pause and nulls the references, leaving mIsDispose set.
        /// </summary>
        private void Dispose()
        {
            // Removal from FxSkillManager happens only in play mode; in the editor the skill
            // reference is simply dropped.
            if (Application.isPlaying && mCurSkill != null)
            {
                FxSkillManager.Instance().RemoveSkill(mCurSkill);
            }
            mCurSkill = null;
            // If a pause countdown was still running, it is cancelled and
            // SceneEffectManager.TimeControl is called with false and a factor of 1, so the pause
            // does not outlive the model.
            if (mPauseTimeBegin)
            {
                mPauseTimeBegin = false;
                mPauseTime = 0f;
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1f, false);
            }
            mUnit = null;
            mGameObjectHolder = null;
            mGameObject = null;
            mPreGameObj = null;
            mCurSkill = null;
            mCurAction = null;
            mAnimator = null;
            mNoBackRenderMaterial = null;
            mIsDispose = true;
        }

        /// <summary>
        /// Takes an instance from DynamicGameModelPoolManager, names it, binds the pool's
        /// GameObjectHolder to this wrapper, and caches the Animator and current layer. It must run
        /// before most other members.
        /// </summary>
        public void Create()
        {
            // An empty LOD name means the full resource is loaded; otherwise the LOD resource
            // replaces it.
            if (mLodResName != "")
            {
                mPreGameObj = Singleton<DynamicGameModelPoolManager>.GetSingleton().getDynamicModelInstant(mLodResName, 1, true);
            }
            else
            {
                mPreGameObj = Singleton<DynamicGameModelPoolManager>.GetSingleton().getDynamicModelInstant(mResName, 1, true);
            }
            // The template name is the main resource even when the LOD resource was loaded, so
            // names stay the same across LOD choices.
            mTemplateName = mResName;
            mName = mTemplateName + "#" + mID;
            mGameObject = mPreGameObj.GameObj;
            mGameObject.name = mName;
            Bind(mPreGameObj.GameObjectHolder);
            mAnimator = mPreGameObj.Animator;
            // Root motion starts off; PlayAnimation turns it on again per animation.
            mAnimator.applyRootMotion = false;
            // Recorded here so that SetCanBeBlocked(true) can later return the model to its
            // original layer.
            mOldLayer = mGameObject.layer;
        }

        /// <summary>
        /// The editor path asks the pool for the prefab directly and finds the holder and Animator
        /// on the GameObject. It does not store mPreGameObj, so the wrappers that check that field
        /// do nothing for models made this way.
        /// </summary>
        public void Editor_Create(string prefabName)
        {
            mName = prefabName + "#" + mID;
            mTemplateName = prefabName;
            PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getDynamicModelInstant(prefabName, 1, true);
            mGameObject = preDynamicGameModel.GameObj;
            mGameObject.name = mName;
            // The holder is added when the prefab lacks one, so Bind always has a component to
            // write this wrapper into.
            mGameObjectHolder = mGameObject.GetComponent<GameObjectHolder>();
            if (mGameObjectHolder == null)
            {
                mGameObjectHolder = mGameObject.AddComponent<GameObjectHolder>();
            }
            Bind(mGameObjectHolder);
            mAnimator = mGameObject.GetComponent<Animator>();
            mAnimator.applyRootMotion = false;
        }

        public void SetActive(bool active)
        {
            mGameObject.SetActive(active);
        }

        public bool GetActive()
        {
            return mGameObject.activeSelf;
        }

        /// <summary>
        /// Hides or shows the pooled model's children and updates the unit's hidden and head-panel
        /// flags. With setCanBeTarget true, a hidden unit also stops being targetable, and a shown
        /// one becomes targetable again.
        /// </summary>
        public void setHidden(bool hidden, bool setCanBeTarget = true)
        {
            PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject);
            if (preDynamicGameModel != null)
            {
                preDynamicGameModel.SetChildActive(!hidden);
            }
            // With no unit attached, only the visuals change.
            if (mUnit != null)
            {
                if (setCanBeTarget)
                {
                    mUnit.mCanBeTarget = !hidden;
                }
                mUnit.mHiddenHeadPanel = hidden;
                mUnit.mHidden = hidden;
            }
        }

        /// <summary>
        /// Same as setHidden, except that the unit's targetability is never touched.
        /// </summary>
        public void setHiddenForMovie(bool hidden)
        {
            PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject);
            if (preDynamicGameModel != null)
            {
                preDynamicGameModel.SetChildActive(!hidden);
            }
            if (mUnit != null)
            {
                mUnit.mHiddenHeadPanel = hidden;
                mUnit.mHidden = hidden;
            }
        }

        /// <summary>
        /// Picks the nearest attackable unit within range and makes it the unit's target, turning
        /// the model to face it. It returns the new target, or null when it keeps the current one,
        /// finds none, or has no unit or current skill.
        /// </summary>
        public Unit ResetTarget(float resetTargetRange, bool isTargetNoDieReset = true)
        {
            Unit result = null;
            // Stays null on every early exit, so callers can treat null as meaning the target did
            // not change.
            if (mUnit != null && mCurSkill != null)
            {
                // The checks that keep the current target apply only while that target exists and
                // is active; an absent or inactive target always leads to a search.
                if (mUnit.Target != null && mUnit.Target.GetActive())
                {
                    // With isTargetNoDieReset false, a living target is kept. With true, a living
                    // target can still be replaced unless the state check below keeps it.
                    if (!mUnit.Target.IsDie && !isTargetNoDieReset)
                    {
                        return null;
                    }
                    // While the unit is IsChaoFeng, is IsJiHuo in TeamManager, or is a UT_WuJiang
                    // doing a blink attack, its active target is kept.
                    if (mUnit.IsChaoFeng || Singleton<TeamManager>.GetSingleton().IsJiHuo(mUnit) || (mUnit.GetType() == UnitType.UT_WuJiang && (mUnit as WuJiang).IsBlinkAttack))
                    {
                        return null;
                    }
                }
                SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mCurSkill.skillId);
                // A range of zero means the skill's configured range is used instead. For example,
                // a uCaseRange of 4 with mBuffModifyScale 1.5 gives 6.
                if (resetTargetRange == 0f)
                {
                    resetTargetRange = propertyCfg.uCaseRange * mUnit.mBuffModifyScale;
                }
                // The search takes the squared range, so a range of 6 is passed as 36, and covers
                // the full 360 degrees around the unit.
                result = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(mUnit, 360f, Mathf.Pow(resetTargetRange, 2f), false);
                // When nothing is in range, the old target is left in place and null is returned.
                if (result != null)
                {
                    mUnit.Target = result;
                    Quaternion rotation = Quaternion.LookRotation(mUnit.Target.GetPosition() - mUnit.GetPosition());
                    SetRotation(rotation);
                    mUnit.mResetTargetOnce = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Switches the model between its recorded normal layer and the "UnCollideRoleAndRole"
        /// layer. While a movie plays, nothing changes.
        /// </summary>
        public void SetCanBeBlocked(bool flag)
        {
            if (MovieManager.mIsPlaing)
            {
                return;
            }
            // Remote players always go to the non-colliding layer, whatever the flag says.
            if (mUnitType == UnitType.UT_RemotePlayer)
            {
                mGameObject.layer = LayerMask.NameToLayer("UnCollideRoleAndRole");
                return;
            }
            // True restores the layer saved in mOldLayer, which is Create's original layer or the
            // last SetLayer value.
            if (flag)
            {
                mGameObject.layer = mOldLayer;
            }
            else
            {
                mGameObject.layer = LayerMask.NameToLayer("UnCollideRoleAndRole");
            }
        }

        /// <summary>
        /// Reports true only while the model sits on the "Role", "EffectRole" or "EgdeRole" layer;
        /// mOldLayer is not consulted.
        /// </summary>
        public bool GetCanBeBlocked()
        {
            return mGameObject.layer == LayerMask.NameToLayer("Role") || mGameObject.layer == LayerMask.NameToLayer("EffectRole") || mGameObject.layer == LayerMask.NameToLayer("EgdeRole");
        }

        /// <summary>
        /// Also updates the remembered layer, so a later SetCanBeBlocked(true) returns to this
        /// layer rather than the original one.
        /// </summary>
        public void SetLayer(int layer)
        {
            mOldLayer = layer;
            mGameObject.layer = layer;
        }

        /// <summary>
        /// Announces the GameObject's destruction, returns it to the pool, removes any fake shadow,
        /// and clears this wrapper's state. The wrapper is unusable afterwards.
        /// </summary>
        public void Destroy()
        {
            // The event is posted with the GameObject as its "GO" parameter before the pool takes
            // the object back.
            Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FXDM1_GMODEL_DESTROY);
            ev.AddParam("GO", mGameObject);
            Singleton<EventManager>.GetSingleton().PostEvent(ev);
            // The GameObject goes back to the pool for reuse instead of being destroyed.
            Singleton<DynamicGameModelPoolManager>.GetSingleton().RetrieveInstant(mGameObject);
            EnableFakeShadow(false);
            // Must come last, because the steps before it still need mGameObject.
            Dispose();
        }

        /// <summary>
        /// Links the holder back to this wrapper, so code that only has the GameObject can reach
        /// the model through its holder.
        /// </summary>
        private void Bind(GameObjectHolder holder)
        {
            holder.model = this;
        }

        public Transform GetTransform()
        {
            return mGameObject.transform;
        }

        public void SetPosition(Vector3 pos)
        {
            mGameObject.transform.position = pos;
        }

        public void SetRotation(Quaternion rot)
        {
            mGameObject.transform.rotation = rot;
        }

        public void SetScale(Vector3 scale)
        {
            mGameObject.transform.localScale = scale;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            mGameObject.transform.Rotate(axis, angle, Space.Self);
        }

        public GameObject GetGameObject()
        {
            return mGameObject;
        }

        /// <summary>
        /// Maps an animation name to an Animator "state" value and, in most branches, an explicit
        /// Play or CrossFade, then decides root motion. Names are tested with Contains in a fixed
        /// order, and the first match wins.
        /// </summary>
        public void PlayAnimation(string animation, float speed = 1f, bool useDefaultRootMotion = true)
        {
            // The name and play time are recorded before any checks, so they change even when the
            // GameObject is missing or inactive and nothing plays.
            mCurAnimation = animation;
            mEdAnimPlayTime = 0f;
            // A missing or inactive GameObject returns early, leaving the Animator's state and
            // root motion as they were.
            if (mGameObject == null)
            {
                return;
            }
            Animator animator = mAnimator;
            animator.speed = speed;
            if (!animator || !GetGameObject().activeSelf)
            {
                return;
            }
            // Longer names are tested before the shorter names they contain: "Idle_1" before
            // "Idle", "LJ_Attack_1_1" before "LJ_Attack_1", and every "LJ_Attack" name before
            // "Attack". Reordering these branches would send the longer names to the wrong state.
            if (animation.Contains("Idle_1"))
            {
                // The Idle branches only set the integer parameter and call no Play, so moving
                // into idle is left to the controller's own transitions.
                animator.SetInteger("state", 10);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Run_1"))
            {
                animator.SetInteger("state", 11);
                // CrossFade takes a normalized transition duration, so this blends over a tenth of
                // the clip instead of cutting straight to it.
                animator.CrossFade("Run_1", 0.1f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("BeHit_1"))
            {
                animator.SetInteger("state", 12);
                // Play on layer 0 with a normalized time of 0.15 starts the hit clip 15% of the
                // way in.
                animator.Play("BeHit_1", 0, 0.15f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Dead_1"))
            {
                animator.SetInteger("state", 13);
                animator.Play("Dead_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Vertigo_1"))
            {
                animator.SetInteger("state", 14);
                animator.Play("Vertigo_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Down_1"))
            {
                animator.SetInteger("state", 15);
                animator.Play("Down_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Fly_1"))
            {
                animator.SetInteger("state", 16);
                animator.Play("Fly_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Come_1"))
            {
                animator.SetInteger("state", 17);
                animator.Play("Come_1", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Born_1"))
            {
                animator.SetInteger("state", 18);
                animator.Play("Born_1", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Victory_1"))
            {
                animator.SetInteger("state", 19);
                animator.Play("Victory_1", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("ComeSkill"))
            {
                // "ComeSkill" must be tested before "Come" because it contains it; it uses its own
                // state value, plays the "Come_1" clip and turns root motion on.
                animator.SetInteger("state", 22);
                animator.Play("Come_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Idle"))
            {
                animator.SetInteger("state", 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Run"))
            {
                animator.SetInteger("state", 1);
                animator.CrossFade("Run", 0.05f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("BeHit"))
            {
                animator.SetInteger("state", 2);
                animator.Play("BeHit", 0, 0.15f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Dead"))
            {
                animator.SetInteger("state", 3);
                animator.Play("Dead", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Vertigo"))
            {
                animator.SetInteger("state", 4);
                animator.Play("Vertigo", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Down"))
            {
                animator.SetInteger("state", 5);
                animator.Play("Down", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Fly"))
            {
                animator.SetInteger("state", 6);
                animator.Play("Fly", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Come"))
            {
                animator.SetInteger("state", 7);
                animator.Play("Come", 0, 0f);
                // In this branch, root motion follows whether a movie is playing.
                animator.applyRootMotion = MovieManager.mIsPlaing;
            }
            else if (animation.Contains("Born"))
            {
                animator.SetInteger("state", 8);
                animator.Play("Born", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Victory"))
            {
                animator.SetInteger("state", 9);
                animator.Play("Victory", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Use_1"))
            {
                animator.SetInteger("state", 21);
                animator.Play("Use_1", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Use"))
            {
                animator.SetInteger("state", 20);
                animator.Play("Use", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_1_1"))
            {
                animator.SetInteger("state", 10011);
                animator.CrossFade("LJ_Attack_1_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_1"))
            {
                animator.SetInteger("state", 1001);
                animator.CrossFade("LJ_Attack_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_2_1"))
            {
                animator.SetInteger("state", 10021);
                animator.CrossFade("LJ_Attack_2_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_2"))
            {
                animator.SetInteger("state", 1002);
                animator.CrossFade("LJ_Attack_2", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_3_1"))
            {
                animator.SetInteger("state", 10031);
                animator.CrossFade("LJ_Attack_3_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_3"))
            {
                animator.SetInteger("state", 1003);
                animator.CrossFade("LJ_Attack_3", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_4_1"))
            {
                animator.SetInteger("state", 10041);
                animator.CrossFade("LJ_Attack_4_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_4"))
            {
                animator.SetInteger("state", 1004);
                animator.CrossFade("LJ_Attack_4", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_5_1"))
            {
                animator.SetInteger("state", 10051);
                animator.CrossFade("LJ_Attack_5_1", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_5"))
            {
                animator.SetInteger("state", 1005);
                animator.CrossFade("LJ_Attack_5", 0.03f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Attack"))
            {
                animator.SetInteger("state", 100);
                animator.Play("Attack", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_A_Mon"))
            {
                animator.SetInteger("state", 210);
                animator.Play("Skill_A_Mon", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_A_1"))
            {
                animator.SetInteger("state", 201);
                animator.Play("Skill_A_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_A"))
            {
                animator.SetInteger("state", 200);
                animator.Play("Skill_A", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_B_1"))
            {
                animator.SetInteger("state", 301);
                animator.Play("Skill_B_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_B"))
            {
                animator.SetInteger("state", 300);
                animator.Play("Skill_B", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation == "Skill_MJ_Mon")
            {
                animator.SetInteger("state", 410);
                animator.Play("Skill_MJ_Mon", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_MJ_1"))
            {
                animator.SetInteger("state", 401);
                animator.Play("Skill_MJ_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_MJ"))
            {
                animator.SetInteger("state", 400);
                animator.Play("Skill_MJ", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_WS"))
            {
                animator.SetInteger("state", 500);
                animator.Play("Skill_WS", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_C"))
            {
                animator.SetInteger("state", 600);
                animator.Play("Skill_C", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation1"))
            {
                // These branches call Play with only the state name, leaving the layer and start
                // time at the Animator's defaults instead of layer 0 and the clip start.
                animator.SetInteger("state", 700);
                animator.Play("OtherAnimation1");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation2"))
            {
                animator.SetInteger("state", 800);
                animator.Play("OtherAnimation2");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation3"))
            {
                animator.SetInteger("state", 900);
                animator.Play("OtherAnimation3");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation4"))
            {
                animator.SetInteger("state", 1000);
                animator.Play("OtherAnimation4");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation5"))
            {
                animator.SetInteger("state", 1400);
                animator.Play("OtherAnimation5");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation6"))
            {
                animator.SetInteger("state", 1500);
                animator.Play("OtherAnimation6");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation7"))
            {
                animator.SetInteger("state", 1600);
                animator.Play("OtherAnimation7");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("EV_SkillA"))
            {
                animator.SetInteger("state", 1100);
                animator.Play("EV_SkillA");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("EV_SkillB"))
            {
                animator.SetInteger("state", 1200);
                animator.Play("EV_SkillB");
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("EV_SkillMJ"))
            {
                animator.SetInteger("state", 1300);
                animator.Play("EV_SkillMJ");
                animator.applyRootMotion = true;
            }
            // A name that matched no branch changes nothing above, but the two root-motion
            // overrides below still apply to whatever value the Animator already had.
            if (mIsUIDynamicModel)
            {
                animator.applyRootMotion = false;
            }
            // Root motion survives only if the branch enabled it, the model is not bound to the
            // ground, and the caller allowed it. For example, a "Dead" branch on a ground-bound
            // model ends with root motion off.
            animator.applyRootMotion = animator.applyRootMotion && !mBindGround && useDefaultRootMotion;
        }

        /// <summary>
        /// Movie-timeline variant of PlayAnimation. It needs no active GameObject check, starts
        /// most clips at the given normalized beginTime, and has fewer distinct names. It does not
        /// update mCurAnimation or the play time.
        /// </summary>
        public void PlayAnimationClipForMovie(string animation, float beginTime)
        {
            Animator animator = mAnimator;
            // Names with "_1" suffixes have no separate branches here, so "Idle_1" plays "Idle"
            // and "LJ_Attack_1_1" plays "LJ_Attack_1".
            if (animation.Contains("Idle"))
            {
                animator.SetInteger("state", 0);
                animator.Play("Idle", 0, beginTime);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Run"))
            {
                animator.SetInteger("state", 1);
                animator.Play("Run", 0, beginTime);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("BeHit"))
            {
                animator.SetInteger("state", 2);
                animator.Play("BeHit", 0, beginTime);
                // Unlike PlayAnimation, the hit clip here starts at beginTime and runs without
                // root motion.
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Dead"))
            {
                animator.SetInteger("state", 3);
                animator.Play("Dead", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Vertigo"))
            {
                animator.SetInteger("state", 4);
                animator.Play("Vertigo", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Down"))
            {
                animator.SetInteger("state", 5);
                animator.Play("Down", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Fly"))
            {
                animator.SetInteger("state", 6);
                animator.Play("Fly", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("ComeSkill"))
            {
                animator.SetInteger("state", 22);
                animator.Play("Come_1", 0, 0f);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Come"))
            {
                animator.SetInteger("state", 7);
                animator.Play("Come", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Born"))
            {
                animator.SetInteger("state", 8);
                animator.Play("Born", 0, beginTime);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Victory"))
            {
                animator.SetInteger("state", 9);
                animator.Play("Victory", 0, beginTime);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Use_1"))
            {
                // Both "Use" branches ignore beginTime and start their clip at the beginning.
                animator.SetInteger("state", 21);
                animator.Play("Use_1", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Use"))
            {
                animator.SetInteger("state", 20);
                animator.Play("Use", 0, 0f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_1"))
            {
                animator.SetInteger("state", 1001);
                animator.Play("LJ_Attack_1", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_2"))
            {
                animator.SetInteger("state", 1002);
                animator.Play("LJ_Attack_2", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_3"))
            {
                animator.SetInteger("state", 1003);
                animator.Play("LJ_Attack_3", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_4"))
            {
                animator.SetInteger("state", 1004);
                animator.Play("LJ_Attack_4", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("LJ_Attack_5"))
            {
                animator.SetInteger("state", 1005);
                animator.Play("LJ_Attack_5", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Attack"))
            {
                animator.SetInteger("state", 100);
                animator.Play("Attack", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_A"))
            {
                animator.SetInteger("state", 200);
                animator.Play("Skill_A", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_B"))
            {
                animator.SetInteger("state", 300);
                animator.Play("Skill_B", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_MJ"))
            {
                animator.SetInteger("state", 400);
                animator.Play("Skill_MJ", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_WS"))
            {
                animator.SetInteger("state", 500);
                animator.Play("Skill_WS", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("Skill_C"))
            {
                animator.SetInteger("state", 600);
                animator.Play("Skill_C", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation1"))
            {
                animator.SetInteger("state", 700);
                animator.Play("OtherAnimation1", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation2"))
            {
                animator.SetInteger("state", 800);
                animator.Play("OtherAnimation2", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation3"))
            {
                animator.SetInteger("state", 900);
                animator.Play("OtherAnimation3", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation4"))
            {
                animator.SetInteger("state", 1000);
                animator.Play("OtherAnimation4", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation5"))
            {
                animator.SetInteger("state", 1400);
                animator.Play("OtherAnimation5", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation6"))
            {
                animator.SetInteger("state", 1500);
                animator.Play("OtherAnimation6", 0, beginTime);
                animator.applyRootMotion = true;
            }
            else if (animation.Contains("OtherAnimation7"))
            {
                animator.SetInteger("state", 1600);
                animator.Play("OtherAnimation7", 0, beginTime);
                animator.applyRootMotion = true;
            }
            // Only ground binding overrides root motion here; the UI-model and caller overrides
            // used by PlayAnimation do not apply.
            animator.applyRootMotion = animator.applyRootMotion && !mBindGround;
        }

        /// <summary>
        /// Starts a scene time pause lasting the requested time minus the frame-rate correction,
        /// and Update later ends it. For example, 0.2 s at a 30 fps target gives 0.2 − 0.033 ≈
        /// 0.167 s.
        /// </summary>
        public void PauseAnimation(float time)
        {
            // The remaining time is overwritten even while a pause is already running, which
            // lengthens or shortens that pause without starting a second one.
            mPauseTime = time - mModifyTime;
            // A request no longer than the correction, such as 0.02 s at a 30 fps target, never
            // starts a pause.
            if (!mPauseTimeBegin && mPauseTime > 0f)
            {
                mPauseTimeBegin = true;
                Singleton<SceneEffectManager>.GetSingleton().TimePause(true, time);
            }
        }

        /// <summary>
        /// Marks the current skill broken and dead, undoes each scene effect its active phase
        /// turned on, clears the skill, and posts a skill-end event. With resetBreakSkillid true,
        /// the unit's last breakable skill id is also reset to zero.
        /// </summary>
        public void BreakCurSkill(bool resetBreakSkillid = false)
        {
            // Only a skill whose active phase has at least one action element can be broken;
            // otherwise the call does nothing, and no end event is sent.
            if (mCurSkill != null && mCurSkill.activePhase != null && mCurSkill.activePhase.actionElemList.Count != 0)
            {
                // Captured before mCurSkill is cleared, so the end event below can still carry the
                // name.
                string skillName = mCurSkill.skillName;
                if (Application.isPlaying)
                {
                    PreFxSkill preFxSkillFromPool = FxSkillManager.Instance().getPreFxSkillFromPool(mCurSkill);
                    // During play, the teardown runs only if the pooled entry for this skill is
                    // marked used. Otherwise the effects are left alone, but the skill is still
                    // cleared and the end event still goes out.
                    if (preFxSkillFromPool.used)
                    {
                        mCurSkill.isBreak = true;
                        mCurSkill.isDead = true;
                        Event ev = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Skill_BEBREAK);
                        ev.AddParam("SkillName", mCurSkill.skillName);
                        Singleton<EventManager>.GetSingleton().SendEvent(ev, mUnit.eventReceiver);
                        // Keeps the stored id unless a reset was requested, in which case it
                        // becomes zero.
                        mUnit.lastEnableBreakSkillid = ((!resetBreakSkillid) ? mUnit.lastEnableBreakSkillid : 0u);
                        // Puts the model back on the layer the phase recorded as its original
                        // blocking state.
                        SetCanBeBlocked(mCurSkill.activePhase.originBlock);
                        // Each effect flag is cleared right after its effect is undone, so a later
                        // break or phase end does not undo the same effect twice.
                        if (mCurSkill.activePhase.enableGrayEffect)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, GetGameObject());
                            mCurSkill.activePhase.enableGrayEffect = false;
                        }
                        if (mCurSkill.activePhase.enableTimeControl)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, GetGameObject(), 1f, false);
                            mCurSkill.activePhase.enableTimeControl = false;
                        }
                        if (mCurSkill.activePhase.enableShakeCamera)
                        {
                            Singleton<CameraManager>.GetSingleton().StopShake();
                            mCurSkill.activePhase.enableShakeCamera = false;
                        }
                        if (mCurSkill.activePhase.enableGhostShader)
                        {
                            RestoreOldMaterial();
                            mCurSkill.activePhase.enableGhostShader = false;
                        }
                        if (mCurSkill.activePhase.enableResetHidden)
                        {
                            setHidden(false);
                            mCurSkill.activePhase.enableResetHidden = false;
                        }
                    }
                    else
                    {
                        Debug.Log("No break!!!");
                    }
                }
                else
                {
                    mCurSkill.isBreak = true;
                    mCurSkill.isDead = true;
                    SetCanBeBlocked(mCurSkill.activePhase.originBlock);
                    if (mCurSkill.activePhase.enableGrayEffect)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, GetGameObject());
                        mCurSkill.activePhase.enableGrayEffect = false;
                    }
                    if (mCurSkill.activePhase.enableTimeControl)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, GetGameObject(), 1f, false);
                        mCurSkill.activePhase.enableTimeControl = false;
                    }
                    if (mCurSkill.activePhase.enableShakeCamera)
                    {
                        Singleton<CameraManager>.GetSingleton().StopShake();
                        mCurSkill.activePhase.enableShakeCamera = false;
                    }
                    if (mCurSkill.activePhase.enableGhostShader)
                    {
                        RestoreOldMaterial();
                        mCurSkill.activePhase.enableGhostShader = false;
                    }
                    if (mCurSkill.activePhase.enableResetHidden)
                    {
                        setHidden(false);
                        mCurSkill.activePhase.enableResetHidden = false;
                    }
                }
                // Cleared before the end event is posted; the event carries the saved name and the
                // unit instead.
                mCurSkill = null;
                // Posted to the unit's event receiver on both branches, so mUnit must be non-null
                // whenever a breakable skill is active.
                Event skillEndEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SkillEND_CMD);
                skillEndEvent.AddParam("SkillName", skillName);
                skillEndEvent.AddParam("unit", mUnit);
                Singleton<EventManager>.GetSingleton().PostEvent(skillEndEvent, mUnit.eventReceiver);
            }
        }

        /// <summary>
        /// Same effect teardown as BreakCurSkill, but it sends no events, leaves the model's layer
        /// and the unit's break id alone, and does not need a unit.
        /// </summary>
        public void BreakCurSkillForMovie()
        {
            if (mCurSkill != null && mCurSkill.activePhase != null && mCurSkill.activePhase.actionElemList.Count != 0)
            {
                if (Application.isPlaying)
                {
                    PreFxSkill preFxSkillFromPool = FxSkillManager.Instance().getPreFxSkillFromPool(mCurSkill);
                    // If the pooled entry is not marked used, nothing is undone, but the skill
                    // reference below is still cleared.
                    if (preFxSkillFromPool.used)
                    {
                        mCurSkill.isBreak = true;
                        mCurSkill.isDead = true;
                        if (mCurSkill.activePhase.enableGrayEffect)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, GetGameObject());
                            mCurSkill.activePhase.enableGrayEffect = false;
                        }
                        if (mCurSkill.activePhase.enableTimeControl)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, GetGameObject(), 1f, false);
                            mCurSkill.activePhase.enableTimeControl = false;
                        }
                        if (mCurSkill.activePhase.enableShakeCamera)
                        {
                            Singleton<CameraManager>.GetSingleton().StopShake();
                            mCurSkill.activePhase.enableShakeCamera = false;
                        }
                        if (mCurSkill.activePhase.enableGhostShader)
                        {
                            RestoreOldMaterial();
                            mCurSkill.activePhase.enableGhostShader = false;
                        }
                        if (mCurSkill.activePhase.enableResetHidden)
                        {
                            setHidden(false);
                            mCurSkill.activePhase.enableResetHidden = false;
                        }
                    }
                }
                else
                {
                    mCurSkill.isBreak = true;
                    mCurSkill.isDead = true;
                    if (mCurSkill.activePhase.enableGrayEffect)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, GetGameObject());
                        mCurSkill.activePhase.enableGrayEffect = false;
                    }
                    if (mCurSkill.activePhase.enableTimeControl)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, GetGameObject(), 1f, false);
                        mCurSkill.activePhase.enableTimeControl = false;
                    }
                    if (mCurSkill.activePhase.enableShakeCamera)
                    {
                        Singleton<CameraManager>.GetSingleton().StopShake();
                        mCurSkill.activePhase.enableShakeCamera = false;
                    }
                    if (mCurSkill.activePhase.enableGhostShader)
                    {
                        RestoreOldMaterial();
                        mCurSkill.activePhase.enableGhostShader = false;
                    }
                    if (mCurSkill.activePhase.enableResetHidden)
                    {
                        setHidden(false);
                        mCurSkill.activePhase.enableResetHidden = false;
                    }
                }
                mCurSkill = null;
            }
        }

        /// <summary>
        /// Per-frame driver: it advances the current action, counts down a pending time pause, then
        /// steps any running fade-in.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (mCurAction != null)
            {
                mCurAction.Update(deltaTime);
            }
            // The countdown runs on unscaled time, because scaled time may stand still while the
            // scene pause is in effect.
            if (mPauseTimeBegin)
            {
                if (mPauseTime <= 0f)
                {
                    mPauseTimeBegin = false;
                    mPauseTime = 0f;
                    // When the countdown reaches zero, it calls TimePause with false and 0.07 and
                    // clears its own state.
                    Singleton<SceneEffectManager>.GetSingleton().TimePause(false, 0.07f);
                }
                else
                {
                    mPauseTime -= Time.unscaledDeltaTime;
                }
            }
            FadeUpdate(deltaTime);
        }

        /// <summary>
        /// Fades the model's tint alpha from 0 to 1 over the given seconds, stepped by Update.
        /// </summary>
        public void FadeIn(float time)
        {
            mFadeInLastTime = time;
            mCurFadeInTime = 0f;
            // A non-positive time, or a GameObject the pool does not recognise, leaves the fade
            // off and the material untouched.
            if (Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject) != null && mFadeInLastTime > 0f)
            {
                mBeginFadeIn = true;
                // Runs one zero-length step at once, so alpha is set to 0 in the same frame
                // instead of waiting for the next Update.
                FadeUpdate(0f);
            }
        }

        /// <summary>
        /// Alpha is written from the elapsed time before that time advances. With a 0.5 s fade and
        /// 0.1 s frames, the alpha sequence is 0, 0, 0.2, 0.4, 0.6, 0.8, and then 1 once the
        /// elapsed time reaches 0.5.
        /// </summary>
        private void FadeUpdate(float deltaTime)
        {
            if (mBeginFadeIn && mCurFadeInTime <= mFadeInLastTime)
            {
                PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject);
                Color tintColor = preDynamicGameModel.Material.GetColor("_TintColor");
                tintColor.a = mCurFadeInTime / mFadeInLastTime;
                if (tintColor.a > 1f)
                {
                    tintColor.a = 1f;
                }
                preDynamicGameModel.Material.SetColor("_TintColor", tintColor);
                mCurFadeInTime += deltaTime;
                // On completion, alpha is forced to exactly 1 and the timers are zeroed, so the
                // last partial step never leaves the model slightly transparent.
                if (mCurFadeInTime >= mFadeInLastTime)
                {
                    mFadeInLastTime = (mCurFadeInTime = 0f);
                    mBeginFadeIn = false;
                    tintColor.a = 1f;
                    preDynamicGameModel.Material.SetColor("_TintColor", tintColor);
                }
            }
        }

        /// <summary>
        /// Applies the ghost shader with a fixed default tint and then locks it on. The lock is set
        /// after the call, because the overload below does nothing once the lock is set.
        /// </summary>
        public void ChangeToGhostShader()
        {
            ChangeToGhostShader(new Color(0.1254902f, 0.47843137f, 1f));
            mAlwaysGhostShader = true;
        }

        /// <summary>
        /// Replaces the skinned mesh's material with a new instance of the scene's shadow material,
        /// carrying over the main texture and using the given tint. It does nothing once the ghost
        /// shader is locked on.
        /// </summary>
        public void ChangeToGhostShader(Color color)
        {
            if (!mAlwaysGhostShader)
            {
                PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject);
                // The original material is restored first, so the texture is read from it and not
                // from an earlier replacement.
                preDynamicGameModel.restoreOldMaterial();
                Material sharedMaterial = preDynamicGameModel.SkinmeshRender.sharedMaterial;
                preDynamicGameModel.SkinmeshRender.sharedMaterial = new Material(Singleton<SceneEffectManager>.GetSingleton().mShadowMaterial);
                preDynamicGameModel.SkinmeshRender.sharedMaterial.SetTexture("_MainTex", sharedMaterial.GetTexture("_MainTex"));
                preDynamicGameModel.SkinmeshRender.sharedMaterial.SetColor("_TintColor", color);
            }
        }

        /// <summary>
        /// Gives the skinned mesh a new instance of the scene's boss-rim material, keeps the
        /// original main texture, and applies rim color and range settings taken from mRimParams at
        /// the given index. Type 0 leaves the material unchanged.
        /// </summary>
        public void ChangeToBossRimShader(int type)
        {
            if (type == 0)
            {
                return;
            }
            PreDynamicGameModel preDynamicGameModel = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject);
            // The original material is restored before its main texture is copied, so repeated
            // calls do not stack on an earlier replacement.
            preDynamicGameModel.restoreOldMaterial();
            Material sharedMaterial = preDynamicGameModel.SkinmeshRender.sharedMaterial;
            preDynamicGameModel.SkinmeshRender.sharedMaterial = new Material(Singleton<SceneEffectManager>.GetSingleton().mBossRimMaterial);
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetTexture("_MainTex", sharedMaterial.GetTexture("_MainTex"));
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetColor("_RimColor", Singleton<SceneEffectManager>.GetSingleton().mRimParams[type].mColor);
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetFloat("_rimMin", Singleton<SceneEffectManager>.GetSingleton().mRimParams[type].mRimMin);
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetFloat("_rimMax", Singleton<SceneEffectManager>.GetSingleton().mRimParams[type].mRimMax);
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetFloat("_RimClip", Singleton<SceneEffectManager>.GetSingleton().mRimParams[type].mRimClip);
            preDynamicGameModel.SkinmeshRender.sharedMaterial.SetFloat("_RimTime", Singleton<SceneEffectManager>.GetSingleton().mRimParams[type].mRimTime);
        }

        /// <summary>
        /// Puts back the pooled model's original material, except while the ghost shader is locked
        /// on.
        /// </summary>
        public void RestoreOldMaterial()
        {
            if (!mAlwaysGhostShader)
            {
                Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(mGameObject).restoreOldMaterial();
            }
        }

        /// <summary>
        /// This and the similar effect and shadow wrappers below only forward to the pooled model
        /// when Create has set it; otherwise they do nothing.
        /// </summary>
        public void SetEquipEffect(EQUIPEFFECT_TYPE type, int level)
        {
            if (mPreGameObj != null)
            {
                mPreGameObj.setEquipEffect(type, level);
            }
        }

        public void EnableYuanFenEquipEffects(bool enable)
        {
            if (mPreGameObj != null)
            {
                mPreGameObj.enableYuanFenEquipEffects(enable);
            }
        }

        public void EnableRevceiveShadow(bool enable)
        {
            if (mPreGameObj != null)
            {
                mPreGameObj.enableReceiveShadow(enable);
            }
        }

        /// <summary>
        /// True instantiates the "FakeShadow" prefab as a child of the model, raised 0.1 units on
        /// the local y axis; false destroys the current shadow object at once.
        /// </summary>
        public void EnableFakeShadow(bool enable)
        {
            if (enable)
            {
                GameObject shadowPrefab = ResourceManager.LoadPrefab("FakeShadow");
                mFakeShadowGO = UnityEngine.Object.Instantiate(shadowPrefab);
                CommonUtils.AddChild(mGameObject, mFakeShadowGO);
                Vector3 localPosition = mFakeShadowGO.transform.localPosition;
                // The small lift keeps the shadow just above the model's base.
                localPosition.y += 0.1f;
                mFakeShadowGO.transform.localPosition = localPosition;
            }
            else if (mFakeShadowGO != null)
            {
                UnityEngine.Object.DestroyImmediate(mFakeShadowGO);
            }
        }

        public void EnableEquipSoulEffects(bool enable)
        {
            if (mPreGameObj != null)
            {
                mPreGameObj.enableEquipSoulEffects(enable);
            }
        }

        public void EnableChiBang(bool enable, string prefabName, Vector3 offsetPos)
        {
            if (mPreGameObj != null)
            {
                mPreGameObj.enableChiBang(enable, prefabName, offsetPos);
            }
        }

        /// <summary>
        /// Forwards to the pooled model without a null check, so it needs a model built by Create,
        /// not Editor_Create.
        /// </summary>
        public void AlwaysAnimation()
        {
            mPreGameObj.AlwaysAnimation();
        }

        public void RestoreAlwaysAnimation()
        {
            mPreGameObj.RestoreAlwaysAnimation();
        }
    }
}
