/*
 * Holds models under one prefab root that persists across scene loads and has its own camera. That
 * camera is on only while at least one model is registered and the manager is not hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class UIPostDrawManager : Singleton<UIPostDrawManager>
    {
        private GameObject mRoot;
        private Camera mCamera;
        private List<GameObject> mAllModel = new List<GameObject>();
        private bool mShow = true;

        /// <summary>
        /// The prefab's first child must carry a Camera; it starts disabled until a model is added.
        /// </summary>
        public UIPostDrawManager()
        {
            mRoot = GameObject.Instantiate(ResourceManager.LoadPrefab("PostDraw")) as GameObject;
            GameObject.DontDestroyOnLoad(mRoot);
            mCamera = mRoot.transform.GetChild(0).gameObject.GetComponent<Camera>();
            mCamera.enabled = false;
        }

        /// <summary>
        /// Parents obj under mRoot and sets its local transform; the camera turns on only when
        /// mShow is true.
        /// </summary>
        public void AddModel(GameObject obj, Vector3 pos, Quaternion rot, Vector3 scale)
        {
            mAllModel.Add(obj);
            if (!mCamera.enabled && mShow)
            {
                mCamera.enabled = true;
            }
            obj.transform.parent = mRoot.transform;
            obj.transform.localPosition = pos;
            obj.transform.localRotation = rot;
            obj.transform.localScale = scale;
        }

        /// <summary>
        /// Removes one occurrence, so an object added twice keeps the camera on until removed
        /// twice; the object stays parented under mRoot.
        /// </summary>
        public void RemoveModel(GameObject obj)
        {
            mAllModel.Remove(obj);
            // 隐藏
            if (mCamera.enabled && mAllModel.Count == 0)
            {
                mCamera.enabled = false;
            }
        }

        public void Hide()
        {
            mShow = false;
            mCamera.enabled = false;
        }

        public void Show()
        {
            mShow = true;
            // Re-enables the camera only if models are still registered.
            mCamera.enabled = mAllModel.Count > 0;
        }
    }
}
