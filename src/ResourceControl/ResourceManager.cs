/*
 * Loads game assets either from Unity's built-in Resources folder or from asset bundle files, and
 * records every bundle-loaded asset in one registry keyed by its resolved bundle path, so repeat
 * loads share one reference-counted ResourceUnit. A bundle load resolves the archive path and
 * loads the dependency tree depth-first into the new unit. It then extracts the main asset,
 * re-attaches dependency objects through PackageAsset where a dependency no longer holds its
 * bundle, and finally unloads bundles marked as disposable. Init must run on the singleton before
 * any load, because it creates the registry, the work lists and the cached Type objects that
 * PackageAsset and GetTypeByName compare against. Update periodically asks units that still hold a
 * bundle whether they can drop it, and the static prefab helpers add a name-keyed cache on top of
 * loadImmediate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.IO;

namespace ResourceControl
{
    /// <summary>
    /// Every static entry point reaches the instance through GetSingleton, so calling one before
    /// Awake has run dereferences a null instance.
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
        /// <summary>
        /// Set only by the first Awake that finds it empty; later instances never replace it.
        /// </summary>
        private static ResourceManager mInstance = null;
        public static ResourceManager GetSingleton() { return mInstance; }
        /// <summary>
        /// Static cache shared by the prefab helpers and untouched by UnInit. It is keyed by the
        /// exact string the caller passed, before any lowercasing, so "UI/Login" and "ui/login"
        /// become two entries that point at the same registry unit, and that unit gets two
        /// references.
        /// </summary>
        private static Dictionary<string, GameObject> mAllPrefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Created and filled in Init; supplies the per-path dependency lists and flags, and
        /// mAllPath_FileName, which maps a bundle path to the name of its main asset.
        /// </summary>
        public AssetExtraInfoManager mAssetExtraInfoManager;

        /// <summary>
        /// In the code the key is the path returned by ArchiveManager.getPath for a top-level load,
        /// or the dependency path from the extra-info table. Only loads that resolved to a bundle
        /// path are stored here; Resources-folder loads never are.
        /// </summary>
        internal Hashtable mLoadedResourceUnit;                     // 加载的资源单元 以文件名 为键

        /// <summary>
        /// Holds only units that still reference their bundle after loading; Update takes at most
        /// one unit out per scan.
        /// </summary>
        internal List<ResourceUnit> mRunTimeLoadedResourceUnitHelper;       // 其生命周期和程序周期一样，主要用于运行时运行资源释放计数为0的逻辑。
        /// <summary>
        /// Instance IDs registered through ConstructGameObjectFromPrefab; any left at UnInit are
        /// reported as unmatched.
        /// </summary>
        private List<int> mGameObjectInstanceID;
        /// <summary>
        /// Dependency units whose bundle may be dropped. The recursion fills this list, and
        /// bundle_loadImmediate drains it only after the whole tree has been loaded and packaged,
        /// so every bundle stays open while references are wired.
        /// </summary>
        private List<ResourceUnit> mNeedUnloadAssetBundle;
        /// <summary>
        /// Created first in Init and released by UnInit or clearAllAssetBundle.
        /// </summary>
        private AssetBundle mSystemAssetBundle;
        public bool mIOSFakeEnable = false;
        public bool mForceUpdateEnable = false;
        /// <summary>
        /// Counts Update calls between release scans.
        /// </summary>
        private int mFrameCount = 0;
        /// <summary>
        /// Init replaces these version values with fields 0 to 5 of the version text, in that
        /// order.
        /// </summary>
        public string mServerVersionURL = "";
        public string mServerAssetPackURL = "";
        public string mClientVersion = "NoBundle";
        public string mForceUpdateURL = "";

        /// <summary>
        /// Snapshot of registry paths taken by RegisterOriganAsset and compared against by
        /// CompareRegisterOriganAsset.
        /// </summary>
        private List<string> allOriganAsset = new List<string>();

        void Awake()
        {
            // The first instance survives scene loads; a copy arriving with a later scene destroys
            // its own GameObject, so the singleton is never swapped out.
            if (mInstance == null)
            {
                DontDestroyOnLoad(gameObject);
                mInstance = this;
            }
            else if (mInstance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Call once on the singleton before any load or unload. It creates the Hashtable and lists
        /// that the loading methods write into, so a load before Init fails on a null registry.
        /// </summary>
        public void Init()
        {
            // Created with false as the second argument, unlike the true passed for per-asset
            // bundles. It stays open until UnInit or clearAllAssetBundle.
            mSystemAssetBundle = ResourceCommon.CreateAssetBundle("client/systemasset/systemassetdeps.prefab", false);

            Singleton<TextFileManager>.GetSingleton().Init();

            mAssetExtraInfoManager = new AssetExtraInfoManager();
            // The tables filled here are read by every bundle load and by the dependency
            // recursion, so this must precede any loadImmediate call.
            mAssetExtraInfoManager.importAssetExtraInfo();
            ArchiveManager.GetSingleton().Init();

            // These collections are recreated, so calling Init a second time discards all
            // registered units without unloading their bundles.
            mLoadedResourceUnit = new Hashtable();
            mRunTimeLoadedResourceUnitHelper = new List<ResourceUnit>();
            mGameObjectInstanceID = new List<int>();
            mNeedUnloadAssetBundle = new List<ResourceUnit>();

            // The cached Type objects are compared by reference with Component.GetType() in
            // PackageAsset, so only the exact type matches: a subclass of MeshRenderer, for
            // example, is never paired with an entry.
            mAnimatorType = typeof(Animator);
            mMeshRendererType = typeof(MeshRenderer);
            mSkinnedMeshRendererType = typeof(SkinnedMeshRenderer);
            mParticleSystemRendererType = typeof(ParticleSystemRenderer);
            mTrailRendererType = typeof(TrailRenderer);
            mUIAtlasType = typeof(UIAtlas);
            mMeshFilterType = typeof(MeshFilter);
            mUITextureType = typeof(UITexture);
            mUISpriteType = typeof(UISprite);
            mEasyJoystickType = typeof(EasyJoystick);
            mUIPlaySound = typeof(UIPlaySound);
            mGameObjectType = typeof(GameObject);
            mComponentType = typeof(Component);
            mUnityTexture = typeof(Texture);
            mUnityTexture2D = typeof(Texture2D);
            mUnityTexture3D = typeof(Texture3D);
            mMaterial = typeof(Material);
            mShader = typeof(Shader);
            mAnimationClip = typeof(AnimationClip);
            mRuntimeAnimatorController = typeof(RuntimeAnimatorController);
            mAudioClip = typeof(AudioClip);

            string stringVersion = "";
            // A Version.bytes file in the persistent asset-bundle folder takes priority over the
            // built-in Resources asset named Version.
            if (!File.Exists(string.Format("{0}/{1}", PridaTec.PublicInfo.ClientABsPersistentDataPath, "Version.bytes")))
            {
                stringVersion = (Resources.Load("Version") as TextAsset).text;
            }
            else
            {
                FileStream fileStream = File.Open(string.Format("{0}/{1}", PridaTec.PublicInfo.ClientABsPersistentDataPath, "Version.bytes"), FileMode.Open, FileAccess.Read, FileShare.Read);
                // The file is read as a whole with Encoding.Default and both the reader and the
                // stream are closed before parsing.
                StreamReader fileReader = new StreamReader(fileStream, Encoding.Default);
                stringVersion = fileReader.ReadToEnd();
                fileReader.Close();
                fileStream.Close();
            }
            // The version text is one '|'-separated record: version URL, asset pack URL, client
            // version, two 0/1 flags and the force-update URL. For "v|p|1.2|0|1|f", mClientVersion
            // is "1.2", mIOSFakeEnable is false and mForceUpdateEnable is true. With fewer than
            // six fields, the array access throws IndexOutOfRangeException. A non-numeric flag
            // makes Convert.ToInt32 throw FormatException. Nothing is trimmed, so a trailing
            // newline stays in mForceUpdateURL.
            string[] stringVersion2 = stringVersion.Split('|');
            mServerVersionURL = stringVersion2[0];
            mServerAssetPackURL = stringVersion2[1];
            mClientVersion = stringVersion2[2];
            mIOSFakeEnable = 1 == Convert.ToInt32(stringVersion2[3]);
            mForceUpdateEnable = 1 == Convert.ToInt32(stringVersion2[4]);
            mForceUpdateURL = stringVersion2[5];
        }

        /// <summary>
        /// Unload(true) also destroys any objects already taken from the system bundle. The two
        /// checks after it only log an unbalanced load count or an unbalanced instantiation count;
        /// nothing is cleared or released.
        /// </summary>
        public void UnInit()
        {
            mSystemAssetBundle.Unload(true);

            if (mLoadedResourceUnit.Count > 0)
            {
                Debug.LogError("load and unLoad not match in ResourceManager!!!");
            }

            if (mGameObjectInstanceID.Count > 0)
            {
                Debug.LogError("construct and destruct not match in Object Instantiate");
            }
        }

        public void Update()
        {
            // The counter starts at 0, so calls 1 to 30 only increment it and call 31 pushes it
            // past 30 and runs a scan; the scan therefore runs on every 31st call.
            if (++mFrameCount > 30)
            {
                // The scan stops at the first unit whose DeleteAssetBundleByCheckUpDirectDeps
                // returns true and removes only that unit, so at most one unit leaves the list per
                // scan. The break also keeps RemoveAt from shifting the elements still ahead in
                // the loop.
                for (int i = 0; i < mRunTimeLoadedResourceUnitHelper.Count; i++)
                {
                    if (mRunTimeLoadedResourceUnitHelper[i].DeleteAssetBundleByCheckUpDirectDeps())
                    {
                        mRunTimeLoadedResourceUnitHelper.RemoveAt(i); break;
                    }
                }
                mFrameCount = 0;
            }
        }

        /// <summary>
        /// 卸载全局资源包的时候将这个方法调用
        /// </summary>
        /// <param name="assetBundleFileExistType"></param>
        public void UnloadAssetBundleFile(AssetBundleFileExistLevel assetBundleFileExistType)
        {
            // Unload(false) frees the bundle file but keeps the objects already extracted from it.
            // The units stay registered and keep their assets. Nulling the field makes
            // PackageAsset treat the unit as bundle-less from then on.
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                ResourceUnit resourceUnit = pair.Value as ResourceUnit;
                // Units are selected by comparing the enum's underlying values: every unit whose
                // level is at or below the given level loses its bundle.
                if (null != resourceUnit.mAssetBundle && resourceUnit.mAssetBundleFileExistType <= assetBundleFileExistType)
                {
                    resourceUnit.mAssetBundle.Unload(false);
                    resourceUnit.mAssetBundle = null;
                }
            }
        }

        public void ConstructGameObjectFromPrefab(int instanceID, string resourceUnitKey, string Path_Key)
        {
            // Both checks only log. A duplicate ID is still added a second time, and if the key is
            // missing the Hashtable indexer yields null, so addReferenceCount throws
            // NullReferenceException.
            if (mGameObjectInstanceID.Contains(instanceID))
            {
                Debug.LogError("GameObject : " + Path_Key + "已经在记录的节点列表中了");
            }

            if (!mLoadedResourceUnit.ContainsKey(resourceUnitKey))
            {
                Debug.LogError("GameObject : " + Path_Key + "不在ResourceUnit列表中");
            }

            mGameObjectInstanceID.Add(instanceID);
            ResourceUnit resourceUnit = mLoadedResourceUnit[resourceUnitKey] as ResourceUnit;
            // The reference is added at the unit's own stored level, not at a level supplied by
            // the caller.
            resourceUnit.addReferenceCount(resourceUnit.mAssetBundleFileExistType);
        }

        public void DestructGameObjectFromPrefab(int instanceID, string resourceUnitKey, string Path_Key)
        {
            // This mirrors ConstructGameObjectFromPrefab: the checks only log, and the count is
            // reduced before the ID is removed. List.Remove drops only the first matching ID, so a
            // doubly registered ID leaves one copy behind.
            if (!mGameObjectInstanceID.Contains(instanceID))
            {
                Debug.LogError("GameObject : " + Path_Key + "在节点列表中找不到");
            }

            if (!mLoadedResourceUnit.ContainsKey(resourceUnitKey))
            {
                Debug.LogError("GameObject : " + Path_Key + "不在ResourceUnit列表中");
            }
            (mLoadedResourceUnit[resourceUnitKey] as ResourceUnit).reduceReferenceCount();
            mGameObjectInstanceID.Remove(instanceID);
        }

        /// <summary>
        /// 当加载失败的时候使用后方资源顶替
        /// </summary>
        private static UnityEngine.Object LoadBackResource(string fileName, Type type)
        {
            // Only the three texture types get the built-in BackTexture, loaded as Texture2D, and
            // only AudioClip gets BackAudio; every other type falls through to null.
            if (typeof(Texture) == type || typeof(Texture2D) == type || typeof(Texture3D) == type)
            {
                return Resources.Load("BackTexture", typeof(Texture2D));
            }
            else if (typeof(AudioClip) == type)
            {
                return Resources.Load("BackAudio", typeof(AudioClip));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only answers whether a load could succeed. If the archive resolves a bundle path, it
        /// returns true without touching the file; otherwise it really calls Resources.Load with
        /// the original-case name and drops the result.
        /// </summary>
        public bool CanLoad(string fileName, Type type, ResourceType resourceType, string archiveName = "Resources", AssetBundleFileExistLevel assetBundleFileExistType = AssetBundleFileExistLevel.Level1)
        {
            string oldFileName = fileName;
            // The lowercased name is used only for the archive lookup; the Resources fallback uses
            // the caller's original casing.
            fileName = fileName.ToLower();
            string pathHelper = ArchiveManager.GetSingleton().getPath(archiveName, fileName, type);

            if (null == pathHelper || "" == pathHelper)
            {
                UnityEngine.Object oo = Resources.Load(oldFileName, type);
                if (null != oo)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public static ResourceUnit loadImmediate(string fileName, Type type, ResourceType resourceType, string archiveName = "Resources", AssetBundleFileExistLevel assetBundleFileExistType = AssetBundleFileExistLevel.Level1)
        {
            // Each call that resolves to a bundle path adds one reference, which must be released
            // by unLoadImmediate with the same name, type and archive.
            return _loadImmediate(fileName, type, resourceType, archiveName, assetBundleFileExistType);
        }

        public static ResourceUnit loadImmediateCareLocal(string fileName, Type type, ResourceType resourceType, string archiveName = "Resources", AssetBundleFileExistLevel assetBundleFileExistType = AssetBundleFileExistLevel.Level1)
        {
            // For example, "ui/login" becomes "SimplifiedChinese/ui/login" here, and then
            // "simplifiedchinese/ui/login" once bundle_loadImmediate lowercases it.
            fileName = string.Format("{0}/{1}", NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese.ToString(), fileName);
            return _loadImmediate(fileName, type, resourceType, archiveName, assetBundleFileExistType);
        }

        private static ResourceUnit _loadImmediate(string fileName, Type type, ResourceType resourceType, string archiveName, AssetBundleFileExistLevel assetBundleFileExistType)
        {
            return GetSingleton().bundle_loadImmediate(fileName, type, resourceType, archiveName, assetBundleFileExistType);
        }

        /// <summary>
        /// 有编辑器模式和资源包模式之分，看你导的表：ArchiveManager表中是否有数据
        /// 可以测试资源包模式和编辑器模式
        /// 从文件系统加载（加载之前）调用ArchiveManager的initBundleFileSystem，使之完成实例化，并使对应的包名对应一个文件目录
        /// 之后可以在脚本中load一个Archive(即一个目录)
        /// </summary>
        /// <param name="fileName">   加载的资源文件名</param>
        /// <param name="type"></param>
        /// <param name="resourceType">    资源的类型</param>
        /// <param name="archiveName">       目录名字，保证唯一性</param>
        /// <param name="assetBundleFileExistType"></param>
        /// <returns></returns>
        private ResourceUnit bundle_loadImmediate(string fileName, Type type, ResourceType resourceType, string archiveName = "Resources", AssetBundleFileExistLevel assetBundleFileExistType = AssetBundleFileExistLevel.Level1)
        {
            // The original casing is kept for the Resources fallback; only the archive lookup and
            // the registry key use the lowercased name.
            string oldFileName = fileName;
            fileName = fileName.ToLower();
            string pathHelper = ArchiveManager.GetSingleton().getPath(archiveName, fileName, type);

            // An empty path means Resources mode. Every call builds a fresh unit that is never
            // registered or reference-counted and is flagged mLoadFromUnityOriginal. A missing
            // object is replaced by LoadBackResource, which can still give null for types other
            // than textures and audio.
            if (null == pathHelper || "" == pathHelper)
            {
                UnityEngine.Object oo = Resources.Load(oldFileName, type);
                if (null == oo)
                {
                    oo = LoadBackResource(oldFileName, type);
                }
                ResourceUnit ruHelper = new ResourceUnit();
                ruHelper.mAsset = oo;
                ruHelper.mResourceType = resourceType;
                ruHelper.mAssetBundleFileExistType = assetBundleFileExistType;
                ruHelper.mLoadFromUnityOriginal = true;
                return ruHelper;
            }

            // Cache hit: one more reference is added at the unit's stored level, and neither the
            // dependencies nor the requested level are looked at again.
            if (mLoadedResourceUnit.ContainsKey(pathHelper))
            {
                ResourceUnit ruHelper = mLoadedResourceUnit[pathHelper] as ResourceUnit;
                ruHelper.addReferenceCount(ruHelper.mAssetBundleFileExistType);
                return mLoadedResourceUnit[pathHelper] as ResourceUnit;
            }

            AssetExtraInfo uai = mAssetExtraInfoManager.getAssetExtraInfo(pathHelper);

            // The unit is created before its dependencies are loaded, so the recursion can attach
            // them to its mNextLevelAssets and clear its packaging flag.
            ResourceUnit resourceUnit = new ResourceUnit();

            if (uai.mAllDps.Count != 0)
            {
                // Dependency bundles are opened before the main bundle, so Unity can resolve the
                // main asset's cross-bundle references when LoadAsset runs.
                loadDependenceAssetImmediate(uai.mAllDps, ResourceType.ASSET, assetBundleFileExistType, resourceUnit);
            }

            AssetBundle ab = ResourceCommon.CreateAssetBundle(pathHelper, true);

            // This only logs; execution continues, and the later ab.LoadAsset call then throws
            // NullReferenceException.
            if (null == ab)
            {
                Debug.LogError("CreateFromFile 失败 输入的资源为: " + pathHelper);
            }

            String mainAssetName = mAssetExtraInfoManager.mAllPath_FileName[pathHelper] as string;

            // UIAtlas is a component, so the atlas is loaded as its GameObject and that GameObject
            // becomes mAsset. This matches PackageAsset, which reads atlases through
            // GetComponent<UIAtlas>.
            if (type == typeof(UIAtlas))
            {
                type = typeof(GameObject);
            }

            UnityEngine.Object asset = ab.LoadAsset(mainAssetName, type);

            // The stored level is the larger of the requested level and the asset's special level,
            // so a request below the special level is raised to it.
            AssetBundleFileExistLevel realAssetBundleFileExistType = assetBundleFileExistType;
            if (uai.mSpecialAssetBundleFileExistLevel > realAssetBundleFileExistType)
            {
                realAssetBundleFileExistType = uai.mSpecialAssetBundleFileExistLevel;
            }

            // When the bundle is disposable, the unit never references it; the local ab is still
            // used further down and is unloaded only after the asset has been extracted and
            // packaged.
            resourceUnit.mAssetBundle = uai.mCanDeleteAssetBundle ? null : ab;
            resourceUnit.mAsset = asset;
            resourceUnit.mPath = pathHelper;
            resourceUnit.mResourceType = resourceType;
            resourceUnit.mAssetBundleFileExistType = realAssetBundleFileExistType;
            resourceUnit.mAllUpDirectDeps = uai.mAllUpDirectDeps;
            resourceUnit.mUseUpDirectDeps = uai.mUseUpDirectDeps;

            // PackageAsset runs only when the flag is false. The recursion clears it when a
            // dependency that was already loaded no longer holds its bundle; fresh dependencies
            // always keep their bundle at this point, because a null bundle was skipped.
            if (!resourceUnit.mNextLevelAssetBundleExistAfterFirstLoad)
            {
                PackageAsset(resourceUnit, uai, resourceType);
            }

            // The first reference is counted before the unit is published in the registry, so a
            // load that throws earlier leaves nothing registered for this path.
            resourceUnit.addReferenceCount(resourceUnit.mAssetBundleFileExistType);
            mLoadedResourceUnit.Add(pathHelper, resourceUnit);

            if (null != resourceUnit.mAssetBundle)
            { //不能删除包的类型都放在这里
                mRunTimeLoadedResourceUnitHelper.Add(resourceUnit);
            }

            // The monitor component is added to the prefab asset itself, so every
            // GameObject.Instantiate copy carries it. It stores the same registry key that
            // ConstructGameObjectFromPrefab and DestructGameObjectFromPrefab look up. If the asset
            // is not a GameObject, the error is logged and then AddComponent on null throws.
            if (ResourceType.PREFAB == resourceUnit.resourceType)
            {
                GameObject prefab = asset as GameObject;
                if (null == prefab)
                {
                    Debug.LogError("资源 : " + pathHelper + " 加载成功了,但它不是预制件类型,你却输入了预制件类型哦.");
                }
                ResourceUnitMonitor resourceUnitMonitor = prefab.AddComponent<ResourceUnitMonitor>();
                resourceUnitMonitor.mResourceUnitKey = pathHelper;
            }

            if (uai.mCanDeleteAssetBundle)
            {
                // Unload(false) after extraction keeps the loaded asset alive while releasing the
                // bundle file.
                ab.Unload(false);
            }

            // This list is shared by the whole recursion and emptied only here. A cache hit or a
            // Resources load returns earlier and leaves it untouched, so it drains on the next
            // load that reaches this point.
            for (int i = 0; i < mNeedUnloadAssetBundle.Count; i++)
            {
                mNeedUnloadAssetBundle[i].mAssetBundle.Unload(false);
                mNeedUnloadAssetBundle[i].mAssetBundle = null;
            }
            mNeedUnloadAssetBundle.Clear();

            return resourceUnit;
        }

        public static void unLoadImmediate(string fileName, Type type, string archiveName = "Resources")
        {
            // Releases one reference taken by loadImmediate; the name must resolve to the same
            // registry path the load used.
            GetSingleton().bundle_unLoadImmediate(fileName, type, archiveName);
        }

        public static void unLoadImmediateCareLocal(string fileName, Type type, string archiveName = "Resources")
        {
            // The prefix here is always SimplifiedChinese, matching loadImmediateCareLocal.
            fileName = string.Format("{0}/{1}", NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese.ToString(), fileName);
            GetSingleton().bundle_unLoadImmediate(fileName, type, archiveName);
        }

        private void bundle_unLoadImmediate(string fileName, Type type, string archiveName = "Resources")
        {
            // The same lowercasing and archive lookup as the load give the same key. A path that
            // is not registered, such as one from a Resources-mode load, is silently ignored. This
            // method itself only reduces the count and unloads nothing.
            fileName = fileName.ToLower();
            string pathHelper = ArchiveManager.GetSingleton().getPath(archiveName, fileName, type);

            if (mLoadedResourceUnit.ContainsKey(pathHelper))
            {
                (mLoadedResourceUnit[pathHelper] as ResourceUnit).reduceReferenceCount();
            }

        }

        /// <summary>
        /// 加载 对象之间child和child之间mother不需要相等，依赖不相等只需要要求这两个child依赖链存在mother和child之间的依赖关系链即可
        /// </summary>
        /// <param name="dependences"></param>
        private void loadDependenceAssetImmediate(Dictionary<string, string> dependences, ResourceType type, AssetBundleFileExistLevel assetBundleFileExistType, ResourceUnit parentResourceUnit)
        {
            // Each entry maps a dependency bundle path to the name of the type to load it as.
            // Children are fully loaded, packaged and registered before their parent's bundle is
            // opened.
            foreach (KeyValuePair<string, string> pair in dependences)
            {
                string path = pair.Key;
                string dpType = pair.Value;

                // Already-loaded dependency: it is linked into the parent under its main asset
                // name, but no reference is added and its own dependencies are not visited again.
                // A dependency shared by two branches is therefore loaded only once.
                if (mLoadedResourceUnit.ContainsKey(path))
                {
                    ResourceUnit resourceUnitHelper = mLoadedResourceUnit[path] as ResourceUnit;
                    parentResourceUnit.mNextLevelAssets.Add((mAssetExtraInfoManager.mAllPath_FileName[path] as string), resourceUnitHelper);

                    // A linked dependency without a bundle cannot supply its objects through the
                    // bundle, so the parent is marked for PackageAsset.
                    if (null == resourceUnitHelper.mAssetBundle)
                    {
                        parentResourceUnit.mNextLevelAssetBundleExistAfterFirstLoad = false;
                    }
                }
                else
                {
                    AssetExtraInfo depUai = mAssetExtraInfoManager.getAssetExtraInfo(path);

                    ResourceUnit resourceUnit = new ResourceUnit();
                    // The recursion runs before this dependency's own bundle is created, giving a
                    // depth-first order in which grandchildren are registered first.
                    loadDependenceAssetImmediate(depUai.mAllDps, type, assetBundleFileExistType, resourceUnit);

                    AssetBundle ab = ResourceCommon.CreateAssetBundle(path, true);

                    // A failed bundle is neither registered nor linked into the parent, while the
                    // children it already loaded remain registered.
                    if (null == ab)
                    {
                        Debug.LogError("递归依赖 CreateFromFile 失败 输入的资源为: " + path);
                        continue;
                    }

                    String mainAssetName = mAssetExtraInfoManager.mAllPath_FileName[path] as string;

                    // ResourceCommon.GetType converts the stored type name into the Type passed to
                    // LoadAsset.
                    Type dpResourcesType = ResourceCommon.GetType(dpType);

                    UnityEngine.Object asset = null;

                    // When mNeedLoadObject is false, only the bundle is opened and the unit's
                    // asset stays null; the open bundle alone then serves Unity's dependency
                    // resolution.
                    if (depUai.mNeedLoadObject)
                    {
                        asset = ab.LoadAsset(mainAssetName, dpResourcesType);
                    }

                    // The same max rule as the top-level load: the dependency's special level
                    // raises the requested level.
                    AssetBundleFileExistLevel realAssetBundleFileExistType = assetBundleFileExistType;
                    if (depUai.mSpecialAssetBundleFileExistLevel > realAssetBundleFileExistType)
                    {
                        realAssetBundleFileExistType = depUai.mSpecialAssetBundleFileExistLevel;
                    }

                    resourceUnit.mAssetBundle = ab;
                    resourceUnit.mAsset = asset;
                    resourceUnit.mPath = path;
                    resourceUnit.mResourceType = type;
                    resourceUnit.mAssetBundleFileExistType = realAssetBundleFileExistType;
                    resourceUnit.mAllUpDirectDeps = depUai.mAllUpDirectDeps;
                    resourceUnit.mUseUpDirectDeps = depUai.mUseUpDirectDeps;

                    parentResourceUnit.mNextLevelAssets.Add((mAssetExtraInfoManager.mAllPath_FileName[path] as string), resourceUnit);

                    if (null == resourceUnit.mAssetBundle)
                    {
                        parentResourceUnit.mNextLevelAssetBundleExistAfterFirstLoad = false;
                    }

                    // The dependency is packaged with its own children before control returns to
                    // the parent's loop.
                    if (!resourceUnit.mNextLevelAssetBundleExistAfterFirstLoad)
                    {
                        PackageAsset(resourceUnit, depUai, type);
                    }

                    // After packaging, the unit drops its reference to the main asset and keeps
                    // only its bundle and its children.
                    if (depUai.mNeedDontHold)
                    {
                        resourceUnit.Asset = null;
                    }

                    // Disposable bundles are deferred to the end of the top-level load; the others
                    // join the runtime list scanned by Update.
                    if (depUai.mCanDeleteAssetBundle)
                    {
                        mNeedUnloadAssetBundle.Add(resourceUnit);
                    }
                    else
                    {
                        mRunTimeLoadedResourceUnitHelper.Add(resourceUnit);
                    }

                    // Registered under the dependency path, so any later top-level or dependency
                    // load takes the cached branch.
                    mLoadedResourceUnit.Add(path, resourceUnit);
                }
            }
        }

        /// <summary>
        /// These Type fields are null until Init runs, so GetTypeByName and PackageAsset must not
        /// be called earlier.
        /// </summary>
        internal Type mAnimatorType;
        internal Type mMeshRendererType;
        internal Type mSkinnedMeshRendererType;

        internal Type mParticleSystemRendererType;
        internal Type mTrailRendererType;

        internal Type mUIAtlasType;
        internal Type mMeshFilterType;
        internal Type mUITextureType;
        internal Type mUISpriteType;

        internal Type mEasyJoystickType;

        internal Type mUIPlaySound;

        internal Type mGameObjectType;
        internal Type mComponentType;
        internal Type mUnityTexture;
        internal Type mUnityTexture2D;
        internal Type mUnityTexture3D;
        internal Type mMaterial;
        internal Type mShader;
        internal Type mAnimationClip;
        internal Type mRuntimeAnimatorController;
        internal Type mAudioClip;

        /// <summary>
        /// Matches the namespace-qualified name that Type.ToString() returns, for example
        /// "UnityEngine.Material" for Material. The first equal name wins; an unknown name logs a
        /// warning and returns null.
        /// </summary>
        public Type GetTypeByName(string name)
        {
            if (mAnimatorType.ToString() == name)
            {
                return mAnimatorType;
            }
            else if (mMeshRendererType.ToString() == name)
            {
                return mMeshRendererType;
            }
            else if (mSkinnedMeshRendererType.ToString() == name)
            {
                return mSkinnedMeshRendererType;
            }
            else if (mParticleSystemRendererType.ToString() == name)
            {
                return mParticleSystemRendererType;
            }
            else if (mTrailRendererType.ToString() == name)
            {
                return mTrailRendererType;
            }
            else if (mUIAtlasType.ToString() == name)
            {
                return mUIAtlasType;
            }
            else if (mMeshFilterType.ToString() == name)
            {
                return mMeshFilterType;
            }
            else if (mUITextureType.ToString() == name)
            {
                return mUITextureType;
            }
            else if (mUISpriteType.ToString() == name)
            {
                return mUISpriteType;
            }
            else if (mEasyJoystickType.ToString() == name)
            {
                return mEasyJoystickType;
            }
            else if (mUIPlaySound.ToString() == name)
            {
                return mUIPlaySound;
            }
            else if (mGameObjectType.ToString() == name)
            {
                return mGameObjectType;
            }
            else if (mComponentType.ToString() == name)
            {
                return mComponentType;
            }
            else if (mUnityTexture.ToString() == name)
            {
                return mUnityTexture;
            }
            else if (mUnityTexture2D.ToString() == name)
            {
                return mUnityTexture2D;
            }
            else if (mUnityTexture3D.ToString() == name)
            {
                return mUnityTexture3D;
            }
            else if (mMaterial.ToString() == name)
            {
                return mMaterial;
            }
            else if (mShader.ToString() == name)
            {
                return mShader;
            }
            else if (mAnimationClip.ToString() == name)
            {
                return mAnimationClip;
            }
            else if (mRuntimeAnimatorController.ToString() == name)
            {
                return mRuntimeAnimatorController;
            }else if (mAudioClip.ToString() == name)
            {
                return mAudioClip;
            }
            else
            {
                Debug.LogWarning(string.Format("类型{0} 找不到哟", name));
                return null;
            }
        }
        /// <summary>
        /// 资源组装
        /// </summary>
        public void PackageAsset(ResourceUnit resourceUnit, AssetExtraInfo assetExtrainfo, ResourceType type)
        {
            // Re-attaches objects that live in dependency units to the given asset, and only when
            // mNeedPackage is set. Each assignment happens only if the dependency unit's bundle
            // field is null; otherwise the reference is left as the bundle load resolved it.
            if (assetExtrainfo.mNeedPackage)
            {
                // In the ASSET branch, the asset is treated as a Material for shader and texture
                // packaging, but as a GameObject for material packaging.
                if (ResourceType.ASSET == type)
                {
                    if (assetExtrainfo.mPackageShader)
                    {
                        // mAllPackageShaderInfo is a single key into NextLevelAssets; the shader
                        // found there replaces the material's shader.
                        ResourceUnit ru = resourceUnit.NextLevelAssets[assetExtrainfo.mAllPackageShaderInfo] as ResourceUnit;
                        if (null == ru.mAssetBundle)
                        {
                            (resourceUnit.Asset as Material).shader = ru.Asset as Shader;
                        }
                    }

                    if (assetExtrainfo.mPackageMaterialTexture)
                    {
                        // Each entry pairs a material property name with the key of the texture to
                        // set on it.
                        for (int i = 0; i < assetExtrainfo.mAllPackageMaterialTextureInfo.Count; i++)
                        {
                            AssetExtraInfo.PackageMaterialTexture packageMaterialTexture = assetExtrainfo.mAllPackageMaterialTextureInfo[i];
                            ResourceUnit ru = resourceUnit.NextLevelAssets[packageMaterialTexture.mTextureName] as ResourceUnit;
                            if (null == ru.mAssetBundle)
                            {
                                (resourceUnit.Asset as Material).SetTexture(packageMaterialTexture.mProperityName, ru.Asset as Texture);
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageMaterial)
                    {
                        // Components are paired with entries by position. With entries
                        // ["matA","nil","matB"] and three MeshRenderers in GetComponentsInChildren
                        // order, the first renderer gets matA, the second is left alone, the third
                        // gets matB, and then the loop stops.
                        Component[] mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            if (mMeshRendererType == cType || mSkinnedMeshRendererType == cType)
                            {
                                string materialName = assetExtrainfo.mAllPackageMaterialInfo[index];
                                // "nil" marks a slot to skip, but the index still advances so the
                                // following components stay aligned with their entries.
                                if ("nil" != materialName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[materialName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        mComponents[i].GetComponent<Renderer>().sharedMaterial = mru.Asset as Material;
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageMaterialInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (ResourceType.PREFAB == type)
                {
                    // In the PREFAB branch the component list is fetched lazily once, inactive
                    // children included, and shared by every section below.
                    Component[] mComponents = null;

                    if (assetExtrainfo.mPackageAnimatorController)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // Only the exact Animator type consumes an entry from the
                            // animator-controller list.
                            if (mAnimatorType == cType)
                            {
                                string animationControllerName = assetExtrainfo.mAllPackageAnimatorControllerInfo[index];
                                if ("nil" != animationControllerName)
                                {
                                    ResourceUnit acru = resourceUnit.NextLevelAssets[animationControllerName] as ResourceUnit;
                                    if (null == acru.mAssetBundle)
                                    {
                                        (mComponents[i] as Animator).runtimeAnimatorController = acru.Asset as RuntimeAnimatorController;
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageAnimatorControllerInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageMaterial)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // One material list serves four renderer types and UIAtlas in a single
                            // sequence. For example, a MeshRenderer, a UIAtlas and a TrailRenderer
                            // take entries 0, 1 and 2 in component order, with the atlas getting
                            // its spriteMaterial from entry 1.
                            if (mMeshRendererType == cType || mSkinnedMeshRendererType == cType || mParticleSystemRendererType == cType || mTrailRendererType == cType)
                            {
                                string materialName = assetExtrainfo.mAllPackageMaterialInfo[index];
                                if ("nil" != materialName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[materialName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        mComponents[i].GetComponent<Renderer>().sharedMaterial = mru.Asset as Material;
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageMaterialInfo.Count)
                                {
                                    break;
                                }
                            }
                            else if (mUIAtlasType == cType)
                            {
                                string materialName = assetExtrainfo.mAllPackageMaterialInfo[index];
                                if ("nil" != materialName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[materialName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        mComponents[i].GetComponent<UIAtlas>().spriteMaterial = mru.Asset as Material;
                                    }

                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageMaterialInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageMesh)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // A ParticleSystemRenderer consumes a mesh entry only in Mesh render
                            // mode, so a billboard particle does not shift the pairing.
                            if (mMeshFilterType == cType
                                || mSkinnedMeshRendererType == cType
                                || (mParticleSystemRendererType == cType && ParticleSystemRenderMode.Mesh == (mComponents[i] as ParticleSystemRenderer).renderMode))
                            {
                                AssetExtraInfo.PackageMesh packageMesh = assetExtrainfo.mAllPackageMeshInfo[index];
                                if ("nil" != packageMesh.mFBXPath)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[packageMesh.mFBXPath] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        // mLocalIndex indexes the source model's own
                                        // GetComponentsInChildren list. The mesh is taken from a
                                        // MeshFilter or a SkinnedMeshRenderer at that index; any
                                        // other component type there leaves the target unchanged.
                                        Component[] compon = (mru.Asset as GameObject).GetComponentsInChildren<Component>(true);
                                        if (mMeshFilterType == cType)
                                        {
                                            if (mMeshFilterType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as MeshFilter).sharedMesh = (compon[packageMesh.mLocalIndex] as MeshFilter).sharedMesh;
                                            }
                                            else if (mSkinnedMeshRendererType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as MeshFilter).sharedMesh = (compon[packageMesh.mLocalIndex] as SkinnedMeshRenderer).sharedMesh;
                                            }
                                        }
                                        else if (mSkinnedMeshRendererType == cType)
                                        {
                                            if (mMeshFilterType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as SkinnedMeshRenderer).sharedMesh = (compon[packageMesh.mLocalIndex] as MeshFilter).sharedMesh;
                                            }
                                            else if (mSkinnedMeshRendererType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as SkinnedMeshRenderer).sharedMesh = (compon[packageMesh.mLocalIndex] as SkinnedMeshRenderer).sharedMesh;
                                            }
                                        }
                                        else if (mParticleSystemRendererType == cType)
                                        {
                                            if (mMeshFilterType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as ParticleSystemRenderer).mesh = (compon[packageMesh.mLocalIndex] as MeshFilter).sharedMesh;
                                            }
                                            else if (mSkinnedMeshRendererType == compon[packageMesh.mLocalIndex].GetType())
                                            {
                                                (mComponents[i] as ParticleSystemRenderer).mesh = (compon[packageMesh.mLocalIndex] as SkinnedMeshRenderer).sharedMesh;
                                            }
                                        }
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageMeshInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageUITexture)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // Each UITexture in order takes the next texture entry as its
                            // mainTexture.
                            if (mUITextureType == cType)
                            {
                                string packageUITextureName = assetExtrainfo.mAllPackageUITextureInfo[index];
                                if ("nil" != packageUITextureName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[packageUITextureName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        (mComponents[i] as UITexture).mainTexture = mru.Asset as Texture;
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageUITextureInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageUIAtlas)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // The atlas dependency is stored as a GameObject, matching the
                            // UIAtlas-to-GameObject swap in bundle_loadImmediate, so the UIAtlas
                            // component is read from it.
                            if (mUISpriteType == cType)
                            {
                                string packageUIAtlasName = assetExtrainfo.mAllPackageUIAtlasInfo[index];
                                if ("nil" != packageUIAtlasName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[packageUIAtlasName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        (mComponents[i] as UISprite).atlas = (mru.Asset as GameObject).GetComponent<UIAtlas>();
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageUIAtlasInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageEasyJoystickAreaTexture)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // The joystick area texture is a single entry, so only the first
                            // EasyJoystick found is considered; "nil" skips it.
                            if (mEasyJoystickType == cType)
                            {
                                if ("nil" == assetExtrainfo.mAllPackageEasyJoystickAreaTextureInfo)
                                {
                                    break;
                                }

                                ResourceUnit mru = resourceUnit.NextLevelAssets[assetExtrainfo.mAllPackageEasyJoystickAreaTextureInfo] as ResourceUnit;
                                if (null == mru.mAssetBundle)
                                {
                                    (mComponents[i] as EasyJoystick).areaTexture = mru.Asset as Texture;
                                }
                                break;
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageEasyJoystickTouchTexture)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // The touch texture follows the same single-entry, first-joystick rule
                            // as the area texture.
                            if (mEasyJoystickType == cType)
                            {
                                if ("nil" == assetExtrainfo.mAllPackageEasyJoystickTouchTextureInfo)
                                {
                                    break;
                                }
                                ResourceUnit mru = resourceUnit.NextLevelAssets[assetExtrainfo.mAllPackageEasyJoystickTouchTextureInfo] as ResourceUnit;
                                if (null == mru.mAssetBundle)
                                {
                                    (mComponents[i] as EasyJoystick).touchTexture = mru.Asset as Texture;
                                }
                                break;
                            }
                        }
                    }

                    if (assetExtrainfo.mPackageSound)
                    {
                        if (mComponents == null) mComponents = (resourceUnit.Asset as GameObject).GetComponentsInChildren<Component>(true);
                        int index = 0;
                        for (int i = 0; i < mComponents.Length; i++)
                        {
                            Type cType = mComponents[i].GetType();
                            // Each UIPlaySound in order takes the next audio entry.
                            if (mUIPlaySound == cType)
                            {
                                string soundName = assetExtrainfo.mAllPackageSoundInfo[index];
                                if ("nil" != soundName)
                                {
                                    ResourceUnit mru = resourceUnit.NextLevelAssets[soundName] as ResourceUnit;
                                    if (null == mru.mAssetBundle)
                                    {
                                        (mComponents[i]as UIPlaySound).audioClip = mru.Asset as AudioClip;
                                    }
                                }
                                index++;
                                if (index == assetExtrainfo.mAllPackageSoundInfo.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void clearAllAssetBundle()
        {
            // Every bundle is released with Unload(false), so registered units keep their
            // extracted assets and stay in the registry with a null bundle.
            if (null != mSystemAssetBundle)
            {
                mSystemAssetBundle.Unload(false);
                mSystemAssetBundle = null;
            }
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                if ((pair.Value as ResourceUnit).mAssetBundle != null)
                {
                    (pair.Value as ResourceUnit).mAssetBundle.Unload(false);
                    (pair.Value as ResourceUnit).mAssetBundle = null;
                }
            }
            // Unity's unload of unused assets is started and a managed collection is then forced,
            // so objects no longer referenced from bundles or scenes can be freed.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        public static string GetGameTextPath(string filenamePath)
        {
            // All three path helpers join a base folder and the given relative path with a '/'
            // separator.
            return string.Format("{0}/{1}", ResourceCommon.textFilePath, filenamePath);
        }

        public static string GetABsPersistentDataPath(string path)
        {
            return string.Format("{0}/{1}", PridaTec.PublicInfo.ClientABsPersistentDataPath, path);
        }

        public static string GetUserPersistentDataPath(string path)
        {
            return string.Format("{0}/{1}", PridaTec.PublicInfo.ClientUserPersistentDataPath, path);
        }

        public static bool Exist(string filename)
        {
            // Existence and reads go through TextFileManager rather than the file system directly.
            return Singleton<TextFileManager>.GetSingleton().FileExist(filename);
        }

        public static Stream Open(string filename)
        {
            // The whole file is loaded into a byte array first; the returned MemoryStream wraps
            // that array.
            return new MemoryStream(Singleton<TextFileManager>.GetSingleton().LoadFile(filename));
        }

        public static void CreateText(string name, out FileStream fileStream, out StreamWriter streamWrite, int type = 1)
        {
            string path = "";
            // Only types 1 (user data folder) and 2 (asset-bundle folder) pick a base folder; any
            // other value leaves the path empty.
            if (1 == type)
            {
                path = GetUserPersistentDataPath(name);
            }
            else if (2 == type)
            {
                path = GetABsPersistentDataPath(name);
            }
            // The folder is checked through ResourceCommon before FileMode.Create creates or
            // truncates the file. The caller owns both returned streams and must close them.
            ResourceCommon.CheckFolder(ResourceCommon.getPath(path));
            fileStream = new FileStream(path, FileMode.Create);
            streamWrite = new StreamWriter(fileStream);
        }

        public static UnityEngine.Object Instantiate(GameObject perfab)
        {
            // A plain Unity instantiate; it does not register the copy's instance ID.
            return GameObject.Instantiate(perfab) as UnityEngine.Object;
        }

        public static GameObject LoadPrefab(string name)
        {
            return _LoadPrefab(name, AssetBundleFileExistLevel.Level1);
        }

        public static GameObject LoadPrefabCareLocal(string name)
        {
            name = string.Format("{0}/{1}", NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese.ToString(), name);
            return _LoadPrefab(name, AssetBundleFileExistLevel.Level1);
        }

        public static GameObject LoadPrefabCareInternational(string name)
        {
            name = string.Format("{0}/{1}", PridaTec.StrTable.mLanguage.ToString(), name);
            return _LoadPrefab(name, AssetBundleFileExistLevel.Level1);
        }

        private static GameObject _LoadPrefab(string name, AssetBundleFileExistLevel assetBundleFileExistType)
        {
            // A name already cached returns the stored GameObject without touching the reference
            // count, so each distinct name holds exactly one reference however often it is
            // requested.
            if (mAllPrefabs.ContainsKey(name))
            {
                return mAllPrefabs[name];
            }
            ResourceUnit ru = loadImmediate(name, GetSingleton().mGameObjectType, ResourceType.PREFAB, "Resources", assetBundleFileExistType);
            // Dictionary.Add is reached only after the ContainsKey miss, so the same name is never
            // added twice.
            mAllPrefabs.Add(name, ru.Asset as GameObject);
            return ru.Asset as GameObject;
        }

        public static void UnLoadAllPrefab()
        {
            // Releases the single reference held for each cached name and then empties the cache.
            foreach (KeyValuePair<string, GameObject> pair in mAllPrefabs)
            {
                unLoadImmediate(pair.Key, GetSingleton().mGameObjectType);
            }
            mAllPrefabs.Clear();
        }

        public static bool PrefabLoaded(string name)
        {
            return mAllPrefabs.ContainsKey(name);
        }

        public static bool PrefabCareLocalLoaded(string name)
        {
            // The prefix is the current language, so this matches keys from
            // LoadPrefabCareInternational and matches LoadPrefabCareLocal keys only when the
            // current language is SimplifiedChinese.
            name = string.Format("{0}/{1}", PridaTec.StrTable.mLanguage.ToString(), name);
            return mAllPrefabs.ContainsKey(name);
        }

        public void saveInfoToDisk(string msg, string typeName = "DEFAULT")
        {
            // Removing "Assets" from the data path points at the folder above it. The file name is
            // typeName, an underscore, today's date as yyyy_MM_dd and ".txt", and each call
            // appends to it.
            FileStream fsWrite = new FileStream(Application.dataPath.Replace("Assets", "") + typeName + "_" + System.DateTime.Today.ToString("yyyy_MM_dd") + ".txt",
                FileMode.Append);
            StreamWriter wsWrite = new StreamWriter(fsWrite);
            // The hh format is a 12-hour clock, so morning and afternoon lines show the same hour.
            string line = System.DateTime.Now.ToString("hh:mm:ss") + " : " + msg + "\n";
            wsWrite.Write(line);
            wsWrite.Close();
            fsWrite.Close();
        }

        public void dumpAllAssetBundleFilePath()
        {
            string msg = "";
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                // Lists only registry keys whose unit still holds a bundle.
                if ((pair.Value as ResourceUnit).mAssetBundle != null)
                {
                    msg = msg + pair.Key + "\n";
                }
            }
            saveInfoToDisk(msg, "AssetBundleFileNotNULL");
        }

        public void dumpAllAsset()
        {
            string msg = "";
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                // Writes every registered unit's path, with or without a bundle.
                msg = msg + (pair.Value as ResourceUnit).mPath + "\n";
            }
            saveInfoToDisk(msg, "AssetBundleFile");
        }

        public void RegisterOriganAsset()
        {
            // The snapshot is rebuilt from scratch on each call.
            allOriganAsset.Clear();
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                allOriganAsset.Add((pair.Value as ResourceUnit).mPath);
            }
            Debug.LogWarning("RegisterOriganAsset 完成");
        }

        public void CompareRegisterOriganAsset()
        {
            string msg = "";
            foreach (DictionaryEntry pair in mLoadedResourceUnit)
            {
                // Find returns null when no snapshot entry matches, so the output lists units
                // registered after RegisterOriganAsset ran.
                if (allOriganAsset.Find(x => x.Equals((pair.Value as ResourceUnit).mPath)) == null)
                {
                    msg = msg + (pair.Value as ResourceUnit).mPath + "\n";
                }
            }
            saveInfoToDisk(msg, "AssetBundleFile");
            Debug.LogWarning("CompareRegisterOriganAsset 完成");
        }


    }
}
