/*
 * Provides an off-screen stage for one UI render. Each room owns a node at its own world position,
 * an orthographic camera that draws only the UIModel layer, and a temporary square RenderTexture
 * that the camera draws into. openUIRoom parents the render under the node and creates the camera
 * and texture if they are absent. Update forwards to the render, and closeUIRoom destroys the
 * render, the camera and the texture.
 */
using UnityEngine;

namespace PridaTec
{
    public class UIModelRoom
    {
        private Vector3 roomPosition;
        private UnityEngine.GameObject roomNode;
        public bool Used;
        public UIRender UiRender;
        public UnityEngine.GameObject uiCamera;
        private RenderTexture renderTexture;
        public RenderTexture RenderTexture { get { return renderTexture; } set { renderTexture = value; } }

        /// <summary>
        /// Counts rooms ever constructed; each new room takes the incremented value, so ids start
        /// at 1 and give the room's objects distinct names.
        /// </summary>
        private static int roomCount = 0;
        private int roomId = 0;

        public UIModelRoom(Vector3 roomPos)
        {
            roomPosition = roomPos;
            Used = false;
            UiRender = null;

            // 创建房间
            roomCount++;
            roomId = roomCount;
            roomNode = new UnityEngine.GameObject("UIModelRoomNode" + roomId);
            // UIModelManager's UiModelRoot must exist before any room is constructed.
            roomNode.transform.parent = Singleton<UIModelManager>.GetSingleton().UiModelRoot.transform;
            roomNode.transform.position = roomPosition;

        }


        /// <summary>
        /// Orthographic size recorded when the camera is created; later openUIRoom calls leave it
        /// unchanged while the camera exists.
        /// </summary>
        private float oldOrthographicSize;

        /// <summary>
        /// The camera and texture are made only when absent, so when reopening, the size, depth and
        /// offset arguments for whichever already exists are ignored.
        /// </summary>
        public void openUIRoom(UIRender uiRender, int textureSize = 1024, float orthographicSize = 2.0f, int depth = 24, float offsetY = 1.0f)
        {
            Used = true;

            this.UiRender = uiRender;
            this.UiRender.SetRoom(this);
            this.UiRender.GetTransform().parent = roomNode.transform;
            this.UiRender.GetTransform().localPosition = Vector3.zero;

            // 创建UI渲染相机
            if (uiCamera == null)
            {
                uiCamera = new UnityEngine.GameObject("uiRoomCamera" + roomId, typeof(UnityEngine.Camera));
                uiCamera.GetComponent<UnityEngine.Camera>().cullingMask = LayerMask.GetMask("UIModel");
                uiCamera.GetComponent<UnityEngine.Camera>().orthographic = true;
                uiCamera.GetComponent<UnityEngine.Camera>().orthographicSize = orthographicSize;
                oldOrthographicSize = orthographicSize;
                uiCamera.GetComponent<UnityEngine.Camera>().farClipPlane = 30;
                uiCamera.GetComponent<UnityEngine.Camera>().clearFlags = CameraClearFlags.SolidColor;
                // Clearing to fully transparent black leaves the background alpha at 0, so only
                // the model shows where the texture is drawn.
                uiCamera.GetComponent<UnityEngine.Camera>().backgroundColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                uiCamera.transform.parent = roomNode.transform;
                // The camera sits 10 units in front of the render along -Z, raised by offsetY;
                // with farClipPlane 30 it sees up to 20 units beyond the render.
                uiCamera.transform.localPosition = new Vector3(0, offsetY, -10);
            }

            // 创建渲染图片
            if (renderTexture == null)
            {
                // GetTemporary takes the texture from Unity's pool, and it goes back through
                // ReleaseTemporary in closeUIRoom or unInit.
                renderTexture = RenderTexture.GetTemporary(textureSize, textureSize, depth);
                uiCamera.GetComponent<UnityEngine.Camera>().targetTexture = renderTexture;
                uiCamera.SetActive(false);
                uiCamera.SetActive(true);
            }
        }

        public void ResetCameraOrthographicSize()
        {
            if (uiCamera != null && uiCamera.GetComponent<UnityEngine.Camera>().orthographicSize != oldOrthographicSize)
            {
                uiCamera.GetComponent<UnityEngine.Camera>().orthographicSize = oldOrthographicSize;
            }
        }

        public void Update()
        {
            if (UiRender != null)
            {
                this.UiRender.Update();
            }
        }

        /// <summary>
        /// The render is destroyed first; the camera is then detached from the texture before it is
        /// destroyed, and the texture is released last.
        /// </summary>
        public void closeUIRoom()
        {
            Used = false;

            // 销毁UI渲染
            if (UiRender != null)
            {
                UiRender.Destory();
                UiRender = null;
            }

            // 销毁渲染相机
            if (uiCamera != null)
            {
                uiCamera.GetComponent<UnityEngine.Camera>().targetTexture = null; // do not forget
                UnityEngine.GameObject.Destroy(uiCamera);
                uiCamera = null;
            }

            // 销毁渲染图片
            if (renderTexture != null)
            {
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }
        }

        /// <summary>
        /// Frees only the texture, detaching it from the camera; the camera and the render are
        /// otherwise left as they are.
        /// </summary>
        public void unInit()
        {
            if (renderTexture != null)
            {
                if (uiCamera != null)
                {
                    uiCamera.GetComponent<UnityEngine.Camera>().targetTexture = null;
                }
                RenderTexture.ReleaseTemporary(renderTexture);
                renderTexture = null;
            }
        }
    }
}
