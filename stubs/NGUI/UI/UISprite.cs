// Stand-in for NGUI: UISprite, a widget that shows one sprite of an atlas. It keeps the atlas and the
// sprite name; the customised SetIcon and VisableIconByAlpha are here too.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override void MakePixelPerfect()
    {
        UISpriteData sp = GetAtlasSprite();
        if (sp != null && sp.width > 0 && sp.height > 0)
        {
            mWidth = sp.width;
            mHeight = sp.height;
        }
    }

    // Customised NGUI: shows the named sprite of the named atlas, loading the atlas through
    // Resources when the sprite is on another one.
    public void SetIcon(string atlasName, string sprite)
    {
        if (mAtlas == null || mAtlas.name != atlasName)
        {
            Object asset = Resources.Load(atlasName, typeof(UIAtlas));
            UIAtlas loaded = asset as UIAtlas;
            if (loaded == null && asset is GameObject)
            {
                loaded = ((GameObject)asset).GetComponent<UIAtlas>();
            }
            mAtlas = loaded;
        }
        mSpriteName = sprite;
    }

    // Customised NGUI: hides the sprite by a near-zero alpha instead of deactivating it.
    public void VisableIconByAlpha(bool visable)
    {
        alpha = visable ? 1f : 0.0034f;
    }
}
