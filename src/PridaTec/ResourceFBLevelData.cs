/*
 * Loads GameData/ResourceFBLevelData.txt once, when the singleton is constructed. Each row gives a
 * resource dungeon's unlock player level or unlock stage, keyed by the pair of type and dungeon
 * ID. Rows are checked as they are parsed. A row that breaks a rule only logs an error and is
 * still stored.
 */
using System;
using PublicEnum;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 资源本【装备培养、元素培养】解锁等级静态数据类
    /// </summary>
    public class ResourceFBLevelData
    {
        public ERegionType              type;                    // 资源本类型
        public int                      id;                     // 资源本副本ID
        public int                      unlockLevel;            // 玩家解锁的等级
        /// <summary>
        /// Meant to be used as the alternative to unlockLevel, since the constructor reports rows
        /// that set both.
        /// </summary>
        public int                      unlockAfterMainFBNormal;// 解锁该玩法的关卡

        /// <summary>
        /// Reads four columns after the "#" marker: type, ID, unlock level and unlock stage.
        /// </summary>
        public ResourceFBLevelData(string[] items)
        {
            int iPos = 1; // 跳过前导“#”
            type                    = (ERegionType)Convert.ToInt32(items[iPos++]);
            id                      = Convert.ToInt32(items[iPos++]);
            unlockLevel             = Convert.ToInt32(items[iPos++]);
            unlockAfterMainFBNormal = Convert.ToInt32(items[iPos++]);

            // The unlock level and the unlock stage are meant to be exclusive, so a row with both
            // above 0 is reported.
            if(unlockLevel > 0 && unlockAfterMainFBNormal > 0)
            {
                Debug.LogError("说好的解锁该玩法等级、解锁该玩法关卡不会同时配置呢？");
            }

            // An unlock stage must be stage 10 of its chapter. 3010 passes, and 3009 logs an
            // error.
            if(unlockAfterMainFBNormal > 0 && unlockAfterMainFBNormal % 1000 != 10)
            {
                Debug.LogError("说好的解锁该玩法关卡只会是某章的最后一关呢？");
            }
        }

    }

    /// <summary>
    /// 资源本【装备培养、元素培养】解锁等级静态数据管理类
    /// </summary>
    public class ResourceFBLevelDataMgr : Singleton<ResourceFBLevelDataMgr>
    {
        /// <summary>
        /// The key is a pair of region type and dungeon ID, so the same ID can appear under
        /// different types.
        /// </summary>
        Dictionary< KeyValuePair<ERegionType, int>, ResourceFBLevelData> attriCfgList                     // 资源本解锁等级静态属性列表
            = new Dictionary<KeyValuePair<ERegionType, int>, ResourceFBLevelData>();

        public Dictionary<KeyValuePair<ERegionType, int>, ResourceFBLevelData> AttriCfgList
        {
            get { return attriCfgList; }
        }

        /// <summary>
        /// 构造函数读配表
        /// </summary>
        public ResourceFBLevelDataMgr()
        {
            System.IO.Stream stream = ResourceControl.ResourceManager.Open("GameData/ResourceFBLevelData.txt");
            System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] items = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0 && "#" == items[0])
                {
                    ResourceFBLevelData cfg = new ResourceFBLevelData(items);
                    // A later row with the same type and ID replaces the earlier one.
                    AttriCfgList[new KeyValuePair<ERegionType, int>(cfg.type, cfg.id)] = cfg;
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 获取【装备培养、元素培养】配置
        /// </summary>
        /// <param name="type">玩家选择的资源本类型</param>
        /// <param name="id">资源本副本ID</param>
        public ResourceFBLevelData GetCfg(ERegionType type, int id)
        {
            ResourceFBLevelData cfg;
            // A new pair with the same type and ID matches the stored key, because KeyValuePair
            // compares both fields.
            KeyValuePair<ERegionType, int> pair = new KeyValuePair<ERegionType, int>(type, id);
            // Returns null when there is no row for this type and ID.
            if (AttriCfgList.TryGetValue(pair, out cfg))
            {
                return cfg;
            }
            return null;
        }

    }
}
