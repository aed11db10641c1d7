/*
 * Loads GameData/ResourceFBData.txt once, when the singleton is constructed, into a dictionary
 * keyed by region type. Each row holds a dungeon's double-reward time, cooldown, description and
 * help text. At runtime the description and help text can be replaced by localized strings.
 */
using System;
using PublicEnum;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 资源本【武将培养、天命英雄】数据类
    /// </summary>
    public class ResourceFBData
    {
        public ERegionType              type;                   // 资源本类型
        public string                   doubleTime;             // 双倍时间
        /// <summary>
        /// Parsed with Convert.ToInt32, so a non-integer column throws FormatException.
        /// </summary>
        public int                      cdTime;                 // 冷却时间
        public string                   desc;                   // 资源本加成描述
        public string                   helpStr;                // 帮助信息


        /// <summary>
        /// Reads five columns in order. Because the row is split on whitespace, the description and
        /// help columns cannot contain spaces unless the localized override replaces them.
        /// </summary>
        public ResourceFBData(string[] items)
        {
            int iPos = 1; // 跳过前导“#”
            type            = (ERegionType)Convert.ToInt32(items[iPos++]);
            doubleTime      = Convert.ToString(items[iPos++]);
            cdTime          = Convert.ToInt32(items[iPos++]);
            desc            = Convert.ToString(items[iPos++]);
            helpStr         = Convert.ToString(items[iPos++]);

            #region 多语言
            if (Application.isPlaying == true)
            {
                // 内含多语言
                if (items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
                {
                    uint[] uTmp = new uint[2];
                    uTmp[0] = Convert.ToUInt32(items[items.Length - 2]);
                    uTmp[1] = Convert.ToUInt32(items[items.Length - 1]);

                    if (uTmp[0] != 0)
                    {
                        desc = StrTable.getStr(uTmp[0], "ResourceFBData.txt");
                    }

                    if (uTmp[1] != 0)
                    {
                        helpStr = StrTable.getStr(uTmp[1], "ResourceFBData.txt");
                    }
                }

            }
            #endregion
        }

    }

    /// <summary>
    /// 资源本【武将培养、天命英雄】数据管理类
    /// </summary>
    public class ResourceFBDataMgr : Singleton<ResourceFBDataMgr>
    {
        /// <summary>
        /// Private, but the AttriCfgList property returns this same dictionary, so callers can
        /// change its contents.
        /// </summary>
        Dictionary<ERegionType, ResourceFBData> attriCfgList                                             // 资源本静态属性列表
                                                = new Dictionary<ERegionType, ResourceFBData>();

        public Dictionary<ERegionType, ResourceFBData> AttriCfgList
        {
            get { return attriCfgList; }
        }

        /// <summary>
        /// 构造函数读配表
        /// </summary>
        public ResourceFBDataMgr()
        {
            System.IO.Stream stream = ResourceControl.ResourceManager.Open("GameData/ResourceFBData.txt");
            System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
            string line;
            // Lines whose first token is not "#" are skipped.
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && "#" == items[0])
                {
                    ResourceFBData cfg = new ResourceFBData(items);
                    // A later row with the same type replaces the earlier one.
                    AttriCfgList[cfg.type] = cfg;
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 获取【武将培养、天命英雄】配置
        /// </summary>
        /// <param name="type">玩家选择的资源本类型</param>
        public ResourceFBData GetCfg(ERegionType type)
        {
            ResourceFBData cfg;
            // Returns null for a type with no row.
            if (AttriCfgList.TryGetValue(type, out cfg))
            {
                return cfg;
            }
            return null;
        }

    }
}
