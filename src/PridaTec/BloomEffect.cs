namespace PridaTec
{
    /// <summary>
    /// Bloom on the scene camera: pixels brighter than threshold glow with intensity, spread by
    /// blurSize. Scenes carry it on their camera; CameraManager copies it to the game camera and the
    /// render-setting presets change it. The stand-in draws nothing, so only the settings are kept.
    /// </summary>
    public class BloomEffect : global::ImageEffectBase
    {
        public float threshold = 0.3f;
        public float intensity = 0.2f;
        public float blurSize = 1.2f;
    }
}
