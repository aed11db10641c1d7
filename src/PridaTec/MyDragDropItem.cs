using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A hero that can be dragged between the formation's slots and the hero list. It sits on the
    /// dragged view; "parent" in the handlers is the slot or list entry holding it. A drag that
    /// OnEnableDragHandle accepts moves a copy of the view (OnCloneHandle may change it); at the
    /// release OnDragDropReleaseHandle gets the entry under the finger (null when there is none)
    /// and the copy goes away.
    /// </summary>
    public class MyDragDropItem : MonoBehaviour
    {
        public delegate bool EnableHandle(GameObject parent);
        public delegate void CloneHandle(ref GameObject obj);
        public delegate void StartHandle(GameObject parent);
        public delegate void ReleaseHandle(GameObject parent, GameObject targetParent);

        public static EnableHandle OnEnableDragHandle;
        public static CloneHandle OnCloneHandle;
        public static StartHandle OnDragDropStartHandle;
        public static ReleaseHandle OnDragDropReleaseHandle;

        private GameObject mClone;

        void OnDragStart()
        {
            GameObject parent = transform.parent.gameObject;
            if (!enabled || null != mClone || (null != OnEnableDragHandle && !OnEnableDragHandle(parent)))
            {
                return;
            }
            mClone = NGUITools.AddChild(parent, gameObject);
            mClone.transform.position = transform.position;
            MyDragDropItem cloneItem = mClone.GetComponent<MyDragDropItem>();
            if (null != cloneItem)
            {
                cloneItem.enabled = false;
            }
            if (null != OnCloneHandle)
            {
                OnCloneHandle(ref mClone);
            }
            if (null != OnDragDropStartHandle)
            {
                OnDragDropStartHandle(parent);
            }
        }

        void OnDrag(Vector2 delta)
        {
            if (null != mClone)
            {
                mClone.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
            }
        }

        void OnDragEnd()
        {
            if (null == mClone)
            {
                return;
            }
            GameObject target = DropTarget(UICamera.hoveredObject, mClone);
            if (null != OnDragDropReleaseHandle)
            {
                OnDragDropReleaseHandle(transform.parent.gameObject, target);
            }
            Destroy(mClone);
            mClone = null;
        }

        /// <summary>
        /// The entry the finger is over: the holder of a hero view, or the object itself (an empty
        /// slot). The dragged copy does not count.
        /// </summary>
        public static GameObject DropTarget(GameObject hovered, GameObject clone)
        {
            if (null == hovered || (null != clone && hovered.transform.IsChildOf(clone.transform)))
            {
                return null;
            }
            if (null != hovered.GetComponent<MyDragDropItem>() && null != hovered.transform.parent)
            {
                return hovered.transform.parent.gameObject;
            }
            return hovered;
        }
    }
}
