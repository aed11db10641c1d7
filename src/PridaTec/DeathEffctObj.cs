/*
 * Swaps a dying model's material for the death material and ramps that material's _DeathQ value
 * from just above 0 up to 1.01 over a set duration. The constructor finds the renderer: it uses
 * the pooled-model record when there is one, and otherwise the first child with a
 * SkinnedMeshRenderer, then a MeshRenderer. It copies the old main texture across and arms the
 * effect. Update must then run each frame, and Restore puts the original material back.
 */
using UnityEngine;
namespace PridaTec
{
    public class DeathEffctObj
    {
        GameObject deathObj;
        Renderer deathSkinRender;
        Material oldMaterial;
        Material curMaterial;
        bool enableDeathEffect;
        float curTime;
        float lastTime = 1.0f;
        public GameObject DeathObj { get { return deathObj; }set { deathObj = value; } }
        public Material OldMaterial { get { return oldMaterial; } set { oldMaterial = value; } }
        public bool EnableDeathEffect { get { return enableDeathEffect; }set { enableDeathEffect = value; } }
        public DeathEffctObj(GameObject obj, float time)
        {
            Animator ani = null;
            deathObj = obj;
            PreDynamicGameModel pdgm = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(obj);
            if (pdgm == null)
            {
                int childCount = obj.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    deathSkinRender = obj.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                    if (deathSkinRender)
                        break;
                }
                if (deathSkinRender == null)
                {
                    for (int i = 0; i < childCount; i++)
                    {
                        deathSkinRender = obj.transform.GetChild(i).GetComponent<MeshRenderer>();
                        if (deathSkinRender)
                            break;
                    }
                }
                ani = deathObj.GetComponent<Animator>();
            }
            else
            {
                deathSkinRender = pdgm.SkinmeshRender;
                ani = pdgm.Animator;
            }
            ani.applyRootMotion = false;
            // Without a renderer the effect stays disabled and lastTime keeps its default of 1.
            if (deathSkinRender == null)
                return;
            // Reading .material gives this renderer its own material instance, which is kept as
            // oldMaterial and put back by Restore.
            oldMaterial = deathSkinRender.material;
            lastTime = time;
            enableDeathEffect = true;
            deathSkinRender.material = Singleton<SceneEffectManager>.GetSingleton().DeathMaterial;
            curMaterial = deathSkinRender.material;
            // The death material shows the model's own texture, so only _DeathQ changes how it
            // looks.
            curMaterial.SetTexture("_MainTex", oldMaterial.GetTexture("_MainTex"));
        }

        public void Update(float deltaTime)
        {
            if (enableDeathEffect == true)
            {
                if (curTime < lastTime)
                {
                    // For time 2 and curTime 1 this writes 0.51; the 0.01 offset keeps even the
                    // first frame above zero.
                    curMaterial.SetFloat("_DeathQ", curTime / lastTime + 0.01f);
                    curTime = curTime + deltaTime;
                }
                else
                {
                    // The final 1.01 is written once, then the effect turns itself off and resets
                    // curTime so the same object can be armed again.
                    curMaterial.SetFloat("_DeathQ", 1.01f);
                    enableDeathEffect = false;
                    curTime = 0;
                }
            }
        }

        public void Restore()
        {
            enableDeathEffect = false;
            curTime = 0;
            if (deathSkinRender != null)
            {
                // Destroys the instance created when the death material was assigned, then hands
                // the renderer its old material again.
                GameObject.Destroy(deathSkinRender.material);
                deathSkinRender.material = oldMaterial;
            }
        }
    }
}
