/*
 * Loads creature display settings from GameData/ZhaoChaGuaiWu.txt at construction and turns each
 * "#" row into a ZhaoChaGuaiWu keyed by its name. GetCfgByName returns the matching entry or null.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class ZhaoChaGuaiWu
    {
        public string name;
        public Vector3 rolation;
        public float scale; 
        /// <summary>
        /// Rows look like "# name x,y,z scale", so "# boss 0,90,0 1.5" gives name "boss", rolation
        /// (0, 90, 0) and scale 1.5. A rotation with fewer than three comma-separated parts throws.
        /// </summary>
        public ZhaoChaGuaiWu(string[] items)
        {
            int i = 1;
            name = items[i++];

            string[] rolationstr = items[i++].Split(new char[] { ',' });
            // float.Parse follows the current culture, which GameManager sets to the invariant
            // culture at start, so "1.5" reads the same on any device.
            rolation.x = float.Parse(rolationstr[0]);
            rolation.y = float.Parse(rolationstr[1]);
            rolation.z = float.Parse(rolationstr[2]);
            scale = float.Parse(items[i++]);
        }
    }
    public class ZhaoChaGuaiWuMgr : Singleton<ZhaoChaGuaiWuMgr>
    {
        public Dictionary<string, ZhaoChaGuaiWu> ZhaoChaGuaiWuDic = new Dictionary<string, ZhaoChaGuaiWu>();
        public ZhaoChaGuaiWuMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/ZhaoChaGuaiWu.txt");
            StreamReader streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
            string lineText;
            while ((lineText = streamReader.ReadLine()) != null)
            {
                char[] delimiterChars = { ' ', '\t' };
                string[] pList;
                pList = lineText.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                if (pList.Length == 0)
                    continue;
                else
                {
                    if ("#" == (pList[0]))
                    {
                        ZhaoChaGuaiWu info = new ZhaoChaGuaiWu(pList);
                        // A later row with the same name replaces the earlier one.
                        ZhaoChaGuaiWuDic[info.name] = info;
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            // 书放
            stream.Close();
            stream.Dispose();
        }

        public ZhaoChaGuaiWu GetCfgByName(string name)
        {
            // An unknown name returns null without logging an error. A null name makes ContainsKey
            // throw ArgumentNullException.
            if (!ZhaoChaGuaiWuDic.ContainsKey(name))
            {
                return null;
            }
            return  ZhaoChaGuaiWuDic[name];
        }
    }
}
