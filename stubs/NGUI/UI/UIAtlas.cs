// Stand-in for NGUI: UIAtlas, the asset that holds the sprites of one texture. Art is not shipped, so
// an atlas is mostly a placeholder: one whose sprite list is empty answers every sprite name it is
// asked for with a blank entry (no size), as the real atlas would hold the sprite the game names.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public Material spriteMaterial { get; set; }

    Dictionary<string, UISpriteData> mBlank;

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        for (int i = 0; i < spriteList.Count; ++i)
        {
            if (spriteList[i] != null && spriteList[i].name == name)
            {
                return spriteList[i];
            }
        }
        if (spriteList.Count > 0)
        {
            return null;
        }
        if (mBlank == null)
        {
            mBlank = new Dictionary<string, UISpriteData>();
        }
        UISpriteData blank;
        if (!mBlank.TryGetValue(name, out blank))
        {
            blank = new UISpriteData();
            blank.name = name;
            mBlank.Add(name, blank);
        }
        return blank;
    }
}
