using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On a model prefab: how far above the model's head its name and HP bar sit. The model pool
    /// copies the value and removes the component.
    /// </summary>
    public class HeadInfoOffset : MonoBehaviour
    {
        public float headInfoOffset = 0f;
    }
}
