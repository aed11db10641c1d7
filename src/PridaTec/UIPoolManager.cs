/*
 * Manages two UI warm-up paths in one singleton: preloading prefab assets by name into a held
 * list, and pre-instantiating counted UI items into per-prefab containers. Callers queue names or
 * counts and then run the matching coroutine. Each coroutine updates a progress field from 0 to 1
 * and yields, so the work spreads over frames. Afterwards, RequestOneItem and RetrieveOneItem go
 * through a container when one exists for the prefab or object. Otherwise they fall back to
 * Instantiate and DestroyImmediate.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ResourceControl;
namespace PridaTec
{
    public class UIPoolManager:Singleton<UIPoolManager>
    {
		private List<string> mAllPrefabsName = new List<string>();
		private List<GameObject> mAllPrefabsObj = new List<GameObject>();
		public bool mEnablePre = false;
		public float mPreLoadPrefabProgress = 0f;
		/// <summary>
		/// Names are queued only while mEnablePre is true; otherwise the call does nothing.
		/// Duplicate names are kept.
		/// </summary>
		public void AddPreloadUIPrefab(ref List<string> allPrefabsName)
		{
			if(mEnablePre)
			{
				for(int i=0;i<allPrefabsName.Count;i++)
					mAllPrefabsName.Add(allPrefabsName[i]);
			}
		}
		public void ClearPreLoadPrefab()
		{
			mAllPrefabsName.Clear();
			mAllPrefabsObj.Clear();
		}
		/// <summary>
		/// An empty queue sets progress to 1 at once. Loaded prefabs stay in mAllPrefabsObj until
		/// ClearPreLoadPrefab is called.
		/// </summary>
		public IEnumerator PreLoadPrefab()
		{
			int curCount = 0;
			int allCount = mAllPrefabsName.Count;
            if (allCount == 0)
            {
                mPreLoadPrefabProgress = 1f;
            }    
			int yieldTime = 0;
			for(int i=0;i<mAllPrefabsName.Count;i++)
			{
                curCount++;
				mAllPrefabsObj.Add(ResourceManager.LoadPrefabCareLocal(mAllPrefabsName[i]));
				mPreLoadPrefabProgress = (curCount)/(float)allCount;
				yieldTime++;
				// yieldTime is incremented before the test, so the coroutine yields after every 31
				// loads; for example, 100 names yield after loads 31, 62 and 93, plus once at the
				// end.
				if(yieldTime>30)
				{
					yield return null;
					yieldTime=0;
				}
			}
			yield return null;
		}

#region AddPreInstanceUIItem
        bool mPreInstanceUIEnable = true;
        public float mPreInstanceUIItemProgress = 0f;
        private Dictionary<string, UIItemContainer> mAllUIItemGameObject = new Dictionary<string, UIItemContainer>();
        private Dictionary<GameObject, UIItemContainer> mQucikFindContainer = new Dictionary<GameObject, UIItemContainer>();
        private Dictionary<string, int> mAllNeedPreInstanceItem = new Dictionary<string,int>();
        internal GameObject mPreInstanceUIItemRoot=null;
        public UIPoolManager()
        {
            // Created once per manager and kept across scene loads through DontDestroyOnLoad.
            mPreInstanceUIItemRoot = new GameObject();
            mPreInstanceUIItemRoot.name = "PreInstanceUIItemRoot";
            GameObject.DontDestroyOnLoad(mPreInstanceUIItemRoot);
        }
        public void AddPreInstanceUIItem(string perfabName, int count)
        {
            if (!mPreInstanceUIEnable)
                return;
            // Counts for the same prefab add up; for example, queuing 3 and then 2 gives 5.
            if (!mAllNeedPreInstanceItem.ContainsKey(perfabName))
                mAllNeedPreInstanceItem.Add(perfabName, count);
            else
                mAllNeedPreInstanceItem[perfabName] = mAllNeedPreInstanceItem[perfabName] + count;
        }
        /// <summary>
        /// Builds one container per prefab, one per frame. Running it again without
        /// ClearPreInstanceUIItem throws from Dictionary.Add for any prefab already built.
        /// </summary>
        public IEnumerator PreInstanceUIItem()
        {
            int curCount = 0;
            int allCount = mAllNeedPreInstanceItem.Count;
            if (allCount == 0)
            {
                mPreInstanceUIItemProgress = 1f;
            }    
            foreach (KeyValuePair<string, int> one in mAllNeedPreInstanceItem)
            {
                // The shared quick-find map is passed in because RetrieveOneItem looks up an
                // object's owning container there.
                UIItemContainer uiitemContainer = new UIItemContainer(one.Key, one.Value,mQucikFindContainer);
                uiitemContainer.Init();
                mAllUIItemGameObject.Add(one.Key, uiitemContainer);
                curCount++;
                mPreInstanceUIItemProgress = (curCount) / (float)allCount;
                yield return null;
            }
            yield return null;
        }
        public void ClearPreInstanceUIItem()
        {
            // Each container is uninitialized before the maps are cleared; the root object itself
            // is kept.
            foreach(KeyValuePair<string,UIItemContainer> one in mAllUIItemGameObject)
            {
                one.Value.UnInit();
            }
            mAllUIItemGameObject.Clear();
            mQucikFindContainer.Clear();
            mAllNeedPreInstanceItem.Clear();
            return;
        }

        public GameObject RequestOneItem(string prefabName, Transform parent)
        {
            if (!mPreInstanceUIEnable)
                return GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(prefabName), parent) as GameObject;

            // Prefabs never queued for pre-instancing are loaded and instantiated fresh on each
            // request.
            if (mAllUIItemGameObject.ContainsKey(prefabName))
                return mAllUIItemGameObject[prefabName].RequestOneItem(parent);
			else
                return GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(prefabName), parent) as GameObject;
        }

        public void RetrieveOneItem(GameObject obj)
        {
            if (!mPreInstanceUIEnable)
            {
                GameObject.DestroyImmediate(obj);
                return;
            }
                                  
            // Objects not in the quick-find map, such as those made by the fallback path, are
            // destroyed immediately rather than pooled.
            if (mQucikFindContainer.ContainsKey(obj))
                mQucikFindContainer[obj].RetrieveOneItem(obj);
            else
                GameObject.DestroyImmediate(obj);
            return;
        }

#endregion AddPreInstanceUIItem
    }
}
