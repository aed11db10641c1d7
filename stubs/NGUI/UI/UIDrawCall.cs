// Stand-in for NGUI: UIDrawCall, the mesh that a panel draws. Nothing is drawn, so there is nothing to
// release.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public static void ReleaseInactive()
    {
    }
}
