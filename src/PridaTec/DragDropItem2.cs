using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A card that can be dragged while the component is enabled. Dragging moves a copy of the
    /// card, and the card itself stays where it is; the static handlers are told of the start,
    /// each move and the release with (copy, card), and the copy goes away after the release. The
    /// drop target is whatever UICamera.hoveredObject is then. The copy takes the rest of the drag
    /// and hands each move and the release back to the card, as the start handler may hide the
    /// card and a hidden object gets no events.
    /// </summary>
    public class DragDropItem2 : MonoBehaviour
    {
        public delegate void DragDropHandle(GameObject self, GameObject copyFrom);

        public static DragDropHandle OnDragDropStartHandle;
        public static DragDropHandle OnDragDropMoveHandle;
        public static DragDropHandle OnDragDropReleaseHandle;

        private GameObject mCopy;
        private DragDropItem2 mCopiedFrom;

        void OnDragStart()
        {
            if (!enabled || null != mCopy)
            {
                return;
            }
            mCopy = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            mCopy.transform.localPosition = transform.localPosition;
            // The copy only follows the finger; it does not start drags of its own.
            DragDropItem2 copyItem = mCopy.GetComponent<DragDropItem2>();
            if (null != copyItem)
            {
                copyItem.enabled = false;
                copyItem.mCopiedFrom = this;
                UICamera.currentTouch.dragged = mCopy;
            }
            if (null != OnDragDropStartHandle)
            {
                OnDragDropStartHandle(mCopy, gameObject);
            }
        }

        void OnDrag(Vector2 delta)
        {
            if (null != mCopiedFrom)
            {
                mCopiedFrom.OnDrag(delta);
                return;
            }
            if (null == mCopy)
            {
                return;
            }
            mCopy.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
            if (null != OnDragDropMoveHandle)
            {
                OnDragDropMoveHandle(mCopy, gameObject);
            }
        }

        void OnDragEnd()
        {
            if (null != mCopiedFrom)
            {
                mCopiedFrom.OnDragEnd();
                return;
            }
            if (null == mCopy)
            {
                return;
            }
            if (null != OnDragDropReleaseHandle)
            {
                OnDragDropReleaseHandle(mCopy, gameObject);
            }
            Destroy(mCopy);
            mCopy = null;
        }
    }
}
