/*
 * Shows a character model inside a UIModelRoom. The constructor asks FxDyanmcModelManager for a
 * dynamic model, turns it to face the room camera, puts it on the UIModel layer that the camera
 * draws, and switches off light probes and the character controller. Animation requests map to an
 * integer "state" Animator parameter plus a direct Play or CrossFade. Update, called through the
 * room, returns the model to Idle once a non-Idle state has played past its end and fires a
 * one-shot callback. One particle effect is tracked in fxEffect and replaced on each play, and
 * Destory hands the model back to the manager without a death effect.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class UIModel : UIRender
    {
        /// <summary>
        /// Signature of the callback run once when the animation started by PlayAnimation passes
        /// its end.
        /// </summary>
        public delegate void AniEndDelegate();

        public AniEndDelegate mAniEndDelegate { get; set; }

        public PreDynamicGameModel pdgm;
        public FxDynamicModel mDynamicModel;

        private string prefabName;
        /// <summary>
        /// Cached from the model's PreDynamicGameModel; every animation method here uses it.
        /// </summary>
        private Animator animator;
        /// <summary>
        /// At most one effect is tracked at a time; each new play destroys the previous one first.
        /// </summary>
        private FxEffect fxEffect;
        public WuJiangInfo wuJiangInfo;
        public RenderTexture renderTexture;
        /// <summary>
        /// When false, Update does nothing: there is no return to Idle, no end callback and no
        /// camera reset.
        /// </summary>
        private bool mAutoResetToIdle = true;

        public UIModel(string prefabname, WuJiangInfo wujiangInfo = null,bool autoResetIdle = true)
        {
            prefabName = prefabname;
            wuJiangInfo = wujiangInfo;
            mAutoResetToIdle = autoResetIdle;

            // Created at the origin with identity rotation and unit scale; openUIRoom later
            // parents the object under a room node at local zero.
            mDynamicModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang,prefabname, Vector3.zero, Quaternion.identity, Vector3.one);
            mDynamicModel.mIsUIDynamicModel = true;
			pdgm = mDynamicModel.mPreGameObj;

            // A 180° turn about Y makes the model face -Z, toward the room camera, which sits at
            // local z = -10 looking along +Z.
            pdgm.GameObj.transform.rotation = Quaternion.Euler(0, 180, 0);
            pdgm.CharacterController.enabled = false;

            // Puts the object on the UIModel layer, the only layer the room camera's culling mask
            // includes.
            NGUITools.SetLayer(pdgm.GameObj, LayerMask.NameToLayer("UIModel"), false);

            SetLightProbesOff(pdgm.GameObj);

            animator = pdgm.Animator;
            // AlwaysAnimate keeps the animator updating even when its renderer is culled, so the
            // state checks in Update see progress.
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

          

            mAniEndDelegate = null;
        }

        /// <summary>
        /// Walks the hierarchy depth-first and disables light probes on every SkinnedMeshRenderer
        /// it finds, the root included.
        /// </summary>
        private void SetLightProbesOff(GameObject go)
        {
            SkinnedMeshRenderer smr = go.GetComponent<SkinnedMeshRenderer>();

            if (smr != null)
            {
                smr.useLightProbes = false;
            }

            for (int i = 0; i < go.transform.childCount; ++i)
            {
                SetLightProbesOff(go.transform.GetChild(i).gameObject);
            }
        }

        public override Transform GetTransform()
        {
            return pdgm.GameObj.transform;
        }

        /// <summary>
        /// Destroys the tracked effect, then queues the model for removal with addDiedEffect false,
        /// so no dissolve or death effect is spawned. FxDyanmcModelManager destroys the object
        /// later in its Update or ClearAllDeadObject.
        /// </summary>
        public override void Destory()
        {
            base.Destory();

            if (fxEffect != null)
            {
                FxEffectManager.Instance().DestroyEffect(fxEffect);
                fxEffect = null;
            }
            FxDyanmcModelManager.Instance().RemoveDynamicModel(mDynamicModel.mID,false);

            pdgm = null;
            mDynamicModel = null;
            animator = null;
            fxEffect = null;
            wuJiangInfo = null;
            renderTexture = null;
            mAniEndDelegate = null;
        }

        public void RotateAroundY(float delta)
        {
            pdgm.GameObj.transform.Rotate(Vector3.up, delta);
        }

        /// <summary>
        /// Checks layer 0 only. normalizedTime counts passes through the current state, so 1.2
        /// means 20% into a second pass. Once a non-Idle state exceeds 1.0, Update sets "state" to
        /// 0 to lead back to Idle, runs and clears the end callback, and restores the room camera's
        /// orthographic size. For example, after PlayAnimation("Victory", cb), cb fires on the
        /// first Update where normalizedTime &gt; 1.
        /// </summary>
        public override void Update()
        {
            if (mAutoResetToIdle)
            {
                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (!stateInfo.IsName("Idle") && stateInfo.normalizedTime > 1.0f)
                {
                    animator.SetInteger("state", 0);
                    if (mAniEndDelegate != null)
                    {
                        mAniEndDelegate();
                        mAniEndDelegate = null;
                    }

                    if (mUIModelRoom != null)
                    {
                        mUIModelRoom.ResetCameraOrthographicSize();
                    }
                }
            }
        }

        /// <summary>
        /// Compares only the current state of layer 0 by name, so a state on any other layer never
        /// matches.
        /// </summary>
        public bool IsPlayAnimation(string animName)
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName(animName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// endDel replaces any pending callback even when no branch matches. Names are tested with
        /// Contains in this order and the first match wins. That is why "LJ_Attack_1" is checked
        /// before "Attack" and "Skill_A_Mon" before "Skill_A"; otherwise "Skill_A_Mon" would get
        /// state 200. endFrame starts BeHit at 1.0 instead of 0.15 and the later one-shot states at
        /// 1 instead of 0, so they show their last frame. Every branch turns root motion off.
        /// </summary>
        public void PlayAnimation(string animation, AniEndDelegate endDel = null,bool endFrame = false)
        {
            mAniEndDelegate = endDel;

            if (animation.Contains("Idle"))
            {
                // Idle only sets the parameter; the move back depends on the Animator controller's
                // transitions.
                animator.SetInteger("state", 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Run"))
            {
                animator.SetInteger("state", 1);
                // Run blends in over 0.05 seconds instead of jumping straight to its first frame.
                animator.CrossFade("Run", 0.05f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("BeHit"))
            {
                animator.SetInteger("state", 2);
                animator.Play("BeHit", 0, endFrame ? 1.0f : 0.15f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Dead"))
            {
                animator.SetInteger("state", 3);
                animator.Play("Dead", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Vertigo"))
            {
                animator.SetInteger("state", 4);
                animator.Play("Vertigo", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Down"))
            {
                animator.SetInteger("state", 5);
                animator.Play("Down", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Fly"))
            {
                animator.SetInteger("state", 6);
                animator.Play("Fly", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Come"))
            {
                animator.SetInteger("state", 7);
                animator.Play("Come", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Born"))
            {
                animator.SetInteger("state", 8);
                animator.Play("Born", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Victory"))
            {
                animator.SetInteger("state", 9);
                animator.Play("Victory", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Leave"))
            {
                animator.SetInteger("state", 10);
                animator.Play("Leave", 0, endFrame ? 1 : 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_1"))
            {
                animator.SetInteger("state", 1001);
                animator.Play("LJ_Attack_1", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_2"))
            {
                animator.SetInteger("state", 1002);
                animator.Play("LJ_Attack_2", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_3"))
            {
                animator.SetInteger("state", 1003);
                animator.Play("LJ_Attack_3", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_4"))
            {
                animator.SetInteger("state", 1004);
                animator.Play("LJ_Attack_4", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("LJ_Attack_5"))
            {
                animator.SetInteger("state", 1005);
                animator.Play("LJ_Attack_5", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Attack"))
            {
                animator.SetInteger("state", 100);
                animator.Play("Attack", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_A_Mon"))
            {
                animator.SetInteger("state", 210);
                animator.Play("Skill_A_Mon", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_A"))
            {
                animator.SetInteger("state", 200);
                animator.Play("Skill_A", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_B"))
            {
                animator.SetInteger("state", 300);
                animator.Play("Skill_B", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_MJ_Mon"))
            {
                animator.SetInteger("state", 410);
                animator.Play("Skill_MJ_Mon", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_MJ"))
            {
                animator.SetInteger("state", 400);
                animator.Play("Skill_MJ", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Skill_WS"))
            {
                animator.SetInteger("state", 500);
                animator.Play("Skill_WS", 0, 0);
                animator.applyRootMotion = false;
            }

        }

        /// <summary>
        /// Plays only after SetRoom has given this model a room; performs the skill phase for this
        /// model through FxSkillManager.
        /// </summary>
        public void PlaySkill(string skillName)
        {
            if (mUIModelRoom != null)
            {
                FxSkillManager.Instance().PlaySkillForMovie(skillName, 1, SkillPhaseType.perform, mDynamicModel, null, 0, true);
            }
        }

        /// <summary>
        /// Turns the model back toward the camera and starts Victory from frame 0 without touching
        /// the end callback. It then attaches prefabName as the single tracked effect on the
        /// UIModel layer.
        /// </summary>
        public void PlayVictoryEffect(string prefabName)
        {
            pdgm.GameObj.transform.rotation = Quaternion.Euler(0, 180, 0);
            animator.SetInteger("state", 9);
            animator.Play("Victory", 0, 0);
            animator.applyRootMotion = false;

            if (fxEffect != null)
            {
                FxEffectManager.Instance().DestroyEffect(fxEffect);
            }

            fxEffect =(FxEffect)FxEffectManager.Instance().CreateEffectToModel(prefabName, pdgm.GameObj, Vector3.zero, Quaternion.identity, Vector3.one, true,null,false);
            NGUITools.SetLayer(fxEffect.GetEffectObj(), LayerMask.NameToLayer("UIModel"), false);
        }

        /// <summary>
        /// Replaces the tracked effect with prefabName attached at the model's origin, and puts it
        /// on the UIModel layer so the room camera draws it.
        /// </summary>
        public void PlayParticleEffect(string prefabName)
        {
            if (fxEffect != null)
            {
                FxEffectManager.Instance().DestroyEffect(fxEffect);
            }

            fxEffect = (FxEffect)FxEffectManager.Instance().CreateEffectToModel(prefabName, pdgm.GameObj, Vector3.zero, Quaternion.identity, Vector3.one, true, null, false);
            NGUITools.SetLayer(fxEffect.GetEffectObj(), LayerMask.NameToLayer("UIModel"), false);
        }

        /// <summary>
        /// Destroys the current effect, if any, and clears the fxEffect reference.
        /// </summary>
        public void StopAllParticleEffect()
        {
            if(fxEffect!=null)
            {
                FxEffectManager.Instance().DestroyEffect(fxEffect);
                fxEffect = null;
            }
        }

        /// <summary>
        /// Ignored while Skill_MJ or Come is the current state, so repeated clicks do not restart
        /// it. With int bounds Random.Range excludes the upper bound, so 0 and 1 come up with equal
        /// odds and pick one of the two animations. The current voice line is stopped before the
        /// matching one plays. wuJiangInfo must be set.
        /// </summary>
        public void PlayClickedEffect()
        {
            if (!IsPlayAnimation("Skill_MJ") && !IsPlayAnimation("Come"))
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    PlayAnimation("Skill_MJ");
                    Singleton<RoleVoiceManager>.GetSingleton().StopWuJiangVoice(true);
                    Singleton<RoleVoiceManager>.GetSingleton().PlayWuJiangVoice(this.wuJiangInfo.WuJiangCfg, RoleVoiceType.Click, null);
                }
                else
                {
                    PlayAnimation("Come");
                    Singleton<RoleVoiceManager>.GetSingleton().StopWuJiangVoice(true);
                    Singleton<RoleVoiceManager>.GetSingleton().PlayWuJiangVoice(this.wuJiangInfo.WuJiangCfg, RoleVoiceType.Come, null);
                }
            }
        }
    }
}
