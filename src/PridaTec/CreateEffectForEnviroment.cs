using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// On a scene's "EnviromentNode": an effect of the surroundings (rain, snow) that follows the
    /// player. While the node is enabled the effect is asked for, and it is taken away when the node
    /// goes off; FxEffect listens and makes or removes it.
    /// </summary>
    public class CreateEffectForEnviroment : MonoBehaviour
    {
        public delegate void CreateEffectEventDelegate(string effectPrefabName);
        public delegate void RemoveEffectEventDelegate(string effectPrefabName);

        public event CreateEffectEventDelegate CreateEffectEvent;
        public event RemoveEffectEventDelegate RemoveEffectEvent;

        public string mEffectName = "";

        void OnEnable()
        {
            if (!string.IsNullOrEmpty(mEffectName) && null != CreateEffectEvent)
            {
                CreateEffectEvent(mEffectName);
            }
        }

        void OnDisable()
        {
            if (!string.IsNullOrEmpty(mEffectName) && null != RemoveEffectEvent)
            {
                RemoveEffectEvent(mEffectName);
            }
        }
    }
}
