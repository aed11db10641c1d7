/*
 * Holds one unit's combat state: level, name, HP, base and constant fight attributes, ability
 * flags, damage and cure tallies, shields and buff bonuses. Buff bonuses are kept as a list of
 * (buff, FightAttr) pairs, and each Buffs* property sums one field across that list on every read,
 * so adding or removing a pair changes every total at once. Shields are kept in three separate
 * lists (physical, magic, all damage); each total's getter sums its list and caches the sum, and
 * its setter drains any drop from the earliest-added entries first. Subclasses for monsters, NPCs,
 * players and wujiang only set starting level and experience. Small data holders follow for bag
 * goods, which can post a short-prompt event, and for daily and one-time tasks.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

namespace PridaTec
{
	/// <summary>
	/// No buff total is cached: each Buffs* property reads mBuffAttrs afresh. The three shield
	/// totals, in contrast, are cached in the m*Absorb fields, and each setter measures its change
	/// against that cached value.
	/// </summary>
	public class UnitAttribute
	{
        /// <summary>
        /// 角色等级
        /// </summary>
		public uint mLevel;
        /// <summary>
        /// 角色经验
        /// </summary>
        public int mCurExp;
        /// <summary>
        /// 角色姓名
        /// </summary>
		public string mName;
        /// <summary>
        /// 服务器相应的属性版本号
        /// </summary>
        public int actversion;
        /// <summary>
        /// 战斗属性
        /// </summary>
        public FightAttr mFightAttr;
        /// <summary>
        /// 保存最初的属性值
        /// </summary>
        public FightAttr mFightAttrConst;
        /// <summary>
        /// 物理吸收总伤害的护盾
        /// </summary>
        float mPhysicsAttackAbsorb;
		/// <summary>
		/// One shield from a buff: the buff it came from, which the Get and Remove methods use as
		/// the lookup key, and its remaining absorb amount, which the total's setter drains.
		/// </summary>
		internal class AbsorbElement
		{
            public BuffElement element;
            public float absorbValue;
			public AbsorbElement(BuffElement ele,float value)
			{
                element = ele;
                absorbValue = value;
	        }
	    }
        /// <summary>
        /// 物理伤害吸收盾相关
        /// </summary>
        List<AbsorbElement> mPhysicsAttackAbsorbList = new List<AbsorbElement>();
        /// <summary>
        /// 魔法吸收总伤害的护盾
        /// </summary>
        float mMagicAttackAbsorb;
        /// <summary>
        /// 魔法伤害吸收盾相关
        /// </summary>
        List<AbsorbElement> mMagicAttackAbsorbList = new List<AbsorbElement>();
        /// <summary>
        /// 所有伤害吸收盾
        /// </summary>
        float mAllAttackAbsorb;
        /// <summary>
        /// 所用伤害吸收盾相关
        /// </summary>
        List<AbsorbElement> mAllAttackAbsorbList = new List<AbsorbElement>();

        //获得物理伤害吸收盾值
        public float PhysicsAttackAbsorb
		{
			// Recomputes the sum of all physical shield entries on each read and stores it in
			// mPhysicsAttackAbsorb. The setter measures how much to drain against that stored sum,
			// so a read must come before a write; a compound assignment such as
			// PhysicsAttackAbsorb -= 40 reads first.
			get
			{
                mPhysicsAttackAbsorb = 0;
				for(int i = 0, iCnt = mPhysicsAttackAbsorbList.Count; i < iCnt; ++i )
				{
                    mPhysicsAttackAbsorb += mPhysicsAttackAbsorbList[i].absorbValue;
                }
                return mPhysicsAttackAbsorb;
            }
			// Lowering the total spreads the drop over the entries in the order they were added.
			// Example: entries 30 and 50 (sum 80) set to 60 give diff 20, so the first entry drops
			// to 10. Set to 0 instead, diff is 80: the first entry goes to 0 leaving 50, and the
			// second then drops to 0.
			set
			{
                // diff is measured against the total cached by the last read, not a fresh sum, so
                // entries added or changed since that read are not reflected in it.
                float diff = mPhysicsAttackAbsorb - value;
                // The cached total takes the new value even when no entry changes.
                mPhysicsAttackAbsorb = value;
                // When the total is raised, diff is zero or negative: only the cached field
                // changes, no entry grows, and the next read returns the old sum again.
                if (diff > 0)
                {
                    // The loop stops as soon as diff reaches zero. If diff exceeds the sum of all
                    // entries, every entry ends at zero and the rest of diff is dropped.
                    for (int i = 0, iCnt = mPhysicsAttackAbsorbList.Count; i < iCnt && diff > 0; ++i)
                    {
                        // An entry at least as large as the remaining diff absorbs all of it,
                        // which ends the loop.
                        if (mPhysicsAttackAbsorbList[i].absorbValue >= diff)
                        {
                            mPhysicsAttackAbsorbList[i].absorbValue -= diff;
                            diff = 0;
                        }
                        else
                        {
                            // A smaller entry is emptied and the part it could not cover carries
                            // on to the next entry. Emptied entries stay in the list until their
                            // buff is removed.
                            diff -= mPhysicsAttackAbsorbList[i].absorbValue;
                            mPhysicsAttackAbsorbList[i].absorbValue = 0;
                        }
                    }
                }
            }
	    }

        //获得魔法伤害吸收盾值
        public float MagicAttackAbsorb
        {
            // Sums and caches the magic shield entries the same way as the physical total.
            get
            {
                mMagicAttackAbsorb = 0;
                for (int i = 0, iCnt = mMagicAttackAbsorbList.Count; i < iCnt; ++i)
                {
                    mMagicAttackAbsorb += mMagicAttackAbsorbList[i].absorbValue;
                }
                return mMagicAttackAbsorb;
            }
            // Drains the magic entries oldest-first, exactly as the physical setter does, so the
            // total must be read before it is written.
            set
            {
                float diff = mMagicAttackAbsorb - value;
                mMagicAttackAbsorb = value;
                if (diff > 0)
                {
                    for (int i = 0, iCnt = mMagicAttackAbsorbList.Count; i < iCnt && diff > 0; ++i)
                    {
                        if (mMagicAttackAbsorbList[i].absorbValue >= diff)
                        {
                            mMagicAttackAbsorbList[i].absorbValue -= diff;
                            diff = 0;
                        }
                        else
                        {
                            diff -= mMagicAttackAbsorbList[i].absorbValue;
                            mMagicAttackAbsorbList[i].absorbValue = 0;
                        }
                    }
                }
            }
        }

        //获得所有伤害吸收盾值
        public float AllAttackAbsorb
        {
            // Sum of the shields that apply to every damage kind, cached in mAllAttackAbsorb for
            // the setter.
            get
            {
                mAllAttackAbsorb = 0;
                for (int i = 0, iCnt = mAllAttackAbsorbList.Count; i < iCnt; ++i)
                {
                    mAllAttackAbsorb += mAllAttackAbsorbList[i].absorbValue;
                }
                return mAllAttackAbsorb;
            }
            // Same oldest-first drain over the all-damage entries. Example: entries 10 and 40 read
            // as 50; setting 25 gives diff 25, the first entry empties (diff now 15), and the
            // second drops from 40 to 25.
            set
            {
                float diff = mAllAttackAbsorb - value;
                mAllAttackAbsorb = value;
                if (diff > 0)
                {
                    for (int i = 0, iCnt = mAllAttackAbsorbList.Count; i < iCnt && diff > 0; ++i)
                    {
                        if (mAllAttackAbsorbList[i].absorbValue >= diff)
                        {
                            mAllAttackAbsorbList[i].absorbValue -= diff;
                            diff = 0;
                        }
                        else
                        {
                            diff -= mAllAttackAbsorbList[i].absorbValue;
                            mAllAttackAbsorbList[i].absorbValue = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加物理盾
        /// </summary>
        /// <param name="buffEle"></param>
		/// <param name="value"></param>
		public void AddPhysicsAttackAbsorbElm(BuffElement buffEle, float value)
        {
            // The new entry is appended at the end, so it is drained only after earlier physical
            // shields are used up. Adding the same buff twice creates two entries.
            mPhysicsAttackAbsorbList.Add(new AbsorbElement(buffEle, value));
        }
        /// <summary>
        /// 获取物理盾值
        /// </summary>
        /// <param name="buffEle"></param>
        /// <returns></returns>
        public float GetPhysicsAttackAbsorbElm(BuffElement buffEle)
        {
            // Matches entries by == on the buff. The buff must have an entry: on a miss, Find
            // returns null and reading absorbValue throws.
            AbsorbElement ele = mPhysicsAttackAbsorbList.Find(x => x.element == buffEle);

            return ele.absorbValue;
        }
        /// <summary>
        /// 移除物理盾
        /// </summary>
        /// <param name="buffEle"></param>
        public void RemovePhysicsAttackAbsorbElm(BuffElement buffEle)
        {
            // Removes only the first entry for this buff. If none matches, Find yields null and
            // Remove leaves the list unchanged.
            AbsorbElement removeEle = mPhysicsAttackAbsorbList.Find(x => x.element == buffEle);
            // The removed shield's remaining value leaves the total at the next read of
            // PhysicsAttackAbsorb.
            mPhysicsAttackAbsorbList.Remove(removeEle);
        }
        /// <summary>
        /// 添加魔法盾
        /// </summary>
        /// <param name="buffEle"></param>
        /// <param name="value"></param>
        public void AddMagicAttackAbsorbElm(BuffElement buffEle, float value)
        {
            // Appended last, so it is drained after the magic shields already present.
            mMagicAttackAbsorbList.Add(new AbsorbElement(buffEle, value));
        }
        /// <summary>
        /// 获取魔法盾值
        /// </summary>
        /// <param name="buffEle"></param>
        /// <returns></returns>
        public float GetMagicAttackAbsorbElm(BuffElement buffEle)
        {
            // Same precondition as the physical lookup: the buff must already have a magic entry.
            AbsorbElement ele = mMagicAttackAbsorbList.Find(x => x.element == buffEle);
            return ele.absorbValue;
        }
        /// <summary>
        /// 移除魔法盾
        /// </summary>
        /// <param name="buffEle"></param>
        public void RemoveMagicAttackAbsorbElm(BuffElement buffEle)
        {
            // Removes only the first matching magic entry; no match leaves the list as it is.
            AbsorbElement removeEle = mMagicAttackAbsorbList.Find(x => x.element == buffEle);
            mMagicAttackAbsorbList.Remove(removeEle);
        }
        /// <summary>
        /// 添加综合盾
        /// </summary>
        /// <param name="buffEle"></param>
        /// <param name="value"></param>
        public void AddAllAttackAbsorbElm(BuffElement buffEle, float value)
        {
            // Appended last in the all-damage list, so it is drained after older entries.
            mAllAttackAbsorbList.Add(new AbsorbElement(buffEle, value));
        }
        /// <summary>
        /// 获取综合盾值
        /// </summary>
        /// <param name="buffEle"></param>
        /// <returns></returns>
        public float GetAllAttackAbsorbElm(BuffElement buffEle)
        {
            // The buff must have an all-damage entry, or the null result of Find is dereferenced
            // and throws.
            AbsorbElement ele = mAllAttackAbsorbList.Find(x => x.element == buffEle);
            return ele.absorbValue;
        }
        /// <summary>
        /// 移除综合盾
        /// </summary>
        /// <param name="buffEle"></param>
        public void RemoveAllAttackAbsorbElm(BuffElement buffEle)
        {
            // Only the first match is removed; no match changes nothing.
            AbsorbElement removeEle = mAllAttackAbsorbList.Find(x => x.element == buffEle);
            mAllAttackAbsorbList.Remove(removeEle);
        }
        /// <summary>
        /// 设置魔法盾值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void SetMagicAttackAbsorbElm(int id, float value)
        {
            // id is a position in insertion order, not a buff key, and positions at or past Count
            // are ignored. The cached total is not updated, so the new value appears only after
            // the next read of MagicAttackAbsorb.
            if (mMagicAttackAbsorbList.Count > id)
                mMagicAttackAbsorbList[id].absorbValue = value;
        }
        /// <summary>
        /// 设置物理盾值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void SetPhysicsAttackAbsorbElm(int id, float value)
        {
            // Same positional write for physical shields. Example: with two entries, id 1 writes
            // the second entry and id 2 is ignored.
            if (mPhysicsAttackAbsorbList.Count > id)
                mPhysicsAttackAbsorbList[id].absorbValue = value;
        }
        /// <summary>
        /// 设置综合盾值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void SetAllAttackAbsorbElm(int id, float value)
        {
            // Same positional write for all-damage shields, again leaving the cached total for the
            // next read to refresh.
            if (mAllAttackAbsorbList.Count > id)
                mAllAttackAbsorbList[id].absorbValue = value;
        }

        /// <summary>
        /// buff属性加成
        /// </summary>
        public class BuffElement_FightAttri
        {
            /// <summary>
            /// Pairs a buff with the attribute bonuses it grants. The Buffs* sums read attri, and
            /// the Get and Remove methods find the pair by element.
            /// </summary>
            public BuffElement element;
            public FightAttr attri;
            public BuffElement_FightAttri(BuffElement ele, FightAttr att)
            {
                element = ele;
                attri = att;
            }
        }
        /// <summary>
        /// 获得buff对属性的加成数组
        /// </summary>
        List<BuffElement_FightAttri> mBuffAttrs = new List<BuffElement_FightAttri>();
        /// <summary>
        /// 添加buff属性
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="attri"></param>
        public void AddBuffElement_FightAttri(BuffElement ele, FightAttr attri)
        {
            // Appends even when this buff already has a pair, so the same buff can then be counted
            // more than once in every Buffs* sum.
            mBuffAttrs.Add(new BuffElement_FightAttri(ele, attri));
        }
        /// <summary>
        /// 获取buffder属性
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        public FightAttr GetBuffElement_FightAttri(BuffElement ele)
        {
            // The buff must have a pair: on a miss, Find returns null and reading attri throws.
            BuffElement_FightAttri bufAtt = mBuffAttrs.Find(x => x.element == ele);
            return bufAtt.attri;
        }
        /// <summary>
        /// 移除buffder属性
        /// </summary>
        /// <param name="ele"></param>
        public void RemoveBuffElement_FightAttri(BuffElement ele)
        {
            // Only the first pair for this buff is removed, and its bonuses leave every Buffs* sum
            // at once. No match changes nothing.
            BuffElement_FightAttri bufAtt = mBuffAttrs.Find(x => x.element == ele);
            mBuffAttrs.Remove(bufAtt);
        }
        /// <summary>
        /// 技能伤害/治疗加成
        /// </summary>
        public class AllSkillDamageOrCure
        {
            /// <summary>
            /// Running totals for one skill slot, filled by AddSkillDamage and AddSkillCure.
            /// </summary>
            public float mAllSkillDamage;
            public float mAllSkillCure;
        }
		/// <summary>
		/// 总攻击伤害
		/// </summary>
        public int mAllAttackDamage;
        /// <summary>
        /// 技能伤害（不同技能伤害不同）
        /// </summary>
        public Dictionary<EUNIT_SKILL_INDEX, AllSkillDamageOrCure> mAllSkillDamageOrCure = new Dictionary<EUNIT_SKILL_INDEX, AllSkillDamageOrCure>();
        /// <summary>
        /// 累加总攻击伤害
        /// </summary>
        /// <param name="nDamage"></param>
        public void AddAllAttackDamage(int nDamage)
        {
            // Plain int accumulation with no bound, so a negative amount lowers the total.
            mAllAttackDamage += nDamage;
        }
        /// <summary>
        /// 累加技能伤害
        /// </summary>
        /// <param name="skillIndex"></param>
        /// <param name="damage"></param>
        public void AddSkillDamage(EUNIT_SKILL_INDEX skillIndex, float damage)
        {
            // An entry is created the first time a skill slot gets damage or cure, so a slot that
            // never did is absent from the dictionary, not present with zeros.
            AllSkillDamageOrCure skillValue = null;
            if (!mAllSkillDamageOrCure.TryGetValue(skillIndex, out skillValue))
            {
                skillValue = new AllSkillDamageOrCure();
                mAllSkillDamageOrCure.Add(skillIndex, skillValue);
            }
            // Adds to the damage total only; the cure total in the same entry is untouched.
            skillValue.mAllSkillDamage += damage;
        }
        /// <summary>
        /// 累加技能治疗
        /// </summary>
        /// <param name="skillIndex"></param>
        /// <param name="hp"></param>
        public void AddSkillCure(EUNIT_SKILL_INDEX skillIndex, float hp)
        {
            AllSkillDamageOrCure skillValue = null;
            if (!mAllSkillDamageOrCure.TryGetValue(skillIndex, out skillValue))
            {
                skillValue = new AllSkillDamageOrCure();
                mAllSkillDamageOrCure.Add(skillIndex, skillValue);
            }
            // Cure shares the entry with damage, so the first AddSkillCure for a slot also creates
            // that slot's damage total at 0.
            skillValue.mAllSkillCure += hp;
        }
        /// <summary>
        /// 最大生命值
        /// </summary>
		public int mMaxHp;
		/// <summary>
		/// 当前生命值
		/// </summary>
		public int mCurHp;
        /// <summary>
        /// 技能加成总伤害
        /// </summary>
        public float mAllPhyDamage;
        /// <summary>
        /// 技能加成总魔法伤害
        /// </summary>
        public float mAllMagDamage;
        /// <summary>
        /// 技能加成无类型伤害
        /// </summary>
        public float mAllRealDamage;
        /// <summary>
        /// 技能加成总治疗
        /// </summary>
        public float mAllCureValue;
        
		/// <summary>
		/// 受到的总伤害
		/// </summary>
        public float mAllBeAttackDamage;
		/// <summary>
		/// 移动速度
		/// </summary>
		public float mMoveSpeed;
		/// <summary>
		/// 旋转速度
		/// </summary>
		public float mRotSpeed;
		/// <summary>
		/// 是否可移动能力
		/// </summary>
		public bool mMoveAble;
		/// <summary>
		/// 是否可旋转能力
		/// </summary>
		public bool mRotAble;
		/// <summary>
		/// 是否可跳跃能力
		/// </summary>
		public bool mJumpAble;
		/// <summary>
		/// 可使用道具能力
		/// </summary>
		public bool mUseItemAble;

		/// <summary>
		/// 可施放技能能力
		/// </summary>
		public bool mSkillCastAble;

        /// <summary>
        /// 服务器战斗中 五技到勇技、勇技到五技消耗能量的 能量调整变化数值
        /// </summary>
        float mChangeWJUpUseEnergyOnFightInServer;
        /// <summary>
        /// 服务器战斗中 五技到勇技、勇技到五技消耗能量的 能量调整变化数值
        /// </summary>
        float mChangeWJDownUseEnergyOnFightInServer;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UnitAttribute()
        {
            // Both attribute sets start as fresh objects; only mFightAttr is filled by
            // InitAttrFromSource.
            mFightAttr = new FightAttr();
            mFightAttrConst = new FightAttr();
            mLevel = 0;
            mMaxHp = 0;
            mCurHp = 0;
            mAllAttackDamage = 0;
            mPhysicsAttackAbsorb = 0;
            mMagicAttackAbsorb = 0;
            // Rotation speed defaults to 3, while mMoveSpeed stays at its default of 0.
            mRotSpeed = 3f;
            // All five ability flags start enabled.
            mMoveAble = true;
            mRotAble = true;
            mJumpAble = true;
            mUseItemAble = true;
            mSkillCastAble = true;
        }

        /// <summary>
        /// Copies the source unit's current fight values into mFightAttr. Plain values such as
        /// attack, defense, penetration and move speed are copied as they are. Ratio values are
        /// multiplied by 10000, so a ratio of 0.15 is stored as 1500.
        /// </summary>
        public void InitAttrFromSource(Unit src)
        {
            mFightAttr.mAttackPower = src.GetAttackPower();
			mFightAttr.mMagicPower = src.GetMagicPower();
            mFightAttr.mDefense = src.GetDefense();
            mFightAttr.mMagicDefense = src.GetMagicDefense();
            mFightAttr.mMagicPenetrate = src.GetMagicPenetrate();
            mFightAttr.mDefensePenetrate = src.GetDefensePenetrate();
            mFightAttr.mMoveSpeed = src.GetMoveSpeed();
            // From here on each value is stored times 10000, including mParryValue.
            mFightAttr.mHPRestoreRatio = src.GetHPRestoreRatio() * 10000;
            mFightAttr.mCritRatio = src.GetCritRatio() * 10000;
            mFightAttr.mCritCure = src.GetCritCure() * 10000;
            mFightAttr.mCDDec = src.GetCDDec() * 10000;
            mFightAttr.mDeCritRatio = src.GetDeCritRatio() * 10000;
			mFightAttr.mCritDamageDecRatio = src.GetCritDamageDecRatio() * 10000;
			mFightAttr.mPhyDamageIncRatio = src.GetPhyDamageIncRatio() * 10000;
			mFightAttr.mPhyDamageDecRatio = src.GetPhyDamageDecRatio() * 10000;
			mFightAttr.mMagicDamageIncRatio = src.GetMagicDamageIncRatio() * 10000;
			mFightAttr.mMagicDamageDecRatio = src.GetMagicDamageDecRatio() * 10000;
			mFightAttr.mCureIncRatio = src.GetCureIncRatio() * 10000;
			mFightAttr.mBeCureIncRatio = src.GetBeCureIncRatio() * 10000;
			mFightAttr.mParryRatio = src.GetParryRatio() * 10000;
            mFightAttr.mParryValue = src.GetParryValue() * 10000;
			mFightAttr.mHitRatio = src.GetHitRatio() * 10000;
			mFightAttr.mHPAbsorb = src.GetHPAbsorb() * 10000;
			mFightAttr.mReboundDamage = src.GetReboundDamage() * 10000;
			mFightAttr.mDamageInc = src.GetDamageInc() * 10000;
            // Passes false and null to the source's getter; the result is scaled like the other
            // ratios.
            mFightAttr.mBeDamageDec = src.GetBeDamageDec(false, null) * 10000;
        }
        /// <summary>
        /// buff对战斗属性的加成
        /// </summary>
		/// <returns></returns>
        public float BuffsAttackPower
        {
            // Sums attack power over every buff pair on each read, so with no pairs the result is
            // 0. The Buffs* properties below follow the same pattern, each for its own field.
            get
            {
                float attack = 0f;
                for(int i = 0; i < mBuffAttrs.Count; ++i )
                {
                    attack += mBuffAttrs[i].attri.AttackPower;
                }

                return attack;
            }
        }
		/// <summary>
		/// 魔法攻击加成
		/// </summary>
		/// <returns></returns>
		public float BuffsMagicPower
		{
			// Magic power has its own sum, apart from physical attack power.
			get
			{
				float attack = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					attack += mBuffAttrs[i].attri.MagicPower;
				}
				
				return attack;
			}
		}
		/// <summary>
		/// 物理防御加成
		/// </summary>
		/// <returns></returns>
		public float BuffsDefense
        {
            get
            {
                float atts = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    atts += mBuffAttrs[i].attri.Defense;
                }

                return atts;
            }
        }
		/// <summary>
		/// 魔法防御加成
		/// </summary>
		/// <returns></returns>
		public float BuffsMagicDefense
		{
			get
			{
				float atts = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					atts += mBuffAttrs[i].attri.MagicDefense;
				}

				return atts;
			}
		}
		/// <summary>
		/// 血量加成
		/// </summary>
		/// <returns></returns>
		public float BuffsHP
        {
            // Flat HP from buffs; the percentage bonus is summed separately by BuffsHPIncRatio.
            get
            {
                float hp = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    hp += mBuffAttrs[i].attri.HP;
                }

                return hp;
            }
        }
		/// <summary>
		/// 魔法穿透加成
		/// </summary>
		/// <returns></returns>
        public float BuffsMagicPenetrate
        {
            get
            {
                float pene = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    pene += mBuffAttrs[i].attri.MagicPenetrate;
                }

                return pene;
            }
        }
		/// <summary>
		/// 物理穿透加成
		/// </summary>
		/// <returns></returns>
		public float BuffsDefensePenetrate
		{
			get
			{
				float pene = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					pene += mBuffAttrs[i].attri.DefensePenetrate;
				}

				return pene;
			}
		}
		/// <summary>
		/// 冷却时间减少
		/// </summary>
		/// <returns></returns>
		public float BuffsCDDec
        {
            // Cooldown reduction summed straight from the buffs, with no 10000 scaling applied
            // here.
            get
            {
                float dec = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    dec += mBuffAttrs[i].attri.CDDec;
                }

                return dec;
            }
        }
		/// <summary>
		/// 攻击速度加成
		/// </summary>
		/// <returns></returns>
		public float BuffsAttackInc
        {
            // Flat attack-speed sum, kept apart from BuffsAttackIncRatio further down.
            get
            {
                float Inc = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    Inc += mBuffAttrs[i].attri.AttackInc;
                }

                return Inc;
            }
        }
		/// <summary>
		/// 暴击加成
		/// </summary>
		/// <returns></returns>
		public float BuffsCritRatio
        {
            get
            {
                float crit = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    crit += mBuffAttrs[i].attri.CritRatio;
                }

                return crit;
            }
        }
		/// <summary>
		/// 反暴击加成
		/// </summary>
		/// <returns></returns>
		public float BuffsDeCritRatio
		{
			get
			{
				float crit = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					crit += mBuffAttrs[i].attri.DeCritRatio;
				}

				return crit;
			}
		}
		/// <summary>
		/// 暴击伤害加成
		/// </summary>
		/// <returns></returns>
		public float BuffsCritDamage
        {
            // Crit damage bonus, distinct from the crit chance summed above.
            get
            {
                float dam = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    dam += mBuffAttrs[i].attri.CritDamage;
                }

                return dam;
            }
        }
		/// <summary>
		/// 暴击治疗加成
		/// </summary>
		/// <returns></returns>
		public float BuffsCritCure
        {
            get
            {
                float cure = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    cure += mBuffAttrs[i].attri.CritCure;
                }

                return cure;
            }
        }

        /// <summary>
        /// 闪避加成
        /// </summary>
        /// <returns></returns>
        public float BuffsDodgeRatio
        {
            get
            {
                float dod = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    dod += mBuffAttrs[i].attri.DodgeRatio;
                }

                return dod;
            }
        }
        /// <summary>
        /// Sum of hit ratio bonuses. Unlike InitAttrFromSource, no scaling is applied, so buff
        /// values are added in whatever units they are stored.
        /// </summary>
        public float BuffsHitRatio
        {
            get
            {
                float hit = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    hit += mBuffAttrs[i].attri.HitRatio;
                }

                return hit;
            }
        }
        public float BuffsParryRatio
        {
            get
            {
                float par = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    par += mBuffAttrs[i].attri.ParryRatio;
                }

                return par;
            }
        }

        public float BuffsParryValue
        {
            get
            {
                float par = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    par += mBuffAttrs[i].attri.ParryValue;
                }

                return par;
            }
        }
        /// <summary>
        /// 生命恢复比例加成
        /// </summary>
        public float BuffsHPRestoreRatio
        {
            get
            {
                float res = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    res += mBuffAttrs[i].attri.HPRestoreRatio;
                }

                return res;
            }
        }
		/// <summary>
		/// 增加物理穿透
		/// </summary>
		public float BuffsDefensePenetrateIncRatio
		{
			get
			{
				float inc = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					inc += mBuffAttrs[i].attri.DefensePenetrateIncRatio;
				}
				
				return inc;
			}
		}
		/// <summary>
		/// 增加魔法穿透
		/// </summary>
		public float BuffsMagicPenetrateIncRatio
		{
			get
			{
				float inc = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					inc += mBuffAttrs[i].attri.MagicPenetrateIncRatio;
				}
				
				return inc;
			}
		}
        /// <summary>
        /// 生命恢复值加成
        /// </summary>
		/// <returns></returns>
		public float BuffsHPRestoreValue
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.HPRestoreValue;
                }

                return value;
            }
        }
        /// <summary>
        /// Flat move-speed bonus from buffs; the percentage part is BuffsMoveSpeedIncRatio.
        /// </summary>
        public float BuffsMoveSpeed
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.MoveSpeed;
                }

                return value;
            }
        }
        /// <summary>
        /// Percentage move-speed bonus, summed separately from the flat value above.
        /// </summary>
        public float BuffsMoveSpeedIncRatio
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.MoveSpeedIncRatio;
                }

                return value;
            }
        }
        public float BuffsAttackIncRatio
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.AttackIncRatio;
                }

                return value;
            }
        }
		/// <summary>
		/// 魔法力加成百分比
		/// </summary>
		/// <returns></returns>
		public float BuffsMagicIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.MagicIncRatio;
				}
				
				return value;
			}
		}
		/// <summary>
		/// 防御力加成百分比
		/// </summary>
		/// <returns></returns>
		public float BuffsDefenseIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.DefenseIncRatio;
				}
				
				return value;
			}
		}
		/// <summary>
		/// 魔防加成百分比
		/// </summary>
        public float BuffsMagicDefIncRatio
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.MagicDefIncRatio;
                }

                return value;
            }
        }

		/// <summary>
		/// 生命加成百分比
		/// </summary>
        public float BuffsHPIncRatio
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.HPIncRatio;
                }

                return value;
            }
        }

		/// <summary>
		/// 暴击伤害减免百分比
		/// </summary>
        public float BuffsCritDamageDecRatio
        {
            get
            {
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.CritDamageDecRatio;
                }

				return value;
			}
		}

		/// <summary>
		/// 物理伤害加成百分比
		/// </summary>
		public float BuffsPhyDamageIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.PhyDamageIncRatio;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 物理伤害减免百分比
		/// </summary>
		public float BuffsPhyDamageDecRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.PhyDamageDecRatio;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 魔法伤害加权百分比
		/// </summary>
		public float BuffsMagicDamageIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.MagicDamageIncRatio;
				}
				
				return value;
			}
		}
		
		/// <summary>
		/// 魔法伤害减少百分比
		/// </summary>
		public float BuffsMagicDamageDecRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.MagicDamageDecRatio;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 治疗加成
		/// </summary>
		public float BuffsCureIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.CureIncRatio;
				}
				
				return value;
			}
		}
		/// <summary>
		/// 被治疗加成
		/// </summary>
		public float BuffsBeCureIncRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BeCureIncRatio;
				}
				
				return value;
			}
		}
		/// <summary>
		/// 被治疗加成(具体值)
		/// </summary>
		public float BuffsBeCureIncValue
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BeCureIncValue;
				}
				
				return value;
			}
		}
		
		/// <summary>
		/// 技能A的CD加速
		/// </summary>
		public float BuffsSkillACDSpeed
		{
			// Each skill slot has its own cooldown-speed sum: A, B and MINJIANG are read from
			// separate fields.
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.SkillACDSpeed;
				}
				
				return value;
			}
		}
		
		/// <summary>
		/// 技能B的CD加速
		/// </summary>
		public float BuffsSkillBCDSpeed
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.SkillBCDSpeed;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 闷匠技能的CD加速
		/// </summary>
		public float BuffsSkillMINJIANGCDSpeed
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.SkillMINJIANGCDSpeed;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 收到物理伤害修改系数
		/// </summary>
		public float BuffsBehitPhyDamageModifyRatio
		{
			// Physical and magic hit modifiers are separate sums, so a buff affecting both must
			// set both fields.
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BehitPhyDamageModifyRatio;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 收到魔法伤害修改系数
		/// </summary>
		public float BuffsBehitMagicDamageMoifyRatio
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BehitMagicDamageMoifyRatio;
				}
				
				return value;
			}
		}
		
		/// <summary>
		/// 技能治疗系数
		/// </summary>
		public float BuffsSkillCureValue(EUNIT_SKILL_INDEX index)
        {
			// A method rather than a property because each buff's value depends on the skill slot.
			// The slot is passed to every FightAttr and the results are added.
			float value = 0f;
			for(int i = 0; i < mBuffAttrs.Count; ++i )
			{
				value += mBuffAttrs[i].attri.SkillCureValue(index);
			}
			
			return value;
		}
		
		/// <summary>
		/// 技能伤害系数
		/// </summary>
		public float BuffsSkillDamageRatio(EUNIT_SKILL_INDEX index)
		{
			// Same per-slot sum for the damage ratio.
			float value = 0f;
			for(int i = 0; i < mBuffAttrs.Count; ++i )
			{
				value += mBuffAttrs[i].attri.SkillDamageRatio(index);
			}
			
			return value;
		}
		/// <summary>
		/// 技能伤害系数(特定)
		/// </summary>
		public float BuffsSkillDamageRatioBySource(EUNIT_SKILL_INDEX index, Unit source)
		{
			// Also passes the source unit to each FightAttr, so the result can differ by source
			// for the same slot.
			float value = 0f;
			for(int i = 0; i < mBuffAttrs.Count; ++i )
			{
				value += mBuffAttrs[i].attri.SkillDamageRatioBySource(index,source);
			}
			
			return value;
		}

		/// <summary>
		/// 生命吸收
		/// </summary>
		public float BuffsHPAbsorb
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.HPAbsorb;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 伤害反弹
		/// </summary>
		public float BuffsReboundDamage
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					// Reads the mReboundDamage field directly, the same field the list property
					// below filters on.
					value += mBuffAttrs[i].attri.mReboundDamage;
				}
				
				return value;
			}
		}

        public List<BuffElement_FightAttri> BuffsReboundDamageBuffAttrs
        {
            get
            {
                // A new list is built on each call. It holds the same pair objects as mBuffAttrs,
                // because BuffElement_FightAttri is a class.
                List<BuffElement_FightAttri> buffAttrs = new List<BuffElement_FightAttri>();
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    // Only strictly positive rebound values qualify; pairs with zero or negative
                    // values are left out.
                    if (mBuffAttrs[i].attri.mReboundDamage>0)
                    {
                        buffAttrs.Add(mBuffAttrs[i]);
                    }
                }

                return buffAttrs;
            }
        }
		/// <summary>
		/// 增加伤害加成
		/// </summary>
		public float BuffsDamageInc
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.DamageInc;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 增加减伤加成
		/// </summary>
		public float BuffsBeDamageDec
		{
			// General damage reduction from buffs, separate from the front and back sums below.
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BeDamageDec;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 正面减伤加成
		/// </summary>
		public float BuffsBeDamageDecByFront
		{
			// Front and back reductions are summed independently of each other and of
			// BuffsBeDamageDec; nothing here chooses between them.
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BeDamageDecByFront;
				}
				
				return value;
			}
		}

		/// <summary>
		/// 背面减伤加成
		/// </summary>
		public float BuffsBeDamageDecByBack
		{
			get
			{
				float value = 0f;
				for(int i = 0; i < mBuffAttrs.Count; ++i )
				{
					value += mBuffAttrs[i].attri.BeDamageDecByBack;
				}
				
				return value;
			}
		}

        /// <summary>
        /// 修正五技到勇技、勇技到五技消耗能量的 能量数值
        /// </summary>
        public float BuffsModifyChangeWJUpUseEnergyValue
        {
            get
            {
                //战斗中在服务器，由PlayerHeartBeat协议同步，处理
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // In a server real-PVP fight the buff sum is not used at all. The value stored
                    // by the setter is returned instead, and it is 0 until something sets it.
                    return mChangeWJUpUseEnergyOnFightInServer;
                }

                // Outside that mode the value is summed from the buffs like the other Buffs*
                // properties.
                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.mModifyChangeWJUpUseEnergyValue;
                }

                return value;
            }
            //战斗中，由服务器更改
            set
            {
                // Outside server real-PVP the written value is dropped, and the getter keeps
                // summing buffs.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    mChangeWJUpUseEnergyOnFightInServer = value;
                }
                
            }
        }

        /// <summary>
        /// 修正五技到勇技、勇技到五技消耗能量的 能量数值
        /// </summary>
        public float BuffsModifyChangeWJDownUseEnergyValue
        {
            get
            {
                //战斗中在服务器，由PlayerHeartBeat协议同步，处理
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Same mode switch as the up direction, with its own stored field.
                    return mChangeWJDownUseEnergyOnFightInServer;
                }

                float value = 0f;
                for (int i = 0; i < mBuffAttrs.Count; ++i)
                {
                    value += mBuffAttrs[i].attri.mModifyChangeWJDownUseEnergyValue;
                }

                return value;
            }
            //战斗中，由服务器更改
            set
            {
                // Stored only in server real-PVP; other writes are discarded.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    mChangeWJDownUseEnergyOnFightInServer = value;
                }
            }
        }
    }

	/// <summary>
	/// Monster attributes take their level from the monster config. The base constructor runs
	/// first, so its defaults are in place before mLevel is overwritten.
	/// </summary>
	public class MonsterAttribute : UnitAttribute
	{
        /// <summary>
        /// 怪物属性
        /// </summary>
		public MonsterPropertyCfg mMonsterProperty;
		public MonsterAttribute( MonsterPropertyCfg property)
		{
			mMonsterProperty = property;
            // property must not be null, since its Level is read here.
            mLevel = mMonsterProperty.Level;
		}
	}

    /// <summary>
    /// Adds nothing to UnitAttribute; every default comes from the base constructor.
    /// </summary>
    public class NpcAttribute : UnitAttribute
    {
        public NpcAttribute()
        {
        }
    }

	/// <summary>
	/// Adds nothing of its own, but is the base of WuJiangAttribute.
	/// </summary>
	public class PlayerAttribute : UnitAttribute
    {
        public PlayerAttribute()
        {
        }
	}

    /// <summary>
    /// Adds a stage and uint experience counters. The mCurExp declared here hides the inherited int
    /// mCurExp, so code holding a UnitAttribute reference reads and writes the other field.
    /// </summary>
    public class WuJiangAttribute : PlayerAttribute
	{
        /// <summary>
        /// 武将属性
        /// </summary>
		public WuJiangPropertyCfg mWuJiangPropertyCfg;
        /// <summary>
        /// 武将阶段
        /// </summary>
        public uint mJieDuan;
        /// <summary>
        /// 武将经验
        /// </summary>
        public uint mCurExp;
        /// <summary>
        /// 武将升级所需经验
        /// </summary>
        public uint mMaxExp;
		public WuJiangAttribute( WuJiangPropertyCfg property)
        {
			mWuJiangPropertyCfg = property;
            // Level and stage both start at 1, replacing the base level of 0.
            mLevel = 1;
            mJieDuan = 1;
            mCurExp = 0;
            // int.MaxValue converts to uint without loss, so the required experience is 2147483647
            // until set.
            mMaxExp = int.MaxValue;
		}
	}

	/// <summary>
	/// 主玩家背包信息
	/// </summary>
	public class MainPlayerGoodsInfo
	{
        /// <summary>
        /// 物品原始名
        /// </summary>
		public string mOriName;
        /// <summary>
        /// 物品数量
        /// </summary>
		public int mCount;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="oriName"></param>
        /// <param name="count"></param>
        public MainPlayerGoodsInfo(string oriName, int count)
        {
            mOriName = oriName;
            mCount = count;
        }

        /// <summary>
        /// 显示短提示
        /// </summary>
	    public void ShowShortPrompt()
	    {
            // Creates a short-prompt event, attaches the colored item text under the MSG key, then
            // posts it through the shared EventManager. The parameter has to be added before
            // PostEvent.
            Event showMsg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

            // The text is built from the original name and the count held by this object.
            showMsg.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(mOriName, mCount));

            Singleton<EventManager>.GetSingleton().PostEvent(showMsg);
	    }
	}

	/// <summary>
	/// 日常任务信息
	/// </summary>
	public class DailyTaskInfo
	{
        /// <summary>
        /// 任务ID
        /// </summary>
        public uint mID;
        /// <summary>
        /// 完成次数
        /// </summary>
        public uint mFinishTimes;
        /// <summary>
        /// 是否已领奖
        /// </summary>
        public bool mIsPrized;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="FinishTimes"></param>
        /// <param name="IsPrized"></param>
        public DailyTaskInfo(uint ID, uint FinishTimes, bool IsPrized)
		{
			// Copies the three values as given, with no check on the id.
			mID = ID;
			mFinishTimes = FinishTimes;
			mIsPrized = IsPrized;
		}
	}

	/// <summary>
	/// 一次性任务信息
	/// </summary>
	public class OnceTaskInfo
	{
        /// <summary>
        /// 任务ID
        /// </summary>
        public uint mID;
        /// <summary>
        /// 完成情况
        /// </summary>
        public uint mFinishTimes;
        /// <summary>
        /// 是否已经删除
        /// </summary>
        public bool mDelete;
        /// <summary>
        /// 经验优先级
        /// </summary>
        public int mSortLevel;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="FinishTimes"></param>
        /// <param name="Delete"></param>
        public OnceTaskInfo(uint ID, uint FinishTimes, bool Delete)
		{
			// mSortLevel is not set here and stays 0 until assigned.
			mID = ID;
			mFinishTimes = FinishTimes;
			mDelete = Delete;
		}
	}
}
