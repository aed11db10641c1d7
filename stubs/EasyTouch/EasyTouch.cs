// Stands in for EasyTouch (HedgehogTeam): the touch manager component. No touch input arrives on
// this platform, so it only keeps what the game sets.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        // The layers and cameras of the NGUI widgets that touches over them should skip. The
        // game's prefab holds one camera slot, which the game fills.
        public LayerMask nGUILayers;
        public List<Camera> nGUICameras = new List<Camera> { null };

        static bool mEnabled = true;

        public static void SetEnabled(bool enable)
        {
            mEnabled = enable;
        }
    }
}

namespace PridaTec
{
    // The game names the manager bare inside PridaTec; its prefab carries this type.
    public class EasyTouch : HedgehogTeam.EasyTouch.EasyTouch
    {
    }
}
