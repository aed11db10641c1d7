// Stand-in for the Unity engine (UnityEngine.Object): identity, names, Instantiate, Destroy, and
// the engine's rule that a destroyed object compares equal to null.
using System;
using System.Threading;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61,
    }

    public class Object
    {
        static int sNextId;

        int mInstanceId = Interlocked.Increment(ref sNextId);
        string mName = "";
        internal bool mDestroyed;
        internal bool mDestroying;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return mInstanceId; }

        // A copy with its own identity (Instantiate of an object that is not part of a scene).
        internal Object CloneAsNew()
        {
            Object o = (Object)MemberwiseClone();
            o.mInstanceId = Interlocked.Increment(ref sNextId);
            o.mDestroying = false;
            return o;
        }

        static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return mInstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return SceneGraph.Instantiate(original, null, false, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return SceneGraph.Instantiate(original, null, false, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return SceneGraph.Instantiate(original, parent, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return SceneGraph.Instantiate(original, parent, instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        // Takes effect at the end of the frame; the object stays usable until then.
        public static void Destroy(Object obj) { SceneGraph.Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { SceneGraph.Destroy(obj, t); }

        public static void DestroyObject(Object obj) { SceneGraph.Destroy(obj, 0f); }

        public static void DestroyObject(Object obj, float t) { SceneGraph.Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { SceneGraph.DestroyNow(obj); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub; Unity refuses, with a logged error, to
        /// destroy an asset unless this argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { SceneGraph.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target) { SceneGraph.DontDestroyOnLoad(target); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = SceneGraph.FindObjectsOfType(type, true);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type) { return SceneGraph.FindObjectsOfType(type, false); }
    }
}
