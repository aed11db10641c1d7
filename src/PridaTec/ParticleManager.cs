/*
 * Pools instantiated effect prefabs by resource name so effects are reused instead of being
 * created and destroyed each time. ParticlePoolManager owns the pools and lookup tables:
 * getParticleGameModelInstant hands out an idle PreParticleGameObject, growing the pool through
 * increasePool when none is idle, and RetrieveInstant takes one back by its GameObject.
 * PreParticleGameObject wraps one instance, caches its particle systems, animators, materials and
 * components, and switches it between playing and parked; instances with animators are parked
 * off-screen rather than deactivated at once. Init must run first because it builds every
 * collection. Names queued by addPreloadParticlePrefab are created in bulk later by PreLoadPrefab
 * or PreLoadPrefabForOneUnit, and ClearUnusedPreload destroys pooled instances outside a fixed
 * keep list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/*
 * 可用预加载资源接口
 * addPreloadParticlePrefab <resname>  会停住界面进度条 
 * FightManager  PreLoadPrefab
 * 
 * 可直接使用的接口
 * getParticleGameModelInstant
 * 
 */
namespace PridaTec
{

    /// <summary>
    /// Wraps one pooled effect instance together with the pieces it must reset on reuse: its
    /// particle systems, animators and shared materials are gathered once by a depth-first walk
    /// over the hierarchy, and its effect, sound, physics and collision components are cached from
    /// the root only.
    /// </summary>
    public class PreParticleGameObject
    {

        /// <summary>
        /// True from the moment the manager hands this instance out until Retrieve returns it; the
        /// manager only hands out entries where this is false.
        /// </summary>
        private bool used = false;
        public bool Used
        {
            get { return used;}
            set { used = value;}
        }
        private GameObject particleGO;
        public GameObject ParticleGO
        {
            get { return particleGO;}
            set { particleGO = value;}
        }
        private List<ParticleSystem> particleSystems;             // effect the particle system sub count
        public List<ParticleSystem> ParticleSystems
        {
            get
            {
                // Guard that fills the lists before they are read; the walk sets the flag itself,
                // so it runs at most once per wrapper.
                if (hadRecusionParticleSystemObjected==false)
                    recusionParticleSystemObject(particleGO);

                return particleSystems;
            }
            set { particleSystems = value; }
        }
        private List<Animator> animators;                         // effect the animation sub count
        public List<Animator> Animators
        {
            get
            {
                if (hadRecusionParticleSystemObjected==false)
                    recusionParticleSystemObject(particleGO);

                return animators;
            }
            set { animators = value; }
        }

        private EffectSoundScript effectSound;
        public EffectSoundScript EffectSound
        {
            get { return effectSound;}
            set { effectSound = value;}
        }
        private EffectScript effectScript;
        public EffectScript EffectScript
        {
            get { return effectScript;}
            set { effectScript = value;}
        }
        private Rigidbody rigidBody;
        public Rigidbody RigidBody
        {
            get { return rigidBody;}
            set { rigidBody = value;}
        }
        private Collider collider;
        public Collider Collider
        {
            get { return collider;}
            set { collider = value;}
        }

        /// <summary>
        /// Collider enabled state captured at construction, restored by Retrieve so changes made
        /// while the effect was in use do not persist into its next use.
        /// </summary>
        private bool oldColliderEnable = true;
        private CollisionScript collisionScript;
        public CollisionScript CollisionScript
        {
            get { return collisionScript;}
            set { collisionScript = value;}
        }

        /// <summary>
        /// Stays UNKNOWN until increasePool sets TRUE or FALSE from the resource name; TRUE entries
        /// are capped by the manager's hit list.
        /// </summary>
        private HIT_EFFECT isHitEffect = HIT_EFFECT.UNKNOWN;
        public HIT_EFFECT IsHitEffect
        {
            get { return isHitEffect;}
            set { isHitEffect = value;}
        }

        /// <summary>
        /// Holds the controller of the last animator found by the traversal, because each match
        /// overwrites it.
        /// </summary>
        private RuntimeAnimatorController mRAC;
        /// <summary>
        /// Pool key under which this instance was created; RetrieveInstant and ClearUnusedPreload
        /// use it to find the matching used-pool list.
        /// </summary>
        public string mResName = "";
        public bool isMonster;
        List<Material> materials;
        public List<Material> Materials
        {
            get { return materials;}
            set { materials = value;}
        }

        

        /// <summary>
        /// The object is switched on only while components are gathered and switched off at the
        /// end, so a freshly built wrapper always sits inactive in the pool.
        /// </summary>
        public PreParticleGameObject(GameObject go)
        {
            particleGO = go;
            particleGO.SetActive(true);
            oldLayer = go.layer;
            // NGUITools.SetLayer applies the layer to the whole hierarchy, so every child is
            // forced onto the root's layer; Retrieve repeats this to undo layer changes made
            // during use.
            NGUITools.SetLayer(particleGO, oldLayer);
            particleSystems = new List<ParticleSystem>();
            animators = new List<Animator>();
            materials = new List<Material>();
            used = false;
            recusionParticleSystemObject(particleGO);

            effectSound = particleGO.GetComponent<EffectSoundScript>();
            effectScript = particleGO.GetComponent<EffectScript>();
            rigidBody = particleGO.GetComponent<Rigidbody>();
            collider = particleGO.GetComponent<Collider>();
            if(collider!=null)
            oldColliderEnable = collider.enabled;
            collisionScript = particleGO.GetComponent<CollisionScript>();

            particleGO.SetActive(false);
        }
        /// <summary>
        /// Returns the instance to the pool: marks it free, reparents it under PoolRoot, clears
        /// rotation, parks it at the off-screen point and restores layer, speed and collider state.
        /// </summary>
        public void Retrieve(bool useFake = true)
        {
            used = false;
            particleGO.transform.parent = ParticlePoolManager.GetSingleton().PoolRoot.transform;
            particleGO.transform.rotation = Quaternion.identity;
            // Local position, so the parking point is relative to PoolRoot, while
            // SetFakeActive(false) writes the same vector as a world position.
            particleGO.transform.localPosition = cantSeePositon;
            NGUITools.SetLayer(particleGO, oldLayer);

            // Animated instances are only parked and rewound so their animators need not start
            // cold; instances with no animators are simply deactivated.
            if (animators.Count > 0)
            {
                SetFakeActive(false);
            }
            else
                particleGO.SetActive(false);
            // Only instances whose speed was changed by SetSpeed are reset to normal speed; the
            // flag is then cleared either way.
            if(speedModifyed)
                SetSpeed(1.0f);
            speedModifyed = false;
            if (collider != null)
            {
                collider.enabled = oldColliderEnable;            
            }

        }
        /// <summary>
        /// Returns true when the wrapped object no longer exists, which ClearUnusedPreload treats
        /// as a reason to purge the entry; otherwise an animated instance has its active state set
        /// to the last value passed to SetFakeActive.
        /// </summary>
        public bool SetFakeActiveToTrue()
        {
            if(particleGO==null)
            {
                Debug.LogError(mResName + " particle unRetrieve!");
                return true;
            }else
            if (animators.Count > 0)
            {
                particleGO.SetActive(mFakeActive);
            }
            return false;
        }
        private const float realDeactiveTime = 5.0f;//延迟5秒 关闭物体 管理池
        Vector3 cantSeePositon = new Vector3(3000, -3000, 3000);
        /// <summary>
        /// Last value passed to SetFakeActive, replayed by SetFakeActiveToTrue.
        /// </summary>
        bool mFakeActive = false;
        /// <summary>
        /// Switches an animated instance between playing and parked without toggling its active
        /// state off; an instance with no animators is left untouched.
        /// </summary>
        public void SetFakeActive(bool active)
        {
            if (animators.Count == 0)
            {
                return;
            }
            mFakeActive = active;
            if(active)
            {               
                // Placed at the world origin; the parked position is far away at the
                // cantSeePositon point.
                particleGO.transform.position =  Vector3.zero;
                foreach (Animator toModify in animators)
                {
                    toModify.enabled = true;
                    // Animator state can only be queried and replayed once the animator has
                    // initialized, so uninitialized ones are just enabled.
                    if (toModify.isInitialized == true)
                    {
                        // Restarts the current state of layer 0 at normalized time 0 so the effect
                        // plays from its first frame each use.
                        toModify.Play(toModify.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0.0f);
                        toModify.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                    }

                }
                foreach (ParticleSystem toModify in particleSystems)
                {                  
                    // Children are not passed on because each child system is already in the list
                    // and is played individually.
                    toModify.Play(false);                 
                }
                if (!particleGO.activeSelf)
                    particleGO.SetActive(true);
                if (collisionScript!=null)
                collisionScript.enabled = true;
            }
            else
            {
                particleGO.transform.position = cantSeePositon;
                foreach (Animator toModify in animators)
                {
                    toModify.enabled = false;
                    if (toModify.isInitialized == true)
                    {
                        toModify.Play(toModify.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 0.0f);
                        // Disabled and rewound to the first frame, then culled so the parked
                        // animator does no work.
                        toModify.cullingMode = AnimatorCullingMode.CullCompletely;
                    }
                }
                foreach (ParticleSystem toModify in particleSystems)
                {                 
                    // Simulating to time 0 with restart resets each system to its initial state
                    // without touching children, which are reset through their own list entries.
                    toModify.Simulate(0,false,true);                    
                }
                if (collisionScript != null)
                    collisionScript.enabled = false;
                // Start of the five-second grace period checked by unusedOverTime.
                lastUnusedTime = Time.time;
            }
        }
        float lastUnusedTime = 0.0f;
        /// <summary>
        /// Example: parked at Time.time 10, this turns true once Time.time passes 15; only the
        /// parking branch of SetFakeActive updates the timestamp.
        /// </summary>
        public bool unusedOverTime()
        {
            return lastUnusedTime + realDeactiveTime  < Time.time;
        }
        private bool hadRecusionParticleSystemObjected = false;
        private int oldLayer;
        /// <summary>
        /// 把所有的ParticleSystem与Animator加载到list里
        /// </summary>
        /// <param name="go"></param>
        private void recusionParticleSystemObject(GameObject go)
        {
            // Visits go and then every child recursively, so components on any depth of the prefab
            // are collected; the flag is set first so the lazy getters never start a second walk.
            hadRecusionParticleSystemObjected = true;
            ParticleSystem particleSystem = go.GetComponent<ParticleSystem>();
            if (particleSystem != null)
            {
                particleSystems.Add(particleSystem);               
            }                    
            
            Animator animator = go.GetComponent<Animator>();
            if (animator != null)
            {
                animator.GetCurrentAnimatorStateInfo(0);
                mRAC = animator.runtimeAnimatorController;
                // Root motion is turned off so the animation cannot move the pooled object's
                // transform.
                animator.applyRootMotion = false;

                animators.Add(animator);           
            }

            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer!=null)
            {
                // sharedMaterial is read so no per-renderer material copy is created; these
                // materials feed the material warm-up in PreLoadPrefab.
                Material material = renderer.sharedMaterial;
                if (material != null)
                {
                    materials.Add(material);
                }
            }
          
            int childCount = go.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                recusionParticleSystemObject(go.transform.GetChild(i).gameObject);            
            }
        }
        /// <summary>
        /// Records that speed differs from normal so Retrieve only resets speed when needed.
        /// </summary>
        bool speedModifyed = false;
        /// <summary>
        /// Applies one speed to every collected animator and particle system, for example 0.5
        /// halves both animation and emission playback.
        /// </summary>
        public void SetSpeed(float speed)
        {
            if (hadRecusionParticleSystemObjected == false)
                recusionParticleSystemObject(particleGO);
            speedModifyed = true;
            int count= animators.Count;
            for (int i = 0; i < count; i++)
            {
                animators[i].speed = speed;
            }
            count = particleSystems.Count;
            for (int i = 0; i < count; i++)
            {
                particleSystems[i].playbackSpeed = speed;
            }
        }
    }
    /// <summary>
    /// Singleton that owns all effect pools; particlePool lists every instance per resource name,
    /// quickFindParticlPool maps each instance GameObject back to its wrapper, and the rest track
    /// hit effects, used overflow entries and the preload queue.
    /// </summary>
    public class ParticlePoolManager : Singleton<ParticlePoolManager>
    {
        /// <summary>
        /// Parent of every pooled instance; Init creates it and keeps it across scene loads while
        /// playing.
        /// </summary>
        public GameObject PoolRoot;
        /// <summary>
        /// While true, pool growth creates the full requested count instead of a single instance,
        /// and requests against an existing pool only ask for the missing difference.
        /// </summary>
        public bool preloadBegin = false;
        
        /// <summary>
        /// Active hit effects in the order they were handed out; the oldest is retrieved first when
        /// the cap is exceeded.
        /// </summary>
        List<GameObject> hitEffectList;
        Dictionary<string, List<PreParticleGameObject>> particlePool;
        /// <summary>
        /// particle 与preContainer对应关系
        /// </summary>
        Dictionary<GameObject, PreParticleGameObject> quickFindParticlPool;
        /// <summary>
        /// 如果用完了池子里的物体 还需要使用就实例化新的物体
        /// </summary>
        Dictionary<string, List<PreParticleGameObject>> preParticleUsedPool;
        /// <summary>
        /// Queued preload request: how many instances to create and whether they belong to the
        /// monster group that ClearUnusedPreload purges.
        /// </summary>
        class PreLoadParticlePrefab
        {          
            public int mCount = 0;
            public bool mIsMonster = false;
            public PreLoadParticlePrefab(int count,bool isMonster)
            {
                mCount = count;
                mIsMonster = isMonster;
            }
        }
        /// <summary>
        /// Queue keyed by resource name, filled by addPreloadParticlePrefab and emptied by
        /// PreLoadPrefab or PreLoadPrefabForOneUnit.
        /// </summary>
        Dictionary<string, PreLoadParticlePrefab> allPreloadParticlePrefabs;
        /// <summary>
        /// Distinct materials gathered from all pooled instances, drawn once by PreLoadMaterials
        /// and then cleared.
        /// </summary>
        List<Material> allPreLoadMaterials;

        /// <summary>
        /// Must run before any other call, since it builds every collection and PoolRoot; it then
        /// preloads a fixed set of effects that ClearUnusedPreload keeps.
        /// </summary>
        public void Init()
        {
            preCreateCount = 2;
    
            hitCreateCount = 5;
            // Overrides the field initializer, so after Init the hit cap is 3.
            hitMaxCount = 3;
            particlePool = new Dictionary<string, List<PreParticleGameObject>>();//每个一个prefab占了n个 池
            quickFindParticlPool = new Dictionary<GameObject, PreParticleGameObject>();
            preParticleUsedPool = new Dictionary<string, List<PreParticleGameObject>>();
            hitEffectList = new List<GameObject>();
            fakeActiveParticles = new List<PreParticleGameObject>();
            PoolRoot = new GameObject("PariclePoolRoot");
            // DontDestroyOnLoad only applies in play mode, so it is skipped otherwise.
            if(Application.isPlaying)
            GameObject.DontDestroyOnLoad(PoolRoot);
            allPreloadParticlePrefabs = new Dictionary<string, PreLoadParticlePrefab>();
            allPreLoadMaterials = new List<Material>();
            preloadBegin = true;
            // Example: with no pool yet, a request for 5 makes increasePool create 5 instances,
            // the recursive get returns the first one marked used, and RetrieveInstant puts it
            // straight back, leaving 5 idle instances.
            PreParticleGameObject tempParticle = getParticleGameModelInstant("eff_hx_guaiwu_siwang_tongyong", false, 5,false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_ui_hx_nengliangcao_shanguang", false, 10, false);
            RetrieveInstant(tempParticle.ParticleGO);


            tempParticle = getParticleGameModelInstant("eff_ui_hx_juesedazhao", false, 3, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_ui_hx_juesedazhao_nengliang", false, 1, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_ui_hx_juesedazhao_nengliang_hengxiang", false, 1, false);
            RetrieveInstant(tempParticle.ParticleGO);


            tempParticle = getParticleGameModelInstant("eff_lw_jujihuo_wofang", false, 1, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_lw_jujihuo_difang", false, 1, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_lw_qiejiang", false, 3, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_lw_shanxian", false, 5, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_ui_hx_juesedazhao_002", false, 6, false);
            RetrieveInstant(tempParticle.ParticleGO);

            tempParticle = getParticleGameModelInstant("eff_buff_lw_jiasu", false, 12, false);
            RetrieveInstant(tempParticle.ParticleGO);
            // From here on, a pool that runs out grows by only one instance per request.
            preloadBegin = false;
            
        }
        /// <summary>
        /// 通过协成加载 预加载的特效
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator PreLoadPrefab()
        {
            // Stays true across the yields below, so any other pool growth during those frames
            // also creates full counts.
            preloadBegin = true;
            int oneFrameCurCount = 0;
            int oneFrameMaxCount = 30;

            int curCount=0;

            int allCount = allPreloadParticlePrefabs.Count;
            if (allCount == 0)
            {                                
                // With nothing queued the progress bar is completed immediately, since the loop
                // would never set it.
                PreLoadManager.GetSingleton().CurPreloadParticlProgress = 1;
            }
            foreach (var preload in allPreloadParticlePrefabs)
            {
                curCount++;
                oneFrameCurCount++;
                PreParticleGameObject tempParticleGO = getParticleGameModelInstant(preload.Key, preload.Value.mIsMonster, preload.Value.mCount, true);
                RetrieveInstant(tempParticleGO.ParticleGO);
                // Yields one frame after every 30 created entries to spread instantiation cost;
                // example: 60 queued entries yield after the 30th and the 60th.
                if (oneFrameCurCount >= oneFrameMaxCount)
                {
                    oneFrameCurCount = 0;
                    yield return null;  
                }
                // Fraction of queued names handled so far, for example 30 of 60 reports 0.5.
                PreLoadManager.GetSingleton().CurPreloadParticlProgress = (float)curCount / (float)allCount;    
            }
            allPreloadParticlePrefabs.Clear();
            // Material gathering is skipped on the Low optimization type, leaving the warm-up list
            // empty.
            if (SystemOptimizationManager.GetSingleton().mSystemOptType != SystemOptimiztionType.Low)
            {
                // Every pooled instance is visited, not only the ones just created, and duplicates
                // are skipped so each material is warmed once.
                foreach (var item in quickFindParticlPool)
                {
                    for (int j = 0; j < item.Value.Materials.Count; j++)
                    {
                        if (!allPreLoadMaterials.Contains(item.Value.Materials[j]))
                        {
                            allPreLoadMaterials.Add(item.Value.Materials[j]);
                        }
                    }
                }
            }
            // Started on GameManager's coroutine runner; because the queue was cleared above, its
            // empty-queue check sets texture progress to 1 at its start.
            GameManager.GetSingleton().StartCoroutine(ParticlePoolManager.GetSingleton().PreLoadMaterials());

            preloadBegin = false;
        }
        /// <summary>
        /// 同步方式的 加载 投射物
        /// </summary>
        /// <returns></returns>
        public void PreLoadPrefabForOneUnit()
        {
            // Synchronous version of PreLoadPrefab: the same create-and-return loop in one frame,
            // without progress reporting or material warm-up.
            preloadBegin = true;                
            foreach (var preload in allPreloadParticlePrefabs)
            {
                PreParticleGameObject tempParticleGO = getParticleGameModelInstant(preload.Key, preload.Value.mIsMonster, preload.Value.mCount, true);
                RetrieveInstant(tempParticleGO.ParticleGO);
            }
            allPreloadParticlePrefabs.Clear();
            preloadBegin = false;
        }
        /// <summary>
        /// Destroys pooled instances outside the keep list: each is marked when clearing everything
        /// is requested, when its object no longer exists, or when it belongs to the monster group.
        /// Marked entries are destroyed whether or not they are in use.
        /// </summary>
        public void ClearUnusedPreload()
        {
            // Entries are collected first and removed afterwards, because particlePool cannot be
            // modified while it is being enumerated.
            Dictionary<PreParticleGameObject, string> tempClearInPool = new Dictionary<PreParticleGameObject, string>();

            List<string> tempKeysShouldRemove = new List<string>();
            foreach (var item in particlePool)
            {
                // Every name preloaded by Init is in this list, so those pools survive every
                // clear.
                if (item.Key != "eff_hx_guaiwu_siwang_tongyong" && item.Key != "eff_qiejiang" && item.Key != "eff_ui_hx_nengliangcao_shanguang" && item.Key != "eff_ui_hx_juesedazhao" && item.Key != "eff_ui_hx_juesedazhao_nengliang" && item.Key != "eff_ui_hx_juesedazhao_nengliang_hengxiang" && item.Key != "eff_lw_jujihuo_wofang" && item.Key != "eff_lw_jujihuo_difang" && item.Key != "eff_lw_qiejiang" && item.Key != "eff_lw_shanxian" && item.Key != "eff_ui_hx_juesedazhao_002"&&item.Key!= "eff_buff_lw_jiasu")
               {
                   List<PreParticleGameObject> pres = item.Value;
                    int count = pres.Count;
                    for (int i = 0 ; i < count; i++)
                    {
                        // Also reapplies the last active state to animated instances before the
                        // purge decision.
                        bool needForceAddToDestroyList = pres[i].SetFakeActiveToTrue();
                        if (PreLoadManager.GetSingleton().mClearAll  || needForceAddToDestroyList)
                        {
                            tempClearInPool.Add(pres[i], item.Key);
                        }
                        else
                        {
                            if (pres[i].isMonster)//现在怪物的 大技能 进了boss战 无法再使用了
                            {
                                tempClearInPool.Add(pres[i], item.Key);
                            }
                        }
                    }
                    // Only pools that were already empty reach this removal, since nothing is
                    // removed from these lists inside the loop.
                    if (item.Value.Count == 0)
                    {
                        tempKeysShouldRemove.Add(item.Key);
                    }
                }
            }
            foreach (string key in tempKeysShouldRemove)
            {
                particlePool.Remove(key);
            }
            // Each marked wrapper is removed from every table that can reference it before its
            // GameObject is destroyed, so no lookup keeps a dangling entry.
            foreach (var item in tempClearInPool)
                {
                    List<PreParticleGameObject> tempPreGameObjectList;
                    if (particlePool.TryGetValue(item.Value, out tempPreGameObjectList))
                    {
                        tempPreGameObjectList.Remove(item.Key);
                        if (tempPreGameObjectList.Count == 0)
                            particlePool.Remove(item.Value);
                        
                        quickFindParticlPool.Remove(item.Key.ParticleGO);
                        if (preParticleUsedPool.TryGetValue(item.Value, out tempPreGameObjectList))
                        {
                            tempPreGameObjectList.Remove(item.Key);
                            if (tempPreGameObjectList.Count == 0)
                                preParticleUsedPool.Remove(item.Key.mResName);
                        }
                        if(fakeActiveParticles.Contains(item.Key))
                            fakeActiveParticles.Remove(item.Key);
                        hitEffectList.Remove(item.Key.ParticleGO);
                        GameObject.Destroy(item.Key.ParticleGO);
                    }
                }
                // Cleared so a later warm-up does not reuse materials of destroyed instances.
                allPreLoadMaterials.Clear();

        }
        /// <summary>
        /// 预加载材质 由于shader升级到3.0 现在版本到了 9k。。。
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator PreLoadMaterials()
        {
            // One instance of this prefab is made per material and drawn by a temporary camera
            // that only sees the PreLoad layer, placed 3 units back from the origin.
            GameObject prefab = ResourceControl.ResourceManager.LoadPrefab("PreloadObject");
            GameObject  tempCamera = new GameObject("PreloadCamera",typeof(Camera));

            tempCamera.GetComponent<Camera>().cullingMask = LayerMask.GetMask("PreLoad");
            tempCamera.transform.position = new Vector3(0, 0, -3f);
            tempCamera.SetActive(false);
            List<GameObject> tempGos = new List<GameObject>();
            // Texture progress is completed immediately when nothing is queued.
            if (allPreloadParticlePrefabs.Count == 0)
            {
                PreLoadManager.GetSingleton().CurPreloadParticlTextureProgress = 1;
            }
            int tempI = 0;
            // Works in batches of 30 materials, rendering once and waiting a frame per batch.
            // Example with 45: first batch uses indices 0 to 29 and sets i to 29, the loop step
            // moves on to 30, and the second batch stops at index 45, so progress reads 29/45 and
            // then 45/45.
            for (int i = 0; i < allPreLoadMaterials.Count; i++)
            {
                for (int j = 0; j < 30; j++)
                {
                    
                    tempI = i + j;
                    // Stops the batch at the end of the list; i then equals the count and the
                    // outer loop ends.
                    if (tempI == allPreLoadMaterials.Count)
                        break;
                    GameObject tempGo= GameObject.Instantiate(prefab);
                    tempGos.Add(tempGo);
                    tempGo.GetComponent<Renderer>().material = allPreLoadMaterials[tempI];
                }
                // Jumps past the batch; with the loop's own increment the next batch starts one
                // past the last index used.
                i = tempI;
                    tempCamera.GetComponent<Camera>().Render();
                    PreLoadManager.GetSingleton().CurPreloadParticlTextureProgress = (float)i / (float)allPreLoadMaterials.Count;
                    // Covers a final batch that ends exactly on the last index, such as 30
                    // materials, where i stays at count minus one.
                    if (i == allPreLoadMaterials.Count - 1)
                    {
                        PreLoadManager.GetSingleton().CurPreloadParticlTextureProgress = 1;
                    }
                    // All instances stay alive until every batch has been rendered, and are
                    // destroyed together afterwards.
                    yield return null;
                    
            }
            GameObject.Destroy(tempCamera);
            int tempCount = tempGos.Count;
            for (int i = 0; i < tempCount; i++)
            {
                GameObject.Destroy(tempGos[i]);
            }
            tempGos.Clear();
            allPreLoadMaterials.Clear();
        }
        int preCreateCount = 2;
        int hitCreateCount = 5;
        int hitMaxCount = 4;
        //预留必用的特效
        /// <summary>
        /// resnames prefabs
        /// </summary>
        /// <param name="resName"></param>
        /// <param name="selfCount">如果预加载的没有找到 那么 这里有2个参数实例化，一个是isMonster如果 ture 怪物池状态切换为isMonsterActive 入池
        /// 另一个参数 是具体要 实例化的数量如果 selfCount 没设置 则N特效按照 预先设置好的 preCreateCount 来算
        ///</param>
        /// <returns></returns>
        public PreParticleGameObject getParticleGameModelInstant(string resName,bool isMonster=false,int selfCount=0,bool canIsLimitCountEffect=false)
        {
            // Example during preload: asking for 5 when the pool already holds 3 leaves 2 to
            // create; any request that would create fewer than one is raised to one.
            List<PreParticleGameObject> preContainer = null;
            if (particlePool.TryGetValue(resName, out preContainer))
            {
                if (preloadBegin == true)
                {
                    selfCount -= preContainer.Count;
                    if (selfCount < 1)
                        selfCount = 1;
                }
                
            }          
            // A pool exists: hand out its first free instance, restarted from the beginning.
            if (preContainer != null)     //从池子中拿去对象
            {
                PreParticleGameObject tempGameObject = null;
                for (int i = 0; i < preContainer.Count; i++)
                {

                    if (preContainer[i].Used == false)
                    {
                        tempGameObject = preContainer[i];
                        break;
                    }
                }
                if (tempGameObject != null)
                {
                    tempGameObject.Used = true;
                    // Systems are stopped and replayed so a reused instance does not continue its
                    // previous emission.
                    foreach (ParticleSystem system in tempGameObject.ParticleSystems)
                    {
                        system.Stop();
                        system.Play(false);
                    }
                    tempGameObject.SetFakeActive(true);
                    tempGameObject.ParticleGO.SetActive(true);
                    if (tempGameObject.IsHitEffect == HIT_EFFECT.TRUE)
                    {
                        // Keeps at most hitMaxCount plus one hit effects alive: with a cap of 3, a
                        // fifth request finds 4 in the list, retrieves the oldest, and adds the
                        // new one.
                        if (hitEffectList.Count > hitMaxCount)
                        {
                            RetrieveInstant(hitEffectList[0]);

                        }

                        hitEffectList.Add(tempGameObject.ParticleGO);
                    }
                    // A handed-out instance must not be deactivated later by Update's delayed
                    // switch-off.
                    if(fakeActiveParticles.Contains(tempGameObject))
                        fakeActiveParticles.Remove(tempGameObject);
                    return tempGameObject;
                }
                else //特效 资源池中的无可用 看if特效数量和地图模式 还能不能实例化特效
                {
                    // No free instance: if an overflow list exists for this name, its oldest entry
                    // is taken back and reused at once.
                    List<PreParticleGameObject> delayParticles  = null;
                    if (preParticleUsedPool.TryGetValue(resName, out delayParticles))
                    {
                        var tempParticle = delayParticles[0];
                        RetrieveInstant(tempParticle.ParticleGO);
                        // RetrieveInstant may have removed the list when it emptied, so it is
                        // recreated before the entry is added back at the end.
                        if (!preParticleUsedPool.TryGetValue(resName, out delayParticles))
                        {
                            delayParticles = new List<PreParticleGameObject>();
                            preParticleUsedPool.Add(resName, delayParticles);
                        }
                        delayParticles.Add(tempParticle);
                        tempParticle.Used = true;
                        foreach (ParticleSystem system in tempParticle.ParticleSystems)
                        {
                            system.Stop();
                            system.Play(false);
                        }
                        tempParticle.SetFakeActive(true);
                        tempParticle.ParticleGO.SetActive(true);

                        return tempParticle;
                    
                    }
                }
            }
            // No pool, or no free or reusable instance: create more, then call again, which then
            // finds a free new instance; the recursive call passes default arguments because only
            // the first call sizes the pool.
            increasePool(resName, isMonster, selfCount,canIsLimitCountEffect);
            
            return getParticleGameModelInstant(resName, false, 0 ,false);
        }
        /// <summary>
        /// Returns an instance by its GameObject; it is also dropped from the hit list or, failing
        /// that, from this name's overflow list, which is removed once empty.
        /// </summary>
        public void RetrieveInstant(GameObject go,bool useFake=false)
        {
            PreParticleGameObject tempGameObject = null;
            List<PreParticleGameObject> delayParticles = null;
            if (quickFindParticlPool.TryGetValue(go, out tempGameObject))
            {
                tempGameObject.Retrieve(useFake);
                if(hitEffectList.Contains(go))
                    hitEffectList.Remove(go);
                else
                if (preParticleUsedPool.TryGetValue(tempGameObject.mResName, out delayParticles))
                {
                    delayParticles.Remove(tempGameObject);
                    if (delayParticles.Count == 0)
                        preParticleUsedPool.Remove(tempGameObject.mResName);
                }
            }
            else
            {
                Debug.LogError("particle want retrieve,but not init once!");
            }
        }
        /// <summary>
        /// Maps a pooled GameObject back to its wrapper, or null if it was never created through
        /// this pool.
        /// </summary>
        public PreParticleGameObject getPreParticleGameObject(GameObject go)
        {
            PreParticleGameObject tempPreParticle = null;
            if (quickFindParticlPool.TryGetValue(go, out tempPreParticle))
            {
                return tempPreParticle;
            }
            return null;      
        }

        /// <summary>
        /// Instantiates copies of the prefab under PoolRoot and registers each in particlePool and
        /// quickFindParticlPool; how many depends on the name, the request and whether a preload is
        /// running.
        /// </summary>
        private void increasePool(string resName,bool isMonster=false,int selfCount=0,bool canIsLimitCountEffect=false)
        {
            GameObject prefab = ResourceControl.ResourceManager.LoadPrefab(resName);            
            
            // The pool entry is created even if loading fails, so later lookups find an existing
            // list for this name.
            if (!particlePool.ContainsKey(resName))
            {
                
                particlePool.Add(resName, new List<PreParticleGameObject>());
            }
            if (prefab == null)
            {
                Debug.LogError("prefab "+resName+" is not existed");
            }
            bool canIncreaseHitEffect = false;

           
                // Count precedence: the default of preCreateCount, replaced by selfCount when
                // given, replaced by hitCreateCount for hit effects, and finally forced to 1
                // outside preloading.
                int tempCount = preCreateCount;
                if (selfCount != 0)
                    tempCount = selfCount;
                // Names containing "_hit" and the death effect are hit effects, created in larger
                // numbers and subject to the hit cap.
                if (resName.Contains("_hit") || resName.StartsWith("eff_hx_guaiwu_siwang_tongyong"))
                {

                    tempCount = hitCreateCount;
                    canIncreaseHitEffect = true;
                }else if(resName == "effect_skill_sphere" || resName == "effect_skill_box" )
                {
                    // These two names are capped at 15 per request; for example a request for 20
                    // creates 15.
                    if (selfCount > 15)
                    {
                        tempCount = 15;
                    }
                }
                if(preloadBegin == false)
                {
                    tempCount = 1;
                }
                if (tempCount == 0||prefab==null)
                {
                    UnityEngine.Debug.Log("111");
                }
                for (int i = 0; i < tempCount; i++)
                {
                    GameObject tempGo = GameObject.Instantiate(prefab);
                    tempGo.transform.parent = PoolRoot.transform;
                    // Constructing the wrapper gathers its components and leaves the copy
                    // inactive, so new instances start free in the pool.
                    PreParticleGameObject tempPreGameObject = new PreParticleGameObject(tempGo);
                    tempPreGameObject.mResName = resName;
                    tempPreGameObject.IsHitEffect = canIncreaseHitEffect ? HIT_EFFECT.TRUE : HIT_EFFECT.FALSE;
                    bool isCollisionScript = tempPreGameObject.CollisionScript != null;
                    bool isMeshParticle = FxEffectManager.mIsOptimizaParticle;
                    tempPreGameObject.isMonster = isMonster;
                    particlePool[resName].Add(tempPreGameObject);
                    quickFindParticlPool.Add(tempGo, tempPreGameObject);
                }
           
        }
        /// <summary>
        /// Queues a resource for the next bulk preload; repeated calls add up, for example 2 then 3
        /// queue 5 instances, and the monster flag from the first call is kept.
        /// </summary>
        public void addPreloadParticlePrefab(string name,bool isMonster,int count = 1)
        {
            if (FxEffectManager.mIsOptimizaParticle)
            {
                // When particle optimization is on and the name's hash is listed, the variant with
                // the "_jh" suffix is queued instead.
                if (FxEffectManager.OptimizaParticles.ContainsKey(name.GetHashCode()))
                    name += "_jh";
            }
            if (!allPreloadParticlePrefabs.ContainsKey(name))
            {
                allPreloadParticlePrefabs.Add(name, new PreLoadParticlePrefab(count, isMonster));
            }
            else
            {
                allPreloadParticlePrefabs[name].mCount += count;
            }
        }
        List<PreParticleGameObject> fakeActiveParticles;
        /// <summary>
        /// Deactivates parked instances whose grace period has passed, at most one per call;
        /// returning right after RemoveAt avoids reading the list past its shrunken end.
        /// </summary>
        public void Update(float deltatime)
        {
            int count = fakeActiveParticles.Count;
            for (int i = 0; i < count; i++)
            {
                if (fakeActiveParticles[i].unusedOverTime())
                {
                    if (fakeActiveParticles[i].ParticleGO != null)
                    {
                        fakeActiveParticles[i].ParticleGO.SetActive(false);
                    }
                   
                    fakeActiveParticles.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Logs, at error level, how many pooled instances are marked used against the total across
        /// all pools.
        /// </summary>
        public void DebugLog()
        {
            int useCount=0;
            int count = 0;
            Debug.LogError("---------------------------------------");
            foreach(var item in particlePool)
            {
                    
                    foreach(var res in item.Value)
                    {
                        if (res.Used)
                            useCount++;
                        count ++;
                    }    
            }
            Debug.LogError("ParticlePoolManager used count "+useCount);
            Debug.LogError("ParticlePoolManager allCount " + count);    
            
        }
    }
    
}
