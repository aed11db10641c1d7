using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ResourceControl
{
    /// <summary>
    /// 资源单元：一个加载出来的资源，和装它的资源包。
    /// A unit loaded from a bundle sits in ResourceManager's table under mPath and counts its users;
    /// when the count falls to zero it leaves the table and lets its bundle go. A unit loaded from
    /// Resources (mLoadFromUnityOriginal) is in no table and holds no bundle.
    /// </summary>
    public class ResourceUnit
    {
        public Object mAsset;
        public AssetBundle mAssetBundle;
        public string mPath;
        public ResourceType mResourceType;
        public AssetBundleFileExistLevel mAssetBundleFileExistType = AssetBundleFileExistLevel.Level1;
        public bool mLoadFromUnityOriginal = false;

        /// <summary>
        /// The units this one depends on, keyed by their main asset name.
        /// </summary>
        public Hashtable mNextLevelAssets = new Hashtable();

        /// <summary>
        /// Cleared when a dependency has already let its bundle go; ResourceManager then reattaches
        /// the dependencies' objects itself (PackageAsset).
        /// </summary>
        public bool mNextLevelAssetBundleExistAfterFirstLoad = true;

        /// <summary>
        /// The bundles that use this one directly. With mUseUpDirectDeps, this bundle may go once
        /// all of them are loaded.
        /// </summary>
        public List<string> mAllUpDirectDeps;
        public bool mUseUpDirectDeps = false;

        private int mReferenceCount = 0;

        public Object Asset
        {
            get { return mAsset; }
            set { mAsset = value; }
        }

        public ResourceType resourceType
        {
            get { return mResourceType; }
        }

        public Hashtable NextLevelAssets
        {
            get { return mNextLevelAssets; }
        }

        /// <summary>
        /// One user more. A user at a higher level (a global bundle) raises the unit to it.
        /// </summary>
        public void addReferenceCount(AssetBundleFileExistLevel level)
        {
            mReferenceCount++;
            if (level > mAssetBundleFileExistType)
            {
                mAssetBundleFileExistType = level;
            }
        }

        /// <summary>
        /// One user fewer. At zero the unit leaves ResourceManager's table and unloads its bundle;
        /// objects already taken from it stay until Resources.UnloadUnusedAssets.
        /// </summary>
        public void reduceReferenceCount()
        {
            mReferenceCount--;
            if (mReferenceCount > 0)
            {
                return;
            }
            mReferenceCount = 0;
            if (mLoadFromUnityOriginal)
            {
                return;
            }
            ResourceManager manager = ResourceManager.GetSingleton();
            if (null != mPath && null != manager && manager.mLoadedResourceUnit.ContainsKey(mPath))
            {
                manager.mLoadedResourceUnit.Remove(mPath);
            }
            if (null != mAssetBundle)
            {
                mAssetBundle.Unload(false);
                mAssetBundle = null;
            }
        }

        /// <summary>
        /// Called by ResourceManager.Update. True when the unit no longer needs watching: its bundle
        /// is gone already, or every bundle that uses it is loaded, so it is unloaded here.
        /// </summary>
        public bool DeleteAssetBundleByCheckUpDirectDeps()
        {
            if (null == mAssetBundle)
            {
                return true;
            }
            if (!mUseUpDirectDeps || null == mAllUpDirectDeps)
            {
                return false;
            }
            Hashtable loaded = ResourceManager.GetSingleton().mLoadedResourceUnit;
            for (int i = 0; i < mAllUpDirectDeps.Count; i++)
            {
                if (!loaded.ContainsKey(mAllUpDirectDeps[i]))
                {
                    return false;
                }
            }
            mAssetBundle.Unload(false);
            mAssetBundle = null;
            return true;
        }
    }
}
