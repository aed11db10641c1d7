/*
 * Wraps a particle-effect GameObject with a lifetime and an optional Skill. Create takes the
 * object from the particle pool in play mode or instantiates the prefab otherwise, caches its
 * collider, rigidbody and scripts, and reads the lifetime from EffectScript. Update is then called
 * each tick with a frame delta: it advances mCurrentTime and sets mIsDead from the lifetime or
 * from the Skill. In edit mode or during movie playback it also steps Animators, particles and
 * sound by hand. A helper component destroys its object after an unscaled delay, and an
 * environment manager keeps event-created effects on a follow transform.
 */
namespace PridaTec
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
    using ResourceControl;

    /// <summary>
    /// Removes its own GameObject once mDelayTime seconds of unscaled time have passed, so
    /// Time.timeScale does not stretch the delay.
    /// </summary>
    public class DelayDestorySelf : MonoBehaviour
    {
        /// <summary>
        /// Compared with a strict greater-than, so with 0 the object goes on the first frame that
        /// has a positive delta.
        /// </summary>
        public float mDelayTime = 0.0f;
        /// <summary>
        /// When set, destroying this object turns the scene gray effect off for it.
        /// </summary>
        public bool mLight = false;
        /// <summary>
        /// Accumulated unscaled seconds since the component started updating.
        /// </summary>
        private float mDeltaTime = 0.0f;

        void Update() 
        {
            mDeltaTime += Time.unscaledDeltaTime;
            if (mDeltaTime > mDelayTime)
            {
                // DestroyImmediate removes the object within this frame, and OnDestroy below runs
                // as part of it.
                DestroyImmediate(gameObject);
            }
        }

        void OnDestroy()
        {
            if(mLight)
            {
                Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, gameObject);
            }
        }
    }

    public class FxEffect
    {
        /// <summary>
        /// Takes the next value of the static counter, so the first effect gets mID 1 and each
        /// later one the next integer.
        /// </summary>
        public FxEffect(string resName)
        {
            mGuid++;
            mID = mGuid;            
            mTemplateName = resName;
        }

        /// <summary>
        /// 特效生命周期，默认2秒
        /// </summary>
        public float LifeTime
        {
            get { return mLifeTime; }
            set {mLifeTime = value;}
        }

        /// <summary>
        /// Must run before Update, SetSpeed or SetLayer, which all use mEffectObj. It overwrites
        /// mLifeTime, so a LifeTime set before Create is replaced.
        /// </summary>
        public void Create()
        {
            mName = mTemplateName;

            GameObject effectObj = null;

            if (Application.isPlaying)
            {
                // In play mode the object comes from ParticlePoolManager rather than a fresh
                // instance.
                effectObj = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant(mTemplateName).ParticleGO;
            }
            else
            {
                GameObject prefab = ResourceManager.LoadPrefab(mTemplateName);
                if (prefab == null)
                {
                    Debug.LogError("prefab " + mTemplateName + " is not existed");
                }
                effectObj = GameObject.Instantiate<GameObject>(prefab);
                if (!effectObj)
                {
                    Debug.LogError("Instantiate " + mTemplateName + " failed");
                }
            }
            mEffectObj = effectObj;
            mEffectObj.name = mName;

            // Taken together with the inner test, the child walk runs during movie playback, or
            // outside play mode when mBeginTime is non-zero or the editor is running. In play mode
            // without a movie it never runs, so mParticleSystemGameObjList stays empty there.
            if (mBeginTime != 0 || Application.isEditor || MovieManager.mIsPlaing)
            {
                if (!(Application.isPlaying && !MovieManager.mIsPlaing))
                {
                    RecusionParticleSystemObject(mEffectObj);
                }
            }

            if (Application.isPlaying)
            {
                // Play mode reads components cached on the pool entry instead of calling
                // GetComponent on each create.
                PreParticleGameObject pobj = Singleton<ParticlePoolManager>.GetSingleton().getPreParticleGameObject(mEffectObj);
                mRigidBody = pobj.RigidBody;
                mCollider = pobj.Collider;
                if (mCollider != null)
                {
                    // The collider starts disabled in both branches.
                    mCollider.enabled = false;
                }
                mCollisionScript = pobj.CollisionScript;
                mEffectScript = pobj.EffectScript;
                mEffectSound = pobj.EffectSound;
            }
            else
            {
                if (mEffectObj.GetComponent<Collider>())
                {
                    mEffectObj.GetComponent<Collider>().enabled = false;
                }
                mRigidBody = mEffectObj.GetComponent<Rigidbody>();
                mCollider = mEffectObj.GetComponent<Collider>();
                mCollisionScript = mEffectObj.GetComponent<CollisionScript>();
                mEffectScript = mEffectObj.GetComponent<EffectScript>();
                mEffectSound = mEffectObj.GetComponent<EffectSoundScript>();
            }

            if (mEffectScript == null)
            {
                // A negative lifetime means Update never marks the effect dead by time alone.
                mLifeTime = -1;
            }
            else
            {
                mLifeTime = mEffectScript.lifeTime;
                // Disabling the script stops Unity from calling its per-frame callbacks; its
                // lifeTime is applied through mLifeTime in Update instead.
                mEffectScript.enabled = false;
            }
            if (mEffectSound != null)
            {
                mEffectSound.Reset();
            }
        }

        /// <summary>
        /// Only clears state and references; it does not destroy mEffectObj. The flag is reset
        /// after removal, so a second call does not remove again.
        /// </summary>
        public void Dispose()
        {
            mIsDisposed = true;

            if(mIsIgnoreTimeControl)
            {
                Singleton<SceneEffectManager>.GetSingleton().RemoveTimeIgnoreFxEFfects(this);
            }
            mIsIgnoreTimeControl = false;

            mFxSkill = null;
            mSkillBeginTarget = null;
        }

        /// <summary>
        /// Depth-first walk that collects every object with a ParticleSystem or Animator into
        /// mParticleSystemGameObjList and prepares it for manual stepping.
        /// </summary>
        public void RecusionParticleSystemObject(GameObject gameObject)
        {
            if (gameObject)
            {
                ParticleSystem particleComp = gameObject.GetComponent<ParticleSystem>();
                Animator particleAnimatorComp = gameObject.GetComponent<Animator>();


                //更新动作
                if ((particleComp != null || particleAnimatorComp != null))
                {
                    mParticleSystemGameObjList.Add(gameObject);

                    if (particleAnimatorComp != null && mBeginTime != 0)
                        particleAnimatorComp.Update(mBeginTime);
                }

                if (MovieManager.mIsPlaing)
                {
                    if (null != particleComp)
                    {
                        // Simulate with time 0, no children and restart true resets this system to
                        // its start. Children are reached through the recursion, not through
                        // withChildren.
                        particleComp.Simulate(0, false, true, false);
                    }

                    if (null != particleAnimatorComp)
                    {
                        // A disabled Animator is not advanced by Unity, so Update is the only
                        // thing that moves it during a movie.
                        particleAnimatorComp.enabled = false;
                    }
                }
            }

            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                GameObject childGameObject = gameObject.transform.GetChild(i).gameObject;
                if (childGameObject)
                {
                    RecusionParticleSystemObject(childGameObject);
                }
            }
        }

        /// <summary>
        /// Fast-forwards each Animator cached on the pool entry by mBeginTime; with mBeginTime 0
        /// nothing is changed.
        /// </summary>
        public void updateAnimComp(GameObject effectObj)
        {
            PreParticleGameObject particleObj = Singleton<ParticlePoolManager>.GetSingleton().getPreParticleGameObject(effectObj);
            foreach (Animator animComp in particleObj.Animators)
            {
                if (mBeginTime != 0)
                {
                    animComp.Update(mBeginTime);
                }
            }
        }

        /// <summary>
        /// Builds the Skill that controls this effect's death from then on. A curTime above -1
        /// presets both the skill clock and the collider creation time; the default -1 keeps the
        /// builder's values.
        /// </summary>
        public void CreatSkillUnit(FxDynamicModel userFxModel, SkillBuilder skillBuilder, bool hasCollide = true, int skillGuid = 0, float curTime = -1.0f)
        {
            mSkill = skillBuilder.Build(this, userFxModel, hasCollide, skillGuid);

            if (curTime > -1.0f)
            {
                mSkill.mCurTime = curTime;
                mSkill.mColCreateTime = curTime;
            }
        }

        public GameObject GetEffectObj()
        {
            return mEffectObj;
        }

        public void SetDead()
        {
            mIsDead = true;
        }

        public void SetLayer(int layer)
        {
            NGUITools.SetLayer(mEffectObj, layer);
        }

        public void Update(float deltaTime)
        {
            // Unity's overloaded bool check also returns early when the object has been destroyed.
            if (!mEffectObj)
            {
                return;
            }
            if (mSourceModel != null)
            {
                // Effects bound to a source model use a delta that SceneEffectManager adjusts for
                // that model's object.
                deltaTime = Singleton<SceneEffectManager>.GetSingleton().adjustedDeltaTime(deltaTime, mSourceModel.GetGameObject());
            }

            mCurrentTime += deltaTime;
            // Example: mLifeTime 2 and four updates of 0.5 give mCurrentTime 2.0, so the effect is
            // dead on the fourth update.
            if (mCurrentTime >= mLifeTime && mLifeTime >= 0)
            {
                mIsDead = true;
            }

            if (mSkill != null)
            {
                // When a Skill exists, its IsDead replaces the result of the lifetime check and of
                // any SetDead call.
                mIsDead = mSkill.IsDead;
            }

            if (!Application.isPlaying || MovieManager.mIsPlaing)
            {
                foreach (GameObject go in mParticleSystemGameObjList)
                {
                    Animator animComp = go.GetComponent<Animator>();
                    if (null != animComp)
                        animComp.Update(deltaTime);
                }

                if (mEffectSound != null)
                {
                    mEffectSound.EditorUpdate(deltaTime);
                }
            }

            if (Application.isEditor && mRigidBody != null) 
            {
                // In the editor the transform is copied from the rigidbody position on each
                // update.
                mEffectObj.transform.position = mRigidBody.position;
            } 

            if (!Application.isPlaying || MovieManager.mIsPlaing)
            {
                for (int i = 0; i < mParticleSystemGameObjList.Count; ++i)
                {
                    GameObject go = mParticleSystemGameObjList[i];
                    if (go && go.GetComponent<ParticleSystem>())
                    {
                        // Simulate with restart false advances each collected system by deltaTime
                        // from where it is. withChildren is false because children are already in
                        // the list.
                        go.GetComponent<ParticleSystem>().Simulate(deltaTime, false, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a visible primitive matching a box or sphere collider under the effect object;
        /// other collider types get nothing.
        /// </summary>
        public void CreateColliderDebugRender()
        {
            if (mCollider != null && mEffectObj != null && mSkill != null)
            {
                string typeName = mCollider.GetType().ToString();
                // The runtime type is compared by its full name, so only these two exact types are
                // drawn.
                if (typeName == "UnityEngine.BoxCollider")
                {
                    BoxCollider boxCollider = mCollider as BoxCollider;
                    GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    // The primitive's own collider is removed at once so the debug shape adds no
                    // physics.
                    UnityEngine.Object.DestroyImmediate(cube.GetComponent<Collider>());
                    cube.transform.parent = mEffectObj.transform;
                    cube.transform.localPosition = boxCollider.center;
                    cube.transform.localRotation = Quaternion.identity;
                    // Unity's cube primitive is one unit on each side, so the box size can be used
                    // directly as scale.
                    cube.transform.localScale = boxCollider.size;
                    Material mat = ResourceManager.loadImmediate("PhysicsRender", typeof(Material), ResourceType.ASSET, "Resources").Asset as Material;
                    if (mat != null)
                    {
                        // If the material fails to load, the primitive keeps its default material.
                        cube.GetComponent<Renderer>().sharedMaterial = mat;
                    }
                }
                else if (typeName == "UnityEngine.SphereCollider")
                {
                    SphereCollider sphereCollider = mCollider as SphereCollider;
                    float r = sphereCollider.radius;
                    GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    UnityEngine.Object.DestroyImmediate(sphere.GetComponent<Collider>());
                    sphere.transform.parent = mEffectObj.transform;
                    sphere.transform.localPosition = sphereCollider.center;
                    sphere.transform.localRotation = Quaternion.identity;
                    // Unity's sphere primitive has diameter 1, so scale 2r gives radius r; for
                    // example r 0.5 gives scale 1.
                    sphere.transform.localScale = new Vector3(r * 2, r * 2, r * 2);
                    Material mat = ResourceManager.loadImmediate("PhysicsRender", typeof(Material), ResourceType.ASSET, "Resources").Asset as Material;
                    if (mat != null)
                    {
                        sphere.GetComponent<Renderer>().sharedMaterial = mat;
                    }
                }
            }
        }

        /// <summary>
        /// Dispose undoes this registration, using mIsIgnoreTimeControl to know whether one exists.
        /// </summary>
        public void SetIgnoreTimeControl()
        {
            Singleton<SceneEffectManager>.GetSingleton().AddTimeIgnoreFxEffects(this);
            mIsIgnoreTimeControl = true;
        }

        public void SetSpeed(float speed)
        {
            // Speeds within 0.000001 of the current one are ignored, so repeated calls do no pool
            // lookup.
            if(Mathf.Abs(mSpeed - speed) < 0.000001)
            {
                return;
            }
            mSpeed = speed;

            PreParticleGameObject preGameObj = Singleton<ParticlePoolManager>.GetSingleton().getPreParticleGameObject(mEffectObj);
            // mSpeed is stored first, but the speed only reaches the particles when the pool knows
            // this object and marks it used.
            if(preGameObj != null && preGameObj.Used)
            {
                preGameObj.SetSpeed(speed);
            }
        }

        public void RestoreMovieEffectSimulate()
        {
            // Restarts each collected particle system without children, since each child is in the
            // list itself.
            foreach (GameObject go in mParticleSystemGameObjList)
            {
                ParticleSystem particle = go.GetComponent<ParticleSystem>();
                if (particle != null)
                {
                    particle.Play(false);
                }
            }
        }



        /// <summary>
        /// Set by the lifetime check or SetDead, or replaced by the Skill's state in Update.
        /// </summary>
        public bool mIsDead = false;

        /// <summary>
        /// Default 2 seconds, replaced by Create from EffectScript or by -1.
        /// </summary>
        private float mLifeTime = 2.0f;

        /// <summary>
        /// 特效名,加载prefab后填写的值
        /// </summary>
        public string mName;

        /// <summary>
        /// 是否继承skill的比重
        /// </summary>
        public bool mInheritRotate = true;

        /// <summary>
        /// 特效偏移量(真实坐标）
        /// </summary>
        public Vector3 mOffPos = new Vector3(0, 0, 0);

        /// <summary>
        /// 特效偏移角度(真实坐标）
        /// </summary>
        public Quaternion mOffRot = Quaternion.identity;

        /// <summary>
        /// 特效偏移放缩(真实坐标）
        /// </summary>
        public Vector3 mOffScale = new Vector3(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// 特效数据类型
        /// </summary>
        public SKILL_TYPE mSkillType = SKILL_TYPE.PHY_SKILL;

        public FxSkill mFxSkill;

        public int mID;

        /// <summary>
        /// 子弹近战时 与Unit交互的 ID
        /// </summary>
        public int mRemoteID = 0;

        /// <summary>
        /// Shared by all instances; only the constructor changes it.
        /// </summary>
        private static int mGuid = 0;

        /// <summary>
        /// 播放速度
        /// </summary>
        public float mSpeed = 1.0f;

        public bool mHasCreateSkillBuilderEvent = false;

        private GameObject mEffectObj;

        /// <summary>
        /// Filled only by RecusionParticleSystemObject and read by Update and
        /// RestoreMovieEffectSimulate.
        /// </summary>
        [System.NonSerialized]
        public List<GameObject> mParticleSystemGameObjList = new List<GameObject>();

        private string mTemplateName;

        /// <summary>
        /// Seconds accumulated by Update and compared with mLifeTime.
        /// </summary>
        private float mCurrentTime;

        /// <summary>
        /// Start offset in seconds applied to Animators; zero means start at the beginning.
        /// </summary>
        public float mBeginTime;

        public bool mUpdateSelf = false;

        public EffectSoundScript mEffectSound;

        public EffectScript mEffectScript;

        public Rigidbody mRigidBody;

        public Collider mCollider;

        public Transform mParentTrans;

        /// <summary>
        /// 碰撞信息：碰撞时间、碰撞贴图类型、碰撞效果名字
        /// </summary>
        public CollisionScript mCollisionScript;

        public FxDynamicModel mSourceModel;

        public Skill mSkill;

        public string mSkillName;

        /// <summary>
        /// True while this effect is in SceneEffectManager's time-ignore set.
        /// </summary>
        public bool mIsIgnoreTimeControl = false;

        public FxDynamicModel mSource;

        public uint mSkillId;

        public int mSkillGUID;

        public Skill.SkillCollisionTargetType mSkillCollisionTargetType;

        public Unit mSkillBeginTarget;

        public bool mIsDisposed = false;

        /// <summary>
        /// 人物移动特效
        /// </summary>
        public bool mUnFastDie = false;
    }

    /// <summary>
    /// Pairs an effect with the transform whose position it copies each Update.
    /// </summary>
    internal class EffectInfo
    {
        internal FxEffect mEffect;
        internal Transform mFollowNode;

        internal EffectInfo(FxEffect effect,Transform followNode)
        {
            mEffect = effect;
            mFollowNode = followNode;
        }
    }

    /// <summary>
    /// Manages effects created and removed by events from the CreateEffectForEnviroment component,
    /// keyed by prefab name.
    /// </summary>
    public class FxEffectEnviromentManager : Singleton<FxEffectEnviromentManager>
    {
        GameObject mEnviromentNode = null;

        GameObject mEditorRoleNode = null;

        CreateEffectForEnviroment mCreateEffect = null;

        Dictionary<string,EffectInfo> createdEffects = new Dictionary<string, EffectInfo>();

        /// <summary>
        /// With isEditor the editor role object becomes the follow target for every created effect;
        /// otherwise it stays null.
        /// </summary>
        public void Init(bool isEditor = false)
        {
            if(isEditor)
            {
                mEditorRoleNode = GameObject.Find("Role1_Editor");
            }
        }

        /// <summary>
        /// Each call subscribes creatEffect and removeEffect again on the component found.
        /// </summary>
        public void ResetCreateEffectEnv()
        {
            mEnviromentNode = GameObject.Find("EnviromentNode");
            if (mEnviromentNode != null)
            {
                mCreateEffect = mEnviromentNode.GetComponent<CreateEffectForEnviroment>();
                if (mCreateEffect != null)
                {
                    mCreateEffect.CreateEffectEvent += new CreateEffectForEnviroment.CreateEffectEventDelegate(creatEffect);
                    mCreateEffect.RemoveEffectEvent += new CreateEffectForEnviroment.RemoveEffectEventDelegate(removeEffect);
                }
            }
        }

        /// <summary>
        /// The follow target is the main commander's model when no editor role node exists,
        /// otherwise the editor role node. An effect already stored under this name is removed
        /// first, so the Add below cannot hit a duplicate key.
        /// </summary>
        public void creatEffect(string effectPrefabName)
        {
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            GameObject mainCharactor = null;
            if (mEditorRoleNode == null)
            {
                mainCharactor = playState.BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject();
            }

            if(createdEffects.ContainsKey(effectPrefabName))
            {
                removeEffect(effectPrefabName);
            }

            EffectInfo info = new EffectInfo(FxEffectManager.Instance().CreateEffectToScene(effectPrefabName, null, Vector3.zero,
                Quaternion.identity, Vector3.one, false, null, true, false, false), mainCharactor != null ? mainCharactor.transform : mEditorRoleNode.transform);
            createdEffects.Add(effectPrefabName,info);
        }

        /// <summary>
        /// Names that were never created are ignored.
        /// </summary>
        public void removeEffect(string effectPrefabName)
        {
            EffectInfo info = null;
            if(createdEffects.TryGetValue(effectPrefabName,out info))
            {
                FxEffectManager.Instance().DestroyEffect(info.mEffect);
                createdEffects.Remove(effectPrefabName);
            }
        }

        public void Update()
        {
            // Only position is copied; rotation and scale of the effect are left as they are.
            foreach(KeyValuePair<string,EffectInfo> kv in createdEffects)
            {
                if(kv.Value.mFollowNode != null)
                {
                    kv.Value.mEffect.GetEffectObj().transform.position = kv.Value.mFollowNode.position;
                }
            }
        }
    }
}
