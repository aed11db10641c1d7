/*
 * Loads text data in three ways. It reads bytes through ResourceManager from the GameText group,
 * reads a TextAsset straight from an asset bundle, or reads a string from a file under the
 * persistent data path, falling back to Resources. TextFileManager gets its single instance from
 * Singleton, while the static helpers need no instance. It also XORs byte buffers in place with a
 * fixed constant. In EncodingType, it guesses a file's text encoding by testing for UTF-8 before
 * checking byte order marks.
 */
using System;
using System.Text;
using System.IO;
using UnityEngine;

namespace ResourceControl
{
    public class TextFileManager : Singleton<TextFileManager>
    {

        /// <summary>
        /// Must stay public and parameterless because Singleton's new() constraint builds the
        /// instance with it.
        /// </summary>
        public TextFileManager() : base() { }

        public void Init()
        {
        }

        internal byte[] LoadFile(string filename)
        {
            // Loads with the same type, group and level arguments that FileExist checks. It copies
            // the bytes into a fresh array before unLoadImmediate releases the asset, so the
            // caller keeps its own buffer.
            TextAsset asset = ResourceManager.loadImmediate(filename, typeof(TextAsset), ResourceType.ASSET, "GameText", AssetBundleFileExistLevel.Level1).Asset as TextAsset;

            byte[] tmp = new byte[asset.bytes.Length];
            asset.bytes.CopyTo(tmp, 0);

            ResourceManager.unLoadImmediate(filename, typeof(TextAsset), "GameText");

            return tmp;
        }

        internal bool FileExist(string filename)
        {
            return ResourceManager.GetSingleton().CanLoad( filename, typeof( TextAsset ), ResourceType.ASSET, "GameText", AssetBundleFileExistLevel.Level1);
        }

        public static TextAsset OpenTextWithAssetBundle(string path)
        {
            AssetBundle ab = ResourceCommon.CreateAssetBundle(path, false);

            UnityEngine.Object t = ab.LoadAsset(ResourceCommon.getFileName(path, true));

            // Unload(false) frees the bundle but keeps objects already loaded from it, so the
            // returned TextAsset remains usable.
            ab.Unload(false);

            return t as TextAsset;
        }

        public static string OpenText(string path)
        {
            string wholeText = "";
            string apath = string.Format("{0}/{1}", PridaTec.PublicInfo.ClientABsPersistentDataPath, path + ResourceCommon.assetbundleFileSuffix);
            // A file named path plus the bundle suffix in the persistent folder takes priority;
            // without it, the text comes from Resources.Load with the bare path.
            if (!File.Exists(apath))
            {
                wholeText = (Resources.Load(path) as TextAsset).text;
            }
            else
            {
                FileStream fs = null;
                StreamReader streamReader = null;
                try
                {
                    fs = File.Open(apath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    streamReader = new StreamReader(fs, Encoding.Default);

                    wholeText = streamReader.ReadToEnd();

                }
                catch (Exception e)
                {
                    // A read failure is only logged, so the caller gets the empty string set above
                    // rather than an exception.
                    Debug.LogWarning(e.ToString());
                }
                finally
                {
                    if (streamReader != null)
                        streamReader.Close();
                    if (fs != null)
                        fs.Close();
                }
            }

            return wholeText;
        }

        public static void i(byte[] b)
        {
            for (int i = 0; i < b.Length; i++)
            {
                // XOR with the same constant is its own inverse, so calling this twice on a buffer
                // restores the original bytes.
                b[i] =(byte)(b[i] ^ 151);
            }
        }

        public static void i(ref string str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            i(bytes);
            str = bytes.ToString();
        }

        public class EncodingType
        {
            /// <summary>  
            /// 给定文件的路径，读取文件的二进制数据，判断文件的编码类型  
            /// </summary>  
            /// <param name="FILE_NAME">文件路径</param>  
            /// <returns>文件的编码类型</returns>  
            public static Encoding GetType(string FILE_NAME)
            {
                FileStream fs = new FileStream(FILE_NAME, FileMode.Open, FileAccess.Read);
                Encoding r = GetType(fs);
                fs.Close();
                return r;
            }

            /// <summary>  
            /// 通过给定的文件流，判断文件的编码类型  
            /// </summary>  
            /// <param name="fs">文件流</param>  
            /// <returns>文件的编码类型</returns>  
            public static Encoding GetType(FileStream fs)
            {
                Encoding buildInEnc = Encoding.Default;

                BinaryReader r = new BinaryReader(fs, Encoding.Default);
                int intNum = 0;
                int.TryParse(fs.Length.ToString(), out intNum);
                byte[] ss = r.ReadBytes(intNum);
                // Bytes that pass the UTF-8 scan are reported as UTF-8 even without a BOM, and
                // that includes pure ASCII files. FF FE and FE FF fail the scan because their lead
                // bytes count eight and seven leading ones, so they reach the checks below.
                if (IsUTF8Bytes(ss) || (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
                {
                    buildInEnc = Encoding.UTF8;
                }
                else if (ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00)
                {
                    buildInEnc = Encoding.BigEndianUnicode;
                }
                else if (ss[0] == 0xFF && ss[1] == 0xFE)
                {
                    buildInEnc = Encoding.Unicode;
                }
                r.Close();
                return buildInEnc;
            }

            // 判断是否是不带 BOM 的 UTF8 格式  
            private static bool IsUTF8Bytes(byte[] data)
            {
                int charByteCounter = 1;//计算当前正分析的字符应还有的字节数  
                {
                    byte curByte;
                    for (int i = 0; i < data.Length; i++)
                    {
                        curByte = data[i];
                        if (charByteCounter == 1)
                        {
                            if (curByte >= 0x80)
                            {
                                // Counts the leading 1 bits of a lead byte. For 0xE4, the shifts
                                // give 0xC8, 0x90 and then 0x20, so the counter reaches 3 and the
                                // next two bytes must be continuation bytes.
                                while (((curByte <<= 1) & 0x80) != 0)
                                {
                                    charByteCounter++;
                                }
                                //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X  
                                if (charByteCounter == 1 || charByteCounter > 6)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            //若是UTF-8 此时第一位必须为1  
                            if ((curByte & 0xC0) != 0x80)
                            {
                                return false;
                            }
                            charByteCounter--;
                        }
                    }
                }
                // Data that ends mid-sequence is not UTF-8.
                if (charByteCounter > 1)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
