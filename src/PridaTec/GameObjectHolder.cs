/*
 * Component that stores an Animator and an FxDynamicModel reference on an object.
 */
using UnityEngine;

namespace PridaTec
{
    public class GameObjectHolder : MonoBehaviour
    {
        public Animator animator;
        public FxDynamicModel model;
    }
}
