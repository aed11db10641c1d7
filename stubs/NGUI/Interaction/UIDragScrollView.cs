// Stand-in for NGUI: UIDragScrollView, on an item of a scroll view: dragging the item drags the view
// (the nearest above it unless scrollView is set).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    UIScrollView view
    {
        get
        {
            if (scrollView == null)
            {
                scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            }
            return scrollView;
        }
    }

    protected virtual void OnPress(bool pressed)
    {
        if (enabled && view != null)
        {
            view.Press(pressed);
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (enabled && view != null)
        {
            view.Drag(delta);
        }
    }
}
