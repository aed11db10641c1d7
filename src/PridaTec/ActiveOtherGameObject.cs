using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Sets other objects active or inactive after delays: DelayTime[i] seconds after this
    /// component is enabled (or Reset), NeedActiveObjects[i] gets the active state mActived[i].
    /// Each entry is applied once.
    /// </summary>
    public class ActiveOtherGameObject : MonoBehaviour
    {
        public GameObject[] NeedActiveObjects = new GameObject[0];
        public bool[] mActived = new bool[0];
        public float[] DelayTime = new float[0];

        private float mTime = 0f;
        private bool[] mDone = new bool[0];

        void OnEnable()
        {
            Reset();
        }

        /// <summary>
        /// Starts the delays again from now.
        /// </summary>
        public void Reset()
        {
            mTime = 0f;
            mDone = new bool[NeedActiveObjects.Length];
        }

        void Update()
        {
            if (mDone.Length != NeedActiveObjects.Length)
            {
                System.Array.Resize(ref mDone, NeedActiveObjects.Length);
            }
            mTime += Time.deltaTime;
            for (int i = 0; i < NeedActiveObjects.Length; i++)
            {
                if (mDone[i] || i >= DelayTime.Length || mTime < DelayTime[i])
                {
                    continue;
                }
                mDone[i] = true;
                if (null != NeedActiveObjects[i])
                {
                    NeedActiveObjects[i].SetActive(i < mActived.Length && mActived[i]);
                }
            }
        }
    }
}
