using UnityEngine;

namespace PridaTec
{
    [ExecuteInEditMode]
    [AddComponentMenu("OurEffects/DeathEffect")]
    public class DeathEffect : MonoBehaviour
    {
        /// <summary>
        /// Static, so every DeathEffect instance shares one material copy; disabling any instance
        /// destroys it for all, and the getter recreates it on the next access.
        /// </summary>
        private static Material m_Material = null;

        protected Material material { 
            get
            {
                if( m_Material == null )
                {
                    
                    // The error is logged and no copy is made when the source is missing.
                    if (Singleton<SceneEffectManager>.GetSingleton().deathShaderMaterial == null)
                    {
                        Debug.LogError("Can't find OurGame/GrayEffect!!!!");
                        return null;
                    }
                    m_Material = new Material(Singleton<SceneEffectManager>.GetSingleton().deathShaderMaterial);
                    m_Material.hideFlags = HideFlags.DontSave;
                }
                return m_Material;
            }
        }
       

    	// Called when the effect is deactivated (or the parent game object).
    	// We use this to release the material that we've allocated for rendering.
    	protected void OnDisable()
    	{
    		if (m_Material)
    		{
    			DestroyImmediate(m_Material);
    		}
    	}

    	// Called shortly after this component has been enabled.
    	// Here we check to see if the current platform even supports this
    	// image effect. If not, this component will automatically disable itself.
    	protected void Start()
    	{
    		if (!SystemInfo.supportsImageEffects)
    		{
    			enabled = false;
    			return;
    		}

            // The supportsImageEffects check must run first, because reading material builds the
            // copy.
            if (!Singleton<SceneEffectManager>.GetSingleton().deathShaderMaterial || !material.shader.isSupported)
    		{
    			enabled = false;
    			return;
    		}

    		
            // If we reach this point, we can be reasonably sure that this
            // component will have what it needs to function properly.
    	}


    	// Here's where we apply the shader to the source image and
        // send it along to the destination render target (frame buffer or
        // render texture)
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination, material);
        }
    }
}
