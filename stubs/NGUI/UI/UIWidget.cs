// Stand-in for NGUI: UIWidget, a rectangle that draws something. It keeps its colour, alpha, depth,
// size and pivot as set; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    // Customised NGUI: lets a pooled widget skip its own refresh; kept as set.
    public bool mOptimalUpdateSelf;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // Takes the size of the art it shows; only sprites know one.
    public virtual void MakePixelPerfect()
    {
    }
}
