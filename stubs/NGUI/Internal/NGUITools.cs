// Stand-in for NGUI: NGUITools, helpers for building UI hierarchies. Sound is not played.
using UnityEngine;

public static class NGUITools
{
    public static float soundVolume = 1f;

    // Customised NGUI: lets heavy UI rebuilds be spread over frames; kept as set.
    public static bool mOptimalRebuild;

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        return null;
    }

    // A copy of prefab under parent, at the parent's origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // A new child of go holding a widget of type T, drawn above the widgets already under go.
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        GameObject child = new GameObject(typeof(T).Name);
        child.layer = go.layer;
        child.transform.parent = go.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.transform.localScale = Vector3.one;
        int depth = 0;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; ++i)
        {
            depth = Mathf.Max(depth, widgets[i].depth + 1);
        }
        T widget = child.AddComponent<T>();
        widget.depth = depth;
        return widget;
    }

    // A box collider that covers the widget on go, so it can be touched.
    public static void AddWidgetCollider(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        box.isTrigger = true;
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null)
        {
            box.size = new Vector3(w.width, w.height, 0f);
        }
    }

    // Puts go and everything under it on layer. Customised NGUI has a third argument; it changes
    // nothing here.
    public static void SetLayer(GameObject go, int layer, bool flag = true)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            SetLayer(t.GetChild(i).gameObject, layer, flag);
        }
    }

    // Takes the children off t at once and destroys them.
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
