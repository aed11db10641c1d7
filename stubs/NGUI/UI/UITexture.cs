// Stand-in for NGUI: UITexture, a widget that shows a whole texture. It keeps the texture and shader;
// until one is set, the shader is NGUI's default for widgets, "Unlit/Transparent Colored".
using UnityEngine;

public class UITexture : UIBasicSprite
{
    Shader mShader;

    public Texture mainTexture { get; set; }

    public Shader shader
    {
        get
        {
            if (mShader == null)
            {
                mShader = Shader.Find("Unlit/Transparent Colored");
            }
            return mShader;
        }
        set { mShader = value; }
    }
}
