/*
 * Displays two 3D models, PuTong and MuBiao, in a 2D panel for comparison. Open takes either a
 * difficulty value or a list of monster names. A difficulty picks an XML file that LoadCfg parses
 * into model pairs, which the left and right buttons page through. A name list is shown directly,
 * and the paging buttons are hidden. refresh swaps each model only when its prefab changed or is
 * missing, applies configured scale and rotation, places both holders at a shared height and turns
 * off their particle systems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace PridaTec
{
    /// <summary>
    /// One comparison pair: LoadCfg sets ID and PuTongName from a library entry, MuBiaoName from a
    /// Replace entry with the same id, and Rolation and Scale from ZhaoChaGuaiWuMgr. It falls back
    /// to zero rotation and scale 1 when that manager has no entry for the model.
    /// </summary>
    public class GuaiWuDuiBi
    {
        public int ID;
        public string PuTongName;
        public string MuBiaoName;
        public Vector3 Rolation;
        public float Scale;
    }
    public class NELYZhaoChaDuiBi : BaseUI
    {
        /// <summary>
        /// Transform paths under the prefab root; the PuTong and MuBiao paths are the two holders
        /// that refresh fills.
        /// </summary>
        string mUIName = "NELYDuiBi";
        private string mLeftBtn = "Back/LeftBtn";
        private string mRightBtn = "Back/RightBtn";
        private string mPuTong = "Back/PuTong/Model";
        private string mMuBiao = "Back/MuBiao/Model";
        private string mPuTongParticle = "Back/PuTong/Particle";
        private string mMuBiaoParticle = "Back/MuBiao/Particle";
        private string mClose = "Back/Close";

        /// <summary>
        /// Per-open state: the loaded pairs, the model handles and the current page.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public NGUIParticle m3DModelPuTong;
            public NGUIParticle m3DModelMuBiao;
            /// <summary>
            /// A 1-based page into GuaiWuList, so page n shows GuaiWuList[n - 1].
            /// </summary>
            public int number = 1;
            public List<GuaiWuDuiBi> GuaiWuList = new List<GuaiWuDuiBi>();
            /// <summary>
            /// Deletes both model instances; Close calls this before dropping the object.
            /// </summary>
            public void Destory()
            {
                m3DModelPuTong.HandleDelete();
                m3DModelPuTong = null;
                m3DModelMuBiao.HandleDelete();
                m3DModelMuBiao = null;
            }
        };
        private NonPersistenLogicMember mNonPersistenLogicMember;


        private class PersistenLogicMember
        {
        };
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
            
        }
        private void UnRegistNonPersistenEvent()
        {
            
        }
        private void RegistPersistenEvent()
        {
            
        }
        private void UnRegistPersistenEvent()
        {
            
        }

        //2DUI的初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        //2DUI的反初始化
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Both arguments may be given: the difficulty path loads the file and shows page 1, then
        /// the name-list path overrides the models and hides the page buttons.
        /// </summary>
        public void Open(int nandu = -1, List<string> namelist = null)
        {
            if (mState == UIModulesState.open)
            { return; }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[] { GuanBi});
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { LeftClick});
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { RightClick});

            // Both particle holders are created with a null prefab name, and their instances are
            // then scaled uniformly by 300.
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mPuTongParticle).HandleCreate(null);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mMuBiaoParticle).HandleCreate(null);


            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mPuTongParticle).mInstance.transform.localScale = new Vector3(300, 300, 300);
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mMuBiaoParticle).mInstance.transform.localScale = new Vector3(300, 300, 300);
            mNonPersistenLogicMember.m3DModelPuTong = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, mPuTong);
            mNonPersistenLogicMember.m3DModelMuBiao = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, mMuBiao);

            // Difficulty 1 to 5 selects files "120" to "124", and any other value except -1 falls
            // back to "120"; e.g. nandu 3 loads GameData/RegionLogic/122_gk.xml.
            if (nandu != -1)
            {
                string name = "120";
                if (nandu == 1)
                {
                    name = "120";
                }
                if (nandu == 2)
                {
                    name = "121";
                }
                if (nandu == 3)
                {
                    name = "122";
                }
                if (nandu == 4)
                {
                    name = "123";
                }
                if (nandu == 5)
                {
                    name = "124";
                }
                LoadCfg(name);
                // Reset to the first page each time a file is loaded.
                mNonPersistenLogicMember.number = 1;
                refresh(mNonPersistenLogicMember.number);
            }
            // A fixed name list has no pages, so both page buttons are hidden and refresh gets no
            // page number.
            if (namelist != null)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftBtn).gameObject.SetActive(false);
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightBtn).gameObject.SetActive(false);
                refresh(-1, namelist);
            }
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// A number of -1 skips the page part, and a given namelist is applied after it. Particle
        /// systems under both model holders are turned off at the end of every call.
        /// </summary>
        public void refresh(int number = -1, List<string> namelist = null)
        {
            if (number != -1)
            {
                MonsterPropertyCfg cfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(mNonPersistenLogicMember.GuaiWuList[number - 1].PuTongName);
                // A model is rebuilt only when its prefab name differs from the configured one, is
                // empty, or has no live instance. Otherwise the existing instance and its
                // transform are kept, so scale and rotation are set only right after creation.
                if (!mNonPersistenLogicMember.m3DModelPuTong.PrefabName.Equals(cfg.ModelName) || string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModelPuTong.PrefabName) || null == mNonPersistenLogicMember.m3DModelPuTong.mInstance)
                {
                    mNonPersistenLogicMember.m3DModelPuTong.HandleDelete();
                    mNonPersistenLogicMember.m3DModelPuTong.HandleCreate(cfg.ModelName);

                    // Uniform scale, e.g. Scale 1.5 gives (1.5, 1.5, 1.5).
                    Vector3 scale = new Vector3(1, 1, 1)*mNonPersistenLogicMember.GuaiWuList[number - 1].Scale ;
                    mNonPersistenLogicMember.m3DModelPuTong.mInstance.transform.localRotation = Quaternion.Euler(mNonPersistenLogicMember.GuaiWuList[number - 1].Rolation);
                    mNonPersistenLogicMember.m3DModelPuTong.mInstance.transform.localScale = scale;
                }

                MonsterPropertyCfg cfg1 = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(mNonPersistenLogicMember.GuaiWuList[number - 1].MuBiaoName);
                if (!mNonPersistenLogicMember.m3DModelMuBiao.PrefabName.Equals(cfg1.ModelName) || string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModelMuBiao.PrefabName) || null == mNonPersistenLogicMember.m3DModelMuBiao.mInstance)
                {
                    mNonPersistenLogicMember.m3DModelMuBiao.HandleDelete();
                    mNonPersistenLogicMember.m3DModelMuBiao.HandleCreate(cfg1.ModelName);

                    Vector3 scale = new Vector3(1, 1, 1)*mNonPersistenLogicMember.GuaiWuList[number - 1].Scale;
                    mNonPersistenLogicMember.m3DModelMuBiao.mInstance.transform.localRotation = Quaternion.Euler(mNonPersistenLogicMember.GuaiWuList[number - 1].Rolation);
                    mNonPersistenLogicMember.m3DModelMuBiao.mInstance.transform.localScale = scale;
                }
                // Both holders share one local position chosen from the PuTong entry's model only:
                // a model name containing Monster_14 puts them at y 160 and any other at y 75,
                // with z -70000 in both cases.
                if (MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(mNonPersistenLogicMember.GuaiWuList[number - 1].PuTongName).ModelName.Contains("Monster_14"))
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPuTong).gameObject.transform.localPosition =new Vector3(0, 160, -70000);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMuBiao).gameObject.transform.localPosition = new Vector3(0, 160, -70000);
                }
                else
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPuTong).gameObject.transform.localPosition = new Vector3(0, 75, -70000);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMuBiao).gameObject.transform.localPosition = new Vector3(0, 75, -70000);
                }
            }
            if (namelist != null)
            {
                // Default rotation of (0, 1, 0) in Euler degrees, kept unless the PuTong model is
                // rebuilt from a ZhaoChaGuaiWu entry.
                Vector3 rot = Vector3.up;
                for (int i = 0; i < namelist.Count; i++)
                {
                    // Element 0 drives the PuTong model and element 1 the MuBiao model, and later
                    // elements only affect the holder position. An element without a ZhaoChaGuaiWu
                    // entry leaves its model unchanged.
                    MonsterPropertyCfg cfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(namelist[i]);
                    ZhaoChaGuaiWu Scfg = ZhaoChaGuaiWuMgr.GetSingleton().GetCfgByName(cfg.ModelName);
                    if(Scfg!=null&&i==0)
                    {
                        if (!mNonPersistenLogicMember.m3DModelPuTong.PrefabName.Equals(cfg.ModelName) || string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModelPuTong.PrefabName) || null == mNonPersistenLogicMember.m3DModelPuTong.mInstance)
                        {
                            mNonPersistenLogicMember.m3DModelPuTong.HandleDelete();
                            mNonPersistenLogicMember.m3DModelPuTong.HandleCreate(cfg.ModelName);

                            Vector3 scale = new Vector3(1, 1, 1)*Scfg.scale;
                            // Only element 0's configured rotation is kept, and it is applied to
                            // both models after the loop.
                            rot = Scfg.rolation;
                            mNonPersistenLogicMember.m3DModelPuTong.mInstance.transform.localScale = scale;
                        }
                    }

                    if(Scfg!=null&&i==1)
                    {
                        if (!mNonPersistenLogicMember.m3DModelMuBiao.PrefabName.Equals(cfg.ModelName) || string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModelMuBiao.PrefabName) || null == mNonPersistenLogicMember.m3DModelMuBiao.mInstance)
                        {
                            mNonPersistenLogicMember.m3DModelMuBiao.HandleDelete();
                            mNonPersistenLogicMember.m3DModelMuBiao.HandleCreate(cfg.ModelName);

                            Vector3 scale = new Vector3(1, 1, 1) * Scfg.scale;
                            mNonPersistenLogicMember.m3DModelMuBiao.mInstance.transform.localScale = scale;
                        }
                    }

                    // Runs for each element, so the last name in the list decides the holder
                    // height.
                    if (cfg.ModelName.Contains("Monster_14"))
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPuTong).gameObject.transform.localPosition = new Vector3(0, 160, -70000);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMuBiao).gameObject.transform.localPosition = new Vector3(0, 160, -70000);
                    }
                    else
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPuTong).gameObject.transform.localPosition = new Vector3(0, 75, -70000);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMuBiao).gameObject.transform.localPosition = new Vector3(0, 75, -70000);
                    }
                }
                // Rotation is set after the loop, even on models that were not rebuilt; the null
                // checks skip a side that has no instance.
                if (mNonPersistenLogicMember.m3DModelMuBiao.mInstance != null)
                    mNonPersistenLogicMember.m3DModelMuBiao.mInstance.transform.localRotation = Quaternion.Euler(rot);
                if (mNonPersistenLogicMember.m3DModelPuTong.mInstance != null)
                    mNonPersistenLogicMember.m3DModelPuTong.mInstance.transform.localRotation = Quaternion.Euler(rot);
            }

            
            // GetComponentsInChildren without arguments returns only active components, so this
            // turns off each particle system active under the holder, including any in a newly
            // created model.
            foreach (ParticleSystem OneParticle in mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPuTong).GetComponentsInChildren<ParticleSystem>())
            {
                OneParticle.gameObject.SetActive(false);
            }
            foreach (ParticleSystem OneParticle in mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMuBiao).GetComponentsInChildren<ParticleSystem>())
            {
                OneParticle.gameObject.SetActive(false);
            }

        }
        private void GuanBi(GameObject go)
        {
            Close();
        }
        private void LeftClick(GameObject go)
        {
            // Clamped at 1, e.g. page 1 becomes 0 and is set back to 1, which redisplays the same
            // pair without rebuilding its models.
            mNonPersistenLogicMember.number--;
            if (mNonPersistenLogicMember.number <= 1)
            {
                mNonPersistenLogicMember.number = 1;
            }
            refresh(mNonPersistenLogicMember.number);
        }
        private void RightClick(GameObject go)
        {
            // Clamped at the list size, e.g. with 3 pairs page 3 becomes 4, is set back to 3, and
            // refresh shows GuaiWuList[2].
            mNonPersistenLogicMember.number++;
            if (mNonPersistenLogicMember.number >= mNonPersistenLogicMember.GuaiWuList.Count)
            {
                mNonPersistenLogicMember.number = mNonPersistenLogicMember.GuaiWuList.Count;
            }
            refresh(mNonPersistenLogicMember.number);
        }
        
        public override void Close()
        {
            // Only an open panel is torn down: both models are deleted before the UI object is
            // hidden and destroyed, and a second Close does nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        private bool OnEvent(Event evt)
        {
            // No events are registered, so this handler does nothing and returns false.
            return false;
        }
        public override void Update(float deltaTime)
        {
        }
        /// <summary>
        /// Reads GameData/RegionLogic/&lt;fileName&gt;_gk.xml and appends to GuaiWuList; if the
        /// file is missing, it returns without changing the list. Only root children named
        /// RandomMonsetr are read, and within them only library and Replace groups.
        /// </summary>
        public void LoadCfg(string fileName = "")
        {
            if (!ResourceControl.ResourceManager.Exist("GameData/RegionLogic/" + fileName + "_gk.xml"))
            {
                return;
            }
            Stream stream = ResourceControl.ResourceManager.Open("GameData/RegionLogic/" + fileName + "_gk.xml");
            System.IO.StreamReader streamReader = new System.IO.StreamReader(stream, Encoding.UTF8);
            XmlDocument xmldoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略文档里面的注释 
            XmlReader reader = XmlReader.Create(streamReader, settings);
            xmldoc.Load(reader);
            IEnumerator ieUnit = xmldoc.DocumentElement.GetEnumerator();

            while (ieUnit.MoveNext())
            {
                XmlElement xe = ieUnit.Current as XmlElement;
                if (("RandomMonsetr" == xe.Name))
                {
                    IEnumerator ieLibraryGroup = (ieUnit.Current as XmlElement).GetEnumerator();
                    while (ieLibraryGroup.MoveNext())
                    {
                        XmlElement xeLibraryGroup = ieLibraryGroup.Current as XmlElement;
                        // Each Monster or monster element in a library group becomes one new pair;
                        // its name attribute is the PuTong model, and its replaceID links it to a
                        // Replace entry.
                        if (xeLibraryGroup.LocalName == "library")
                        {
                            IEnumerator ieLibrary = (ieLibraryGroup.Current as XmlElement).GetEnumerator();
                            while (ieLibrary.MoveNext())
                            {
                                XmlElement xeCameraGroup = ieLibrary.Current as XmlElement;
                                if ((xeCameraGroup.LocalName == "Monster") || (xeCameraGroup.LocalName == "monster"))
                                {
                                    GuaiWuDuiBi mData = new GuaiWuDuiBi();
                                    Region.GetGetAttribute(xeCameraGroup, "name", ref mData.PuTongName);
                                    Region.GetGetAttribute(xeCameraGroup, "replaceID", ref mData.ID);

                                    MonsterPropertyCfg cfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(mData.PuTongName);
                                    // GetCfgByName is called up to twice per field; a missing
                                    // entry gives rotation (0, 0, 0) and scale 1.
                                    mData.Rolation = ZhaoChaGuaiWuMgr.GetSingleton().GetCfgByName(cfg.ModelName) == null ? new Vector3(0, 0, 0) : ZhaoChaGuaiWuMgr.GetSingleton().GetCfgByName(cfg.ModelName).rolation;
                                    mData.Scale = ZhaoChaGuaiWuMgr.GetSingleton().GetCfgByName(cfg.ModelName) == null ? 1 : ZhaoChaGuaiWuMgr.GetSingleton().GetCfgByName(cfg.ModelName).scale;
                                    mNonPersistenLogicMember.GuaiWuList.Add(mData);
                                }
                            }

                        }
                        // A Replace entry sets MuBiaoName on every pair already in the list whose
                        // ID equals its id, so it only matches pairs from library groups read
                        // before it. A later entry with the same id overwrites the earlier name.
                        if (xeLibraryGroup.LocalName == "Replace")
                        {
                            IEnumerator ieLibrary = (ieLibraryGroup.Current as XmlElement).GetEnumerator();
                            while (ieLibrary.MoveNext())
                            {
                                XmlElement xeCameraGroup = ieLibrary.Current as XmlElement;
                                if ((xeCameraGroup.LocalName == "Monster") || (xeCameraGroup.LocalName == "monster"))
                                {
                                    // These locals are reset for each element before the attribute
                                    // reads.
                                    string PuTongname = "";
                                    int ID = 0;
                                   
                                    Region.GetGetAttribute(xeCameraGroup, "name", ref PuTongname);
                                    Region.GetGetAttribute(xeCameraGroup, "id", ref ID);
                                    for (int i = 0; i < mNonPersistenLogicMember.GuaiWuList.Count; i++)
                                    {
                                        if (ID == mNonPersistenLogicMember.GuaiWuList[i].ID)
                                        {
                                            mNonPersistenLogicMember.GuaiWuList[i].MuBiaoName = PuTongname;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // The reader and both streams are closed only after the whole document is loaded and
            // walked.
            reader.Close();
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }
    }
}
