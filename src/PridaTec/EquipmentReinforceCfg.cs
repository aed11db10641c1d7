/*
 * Parses equipment reinforcement stages from KengWeiEquipmentReinforce.txt into a singleton
 * dictionary keyed by stage. Each EquipmentReinforceCfg row covers six slots (weapon, hat, coat,
 * shoe, ring, accessory). For each slot it holds a material list of index-keyed token arrays and a
 * five-float attribute bonus. The manager returns a stage, one slot's materials or bonus at a
 * stage, or that bonus summed over stages 1 up to a given stage. EEquipmentType picks the slot.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using NetProto;
using System.Linq;


namespace PridaTec
{
    public class EquipmentReinforceCfg
    {

        /// <summary>
        /// Stage number, used as the manager's dictionary key.
        /// </summary>
        public uint JiaGujieduan;
        public int EquipmentGradeNeed;

        public int ConsumGold;
        public int LevelLimit;

        /// <summary>
        /// Keys run 0, 1, 2… in the order of the '|'-separated entries, and each value is that
        /// entry split on '_'. "a_b|c_d" gives {0: [a, b], 1: [c, d]}. The dictionary stays empty
        /// when the column is "0", and the other five material dictionaries have the same shape.
        /// </summary>
        public Dictionary<int, string[]> mWeaponJiaGuNeed = new Dictionary<int, string[]>();
        public Dictionary<int, string[]> mHatJiaGuNeed = new Dictionary<int, string[]>();

        public Dictionary<int, string[]> mCoatJiaGuNeed = new Dictionary<int, string[]>();

        public Dictionary<int, string[]> mShoeJiaGuNeed = new Dictionary<int, string[]>();

        public Dictionary<int, string[]> mRingJiaGuNeed = new Dictionary<int, string[]>();

        public Dictionary<int, string[]> mAccJiaGuNeed = new Dictionary<int, string[]>();

        //加固每个阶段提升的物品属性
        public float[] mWeapenUpgrade = new float[5];

        /// <summary>
        /// Like every bonus array here, it has five places. A column with fewer parts leaves the
        /// rest at 0, and one with more than five parts throws IndexOutOfRangeException.
        /// </summary>
        public float[] mHatUpgrade = new float[5];

        public float[] mCoatUpgrade = new float[5];

        public float[] mShoeUpgrade = new float[5];

        public float[] mRingUpgrade = new float[5];
        public float[] mACCUpgrade = new float[5];

       

        /// <summary>
        /// Expects seventeen tokens: the "#" marker, stage, grade requirement and gold, then six
        /// material columns and six attribute columns in the same slot order, then the level limit.
        /// </summary>
        public EquipmentReinforceCfg(string[] items)
        {
            int i = 1;
            JiaGujieduan = System.Convert.ToUInt32(items[i++]);
            EquipmentGradeNeed = System.Convert.ToInt32(items[i++]);
            ConsumGold = System.Convert.ToInt32(items[i++]);
            String strWeaponNeedMaterial = items[i++];
            String strHatNeedMaterial = items[i++];
            String strCoatNeedMaterial = items[i++];
            String strShoeNeedMaterial = items[i++];
            String strRingNeedMaterial = items[i++];
            String strAccNeedMaterial = items[i++];
            String strWeaponSX = items[i++];
            String strHatSX = items[i++];
            String strCoatSX = items[i++];
            String strShoeSX = items[i++];
            String strRingSX = items[i++];
            String strAccSX = items[i++];
            LevelLimit = System.Convert.ToInt32(items[i++]);

            // "0" marks a slot with no materials and leaves its dictionary empty.
            if (strWeaponNeedMaterial != "0")
            {
                String[] strWeaponNeedList = strWeaponNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strWeaponNeedList)
                {
                    String[] NeedList = item.Split('_');

                    // Keys come from a running counter, so Add never meets a duplicate within one
                    // column.
                    mWeaponJiaGuNeed.Add(index, NeedList);
                    index++;
                }

            }
            if (strHatNeedMaterial != "0")
            {
                String[] strNeedList = strHatNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strNeedList)
                {
                    String[] NeedList = item.Split('_');

                    mHatJiaGuNeed.Add(index, NeedList);
                    index++;
                }

            }
            if (strCoatNeedMaterial != "0")
            {
                String[] strNeedList = strCoatNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strNeedList)
                {
                    String[] NeedList = item.Split('_');

                    mCoatJiaGuNeed.Add(index, NeedList);
                    index++;
                }

            }
            if (strShoeNeedMaterial != "0")
            {
                String[] strNeedList = strShoeNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strNeedList)
                {
                    String[] NeedList = item.Split('_');

                    mShoeJiaGuNeed.Add(index, NeedList);
                    index++;
                }
            }

            if (strRingNeedMaterial != "0")
            {
                String[] strNeedList = strRingNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strNeedList)
                {
                    String[] NeedList = item.Split('_');

                    mRingJiaGuNeed.Add(index, NeedList);
                    index++;
                }
            }

            if (strAccNeedMaterial != "0")
            {
                String[] strNeedList = strAccNeedMaterial.Split('|');

                int index = 0;

                foreach (var item in strNeedList)
                {
                    String[] NeedList = item.Split('_');

                    mAccJiaGuNeed.Add(index, NeedList);
                    index++;
                }
            }

            // A "0" column leaves all five bonuses at 0. Otherwise values are parsed by position
            // with float.Parse, which uses the current culture.
            if (strWeaponSX != "0")
            {
                String[] strNeedList = strWeaponSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mWeapenUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }

            if (strHatSX != "0")
            {
                String[] strNeedList = strHatSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mHatUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }
            if (strCoatSX != "0")
            {
                String[] strNeedList = strCoatSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mCoatUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }
            if (strShoeSX != "0")
            {
                String[] strNeedList = strShoeSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mShoeUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }
            if (strRingSX != "0")
            {
                String[] strNeedList = strRingSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mRingUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }
            if (strAccSX != "0")
            {
                String[] strNeedList = strAccSX.Split('_');

                for (int i1 = 0; i1 < strNeedList.Length; i1++)
                {
                    mACCUpgrade[i1] = float.Parse(strNeedList[i1]);
                }
            }
        }
    }

    public class EquipmentReinforceCfgMgr : Singleton<EquipmentReinforceCfgMgr>
    {
        public Dictionary<uint, EquipmentReinforceCfg> ReinforceCfglist
        {
            get { return EquipmentReinforceCfglist; }
        }
        /// <summary>
        /// A later row with the same stage replaces the earlier one.
        /// </summary>
        private Dictionary<uint, EquipmentReinforceCfg> EquipmentReinforceCfglist = new Dictionary<uint, EquipmentReinforceCfg>();

        /// <summary>
        /// Only non-empty "#" rows are parsed; other lines, such as headers, are ignored.
        /// </summary>
        public EquipmentReinforceCfgMgr()
        {
            Stream fileStream = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentReinforce.txt");
            StreamReader reader = new StreamReader(fileStream, System.Text.Encoding.UTF8);
            string strLine;
            while ((strLine = reader.ReadLine()) != null)
            {
                char[] splitter = { ' ', '\t' };
                string[] items = strLine.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length != 0 && "#" == items[0])
                {
                    EquipmentReinforceCfg item = new EquipmentReinforceCfg(items);
                    EquipmentReinforceCfglist[item.JiaGujieduan] = item;
                }
            }

            reader.Close();
            reader.Dispose();

            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Returns null for stages above the number of loaded rows. Other values go through the
        /// indexer and throw KeyNotFoundException if not loaded, e.g. stage 0 when stages start at
        /// 1.
        /// </summary>
        public EquipmentReinforceCfg GetEquipmentReinforceByLevel(uint  index)
        {
            if (index > EquipmentReinforceCfglist.Count)
                return null;
            EquipmentReinforceCfg temEquipmentReinforceCfg = EquipmentReinforceCfglist[index];
            return temEquipmentReinforceCfg;
        }

        /// <summary>
        /// Returns the row's own dictionary object, so a caller's changes show up in the loaded
        /// config. A stage above the loaded row count, or an EEquipmentType outside the six handled
        /// slots, gives null.
        /// </summary>
        public Dictionary<int, string[]> GetGetEquipmentReinforceNeedByLevel(uint index, EEquipmentType type)
        {
            Dictionary<int, string[]> temDictionary = null;

            if (index > EquipmentReinforceCfglist.Count)
                return null;
            EquipmentReinforceCfg temEquipmentReinforceCfg = EquipmentReinforceCfglist[index];
            switch (type)
            {
                case EEquipmentType.E_ET_WEAPON:
                    temDictionary = temEquipmentReinforceCfg.mWeaponJiaGuNeed;
                    break;
                case EEquipmentType.E_ET_HAT:
                    temDictionary = temEquipmentReinforceCfg.mHatJiaGuNeed;
                    break;
                case EEquipmentType.E_ET_TOPCOAT:
                    temDictionary = temEquipmentReinforceCfg.mCoatJiaGuNeed;
                    break;
                case EEquipmentType.E_ET_SHOE:
                    temDictionary = temEquipmentReinforceCfg.mShoeJiaGuNeed;
                    break;
                case EEquipmentType.E_ET_RING:
                    temDictionary = temEquipmentReinforceCfg.mRingJiaGuNeed;
                    break;
                case EEquipmentType.E_ET_ORNAMENT:
                    temDictionary = temEquipmentReinforceCfg.mAccJiaGuNeed;
                    break;
                default:
                    break;
            }


            return temDictionary;
           
        }


        /// <summary>
        /// Has no count check, so the stage must be loaded. A matched slot returns the row's stored
        /// array itself; an unmatched type returns a new all-zero array.
        /// </summary>
        public float[] GetEquipmentReinforceShuXingByLevel(uint index, EEquipmentType type)
        {
            float[] temfloat = new float[5];
            EquipmentReinforceCfg temEquipmentReinforceCfg = EquipmentReinforceCfglist[index];
            switch (type)
            {
                case EEquipmentType.E_ET_WEAPON:
                    temfloat = temEquipmentReinforceCfg.mWeapenUpgrade;
                    break;
                case EEquipmentType.E_ET_HAT:
                    temfloat = temEquipmentReinforceCfg.mHatUpgrade;
                    break;
                case EEquipmentType.E_ET_TOPCOAT:
                    temfloat = temEquipmentReinforceCfg.mCoatUpgrade;
                    break;
                case EEquipmentType.E_ET_SHOE:
                    temfloat = temEquipmentReinforceCfg.mShoeUpgrade;
                    break;
                case EEquipmentType.E_ET_RING:
                    temfloat = temEquipmentReinforceCfg.mRingUpgrade;
                    break;
                case EEquipmentType.E_ET_ORNAMENT:
                    temfloat = temEquipmentReinforceCfg.mACCUpgrade;
                    break;
                default:
                    break;
            }
            return temfloat;
        }

        /// <summary>
        /// Adds the bonus arrays of stages 1 through index element by element. With weapon stage 1
        /// = [10, 0, 0, 0, 0] and stage 2 = [5, 2, 0, 0, 0], index 2 gives [15, 2, 0, 0, 0], and
        /// index 0 gives all zeros. Every stage from 1 to index must be loaded.
        /// </summary>
        public float[] GetEquipmentReinforceAllShuXingByLevel(uint index, EEquipmentType type)
        {
            float[] temfloat = new float[5];

            float[] temfloat1 = new float[5];

            for (int i = 1; i <= index; i++)
            {
                temfloat1 = GetEquipmentReinforceShuXingByLevel((uint)i, type);

                // The fixed bound 5 matches the length of every bonus array returned above.
                for (int j= 0; j < 5; j++)
                {
                    temfloat[j] += temfloat1[j];
                }

            }
            return temfloat;
        }

    }
}
