// Stand-in for the Unity engine: Camera. Nothing is drawn; the camera keeps its settings and
// converts between world, viewport and screen points with a plain perspective or orthographic
// projection from its transform's position and rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3,
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera, as Unity answers it.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in allCameras)
                {
                    if (cam.gameObject.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // Enabled cameras on active objects.
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera cam = (Camera)o;
                    if (cam.isActiveAndEnabled)
                    {
                        list.Add(cam);
                    }
                }
                return list.ToArray();
            }
        }

        public int pixelWidth
        {
            // With a target texture, this stub takes the texture's full size and ignores rect. In
            // Unity the pixel size is rect scaled to the render target's size.
            get { return targetTexture != null ? targetTexture.width : Mathf.RoundToInt(rect.width * Screen.width); }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Mathf.RoundToInt(rect.height * Screen.height); }
        }

        public float aspect
        {
            get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
        }

        public void CopyFrom(Camera other)
        {
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            fieldOfView = other.fieldOfView;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            renderingPath = other.renderingPath;
            rect = other.rect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        public void Render()
        {
        }

        // Half the view's height at distance z along the camera's forward axis.
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (position - transform.position);
            float h = HalfHeight(local.z);
            if (h == 0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// This is private here, while Unity's Camera offers ViewportToScreenPoint as a public
        /// method.
        /// </summary>
        Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(rect.x * Screen.width + position.x * pixelWidth, rect.y * Screen.height + position.y * pixelHeight, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float w = pixelWidth > 0 ? pixelWidth : 1;
            float hgt = pixelHeight > 0 ? pixelHeight : 1;
            return new Vector3((position.x - rect.x * Screen.width) / w, (position.y - rect.y * Screen.height) / hgt, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            direction.Normalize();
            return new Ray(origin, direction);
        }
    }
}
