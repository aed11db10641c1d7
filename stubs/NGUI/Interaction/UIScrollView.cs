// Stand-in for NGUI: UIScrollView, a clipped panel whose content is dragged. Moving it shifts its
// transform one way and its panel's clip offset the other, as NGUI does; ResetPosition puts both back
// where they were at the start. There is no content size, so moves are not held in bounds.
// movement is Vertical unless set: most of the game's lists run down.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Vertical;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onStoppedMoving;

    Vector3 mStartPos;
    Vector2 mStartClip;
    bool mHaveStart;
    bool mDragging;

    void RememberStart()
    {
        if (mHaveStart)
        {
            return;
        }
        mHaveStart = true;
        mStartPos = transform.localPosition;
        UIPanel panel = GetComponent<UIPanel>();
        mStartClip = panel != null ? panel.clipOffset : Vector2.zero;
    }

    protected virtual void Awake()
    {
        RememberStart();
    }

    public void MoveRelative(Vector3 relative)
    {
        RememberStart();
        transform.localPosition = transform.localPosition + relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
        }
    }

    public void ResetPosition()
    {
        RememberStart();
        transform.localPosition = mStartPos;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = mStartClip;
        }
    }

    // Scroll bars are not drawn.
    public void UpdatePosition()
    {
    }

    // The mouse wheel: moves the content along the scroll direction.
    public void Scroll(float delta)
    {
        if (!enabled || delta == 0f)
        {
            return;
        }
        MoveRelative(movement == Movement.Horizontal ? new Vector3(delta, 0f, 0f) : new Vector3(0f, -delta, 0f));
    }

    // A drag from a UIDragScrollView on the content.
    public void Drag(Vector2 delta)
    {
        if (!enabled)
        {
            return;
        }
        if (!mDragging)
        {
            mDragging = true;
            if (onDragStarted != null)
            {
                onDragStarted();
            }
        }
        if (movement == Movement.Horizontal)
        {
            delta.y = 0f;
        }
        else if (movement == Movement.Vertical)
        {
            delta.x = 0f;
        }
        MoveRelative(new Vector3(delta.x, delta.y, 0f));
    }

    public void Press(bool pressed)
    {
        if (pressed || !mDragging)
        {
            return;
        }
        mDragging = false;
        if (onDragFinished != null)
        {
            onDragFinished();
        }
        if (onStoppedMoving != null)
        {
            onStoppedMoving();
        }
    }
}
