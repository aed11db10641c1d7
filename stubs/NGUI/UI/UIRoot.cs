// Stand-in for NGUI: UIRoot, the top of a UI hierarchy, with the height the UI is designed for. The
// customised BroadcastForStrTable is here too.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    static List<UIRoot> mList = new List<UIRoot>();

    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }

    // UI units per screen pixel.
    public float pixelSizeAdjustment
    {
        get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
    }

    protected virtual void OnEnable()
    {
        mList.Add(this);
    }

    protected virtual void OnDisable()
    {
        mList.Remove(this);
    }

    // Customised NGUI: sends funcName to every active object under every enabled root, so the
    // labels that show string-table text look their text up again (after a language change).
    public static void BroadcastForStrTable(string funcName)
    {
        UIRoot[] roots = mList.ToArray();
        for (int i = 0; i < roots.Length; ++i)
        {
            if (roots[i] != null)
            {
                roots[i].gameObject.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
