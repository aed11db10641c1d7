// Stand-in for NGUI: UISpriteAnimation, which shows the sprites of its sprite's atlas whose names start
// with namePrefix one after another, framesPerSecond a second, over and over. A placeholder atlas
// lists no sprites, so then nothing changes.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    [SerializeField] string mPrefix = "";
    List<string> mNames = new List<string>();
    int mIndex;
    float mDelta;
    bool mReset = true;

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            mPrefix = value ?? "";
            mReset = true;
        }
    }

    public void ResetToBeginning()
    {
        mReset = true;
    }

    protected virtual void Update()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null || sprite.atlas == null)
        {
            return;
        }
        if (mReset)
        {
            mReset = false;
            mNames.Clear();
            List<UISpriteData> all = sprite.atlas.spriteList;
            for (int i = 0; i < all.Count; ++i)
            {
                if (all[i] != null && all[i].name.StartsWith(mPrefix))
                {
                    mNames.Add(all[i].name);
                }
            }
            mNames.Sort(string.CompareOrdinal);
            mIndex = 0;
            mDelta = 0f;
            if (mNames.Count > 0)
            {
                sprite.spriteName = mNames[0];
            }
        }
        if (mNames.Count < 2 || framesPerSecond <= 0)
        {
            return;
        }
        mDelta += RealTime.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            mIndex = (mIndex + 1) % mNames.Count;
        }
        sprite.spriteName = mNames[mIndex];
    }
}
