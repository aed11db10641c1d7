/*
 * Reports its GameObject to ResourceManager on Awake and on OnDestroy, passing the instance ID,
 * mResourceUnitKey and name; the key must be set before Awake runs.
 */
using UnityEngine;

namespace ResourceControl
{
    class ResourceUnitMonitor : MonoBehaviour
    {
        public string mResourceUnitKey = "";

        void Awake()
        {
            ResourceManager.GetSingleton().ConstructGameObjectFromPrefab(gameObject.GetInstanceID(), mResourceUnitKey, gameObject.name);
        }

        void OnDestroy()
        {
            ResourceManager.GetSingleton().DestructGameObjectFromPrefab(gameObject.GetInstanceID(), mResourceUnitKey, gameObject.name);
        }

        ~ResourceUnitMonitor()
        {
        }
    }

}
