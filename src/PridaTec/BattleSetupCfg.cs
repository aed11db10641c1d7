/*
 * Loads BattleSetup.txt into battle setup configs keyed by their type. The manager splits each
 * line on spaces and tabs and builds a BattleSetupCfg from every row whose first token is "#". The
 * constructor reads columns by position: type, six normal pioneer distances, six alert distances,
 * then three auto-skill values. GetSetupCfg looks a config up by type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    /// <summary>
    /// Distance set for one state. BattleSetupCfg overwrites every default here from its row.
    /// </summary>
    public class PioneerProperties
    {
        // 回弹距离
        public float StandbyDist = 6.0f;

        // 永远不会超过该距离
        public float FarthestDist = 10.0f;

        // 跟随
        public float FollowMinDist = 1.0f;
        public float FollowMaxDist = 3.0f;

        // 向自身靠拢超出这个距离，会靠回去
        public float GuardRange = 5.0f;

        // 靠近敌人超出这个范围，会暂时放弃 靠近自己
        public float GuardRange_Far = 5.0f;
    }

    public class BattleSetupCfg
    {
        public uint type;

        public PioneerProperties pioneerSetup = new PioneerProperties();
        public PioneerProperties pioneerAlertSetup = new PioneerProperties();
        public float normalSkillAutoAngle;
        public float normalSkillAutoDistance;
        public float mingJiangSkillAutoAngle;
        /// <summary>
        /// items[0] is the "#" marker, so reading starts at 1. A row needs at least 17 tokens
        /// (marker, type, 6 + 6 distances, 3 skill values), or indexing throws.
        /// </summary>
        public BattleSetupCfg(string[] items)
        {
            int index = 1;

            type = Convert.ToUInt32(items[index++]);

            pioneerSetup.StandbyDist = Convert.ToSingle(items[index++]);
            pioneerSetup.FarthestDist = Convert.ToSingle(items[index++]);
            pioneerSetup.FollowMinDist = Convert.ToSingle(items[index++]);
            pioneerSetup.FollowMaxDist = Convert.ToSingle(items[index++]);
            pioneerSetup.GuardRange = Convert.ToSingle(items[index++]);
            pioneerSetup.GuardRange_Far = Convert.ToSingle(items[index++]);

            pioneerAlertSetup.StandbyDist = Convert.ToSingle(items[index++]);
            pioneerAlertSetup.FarthestDist = Convert.ToSingle(items[index++]);
            pioneerAlertSetup.FollowMinDist = Convert.ToSingle(items[index++]);
            pioneerAlertSetup.FollowMaxDist = Convert.ToSingle(items[index++]);
            pioneerAlertSetup.GuardRange = Convert.ToSingle(items[index++]);
            pioneerAlertSetup.GuardRange_Far = Convert.ToSingle(items[index++]);

            normalSkillAutoAngle = Convert.ToSingle(items[index++]);
            normalSkillAutoDistance = Convert.ToSingle(items[index++]);
            mingJiangSkillAutoAngle = Convert.ToSingle(items[index++]);
        }
    }

    public class BattleSetupCfgMgr : Singleton<BattleSetupCfgMgr>
    {
        private Dictionary<uint, BattleSetupCfg> setupCfgList = new Dictionary<uint, BattleSetupCfg>();
        public BattleSetupCfgMgr()
        {
            Stream inputStream = ResourceControl.ResourceManager.Open("GameData/BattleSetup.txt");
            StreamReader streamReader = new StreamReader(inputStream, Encoding.UTF8);
            string line = null;
            while ((line = streamReader.ReadLine()) != null)
            {
                char[] separatorChars = new char[] { ' ', '\t' };
                String[] items = line.Split(separatorChars, StringSplitOptions.RemoveEmptyEntries);
                // Lines without a leading "#" token, such as headers or blank lines, are skipped.
                if (items.Length >= 1 && "#" == items[0])
                {
                    BattleSetupCfg setupCfg = new BattleSetupCfg(items);
                    // A later row with the same type replaces an earlier one.
                    setupCfgList[setupCfg.type] = setupCfg;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            inputStream.Close();
            inputStream.Dispose();
        }

        public BattleSetupCfg GetSetupCfg(uint index)
        {
            BattleSetupCfg it;
            if (setupCfgList.TryGetValue(index, out it))
            {
                return it;
            }
            // Callers must handle null for a type missing from the file.
            return null;
        }
    }

}
