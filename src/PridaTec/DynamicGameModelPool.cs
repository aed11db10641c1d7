/*
 * Pools instantiated model prefabs by resource name so that combat units and monsters can be
 * reused instead of loaded again. The manager creates instances in increasePool and wraps each one
 * in a PreDynamicGameModel. The wrapper caches components, clones the renderer material, records
 * the original render and animation settings, and indexes particle, animator, MaterialChange and
 * JueSeEff_ nodes. getDynamicModelInstant hands out an unused entry and grows the pool when none
 * is free; RetrieveInstant finds the wrapper by its GameObject and calls Retrieve, which restores
 * the recorded state under the pool root. Init must run before any other manager call, because it
 * creates the dictionaries and the root.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ResourceControl;

namespace PridaTec
{
	/// <summary>
    /// 动态模型池管理器，管理用于战斗系统的模型池
    /// 还可以用于怪物载入
    /// 池里的对像会永久的保存
	/// </summary>
    public class PreDynamicGameModel
    {
        /// <summary>
        /// Set to true by getDynamicModelInstant and cleared by Retrieve. Lookups skip entries
        /// whose flag is true, and ClearUnusedPreload only destroys entries whose flag is false.
        /// </summary>
        private bool used = false;
        private GameObject gameObject = null;
        private GameObjectHolder gameObjectHolder = null;
        private Animator animator;
        private CharacterController characterController;
        private NavMeshAgent navMeshAgent;
        private NavMeshObstacle navMeshObstacle;
        private GameObject shadowQuad;
        /// <summary>
        /// Per-instance copy of the renderer's material, made in the constructor. Retrieve and
        /// restoreOldMaterial put it back whenever another material has been assigned, and Destory
        /// destroys it.
        /// </summary>
        private Material material;
        /// <summary>
        /// Holds the first direct child's SkinnedMeshRenderer or, failing that, the first direct
        /// child's MeshRenderer. The constructor reads its sharedMaterial, so one of the two must
        /// exist.
        /// </summary>
        private Renderer skinmeshRender;
        /// <summary>
        /// The layer, tint colour and main texture are captured once in the constructor and written
        /// back by Retrieve.
        /// </summary>
        private int mOldLayer;
        private Color oldColor;
        private Texture2D oldMainTex;
        bool mOldCharacterControllerEnable = true; // 不一定存在characterController，所以默认值要设成true
        
        public NavMeshAgent NavMeshAgent
        {
            get {
                return navMeshAgent;
            }
            set {
                navMeshAgent = value;
            }
        }

        public NavMeshObstacle NavMeshObstacle
        {
            get
            {
                return navMeshObstacle;
            }
            set
            {
                navMeshObstacle = value;
            }
        }

        public bool Used
        {
            get {
                return used;
            }
            set {
                used = value;
            }
        }
        public GameObject GameObj
        {
            get {
                return gameObject;
            }
            set {
                gameObject = value;
            }
        }
        public GameObjectHolder GameObjectHolder
        {
            get
            {
                return gameObjectHolder;
            }
            set
            {
                gameObjectHolder = value;
            }
        }
        public Animator Animator
        {
            get {
                return animator;
            }
            set {
                animator = value;
            }
        }
        public CharacterController CharacterController
        {
            get {
                return characterController;
            }
            set {
                characterController = value;
            }
        }
        public GameObject ShadowQuad
        {
            get {
                return shadowQuad;
            }
            set {
                shadowQuad = value;
            }
        }
        /// <summary>
        /// Filled by recusionGameObject with every ParticleSystem found in the hierarchy, the root
        /// included.
        /// </summary>
        public List<ParticleSystem> ParticleSystems
        {
            get {
                return particleSystems;
            }
            set {
                particleSystems = value;
            }
        }
        public List<Animator> Animators
        {
            get {
                return animators;
            }
            set {
                animators = value;
            }
        }
        private List<ParticleSystem> particleSystems = new List<ParticleSystem>();
        private List<Animator> animators = new List<Animator>();
        
        private string prefabName = null;
        public string PrefabName
        {
            get {
                return prefabName;
            }
            set {
                prefabName = value;
            }
        }

        public Material Material
        {
            get {
                return material;
            }
            set {
                material = value;
            }
        }

        public Renderer SkinmeshRender
        {
            get {
                return skinmeshRender;
            }
            set {
                skinmeshRender = value;
            }
        }
        
        private List<GameObject> mEquipEffects = new List<GameObject>();
        public List<GameObject> mRenderAbleGameObjects = new List<GameObject>(); // 需要在隐藏时设置updateWhenOffscreen属性为true的所有go列表
        public bool isMonster;
        /// <summary>
        /// Cache from bone name to Transform, filled lazily by
        /// DynamicGameModelPoolManager.GetBoneTransform. Whatever the search returns is stored, so
        /// later calls for that name skip the search.
        /// </summary>
        public Dictionary<string, Transform> Bones = null;
        /// <summary>
        /// Copied from the HeadInfoOffset component, which the constructor then removes from the
        /// instance.
        /// </summary>
        public float headInfoOffset = 0;
        public bool mIsOpenYuanFenEquipEffects;
        public bool mIsOpenEquipSoulEffects;
        /// <summary>
        /// For each effect type, maps a level to the GameObjects shown at that level. The
        /// constructor creates entries for WEAPON and ARMOR only, so setEquipEffect, GetEquipEffect
        /// and OpenEquipEffect throw KeyNotFoundException for any other type.
        /// </summary>
        Dictionary<EQUIPEFFECT_TYPE, Dictionary<int, List<GameObject>>> mEqiupEffects;
        /// <summary>
        /// The level currently shown for each type. 0 means nothing is shown.
        /// </summary>
        Dictionary<EQUIPEFFECT_TYPE, int> mCurEquipEffect;
        Dictionary<int, List<GameObject>> mJueSeEffects; // key is juese id
        /// <summary>
        /// Instance created by enableChiBang and parented under the head bone. It is destroyed by
        /// enableChiBang(false) and by Destory.
        /// </summary>
        GameObject mCurChiBangGO = null;
        Transform mChiBangNode = null;
        /// <summary>
        /// Overwritten in the constructor when an Animator exists. RestoreAlwaysAnimation writes it
        /// back.
        /// </summary>
        AnimatorCullingMode mOldAnimatorCullingMode = UnityEngine.AnimatorCullingMode.CullUpdateTransforms;
        bool mOldUpdateWhenOffscreen;
        UnityEngine.Rendering.ShadowCastingMode mOldshadowCastingMode;
        bool mOldReceiveShadow;
        /// <summary>
        /// Last value passed to SetChildActive. enableChiBang applies it to a newly created
        /// instance, so that instance matches the visibility of the other children.
        /// </summary>
        bool mChildActive = true;
        /// <summary>
        /// MaterialChange components collected from the whole hierarchy. changeMaterial and
        /// restoreChangeMaterial drive them as a group and keep mMaterialChanged in step.
        /// </summary>
        List<MaterialChange> mMaterialChangeSripts = new List<MaterialChange>();
        bool mMaterialChanged = false;
        /// <summary>
        /// Expects go to be a freshly instantiated prefab that already carries the GameObjectHolder
        /// added by increasePool. It throws if no direct child has a SkinnedMeshRenderer or
        /// MeshRenderer, because the material clone needs one.
        /// </summary>
        public PreDynamicGameModel(GameObject go)
        {
            gameObject = go;
            gameObjectHolder = gameObject.GetComponent<GameObjectHolder>();
            animator = gameObject.GetComponent<Animator>();
            characterController = gameObject.GetComponent<CharacterController>();
            // When there is no CharacterController, the default is replaced with false. Retrieve
            // only reads it when a controller exists, so the value is unused in that case.
            mOldCharacterControllerEnable = characterController != null ? characterController.enabled : false;
            navMeshObstacle = gameObject.GetComponent<NavMeshObstacle>();
            // Nav components that come with the prefab are switched off while pooled.
            // AddNavAgentAndObstacle also adds new ones disabled, so enabling them is left to the
            // caller.
            if (NavMeshObstacle != null)
                NavMeshObstacle.enabled = false;
            navMeshAgent = gameObject.GetComponent<NavMeshAgent>();
            if (NavMeshAgent != null)
            {
                NavMeshAgent.enabled = false;
            }
            // FindChild with a plain name only matches a direct child, so a Quad nested deeper is
            // not taken as the shadow quad.
            if (gameObject.transform.FindChild("Quad") != null)
            {
                shadowQuad = gameObject.transform.FindChild("Quad").gameObject;
            }
            mEqiupEffects = new Dictionary<EQUIPEFFECT_TYPE, Dictionary<int, List<GameObject>>>();
            mEqiupEffects.Add(EQUIPEFFECT_TYPE.EPEFFECT_WEAPON, new Dictionary<int, List<GameObject>>());
            mEqiupEffects.Add(EQUIPEFFECT_TYPE.EPEFFECT_ARMOR, new Dictionary<int, List<GameObject>>());
            mCurEquipEffect = new Dictionary<EQUIPEFFECT_TYPE, int>();
            mCurEquipEffect.Add(EQUIPEFFECT_TYPE.EPEFFECT_WEAPON, 0);
            mCurEquipEffect.Add(EQUIPEFFECT_TYPE.EPEFFECT_ARMOR, 0);
            mJueSeEffects = new Dictionary<int, List<GameObject>>();
            Bones = new Dictionary<string, Transform>();
            HeadInfoOffset headInfo = go.GetComponent<HeadInfoOffset>();
            if (headInfo != null)
            {
                this.headInfoOffset = headInfo.headInfoOffset;
                // The component is destroyed right after its value is copied. Only the wrapper's
                // field carries the offset from then on.
                GameObject.DestroyImmediate(headInfo);
            }
            // The recursive walk runs before the root is added here. If the root itself has a
            // ParticleSystem, it therefore appears in mRenderAbleGameObjects twice.
            recusionGameObject(go);
            mRenderAbleGameObjects.Add(go);
            int childrenCount = go.transform.childCount;
            // Only direct children are searched, and the first SkinnedMeshRenderer wins. A
            // MeshRenderer picked by the fallback loop below is not added to
            // mRenderAbleGameObjects.
            for (int i = 0; i < childrenCount; ++i)
            {
                skinmeshRender = go.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
                if (skinmeshRender != null)
                {
                    mRenderAbleGameObjects.Add(skinmeshRender.gameObject);
                    break;
                }
            }
            if (skinmeshRender == null)
            {
                for (int i = 0; i < childrenCount; ++i)
                {
                    skinmeshRender = go.transform.GetChild(i).GetComponent<MeshRenderer>();
                    if (skinmeshRender != null)
                        break;
                }
            }
            // Cloning the shared material and assigning the clone back means tint, edge and
            // texture changes made through material affect only this instance, not other instances
            // of the same prefab.
            Material mat = new Material(skinmeshRender.sharedMaterial);
            this.material = skinmeshRender.sharedMaterial = mat;
            // The original tint is recorded so that Retrieve and restoreOldMaterial can reset
            // _TintColor.
            oldColor = material.GetColor("_TintColor");
            if (material.HasProperty("_MainTex"))
            {
                oldMainTex = material.GetTexture("_MainTex") as Texture2D;
            }
            mOldLayer = gameObject.layer;
            mOldshadowCastingMode = skinmeshRender.shadowCastingMode;
            mOldReceiveShadow = skinmeshRender.receiveShadows;
            SkinnedMeshRenderer render = SkinmeshRender as SkinnedMeshRenderer;
            if (render != null)
            {
                mOldUpdateWhenOffscreen = render.updateWhenOffscreen;
            }
            if (Animator != null)
            {
                mOldAnimatorCullingMode = Animator.cullingMode;
            }
            // Outside MovieManager.mIsEditor, while playing and with IsServerRealPVP set, the
            // instance keeps animating off screen from creation. AlwaysAnimation records the
            // current values again, which here equal the ones just read.
            if (!MovieManager.mIsEditor && Application.isPlaying && GameManager.GetSingleton().IsServerRealPVP)
            {
                AlwaysAnimation();
            }
            // NGUITools.SetLayer sets the layer on the PickCollider child and all of its
            // descendants.
            Transform pick = gameObject.transform.FindChild("PickCollider");
            if (null != pick)
            {
                NGUITools.SetLayer(pick.gameObject, LayerMask.NameToLayer("Pick"));
            }
        }
        /// <summary>
        /// Frees the cloned material and the ChiBang instance, then drops every cached reference.
        /// It does not destroy the model GameObject; ClearUnusedPreload destroys that before
        /// calling this.
        /// </summary>
        public void Destory()
        {
            if (material != null)
                GameObject.DestroyImmediate(material);
            if (mCurChiBangGO != null)
            {
                GameObject.DestroyImmediate(mCurChiBangGO);
            }
            gameObject = null;
            gameObjectHolder = null;
            animator = null;
            characterController = null;
            shadowQuad = null;
            material = null;
            skinmeshRender = null;
            mCurChiBangGO = null;
            mChiBangNode = null;
        }
        /// <summary>
        /// Returns the instance to its idle state: it is hidden under the pool root with an
        /// identity transform, and the settings recorded by the constructor are put back.
        /// </summary>
        public void Retrieve()
        {
            used = false;
            // RemoveNavAgentAndObstacle also destroys nav components that came with the prefab, so
            // after this the instance only gets them again through AddNavAgentAndObstacle.
            RemoveNavAgentAndObstacle(); // 从场景中移除时要移除导航代理和障碍物组件
            gameObject.SetActive(false);
            gameObject.transform.parent = DynamicGameModelPoolManager.GetSingleton().PoolRoot.transform;
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.rotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            
            if (animator != null)
            {
                // Matches what recusionGameObject set at creation: the animator is enabled, runs
                // at normal speed and has no root motion.
                animator.enabled = true;
                animator.speed = 1.0f;
                animator.applyRootMotion = false;
            }
            if (characterController != null)
                characterController.enabled = mOldCharacterControllerEnable;
            if (shadowQuad != null)
                shadowQuad.SetActive(true);
            // The layer is reset across the whole hierarchy, because NGUITools.SetLayer recurses
            // into children.
            NGUITools.SetLayer(gameObject, mOldLayer);
            skinmeshRender.enabled = true;
            // Any material other than the clone is destroyed with DestroyImmediate before the
            // clone is restored. A material assigned to this renderer from outside is therefore
            // owned by this class from then on.
            if (skinmeshRender.sharedMaterial != material)
            {
                GameObject.DestroyImmediate(skinmeshRender.sharedMaterial);
                skinmeshRender.sharedMaterial = material;
            }
            material.SetColor("_TintColor", oldColor);
            // Clears the outline that enableEdge(true) turns on.
            material.SetFloat("_Edge", 0);
            if (oldMainTex != null)
            {
                material.SetTexture("_MainTex", oldMainTex);
            }
            skinmeshRender.shadowCastingMode = mOldshadowCastingMode;
            skinmeshRender.receiveShadows = mOldReceiveShadow;
            
            // Passing level 0 hides whatever level of each type is currently shown and stores 0.
            setEquipEffect(EQUIPEFFECT_TYPE.EPEFFECT_WEAPON, 0);
            setEquipEffect(EQUIPEFFECT_TYPE.EPEFFECT_ARMOR, 0);
            enableYuanFenEquipEffects(false);
            enableEquipSoulEffects(false);
            // Children are shown again here. enableChiBang(false) then destroys any ChiBang
            // instance, so a new one has to be created after the next checkout.
            SetChildActive(true);
            enableChiBang(false, "", Vector3.zero);
            // Puts back the updateWhenOffscreen and culling values recorded by the constructor or
            // by the last AlwaysAnimation call.
            RestoreAlwaysAnimation();
        }

        /// <summary>
        /// Performs the same material swap-back as Retrieve, but only the tint is reset; _Edge and
        /// _MainTex are left as they are.
        /// </summary>
        public void restoreOldMaterial()
        {
            if (skinmeshRender.sharedMaterial != material)
            {
                GameObject.DestroyImmediate(skinmeshRender.sharedMaterial);
            }
            skinmeshRender.sharedMaterial = material;
            if (material != null)
            {
                material.SetColor("_TintColor", oldColor);
            }
        }
        /// <summary>
        /// The texture is loaded synchronously and set on whatever material the renderer currently
        /// holds. That is normally the per-instance clone, and Retrieve restores the recorded main
        /// texture.
        /// </summary>
        public void changeMaterialTexture(string textureName)
        {
            Texture2D tex = ResourceManager.loadImmediate(textureName, typeof(Texture2D), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1).Asset as Texture2D;
            if (skinmeshRender.sharedMaterial != null)
            {
                skinmeshRender.sharedMaterial.SetTexture("_MainTex", tex);
            }
        }
        
        public void changeMaterial()
        {
            // The flag only changes when at least one MaterialChange was found, so a model without
            // them keeps mMaterialChanged false.
            if (mMaterialChangeSripts.Count > 0)
            {
                foreach (MaterialChange mc in mMaterialChangeSripts)
                {
                    mc.Change();
                }
                mMaterialChanged = true;
            }
        }
        public void restoreChangeMaterial()
        {
            if (mMaterialChangeSripts.Count > 0)
            {
                foreach (MaterialChange mc in mMaterialChangeSripts)
                {
                    mc.Restore();
                }
                mMaterialChanged = false;
            }
        }

        /// <summary>
        /// Sets the shader's _Edge property to 1 or 0 on the clone. It has no effect on a material
        /// swapped in from outside.
        /// </summary>
        public void enableEdge(bool enable)
        {
            if (material != null)
            {
                material.SetFloat("_Edge", enable ? 1 : 0);
            }
        }
        /// <summary>
        /// A depth-first walk that registers particle systems, animators and MaterialChange
        /// scripts. Once a JueSeEff_ node is recorded, parentHadJueSeNode stops its descendants
        /// from being registered as separate JueSe entries, so only the outer node is toggled.
        /// </summary>
        void recusionGameObject(GameObject go, bool parentHadJueSeNode = false)
        {
            ParticleSystem ps = go.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                particleSystems.Add(ps);
                mRenderAbleGameObjects.Add(go);
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null)
            {
                // Root motion is disabled on every Animator in the hierarchy, including the
                // root's. The local variable hides the animator field.
                animator.applyRootMotion = false;
                animators.Add(animator);
            }
            MaterialChange mc = go.GetComponent<MaterialChange>();
            if (mc != null)
            {
                mMaterialChangeSripts.Add(mc);
            }

            if (!parentHadJueSeNode)
            {
                if (go.name.Contains("JueSeEff_"))
                {
                    // The id is the text between the first and second underscore: JueSeEff_12 and
                    // JueSeEff_12_a both give 12. A name such as Fx_JueSeEff_3 yields JueSeEff,
                    // and Convert.ToInt32 throws FormatException.
                    int id = Convert.ToInt32(go.name.Split('_')[1]);
                    List<GameObject> goList = null;
                    // Several nodes can share an id, so all of them are toggled together by
                    // enableJueSeEffects.
                    if (!mJueSeEffects.TryGetValue(id, out goList))
                    {
                        goList = new List<GameObject>();
                        mJueSeEffects.Add(id, goList);
                    }
                    goList.Add(go);
                    parentHadJueSeNode = true;
                }
            }
            int c = go.transform.childCount;
            for (int i = 0; i < c; ++i)
            {
                recusionGameObject(go.transform.GetChild(i).gameObject, parentHadJueSeNode);
            }
        }

        /// <summary>
        /// mEquipEffects is shared with enableEquipSoulEffects, and each object stays active while
        /// either flag is on. For example, after enableEquipSoulEffects(true), calling this with
        /// false still leaves them active.
        /// </summary>
        public void enableYuanFenEquipEffects(bool enable)
        {
            mIsOpenYuanFenEquipEffects = enable;
            int c = mEquipEffects.Count;
            for (int i = 0; i < c; ++i)
            {
                mEquipEffects[i].SetActive(mIsOpenYuanFenEquipEffects || mIsOpenEquipSoulEffects);
            }
        }
        /// <summary>
        /// An id with no recorded JueSeEff_ nodes is ignored.
        /// </summary>
        public void enableJueSeEffects(int id, bool enable)
        {
            List<GameObject> goList = null;
            if (mJueSeEffects.TryGetValue(id, out goList))
            {
                foreach (var go in goList)
                {
                    go.SetActive(enable);
                }
            }
        }
        public void enableEquipSoulEffects(bool enable)
        {
            mIsOpenEquipSoulEffects = enable;
            int c = mEquipEffects.Count;
            for (int i = 0; i < c; ++i)
            {
                mEquipEffects[i].SetActive(mIsOpenEquipSoulEffects || mIsOpenYuanFenEquipEffects);
            }
        }
        /// <summary>
        /// Retrieve puts back the receiveShadows value captured at creation.
        /// </summary>
        public void enableReceiveShadow(bool enable)
        {
            skinmeshRender.receiveShadows = enable;
        }
        /// <summary>
        /// The head bone is found through the manager's bone cache, so the model must still be
        /// registered in the pool; otherwise the lookup returns null and the error is logged. Any
        /// existing instance is replaced. When disabling, prefabName and offsetPos are not used.
        /// </summary>
        public void enableChiBang(bool enable, string prefabName, Vector3 offsetPos) 
        {
            if (enable)
            {
                Transform t = DynamicGameModelPoolManager.GetSingleton().GetBoneTransform(gameObject, "Bip001 Head");
                if (t != null)
                {
                    if (mCurChiBangGO != null)
                    {
                        GameObject.DestroyImmediate(mCurChiBangGO);
                    }
                    GameObject chibang = ResourceManager.LoadPrefab(prefabName);
                    mCurChiBangGO = GameObject.Instantiate(chibang) as GameObject;
                    // The instance is placed at offsetPos in the bone's local space with no
                    // rotation and unit scale. It takes the bone's layer so that it renders with
                    // the model.
                    mCurChiBangGO.transform.parent = t;
                    mCurChiBangGO.transform.localPosition = offsetPos;
                    mCurChiBangGO.transform.localRotation = Quaternion.identity;
                    mCurChiBangGO.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(mCurChiBangGO, t.gameObject.layer);
                    mCurChiBangGO.SetActive(mChildActive);
                }
                else
                {
                    Debug.LogError("Can't find chiBang bone : Bip001 Spine1!");
                }
            }
            else
            {
                // The field keeps the destroyed reference, but Unity's overloaded == treats a
                // destroyed object as null, so later checks see no instance.
                if (mCurChiBangGO != null)
                {
                    GameObject.DestroyImmediate(mCurChiBangGO);
                }
            }
        }
        /// <summary>
        /// Only affects the current instance. A later enableChiBang creates a fresh one whose
        /// Animator is in its prefab state.
        /// </summary>
        public void disableChiBangAnimation()
        {
            if (mCurChiBangGO != null)
            {
                Animator anim = mCurChiBangGO.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.enabled = false;
                }
            }
        }
        /// <summary>
        /// The current values are recorded before being forced. Calling this twice without
        /// RestoreAlwaysAnimation in between records the forced values, and a restore then leaves
        /// them forced.
        /// </summary>
        public void AlwaysAnimation()
        {
            SkinnedMeshRenderer render = SkinmeshRender as SkinnedMeshRenderer;
            if (render != null)
            {
                mOldUpdateWhenOffscreen = render.updateWhenOffscreen;
                render.updateWhenOffscreen = true;
            }
            if (Animator != null)
            {
                mOldAnimatorCullingMode = Animator.cullingMode;
                Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            }
        }
        public void RestoreAlwaysAnimation()
        {
            SkinnedMeshRenderer render = SkinmeshRender as SkinnedMeshRenderer;
            if (render != null)
            {
                render.updateWhenOffscreen = mOldUpdateWhenOffscreen;
            }
            if (Animator != null)
            {
                Animator.cullingMode = mOldAnimatorCullingMode;
            }
        }
        public void setEquipEffect(EQUIPEFFECT_TYPE type, int level)
        {
            // Asking for the level already stored does nothing, even if its objects were hidden by
            // other means.
            if (mCurEquipEffect[type] == level)
            {
                return;
            }
            List<GameObject> goList = null;
            if (level == 0) // 脱下装备
            {
                if (mEqiupEffects[type].TryGetValue(mCurEquipEffect[type], out goList))
                {
                    for (int i = 0; i < goList.Count; ++i)
                        goList[i].SetActive(false);
                }
                mCurEquipEffect[type] = level;
                return;
            }
            // The current level is hidden first, so that it is off even when the fallback below
            // lands on a different level.
            if (mEqiupEffects[type].TryGetValue(mCurEquipEffect[type], out goList))
            {
                for (int i = 0; i < goList.Count; ++i)
                    goList[i].SetActive(false);
            }
            // The fallback works like this. If level 3 is requested and only level 1 has effects,
            // levels 3, 2 and 1 are tried and level 1 is opened. If nothing matches down to level
            // 0, the loop stops and the stored current level becomes 0.
            while (!OpenEquipEffect(type, level))
            {
                if (level == 0)
                {
                    mCurEquipEffect[type] = 0;
                    break;
                }
                --level;
            }
        }
        public int GetEquipEffect(EQUIPEFFECT_TYPE type)
        {
            return mCurEquipEffect[type];
        }
        /// <summary>
        /// Shows the level's objects and stores the level only when that level has a list. A level
        /// with an empty list still counts as found.
        /// </summary>
        bool OpenEquipEffect(EQUIPEFFECT_TYPE type, int level)
        {
            List<GameObject> goList = null;
            if (mEqiupEffects[type].TryGetValue(level, out goList))
            {
                for (int i = 0; i < goList.Count; ++i)
                    goList[i].SetActive(true);
                mCurEquipEffect[type] = level;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only direct children are toggled. Children carrying CollisionScript or AudioSource keep
        /// their state, and the root itself stays as it is. The ChiBang instance follows the same
        /// value.
        /// </summary>
        public void SetChildActive(bool active)
        {
            mChildActive = active;
            int c = gameObject.transform.childCount;
            for (int i = 0; i < c; ++i)
            {
                if (gameObject.transform.GetChild(i).gameObject.GetComponent<CollisionScript>() == null && gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>() == null)
                    gameObject.transform.GetChild(i).gameObject.SetActive(active);
            }
            if (mCurChiBangGO != null)
            {
                mCurChiBangGO.SetActive(active);
            }
        }

        /// <summary>
        /// Requires characterController, since both radii are read from it. For a controller radius
        /// of 0.5, the agent gets 0.4 and the obstacle gets 0.5.
        /// </summary>
        public void AddNavAgentAndObstacle()
        {
            if (navMeshAgent == null)
            {
                navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
                navMeshAgent.enabled = false;
            }
            if (navMeshObstacle == null)
            {
                navMeshObstacle = gameObject.AddComponent<NavMeshObstacle>();
                navMeshObstacle.enabled = false;
            }

            // 配置_mNavAgent和_mNavObs的参数，否则会因为重叠而导致NavMeshAgent丢失路径以及CharacterController碰撞到地形后停止移动的问题。
            navMeshAgent.radius = characterController.radius * 0.8f;
            navMeshObstacle.shape = NavMeshObstacleShape.Capsule;
            navMeshObstacle.radius = characterController.radius;
            // With carving on, the obstacle cuts the nav mesh after it has been stationary for 0.1
            // seconds.
            navMeshObstacle.carving = true;
            navMeshObstacle.carvingTimeToStationary = 0.1f;
        }

        /// <summary>
        /// Removes the components entirely instead of disabling them, and clears the fields so that
        /// AddNavAgentAndObstacle will add new ones.
        /// </summary>
        public void RemoveNavAgentAndObstacle()
        {
            if (navMeshAgent != null)
            {
                GameObject.DestroyImmediate(navMeshAgent);
                navMeshAgent = null;
            }
            if (navMeshObstacle != null)
            {
                GameObject.DestroyImmediate(navMeshObstacle);
                navMeshObstacle = null;
            }
        }
    }
    public class DynamicGameModelPoolManager : Singleton<DynamicGameModelPoolManager>
    {
        private Dictionary<string, List<PreDynamicGameModel>> dynamicGameModelPool = null;//key为gameobj的名字,貌似存的是数字

        /// <summary>
        /// Maps each pooled instance back to its wrapper. increasePool adds to this map and
        /// ClearUnusedPreload removes from it together with dynamicGameModelPool, so the two maps
        /// stay in step.
        /// </summary>
        private Dictionary<GameObject, PreDynamicGameModel> quickFindPool = null;

        private GameObject poolRoot = null;
        public GameObject PoolRoot
        {
            get
            {
                return poolRoot;
            }
            set
            {
                poolRoot = value;
            }
        }

        /// <summary>
        /// Calling this again replaces both maps and creates a new root. Existing instances stay
        /// under the old root and are no longer found.
        /// </summary>
        public void Init()
        {
            dynamicGameModelPool = new Dictionary<string, List<PreDynamicGameModel>>();
            quickFindPool = new Dictionary<GameObject, PreDynamicGameModel>();
            // While playing, the root survives scene loads, and every pooled instance is parented
            // to it.
            poolRoot = new GameObject("DGameModelPoolRoot");
            if (Application.isPlaying)
                GameObject.DontDestroyOnLoad(poolRoot);

            allPreloadModelPrefabs = new Dictionary<string, PreloadModel>();
        }
        /// <summary>
        /// 立刻获得一个对象(如果对象池里没有对象就立刻加载！这样是会不平滑的！)
        /// </summary>
        /// <param name="resName"></param>
        /// <returns></returns>
        public PreDynamicGameModel getDynamicModelInstant(string resName, int count = 1, bool isMonster = true)
        {
            // If the name is known, the first entry with Used false is checked out and activated.
            // Otherwise count new instances are created and the recursive call returns the first
            // of them. For example, if both existing entries are in use and count is 3, three are
            // added, one is returned and two stay idle.
            if (dynamicGameModelPool.ContainsKey(resName))
            {
                PreDynamicGameModel model = dynamicGameModelPool[resName].Find(x => { return !x.Used; });
                if (model != null)
                {
                    model.Used = true;
                    model.GameObj.SetActive(true);
                    return model;
                }
            }
            increasePool(resName, count, isMonster);
            return getDynamicModelInstant(resName);
        }
        public void RetrieveInstant(GameObject go)
        {
            // A GameObject the pool did not create only produces an error log. Retrieve does not
            // check Used, so retrieving twice just resets the state again.
            if (quickFindPool.ContainsKey(go))
            {
                quickFindPool[go].Retrieve();
                return;
            }
            Debug.LogError("dynamic gamemodel want retrieve,but not init once!");
            return;
        }
        
        private void increasePool(string resName, int count = 1, bool isMonster = false)
        {
            // The pool key is resName as passed, while each wrapper's PrefabName is the loaded
            // asset's own name.
            GameObject res = ResourceManager.LoadPrefab(resName);
            if (!res)
            {
                Debug.LogError("Can't not get prefab " + resName + " in FxDynamicModel::Create");
            }
            if (!dynamicGameModelPool.ContainsKey(resName))
            {
                List<PreDynamicGameModel> value = new List<PreDynamicGameModel>();
                dynamicGameModelPool.Add(resName, value);
            }
            for (int i = 0; i < count; ++i)
            {
                GameObject newGo = GameObject.Instantiate(res) as GameObject;
                if (Application.isPlaying)
                    GameObject.DontDestroyOnLoad(newGo);
                newGo.transform.parent = poolRoot.transform;
                // The holder is added before the wrapper is built, so the constructor finds it
                // with GetComponent.
                GameObjectHolder goHolder = newGo.AddComponent<GameObjectHolder>();
                goHolder.animator = newGo.GetComponent<Animator>();
                // The wrapper is built while the instance is still active, and the instance is
                // hidden afterwards.
                PreDynamicGameModel newModel = new PreDynamicGameModel(newGo);
                newGo.SetActive(false);
                newModel.PrefabName = res.name;
                newModel.isMonster = isMonster;
                dynamicGameModelPool[resName].Add(newModel);
                quickFindPool.Add(newGo, newModel);
            }
        }

        public PreDynamicGameModel getPreDynamicGameModel(GameObject go)
        {
            PreDynamicGameModel model = null;
            if (quickFindPool.TryGetValue(go, out model))
            {
                return model;
            }
            return null;
        }
        /// <summary>
        /// Only pooled instances get a bone lookup and a cache entry. For any other GameObject,
        /// null is returned without searching.
        /// </summary>
        public Transform GetBoneTransform(GameObject gameObj, string boneName)
        {
            Transform t = null;
            PreDynamicGameModel model = getPreDynamicGameModel(gameObj);
            if (model != null && (!model.Bones.TryGetValue(boneName, out t)))
            {
                t = UnityUtils.GetBoneTransform(gameObj, boneName);
                model.Bones.Add(boneName, t);
            }
            return t;
        }

        private struct PreloadModel
        {
            public int mCount;
            public bool mIsMonster;
            public PreloadModel(int count, bool isMonster)
            {
                mCount = count;
                mIsMonster = isMonster;
            }
        }
        Dictionary<string, PreloadModel> allPreloadModelPrefabs = null;
        /// <summary>
        /// The name is first converted by LodModelManager.getLodName. Only the first request per
        /// name is kept: adding A with 3 and then A with 5 preloads 3.
        /// </summary>
        public void addPreloadModelNmberPrefab(string name, int count, bool isMonster = false)
        {
            name = LodModelManager.GetSingleton().getLodName(name);
            if (!allPreloadModelPrefabs.ContainsKey(name))
            {
                allPreloadModelPrefabs.Add(name, new PreloadModel(count, isMonster));
            }
        }
        /// <summary>
        /// Instances are created over several frames. After every 10 entries the coroutine yields
        /// one frame, so with 25 entries it pauses after entries 10 and 20, and progress rises by
        /// 0.04 per entry. The dictionary must not be changed while the coroutine is suspended,
        /// since enumerating a changed Dictionary throws.
        /// </summary>
        public IEnumerator PreLoadPrefab()
        {
            int oneFrameCurCount = 0;
            int oneFrameMaxCount = 10;
            int curCount = 0;
            int allCount = allPreloadModelPrefabs.Count;
            if (allCount == 0)
            {
                PreLoadManager.GetSingleton().CurPreloadModelPrefabProgress = 1;
            }
            foreach (var kv in allPreloadModelPrefabs)
            {
                ++curCount;
                ++oneFrameCurCount;
                // mCount instances are created only when no idle instance of that name already
                // exists; otherwise an existing one is reused and nothing is added.
                PreDynamicGameModel pdgm = getDynamicModelInstant(kv.Key, kv.Value.mCount, kv.Value.mIsMonster);
                if (oneFrameCurCount >= oneFrameMaxCount)
                {
                    oneFrameCurCount = 0;
                    yield return null;
                }
                // The instance stays active across the yield and is retrieved afterwards, so a
                // pause can leave up to one instance visible for a frame.
                this.RetrieveInstant(pdgm.GameObj);

                PreLoadManager.GetSingleton().CurPreloadModelPrefabProgress = ((float)curCount) / ((float)allCount);
            }
            allPreloadModelPrefabs.Clear();
        }
        /// <summary>
        /// Performs the same preload as PreLoadPrefab within a single call, with no yielding and no
        /// progress updates.
        /// </summary>
        public void PreLoadPrefabForOneUnit()
        {
            foreach (var kv in allPreloadModelPrefabs)
            {
                PreDynamicGameModel pdgm = getDynamicModelInstant(kv.Key, kv.Value.mCount, kv.Value.mIsMonster);
                this.RetrieveInstant(pdgm.GameObj);
            }
            allPreloadModelPrefabs.Clear();
        }
        public void ClearUnusedPreload()
        {
            // Candidates are collected first and removed in a second pass, which keeps the pool
            // lists unchanged while they are being enumerated.
            Dictionary<PreDynamicGameModel, string> cleanArr = new Dictionary<PreDynamicGameModel, string>();
            foreach (var kv in dynamicGameModelPool)
            {
                List<PreDynamicGameModel> arr = kv.Value;
                int arrCount = arr.Count;
                for (int i = 0; i < arrCount; ++i)
                {
                    // With mClearAll set, every idle entry is removed; otherwise only idle entries
                    // marked isMonster are removed. Entries in use are always kept.
                    if (PreLoadManager.GetSingleton().mClearAll)
                    {
                        if (!arr[i].Used)
                            cleanArr.Add(arr[i], kv.Key);
                    }
                    else
                    {
                        if (!arr[i].Used && arr[i].isMonster )
                            cleanArr.Add(arr[i], kv.Key);
                    }
                }
            }
            foreach (var kv in cleanArr)
            {
                List<PreDynamicGameModel> arr = null;
                if (dynamicGameModelPool.TryGetValue(kv.Value, out arr))
                {
                    // The entry is removed from both maps before its GameObject is destroyed, and
                    // Destory then frees the material clone and the ChiBang instance. Name keys
                    // whose lists become empty remain in the pool.
                    arr.Remove(kv.Key);
                    quickFindPool.Remove(kv.Key.GameObj);
                    GameObject.DestroyImmediate(kv.Key.GameObj);
                    kv.Key.Destory();
                }

            }
            cleanArr.Clear();
        }
        /// <summary>
        /// Only the lookup maps are cleared. The instances and the pool root remain in the scene,
        /// RetrieveInstant no longer finds them, and pending preload requests are kept.
        /// </summary>
        public void UnInit()
        {
            dynamicGameModelPool.Clear();
            quickFindPool.Clear();
        }
        /// <summary>
        /// Counts checked-out entries across all names. Both lines are written with Debug.LogError.
        /// </summary>
        public void DebugLog()
        {
            int usedCount = 0;
            Debug.LogError("---------------------------------------");
            foreach (var kv in dynamicGameModelPool)
            {
                foreach (var v in kv.Value)
                    if (v.Used)
                        usedCount++;
            }
            Debug.LogError("DynamicGameModelPoolManager used count " + usedCount);
        }
    }
}
