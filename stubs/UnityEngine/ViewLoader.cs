// Stand-in for the Unity engine: builds a prefab (a view) from its text file in Resources/
// (NAME.view). Not part of the engine's API. The format, one statement a line:
//
//   # a comment (also blank lines)
//   denglujiemian/1_3/Name: UIInput, BoxCollider     a node (by its path under the root) and its
//                                                    components; missing parents are made as plain
//                                                    nodes; nodes keep the order they first appear in
//   /: UIPanel                                       the root itself is "/" (or an empty path)
//   view/banbeng.UILabel.text = 1.0.0                a value: node path, component, member = value
//   /.UIPanel.depth = 3                              a value on the root's component
//   TiShiPanel.active = false                        the node's own settings: active, layer, tag
//   Tabs/First.UIToggle.group = 2
//   Btn.UIButton.tweenTarget = @Btn/Background       "@path": the node at that path, or its
//                                                    component (or Transform) of the member's type
//
// Components are named by class: the simple name ("UILabel") or the full name with namespace, and
// looked up in every loaded assembly (the engine's, the UI library's, the game's). A member is a
// field or a settable property; values are text, numbers, true/false, enum names, "x,y[,z[,w]]"
// vectors and "r,g,b[,a]" or "#RRGGBB[AA]" colours; "\n" in text is a line break; a list takes
// its items comma-separated ("a, b, c"; an item of a class, as an atlas's sprites, by its name;
// "@path" items are nodes or their components, as above).
// The result is a template outside the scene; Instantiate makes the live copies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        internal static GameObject Build(string rootName, string file)
        {
            GameObject root = new GameObject(rootName, true);
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                try
                {
                    int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                    if (eq < 0 && line.EndsWith(" =")) eq = line.Length - 2;
                    if (eq >= 0) SetValue(root, line.Substring(0, eq).Trim(), eq + 3 <= line.Length ? line.Substring(eq + 3) : "");
                    else AddNode(root, line);
                }
                catch (Exception e)
                {
                    Debug.LogError(file + ":" + lineNo + ": " + e.Message);
                }
            }
            return root;
        }

        static void AddNode(GameObject root, string line)
        {
            int colon = line.LastIndexOf(':');
            string path = colon < 0 ? line : line.Substring(0, colon).Trim();
            GameObject go = Node(root, path, true);
            if (colon < 0) return;
            foreach (string part in line.Substring(colon + 1).Split(','))
            {
                string typeName = part.Trim();
                if (typeName.Length == 0) continue;
                Type t = ComponentType(typeName);
                if (t == null) throw new Exception("no component class " + typeName);
                if (t == typeof(Transform)) continue;
                SceneGraph.CreateComponent(go, t);
            }
        }

        static GameObject Node(GameObject root, string path, bool create)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.Find(part);
                if (next == null)
                {
                    if (!create) throw new Exception("no node " + path);
                    GameObject child = new GameObject(part, true);
                    next = child.transform;
                    next.mParent = t;
                    t.mChildren.Add(next);
                }
                t = next;
            }
            return t.gameObject;
        }

        static void SetValue(GameObject root, string left, string value)
        {
            int dot = left.LastIndexOf('.');
            if (dot < 0) throw new Exception("a value needs node.Component.member: " + left);
            string member = left.Substring(dot + 1);
            string rest = left.Substring(0, dot);
            int dot2 = rest.LastIndexOf('.');
            if (dot2 >= 0)
            {
                Type t = ComponentType(rest.Substring(dot2 + 1));
                GameObject node = t != null ? Node(root, rest.Substring(0, dot2), false) : null;
                Component c = node != null ? node.GetComponent(t) : null;
                if (c != null)
                {
                    SetMember(root, c, member, value);
                    return;
                }
            }
            GameObject go = Node(root, rest, false);
            switch (member)
            {
                case "active": go.mActiveSelf = bool.Parse(value); break;
                case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); break;
                case "tag": go.tag = value; break;
                default: throw new Exception("no component or node setting for " + left);
            }
        }

        static void SetMember(GameObject root, Component c, string member, string value)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(member, any | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(c, Parse(root, value, p.PropertyType));
                    return;
                }
                FieldInfo f = t.GetField(member, any | BindingFlags.DeclaredOnly);
                if (f != null && !f.IsInitOnly)
                {
                    f.SetValue(c, Parse(root, value, f.FieldType));
                    return;
                }
            }
            throw new Exception(c.GetType().Name + " has no settable member " + member);
        }

        static object Parse(GameObject root, string value, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (value.StartsWith("@") && (typeof(Object).IsAssignableFrom(type)))
            {
                GameObject go = Node(root, value.Substring(1), false);
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(string)) return value.Replace("\\n", "\n");
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(int)) return int.Parse(value, inv);
            if (type == typeof(float)) return float.Parse(value, inv);
            if (type == typeof(double)) return double.Parse(value, inv);
            if (type == typeof(long)) return long.Parse(value, inv);
            if (type == typeof(uint)) return uint.Parse(value, inv);
            if (type == typeof(Color))
            {
                Color col;
                if (value.StartsWith("#") && ColorUtility.TryParseHtmlString(value, out col)) return col;
                float[] v = Floats(value);
                return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
            }
            if (type == typeof(Vector2))
            {
                float[] v = Floats(value);
                return new Vector2(v[0], v[1]);
            }
            if (type == typeof(Vector3))
            {
                float[] v = Floats(value);
                return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            if (type == typeof(Vector4))
            {
                float[] v = Floats(value);
                return new Vector4(v[0], v[1], v[2], v.Length > 3 ? v[3] : 0f);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Items comma-separated; an item of a class is made with the text as its name.
                Type itemType = type.GetGenericArguments()[0];
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (string part in value.Split(','))
                {
                    if (itemType.IsClass && itemType != typeof(string) && !part.Trim().StartsWith("@"))
                    {
                        object item = Activator.CreateInstance(itemType);
                        itemType.GetField("name").SetValue(item, part.Trim());
                        list.Add(item);
                    }
                    else list.Add(Parse(root, part.Trim(), itemType));
                }
                return list;
            }
            return Convert.ChangeType(value, type, inv);
        }

        static float[] Floats(string value)
        {
            string[] parts = value.Split(',');
            float[] v = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++) v[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            return v;
        }

        // By simple or full name in every loaded assembly; where two classes share a simple name,
        // the one deriving from the other (it is both), else the first found.
        internal static Type ComponentType(string name)
        {
            lock (sTypes)
            {
                Type cached;
                if (sTypes.TryGetValue(name, out cached)) return cached;
            }
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || (t.Name != name && t.FullName != name) || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (found == null || found.IsAssignableFrom(t)) found = t;
                }
            }
            if (found != null)
            {
                lock (sTypes) sTypes[name] = found;
            }
            return found;
        }
    }
}
