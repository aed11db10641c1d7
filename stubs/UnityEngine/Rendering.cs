// Stand-in for the Unity engine: renderers, materials, shaders, textures, meshes and the global
// render and quality settings. Nothing is drawn; each keeps what the code sets and reports it back.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4,
    }

    public enum DefaultReflectionMode
    {
        Skybox = 0,
        Custom = 1,
    }

    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3,
    }
}

namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        RGB565 = 4,
        Default = 7,
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3,
    }

    public enum ShadowProjection
    {
        CloseFit = 0,
        StableFit = 1,
    }

    public enum ShadowResolution
    {
        Low = 0,
        Medium = 1,
        High = 2,
        VeryHigh = 3,
    }

    public enum ParticleSystemRenderMode
    {
        Billboard = 0,
        Stretch = 1,
        HorizontalBillboard = 2,
        VerticalBillboard = 3,
        Mesh = 4,
    }

    public class Shader : Object
    {
        public bool isSupported
        {
            // Always true in this stub; Unity reports whether the current graphics hardware can
            // run the shader.
            get { return true; }
        }

        // No shader sources exist here: any name gives a shader of that name.
        public static Shader Find(string name)
        {
            // Unity returns null for a name that matches no shader. Here each call builds a new
            // Shader, so two finds of the same name give distinct objects.
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> mProperties = new Dictionary<string, object>();

        public Shader shader { get; set; }

        // Missing art: a material made without a shader (a placeholder) gets a blank one.
        public Material(Shader shader)
        {
            this.shader = shader ?? Shader.Find("");
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mProperties = new Dictionary<string, object>(source.mProperties);
        }

        object Get(string name)
        {
            object value;
            mProperties.TryGetValue(name, out value);
            return value;
        }

        public bool HasProperty(string name)
        {
            // True only for names set on this material, unlike Unity, where it tells whether the
            // shader declares the property.
            return mProperties.ContainsKey(name);
        }

        public void SetTexture(string name, Texture value)
        {
            mProperties[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return Get(name) as Texture;
        }

        public void SetColor(string name, Color value)
        {
            mProperties[name] = value;
        }

        public Color GetColor(string name)
        {
            object value = Get(name);
            return value is Color ? (Color)value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string name, float value)
        {
            mProperties[name] = value;
        }

        public void SetInt(string name, int value)
        {
            mProperties[name] = (float)value;
        }

        public void SetVector(string name, Vector4 value)
        {
            mProperties[name] = value;
        }

        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, Color> mColors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            mColors[name] = value;
        }
    }

    public class Renderer : Component
    {
        // Serialized, so an instantiated copy keeps it.
        // A renderer of a view stands for one of a prefab, which has its material: a blank one.
        [SerializeField]
        Material mSharedMaterial = new Material((Shader)null);
        bool mOwnsMaterial;
        Dictionary<string, Color> mBlockColors = new Dictionary<string, Color>();

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool useLightProbes { get; set; } = true;

        // Nothing is culled: an enabled renderer on an active object counts as seen.
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        public Material sharedMaterial
        {
            get { return mSharedMaterial; }
            set { mSharedMaterial = value; mOwnsMaterial = false; }
        }

        // As in Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!mOwnsMaterial && mSharedMaterial != null)
                {
                    mSharedMaterial = new Material(mSharedMaterial);
                    mOwnsMaterial = true;
                }
                return mSharedMaterial;
            }
            set { mSharedMaterial = value; mOwnsMaterial = true; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            mBlockColors = new Dictionary<string, Color>(properties.mColors);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.mColors = new Dictionary<string, Color>(mBlockColors);
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
        public ParticleSystemRenderMode renderMode { get; set; }
    }

    public class TrailRenderer : Renderer
    {
    }

    // Lines are not drawn.
    public class LineRenderer : Renderer
    {
        /// <summary>
        /// The count and positions are discarded here, unlike Unity, which keeps them for the line.
        /// </summary>
        public void SetVertexCount(int count)
        {
        }

        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        /// <summary>
        /// The mipmap flag is ignored; Unity builds a mip chain for the texture when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        // Nothing is on screen to read: the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Leaves format unchanged, whereas Unity converts the texture to a compressed format.
        /// </summary>
        public void Compress(bool highQuality)
        {
        }

        // The pixels are blank; no image is encoded.
        public byte[] EncodeToPNG()
        {
            return new byte[0];
        }
    }

    public class Texture3D : Texture
    {
    }

    public class Cubemap : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format { get; private set; }
        public int depth { get; private set; }
        public bool generateMips { get; set; }
        public bool useMipMap { get; set; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            // Unity hands out pooled textures for reuse. This makes a new one on every call, and
            // ReleaseTemporary keeps no pool.
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public class Font : Object
    {
    }

    public class GUIText : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public float intensity { get; set; } = 1f;
        public float bounceIntensity { get; set; } = 1f;
        public float shadowStrength { get; set; } = 1f;
        public float shadowBias { get; set; } = 0.05f;
        public float shadowNormalBias { get; set; } = 0.4f;
        public float shadowNearPlane { get; set; } = 0.2f;
        public int cullingMask { get; set; } = -1;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientSkyColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
        public static DefaultReflectionMode defaultReflectionMode { get; set; }
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;

        /// <summary>
        /// Does nothing here, so the shadow and other settings keep their values; Unity applies the
        /// chosen level's preset.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
        }
    }

    // Immediate-mode drawing; nothing is drawn.
    public static class GL
    {
        public const int TRIANGLES = 4;
        public const int LINES = 1;

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadPixelMatrix()
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void End()
        {
        }

        public static void Color(Color c)
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing, unlike Unity, which renders source into dest, through the material when
        /// one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1)
        {
        }
    }
}
