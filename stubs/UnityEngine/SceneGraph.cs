// Stand-in for the Unity engine: the scene's bookkeeping behind GameObject, Component and Object —
// the live objects, creating components, the Awake/OnEnable/OnDisable/OnDestroy calls, Destroy,
// Instantiate as a deep copy, Find, and SendMessage. Not part of the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneGraph
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
        static readonly List<Object> sDestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> sTimedDestroy = new List<KeyValuePair<Object, double>>();
        static int sDeadCount;

        internal static void Register(GameObject go) { sObjects.Add(go); }

        // Builds a component without any engine call; the owner is known to its constructor.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject before = Component.sConstructingFor;
            Component.sConstructingFor = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            finally
            {
                Component.sConstructingFor = before;
            }
            c.mGameObject = go;
            go.mComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.mIsAsset) sBehaviours.Add(mb);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add " + (type == null ? "null" : type.FullName) + " to " + go.name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            }
            // There is no check for [DisallowMultipleComponent], so a second one is added. Unity
            // refuses it with an error and returns null.
            Component c = CreateComponent(go, type);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) Refresh(mb);
            return c;
        }

        // Brings a behaviour's calls in line with its state: Awake the first time its object is
        // active, OnEnable/OnDisable as "enabled and active" flips. Deactivation stops coroutines.
        internal static void Refresh(MonoBehaviour b)
        {
            GameObject go = b.mGameObject;
            if (b.mDestroyed || go == null || go.mIsAsset || go.mDestroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !b.mAwoken)
            {
                b.mAwoken = true;
                LifeCycle.Call(b, LifeCycle.Of(b).Awake);
                if (b.mDestroyed || go.mDestroyed) return;
                active = go.activeInHierarchy;
            }
            bool want = active && b.enabled;
            if (want && !b.mOnEnableCalled)
            {
                b.mOnEnableCalled = true;
                if (!b.mStarted) sPendingStart.Add(b);
                LifeCycle.Call(b, LifeCycle.Of(b).OnEnable);
            }
            else if (!want && b.mOnEnableCalled)
            {
                b.mOnEnableCalled = false;
                LifeCycle.Call(b, LifeCycle.Of(b).OnDisable);
            }
            if (!active && b.mCoroutines.Count > 0) Coroutines.Stop(b, c => true);
        }

        internal static void RefreshTree(Transform root)
        {
            if (root.gameObject.mIsAsset) return;
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all);
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in all)
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in list) Refresh(b);
        }

        // The object and all below it, parents before children.
        internal static void CollectTree(Transform root, List<GameObject> into)
        {
            into.Add(root.gameObject);
            for (int i = 0; i < root.mChildren.Count; i++) CollectTree(root.mChildren[i], into);
        }

        internal static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> into, bool firstOnly)
        {
            GameObject go = t.gameObject;
            if (!includeInactive && !go.mIsAsset && !go.activeInHierarchy) return;
            if (!includeInactive && go.mIsAsset && !go.mActiveSelf) return;
            foreach (Component c in go.mComponents)
            {
                if (c is T)
                {
                    into.Add((T)(object)c);
                    if (firstOnly) return;
                }
            }
            for (int i = 0; i < t.mChildren.Count; i++)
            {
                CollectInChildren(t.mChildren[i], includeInactive, into, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }

        internal static object FirstInChildren(Transform t, Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(t, includeInactive, list, false);
            foreach (Component c in list)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            int slash = name.IndexOf('/');
            bool rootOnly = slash == 0;
            string path = rootOnly ? name.Substring(1) : name;
            slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            for (int i = 0; i < sObjects.Count; i++)
            {
                GameObject go = sObjects[i];
                if (go.mDestroyed || go.name != first) continue;
                if (rootOnly && go.transform.mParent != null) continue;
                if (!go.activeInHierarchy) continue;
                if (rest == null) return go;
                Transform t = go.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static GameObject FindWithTag(string tag)
        {
            // Any string works as a tag, and one that no object carries gives null. Unity throws
            // for a tag that is not defined in the project.
            foreach (GameObject go in sObjects)
                if (!go.mDestroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        // Objects of active GameObjects in the scene: the GameObjects themselves or their components.
        internal static Object[] FindObjectsOfType(Type type, bool firstOnly)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in sObjects)
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.mComponents)
                    if (type.IsInstanceOfType(c)) list.Add(c);
                if (firstOnly && list.Count > 0) break;
            }
            return list.ToArray();
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            // A child marks its root instead, so its whole tree survives scene changes. Unity only
            // warns that DontDestroyOnLoad works for root objects and keeps nothing.
            go.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        internal static void AddPrimitiveParts(GameObject go, PrimitiveType type)
        {
            // Cylinder, Plane and Quad get a BoxCollider here, where Unity gives a cylinder a
            // CapsuleCollider and a plane or quad a MeshCollider. The MeshFilter is also left
            // without a mesh, while Unity assigns the built-in shape.
            string collider = type == PrimitiveType.Sphere ? "SphereCollider" : type == PrimitiveType.Capsule ? "CapsuleCollider" : "BoxCollider";
            foreach (string n in new[] { "MeshFilter", "MeshRenderer", collider })
            {
                Type t = typeof(GameObject).Assembly.GetType("UnityEngine." + n);
                if (t != null) go.AddComponent(t);
            }
        }

        // ---- SendMessage and calls by name ----

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> sMessageCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string methodName)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, methodName);
            MethodInfo m;
            lock (sMessageCache)
            {
                if (sMessageCache.TryGetValue(key, out m)) return m;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == methodName && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
                    {
                        m = mi;
                        if (mi.GetParameters().Length == 0) break;
                    }
                }
            }
            lock (sMessageCache) sMessageCache[key] = m;
            return m;
        }

        internal static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object v = value;
                if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
                args = new[] { v };
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static object CallByName(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo m = FindMessage(target.GetType(), methodName);
            if (m == null)
            {
                Debug.LogError(target.GetType().Name + " has no method " + methodName);
                return null;
            }
            return Invoke(target, m, value);
        }

        // Calls the method on every behaviour of an active object that has it; true when one had.
        internal static bool SendMessage(GameObject go, string methodName, object value)
        {
            if (go.mDestroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.mDestroyed) continue;
                MethodInfo m = FindMessage(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Invoke(mb, m, value);
            }
            return received;
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.mDestroyed) return;
            if (delay > 0f) sTimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.sTime + delay));
            else if (!sDestroyQueue.Contains(obj)) sDestroyQueue.Add(obj);
        }

        // Runs the destroys that are due; called at the end of each frame.
        internal static void FlushDestroys()
        {
            for (int i = sTimedDestroy.Count - 1; i >= 0; i--)
            {
                if (sTimedDestroy[i].Value <= Time.sTime + Time.Epsilon)
                {
                    if (!sDestroyQueue.Contains(sTimedDestroy[i].Key)) sDestroyQueue.Add(sTimedDestroy[i].Key);
                    sTimedDestroy.RemoveAt(i);
                }
            }
            while (sDestroyQueue.Count > 0)
            {
                Object o = sDestroyQueue[0];
                sDestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (sDeadCount > 0)
            {
                sObjects.RemoveAll(g => g.mDestroyed);
                sBehaviours.RemoveAll(b => b.mDestroyed);
                sPendingStart.RemoveAll(b => b.mDestroyed);
                sDeadCount = 0;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.mDestroyed || obj.mDestroying) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyTree(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform of " + obj.name + " is not allowed; destroy its GameObject");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                c.mDestroying = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Retire(mb);
                if (c.mGameObject != null) c.mGameObject.mComponents.Remove(c);
                c.mDestroyed = true;
                sDeadCount++;
                return;
            }
            obj.mDestroyed = true;
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.mOnEnableCalled)
            {
                mb.mOnEnableCalled = false;
                LifeCycle.Call(mb, LifeCycle.Of(mb).OnDisable);
            }
            if (mb.mAwoken) LifeCycle.Call(mb, LifeCycle.Of(mb).OnDestroy);
            Coroutines.Stop(mb, c => true);
            Invokes.Cancel(mb, null);
        }

        static void DestroyTree(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(root.transform, all);
            foreach (GameObject go in all) go.mDestroying = true;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in all)
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.mOnEnableCalled) continue;
                mb.mOnEnableCalled = false;
                LifeCycle.Call(mb, LifeCycle.Of(mb).OnDisable);
            }
            foreach (MonoBehaviour mb in behaviours) Retire(mb);
            Transform rt = root.transform;
            if (rt.mParent != null)
            {
                rt.mParent.mChildren.Remove(rt);
                rt.mParent = null;
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                go.mDestroyed = true;
                sDeadCount++;
            }
        }

        // Scene change: every root object not kept by DontDestroyOnLoad goes.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed && go.transform.mParent == null && !go.mDontDestroyOnLoad) DestroyNow(go);
            FlushDestroys();
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            if (source == null) return original.CloneAsNew();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneNodes(source.transform, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }

            Transform ct = copy.transform;
            if (parent != null)
            {
                ct.mParent = parent;
                parent.mChildren.Add(ct);
                if (worldSpace)
                {
                    Transform st = source.transform;
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
            }
            if (position.HasValue) ct.position = position.Value;
            if (rotation.HasValue) ct.rotation = rotation.Value;

            List<GameObject> all = new List<GameObject>();
            CollectTree(ct, all);
            bool live = parent == null || !parent.gameObject.mIsAsset;
            if (live)
            {
                foreach (GameObject go in all)
                {
                    go.mIsAsset = false;
                    Register(go);
                    foreach (Component c in go.mComponents)
                        if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
                }
                RefreshTree(ct);
            }
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneNodes(Transform src, Dictionary<Object, Object> map)
        {
            GameObject from = src.gameObject;
            GameObject go = new GameObject(from.name, true);
            go.mActiveSelf = from.mActiveSelf;
            go.layer = from.layer;
            go.tag = from.tag;
            go.hideFlags = from.hideFlags;
            map[from] = go;
            Transform t = go.transform;
            map[src] = t;
            t.localPosition = src.localPosition;
            t.localRotation = src.localRotation;
            t.localScale = src.localScale;
            foreach (Component c in from.mComponents)
            {
                if (c is Transform) continue;
                Component cc = CreateComponent(go, c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)cc).SetEnabledSilently(b.enabled);
                map[c] = cc;
            }
            foreach (Transform child in src.mChildren)
            {
                GameObject cg = CloneNodes(child, map);
                Transform ct = cg.transform;
                ct.mParent = t;
                t.mChildren.Add(ct);
            }
            return go;
        }

        // Copies what the engine would keep of a component: public fields and [SerializeField]
        // fields, plus the stored values of public auto-properties. Engine objects inside the copied
        // tree are pointed at their copies; lists, arrays and [Serializable] objects are copied;
        // other objects (dictionaries, delegates, runtime state) keep the copy's own fresh values.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in CopiedFields(t))
                {
                    object v = f.GetValue(from);
                    object c;
                    if (TryCopyValue(v, f.FieldType, map, 0, out c)) f.SetValue(to, c);
                }
            }
        }

        static readonly Dictionary<Type, List<FieldInfo>> sFieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> CopiedFields(Type t)
        {
            List<FieldInfo> list;
            if (sFieldCache.TryGetValue(t, out list)) return list;
            list = new List<FieldInfo>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
#pragma warning disable SYSLIB0050 // [NonSerialized] is what the engine honours too
                if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
#pragma warning restore SYSLIB0050
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                bool keep = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                // A compiler-made backing field is kept when its auto-property is public, so
                // Instantiate carries that value to the copy. Unity's serializer skips such
                // fields, leaving them at their defaults in a clone.
                if (!keep && f.Name.StartsWith("<"))
                {
                    string prop = f.Name.Substring(1, f.Name.IndexOf('>') - 1);
                    PropertyInfo p = t.GetProperty(prop, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    keep = p != null;
                }
                if (keep) list.Add(f);
            }
            sFieldCache[t] = list;
            return list;
        }

        static bool TryCopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = v;
            // A null stays null in the copy, whereas Unity's serializer gives a null field of a
            // [Serializable] class a fresh instance.
            if (v == null) return true;
            Type type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return true;
            Object uo = v as Object;
            if (uo != null)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) copy = mapped;
                return true;
            }
            // Values nested more than seven levels down are not copied: a field keeps the copy's
            // own value, and an array or list element shares the original. Unity's serializer
            // stops at a depth of ten.
            if (depth > 7) return false;
            if (type.IsArray)
            {
                Array a = (Array)v;
                if (a.Rank != 1) return false;
                Array na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (!TryCopyValue(a.GetValue(i), type.GetElementType(), map, depth + 1, out e)) e = a.GetValue(i);
                    na.SetValue(e, i);
                }
                copy = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList nl = (IList)Activator.CreateInstance(type);
                foreach (object item in l)
                {
                    object e;
                    if (!TryCopyValue(item, type.GetGenericArguments()[0], map, depth + 1, out e)) e = item;
                    nl.Add(e);
                }
                copy = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object o = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in CopiedFields(t))
                    {
                        object c;
                        if (TryCopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out c)) f.SetValue(o, c);
                    }
                }
                copy = o;
                return true;
            }
            return false;
        }
    }

    // The engine calls found on a behaviour's class (private ones included), looked up once a class.
    internal sealed class LifeCycle
    {
        static readonly Dictionary<Type, LifeCycle> sCache = new Dictionary<Type, LifeCycle>();

        internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit;

        internal static LifeCycle Of(MonoBehaviour b)
        {
            Type type = b.GetType();
            LifeCycle lc;
            if (sCache.TryGetValue(type, out lc)) return lc;
            lc = new LifeCycle();
            lc.Awake = Find(type, "Awake");
            lc.OnEnable = Find(type, "OnEnable");
            lc.Start = Find(type, "Start");
            lc.Update = Find(type, "Update");
            lc.LateUpdate = Find(type, "LateUpdate");
            lc.FixedUpdate = Find(type, "FixedUpdate");
            lc.OnDisable = Find(type, "OnDisable");
            lc.OnDestroy = Find(type, "OnDestroy");
            lc.OnApplicationQuit = Find(type, "OnApplicationQuit");
            sCache[type] = lc;
            return lc;
        }

        static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        // An exception is logged and the frame goes on, as in the engine. A Start that is a
        // coroutine is run as one.
        internal static void Call(MonoBehaviour b, MethodInfo m)
        {
            if (m == null) return;
            object r;
            try
            {
                r = m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            IEnumerator routine = r as IEnumerator;
            // Any lifecycle method that returns an enumerator is run as a coroutine here, Awake
            // and Update included. Unity rejects a coroutine Awake or Update with an error.
            if (routine != null) Coroutines.Start(b, routine, null);
        }
    }
}
