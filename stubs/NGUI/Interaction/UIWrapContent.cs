// Stand-in for NGUI: UIWrapContent, a scroll list made of a few reused rows. Its children are set out
// itemSize apart along the scroll view's direction (down: y = -i * itemSize; across:
// x = i * itemSize), and each row is handed to onInitializeItem with its place among the children
// and its index in the list (down: 0, -1, -2 ...; across: 0, 1, 2 ...). This first placing fills
// every row; the range minIndex..maxIndex (unlimited when the two are equal) only bounds the
// recycling of rows while scrolling, and nothing scrolls by itself here.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    bool horizontal
    {
        get
        {
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
            return sv != null && sv.movement == UIScrollView.Movement.Horizontal;
        }
    }

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
    }

    List<Transform> Children()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            list.Add(transform.GetChild(i));
        }
        return list;
    }

    public void SortAlphabetically()
    {
        List<Transform> list = Children();
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        Place(list);
    }

    public void SortBasedOnScrollMovement()
    {
        List<Transform> list = Children();
        if (horizontal)
        {
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else
        {
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        Place(list);
    }

    void Place(List<Transform> list)
    {
        bool across = horizontal;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            t.localPosition = across ? new Vector3(i * itemSize, pos.y, pos.z) : new Vector3(pos.x, -i * itemSize, pos.z);
        }
        for (int i = 0; i < list.Count; ++i)
        {
            int realIndex = across ? i : -i;
            if (onInitializeItem != null)
            {
                onInitializeItem(list[i].gameObject, i, realIndex);
            }
        }
    }
}
