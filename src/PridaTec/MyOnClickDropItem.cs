using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Tap-to-move for the formation: tapping a hero view that OnEnableClickDropHandle accepts
    /// sends a copy of it flying to the target that OnDropInfoHandle names, in the plane it names,
    /// over its duration (fading on the way when asked). OnClickDropStartHandle is told when the
    /// flight starts and OnClickDropReleaseHandle when it lands; then the copy goes away. "parent"
    /// is the slot or list entry holding the tapped view.
    /// </summary>
    public class MyOnClickDropItem : MonoBehaviour
    {
        public delegate bool EnableHandle(GameObject parent);
        public delegate void DropInfoHandle(GameObject parent, ref GameObject plane, ref GameObject target, ref float duration, ref bool tweenAlpha, ref string userdata);
        public delegate void CloneHandle(ref GameObject obj);
        public delegate void DropHandle(GameObject parent, GameObject targetParent);

        public static EnableHandle OnEnableClickDropHandle;
        public static DropInfoHandle OnDropInfoHandle;
        public static CloneHandle OnCloneHandle;
        public static DropHandle OnClickDropStartHandle;
        public static DropHandle OnClickDropReleaseHandle;

        private GameObject mClone;
        private GameObject mTarget;
        private Vector3 mFrom;
        private float mDuration;
        private float mTime;

        void OnClick()
        {
            GameObject parent = transform.parent.gameObject;
            if (!enabled || null != mClone || (null != OnEnableClickDropHandle && !OnEnableClickDropHandle(parent)))
            {
                return;
            }
            GameObject plane = null;
            GameObject target = null;
            float duration = 0.25f;
            bool tweenAlpha = false;
            string userdata = "";
            if (null != OnDropInfoHandle)
            {
                OnDropInfoHandle(parent, ref plane, ref target, ref duration, ref tweenAlpha, ref userdata);
            }

            mClone = NGUITools.AddChild(null != plane ? plane : parent, gameObject);
            mClone.transform.position = transform.position;
            MyOnClickDropItem cloneItem = mClone.GetComponent<MyOnClickDropItem>();
            if (null != cloneItem)
            {
                cloneItem.enabled = false;
            }
            if (null != OnCloneHandle)
            {
                OnCloneHandle(ref mClone);
            }
            if (tweenAlpha)
            {
                TweenAlpha.Begin(mClone, duration, 0f);
            }
            mTarget = target;
            mFrom = mClone.transform.position;
            mDuration = duration;
            mTime = 0f;
            if (null != OnClickDropStartHandle)
            {
                OnClickDropStartHandle(parent, target);
            }
        }

        void Update()
        {
            if (null == mClone)
            {
                return;
            }
            mTime += Time.unscaledDeltaTime;
            if (null != mTarget)
            {
                float t = mDuration > 0f ? Mathf.Clamp01(mTime / mDuration) : 1f;
                mClone.transform.position = Vector3.Lerp(mFrom, mTarget.transform.position, t);
            }
            if (mTime >= mDuration)
            {
                if (null != OnClickDropReleaseHandle)
                {
                    OnClickDropReleaseHandle(transform.parent.gameObject, mTarget);
                }
                Destroy(mClone);
                mClone = null;
                mTarget = null;
            }
        }
    }
}
