// Stand-in for NGUI: UITexture, a widget that shows a whole texture. It keeps the texture and shader.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }

    Shader mShader;

    // Without a shader of its own it draws with the UI's default (transparent colored) shader.
    public Shader shader
    {
        get
        {
            if (mShader == null) mShader = Shader.Find("Unlit/Transparent Colored");
            return mShader;
        }
        set { mShader = value; }
    }
}
