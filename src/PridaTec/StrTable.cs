/*
 * Loads tab-separated localized string tables on demand and caches them per file name, one cache
 * keyed by text key and one keyed by numeric id. Either getStr overload first runs Init if needed,
 * builds the resource path from the current language and the file name, and parses the file once
 * into its dictionary before reading from it. SetLauguage empties both caches and broadcasts a
 * relocalize message, so every table is read again in the new language on its next lookup. Init
 * also hands the private text-key overload to UILabelStrTable as its lookup delegate.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;


namespace PridaTec
{
    public class StrTable
    {
        /// <summary>
        /// Language folder used when building table paths; its enum name becomes a path segment.
        /// </summary>
        public static NetProto.STRINGTABLE_LANGUAGE mLanguage = NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese;
        /// <summary>
        /// Outer key is the table file name and the inner map goes from text key to value. The
        /// entry is added before its file is read, so a file that fails to load stays cached as an
        /// empty or partial map and is not retried until the caches are cleared.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> StringDic = new Dictionary<string, Dictionary<string, string>>();
        private static Dictionary<string, Dictionary<uint, string>> IntDic = new Dictionary<string, Dictionary<uint, string>>();

        private static StringBuilder mStrBuilder = new StringBuilder();
        /// <summary>
        /// Set at the start of Init and InitLanguage, which keeps the getStr call made from inside
        /// Init from starting Init again.
        /// </summary>
        public static bool inited = false;
        //=========================================================
        public static void Init()
        {
            inited = true;
            UILabelStrTable.mIsUILabelStrTableEnable = true;
            SetLauguage(CommonUtils.GetDefaultLanguageType());
            UILabelStrTable.getStr = getStr;
            // Loads Code.txt into the numeric-id cache right after SetLauguage emptied it; the
            // returned text is discarded.
            getStr(101034, "Code.txt");
        }

        //=========================================================
        public static void InitLanguage()
        {
            inited = true;
            // Only the two Chinese options are copied; any other stored value leaves mLanguage as
            // it was, and the caches are cleared and rebroadcast either way.
            switch (Singleton<UserCfgManager>.GetSingleton().Language)
            {
                case NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese:
                    mLanguage = NetProto.STRINGTABLE_LANGUAGE.SimplifiedChinese;
                    break;
                case NetProto.STRINGTABLE_LANGUAGE.TraditionalChinese:
                    mLanguage = NetProto.STRINGTABLE_LANGUAGE.TraditionalChinese;
                    break;
            }
            SetLauguage(mLanguage);
        }

        //=========================================================
        private static void LoadCfgStr(string pathName, string cfgPath)
        {
            // Any exception, such as a missing resource or a duplicate key making Add throw, is
            // swallowed by the empty catch, keeping whatever entries were read before it.
            try
            {
                StringDic.Add(pathName, new Dictionary<string, string>());
                Stream cfgFileStream = ResourceManager.Open(cfgPath);
                StreamReader streamReader = new StreamReader(cfgFileStream, Encoding.UTF8);
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    // A line holding // anywhere, not only at its start, is skipped as a comment.
                    if (!line.Contains("//"))
                    {
                        // Splits at the first tab only, so later tabs stay part of the value; a
                        // line without a tab yields one part and is ignored.
                        string[] newData = line.Split(new char[] { '\t' }, 2);
                        if ((newData.Length >= 2))
                        {
                            // Strips one quote from each end and collapses doubled quotes, so the
                            // raw value "say ""hi""" becomes say "hi"; values shorter than two
                            // characters are kept as they are.
                            if (newData[1].Length >= 2)
                            {
                                if (newData[1][0] == '"')
                                {
                                    newData[1] = newData[1].Remove(0, 1);
                                }
                                if (newData[1][newData[1].Length - 1] == '"')
                                {
                                    newData[1] = newData[1].Remove(newData[1].Length - 1, 1);
                                }
                                //替换"""为\"为文本为空心字符的问题
                                newData[1] = newData[1].Replace("\"\"", "\"");
                            }
                            if (!StringDic[pathName].ContainsKey(newData[0]))
                            {
                                newData[1] = newData[1].Replace("\\n", "\n");
                            }
                            StringDic[pathName].Add(newData[0], newData[1]);
                        }
                    }
                }
                streamReader.Close();
                streamReader.Dispose();
                cfgFileStream.Close();
                cfgFileStream.Dispose();
            }
            catch (Exception e)
            {
            }
        }

        //=========================================================
        private static void LoadCfgInt(string pathName, string cfgPath)
        {
            try
            {
                IntDic.Add(pathName, new Dictionary<uint, string>());

                Stream cfgFileStream = ResourceManager.Open(cfgPath);
                StreamReader streamReader = new StreamReader(cfgFileStream, Encoding.UTF8);
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (!line.Contains("//"))
                    {
                        string[] newData = line.Split(new char[] { '\t' }, 2);
                        if ((newData.Length >= 2))
                        {
                            if (newData[1].Length >= 2)
                            {
                                if (newData[1][0] == '"')
                                {
                                    newData[1] = newData[1].Remove(0, 1);
                                }
                                if (newData[1][newData[1].Length - 1] == '"')
                                {
                                    newData[1] = newData[1].Remove(newData[1].Length - 1, 1);
                                }
                                //替换"""为\"为文本为空心字符的问题
                                newData[1] = newData[1].Replace("\"\"", "\"");
                            }

                            // Keys must parse as unsigned integers; a non-numeric key throws, and
                            // the catch ends the load with the lines read so far.
                            UInt32 key = Convert.ToUInt32(newData[0]);
                            if (IntDic[pathName].ContainsKey(key))
                            {
                                newData[1] = newData[1].Replace("\\n", "\n");
                            }
                            // Turns backslash r sequences into carriage returns here, while
                            // backslash n sequences are converted at lookup time in getStr.
                            newData[1] = newData[1].Replace("\\r", "\r");

                            IntDic[pathName].Add(key, newData[1]);
                        }
                    }
                }
                streamReader.Close();
                streamReader.Dispose();
                cfgFileStream.Close();
                cfgFileStream.Dispose();
            }
            catch (Exception e)
            {
              
            }
        }

        //=========================================================
        public static void SetLauguage(NetProto.STRINGTABLE_LANGUAGE lauguage)
        {
            mLanguage = lauguage;

            StringDic.Clear();
            IntDic.Clear();

            // Listening UI re-fetches its text, and because both caches are now empty those
            // lookups reload the tables in the new language.
            UIRoot.BroadcastForStrTable("OnStrTableLocalize");
        }

        /// <summary>
        /// Text-key lookup, private but reachable from UI labels through the delegate set in Init.
        /// </summary>
        private static string getStr(string tabelStr, string cfgName = "Code.txt")
        {
            if (!inited)
            {
                Init();
            }
            if (!StringDic.ContainsKey(cfgName))
            {
                // Path is GameData/StringTable/Temp/, then the language, a slash and the file;
                // SimplifiedChinese with Code.txt gives
                // GameData/StringTable/Temp/SimplifiedChinese/Code.txt.
                mStrBuilder.Remove(0, mStrBuilder.Length);
                mStrBuilder.Append("GameData/StringTable/Temp/");
                mStrBuilder.Append(mLanguage.ToString());
                mStrBuilder.Append("/");
                mStrBuilder.Append(cfgName);
                LoadCfgStr(cfgName, mStrBuilder.ToString());
            }
            string ret = "";
            if (StringDic[cfgName].TryGetValue(tabelStr, out ret))
            {
                return ret;
            }

            // A missing key yields this marker text rather than null.
            return "StrT NotFind";
        }

        public static string getStr(uint tabelInt, string cfgName = "Code.txt")
        {
            if (!inited)
            {
                Init();
            }
            if (!IntDic.ContainsKey(cfgName))
            {
                LoadCfg(cfgName);
            }
            string ret = "";
            if (IntDic[cfgName].TryGetValue(tabelInt, out ret))
            {
                // Backslash n sequences become newlines on every hit, because the loader stores
                // values without that conversion.
                ret = ret.Replace("\\n", "\n");
                return ret;
            }

            return "StrT NotFind";
        }

        /// <summary>
        /// Drops every cached table and reloads the numeric table of Code.txt at once; text-key
        /// tables come back on their next lookup, and the language is left unchanged.
        /// </summary>
        public static void Clear()
        {
            IntDic.Clear();
            StringDic.Clear();
            LoadCfg("Code.txt");
        }

        private static void LoadCfg(string cfgName)
        {
            mStrBuilder.Remove(0, mStrBuilder.Length);
            mStrBuilder.Append("GameData/StringTable/Temp/");
            mStrBuilder.Append(mLanguage.ToString());
            mStrBuilder.Append("/");
            mStrBuilder.Append(cfgName);
            LoadCfgInt(cfgName, mStrBuilder.ToString());
        }

    }
}
