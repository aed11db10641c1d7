/*
 * Static helpers that walk a GameObject's transform hierarchy depth-first, in child order. One
 * finds a transform by exact name and the other gathers a chain of transforms whose names contain
 * "Bip".
 */
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    public class UnityUtils
    {
        /// <summary>
        /// Returns the first match in depth-first order; the root itself is never compared. With
        /// children A (which has child "Hand") and C (named "Hand"), A's subtree is searched before
        /// C, so A's child is returned. Returns null when nothing matches or the input is invalid.
        /// </summary>
        public static Transform GetBoneTransform(GameObject gameObj, string boneName)
        {
            if (!gameObj || !gameObj.transform)
            {
                Debug.LogError("gameObj is not valid in UnityUtils::GetBoneTransform");
                return null;
            }
            for (int i = 0; i < gameObj.transform.childCount; ++i)
            {
                Transform child = gameObj.transform.GetChild(i);
                if (child)
                {
                    GameObject bone = child.gameObject;
                    if (bone)
                    {
                        if (bone.name == boneName)
                        {
                            return child;
                        }
                        else
                        {
                            Transform tempTransform = GetBoneTransform(bone, boneName);
                            if (tempTransform)
                            {
                                return tempTransform;
                            }
                        }
                    }
                }
                
            }
            return null;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. The walk descends only into children
        /// whose names contain "Bip", so Bip bones under a non-Bip child are not collected.
        /// </summary>
        public static void GetAllBoneTransforms(GameObject gameObj, ref List<Transform> boneTransforms)
        {
            if (!gameObj || !gameObj.transform)
            {
                Debug.LogError("gameObj is not valid in UnityUtils::GetBoneTransform");
                return;
            }

            for (int i = 0; i < gameObj.transform.childCount; ++i)
            {
                Transform child = gameObj.transform.GetChild(i);
                if (child && child.name.Contains("Bip"))
                {
                    boneTransforms.Add(child);
                    GameObject bone = child.gameObject;
                    if (bone)
                    {
                        GetAllBoneTransforms(bone,ref boneTransforms);
                    }
                }
            }
        }
    }
}
