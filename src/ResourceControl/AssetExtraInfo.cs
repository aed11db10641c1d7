/*
 * Records, per asset, which bundling flags and embedded resource references apply, and carries
 * them between a build step and runtime through one XML file. On export, AssetExtraInfoManager
 * runs Export_Analyze on each stored AssetExtraInfo to recompute its flags from the collected
 * lists. export then writes three attributes: a ';'-separated extraInfo record, a deps list and an
 * upDirectDeps list. On import the manager rebuilds each AssetExtraInfo through import and
 * parseAssetExtraInfo, derives loading decisions in Import_Analyze, and fills three hashtables
 * keyed by the same asset name. The token order written by export and the position counter in
 * parseAssetExtraInfo must stay in step.
 */
using PridaTec;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ResourceControl
{
    /// <summary>
    /// Holds one asset's bundling description. Init resets nearly all of it, so the fields read
    /// "nil", false or empty until export data or import data fills them.
    /// </summary>
    public class AssetExtraInfo
    {
        #region 资源额外信息

        #region 资源信息描述

        /// <summary>
        /// One texture slot of a material. ToString emits the name and the property as two
        /// ';'-separated fields, and parseAssetExtraInfo reads them back as two separate tokens per
        /// entry.
        /// </summary>
        public class PackageMaterialTexture
        {
            public string mTextureName     = "nil";
            public string mProperityName   = "nil";

            public PackageMaterialTexture()
            {
                mTextureName   = "nil";
                mProperityName = "nil";
            }

            public string ToString()
            {
                // Only the texture name is lowercased; the property name keeps its case, e.g.
                // "Rock" and "_MainTex" give "rock;_MainTex".
                return mTextureName.ToLower() + ";" + mProperityName;
            }
        }

        /// <summary>
        /// Points to one mesh inside an FBX by file path and index. "nil" and -1 mark an unset
        /// entry, which Export_Analyze ignores when it decides mPackageMesh.
        /// </summary>
        public class PackageMesh
        {
            public string mFBXPath         = "nil";    //模型所在的FBX文件的路径
            public int    mLocalIndex      =  -1;      //在FBX中的索引位置

            public PackageMesh()
            {
                mFBXPath    = "nil";
                mLocalIndex = -1;
            }

            public string ToString()
            {
                // Uses '|' rather than ';' so the pair stays one extraInfo token, e.g. "a/b.fbx"
                // and 2 give "a/b.fbx|2", which the parser splits back on '|'.
                return mFBXPath + "|" + mLocalIndex.ToString();
            }
        }

        /// <summary>
        /// Same name-and-index pairing as PackageMesh, with "nil" and -1 as the unset values.
        /// </summary>
        public class PackageAnimationClipFromFBX
        {
            public string mName;
            public int mLocalIndex;

            public PackageAnimationClipFromFBX()
            {
                mName = "nil";
                mLocalIndex = -1;
            }

            public string ToString()
            {
                return mName + "|" + mLocalIndex.ToString();
            }
        }
        #endregion

        #region 资源引用信息
        /// <summary>
        /// Key under which the manager stores this info. Import_Analyze searches it for
        /// "absresources" to decide direct loading.
        /// </summary>
        public string mAssetName;
        #endregion

        #region 资源自打包信息
        public bool                                  mCanDeleteAssetBundleByPrefab;        //prefab类型的资源,并且配置文件中设置可以自打包
        public bool                                  mCanDeleteAssetbundleByAssetDeps;     //资源的依赖为自打包，有依赖资源可以自打包，所以描述文件中配置了此资源可以自打包
        public bool                                  mCanDeleteAssetbundleByPackage;       //资源本身可以自打包

        /// <summary>
        /// Both Export_Analyze and Import_Analyze derive this as the OR of the three mCanDelete
        /// flags above. It is not written to the XML itself.
        /// </summary>
        public bool                                  mCanDeleteAssetBundle;                //此资源被标记成可以自打包        

        /// <summary>
        /// Each mPackage flag below pairs with the list or string after it. Before export the flag
        /// is recomputed from that data. In the record, a false flag means its data is left out
        /// entirely.
        /// </summary>
        public bool                                  mPackageMaterialTexture;              //材质纹理打包
        public List<PackageMaterialTexture>          mAllPackageMaterialTextureInfo;
        public bool                                  mPackageMaterial;                     //材质打包
        public List<string>                          mAllPackageMaterialInfo;
        public bool                                  mPackageMesh;                         //模型打包
        public List<PackageMesh>                     mAllPackageMeshInfo;
        public bool                                  mPackageAnimatorController;           //动画机打包
        public List<string>                          mAllPackageAnimatorControllerInfo;
        public bool                                  mPackageShader;                       //Shader打包
        /// <summary>
        /// A single value, not a list; "nil" means no shader.
        /// </summary>
        public string                                mAllPackageShaderInfo;
        public bool                                  mPackageUITexture;                    //UITexture打包
        public List<string>                          mAllPackageUITextureInfo;
        public bool                                  mPackageUIAtlas;                      //UIAtlas
        public List<string>                          mAllPackageUIAtlasInfo;
        public bool                                  mPackageEasyJoystickAreaTexture;      //Easy摇杆
        public string                                mAllPackageEasyJoystickAreaTextureInfo;
        public bool                                  mPackageEasyJoystickTouchTexture;
        public string                                mAllPackageEasyJoystickTouchTextureInfo;
        public bool                                  mPackageSound;                        //音频
        public List<string>                          mAllPackageSoundInfo;  
        #endregion

        #region 资源打包整理
        /// <summary>
        /// The fields in this region are set only by Import_Analyze, after import has filled the
        /// content flags.
        /// </summary>
        public bool                                  mNeedPackage;                        //此资源需要打包
        public bool                                  mCanDirectLoad;                      //此资源可以直接加载
        public bool                                  mNeedLoadObject;                     //此资源需要转成Object加载
        public bool                                  mNeedDontHold;                       //此资源需要打包并且自身资源不可以自打包
        /// <summary>
        /// Init does not reset this, so it keeps the enum's default value until parseAssetExtraInfo
        /// reads token 4.
        /// </summary>
        public AssetBundleFileExistLevel             mSpecialAssetBundleFileExistLevel;   //此资源的AssetBundle的文件缓存级别

        /// <summary>
        /// Maps a dependency name to a value string, written as "key|value;" pairs. On export the
        /// keys are lowercased and "/resources/" is rewritten to "/absresources/".
        /// </summary>
        public Dictionary<string, string>            mAllDps;

        public List<string>                          mAllUpDirectDeps;
        /// <summary>
        /// Written as the first token of upDirectDeps; Init does not touch it.
        /// </summary>
        public bool                                  mUseUpDirectDeps;
        #endregion

        public AssetExtraInfo()
        {
            Init("");
        }

        public AssetExtraInfo(string assetName)
        {
            Init(assetName);
        }

        /// <summary>
        /// Resets every field except mSpecialAssetBundleFileExistLevel and mUseUpDirectDeps. String
        /// slots get "nil", which the analyze and export code treat as empty. The lists are new
        /// instances, so calling Init again drops any earlier contents.
        /// </summary>
        public void Init(string assetName)
        {
            #region 资源包括的信息描述
            mAssetName                               = assetName;
            mCanDeleteAssetBundleByPrefab            = false;
            mCanDeleteAssetbundleByAssetDeps         = false;
            mCanDeleteAssetbundleByPackage           = false;
            mCanDeleteAssetBundle                    = false;

            mPackageMaterialTexture                  = false;
            mAllPackageMaterialTextureInfo           = new List<PackageMaterialTexture>();
            mPackageMaterial                         = false;
            mAllPackageMaterialInfo                  = new List<string>();
            mPackageMesh                             = false;
            mAllPackageMeshInfo                      = new List<PackageMesh>();
            mPackageAnimatorController               = false;
            mAllPackageAnimatorControllerInfo        = new List<string>();
            mPackageShader                           = false;
            mAllPackageShaderInfo                    = "nil";
            mPackageUITexture                        = false;
            mAllPackageUITextureInfo                 = new List<string>();
            mPackageUIAtlas                          = false;
            mAllPackageUIAtlasInfo                   = new List<string>();
            mPackageEasyJoystickAreaTexture          = false;
            mAllPackageEasyJoystickAreaTextureInfo   = "nil";
            mPackageEasyJoystickTouchTexture         = false;
            mAllPackageEasyJoystickTouchTextureInfo  = "nil";
            mPackageSound                            = false;
            mAllPackageSoundInfo                     = new List<string>();

            mNeedPackage                             = false;
            mCanDirectLoad                           = false;
            mNeedLoadObject                          = false;
            mNeedDontHold                            = false;
            #endregion

            #region 资源引用信息
            mAllDps                                  = new Dictionary<string, string>();
            #endregion

            mAllUpDirectDeps                         = new List<string>();
        }

        #region 资源打包信息写入

        /// <summary>
        /// Must run before export, because export writes these flags rather than recomputing them.
        /// A list flag turns true once any entry differs from "nil". Texture entries count without
        /// that check, and a mesh counts only when it has both a path and an index. E.g. materials
        /// ["nil","m1"] set mPackageMaterial, while ["nil"] leave it false.
        /// </summary>
        public void Export_Analyze()
        {
            mCanDeleteAssetBundle = mCanDeleteAssetBundleByPrefab || mCanDeleteAssetbundleByAssetDeps || mCanDeleteAssetbundleByPackage;

            #region 包括的资源内容分析
            #region mPackageMaterialTexture
            mPackageMaterialTexture = false;
            if (mAllPackageMaterialTextureInfo.Count > 0)
            {
                mPackageMaterialTexture = true;
            }
            #endregion

            #region mPackageMaterial
            mPackageMaterial = false;
            for (int i = 0; i < mAllPackageMaterialInfo.Count; ++i)
            {
                if ("nil" != mAllPackageMaterialInfo[i])
                {
                    mPackageMaterial = true;
                    break;
                }
            }
            #endregion

            #region mPackageMesh
            mPackageMesh = false;
            for (int i = 0; i < mAllPackageMeshInfo.Count; ++i)
            {
                // Both parts must be set, so an entry with a path but index -1 does not count.
                if ("nil" != mAllPackageMeshInfo[i].mFBXPath && -1 != mAllPackageMeshInfo[i].mLocalIndex)
                {
                    mPackageMesh = true;
                    break;
                }
            }
            #endregion

            #region mPackageAnimatorController
            mPackageAnimatorController = false;
            for (int i = 0; i < mAllPackageAnimatorControllerInfo.Count; ++i)
            {
                if ("nil" != mAllPackageAnimatorControllerInfo[i])
                {
                    mPackageAnimatorController = true;
                    break;
                }
            }
            #endregion

            #region mPackageShader
            mPackageShader = false;
            if ("nil" != mAllPackageShaderInfo)
            {
                mPackageShader = true;
            }
            #endregion

            #region mPackageUITexture
            mPackageUITexture = false;
            for (int i = 0; i < mAllPackageUITextureInfo.Count; ++i)
            {
                if ("nil" != mAllPackageUITextureInfo[i])
                {
                    mPackageUITexture = true;
                    break;
                }
            }
            #endregion

            #region mPackageUIAtlas
            mPackageUIAtlas = false;
            for (int i = 0; i < mAllPackageUIAtlasInfo.Count; ++i)
            {
                if ("nil" != mAllPackageUIAtlasInfo[i])
                {
                    mPackageUIAtlas = true;
                    break;
                }
            }
            #endregion

            #region mPackageEasyJoystickAreaTexture
            mPackageEasyJoystickAreaTexture = false;
            if ("nil" != mAllPackageEasyJoystickAreaTextureInfo)
            {
                mPackageEasyJoystickAreaTexture = true;
            }
            #endregion

            #region mPackageEasyJoystickTouchTexture
            mPackageEasyJoystickTouchTexture = false;
            if ("nil" != mAllPackageEasyJoystickTouchTextureInfo)
            {
                mPackageEasyJoystickTouchTexture = true;
            }
            #endregion

            #region mPackageSound
            mPackageSound = false;
            for (int i = 0; i < mAllPackageSoundInfo.Count; ++i)
            {
                if ("nil" != mAllPackageSoundInfo[i])
                {
                    mPackageSound = true;
                    break;
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Builds the extraInfo record as ';'-terminated tokens in a fixed order. It starts with
        /// three self-bundle flags, then the material-texture flag with its count and entries, then
        /// the file exist level. After that come material, mesh, animator controller, shader, UI
        /// texture, UI atlas, the two joystick textures and sound. Each of these is a flag,
        /// followed by its data only when the flag is true. E.g. self-bundle flags false, false,
        /// true and no textures begin "False;False;True;False;", followed by the level's enum name.
        /// </summary>
        public void export(XmlElement element)
        {
            string extraInfo = mCanDeleteAssetBundleByPrefab.ToString() + ";" + mCanDeleteAssetbundleByAssetDeps.ToString() + ";" + mCanDeleteAssetbundleByPackage.ToString() + ";";
            extraInfo += mPackageMaterialTexture.ToString() + ";";
            if (mPackageMaterialTexture)
            {
                // The count comes before the entries so the parser knows how many to consume. Each
                // texture adds two tokens, so a count of 2 is followed by four tokens.
                extraInfo += mAllPackageMaterialTextureInfo.Count.ToString() + ";";
                foreach (PackageMaterialTexture x in mAllPackageMaterialTextureInfo)
                {
                    extraInfo += x.ToString() + ";";
                }
            }
            // The level sits at top-level position 4 whatever the texture section held, because
            // the parser consumes the texture entries inside its position-3 step.
            extraInfo += mSpecialAssetBundleFileExistLevel.ToString() + ";";
            extraInfo += mPackageMaterial.ToString() + ";";
            if (mPackageMaterial)
            {
                extraInfo += mAllPackageMaterialInfo.Count.ToString() + ";";
                foreach (string x in mAllPackageMaterialInfo)
                {
                    // Names are lowercased here. Once the flag is true, every entry is written,
                    // including any "nil" ones.
                    extraInfo += x.ToLower() + ";";
                }
            }
            extraInfo += mPackageMesh.ToString() + ";";
            if (mPackageMesh)
            {
                extraInfo += mAllPackageMeshInfo.Count.ToString() + ";";
                foreach (PackageMesh x in mAllPackageMeshInfo)
                {
                    extraInfo += x.ToString().ToLower() + ";";
                }
            }
            extraInfo += mPackageAnimatorController.ToString() + ";";
            if (mPackageAnimatorController)
            {
                extraInfo += mAllPackageAnimatorControllerInfo.Count.ToString() + ";";
                foreach (string x in mAllPackageAnimatorControllerInfo)
                {
                    extraInfo += x.ToLower() + ";";
                }
            }
            extraInfo += mPackageShader.ToString() + ";";
            if (mPackageShader)
            {
                // Shader and both joystick textures write a single value with no count.
                extraInfo += mAllPackageShaderInfo.ToLower() + ";";
            }
            extraInfo += mPackageUITexture.ToString() + ";";
            if (mPackageUITexture)
            {
                extraInfo += mAllPackageUITextureInfo.Count.ToString() + ";";
                foreach (string x in mAllPackageUITextureInfo)
                {
                    extraInfo += x.ToLower() + ";";
                }
            }
            extraInfo += mPackageUIAtlas.ToString() + ";";
            if (mPackageUIAtlas)
            {
                extraInfo += mAllPackageUIAtlasInfo.Count.ToString() + ";";
                foreach (string x in mAllPackageUIAtlasInfo)
                {
                    extraInfo += x.ToLower() + ";";
                }
            }
            extraInfo += mPackageEasyJoystickAreaTexture.ToString() + ";";
            if (mPackageEasyJoystickAreaTexture)
            {
                extraInfo += mAllPackageEasyJoystickAreaTextureInfo.ToLower() + ";";
            }
            extraInfo += mPackageEasyJoystickTouchTexture.ToString() + ";";
            if (mPackageEasyJoystickTouchTexture)
            {
                extraInfo += mAllPackageEasyJoystickTouchTextureInfo.ToLower() + ";";
            }
            extraInfo += mPackageSound.ToString() + ";";
            if (mPackageSound)
            {
                extraInfo += mAllPackageSoundInfo.Count.ToString() + ";";
                foreach (string x in mAllPackageSoundInfo)
                {
                    extraInfo += x.ToLower() + ";";
                }
            }
            element.SetAttribute("extraInfo", extraInfo);


            // Each dependency becomes "key|value;". The parser splits on '|' and reads two parts,
            // so neither part may be empty or contain '|' or ';'.
            string deps = "";
            foreach (KeyValuePair<string, string> it in mAllDps)
            {
                deps += it.Key.ToLower().Replace("/resources/", "/absresources/") + "|" + it.Value + ";";
            }
            element.SetAttribute("deps", deps);


            // The flag comes first so import can read it at index 0 and treat the rest as names.
            // With no entries the attribute is just "True;" or "False;".
            string upDirectDeps = mUseUpDirectDeps.ToString() + ";";
            foreach (string dep in mAllUpDirectDeps)
            {
                upDirectDeps += dep.ToLower().Replace("/resources/", "/absresources/") + ";";
            }
            element.SetAttribute("upDirectDeps", upDirectDeps);
        }

        #endregion

        #region 资源打包信息读取
        /// <summary>
        /// Fills this instance from one asset element. It adds to the lists made by Init without
        /// clearing them, so it expects a freshly constructed object. Import_Analyze must follow to
        /// derive the load decisions.
        /// </summary>
        public void import(XmlElement element)
        {
            #region 资源的包含信息解析
            string extraInfo = element.GetAttribute("extraInfo");
            parseAssetExtraInfo(ref extraInfo, ref mCanDeleteAssetBundleByPrefab, ref mCanDeleteAssetbundleByAssetDeps, ref mCanDeleteAssetbundleByPackage,
                                          ref mAllPackageMaterialTextureInfo, ref mSpecialAssetBundleFileExistLevel, ref mAllPackageMaterialInfo,
                                          ref mAllPackageMeshInfo, ref mAllPackageAnimatorControllerInfo, ref mAllPackageShaderInfo,
                                          ref mAllPackageUITextureInfo, ref mAllPackageUIAtlasInfo, ref mAllPackageEasyJoystickAreaTextureInfo, 
                                          ref mAllPackageEasyJoystickTouchTextureInfo, ref mAllPackageSoundInfo);
            #endregion

            #region 资源的关联(直接引用、间接引用)
            char[] splitSpan = { ';' };
            char[] splitSpan1 = { '|' };
            string deps = element.GetAttribute("deps");
            // Empty pieces after the trailing ';' are dropped. Dictionary.Add throws on a repeated
            // key.
            string[] items = deps.Split(splitSpan, StringSplitOptions.RemoveEmptyEntries);
            foreach (string it in items)
            {
                string[] item_splits = it.Split(splitSpan1, StringSplitOptions.RemoveEmptyEntries);
                mAllDps.Add(item_splits[0], item_splits[1]);
            }
            #endregion

            string upDirectDepsText = element.GetAttribute("upDirectDeps");
            string[] upDirectDepsTexts = upDirectDepsText.Split(splitSpan, StringSplitOptions.RemoveEmptyEntries);
            // Convert.ToBoolean accepts the "True" or "False" text written by export. An empty
            // attribute leaves no tokens, so index 0 would be out of range.
            mUseUpDirectDeps = System.Convert.ToBoolean(upDirectDepsTexts[0]);
            for (int i = 1; i < upDirectDepsTexts.Length; ++i)
            {
                mAllUpDirectDeps.Add(upDirectDepsTexts[i]);
            }
        }

        /// <summary>
        /// Derives loading choices from the imported flags and the name. mNeedPackage is true when
        /// any content flag is set. mCanDirectLoad depends only on the name containing
        /// "absresources", which the manager's export produces from "/resources/" paths. E.g. a
        /// name under "assets/absresources/" with no content flags gives mCanDirectLoad and
        /// mNeedLoadObject true and mNeedDontHold false. A name elsewhere with only the mesh flag
        /// and no self-bundling by package sets mNeedPackage, mNeedLoadObject and mNeedDontHold.
        /// </summary>
        public void Import_Analyze()
        {
            mCanDeleteAssetBundle = mCanDeleteAssetBundleByPrefab || mCanDeleteAssetbundleByAssetDeps || mCanDeleteAssetbundleByPackage;

            mNeedPackage =  mPackageMaterialTexture ||
                            mPackageMaterial || 
                            mPackageMesh ||
                            mPackageAnimatorController ||
                            mPackageShader ||
                            mPackageUITexture ||
                            mPackageUIAtlas ||
                            mPackageEasyJoystickAreaTexture ||
                            mPackageEasyJoystickTouchTexture || 
                            mPackageSound;

            mCanDirectLoad = mAssetName.Contains("absresources");
                       
            mNeedLoadObject = mCanDirectLoad || mCanDeleteAssetbundleByPackage || mNeedPackage;
            // True only when the asset has content to package and neither direct loading nor
            // self-bundling by package applies.
            mNeedDontHold = mNeedPackage && (false == mCanDirectLoad && false == mCanDeleteAssetbundleByPackage);
        }

        /// <summary>
        /// Walks extraInfo one ';'-terminated token at a time, using length as the position of the
        /// current top-level token rather than as a string length. A flag whose data follows
        /// advances beginIndex and index itself to consume the count and the entries, so the shared
        /// step at the bottom lands on the next top-level token. The self-bundle flags and the file
        /// level go out through the ref parameters, while the content flags are written straight to
        /// this object's fields. Tokens past position 13 are read and ignored, and text after the
        /// last ';' is never read.
        /// </summary>
        private void parseAssetExtraInfo(ref string extraInfo,
                                         ref bool canDeleteAssetBundleByPrefab,
                                         ref bool canDeleteAssetbundleByAssetDeps,
                                         ref bool canDeleteAssetbundleByPackage,
                                         ref List<PackageMaterialTexture> allPackageTextureInfo,
                                         ref AssetBundleFileExistLevel bundleFileLevel,
                                         ref List<string> allPackageMaterialInfo,
                                         ref List<PackageMesh> allPackageMeshInfo,
                                         ref List<string> allPackageAnimatorControllerInfo,
                                         ref string allPackageShaderInfo,
                                         ref List<string> allPackageUITextureInfo, 
                                         ref List<string> allPackageUIAtlasInfo, 
                                         ref string allPackageEasyJoystickAreaTextureInfo,
                                         ref string allPackageEasyJoystickTouchTextureInfo,
                                         ref List<string> allPackageSoundInfo)
        {
            int beginIndex = 0;
            int length = 0;

            // With no ';' at all the loop never runs, and every output keeps its prior value.
            int index = extraInfo.IndexOf(";");
            char[] splitSpan = { '|' };
            while (-1 != index)
            {
                string temp = extraInfo.Substring(beginIndex, index - beginIndex);

                if (0 == length)
                {
                    canDeleteAssetBundleByPrefab = System.Convert.ToBoolean(temp);
                }
                else if (1 == length)
                {
                    canDeleteAssetbundleByAssetDeps = System.Convert.ToBoolean(temp);
                }
                else if (2 == length)
                {
                    canDeleteAssetbundleByPackage = System.Convert.ToBoolean(temp);
                }
                else if (3 == length)
                {
                    mPackageMaterialTexture = System.Convert.ToBoolean(temp);
                    if (mPackageMaterialTexture)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        // The count token sets how many name/property pairs follow. Each pair
                        // takes two IndexOf steps.
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string textureName = extraInfo.Substring(beginIndex, index - beginIndex);

                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string properityName = extraInfo.Substring(beginIndex, index - beginIndex);

                            PackageMaterialTexture info = new PackageMaterialTexture();
                            info.mTextureName = textureName;
                            info.mProperityName = properityName;
                            // Property names must be unique per asset. A second texture for the
                            // same property is dropped, and the whole record is logged.
                            if (null == allPackageTextureInfo.Find(x => x.mProperityName == properityName))
                            {
                                allPackageTextureInfo.Add(info);
                            }
                            else
                            {
                                Debug.LogError(mAssetName + "\n打包资源错误 : 解析组装纹理信息 : " + extraInfo);
                            }

                        }
                    }
                }
                else if (4 == length)
                {
                    // Enum.Parse expects the member name that export wrote with ToString; an
                    // unknown name throws.
                    bundleFileLevel = (AssetBundleFileExistLevel)System.Enum.Parse(typeof(AssetBundleFileExistLevel), temp);
                }
                else if (5 == length)
                {
                    mPackageMaterial = System.Convert.ToBoolean(temp);
                    if (mPackageMaterial)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string materialName = extraInfo.Substring(beginIndex, index - beginIndex);

                            allPackageMaterialInfo.Add(materialName);
                        }
                    }
                }
                else if (6 == length)
                {
                    mPackageMesh = System.Convert.ToBoolean(temp);
                    if (mPackageMesh)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string mesh_info = extraInfo.Substring(beginIndex, index - beginIndex);

                            // splits[0] is the FBX path and splits[1] the index, as written by
                            // PackageMesh.ToString.
                            string[] splits = mesh_info.Split(splitSpan, StringSplitOptions.RemoveEmptyEntries);

                            PackageMesh package_mesh = new PackageMesh();
                            package_mesh.mFBXPath = splits[0];
                            package_mesh.mLocalIndex = System.Convert.ToInt32(splits[1]);

                            allPackageMeshInfo.Add(package_mesh);
                        }
                    }
                }
                else if (7 == length)
                {
                    mPackageAnimatorController = System.Convert.ToBoolean(temp);
                    if (mPackageAnimatorController)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string animatorController = extraInfo.Substring(beginIndex, index - beginIndex);

                            allPackageAnimatorControllerInfo.Add(animatorController);
                        }
                    }
                }
                else if (8 == length)
                {
                    mPackageShader = System.Convert.ToBoolean(temp);
                    if (mPackageShader)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);

                        // The shader name is a single token with no count before it.
                        string shaderName = extraInfo.Substring(beginIndex, index - beginIndex);
                        allPackageShaderInfo = shaderName;
                    }
                }
                else if (9 == length)
                {
                    mPackageUITexture = System.Convert.ToBoolean(temp);
                    if (mPackageUITexture)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string texture = extraInfo.Substring(beginIndex, index - beginIndex);

                            allPackageUITextureInfo.Add(texture);
                        }
                    }
                }
                else if (10 == length)
                {
                    mPackageUIAtlas = System.Convert.ToBoolean(temp);
                    if (mPackageUIAtlas)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string atlas = extraInfo.Substring(beginIndex, index - beginIndex);

                            allPackageUIAtlasInfo.Add(atlas);
                        }
                    }
                }
                else if (11 == length)
                {
                    mPackageEasyJoystickAreaTexture = System.Convert.ToBoolean(temp);
                    if (mPackageEasyJoystickAreaTexture)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);

                        allPackageEasyJoystickAreaTextureInfo = extraInfo.Substring(beginIndex, index - beginIndex); ;
                    }
                }
				else if (12 == length)
                {
                    mPackageEasyJoystickTouchTexture = System.Convert.ToBoolean(temp);
                    if (mPackageEasyJoystickTouchTexture)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);

                        allPackageEasyJoystickTouchTextureInfo = extraInfo.Substring(beginIndex, index - beginIndex); ;
                    }
                }
                else if (13 == length)
                {
                    mPackageSound = System.Convert.ToBoolean(temp);
                    if (mPackageSound)
                    {
                        beginIndex = index + 1;
                        index = extraInfo.IndexOf(";", beginIndex);
                        temp = extraInfo.Substring(beginIndex, index - beginIndex);
                        for (int i = System.Convert.ToInt32(temp); i > 0; --i)
                        {
                            beginIndex = index + 1;
                            index = extraInfo.IndexOf(";", beginIndex);
                            string sound = extraInfo.Substring(beginIndex, index - beginIndex);

                            allPackageSoundInfo.Add(sound);
                        }
                    }
                }

                // Moves past the current token. When index becomes -1 no further ';' remains, and
                // the loop ends.
                beginIndex = index + 1;
                index = extraInfo.IndexOf(";", beginIndex);
                ++length;
            }
        }
        #endregion

        #endregion

    }
    /// <summary>
    /// Holds every asset's AssetExtraInfo in a Hashtable keyed by asset name. Import also fills two
    /// lookups under the same key: the file-name part and the bundle path under the persistent data
    /// folder.
    /// </summary>
    public class AssetExtraInfoManager
    {
        public Hashtable mAllAssetExtraInfo;        //游戏显示初始化就加载的，所以不用考虑资源的desc的加载
        public Hashtable mAllPath_FileName;
        /// <summary>
        /// ResourceCommon.CreateAssetBundle reads this table when exchange is true.
        /// </summary>
        public Hashtable mAllPath_persistentDataPath;

        public AssetExtraInfoManager()
        {
            mAllAssetExtraInfo = new Hashtable();
            mAllPath_FileName = new Hashtable();
            mAllPath_persistentDataPath = new Hashtable();
        }

        /// <summary>
        /// A missing name is logged and then yields null, since the Hashtable indexer returns null
        /// for an absent key.
        /// </summary>
        public AssetExtraInfo getAssetExtraInfo(string name)
        {
            if (false == mAllAssetExtraInfo.ContainsKey(name))
            {
                Debug.LogError("can not find : " + name);
            }
            return mAllAssetExtraInfo[name] as AssetExtraInfo;
        }

        /// <summary>
        /// The first entry for a name wins; any later one is logged and discarded.
        /// </summary>
        public void addAssetExtraInfo(string name, AssetExtraInfo extraInfo)
        {
            if (mAllAssetExtraInfo.ContainsKey(name))
            {
                Debug.LogError("the : " + name + "has already exist!!!");
                return;
            }
            mAllAssetExtraInfo.Add(name, extraInfo);
        }

        /// <summary>
        /// Runs Export_Analyze before export for each entry, so the stored objects' flags are
        /// updated as a side effect. The name attribute is lowercased, with "/resources/" rewritten
        /// to "/absresources/", which Import_Analyze relies on. E.g. "Assets/Resources/Hero.prefab"
        /// is saved as "assets/absresources/hero.prefab".
        /// </summary>
        public void exportAssetExtraInfo(string savePath)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement assetsInfoToXmlElement = xmlDoc.CreateElement("AllAssetExtraInfo");

            foreach (DictionaryEntry de in mAllAssetExtraInfo)
            {
                XmlElement element = xmlDoc.CreateElement("asset");
                element.SetAttribute("name", (de.Key as string).ToLower().Replace("/resources/", "/absresources/"));

                (de.Value as AssetExtraInfo).Export_Analyze();
                (de.Value as AssetExtraInfo).export(element);
                assetsInfoToXmlElement.AppendChild(element);
            }
            xmlDoc.AppendChild(assetsInfoToXmlElement);
            xmlDoc.Save(savePath);

            Debug.Log("exportAssetExtraInfo success!!!");
        }

        /// <summary>
        /// Fills all three tables from the published file without clearing them first.
        /// Hashtable.Add throws on a name already present, so a second call on the same manager
        /// stops at the first repeated name.
        /// </summary>
        public void importAssetExtraInfo()
        {
            string xmlText = TextFileManager.OpenText("client/gameres/publish/assetextrainfo.txt");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlText);

            IEnumerator ie = xmlDoc.DocumentElement.GetEnumerator();
            while (ie.MoveNext())
            {
                XmlElement info = ie.Current as XmlElement;
                string assetName = info.GetAttribute("name");

                AssetExtraInfo extraInfo = new AssetExtraInfo(assetName);
                extraInfo.import(info);
                extraInfo.Import_Analyze();

                mAllAssetExtraInfo.Add(assetName, extraInfo);
                // getFileName with suffix true keeps the text after the last '/', e.g.
                // "assets/absresources/ui/a.prefab" gives "a.prefab". A name without '/' throws.
                mAllPath_FileName.Add(assetName, ResourceCommon.getFileName(assetName, true));
                // Joins the persistent folder, the full name and ".bytes", e.g. ending in
                // "/assets/absresources/ui/a.prefab.bytes".
                mAllPath_persistentDataPath.Add(assetName, string.Format("{0}/{1}", PublicInfo.ClientABsPersistentDataPath, assetName + ResourceCommon.assetbundleFileSuffix));
            }
        }
    }
}
