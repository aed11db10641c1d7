using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A mechanism of the scene (a gate, a trap): when a unit walks into its trigger collider, or
    /// when a movie forces it, the objects in mTriggerObjects come on. It fires once unless forced
    /// with onlyOnce false.
    /// </summary>
    public class EnviromentTrigger : MonoBehaviour
    {
        public GameObject[] mTriggerObjects = new GameObject[0];

        private bool mTriggered = false;

        void OnTriggerEnter(Collider other)
        {
            ForceTrigger(true);
        }

        public void ForceTrigger(bool onlyOnce)
        {
            if (onlyOnce && mTriggered)
            {
                return;
            }
            mTriggered = true;
            for (int i = 0; i < mTriggerObjects.Length; i++)
            {
                if (null != mTriggerObjects[i])
                {
                    mTriggerObjects[i].SetActive(true);
                }
            }
        }
    }
}
