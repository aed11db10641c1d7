// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset, AssetBundle, AsyncOperation).
// Resources.Load reads the project's Resources/ folder (Resources.Root; by default the first
// "Resources" folder found walking up from the current directory, then from the program's folder):
//   - a TextAsset is NAME.txt, NAME.bytes, NAME.xml, NAME.json or NAME.csv (or NAME itself when it
//     names a file); none of them: null;
//   - a GameObject (a prefab) is built from the view file NAME.view (format in ViewLoader.cs); a
//     component type asks for that component on the view's root;
//   - anything else, or a view that is missing, is a blank placeholder of the asked type, named
//     after NAME: a GameObject, a GameObject carrying the asked component, or an empty asset.
// Loads without a type give a TextAsset or a view, else null. A name loads the same object each time.
// Asset bundles hold nothing here: AssetBundle.LoadFromFile returns null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] mBytes;
        string mText;

        public TextAsset() { mBytes = new byte[0]; }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            mBytes = bytes;
        }

        public byte[] bytes { get { return mBytes; } }

        // UTF-8, without a byte order mark.
        public string text
        {
            get
            {
                if (mText == null)
                {
                    int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                    mText = Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
                }
                return mText;
            }
        }

        public override string ToString() { return text; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }
    }

    public class AssetBundle : Object
    {
        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path) { return null; }

        public Object LoadAsset(string name) { return null; }

        public Object LoadAsset(string name, Type type) { return null; }

        public void Unload(bool unloadAllLoadedObjects) { mDestroyed = true; }
    }

    public static class Resources
    {
        static readonly string[] sTextEndings = { ".txt", ".bytes", ".xml", ".json", ".csv" };
        internal const string ViewEnding = ".view";

        static string sRoot;
        static string sOverlay;
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        // The folder that Load reads; the host or a test may point it elsewhere.
        public static string Root
        {
            get { return sRoot ?? (sRoot = FindRoot()); }
            set
            {
                sRoot = value;
                lock (sLoaded) sLoaded.Clear();
            }
        }

        // A folder whose text assets are read before Root's: a run's or a test's own settings.
        public static string Overlay
        {
            get { return sOverlay; }
            set
            {
                sOverlay = value;
                lock (sLoaded) sLoaded.Clear();
            }
        }

        static string FindRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
            string key = path + "|" + (type == null ? "" : type.FullName);
            lock (sLoaded)
            {
                Object cached;
                if (sLoaded.TryGetValue(key, out cached) && cached) return cached;
            }
            Object result = LoadUncached(path, type);
            if (result != null)
            {
                lock (sLoaded) sLoaded[key] = result;
            }
            return result;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, null); }

        // Every text asset or view directly in the folder (placeholders are not listed).
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(Root, path ?? "");
            if (!Directory.Exists(dir)) return list.ToArray();
            List<string> names = new List<string>();
            foreach (string file in Directory.GetFiles(dir))
            {
                string n = Path.GetFileNameWithoutExtension(file);
                if (!names.Contains(n)) names.Add(n);
            }
            names.Sort(StringComparer.Ordinal);
            foreach (string n in names)
            {
                string child = string.IsNullOrEmpty(path) ? n : path.TrimEnd('/') + "/" + n;
                Object o = Load(child, systemTypeInstance);
                if (o != null && (TextFile(child) != null || File.Exists(Path.Combine(Root, child + ViewEnding)))) list.Add(o);
            }
            return list.ToArray();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
                if (o is T) list.Add((T)o);
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (sLoaded)
            {
                foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(sLoaded))
                    if (ReferenceEquals(pair.Value, assetToUnload)) sLoaded.Remove(pair.Key);
            }
        }

        static string TextFile(string path)
        {
            foreach (string root in sOverlay == null ? new[] { Root } : new[] { sOverlay, Root })
            {
                string full = Path.Combine(root, path);
                foreach (string ending in sTextEndings)
                    if (File.Exists(full + ending)) return full + ending;
                if (Path.HasExtension(path) && File.Exists(full)) return full;
            }
            return null;
        }

        static Object LoadUncached(string path, Type type)
        {
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            if (type == null || type == typeof(TextAsset))
            {
                string file = TextFile(path);
                if (file != null) return new TextAsset(shortName, File.ReadAllBytes(file));
                if (type != null) return null;
            }
            if (type != null && typeof(TextAsset).IsAssignableFrom(type)) return null;

            string view = Path.Combine(Root, path + ViewEnding);
            bool isNode = type == null || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (isNode)
            {
                GameObject go = null;
                if (File.Exists(view)) go = ViewLoader.Build(shortName, view);
                else if (type != null) go = new GameObject(shortName, true);
                if (go == null) return null;
                if (type == null || type == typeof(GameObject)) return go;
                Component c = go.GetComponent(type);
                if (c == null && !type.IsAbstract && !type.IsInterface) c = SceneGraph.CreateComponent(go, type);
                return c;
            }
            return Placeholder(type, shortName);
        }

        // An empty asset of the asked type; an abstract type gets a concrete one of its kind.
        static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract)
            {
                Type concrete = type.Assembly.GetType(type.FullName + "2D");
                if (concrete == null)
                {
                    foreach (Type t in type.Assembly.GetTypes())
                    {
                        if (!t.IsAbstract && type.IsAssignableFrom(t))
                        {
                            concrete = t;
                            break;
                        }
                    }
                }
                if (concrete == null) return null;
                type = concrete;
            }
            Object o = null;
            ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Array.Sort(ctors, (a, b) => a.GetParameters().Length.CompareTo(b.GetParameters().Length));
            foreach (ConstructorInfo ctor in ctors)
            {
                // Each argument at its default (null, 0, false) until one constructor accepts them.
                ParameterInfo[] ps = ctor.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].ParameterType.IsValueType) args[i] = Activator.CreateInstance(ps[i].ParameterType);
                try
                {
                    o = (Object)ctor.Invoke(args);
                    break;
                }
                catch (TargetInvocationException)
                {
                }
            }
            if (o == null) return null;
            o.name = name;
            return o;
        }
    }
}
