using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// UI 特效挂点：把一个特效或模型的实例挂在 NGUI 节点下。
    /// The instance is either made here from PrefabName (HandleCreate, HandleDelayCreate; removed by
    /// HandleDelete) or lent by ParticlePoolManager (HandleMatche; handed back by UnHandleMatche).
    /// A view that names a PrefabName gets its instance when the component starts.
    /// </summary>
    public class NGUIParticle : MonoBehaviour
    {
        /// <summary>
        /// What Start does with PrefabName; HandleDelayCreate sets it too.
        /// </summary>
        public enum InstanceTypeInFirstLoad
        {
            CreateOnly,
            TypeDelayInChild,
            BIG,
            IT_OBJECT,
            StretchWidget,
            /// <summary>
            /// Start makes no instance: the effect already sits in the view.
            /// </summary>
            DontInstance_just_Fix_Renderer_Sortingorder,
        }

        /// <summary>
        /// Set by editor tools only: prefabs then come straight from Resources instead of LoadTool.
        /// </summary>
        public static bool mEditor = false;

        /// <summary>
        /// Loads a prefab by name; UIManager.Init points it at ResourceManager.LoadPrefab.
        /// </summary>
        public static Func<string, GameObject> LoadTool;

        /// <summary>
        /// Tells whether LoadTool already holds a prefab, so HandleDelayCreate can make it at once.
        /// </summary>
        public static Func<string, bool> HasLoadedTool;

        /// <summary>
        /// Every component that holds an instance, for HideAll and ResumeAll.
        /// </summary>
        private static List<NGUIParticle> sHolders = new List<NGUIParticle>();
        private static List<GameObject> sHiddenInstances = new List<GameObject>();
        private static bool sHideAll = false;

        public string PrefabName = "";

        public InstanceTypeInFirstLoad mInstanceType = InstanceTypeInFirstLoad.CreateOnly;

        public GameObject mInstance = null;

        /// <summary>
        /// True while mInstance is lent by ParticlePoolManager.
        /// </summary>
        private bool mMatched = false;

        /// <summary>
        /// Set by any Handle call; Start then leaves the instance to the caller.
        /// </summary>
        private bool mHandled = false;

        private bool mDelayCreate = false;
        private Vector3 mDelayPosition;
        private Vector3 mDelayRotation;
        private Vector3 mDelayScale;

        void Start()
        {
            if (!mHandled && !string.IsNullOrEmpty(PrefabName)
                && mInstanceType != InstanceTypeInFirstLoad.DontInstance_just_Fix_Renderer_Sortingorder)
            {
                HandleCreate();
            }
        }

        void Update()
        {
            if (mDelayCreate)
            {
                DelayCreate();
            }
        }

        void OnDestroy()
        {
            sHolders.Remove(this);
        }

        /// <summary>
        /// Hides every instance that is showing, until ResumeAll; instances made meanwhile start hidden.
        /// </summary>
        public static void HideAll()
        {
            sHideAll = true;
            for (int i = 0; i < sHolders.Count; i++)
            {
                GameObject instance = sHolders[i].mInstance;
                if (null != instance && instance.activeSelf)
                {
                    Hide(instance);
                }
            }
        }

        /// <summary>
        /// Shows again what HideAll hid.
        /// </summary>
        public static void ResumeAll()
        {
            sHideAll = false;
            for (int i = 0; i < sHiddenInstances.Count; i++)
            {
                if (null != sHiddenInstances[i])
                {
                    sHiddenInstances[i].SetActive(true);
                }
            }
            sHiddenInstances.Clear();
        }

        private static void Hide(GameObject instance)
        {
            instance.SetActive(false);
            if (!sHiddenInstances.Contains(instance))
            {
                sHiddenInstances.Add(instance);
            }
        }

        /// <summary>
        /// Replaces the instance with a new one of the named prefab (PrefabName when name is null or
        /// empty) at this node's origin. mInstance stays null when the prefab cannot be loaded.
        /// </summary>
        public void HandleCreate(string name = null)
        {
            if (!string.IsNullOrEmpty(name))
            {
                PrefabName = name;
            }
            mHandled = true;
            mDelayCreate = false;
            Release();

            if (string.IsNullOrEmpty(PrefabName))
            {
                return;
            }
            GameObject prefab = null;
            if (mEditor)
            {
                prefab = Resources.Load(PrefabName) as GameObject;
            }
            else if (null != LoadTool)
            {
                prefab = LoadTool(PrefabName);
            }
            if (null == prefab)
            {
                Debug.LogError("NGUIParticle: no prefab " + PrefabName);
                return;
            }
            Attach((GameObject)Instantiate(prefab), true);
            mMatched = false;
        }

        /// <summary>
        /// Makes the named prefab with the given local position, rotation (Euler angles) and scale:
        /// at once when LoadTool already holds it, otherwise in the next Update this component gets.
        /// </summary>
        public void HandleDelayCreate(InstanceTypeInFirstLoad type, string name, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            mHandled = true;
            Release();
            mInstanceType = type;
            PrefabName = name;
            mDelayPosition = position;
            mDelayRotation = rotation;
            mDelayScale = scale;
            mDelayCreate = true;
            if (null != HasLoadedTool && HasLoadedTool(name))
            {
                DelayCreate();
            }
        }

        private void DelayCreate()
        {
            HandleCreate();
            if (null != mInstance)
            {
                mInstance.transform.localPosition = mDelayPosition;
                mInstance.transform.localRotation = Quaternion.Euler(mDelayRotation);
                mInstance.transform.localScale = mDelayScale;
            }
        }

        /// <summary>
        /// Takes an instance lent by ParticlePoolManager. With resetTransform it sits at this node's
        /// origin with unit scale; otherwise it keeps its own local position, rotation and scale.
        /// </summary>
        public void HandleMatche(GameObject instance, bool resetTransform = true)
        {
            mHandled = true;
            mDelayCreate = false;
            Release();
            if (null == instance)
            {
                return;
            }
            Attach(instance, resetTransform);
            mMatched = true;
        }

        /// <summary>
        /// Hands a lent instance back to ParticlePoolManager (or destroys one made here).
        /// </summary>
        public void UnHandleMatche()
        {
            Release();
        }

        /// <summary>
        /// Removes the instance and drops a pending delayed create.
        /// </summary>
        public void HandleDelete()
        {
            mHandled = true;
            mDelayCreate = false;
            Release();
        }

        private void Attach(GameObject instance, bool resetTransform)
        {
            mInstance = instance;
            instance.transform.SetParent(transform, false);
            if (resetTransform)
            {
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
                instance.transform.localScale = Vector3.one;
            }
            NGUITools.SetLayer(instance, gameObject.layer);
            if (sHideAll)
            {
                Hide(instance);
            }
            else
            {
                instance.SetActive(true);
            }
            if (!sHolders.Contains(this))
            {
                sHolders.Add(this);
            }
        }

        private void Release()
        {
            sHolders.Remove(this);
            if (null == mInstance)
            {
                mInstance = null;
                return;
            }
            sHiddenInstances.Remove(mInstance);
            if (mMatched)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mInstance);
            }
            else
            {
                // Taken off this node first, so a new instance is its only child at once.
                mInstance.transform.SetParent(null, false);
                Destroy(mInstance);
            }
            mInstance = null;
            mMatched = false;
        }
    }
}
