// Stand-in for the Unity engine (UnityEngine.Component, Behaviour): a part attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>
        /// Outside the engine's own component creation this is null, so a component made with new
        /// gets no owner and no warning is logged, unlike Unity, which warns when a MonoBehaviour
        /// is created with new.
        /// </summary>
        [ThreadStatic] internal static GameObject sConstructingFor;

        internal GameObject mGameObject;

        // The owner is known already while the constructor (and field initialisers) run.
        public Component() { mGameObject = sConstructingFor; }

        public GameObject gameObject { get { return mGameObject; } }

        public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }

        public override string name
        {
            get { return mGameObject != null ? mGameObject.name : base.name; }
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }

        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return mGameObject.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }

        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }

    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        // A MonoBehaviour gets OnEnable/OnDisable when this flips while its object is active.
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null) SceneGraph.Refresh(mb);
            }
        }

        internal void SetEnabledSilently(bool value) { mEnabled = value; }

        public bool isActiveAndEnabled { get { return mEnabled && mGameObject != null && mGameObject.activeInHierarchy; } }
    }
}
