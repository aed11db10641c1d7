using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On the root of a guide screen: the collider that takes every press outside the highlighted
    /// spot, so only the guided button can be touched. Reset sizes it to the visible screen.
    /// </summary>
    public class GuidePressArea : MonoBehaviour
    {
        public void Reset(int height, int width)
        {
            BoxCollider box = GetComponent<BoxCollider>();
            if (null != box)
            {
                box.size = new Vector3(width, height, box.size.z);
            }
            UIWidget widget = GetComponent<UIWidget>();
            if (null != widget)
            {
                widget.width = width;
                widget.height = height;
            }
        }
    }
}
