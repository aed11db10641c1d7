// Stand-in for the Unity engine (UnityEngine.GameObject): a node of the scene with its components.
// A GameObject built by the asset loader (a prefab) is a template outside the scene: it is never
// found, ticked or woken; Instantiate makes a live copy of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        internal bool mDontDestroyOnLoad;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            mIsAsset = asset;
            mTransform = (Transform)SceneGraph.CreateComponent(this, typeof(Transform));
            if (!asset) SceneGraph.Register(this);
        }

        public Transform transform { get { return mTransform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any value is kept here, unlike Unity, which rejects a layer outside 0 to 31; the tag
        /// setter below likewise accepts any string, where Unity throws for a tag not defined in
        /// the project.
        /// </summary>
        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (mDestroyed || mIsAsset) return false;
                for (Transform t = mTransform; t != null; t = t.mParent)
                    if (!t.gameObject.mActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            SceneGraph.RefreshTree(mTransform);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return SceneGraph.AddComponent(this, componentType); }

        /// <summary>
        /// Any T is accepted and a miss gives default(T), unlike Unity, which throws an
        /// ArgumentException when T is neither a Component type nor an interface.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in mComponents)
                if (type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        // Like the engine, the plain form looks only through active objects, this one first.
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            SceneGraph.CollectInChildren(mTransform, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public Component GetComponentInChildren(Type type) { return (Component)SceneGraph.FirstInChildren(mTransform, type, false); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            SceneGraph.CollectInChildren(mTransform, includeInactive, list, false);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!SceneGraph.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            List<GameObject> all = new List<GameObject>();
            SceneGraph.CollectTree(mTransform, all);
            foreach (GameObject go in all)
                if (go.activeInHierarchy && SceneGraph.SendMessage(go, methodName, parameter)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + name);
        }

        // A name finds any active object so named; a path ("a/b/c") walks down from an active
        // object named by its first part, from a root only when it starts with "/".
        public static GameObject Find(string name) { return SceneGraph.Find(name); }

        public static GameObject FindGameObjectWithTag(string tag) { return SceneGraph.FindWithTag(tag); }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            SceneGraph.AddPrimitiveParts(go, type);
            return go;
        }
    }
}
