/*
 * Loads a list of names from GameData/IOSFake.txt, answers whether a given name is in it, and
 * builds suffixed names with a fixed keyword.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //<    IOS马甲包假数据
    public class IOSFakeCFG
    {
        public string mFakeNames;

        /// <summary>
        /// Takes the token at index 1, the one after the leading '#'. A row with only '#' throws,
        /// is logged, and leaves mFakeNames null, while the entry is still added.
        /// </summary>
        public IOSFakeCFG(string[] items) // 从表格获取数据
        {
            try
            {
                int temEncodeId = 1;
                mFakeNames = items[temEncodeId++];
            }
            catch (Exception ex)
            {
                Debug.LogError("IOSFakeCFG: ");
            }
        }
    }

    //<    IOS马甲包假数据管理类
    public class IOSFakeManager : Singleton<IOSFakeManager>
    {
        public List<IOSFakeCFG> propertyCfgList = new List<IOSFakeCFG>();

        public IOSFakeManager()
        {
            {   // 加载IOS假数据表
                // Each line is split on spaces and tabs with empty tokens dropped, so a name
                // containing spaces keeps only its first word. Only lines whose first token is
                // exactly '#' become entries.
                Stream steam = ResourceControl.ResourceManager.Open("GameData/IOSFake.txt");
                StreamReader sr = new StreamReader(steam, Encoding.UTF8);
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    char[] separator = new char[] { ' ', '\t' };
                    string[] items = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    if (items.Length > 0)
                    {
                        if (("#" == items[0]))
                        {
                            IOSFakeCFG tempPropertyFactory = new IOSFakeCFG(items);

                            propertyCfgList.Add(tempPropertyFactory);
                        }
                    }
                }
                sr.Close();
                sr.Dispose();
                steam.Close();
                steam.Dispose();
            }
        }

        /// <summary>
        /// Case-sensitive exact comparison against each loaded name, returning true at the first
        /// match.
        /// </summary>
        public bool HasName(string name)
        {
            for (int i = 0, t = propertyCfgList.Count; i < t; i++)
            {
                if (propertyCfgList[i].mFakeNames == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends GetFakeKeyWord; for example "hero" becomes "hero_FakeIOS".
        /// </summary>
        public string GetFakeName(string oriName)
        {
            return oriName + GetFakeKeyWord();
        }

        public string GetFakeKeyWord()
        {
            return "_FakeIOS";
        } 
    }
}
