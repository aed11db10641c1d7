/*
 * Keeps a growable pool of PreHeadInfo head displays so each followed model can borrow one without
 * a new panel being instantiated. Init must run first, because every PreHeadInfo constructor
 * parents its panel under HeadInfoPoolRoot. GetHeadInfoInstant takes the first free entry and
 * binds it, and RetrieveInstant uses the panel GameObject to find the entry and reset it. The list
 * and the dictionary always hold the same entries, and entries are never removed.
 */
using System.Collections.Generic;
using ProtoBuf;

using ResourceControl;
using UnityEngine;


namespace PridaTec
{
    class HeadInfoPoolManager : Singleton<HeadInfoPoolManager>
    {
        /// <summary>
        /// Scanned in insertion order for a free entry; its order decides which entry is handed out
        /// next.
        /// </summary>
        List<PreHeadInfo> headInfoPool;
        /// <summary>
        /// Keyed by each entry's bar panel, so a caller holding only the GameObject can return it.
        /// </summary>
        Dictionary<GameObject, PreHeadInfo> quickFindheadInfoPool;
        GameObject headInfoPoolRoot;
        public GameObject HeadInfoPoolRoot { get { return headInfoPoolRoot; } set { headInfoPoolRoot = value; } }

        static int preCreatCount = 30;


        public void Init()
        {
            // The root must be set before increasePool, since the new PreHeadInfo constructors
            // read HeadInfoPoolRoot.
            headInfoPoolRoot = UIManager.GetSingleton().UIRoot2D.transform.FindChild("HeadInfoPool").gameObject;
            headInfoPool = new List<PreHeadInfo>();
            quickFindheadInfoPool = new Dictionary<GameObject, PreHeadInfo>();
            increasePool();
        }

        public void UnInit()
        {
            int count = headInfoPool.Count;
            for(int i=0;i<count;i++)
            {
                UIPanel panel = headInfoPool[i].HeadBarPanel.GetComponent<UIPanel>();
                if(panel)
                {
                    // Clears mNoReInited on each pooled panel that has a UIPanel.
                    panel.mNoReInited = false;
                }
            }
        }

        void increasePool()
        {
            // Each call adds 30 entries and the pool never shrinks. Every entry instantiates its
            // own panel, so the dictionary keys never collide.
            for(int i = 0; i < preCreatCount; ++i)
            {
                PreHeadInfo headInfo = new PreHeadInfo();
                headInfoPool.Add(headInfo);
                quickFindheadInfoPool.Add(headInfo.HeadBarPanel, headInfo);
            }
        }

        public PreHeadInfo GetHeadInfoInstant(FxDynamicModel followModel)
        {
            // If no entry is free, the pool grows by 30 and the recursive call then finds one of
            // the new entries.
            PreHeadInfo headInfo = headInfoPool.Find(x => x.Used == false);
            if (null != headInfo)
            {
                headInfo.bindGameModel(followModel);
                headInfo.Used = true;
                headInfo.SetHeadBarPanelFakeActive(true);
                return headInfo;
            }
            else
            {
                increasePool();
                return GetHeadInfoInstant(followModel);
            }
        }

        public void RetrieveInstant(GameObject go)
        {
            PreHeadInfo headInfo = null;
            // A GameObject that is not a pooled panel leaves headInfo null and is ignored.
            quickFindheadInfoPool.TryGetValue(go, out headInfo);
            if (null != headInfo)
            {
                headInfo.Retrieve();
            }
        }

        public void DebugLog()
        {
            int count = 0;
            Debug.LogError("---------------------------------------");
            foreach (var head in headInfoPool)
            {
                if (head.Used)
                    count++;
            }

            // Logs through LogError, so the used count shows even where only errors are kept.
            Debug.LogError("HeadInfoPoolManager used count " + count);
        }
    }
}
