/*
 * Keeps one shared registry of live particle effects: it creates them in world space, relative to
 * a model or on a bone, runs them each frame and destroys them. Update advances the live ones and
 * gathers the dead ones into mDeadEffects, which HandleDelete then destroys, so HandleDelete
 * belongs after Update in the same frame. When more than 20 effects are tracked in some region
 * types, Update also marks short-lived effects dead to cut the load. Init must run first: it
 * creates EffectSceneNode, the parent that scene-space effects use. A few selection and leader
 * markers are single cached objects that are created once, then moved to a new parent and shown or
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Only one instance exists; it is reached through Instance(), because the constructor is
    /// private.
    /// </summary>
    public class FxEffectManager
    {
        /// <summary>
        /// Holds every effect returned by the three Create methods. Only DestroyEffect removes
        /// entries, so code that loops over this list must not call DestroyEffect inside that loop.
        /// </summary>
        private List<FxEffect> mEffectMap = new List<FxEffect>();
        /// <summary>
        /// Rebuilt at the start of each Update and read by HandleDelete. Effects listed here are
        /// still in mEffectMap until they are destroyed.
        /// </summary>
        public List<FxEffect> mDeadEffects = new List<FxEffect>();


        /// <summary>
        /// These four fields are marker objects created on first use and then reused. They are
        /// shown and hidden with SetActive rather than destroyed.
        /// </summary>
        private GameObject mPickedRoleEffect;
        private GameObject mPickedPosEffect;
        private GameObject mCommanderEffect;//队长特效
        private GameObject mPickedWJEffectOfBattlefield;
        private static FxEffectManager m_instance = null;

        public Transform EffectSceneNode { get; set; }

        private FxEffectManager()
        {

        }

        /// <summary>
        /// Creates the instance on the first call; every later call returns that same object.
        /// </summary>
        public static FxEffectManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new FxEffectManager();
            }
            return m_instance;
        }

        /// <summary>
        /// The root node is created only if it is missing, so repeated calls keep one node. The
        /// optimisation list is read each time into a static dictionary, and entries already
        /// present are reported as duplicates and skipped.
        /// </summary>
        public void Init()
        {
            if (EffectSceneNode == null)
            {
                EffectSceneNode = new GameObject().transform;
                if (!EffectSceneNode)
                {
                    Debug.LogError("Instantiate gameEffectNode failed");
                }
                EffectSceneNode.name = "GameEffectNode";
                EffectSceneNode.position = new Vector3(0, 0, 0);
                if (Application.isPlaying)
                {
                    // DontDestroyOnLoad is limited to play mode, because Unity accepts it only
                    // while playing. The node then survives scene changes, so effects parented to
                    // it are not destroyed with the scene.
                    UnityEngine.GameObject.DontDestroyOnLoad(EffectSceneNode.gameObject);
                }
            }

            System.IO.StreamReader reader = new System.IO.StreamReader(ResourceManager.Open("GameData/OptimizParticle.txt"), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine())!=null)
            {
                // Lines are keyed by string.GetHashCode. Two different lines that share a hash
                // code are therefore also logged as duplicates, and only the first is kept.
                if (OptimizaParticles.ContainsKey(line.GetHashCode()))
                {
                    Debug.LogError("优化特效配置重复： " + line);
                    continue;
                }
                OptimizaParticles.Add(line.GetHashCode(), line);
            }
        }

        public static bool mIsOptimizaParticle = false;
        /// <summary>
        /// Maps a line's hash code to the line's text, filled by Init.
        /// </summary>
        public static Dictionary<int, string> OptimizaParticles = new Dictionary<int, string>();

        public void RestoreMovieEffectSimulate()
        {
            foreach (FxEffect effect in mEffectMap)
            {
                effect.RestoreMovieEffectSimulate();
            }
        }

        /// <summary>
        /// Dead effects are collected here rather than destroyed. DestroyEffect removes from
        /// mEffectMap, which would break this foreach with an InvalidOperationException.
        /// </summary>
        public void Update(float deltaTime)
        {
            mDeadEffects.Clear();
            foreach (FxEffect effect in mEffectMap)
            {
               
                if (!effect.mIsDead)
                {
                    effect.Update(deltaTime);
                }
                else
                {
                    mDeadEffects.Add(effect);
                }
            }

            // Throttling applies only in play mode, outside the movie editor, and once more than
            // 20 effects are tracked.
            if (Application.isPlaying && !MovieManager.mIsEditor
                && mEffectMap.Count > 20)
            {
                GameManager gameMng = GameManager.GetSingleton();
                PublicEnum.ERegionType type =  Region.getCurRegionType();

                //处理2种场景，1、竞技场 2、野战
                if (gameMng.IsJJCLike() || type == PublicEnum.ERegionType.ETR_OUTDOOR ||
                    //TK region type
                    type == PublicEnum.ERegionType.ERT_TeamFB || type == PublicEnum.ERegionType.ETR_DuoQi || type == PublicEnum.ERegionType.ETR_XIAGU ) 
                {
                    // The loop stops when disCount reaches maxDisCount, and disCount starts at 1.
                    // It therefore marks at most max(1, Count − 21) effects. For example, with 26
                    // effects maxDisCount is 6, and the fifth marked effect raises disCount to 6,
                    // so five are marked.
                    int maxDisCount = mEffectMap.Count - 20;
                    int disCount = 1;
                    //强制杀死小生命粒子，分批删除
                    foreach (FxEffect effect in mEffectMap)
                    {
                        //解决 死亡角色身上的 大等级粒子 死亡逻辑被特效删除掉了
                        if (effect.mUnFastDie || effect.mHasCreateSkillBuilderEvent)
                            continue;

                        // Only effects whose LifeTime is strictly between 0 and 1 are culled.
                        // mDeadEffects was already built earlier in this call, so these effects
                        // are collected on the next Update and destroyed by the HandleDelete after
                        // it.
                        if (effect.LifeTime < 1 && effect.LifeTime > 0)
                        {
                            effect.mIsDead = true;
                            disCount++;
                            if (disCount >= maxDisCount)
                                break;
                        }
                        
                    }
                }
               
            }
        }



        /// <summary>
        /// Null or already disposed effects are ignored, so a second call on the same effect does
        /// nothing. In play mode the object goes back to the particle pool; in edit mode it is
        /// destroyed at once. The effect is then released from SkillManager by its ID, disposed and
        /// removed from mEffectMap.
        /// </summary>
        public void DestroyEffect(FxEffect effect)
        {
            if (effect != null && !effect.mIsDisposed)
            {
                if (Application.isPlaying)
                {
                    // While a movie is playing, every Animator on the effect's particle objects is
                    // switched back on before the object is handed to the pool.
                    if (MovieManager.mIsPlaing)
                    {
                        foreach (GameObject go in effect.mParticleSystemGameObjList)
                        {
                            Animator anim = go.GetComponent<Animator>();
                            if (null != anim)
                            {
                                anim.enabled = true;
                            }
                        }
                    }
                    ParticlePoolManager pop = ParticlePoolManager.GetSingleton();
                    pop.RetrieveInstant(effect.GetEffectObj(), false);
                }
                else
                {
                    GameObject.DestroyImmediate(effect.GetEffectObj());
                }
                SkillManager.GetSingleton().Destory(effect.mID);
                effect.Dispose();
                mEffectMap.Remove(effect);               
            }
        }

        public void DestoryAllEffect()
        { 
            // The loop works on a copy, because DestroyEffect removes each effect from mEffectMap,
            // and changing that list during the foreach would throw.
            List<FxEffect> tempList = new List<FxEffect>();
            foreach (FxEffect effect in mEffectMap)
            {
                tempList.Add(effect);
            }
            foreach (FxEffect effect in tempList)
            {
                DestroyEffect(effect);
            }
        }

        /// <summary>
        /// Iterating mDeadEffects directly is fine, because DestroyEffect changes only mEffectMap.
        /// The list holds whatever the most recent Update gathered.
        /// </summary>
        public void HandleDelete()
        {
            foreach (FxEffect effect in mDeadEffects)
            {
                DestroyEffect(effect);
            }
        }

        /// <summary>
        /// If the effect object cannot be created, this returns null before posting the
        /// EN_EFFECT_CREATED event or tracking the effect. The offsets given are stored on the
        /// effect in every case.
        /// </summary>
        public FxEffect CreateEffectToScene(string resName, GameObject gameObj
            , Vector3 pos, Quaternion rot, Vector3 scale
            , bool isWorldPos = false, FxSkill fxSkill = null
            , bool useModelPos = true, bool useSrcModelPos = false, bool unFastDie = false)
        {
            FxEffect effect = new FxEffect(resName);

            effect.Create();

            effect.mUnFastDie = unFastDie;

            effect.mFxSkill = fxSkill;
            GameObject go = effect.GetEffectObj();

            if (!go)
            {
                return null;
            }


            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_EFFECT_CREATED);
            evt.AddParam("modelObject", gameObj);
            evt.AddParam("effectObject", go);
            EventManager.GetSingleton().PostEvent(evt);
            effect.mOffPos = pos;
            effect.mOffRot = rot;
            effect.mOffScale = scale;

            //真正向场景里面放了 一些特效节点
            if (isWorldPos)
            {
                // With isWorldPos set, localPosition is assigned before parenting while it still
                // equals the world position. Assigning a parent keeps the world pose, and the node
                // was placed at the origin by Init, so pos ends up as a position in scene space.
                go.transform.localPosition = pos;
                go.transform.parent = EffectSceneNode;
                go.transform.localRotation = rot;
                go.transform.localScale = scale;
            }
            else
            {
                go.transform.parent = EffectSceneNode;
                go.transform.localScale = scale;
                go.transform.localPosition = Vector3.zero;

                // LookRotation of the model's forward keeps its heading but drops any roll. For
                // example, a model facing +X gives a 90° turn about Y, so pos (0,0,2) becomes an
                // offset of (2,0,0) from the model. With no model, the rotation is identity and
                // pos is measured from the origin.
                Quaternion rot1 = gameObj != null ? Quaternion.LookRotation(gameObj.transform.forward) : Quaternion.identity;
                go.transform.localRotation = rot1 * rot;
                go.transform.localPosition = rot1 * pos + (gameObj != null ? gameObj.transform.position : Vector3.zero);

                // For a follow-up skill that does not use the model's position, the position is
                // recomputed from the source or target rotation and position stored on fxSkill,
                // chosen by useSrcModelPos.
                if (null != fxSkill && fxSkill.followUpSkill && !useModelPos)
                {
                    go.transform.localPosition = (useSrcModelPos ? fxSkill.followUpSkillSrcRotate : fxSkill.followUpSkillDestRotate) * pos + (useSrcModelPos ? fxSkill.followUpSkillSrcPos : fxSkill.followUpSkillDestPos);
                }
            }

            mEffectMap.Add(effect);
            return effect;
        }

        /// <summary>
        /// A missing model is logged and returns null. Creation, the event and the offsets follow
        /// the same steps as CreateEffectToScene.
        /// </summary>
        public FxEffect CreateEffectToModel(string resName, GameObject gameObj
            , Vector3 pos, Quaternion rot, Vector3 scale, bool inheritRotate = true, FxSkill fxSkill = null, bool unFastDie = false)
        {
            if (!gameObj)
            {
                Debug.LogError("fail game obj");
                return null;
            }

            FxEffect effect = new FxEffect(resName);

            effect.Create();

            effect.mUnFastDie = unFastDie;
            effect.mFxSkill = fxSkill;
            GameObject go = effect.GetEffectObj();
            if (!go)
            {
                return null;
            }


            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_EFFECT_CREATED);
            evt.AddParam("modelObject", gameObj);
            evt.AddParam("effectObject", go);
            EventManager.GetSingleton().PostEvent(evt);
            effect.mOffPos = pos;
            effect.mOffRot = rot;
            effect.mOffScale = scale;

            if (!inheritRotate)
            {
                effect.mUpdateSelf = true;
            }

            // The effect is first posed in the model's local space. When mUpdateSelf is set, it is
            // then moved under the effect node, which keeps the same world pose but stops
            // following later movement of the model.
            go.transform.parent = gameObj.transform;//挂到RPG父节点
            go.transform.localPosition = pos;
            go.transform.localRotation  = rot;
            go.transform.localScale = scale;
            if (effect.mUpdateSelf)
            {
                go.transform.parent = EffectSceneNode;//转移到特效场景
            }

            mEffectMap.Add(effect);
            return effect;
        }

        /// <summary>
        /// The bone is found through the model pool manager in play mode and through UnityUtils in
        /// edit mode. A missing bone is only logged, and the effect is then given a null parent,
        /// which puts it at the scene root, so pos acts as a world position.
        /// </summary>
        public FxEffect CreateEffectToBone(string resName, GameObject gameObj
            , string boneName, Vector3 pos, Quaternion rot, Vector3 scale, FxSkill fxskill)
        {
            if (!gameObj)
            {
                Debug.LogError("fail game obj");
                return null;
            }
            Transform parentBoneTrans = null;
            if (Application.isPlaying)
            {
                parentBoneTrans = DynamicGameModelPoolManager.GetSingleton().GetBoneTransform(gameObj, boneName);
            }
            else
            {
                parentBoneTrans = UnityUtils.GetBoneTransform(gameObj, boneName);
            }
            
            if (!parentBoneTrans)
            {
                Debug.LogError("can not find " + boneName);
            }


            FxEffect effect = new FxEffect(resName);

            effect.Create();
            effect.mFxSkill = fxskill;
            GameObject go = effect.GetEffectObj();
            if (!go)
            {
                return null;
            }


            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_EFFECT_CREATED);
            evt.AddParam("modelObject", gameObj);
            evt.AddParam("effectObject", go);
            EventManager.GetSingleton().PostEvent(evt);
            effect.mOffPos = pos;
            effect.mOffRot = rot;
            effect.mOffScale = scale;

            go.transform.parent = parentBoneTrans;
            go.transform.localPosition = pos;
            go.transform.localRotation = rot;
            go.transform.localScale = scale;

            mEffectMap.Add(effect);
            return effect;
        }

        /// <summary>
        /// A null target hides the marker. On creation the marker's scale is halved once. Assigning
        /// a parent keeps the world scale, while the local position is reset to the target's
        /// origin.
        /// </summary>
        public void AttachPickedEffectToGameObj(GameObject gameObj)
        {
            if (gameObj == null)
            {
                if (mPickedRoleEffect != null)
                {
                    mPickedRoleEffect.SetActive(false);
                }
                return;
            }

            if (mPickedRoleEffect == null)
            {
                GameObject handle = ResourceManager.LoadPrefab("eff_hx_scenes_xuanzhong_guaiwu");
                mPickedRoleEffect = GameObject.Instantiate(handle) as GameObject;
                mPickedRoleEffect.transform.localScale = mPickedRoleEffect.transform.localScale*0.5f;
            }

            mPickedRoleEffect.transform.parent = gameObj.transform;
            mPickedRoleEffect.transform.localPosition = Vector3.zero;
            mPickedRoleEffect.SetActive(true);
        }
        /// <summary>
        /// Works like AttachPickedEffectToGameObj, but calls SetActive only when the active state
        /// actually changes.
        /// </summary>
        public void BattlefieldAttachPickedEffect(GameObject gameObj)
        {
            if (gameObj == null)
            {
                if (mPickedWJEffectOfBattlefield != null && mPickedWJEffectOfBattlefield.activeSelf)
                {
                    mPickedWJEffectOfBattlefield.SetActive(false);
                }
                return;
            }

            if (mPickedWJEffectOfBattlefield == null)
            {
                GameObject handle = ResourceManager.LoadPrefab("eff_hmm_xuanzhongkuang");
                mPickedWJEffectOfBattlefield = GameObject.Instantiate(handle) as GameObject;
                mPickedWJEffectOfBattlefield.transform.localScale = mPickedWJEffectOfBattlefield.transform.localScale * 0.5f;
            }

            mPickedWJEffectOfBattlefield.transform.parent = gameObj.transform;
            mPickedWJEffectOfBattlefield.transform.localPosition = Vector3.zero;
            if (!mPickedWJEffectOfBattlefield.activeSelf)
            {
                mPickedWJEffectOfBattlefield.SetActive(true);
            }
        }

        /// <summary>
        /// Takes an object from the particle pool and attaches it at the target's origin. It is not
        /// added to mEffectMap, so the caller owns its release. A null target returns null.
        /// </summary>
        public PreParticleGameObject CreateTouMuEffectToGameObj(GameObject gameObj)
        {
            if (gameObj != null)
            {
                ParticlePoolManager pop = ParticlePoolManager.GetSingleton();
                PreParticleGameObject go = pop.getParticleGameModelInstant("eff_buff_jingying");
                go.ParticleGO.transform.parent = gameObj.transform;
                go.ParticleGO.transform.localPosition = Vector3.zero;
                return go;
            }
            return null;
        }
        public GameObject CreateProtectSignEffectToGameObj(GameObject gameObj)
        {
            if (gameObj != null)
            {
               
                // A new copy is made on every call, and it is neither cached nor tracked, so each
                // copy is the caller's to destroy.
                GameObject go = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_buff_npc_yingjiu")) as GameObject;
                go.transform.parent = gameObj.transform;
                go.transform.localPosition = Vector3.zero;
                return go;
            }
            return null;

        }

        /// <summary>
        /// Same pattern as the picked-role marker, except that the scale is not changed.
        /// </summary>
        public void AttachCommanderEffectToGameObj(GameObject gameObj)
        {
            if (gameObj == null)
            {
                if (mCommanderEffect != null)
                {
                    mCommanderEffect.SetActive(false);
                }
                return;
            }

            if (mCommanderEffect == null)
            {
                GameObject handle = ResourceManager.LoadPrefab("eff_hx_zhujue_duizhang");
                mCommanderEffect = GameObject.Instantiate(handle) as GameObject;
            }
            mCommanderEffect.transform.parent = gameObj.transform;
            mCommanderEffect.transform.localPosition = Vector3.zero;
            mCommanderEffect.SetActive(true);
        }

        public void DetachCommanderEffectToGameObj()
        {
            if (mCommanderEffect != null)
            {
                // Detaching first means that if the previous owner is destroyed, the cached marker
                // is not destroyed along with it.
                mCommanderEffect.transform.parent = null;
                mCommanderEffect.SetActive(false);
            }
        }

        public void AttachPickedEffectToPos(Vector3 pos)
        {
            // Vector3.zero is the hide signal, checked by exact equality, so a pick exactly at the
            // world origin cannot be shown.
            if (pos.Equals(Vector3.zero))
            {
                if (mPickedPosEffect != null)
                {
                    mPickedPosEffect.SetActive(false);
                }
                return;
            }

            if (mPickedPosEffect == null)
            {
                GameObject handle = ResourceManager.LoadPrefab("eff_hx_scenes_diandi_victory");
                mPickedPosEffect = GameObject.Instantiate(handle) as GameObject;
                // On first creation the marker is parented to the object named "GameEffectNode",
                // which is the name Init gives its root node. Init therefore has to run before
                // this.
                GameObject sceneNode = GameObject.Find("GameEffectNode");
                mPickedPosEffect.transform.parent = sceneNode.transform;
            }
            GameObject go = mPickedPosEffect.transform.GetChild(0).gameObject as GameObject;
            Animator ani = go.GetComponent<Animator>();
            // The position is set in world space, so it does not depend on the parent node's
            // transform.
            mPickedPosEffect.transform.position = pos ;
            mPickedPosEffect.SetActive(true);
        }
    }
}
