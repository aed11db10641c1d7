/*
 * Shows a plainly instantiated prefab as a UI render, without going through FxDyanmcModelManager.
 * The constructor loads and clones the prefab, finds an Animator, turns the clone toward the room
 * camera, scales it uniformly and moves it to the UIModel layer. Destory destroys the clone at
 * once. PlayAnimation maps names to the same "state" values and clips as UIModel.PlayAnimation,
 * without an end callback or an end-frame option.
 */
using ResourceControl;
using System;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public class UIPrefabModel : UIRender
    {
        public GameObject mGameObject;
        private string prefabName;
        public RenderTexture renderTexture;
        /// <summary>
        /// Found on the root, or else among its children; PlayAnimation depends on it.
        /// </summary>
        private Animator animator;

        public UIPrefabModel(string prefabname, float scale = 1.0f)
        {
            prefabName = prefabname;
            // The loaded prefab itself is left unchanged; only the clone made by Instantiate is
            // positioned and shown.
            GameObject gameObj = ResourceManager.LoadPrefab(prefabname);
            mGameObject = UnityEngine.Object.Instantiate(gameObj) as GameObject;

            animator = mGameObject.GetComponent<Animator>();
            if (animator == null)
            {
                animator = mGameObject.GetComponentInChildren<Animator>();
            }

            // A 180° turn about Y faces the model toward the room camera. The scale applies
            // equally on all three axes, so 0.5 halves the model.
            mGameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
            mGameObject.transform.localScale = new Vector3(scale, scale, scale);

            NGUITools.SetLayer(mGameObject, LayerMask.NameToLayer("UIModel"), false);
        }

        public override Transform GetTransform()
        {
            return mGameObject.transform;
        }

        /// <summary>
        /// DestroyImmediate removes the clone at once rather than at the end of the frame, and the
        /// null check makes repeated calls do nothing.
        /// </summary>
        public override void Destory()
        {
            if (mGameObject != null)
            {
                UnityEngine.MonoBehaviour.DestroyImmediate(mGameObject);
                mGameObject = null;
            }


        }

        public void RotateAroundY(float delta)
        {
            mGameObject.transform.Rotate(Vector3.up, delta);
        }

        /// <summary>
        /// Names are matched with Contains in this order and the first hit wins, so longer names
        /// come first. "LJ_Attack_1" to "LJ_Attack_5" are tested before "Attack", "Skill_A_Mon"
        /// before "Skill_A" and "Skill_MJ_Mon" before "Skill_MJ". For example, "Skill_MJ_Mon" gives
        /// state 410 and plays from frame 0, while a name that matches no branch changes nothing.
        /// Root motion is turned off in each branch.
        /// </summary>
        public void PlayAnimation(string animation)
        {
            if (animation.Contains("Idle"))
            {
                // Idle only sets the parameter and leaves the return to the controller's
                // transitions.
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
                // BeHit starts at 15% of its length; every other clip played here starts at 0.
                animator.Play("BeHit", 0, 0.15f);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Dead"))
            {
                animator.SetInteger("state", 3);
                animator.Play("Dead", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Vertigo"))
            {
                animator.SetInteger("state", 4);
                animator.Play("Vertigo", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Down"))
            {
                animator.SetInteger("state", 5);
                animator.Play("Down", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Fly"))
            {
                animator.SetInteger("state", 6);
                animator.Play("Fly", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Come"))
            {
                animator.SetInteger("state", 7);
                animator.Play("Come", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Born"))
            {
                animator.SetInteger("state", 8);
                animator.Play("Born", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Victory"))
            {
                animator.SetInteger("state", 9);
                animator.Play("Victory", 0, 0);
                animator.applyRootMotion = false;
            }
            else if (animation.Contains("Leave"))
            {
                animator.SetInteger("state", 10);
                animator.Play("Leave", 0, 0);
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
    }
}
