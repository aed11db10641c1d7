// The host's part of the engine: what Unity's first scene and player loop gave the game. Builds the
// boot scene, runs frames and carries out the typed commands (frames N, ui, click PATH,
// type PATH TEXT, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PridaTec;
using UnityEngine;

namespace Launcher
{
    public static class Host
    {
        // The scene Unity loaded first: "UI Root" with the start-up progress UI, then the
        // GameObject that carries GameManager (its Start looks up "UI Root").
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

            new GameObject("GameManager").AddComponent<GameManager>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        // Runs one command; false after quit.
        public static bool Execute(string line, TextWriter output)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            switch (parts[0])
            {
                case "frames":
                    int count;
                    if (parts.Length < 2 || !int.TryParse(parts[1], out count)) output.WriteLine("usage: frames N");
                    else EngineLoop.Run(count);
                    break;
                case "ui":
                    PrintUI(output);
                    break;
                case "click":
                    if (parts.Length < 2) output.WriteLine("usage: click PATH");
                    else Report(output, parts[1], UICamera.Click(Find(line, 1)));
                    break;
                case "type":
                    if (parts.Length < 2) { output.WriteLine("usage: type PATH TEXT"); break; }
                    Report(output, parts[1], UICamera.Submit(Find(line, 1), parts.Length > 2 ? parts[2] : ""));
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command: " + parts[0]);
                    break;
            }
            return !EngineLoop.QuitRequested;
        }

        static GameObject Find(string line, int index)
        {
            string path = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries)[index];
            return GameObject.Find(path);
        }

        static void Report(TextWriter output, string path, bool delivered)
        {
            if (!delivered) output.WriteLine("not delivered: " + path);
        }

        // The screen: every active node that shows or takes something, with its path and values.
        public static void PrintUI(TextWriter output)
        {
            List<Transform> roots = new List<Transform>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null) roots.Add(t);
            }
            roots.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            foreach (Transform root in roots) PrintNode(root, root.name, output);
        }

        static void PrintNode(Transform node, string path, TextWriter output)
        {
            if (!node.gameObject.activeSelf) return;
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
            if (values.Length > 0) output.WriteLine(path + values);
            for (int i = 0; i < node.childCount; i++)
            {
                Transform child = node.GetChild(i);
                PrintNode(child, path + "/" + child.name, output);
            }
        }

        static string Escape(string text)
        {
            return (text ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\"", "\\\"");
        }
    }
}
