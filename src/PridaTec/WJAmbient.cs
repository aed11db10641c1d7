using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On the scene's main light: the ambient colour and strength the hero shaders light heroes
    /// with. The stand-in draws nothing, so the values are only kept.
    /// </summary>
    public class WJAmbient : MonoBehaviour
    {
        public Color Ambient = Color.white;
        public float Indensity = 1f;
    }
}
