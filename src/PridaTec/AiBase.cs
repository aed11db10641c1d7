/*
 * Base types for unit AI. Each AI reports its type, is initialised with a unit, is updated every
 * frame with the elapsed time, receives events, and can be cloned for another unit. A lazily
 * created map from names to objects lets callers attach loose parameters to an AI. Build is called
 * with a summoning skill's config and the summoner. It overwrites the summoned unit's combat stats
 * with the summoner's stats scaled by config factors, and stores the summon duration in mLastTime.
 * The monster and WuJiang variants do nothing unless their unit field was assigned beforehand.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UniLua;

namespace PridaTec
{
    public abstract class AiBase : IDisposeClass
    {
        //是否可用
        private bool m_Enable = true;
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }
        //参数
        private Dictionary<string, System.Object> paramList = null;

        /// <summary>
        /// Set by the subclasses' Build to the skill's summon time.
        /// </summary>
        public float mLastTime = 0.0f;

        

        //获得ai类型
        public abstract EAiType Type();
        //初始化数据

        public abstract void Init(Unit unit);
        //逻辑调用
        public abstract void Update(float fDeltaTime);
        //回调函数，外部通过回调函数来向ai产生一些事件
        public abstract bool OnEvent(Event evt);
        //克隆函数
        public abstract AiBase Clone(Unit unit);
        //设置参数
        public void SetParam(string name, System.Object value)
        {
            if (paramList == null)
                paramList = new Dictionary<string, System.Object>();

            // The indexer overwrites an existing value under the same name instead of throwing as
            // Add would.
            paramList[name] = value;
        }
        //获取参数
        public System.Object GetParam(string name)
        {
            if (paramList == null)
                return null;

            System.Object param = null;
            if (paramList.TryGetValue(name, out param))
            {
                return param;
            }

            // A missing name and a name stored with a null value both yield null, so a caller
            // cannot tell them apart.
            return null;
        }

        public bool ParamIsTrue(string name)
        {
            if (paramList == null)
                return false;

            // A missing name gives false, but a stored value that is not a boxed bool makes the
            // cast throw InvalidCastException.
            return (paramList.ContainsKey(name) && (bool)paramList[name]);
        }

        public virtual void Dispose()
        {
 
        }

        public virtual void Destory()
        {

        }

        /// <summary>
        /// The default does nothing; only the summon subclasses below fill in stats.
        /// </summary>
        public virtual void Build(SkillPropertyCfg skillCfg, Unit parent, float fSkillShangHaiShuaiJian)
        {

        }

    }

    public abstract class MonsterAiBase : AiBase
    {
        /// <summary>
        /// Must be assigned by the subclass before Build is called, otherwise Build returns without
        /// changing anything.
        /// </summary>
        protected Monster mMonster = null;

        public override void Build(SkillPropertyCfg skillCfg, Unit parent, float fSkillShangHaiShuaiJian)
        {
            if (mMonster == null)
                return;

            // Looks up the summoned monster's config by the skill's summon id; a missing config
            // leaves the monster untouched.
            MonsterPropertyCfg cfg = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(skillCfg.sSummonMonsterID, true);
            if (cfg == null)
                return;

            // Both attribute sets are cleared first so that only the values assigned below remain.
            // Each stat is the parent's value times the config factor, e.g. parent attack 200 with
            // cfg.AttackPower 0.5 gives 100.
            mMonster.Attribute.mFightAttr.Clear();
            mMonster.Attribute.mFightAttrConst.Clear();
            FightAttr mFightAttr = mMonster.Attribute.mFightAttr;

            mFightAttr.AttackPower = parent.GetAttackPower() * cfg.AttackPower;
            mFightAttr.MagicPower = parent.GetMagicPower() * cfg.MagicPower;
            mFightAttr.Defense = parent.GetDefense() * cfg.Defense;
            mFightAttr.MagicDefense = parent.GetMagicDefense() * cfg.MagicDefense;
            // Max and current HP are set together, so the summon starts at full health. The int
            // cast truncates the product, e.g. 1000 * 0.333 gives 333.
            mMonster.Attribute.mMaxHp = mMonster.Attribute.mCurHp = (int)(parent.Attribute.mMaxHp * cfg.HP);
            
            mFightAttr.mCritRatio = parent.GetCritRatio() * cfg.CritRatio;
            mFightAttr.mDeCritRatio = parent.GetDeCritRatio() * cfg.DeCritRatio;
            mFightAttr.mParryRatio = parent.GetParryRatio() * cfg.ParryRatio;
            mFightAttr.mParryValue = parent.GetParryValue() * cfg.ParryValue;
            mFightAttr.mDodgeRatio = parent.GetDodgeRatio() * cfg.DodgeRatio;
            // Move speed comes from the monster's own property row, not from the parent.
            mMonster.Attribute.mMoveSpeed = mMonster.Attribute.mMonsterProperty.RunSpeed;

            mLastTime = skillCfg.fSummonTime;
        }
    }

    public abstract class WuJiangAiBase : AiBase
    {
        protected WuJiang mWuJiang = null;
        public override void Build(SkillPropertyCfg skillCfg, Unit parent, float fSkillShangHaiShuaiJian)
        {
            if (mWuJiang == null)
                return;

            // If no config exists for the summoned id, the unit stays unchanged.
            WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)skillCfg.iSummonWujiangID);
            if (cfg == null)
                return;

            mWuJiang.Attribute.mFightAttr.Clear();
            mWuJiang.Attribute.mFightAttrConst.Clear();
            //从身上获取属性信息
			
            mWuJiang.Attribute.InitAttrFromSource( parent );            

			// InitAttrFromSource must have run before this point, because the lines below scale
			// the values it placed in mFightAttr rather than setting them from scratch.
			FightAttr mFightAttr = mWuJiang.Attribute.mFightAttr;
            
            //从配置文件中获取属性信息
            mFightAttr.mCritDamage = 1.0f + cfg.fMinRui * Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui;
            // Crit damage and dodge ratio are set outright to 1 plus stat times factor, replacing
            // what came from the parent. The other stats are multiplied, e.g. fManLi 10 with a
            // factor of 0.01 scales attack by 1.1.
            mFightAttr.mDodgeRatio = 1.0f + cfg.fMinRui * Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui;
            mFightAttr.mAttackPower = mFightAttr.mAttackPower * (1 + cfg.fManLi * Singleton<FightCfg>.GetSingleton().mAddAttackPowerByManLi);
            mFightAttr.mMagicPower = mFightAttr.mMagicPower * (1 + cfg.fLingWu * Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu);
            mFightAttr.mDefense = mFightAttr.mDefense * (1 + cfg.fJianRen * Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen);
            mFightAttr.mMagicDefense = mFightAttr.mMagicDefense * (1 + cfg.fJianRen * Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen);
            mFightAttr.mMagicPenetrate = mFightAttr.mMagicPenetrate * (1 + cfg.fLingWu * Singleton<FightCfg>.GetSingleton().mAddMagicPenetrateByLingWu);
            mFightAttr.mDefensePenetrate = mFightAttr.mDefensePenetrate * (1 + cfg.fManLi * Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi);

            mLastTime = skillCfg.fSummonTime;

            // HP is based on the parent's max HP rather than the copied attributes. Max and
            // current are set together, so the summon starts full.
            mWuJiang.Attribute.mMaxHp = mWuJiang.Attribute.mCurHp = (int)(parent.Attribute.mMaxHp * (1 + cfg.fJianRen * Singleton<FightCfg>.GetSingleton().mAddHPByJianRen));
            mWuJiang.Attribute.mMoveSpeed = mWuJiang.Attribute.mWuJiangPropertyCfg.mRunSpeed;
        }
    }

}
