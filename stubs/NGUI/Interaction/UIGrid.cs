// Stand-in for NGUI: UIGrid, which places its shown children in cells of a fixed size, in the order
// they are under it: along a row (Horizontal) or down a column (Vertical), maxPerLine to a line
// (0: one line). Reposition lays them out now; repositionNow asks for it on the next Update.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        repositionNow = false;
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 pos = t.localPosition;
            if (arrangement == Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
            }
            else
            {
                t.localPosition = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
            }
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
