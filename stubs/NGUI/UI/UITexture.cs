// Stand-in for NGUI: UITexture, a widget that shows a whole texture. It keeps the texture and shader.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }

    public Shader shader { get; set; }
}
