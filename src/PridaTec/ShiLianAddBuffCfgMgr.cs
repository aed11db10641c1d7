/*
 * Loads GameData/ShiLianAddBuffCfg.txt into ShiLianAddBuffCfg objects keyed by id; GetCfg returns
 * one, or null for an unknown id. Each "#" row holds id, name, icon atlas, icon sprite,
 * description and buff id in tokens 1 to 6. Localisation ids may follow these.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;


using ResourceControl;

namespace PridaTec
{
    public class ShiLianAddBuffCfg
    {
        public int mID;
        public string mName;
        public string mIconAtlas;
        public string mIconSprite;
        public string mDescribe;
        public int mBuffID;

        public ShiLianAddBuffCfg(string[] item)
        {
            int i = 1;
            mID = Convert.ToInt32(item[i++]);
            mName = item[i++];
            mIconAtlas = item[i++];
            mIconSprite = item[i++];
            mDescribe = item[i++];
            mBuffID = Convert.ToInt32(item[i++]);

            //多语言转化
            if (UnityEngine.Application.isPlaying && item.Length - 3 > 0 && item[item.Length - 3] == "|...|")
            {
                uint[] nameDescribe = new uint[2];
                nameDescribe[0] = Convert.ToUInt32(item[item.Length - 2]);
                nameDescribe[1] = Convert.ToUInt32(item[item.Length - 1]);
                if (nameDescribe[0] != 0)
                {
                    mName = StrTable.getStr(nameDescribe[0], "ShiLianAddBuffCfg.txt");
                }

                if (nameDescribe[1] != 0)
                {
                    mDescribe = StrTable.getStr(nameDescribe[1], "ShiLianAddBuffCfg.txt");
                }
            }
        }
    }

    public class ShiLianAddBuffCfgMgr : Singleton<ShiLianAddBuffCfgMgr>
    {
        private Dictionary<int, ShiLianAddBuffCfg> propertyCfgList = new Dictionary<int, ShiLianAddBuffCfg>();

        public ShiLianAddBuffCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/ShiLianAddBuffCfg.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    ShiLianAddBuffCfg shilianAddBuffCfg = new ShiLianAddBuffCfg(items);
                    // Add throws ArgumentException on a repeated id, so ids must be unique in the
                    // file.
                    propertyCfgList.Add(shilianAddBuffCfg.mID, shilianAddBuffCfg);
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public ShiLianAddBuffCfg GetCfg(int id)
        {
            ShiLianAddBuffCfg info = null;
            if (propertyCfgList.TryGetValue(id, out info))
            {
                return info;
            }
            return null;
        }
    }
}
