// Stand-in for the Unity engine (UnityEngine.LayerMask). The built-in layers keep their numbers;
// a project layer gets the next free number (from 8) the first time it is named.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> sNames = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
        };

        int mMask;

        public int value { get { return mMask; } set { mMask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.mMask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.mMask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (sNames)
            {
                int i = sNames.IndexOf(layerName);
                if (i >= 0) return i;
                if (sNames.Count >= 32) return -1;
                sNames.Add(layerName);
                return sNames.Count - 1;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
