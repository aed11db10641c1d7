// Stand-in for the Unity engine (UnityEngine.SystemInfo): a desktop machine that supports the image
// effects and render texture formats.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }

        // Stable for one machine.
        public static string deviceUniqueIdentifier { get { return "stand-in-" + Environment.MachineName; } }

        public static int systemMemorySize { get { return 8192; } }

        // Nothing is rendered here, so no image effect runs.
        public static bool supportsImageEffects { get { return false; } }

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }
}
