/*
 * Static helpers for asset handling. They split paths into file name, folder, extension and
 * parent, and create folders. They open AssetBundle files, checking a persistent-data path before
 * StreamingAssets. They also map type-name strings to System.Type through a table filled on first
 * use. Paths are normalized to '/' before slashes are searched.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

namespace ResourceControl
{
    public class ResourceCommon
    {
        public static string textFilePath = Application.dataPath + "/Client/GameText";
        public static string assetbundleFileSuffix = ".bytes";

        public static void Log(string fileName)
	    {
            Debug.Log(fileName);
	    }
		
		#region 资源名字解析
		
		/// <summary>
		/// Cuts at the first '.', so "ui/a.b.prefab" gives "ui/a". A name with no '.' throws.
		/// </summary>
		public static string getFileName(string fileName)
        {
            int index = fileName.IndexOf(".");
            if (-1 == index)
            {
                throw new Exception("can not find .!!!");
            }
            return fileName.Substring(0, index);
        }
        public static string getFileName(string filePath, bool suffix)
        {
            if (!suffix)
            {
                string temp = filePath.Replace("\\", "/");
                int temp_index = -1;
                temp_index = temp.LastIndexOf("/");
                if (-1 == temp_index)
                {
                    return filePath;
                }
                int dot_index = temp.LastIndexOf(".");
                if (-1 == dot_index)
                {
                    throw new Exception("can not find /!!!");
                }
                return temp.Substring(temp_index + 1, dot_index - temp_index - 1);
            }

            string temp1 = filePath.Replace("\\", "/");
            int index = temp1.LastIndexOf("/");
            if (-1 == index)
            {
                throw new Exception("can not find /!!!");
            }
            return temp1.Substring(index + 1, temp1.Length - index - 1);
        }

        /// <summary>
        /// Returns the last path segment, not the parent, so "a/b/c" gives "c". getPath returns the
        /// parent instead.
        /// </summary>
        public static string getFolder(string path)
        {
            path = path.Replace("\\", "/");
            int index = path.LastIndexOf("/");
            if (-1 == index)
            {
                throw new Exception("can not find /!!!");
            }
            return path.Substring(index + 1, path.Length - index - 1);
        }
        /// <summary>
        /// Splits at the last '.', so "a.tar.gz" gives "gz".
        /// </summary>
        public static string getFileSuffix(string filePath)
        {
            int index = filePath.LastIndexOf(".");
            if (-1 == index)
            {
                throw new Exception("can not find Suffix!!! the filePath is : " + filePath);
            }
            return filePath.Substring(index + 1, filePath.Length - index - 1);
        }
		
		/// <summary>
        /// 检查文件夹是否存在，如果不存在则创建一个文件夹
        /// </summary>
        /// <param name="path"></param>
        public static void CheckFolder(string path)
        {
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// "a/b/c.png" gives "a/b"; a path with no '/' throws.
        /// </summary>
        public static string getPath(string filePath)
        {
            string temp = filePath.Replace("\\", "/");
            int index = temp.LastIndexOf("/");
            if (-1 == index)
            {
                throw new Exception("can not find /!!!");
            }
            return temp.Substring(0, index);
        }
		#endregion
		
		#region AssetBundle
		
		/// <summary>
		/// With exchange true, path must be a name the manager has already imported. For a missing
		/// key the lookup gives null, File.Exists(null) is false, and loading falls back to
		/// StreamingAssets. With exchange false the persistent path is built directly. In both
		/// cases an existing persistent copy takes precedence.
		/// </summary>
		public static AssetBundle CreateAssetBundle(string path, bool exchange = true)
        {
            string str = "";
            if (exchange)
            {
                str = ResourceManager.GetSingleton().mAssetExtraInfoManager.mAllPath_persistentDataPath[path] as string;
            }
            else
            {

                str = string.Format("{0}/{1}", PridaTec.PublicInfo.ClientABsPersistentDataPath, path + assetbundleFileSuffix);
            }

            if (System.IO.File.Exists(str))
            {
                return AssetBundle.LoadFromFile(str);
            }
            else
            {
                str = Path.Combine(Application.streamingAssetsPath, path + assetbundleFileSuffix);
                return AssetBundle.LoadFromFile(str);
            }
        }
		
		#endregion

        #region  加载资源
        /// <summary>
        /// Fills AllTypes only on the first call, detected by the table being empty. "UIAtlas" maps
        /// to GameObject. An unlisted name is logged, and then the Dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        static public System.Type GetType(string typeStr)
        {
            if(0 == AllTypes.Count)
            {
                AllTypes.Add("UnityEngine.Shader", typeof(Shader));
                AllTypes.Add("UnityEngine.AnimationClip", typeof (AnimationClip));
                AllTypes.Add("UnityEngine.RuntimeAnimatorController", typeof(RuntimeAnimatorController));
                AllTypes.Add("UnityEngine.Material", typeof(Material));
                AllTypes.Add("UnityEngine.Texture", typeof(Texture));
                AllTypes.Add("UnityEngine.Texture2D", typeof(Texture2D));
                AllTypes.Add("UnityEngine.Texture3D", typeof(Texture3D));
                AllTypes.Add("UnityEngine.GameObject", typeof(GameObject));
                AllTypes.Add("UnityEngine.TextAsset", typeof(TextAsset));
                AllTypes.Add("UnityEngine.Font", typeof(Font));
                AllTypes.Add("UnityEngine.AudioClip", typeof(AudioClip));
                AllTypes.Add("UIAtlas", typeof(GameObject));
                AllTypes.Add("UnityEngine.Cubemap", typeof(Cubemap));
            }

            if (!AllTypes.ContainsKey(typeStr))
            {
                Debug.LogError("类型 : " + typeStr + " 还没有定义");
            }

            return AllTypes[typeStr];
        }
        #endregion

        #region 资源的测试加载，如果策划不能确定生成最后的ab，那么就不能使用ab，二十使用assets加载
        static public bool USEASSETBUNDLE()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Although declared last, this static field initializer runs before any static method of
        /// the class executes.
        /// </summary>
        static private Dictionary<string, System.Type> AllTypes = new Dictionary<string, System.Type>();
    }
}
