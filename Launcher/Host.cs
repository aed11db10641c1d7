// The host's part of the engine: what Unity's first scene and player loop gave the game. Builds the
// boot scene, runs frames and carries out the typed commands (frames N, ui, click PATH,
// type PATH TEXT, press PATH, release, drag FROM TO, quit).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using PridaTec;
using UnityEngine;

namespace Launcher
{
    public static class Host
    {
        // The scene Unity loaded first: "UI Root" with the start-up progress UI, the main camera,
        // then the GameObject that carries GameManager (its Start looks up "UI Root").
        public static void BuildBootScene()
        {
            GameObject uiRoot = new GameObject("UI Root");
            GameObject progress = Child(uiRoot, "Progress");
            progress.AddComponent<UISlider>();
            Child(progress, "Animation");
            Child(progress, "ProgressText").AddComponent<UILabel>();
            Child(uiRoot, "TiShi").AddComponent<UILabel>();
            Child(uiRoot, "Camera").AddComponent<Camera>();
            progress.SetActive(false);
            uiRoot.transform.FindChild("TiShi").gameObject.SetActive(false);

            // The scene's own camera, which CameraManager takes over as the global camera.
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();

            // The native launcher handed the game its own strings (the start-up tips); ours reads
            // them from its string table, before the game's resources are up.
            PublicInfo.GetLauncherStrHandle = LauncherString;
            new GameObject("GameManager").AddComponent<GameManager>();
        }

        static Dictionary<uint, string> sLauncherStrings;

        static string LauncherString(uint id)
        {
            if (sLauncherStrings == null)
            {
                sLauncherStrings = new Dictionary<uint, string>();
                TextAsset table = Resources.Load("GameData/StringTable/Temp/" + StrTable.mLanguage + "/Launcher.txt") as TextAsset;
                foreach (string line in table != null ? table.text.Split('\n') : new string[0])
                {
                    string[] pair = line.TrimEnd('\r').Split(new[] { '\t' }, 2);
                    uint key;
                    if (pair.Length == 2 && uint.TryParse(pair[0], out key)) sLauncherStrings[key] = pair[1];
                }
            }
            string text;
            return sLauncherStrings.TryGetValue(id, out text) ? text : "";
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        // Runs one command; false after quit.
        // A PATH with spaces is written in double quotes, as `ui` prints it.
        public static bool Execute(string line, TextWriter output)
        {
            string[] parts = Split(line.Trim());
            if (parts.Length == 0) return true;
            switch (parts[0])
            {
                case "frames":
                    int count;
                    if (parts.Length < 2 || !int.TryParse(parts[1], out count)) output.WriteLine("usage: frames N");
                    else RunFrames(count);
                    break;
                case "ui":
                    PrintUI(output);
                    break;
                case "click":
                    if (parts.Length < 2) output.WriteLine("usage: click PATH");
                    else Report(output, parts[1], UICamera.Click(FindNode(parts[1])));
                    break;
                case "type":
                    if (parts.Length < 2) { output.WriteLine("usage: type PATH TEXT"); break; }
                    Report(output, parts[1], UICamera.Submit(FindNode(parts[1]), parts.Length > 2 ? parts[2] : ""));
                    break;
                case "press":
                    if (parts.Length < 2) output.WriteLine("usage: press PATH");
                    else Report(output, parts[1], Step(UICamera.Press(FindNode(parts[1]))));
                    break;
                case "release":
                    Report(output, "release (no finger is down)", Step(UICamera.Release()));
                    break;
                case "drag":
                    if (parts.Length < 3) output.WriteLine("usage: drag FROM TO");
                    else Drag(output, parts[1], Unquote(parts[2]));
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command: " + parts[0]);
                    break;
            }
            return !EngineLoop.QuitRequested;
        }

        // Wall-clock milliseconds a frame lasts at least (the engine runs at 30 frames a second);
        // the network and the game's own threads run in real time beside the frames.
        public static int FrameMilliseconds = 33;

        static void RunFrames(int count)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= count; i++)
            {
                EngineLoop.Step();
                long wait = (long)i * FrameMilliseconds - clock.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
        }

        // A step of the finger that stays down (press, move, lift) is taken in the next frame, as
        // the UI reads touches in its Update; the command runs that frame.
        static bool Step(bool started)
        {
            if (!started) return false;
            RunFrames(1);
            return UICamera.stepTaken;
        }

        // A finger put down on FROM, moved onto TO in the next frame and lifted there in the one after.
        static void Drag(TextWriter output, string from, string to)
        {
            GameObject target = FindNode(to);
            if (target == null || !target.activeInHierarchy)
            {
                Report(output, to, false);
                return;
            }
            if (!Step(UICamera.Press(FindNode(from))))
            {
                Report(output, from, false);
                return;
            }
            bool moved = Step(UICamera.DragTo(target));
            Step(UICamera.Release());
            Report(output, to, moved);
        }

        static string Unquote(string path)
        {
            if (!path.StartsWith("\"")) return path;
            int close = path.IndexOf('"', 1);
            return path.Substring(1, (close < 0 ? path.Length : close) - 1);
        }

        // The command, its PATH, and the rest of the line as the TEXT.
        static string[] Split(string line)
        {
            if (line.Length == 0) return new string[0];
            int space = line.IndexOf(' ');
            if (space < 0) return new[] { line };
            string rest = line.Substring(space + 1).TrimStart();
            string path;
            if (rest.StartsWith("\""))
            {
                int close = rest.IndexOf('"', 1);
                if (close < 0) close = rest.Length;
                path = rest.Substring(1, close - 1);
                rest = close + 1 < rest.Length ? rest.Substring(close + 1).TrimStart() : "";
            }
            else
            {
                int end = rest.IndexOf(' ');
                path = end < 0 ? rest : rest.Substring(0, end);
                rest = end < 0 ? "" : rest.Substring(end + 1);
            }
            return rest.Length > 0 ? new[] { line.Substring(0, space), path, rest } : new[] { line.Substring(0, space), path };
        }

        static void Report(TextWriter output, string path, bool delivered)
        {
            if (!delivered) output.WriteLine("not delivered: " + path);
        }

        // The screen: every active node that shows or takes something, with its path and values.
        public static void PrintUI(TextWriter output)
        {
            List<Transform> roots = new List<Transform>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
            {
                if (t.parent == null) roots.Add(t);
            }
            roots.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            foreach (Transform root in roots) PrintNode(root, root.name, output);
        }

        static void PrintNode(Transform node, string path, TextWriter output)
        {
            if (!node.gameObject.activeSelf) return;
            // The game also hides a flat UI node by turning it edge-on (CommonUtils.VisableByRot).
            if (Mathf.Abs((node.localRotation * Vector3.forward).z) < 0.01f) return;
            StringBuilder values = new StringBuilder();
            UILabel label = node.GetComponent<UILabel>();
            if (label != null && label.enabled) values.Append(" label=\"").Append(Escape(label.text)).Append('"');
            UIInput input = node.GetComponent<UIInput>();
            if (input != null) values.Append(" input=\"").Append(Escape(input.value)).Append('"');
            UISprite sprite = node.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) values.Append(" sprite=").Append(sprite.spriteName);
            UIToggle toggle = node.GetComponent<UIToggle>();
            if (toggle != null) values.Append(" toggle=").Append(toggle.value ? "on" : "off");
            UIProgressBar bar = node.GetComponent<UIProgressBar>();
            if (bar != null) values.Append(" value=").Append(bar.value.ToString("0.##"));
            if (node.GetComponent<UIButton>() != null || node.GetComponent<UIEventListener>() != null) values.Append(" [button]");
            if (values.Length > 0) output.WriteLine((path.Contains(" ") ? "\"" + path + "\"" : path) + values);
            PrintChildren(node, path, output);
        }

        static void PrintChildren(Transform node, string path, TextWriter output)
        {
            for (int i = 0; i < node.childCount; i++)
            {
                Transform child = node.GetChild(i);
                PrintNode(child, path + "/" + child.name, output);
            }
        }

        // The node at PATH, as GameObject.Find finds it. Where a list's rows share one name, NAME#n
        // is the n-th shown child of that name, counted in the order `ui` prints them.
        static GameObject FindNode(string path)
        {
            if (!path.Contains("#")) return GameObject.Find(path);
            string[] names = path.Split('/');
            GameObject node = GameObject.Find(names[0]);
            for (int i = 1; node != null && i < names.Length; i++)
            {
                string name = names[i];
                int n;
                int hash = name.LastIndexOf('#');
                if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
                else n = 1;
                GameObject next = null;
                for (int c = 0; c < node.transform.childCount && next == null; c++)
                {
                    Transform child = node.transform.GetChild(c);
                    if (child.gameObject.activeSelf && child.name == name && --n == 0) next = child.gameObject;
                }
                node = next;
            }
            return node;
        }

        static string Escape(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
        }
    }
}
