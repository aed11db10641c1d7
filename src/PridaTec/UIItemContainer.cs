/*
 * Pools UI item objects built from one prefab and resets each returned object to a pristine
 * reference copy of that prefab before reuse. A container loads the prefab in Init, keeps one
 * inactive reference instance, and creates pooled copies. Each copy is wrapped in a
 * UIItemGameObject that records its own components and the reference's panels, sprites and
 * widgets. On return, Retrieve copies transforms, activity and visual settings back from the
 * reference by child and component index, and destroys components added while in use. A copy that
 * cannot be restored is marked bad and destroyed rather than pooled again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Wraps one pooled copy together with the reference instance it is restored from.
    /// </summary>
    internal class UIItemGameObject
    {
        GameObject mOriginalGameObject;
        public bool mUsed = false;
        /// <summary>
        /// Set when restoring fails; the owning container then destroys the object instead of
        /// returning it to the free list.
        /// </summary>
        public bool mBad = false;
        public GameObject mUIGameObject;
        MonoBehaviour[] mAllOriginalComponet;
        UIPanel[] mOriginalPanels;
        UISprite[] mOriginalSprites;
        UIWidget[] mOriginalWidgets;

        public UIItemGameObject(GameObject originalGameObject, GameObject uIGameObject)
        {
            mOriginalGameObject = originalGameObject;
            mUIGameObject = uIGameObject;
            mUIGameObject.transform.parent = Singleton<UIPoolManager>.GetSingleton().mPreInstanceUIItemRoot.transform;
            mUsed = false;
            mBad = false;

            // Components are recorded from the pooled copy itself while fresh, and NGUI elements
            // from the reference; inactive children are included.
            mAllOriginalComponet = mUIGameObject.GetComponentsInChildren<MonoBehaviour>(true);
            mOriginalPanels = mOriginalGameObject.GetComponentsInChildren<UIPanel>(true);
            mOriginalSprites = mOriginalGameObject.GetComponentsInChildren<UISprite>(true);
            mOriginalWidgets = mOriginalGameObject.GetComponentsInChildren<UIWidget>(true);
        }

        /// <summary>
        /// Order matters: transforms and activity are restored first, then components are pruned,
        /// and NGUI values are copied only if the object is still good.
        /// </summary>
        public void Retrieve()
        {
            RetrieveGameObjectInfo(mOriginalGameObject, mUIGameObject);
            MonoBehaviour[] curComponet = mUIGameObject.GetComponentsInChildren<MonoBehaviour>(true);
            // Fewer components than recorded means one was removed while in use, which this pool
            // cannot restore.
            if (curComponet.Length < mAllOriginalComponet.Length)
            {
                mBad = true;
                Debug.LogWarning("还没处理这种情况,现在标记为bad");
                return;
            }
            RestoreComponent(mAllOriginalComponet, curComponet);
            if (mBad)
            {
                return;
            }
            //appear in UIPanel  others just in UILable
            UIPanel[] curPanls = mUIGameObject.GetComponentsInChildren<UIPanel>(true);
            // Relies on the copy's NGUI elements appearing in the same order as the reference's,
            // which holds only when the hierarchy was not rearranged.
            for (int i = 0; i < mOriginalPanels.Length; i++)
            {
                curPanls[i].depth = mOriginalPanels[i].depth;
            }
            //appear in UIWidget  others just in UILable
            UISprite[] curWidgets = mUIGameObject.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < mOriginalSprites.Length; i++)
            {
                curWidgets[i].atlas = mOriginalSprites[i].atlas;
                curWidgets[i].spriteName = mOriginalSprites[i].spriteName;
                curWidgets[i].color = mOriginalSprites[i].color;
            }

            UIWidget[] curSprites = mUIGameObject.GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < mOriginalWidgets.Length; i++)
            {
                curSprites[i].color = mOriginalWidgets[i].color;
            }
            // Returned objects end up inactive under the pool's shared root, as they were when
            // created.
            mUIGameObject.SetActive(false);
            mUIGameObject.transform.parent = Singleton<UIPoolManager>.GetSingleton().mPreInstanceUIItemRoot.transform;
        }

        /// <summary>
        /// Reparents and activates the object; the caller owns it until it is handed back through
        /// the container.
        /// </summary>
        public GameObject Request(Transform parent)
        {
            mUIGameObject.transform.parent = parent;
            mUIGameObject.SetActive(true);
            return mUIGameObject;
        }


        //go active position allActiveRecord
        public void RetrieveGameObjectInfo(GameObject origan, GameObject use)
        {
            // Walks both hierarchies in parallel by child index, so the copy must have at least as
            // many children as the reference at each level.
            use.name = origan.name;
            use.transform.localPosition = origan.transform.localPosition;
            use.transform.localRotation = origan.transform.localRotation;
            use.transform.localScale = origan.transform.localScale;
            use.SetActive(origan.activeSelf);
            int count = origan.transform.childCount;
            for (int i = 0; i < count; ++i)
            {
                GameObject child = use.transform.GetChild(i).gameObject;
                GameObject childOrigan = origan.transform.GetChild(i).gameObject;
                RetrieveGameObjectInfo(childOrigan, child);
            }
        }

        /// <summary>
        /// Both arrays are in hierarchy order; current components that do not match the next
        /// recorded one were added while in use and are destroyed, as are any left after the last
        /// match.
        /// </summary>
        public void RestoreComponent(MonoBehaviour[] allOriginalComponet, MonoBehaviour[] curComponet)
        {
            int index = 0;
            int curIndex = 0;
            while (allOriginalComponet.Length > index)
            {
                // A recorded component that was destroyed compares equal to null under Unity's
                // equality, which marks the item bad.
                if (allOriginalComponet[index] == null)
                {
                    mBad = true;
                    return;
                }
                if (allOriginalComponet[index] != curComponet[curIndex])
                {
                    Object.DestroyImmediate(curComponet[curIndex]);
                    ++curIndex;
                    continue;
                }
                curComponet[curIndex].enabled = allOriginalComponet[index].enabled;
                ++index;
                ++curIndex;
            }
            while (curComponet.Length > curIndex)
            {
                Object.DestroyImmediate(curComponet[curIndex]);
                ++curIndex;
            }
        }
    }

    /// <summary>
    /// Grows on demand and tracks which wrapper belongs to each handed-out GameObject.
    /// </summary>
    internal class UIItemContainer
    {
        private string mPrefabName = "";
        GameObject mPrefab;
        GameObject mOriginalGameObject;
        int mItemCount;
        int mIncreaseCount;

        List<UIItemGameObject> mAllFreeItem;
        List<UIItemGameObject> mAllUnFreeItem;

        Dictionary<GameObject, UIItemGameObject> mQuickFindContainer;
        Dictionary<GameObject, UIItemContainer> mParentQuickFindContainer;

        public UIItemContainer(string prefabName, int count, Dictionary<GameObject, UIItemContainer> parentQuickFindContainer)
        {
            mPrefabName = prefabName;
            mItemCount = count;
            // Growth step is a quarter of the initial count, at least 1: 10 gives 2, 3 gives 1.
            mIncreaseCount = mItemCount / 4;
            mIncreaseCount = mIncreaseCount > 0 ? mIncreaseCount : 1;
            mAllFreeItem = new List<UIItemGameObject>();
            mAllUnFreeItem = new List<UIItemGameObject>();
            mQuickFindContainer = new Dictionary<GameObject, UIItemGameObject>();
            mParentQuickFindContainer = parentQuickFindContainer;
        }

        /// <summary>
        /// Must run before any request, since Increase instantiates from mPrefab and each wrapper
        /// needs the reference instance.
        /// </summary>
        public void Init()
        {
            mPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mPrefabName);
            mOriginalGameObject = GameObject.Instantiate(mPrefab) as GameObject;
            mOriginalGameObject.transform.parent = Singleton<UIPoolManager>.GetSingleton().mPreInstanceUIItemRoot.transform;
            mOriginalGameObject.SetActive(false);
            Increase(mItemCount);
        }

        /// <summary>
        /// Destroys pooled copies whether free or in use, then the reference instance.
        /// </summary>
        public void UnInit()
        {
            for (int i = 0; i < mAllFreeItem.Count; ++i)
            {
                GameObject.DestroyImmediate(mAllFreeItem[i].mUIGameObject);
            }
            mAllFreeItem.Clear();
            for (int i = 0; i < mAllUnFreeItem.Count; ++i)
            {
                GameObject.DestroyImmediate(mAllUnFreeItem[i].mUIGameObject);
            }
            mAllUnFreeItem.Clear();
            mQuickFindContainer.Clear();
            mParentQuickFindContainer = null;
            GameObject.DestroyImmediate(mOriginalGameObject);
            mOriginalGameObject = null;
        }

        /// <summary>
        /// An empty free list grows by the fixed step, and mItemCount tracks the total created.
        /// </summary>
        public GameObject RequestOneItem(Transform parent)
        {
            if (mAllFreeItem.Count == 0)
            {
                mItemCount += mIncreaseCount;
                Increase(mIncreaseCount);
            }

            UIItemGameObject uIGameObject = mAllFreeItem[0];
            mAllFreeItem.RemoveAt(0);
            uIGameObject.mUsed = true;
            mAllUnFreeItem.Add(uIGameObject);
            return uIGameObject.Request(parent);
        }

        /// <summary>
        /// The object must come from this container; an unknown one makes the dictionary indexer
        /// throw KeyNotFoundException.
        /// </summary>
        public void RetrieveOneItem(GameObject obj)
        {
            UIItemGameObject uIItemGameObject = mQuickFindContainer[obj];
            uIItemGameObject.Retrieve();
            mAllUnFreeItem.Remove(uIItemGameObject);
            // Bad items leave both lists and this container's lookup, so the pool shrinks by one.
            if (uIItemGameObject.mBad)
            {
                GameObject.DestroyImmediate(uIItemGameObject.mUIGameObject);
                mQuickFindContainer.Remove(obj);
                Debug.LogWarning("删除 坏的");
                return;
            }
            mAllFreeItem.Add(uIItemGameObject);
        }

        /// <summary>
        /// Each new copy starts inactive, free and registered both here and in the shared map
        /// passed in at construction.
        /// </summary>
        void Increase(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                GameObject uiGameObject = GameObject.Instantiate(mPrefab) as GameObject;
                uiGameObject.SetActive(false);

                UIItemGameObject temp= new UIItemGameObject(mOriginalGameObject, uiGameObject);
                mAllFreeItem.Add(temp);
                mQuickFindContainer.Add(uiGameObject, temp);
                // Dictionary.Add throws if the object is already a key, so a shared map cannot
                // hold the same object for two containers.
                mParentQuickFindContainer.Add(uiGameObject, this);
            }
        }
    }
}
