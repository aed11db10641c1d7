/*
 * Loads head frame entries, each an atlas and sprite name for the icon plus a description, from a
 * text resource into a table keyed by id when the singleton is built. Only lines whose first field
 * is '#' are parsed, and GetHeadFrameCfg returns null for an unknown id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    // 头像的剩余属性的id和path
    public class HeadFrameCfg
    {
        public int id;
        public string mIconAtlasName;
        public string mIconSpriteName;
        public string mDes;
        public HeadFrameCfg(string[] items)
        {
            int index = 1;
            id = System.Convert.ToInt32(items[index++]);
            mIconAtlasName = items[index++];
            mIconSpriteName = items[index++];
            mDes = items[index++];
            // While playing, a row whose second-last field is '|...|' takes mDes from StrTable
            // using the nonzero id in the last field; id 0 keeps the inline text.
            if (Application.isPlaying)
            {
                if (items.Length - 2 > 0 && items[items.Length - 2] == "|...|")
                {
                    uint param = Convert.ToUInt32(items[items.Length - 1]);
                    if (param != 0)
                    {
                        mDes = StrTable.getStr(param, "HeadFrame.txt");
                    }
                }
            }
        }
    }

    public class HeadFrameMgr : Singleton<HeadFrameMgr>
    {
        Dictionary<int,HeadFrameCfg> mHeadFrameCfg = new Dictionary<int,HeadFrameCfg>();
	    public HeadFrameMgr()
        {
            System.IO.Stream stream = ResourceManager.Open("GameData/HeadFrame.txt");
            System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Splitting on spaces as well as tabs means no field may contain a space; a
                // description with spaces would shift every later field.
                char[] charSeparator = new char[] { ' ', '\t' };
                string[] items = line.Split(charSeparator, System.StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    HeadFrameCfg config = new HeadFrameCfg(items);
                    // Add throws on a repeated id, stopping the load.
                    mHeadFrameCfg.Add(config.id, config);
                }
            }
            sr.Close();
            sr.Dispose();
            stream.Close();
            stream.Dispose();
        }
        public HeadFrameCfg GetHeadFrameCfg(int id)
        {
            HeadFrameCfg config = null;
            mHeadFrameCfg.TryGetValue(id, out config);
            return config;
        }
    }
}
