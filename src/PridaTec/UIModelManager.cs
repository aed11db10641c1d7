/*
 * Keeps a pool of off-screen "rooms" for drawing 3D models, prefabs and particles into render
 * textures for the UI. Init must run first: it creates the pool list, a root object and a
 * directional light. It also creates one shared material. Each Create method takes the first room
 * that is not in use, opens it with the new render object, and hands back that object with the
 * room's RenderTexture attached. If no room is free, the pool grows by a fixed batch and the call
 * retries. RemoveUIRender closes the room holding a given render, and Update forwards the
 * per-frame call to every room.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
namespace PridaTec
{
    public class UIModelManager : Singleton<UIModelManager>
    {
        /// <summary>
        /// Rooms added per growth step when no free room is found.
        /// </summary>
        private int UIModelIncreaseCount = 10;
        /// <summary>
        /// Distance between neighbouring rooms along x, so the first batch of rooms sits at x = 0,
        /// 20, 40, … 180 and the next batch at 200 … 380.
        /// </summary>
        private Vector3 roomWidth = new Vector3(20, 0, 0);
        /// <summary>
        /// Position for the next room created; it only increases, and UnInit does not reset it.
        /// </summary>
        private Vector3 curRoomOffset = Vector3.zero;
        public GameObject UiModelRoot;
        private List<UIModelRoom> roomList;

        public Light mUiDirLight;
        
        public static Material mUIModelSameAmbientMaterial;
        
        public void Init()
        {
            UiModelRoot = new GameObject("UIModelRoot");
            // DontDestroyOnLoad works only in play mode, so the root is kept across scene loads
            // only while playing.
            if (Application.isPlaying)
            {
                Object.DontDestroyOnLoad(UiModelRoot);
            }
            roomList = new List<UIModelRoom>();

            mUiDirLight = new GameObject("uiDirLight", typeof(Light)).GetComponent<Light>();
            mUiDirLight.type = LightType.Directional;
            mUiDirLight.transform.Rotate(22.35f,-10.28f,22.82f);
            // The light's culling mask lets it light only objects on the "UIModel" layer.
            mUiDirLight.cullingMask = LayerMask.GetMask("UIModel");
            mUiDirLight.transform.parent = UiModelRoot.transform;
            mUiDirLight.color = new Color(0.3137255f, 0.3137255f, 0.3137255f);
            mUiDirLight.intensity = 2.5f;

            // The material is static and shared, so calling Init again reuses it instead of
            // loading the shader a second time.
            if (null == mUIModelSameAmbientMaterial)
            {
                mUIModelSameAmbientMaterial = new Material(ResourceManager.loadImmediate("WJSameAmbientShader", typeof(Shader), ResourceType.ASSET).Asset as Shader);
            }
        }
        public void UnInit()
        {
            GameObject.Destroy(mUiDirLight);
            // Each room gets unInit before the list is cleared; new rooms appear only when a later
            // Create call grows the pool.
            var count = roomList.Count;
            for (int i = 0; i < count; i++)
            {
                roomList[i].unInit();
            }
            roomList.Clear();
        }
        void IncreaseRoom()
        {
            for (int i = 0; i < UIModelIncreaseCount; i++)
            {
                roomList.Add(new UIModelRoom(curRoomOffset));
                curRoomOffset += roomWidth;
            }
        }
        public UIModel CreateUIModel(string prefabName, WuJiangInfo wuJiangInfo = null, int textureSize = 1024, float offsetY = 1, bool autoResetToIdle = true)
        {
            var model = roomList.Find(x => !x.Used);
            if (model!=null)
            {
                UIModel uiModel = new UIModel(prefabName, wuJiangInfo, autoResetToIdle);
                // UI models always use an orthographic size of 2 and a depth of 24; the other
                // Create methods take these as parameters.
                model.openUIRoom(uiModel, textureSize,2,24, offsetY);
                uiModel.renderTexture = model.RenderTexture;
                return uiModel;
            }
            else
            {
                // Adds ten rooms and then searches again, so a pool with every room in use grows
                // by a whole batch, not by one room.
                IncreaseRoom();
                return CreateUIModel(prefabName, wuJiangInfo, textureSize, offsetY, autoResetToIdle);
            }
        }
        public UIPrefabModel CreateUIPrefabModel(string prefabName, int textureSize = 1024, float orthographicSize = 2, int depth = 24, float offsetY = 1, float scale = 1)
        {
            var model = roomList.Find(x => !x.Used);
            if (model != null)
            {
                UIPrefabModel prefabModel = new UIPrefabModel(prefabName, scale);
                model.openUIRoom(prefabModel, textureSize, orthographicSize, depth, offsetY);
                prefabModel.renderTexture = model.RenderTexture;
                return prefabModel;
            }
            else
            {
                IncreaseRoom();
                return CreateUIPrefabModel(prefabName, textureSize, orthographicSize, depth, offsetY, scale);
            }
        }
        public UIParticle CreateUIParticle(string prefabName, int textureSize = 128, int orthographicSize = 5, int depth = 0, int offsetY = 1)
        {
            var model = roomList.Find(x => !x.Used);
            if (model != null)
            {
                UIParticle uiParticle = new UIParticle(prefabName);
                model.openUIRoom(uiParticle, textureSize, orthographicSize, depth, offsetY);
                uiParticle.renderTexture = model.RenderTexture;
                return uiParticle;
            }
            else
            {
                IncreaseRoom();
                return CreateUIParticle(prefabName, textureSize, orthographicSize, depth, offsetY);
            }
        }
        public void RemoveUIRender(UIRender uiRender)
        {
            // Looks up the room holding this render; if there is no match, nothing happens.
            var model = roomList.Find(x => x.UiRender == uiRender);
            if (model != null)
            {
                model.closeUIRoom();
            }
        }

        public void Update()
        {
            var count = roomList.Count;
            for (int i = 0; i < count; i++)
            {
                // The room count is read before the loop, so rooms added during this pass are not
                // updated until the next call.
                roomList[i].Update();
            }
        }
    }
}
