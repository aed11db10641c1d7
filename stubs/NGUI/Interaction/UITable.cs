// Stand-in for NGUI: UITable, which places its shown children in rows of columns cells (0: all in one
// row), each cell as big as the child's widget plus padding on every side, in the chosen order
// (as under the table, by name, or by onCustomSort). Reposition lays them out now; repositionNow
// asks for it on the next Update.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public int columns;
    public Sorting sorting = Sorting.None;
    public Vector2 padding = Vector2.zero;
    public System.Comparison<Transform> onCustomSort;
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        switch (sorting)
        {
            case Sorting.Alphabetic:
                list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
                break;
            case Sorting.Horizontal:
                list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
                break;
            case Sorting.Vertical:
                list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
                break;
            case Sorting.Custom:
                if (onCustomSort != null)
                {
                    list.Sort(onCustomSort);
                }
                break;
        }
        return list;
    }

    static Vector2 SizeOf(Transform t)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w == null)
        {
            w = t.GetComponentInChildren<UIWidget>();
        }
        return w != null ? new Vector2(w.width, w.height) : Vector2.zero;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        int col = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Vector2 size = SizeOf(t);
            float w = size.x + padding.x * 2f;
            float h = size.y + padding.y * 2f;
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            x += w;
            rowHeight = Mathf.Max(rowHeight, h);
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}
