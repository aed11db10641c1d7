/*
 * Keeps a registry of live dynamic models keyed by their mID, creates them under a persistent root
 * object named GameModelNode, and retires them in two stages. RemoveDynamicModel moves a model
 * from mDynamicModelMap to mDynamicModelRemoveMap and may start death effects. Update then ticks
 * every live model and destroys each retired one once SceneEffectManager reports that its death
 * effect is over. Init must run before any create call, because creation looks the root up by name
 * and returns null without it. ClearAllDeadObject destroys every retired model at once without
 * waiting.
 */
using UnityEngine;
using ResourceControl;

using System.Collections.Generic;
using System;

namespace PridaTec
{
    public class FxDyanmcModelManager
    {
        /// <summary>
        /// Stone render material, loaded on the first CreateStoneDynamicModel call and reused as
        /// the template for every later petrified model.
        /// </summary>
        private Material mStoneMaterial = null;
        /// <summary>
        /// Created on the first Instance() call; the constructor is private, so Instance() is the
        /// only way to get the manager.
        /// </summary>
        private static FxDyanmcModelManager m_instance;

        /// <summary>
        /// Live models, ticked each Update and keyed by mID; Add throws if an id is already
        /// present.
        /// </summary>
        public Dictionary<Int32, FxDynamicModel> mDynamicModelMap = new Dictionary<Int32, FxDynamicModel>();
        /// <summary>
        /// Models taken out of the live map and waiting for their death effect to finish before
        /// they are destroyed.
        /// </summary>
        public Dictionary<Int32, FxDynamicModel> mDynamicModelRemoveMap = new Dictionary<Int32, FxDynamicModel>();
        /// <summary>
        /// Scratch list of keys to drop from the remove map once its enumeration ends; emptied at
        /// the end of each Update.
        /// </summary>
        public List<Int32> mDynamicModelRemoveClearMap = new List<Int32>();

        public static FxDyanmcModelManager Instance()
        {
            if (m_instance == null)
            {
                m_instance = new FxDyanmcModelManager();
            }

            return m_instance;
        }

        private FxDyanmcModelManager()
        {
        }

        public void Init()
        {
            // The root is created only if none exists, so repeated Init calls leave a single
            // GameModelNode.
            if (GameObject.Find("GameModelNode") == null)
            {
                GameObject gameModelObj = new GameObject();
                gameModelObj.name = "GameModelNode";
                gameModelObj.transform.position = new Vector3(0, 0, 0);
                // DontDestroyOnLoad is applied only in play mode, where it keeps the root and the
                // models parented under it alive across scene loads.
                if (Application.isPlaying)
                {
                    GameObject.DontDestroyOnLoad(gameModelObj);
                }
            }
        }

        public void Update(float deltaTime)
        {
            foreach (KeyValuePair<int, FxDynamicModel> it in mDynamicModelMap)
            {
                it.Value.Update(deltaTime);
            }


            // A retired model is destroyed only once QueryDeathOver is true for its object; until
            // then it stays in the remove map and is checked again on the next Update.
            foreach (KeyValuePair<int, FxDynamicModel> it in mDynamicModelRemoveMap)
            {
                if (Singleton<SceneEffectManager>.GetSingleton().QueryDeathOver(it.Value.GetGameObject()))
                {
                    Singleton<SceneEffectManager>.GetSingleton().DeathEffect(false, it.Value.GetGameObject(), 0.0f);
                    FxDynamicModel fxDyanmcModel = it.Value;
                    fxDyanmcModel.Destroy();

                    // Keys are collected instead of removed here because changing a Dictionary
                    // while enumerating it throws InvalidOperationException.
                    mDynamicModelRemoveClearMap.Add(it.Key);
                }
            }

            foreach (int it in mDynamicModelRemoveClearMap)
            {
                mDynamicModelRemoveMap.Remove(it);
            }

            mDynamicModelRemoveClearMap.Clear();
        }

        /// <summary>
        /// Looks up live models only, so a model already passed to RemoveDynamicModel gives null.
        /// </summary>
        public FxDynamicModel GetDynamicModel(Int32 id)
        {
            FxDynamicModel ret;

            if (mDynamicModelMap.TryGetValue(id, out ret))
            {
                return ret;
            }

            return null;
        }

        /// <summary>
        /// Builds the model, sets its local position, rotation and scale, parents it under
        /// GameModelNode and registers it. Returns null if no object was produced or the root is
        /// missing; in both cases nothing is added to the map.
        /// </summary>
        public FxDynamicModel CreateDynamicModel(UnitType type, string resName, Vector3 pos, Quaternion rot, Vector3 scale, string lodResName = "")
        {
            FxDynamicModel fxDyanmcModel = new FxDynamicModel(type, resName, lodResName);
            fxDyanmcModel.Create();
            GameObject gameObj = fxDyanmcModel.GetGameObject();
            if (!gameObj)
            {
                return null;
            }

            gameObj.transform.localPosition = pos;
            gameObj.transform.localRotation = rot;
            gameObj.transform.localScale = scale;

            //记录初始化的缩放比值
            fxDyanmcModel.scaleValue = scale;

            GameObject gameModelObj = GameObject.Find("GameModelNode");
            if (!gameModelObj)
            {
                Debug.LogError("Cant not find gameModelObj");
                return null;
            }

           
            // Assigning the parent keeps the world pose. Because Init places the root at the
            // origin, the values set above are unchanged relative to the root.
            gameObj.transform.parent = gameModelObj.transform;

            mDynamicModelMap.Add(fxDyanmcModel.mID, fxDyanmcModel);

            return fxDyanmcModel;
        }

        /// <summary>
        /// Follows the same creation path as CreateDynamicModel with an NPC unit type, then freezes
        /// the model as stone. It plays animName from normalizedTime on layer 0, sets the animator
        /// speed to 0 to hold that pose, and swaps the skinned mesh material for a copy of the
        /// stone material that carries the original main texture.
        /// </summary>
        public FxDynamicModel CreateStoneDynamicModel(string resName, Vector3 pos, Quaternion rot, Vector3 scale, string animName = "Idle", float normalizedTime = 0)
        {
            FxDynamicModel fxDyanmcModel = new FxDynamicModel(UnitType.UT_Npc, resName, "");
            fxDyanmcModel.Create();
            GameObject gameObj = fxDyanmcModel.GetGameObject();
            if (!gameObj)
            {
                return null;
            }

            gameObj.transform.localPosition = pos;
            gameObj.transform.localRotation = rot;
            gameObj.transform.localScale = scale;

            //记录初始化的缩放比值
            fxDyanmcModel.scaleValue = scale;

            GameObject gameModelObj = GameObject.Find("GameModelNode");
            if (!gameModelObj)
            {
                Debug.LogError("Cant not find gameModelObj");
                return null;
            }


            gameObj.transform.parent = gameModelObj.transform;

            mDynamicModelMap.Add(fxDyanmcModel.mID, fxDyanmcModel);
            //播放石化的特殊动作
            fxDyanmcModel.mPreGameObj.Animator.Play(animName, 0, normalizedTime);
            //暂停动作的播放
            fxDyanmcModel.mPreGameObj.Animator.speed = 0;
            //换光效材质
            fxDyanmcModel.mPreGameObj.enableEquipSoulEffects(true);

            // The stone material is loaded once and cached. Each model then gets its own new
            // Material built from it, so setting its texture leaves the cached template alone. The
            // original material is read before the swap because its _MainTex is copied onto the
            // new one.
            if (mStoneMaterial == null)
            {
                ResourceUnit res = ResourceManager.loadImmediate("WJStoneRender", typeof(Material), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                mStoneMaterial = res.Asset as Material;
            }
          
            //保存原始材质
            Material orginalMaterial = fxDyanmcModel.mPreGameObj.SkinmeshRender.sharedMaterial;
            //添加石化材质
            fxDyanmcModel.mPreGameObj.SkinmeshRender.sharedMaterial = new Material(mStoneMaterial);
            //给石化的材质添加原始主体纹理
            fxDyanmcModel.mPreGameObj.SkinmeshRender.material.SetTexture("_MainTex", orginalMaterial.GetTexture("_MainTex"));

            return fxDyanmcModel;
        }

        /// <summary>
        /// Returns false for an id that is not in the live map. Otherwise the model moves to the
        /// remove map, where Update destroys it later. When addDiedEffect and mHasDiedEffect are
        /// both true, a dissolve is started (except for resource names containing "ZH_") and a
        /// death particle effect is spawned.
        /// </summary>
        public bool RemoveDynamicModel(Int32 modelId, bool addDiedEffect = true)
        {
            if (mDynamicModelMap.ContainsKey(modelId))
            {
                FxDynamicModel fxDyanmcModel = mDynamicModelMap[modelId];
                mDynamicModelMap.Remove(modelId);
                mDynamicModelRemoveMap.Add(modelId, fxDyanmcModel);

                if (addDiedEffect)
                {
                    if (fxDyanmcModel.mHasDiedEffect)
                    {                        
                        if (fxDyanmcModel.mResName.Contains("ZH_") == false)
                        {
                            //消融渐变效果
                            Singleton<SceneEffectManager>.GetSingleton().DeathEffect(true, fxDyanmcModel.GetGameObject(), 1.0f);
                        }

                        // The death effect is placed at the "Bip001 Spine" bone if it is found,
                        // otherwise at the model's own transform position.
                        Transform bone = Singleton<DynamicGameModelPoolManager>.GetSingleton().GetBoneTransform(fxDyanmcModel.GetGameObject(), "Bip001 Spine");                      
                        //添加一个死亡特效
                        FxEffectManager.Instance().CreateEffectToScene("eff_hx_guaiwu_siwang_tongyong", fxDyanmcModel.GetGameObject(), bone != null ? bone.position : fxDyanmcModel.GetTransform().position, Quaternion.identity, Vector3.one, true, null, true, false, false);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Destroys every retired model immediately, whether or not its death effect has finished,
        /// and empties the remove map; live models are untouched.
        /// </summary>
        public void ClearAllDeadObject()
        {
            foreach (KeyValuePair<int, FxDynamicModel> it in mDynamicModelRemoveMap)
            {              
                Singleton<SceneEffectManager>.GetSingleton().DeathEffect(false, it.Value.GetGameObject(), 0);
                it.Value.Destroy();
            }

            mDynamicModelRemoveMap.Clear();
        }
    }
}
