/*
 * Loads per-slot base stats into KengWeiPropertyCfg rows and serves them by formation job. Each
 * "#" row fills the base, growth and crit columns, while all other stats start at zero. During
 * play, an optional trailer can replace the name and position text through StrTable.getStr. The
 * manager stores rows by their order in the file, not by the job column, and GetPropertyCfg falls
 * back to the first row when the job has no entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    public class KengWeiPropertyCfg
    {
        public NetProto.eFormationJob mJob; // 坑位 
        public string mName; // 坑位名称 
        public string Pos;
        public float mAttackPower; // 基础物理攻击力
        public float mAttackPowerGrowUp; // 物理攻击力成长
        public float mMagicPower; //  基础法术攻击力
        public float mMagicPowerGrowUp; // 法术攻击力成长
        public float mDefense; //   基础物理防御力
        public float mDefenseGrowUp; // 物理防御力成长
        public float mMagicDefense; //  基础法术防御力
        public float mMagicDefenseGrowUp; //  法术防御力成长
        public float mHP; //   基础生命值
        public float mHPGrowUp; // 生命值成长
        public float mHPRestoreRatio; //  生命恢复速度（单位:/S）


        public float mCritRatio;
        public float mCritDamage;
        public float mCritCure;
        public float mDodgeRatio;

        public float mDefensePenetrate; // 物理穿透破甲 
        public float mDefensePenetrateIncRatio; // 物理穿透破甲提升（比率）
        public float mMagicPenetrate; // 法术穿透破甲
        public float mMagicPenetrateIncRatio; // 法术穿透破甲提升（比率）
        public float mHPRestoreValue; // 生命恢复（数值）
        public float mMoveSpeed; // 移动速度 
        public float mMoveSpeedIncRatio; // 移动速度（比率）
        public float mAttackIncRatio;// 物理攻击（比率）
        public float mMagicIncRatio;// 法术攻击（比率）
        public float mDefenseIncRatio;// 物理防御（比率）
        public float mMagicDefIncRatio;// 法术防御（比率）
        public float mHPIncRatio;// 生命值（比率）
        public float mAttackInc;// 物理增伤
        public float mCDDec;// 技能CD（比率）
        public float mDeCritRatio;// 降低暴击率
        public float mCritDamageDecRatio;// 降低暴击伤害比
        public float mPhyDamageIncRatio;// 物理伤害超常
        public float mPhyDamageDecRatio;// 物理免伤减免
        public float mMagicDamageIncRatio;// 法术伤害超常
        public float mMagicDamageDecRatio;// 法术免伤减免
        public float mCureIncRatio;// 治疗提升比率
        public float mBeCureIncRatio;// 承受治疗比率
        public float mParryRatio;// 招架比
        public float mParryValue;// 招架强度 
        public float mHitRatio;// 命中比
        public float mHPAbsorb;// 生命吸收
        /// <summary>
        /// Columns 1 to 18 are read in the fixed order of the fields above; a row with fewer than
        /// 19 tokens throws.
        /// </summary>
        public KengWeiPropertyCfg(string[] items)
        {
            int index = 1;
            // mJob is cast from the column's integer without a range check, so any value is
            // accepted.
            mJob = (NetProto.eFormationJob)Convert.ToInt32(items[index++]);
            mName = items[index++];
            Pos = items[index++];
            mAttackPower = Convert.ToSingle(items[index++]);
            mAttackPowerGrowUp = Convert.ToSingle(items[index++]);
            mMagicPower = Convert.ToSingle(items[index++]);
            mMagicPowerGrowUp = Convert.ToSingle(items[index++]);
            mDefense = Convert.ToSingle(items[index++]);
            mDefenseGrowUp = Convert.ToSingle(items[index++]);
            mMagicDefense = Convert.ToSingle(items[index++]);
            mMagicDefenseGrowUp = Convert.ToSingle(items[index++]);
            mHP = Convert.ToSingle(items[index++]);
            mHPGrowUp = Convert.ToSingle(items[index++]);
            mHPRestoreRatio = Convert.ToSingle(items[index++]);
            mCritRatio = Convert.ToSingle(items[index++]);
            mCritDamage = Convert.ToSingle(items[index++]);
            mCritCure = Convert.ToSingle(items[index++]);
            mDodgeRatio = Convert.ToSingle(items[index++]);
            // Only the first eighteen stats come from the file; every stat from here on starts at
            // zero in this constructor.
            mDefensePenetrate = 0.0f;
            mDefensePenetrateIncRatio = 0.0f;
            mMagicPenetrate = 0.0f;
            mMagicPenetrateIncRatio = 0.0f;
            mHPRestoreValue = 0.0f;
            mMoveSpeed = 0.0f;
            mMoveSpeedIncRatio = 0.0f;
            mAttackIncRatio = 0.0f;
            mMagicIncRatio = 0.0f;
            mDefenseIncRatio = 0.0f;
            mMagicDefIncRatio = 0.0f;
            mHPIncRatio = 0.0f;
            mAttackInc= 0.0f; 
            mCDDec= 0.0f; 
            mDeCritRatio= 0.0f; 
            mCritDamageDecRatio= 0.0f; 
            mPhyDamageIncRatio= 0.0f; 
            mPhyDamageDecRatio= 0.0f; 
            mMagicDamageIncRatio= 0.0f; 
            mMagicDamageDecRatio= 0.0f; 
            mCureIncRatio= 0.0f; 
            mBeCureIncRatio= 0.0f; 
            mParryRatio= 0.0f; 
            mParryValue= 0.0f; 
            mHitRatio= 0.0f; 
            mHPAbsorb = 0.0f;
            // Optional trailer, checked only while the application is playing. When the
            // third-to-last token is the marker "|...|", the last two tokens are string indices
            // for mName and Pos. An index of 0 keeps the text read from the column.
            if (Application.isPlaying && items.Length - 3 > 0 && items[items.Length - 3] == "|...|")
            {
                uint[] strIndex = new uint[2];
                strIndex[0] = Convert.ToUInt32(items[items.Length - 2]);
                strIndex[1] = Convert.ToUInt32(items[items.Length - 1]);
                if (strIndex[0] != 0)
                {
                    mName = StrTable.getStr(strIndex[0], "KengWeiAttr.txt");
                }

                if (strIndex[1] != 0)
                {
                    Pos = StrTable.getStr(strIndex[1], "KengWeiAttr.txt");
                }
            }
        }
    }

    public class KengWeiPropertyCfgMgr : Singleton<KengWeiPropertyCfgMgr>
    {

        /// <summary>
        /// Returns the manager's own dictionary, so changes made through it affect later
        /// GetPropertyCfg calls.
        /// </summary>
        public Dictionary<uint, KengWeiPropertyCfg> KengWeiPropertyCfgList
        {
            get { return propertyCfgList; }
        }
        Dictionary<uint, KengWeiPropertyCfg> propertyCfgList = new Dictionary<uint, KengWeiPropertyCfg>();
        public KengWeiPropertyCfgMgr()
        {
            Stream fs = ResourceControl.ResourceManager.Open("GameData/KengWeiAttr.txt");
            StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.UTF8);
            string strLine;
            // Keys count "#" rows from 1 in file order; the mJob column is not used as the key.
            uint cur_count = 1;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                char[] splitArray = { ' ', '\t' };
                string[] items = strLine.Split(splitArray, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 0)
                    continue;
                if ("#" == items[0])
                {
                    KengWeiPropertyCfg table = new KengWeiPropertyCfg(items);
                    // Each row gets a fresh key, so no row is dropped or replaced, unlike the
                    // pinzhi-keyed tables.
                    propertyCfgList[cur_count] = table;
                    cur_count++;
                }
            }
            streamReader.Close();
            streamReader.Dispose();
            fs.Close();
            fs.Dispose();
        }

        /// <summary>
        /// The job value cast to uint is used as the row number, so job 3 reads the third "#" row.
        /// Unknown jobs get row 1, and an empty table throws KeyNotFoundException on that fallback.
        /// </summary>
        public KengWeiPropertyCfg GetPropertyCfg(NetProto.eFormationJob efj)
        {
            KengWeiPropertyCfg result = null;
            if (propertyCfgList.TryGetValue((uint)efj, out result))
            {
                return result;
            }
            return propertyCfgList[1];
        }
    }
}
