/*
 * Renders the frame through a gray material while a second camera, created on the first render,
 * draws only the EffectRole layer on top, so objects moved there keep their colour. The material
 * is static, so one instance is shared by every GrayEffect; it is destroyed when a component is
 * disabled and rebuilt on next use.
 */
using UnityEngine;

namespace PridaTec
{
[ExecuteInEditMode]
[AddComponentMenu("OurEffects/GrayEffect")]

public class GrayEffect : MonoBehaviour
{
    private GameObject tempCamera;
	
	static Material m_Material;	
	protected Material material {
		get {
			if (m_Material == null) {
                if (Singleton<SceneEffectManager>.GetSingleton().grayMaterial == null)
                    Debug.LogError("Can't find OurGame/GrayEffect!!!!");
                // Makes a runtime copy of the manager's gray material, marked DontSave so the copy
                // is never stored with the scene.
                m_Material = new Material(Singleton<SceneEffectManager>.GetSingleton().grayMaterial);
				m_Material.hideFlags = HideFlags.DontSave;
			}
			return m_Material;
		}
	}	
	
	protected void OnDisable() {
		if( m_Material ) {
			DestroyImmediate(m_Material);
        }
        if (tempCamera)
        {
            DestroyImmediate(tempCamera);
        }
	}	
	
	protected void Start () {
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}	
		
		// Turns itself off when the gray shader can't run or no gray material is configured.
		if (!material.shader.isSupported || !Singleton<SceneEffectManager>.GetSingleton().grayMaterial) {
			enabled = false;
			return;
		}
	}

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (tempCamera == null)
        {
            tempCamera = new GameObject("EffectRoleCamera", typeof(Camera));
            DontDestroyOnLoad(tempCamera);
            tempCamera.GetComponent<Camera>().CopyFrom(Singleton<CameraManager>.GetSingleton().Camera);
            tempCamera.GetComponent<Camera>().cullingMask = LayerMask.GetMask("EffectRole");
            tempCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            tempCamera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
            // Clearing only depth and sitting one depth above the copied camera let it draw the
            // EffectRole objects over the grayed image.
            tempCamera.GetComponent<Camera>().depth = tempCamera.GetComponent<Camera>().depth + 1;
        }
        // Only position is kept in step each frame; rotation and the other settings stay as they
        // were copied at creation.
        tempCamera.transform.position = Singleton<CameraManager>.GetSingleton().Camera.transform.position;
        Graphics.Blit(source, destination, material);
    }
}
}
