/*
 * Holds two table loaders. EquipmentUpgradeCfgMgr reads KengWeiEquipmentUpgrade.txt into rows
 * keyed by EquipmentGrade. From those rows it answers per-slot attribute bonuses, gold costs,
 * cumulative bonuses, and the level cap that the main player's level allows. FaceBookRulMgr reads
 * FaceBookUrl.txt into URL sets keyed by SDK name. Both loaders keep only lines whose first token
 * is "#", and both split columns on spaces and tabs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PridaTec
{
    public class EquipmentUpgradeCfgMgr : Singleton<EquipmentUpgradeCfgMgr>
    {
        private Dictionary<uint, EquipmentUpgradeCfg> EquipmentUpgradeCfglist = new Dictionary<uint, EquipmentUpgradeCfg>();
        public Dictionary<uint, EquipmentUpgradeCfg> UpgradeCfgList
        {
            get { return EquipmentUpgradeCfglist; }
        }

        public EquipmentUpgradeCfgMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/KengWeiEquipmentUpgrade.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;

            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                if ("#" == items[0])
                {
                    EquipmentUpgradeCfg xinShouLianDanCfg = new EquipmentUpgradeCfg(items);
                    // A later row with the same grade replaces the earlier one.
                    EquipmentUpgradeCfglist[xinShouLianDanCfg.EquipmentGrade] = xinShouLianDanCfg;
                }
            }
            streamReader.Close();
            streamReader.Dispose();

            stream.Close();
            stream.Dispose();
        }

        //获取该等级孔位装备属性加成
        public float[] GetEquipmentDengJiShuxingJiaCheng(uint index, NetProto.EEquipmentType type)
        {
            //GameData/KengWeiEquipmentUpgrade.txt
            float[] jiaceng = new float[5];
            // An unknown level throws KeyNotFoundException. An equipment type not listed in the
            // switch returns the zeroed five-element array.
            EquipmentUpgradeCfg item = EquipmentUpgradeCfglist[index];
            switch (type)
            { 
                case NetProto.EEquipmentType.E_ET_WEAPON:
                    // The row's own array is returned, not a copy, so writing into the result
                    // changes the loaded table.
                    jiaceng = item.mWeapenUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_HAT:
                    jiaceng = item.mHatUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_TOPCOAT:
                    jiaceng = item.mCoatUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_SHOE:
                    jiaceng = item.mShoeUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_RING:
                    jiaceng = item.mRingUpgrade;
                    break;
                case NetProto.EEquipmentType.E_ET_ORNAMENT:
                    jiaceng = item.mACCUpgrade;
                    break;
            }
            return jiaceng;
        }

        //获取该等级花费金币注灵费用
        public int GetGoldConsum(uint level)
        {
            //GameData/KengWeiEquipmentUpgrade.txt
            return (int)EquipmentUpgradeCfglist[level].ConsumeGold;
        }

        //获取该等级总属性（包括之前等级的属性）
        public float[] GetAllShuXingJiacheng(uint leve, NetProto.EEquipmentType type)
        {
            float[] sum = new float[5];
            float[] jiageng = new float[5];

            // Sums levels 1 up to leve-1, so the given level itself is excluded. For example, leve
            // 3 adds the bonuses of levels 1 and 2. A leve of 0 or 1 returns all zeros.
            for (int i = 1; i < leve; i++)
            {
                jiageng = GetEquipmentDengJiShuxingJiaCheng((uint)i, type);

                for (int j = 0; j < 5; j++)
                {
                    sum[j] += jiageng[j];
                }
            }
            return sum;
        }

        //获取当前主角等级可注灵的最大数量
        public int GetCanLevelUpNum()
        {
            for (int i = 1; i <= EquipmentUpgradeCfglist.Count; i++)
            {
                // This assumes grades 1 to Count are all present. The first grade whose LevelLimit
                // is above the player's level caps at the grade before it. For example, failing
                // grade 3's limit gives 30 × 2 = 60.
                if (PlayState.mainPlayer.Attribute.mLevel < EquipmentUpgradeCfglist[(uint)i].LevelLimit)
                {
                    // When the player fails grade 1's limit, grade 0 is looked up, so that row
                    // must exist or the lookup throws.
                    return 30 * (int)EquipmentUpgradeCfglist[(uint)i - 1].EquipmentGrade;
                }
            }
            // 999999 is returned when the player meets every grade's limit.
            return 999999;
        }

        //获取当前注灵总级数
        public int GetCurAllLevelNum()
        {
            int sum = 0;//统计当前累计等级
            // Limit stays at int.MaxValue when the player meets every level limit, so no
            // equipment level is clamped.
            int Limit = int.MaxValue;

            for (int i = 1; i <= EquipmentUpgradeCfglist.Count; i++)
            {
                if (PlayState.mainPlayer.Attribute.mLevel < EquipmentUpgradeCfglist[(uint)i].LevelLimit)
                {
                    Limit = (int)EquipmentUpgradeCfglist[(uint)i - 1].EquipmentGrade;
                    break;
                }
            }

            // Formation jobs 1 to 5 are visited. A job with no KengWeiInfo contributes nothing.
            for (int i = 1; i <= 5; i++)
            {
                KengWeiInfo KWIufo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)i);
                if (null != KWIufo)
                {
                    for (int j = 0; j < KWIufo.Equipments.Length; j++)
                    {
                        // Each equipment level is clamped to Limit. For example, with Limit 2,
                        // levels 3 and 1 add 2 + 1 = 3.
                        sum = sum + ((KWIufo.Equipments[j].level > Limit) ? Limit : KWIufo.Equipments[j].level);
                    }
                }
            }

            return sum;
        }
    }


    public class FaceBookRulProperty
    {
        public string mSdkName;
        public string mYaoQingUrl;
        public string mYaoQingWraperUrl;
        public string mHaoPingUrl;
        public string mShareUrl;
        public string mUrlscheme;

        public FaceBookRulProperty(string[] items)
        {
            // Column 0 is "#", and the next six columns fill the fields in order. A line with
            // fewer columns throws IndexOutOfRangeException.
            int pos = 1;
            mSdkName = items[pos++];
            mYaoQingUrl = items[pos++];
            mYaoQingWraperUrl = items[pos++];
            mHaoPingUrl = items[pos++];
            mShareUrl = items[pos++];
            mUrlscheme = items[pos++];
        }
    }

    /// <summary>
    /// FaceBook相关的路径，是为了SDk方便操作用x
    /// </summary>
    public class FaceBookRulMgr : Singleton<FaceBookRulMgr>
    {
        public Dictionary<string, FaceBookRulProperty> FaceBookRulPropertyDic = new Dictionary<string, FaceBookRulProperty>();

        public FaceBookRulMgr()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/FaceBookUrl.txt");
            StreamReader streamReader = new StreamReader(stream, UnicodeEncoding.UTF8);
            string str = null;

            while ((str = streamReader.ReadLine()) != null)
            {
                char[] separator = { ' ', '\t' };
                string[] items = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                if (items.Length == 0)
                    continue;

                if ("#" == items[0])
                {
                    FaceBookRulProperty xinShouLianDanCfg = new FaceBookRulProperty(items);
                    FaceBookRulPropertyDic[xinShouLianDanCfg.mSdkName] = xinShouLianDanCfg;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            stream.Close();
            stream.Dispose();
        }

        public FaceBookRulProperty GetUrlInfoBySdkName(string sdkname)
        {
            FaceBookRulProperty item = null;
            // An unknown SDK name leaves item as null, and null is returned.
            FaceBookRulPropertyDic.TryGetValue(sdkname, out item);
            return item;
        }
    }
}
