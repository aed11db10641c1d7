/*
 * Loads GameData/RoleLevelUpgrade.txt into a public dictionary keyed by level, with one
 * RoleLevelUpgradeCfg for each row whose first token is "#".
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using ResourceControl;
using UnityEngine;


namespace PridaTec
{
    //角色升级模型
    public class RoleLevelUpgradeCfg
    {
        public uint mLevel;
        public int mExperience;

        /// <summary>
        /// Reads items[1] as the level and items[2] as the experience. items[0] is the "#" marker
        /// that the manager checks before calling.
        /// </summary>
        public RoleLevelUpgradeCfg(string[] items)
        {
            int i = 1;
            mLevel = System.Convert.ToUInt32(items[i++]);
            mExperience = System.Convert.ToInt32(items[i++]);
        }
    }

    public class RoleLevelUpgradeCfgMgr : Singleton<RoleLevelUpgradeCfgMgr>
    {
        public Dictionary<uint, RoleLevelUpgradeCfg> mRoleLevelUpgradeCfg = new Dictionary<uint, RoleLevelUpgradeCfg>();

        public RoleLevelUpgradeCfgMgr()
        {
            Stream stream = ResourceManager.Open("GameData/RoleLevelUpgrade.txt");
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Spaces and tabs both separate tokens and runs of them count as one, so blank
                // lines produce no tokens and are skipped.
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                {
                    continue;
                }
                if ("#" == items[0])
                {
                    RoleLevelUpgradeCfg roleuplevel = new RoleLevelUpgradeCfg(items);
                    // Uses indexer assignment, so a repeated level keeps the last row read instead
                    // of throwing.
                    mRoleLevelUpgradeCfg[roleuplevel.mLevel] = roleuplevel;
                }
            }
            reader.Close();
            reader.Dispose();
            stream.Close();
            stream.Dispose();
        }
    }
}
