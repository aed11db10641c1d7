// Stand-in for NGUI: UIPanel, which groups widgets for drawing and clipping. It keeps its depth, alpha
// and clip values as set.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;

    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    // Customised NGUI: lets a pooled panel skip its re-initialisation; kept as set.
    public bool mNoReInited;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}
