/*
 * Holds one unit's combat attribute set: public float fields, three dictionaries keyed by skill
 * index, and one virtual property per scalar field. The constructor calls Clear, which calls Zero,
 * so a new instance starts with zero values, empty dictionaries and a null source unit. Assign
 * copies another instance's values field by field and appends its dictionary entries. Three lookup
 * methods read the dictionaries and return 0 for an absent skill index, and
 * SkillDamageRatioBySource also requires the caller's Unit to equal mSkillDamageRatioSource.
 */
using System.Resources;
using System.Collections.Generic;

namespace PridaTec
{
	public class FightAttr {
		/// <summary>
		/// The additive and multiplicative notes in these field comments say how other code
		/// combines each value; this class only stores the numbers and does no arithmetic on them.
		/// </summary>
		public float mAttackPower = 0;           // 攻击力 加法计算
		public float mMagicPower = 0;            // 魔力 加法计算
		public float mDefense = 0;               // 防御力 加法计算
		public float mMagicDefense = 0;          // 魔防 加法计算
		public float mHP = 0;                    // HP 	   加法计算	
		public float mHPRestoreRatio = 0;        // HP回复率千分比 乘法计算
		public float mCritRatio = 0;             // 暴击率千分比 乘法计算 //加伤暴击基础 （魔攻或者物攻*2)*1.5
		public float mCritDamage = 0;            // 暴击伤害千分比 乘法计算
		public float mCritCure = 0;              // 暴击的治疗加成千分比
		public float mDodgeRatio = 0;            // 闪避率千分比 乘法计算
		public float mDefensePenetrate = 0;      // 防御穿透 加法计算 
		public float mDefensePenetrateIncRatio = 0;      // 防御穿透 加法计算 百分比小数
		public float mMagicPenetrate = 0;        // 魔抗穿透 加法计算 
		public float mMagicPenetrateIncRatio = 0;      // 魔抗穿透 加法计算 百分比小数
		public float mHPRestoreValue = 0;        // HP恢复量 	加法计算
		public float mMoveSpeed = 0;             // 移动速度
		public float mMoveSpeedIncRatio = 0;            // 移动速度增量
		public float mAttackIncRatio = 0;        //物理攻击增加万分比
		public float mMagicIncRatio = 0;		  //魔法攻击增加万分比
		public float mDefenseIncRatio = 0;	      //物理防御增加万分比
		public float mMagicDefIncRatio = 0;	      //魔法防御增加万分比
		public float mHPIncRatio = 0;            //HP增加万分比
		public float mAttackInc = 0;             //物防分段系数 在制造伤害的角色身上检测，这个是被攻击者的
		public float mCDDec = 0;                 //技能CD万分比减免
		public float mDeCritRatio = 0;           //被暴击减少 万分比
		public float mCritDamageDecRatio = 0;    //暴击伤害降低 万分比
		public float mPhyDamageIncRatio = 0;     //物理伤害增加
		public float mPhyDamageDecRatio = 0;     //物理伤害减少
		public float mMagicDamageIncRatio = 0;   //魔法伤害增加
		public float mMagicDamageDecRatio = 0;   //魔法伤害减少
		public float mCureIncRatio = 0;          //治疗效果增加
		public float mBeCureIncRatio = 0;        //被治疗效果增加
		public float mParryRatio = 0;            //比例格挡
		public float mParryValue = 0;            //固定值格挡
		public float mHitRatio = 0;              //命中万分比
		public float mHPAbsorb = 0;              //吸血
		public float mDamageInc = 0;             //增加造成的伤害
		public float mBeDamageDec = 0;           //减少受到的伤害
		public float mBeDamageDecByFront = 0;    //减少受到的伤害 正面
		public float mBeDamageDecByBack = 0;     //减少受到的伤害 背面
		public float mReboundDamage = 0;         //反伤
		public float mBeCureIncValue = 0;        //被治疗生效剂量增加值计算
		/// <summary>
		/// Read through SkillDamageRatio, where a skill index with no entry counts as 0.
		/// </summary>
		public Dictionary<EUNIT_SKILL_INDEX, float> mSkillDamageRatio = new Dictionary<EUNIT_SKILL_INDEX, float>(); 	//技能伤害比例
		/// <summary>
		/// Entries apply only to the Unit held in mSkillDamageRatioSource; SkillDamageRatioBySource
		/// returns 0 for any other source.
		/// </summary>
		public Dictionary<EUNIT_SKILL_INDEX, float> mSkillDamageRatioBySource = new Dictionary<EUNIT_SKILL_INDEX, float>();	//对谁的技能伤害修改
		public float mSkillACDSpeed = 0;			//对方的A技能CD修改 百分比小数
		public float mSkillBCDSpeed = 0;	        //对方的B技能CD修改 百分比小数 
		public float mSkillMINJIANGCDSpeed = 0;		//被打的闵江技能CD修改 百分整数
		public float mBehitPhyDamageModifyRatio = 0;	//被物理伤害百分比修改
		public float mBehitMagicDamageMoifyRatio = 0;	//被魔法伤害百分比修改
		/// <summary>
		/// Read through SkillCureValue; a skill index with no entry reads as 0.
		/// </summary>
		public Dictionary<EUNIT_SKILL_INDEX, float> mCureIncValue = new Dictionary<EUNIT_SKILL_INDEX, float> ();	// 技能治疗修正值
		/// <summary>
		/// Compared with == against the source passed to SkillDamageRatioBySource. While it is
		/// null, only a null source can match.
		/// </summary>
		public Unit mSkillDamageRatioSource = null;
		public float mModifyChangeWJUpUseEnergyValue = 0;	//无极变增能消耗的怒气数量
		public float mModifyChangeWJDownUseEnergyValue = 0;	//无极变减能消耗的怒气数量

		/// <summary>
		/// Field initializers already give zero; calling Clear puts construction on the same reset
		/// path that a reused instance takes.
		/// </summary>
		public FightAttr()
		{
			Clear();
		}

		/// <summary>
		/// Only delegates to Zero, so any change to Zero also changes Clear and construction.
		/// </summary>
		public void Clear()
		{
			Zero();
		}

		/// <summary>
		/// Writes the fields directly rather than through the virtual properties, so subclass
		/// overrides of the setters do not run during a reset. The dictionaries are emptied with
		/// Clear instead of being replaced, so any other holder of a reference to them sees the
		/// same objects, now empty.
		/// </summary>
		public void Zero()
		{
			mAttackPower = 0;           // 攻击力 加法计算
			mMagicPower = 0;            // 魔力 加法计算
			mDefense = 0;               // 防御力 加法计算
			mMagicDefense = 0;          // 魔防 加法计算
			mHP = 0;                    // HP 	   加法计算	
			mHPRestoreRatio = 0;        // HP回复率千分比 乘法计算
			mCritRatio = 0;             // 暴击率千分比 乘法计算
			mCritDamage = 0;            // 暴击伤害千分比 乘法计算
			mCritCure = 0;		//暴击的治疗加成千分比
			
			mDodgeRatio = 0;            // 闪避率千分比 乘法计算
			mDefensePenetrate = 0;      // 防御穿透 加法计算 
			mDefensePenetrateIncRatio = 0;      // 防御穿透 加法计算 
			mMagicPenetrate = 0;        // 魔抗穿透 加法计算 
			mMagicPenetrateIncRatio = 0;      // 魔抗穿透 加法计算 
			mHPRestoreValue = 0;        // HP恢复量 	加法计算
			mMoveSpeed = 0;             // 移动速度
			mMoveSpeedIncRatio = 0;             // 移动速度增加
			mAttackIncRatio = 0;   //物理攻击增加万分比
			mMagicIncRatio = 0;		//魔法攻击增加万分比
			mDefenseIncRatio = 0;	//物理防御增加万分比
			mMagicDefIncRatio = 0;	//魔法防御增加万分比
			mHPIncRatio = 0;        //HP增加万分比
			
			mAttackInc = 0;             //物防分段系数 在制造伤害的角色身上检测，这个是被攻击者的
			mCDDec = 0;                 //技能CD万分比减免
			mDeCritRatio = 0;           //被暴击减少 万分比
			mCritDamageDecRatio = 0;    //暴击伤害降低 万分比
			mPhyDamageIncRatio = 0;     //物理伤害增加
			mPhyDamageDecRatio = 0;     //物理伤害减少
			mMagicDamageIncRatio = 0;   //魔法伤害增加
			mMagicDamageDecRatio = 0;   //魔法伤害减少
			mCureIncRatio = 0;          //治疗效果增加
			mBeCureIncRatio = 0;        //被治疗效果增加
			mSkillDamageRatio.Clear ();
			mSkillDamageRatioBySource.Clear();
			mParryRatio = 0;            //比例格挡
			mParryValue = 0;            //固定值格挡
			mHitRatio = 0;              //命中万分比
			mHPAbsorb = 0;              //吸血
			mDamageInc = 0;             //增加造成的伤害
			mBeDamageDec = 0;           //减少受到的伤害
			mReboundDamage = 0;         //反伤
			mCureIncValue.Clear ();
			mModifyChangeWJUpUseEnergyValue = 0;
			mModifyChangeWJDownUseEnergyValue = 0;
		}

		/// <summary>
		/// Scalar fields are overwritten, but dictionary entries are appended with Add, which
		/// throws ArgumentException on a key already present. The three dictionaries here must
		/// therefore not share keys with those of lhs, so reset a reused instance with Zero or
		/// Clear first. Example: if both hold mSkillDamageRatio[k], the first loop throws and the
		/// later assignments are not done: the other two dictionaries, the source unit and both
		/// energy values.
		/// </summary>
		public void Assign (FightAttr lhs)
		{
			mAttackPower = lhs.mAttackPower;           // 攻击力 加法计算
			mMagicPower = lhs.mMagicPower;            // 魔力 加法计算
			mDefense = lhs.mDefense;               // 防御力 加法计算
			mMagicDefense = lhs.mMagicDefense;          // 魔防 加法计算
			mHP = lhs.mHP;                    // HP 	   加法计算	
			mHPRestoreRatio = lhs.mHPRestoreRatio;        // HP回复率千分比 乘法计算
			mCritRatio = lhs.mCritRatio;             // 暴击率千分比 乘法计算
			mCritDamage = lhs.mCritDamage;            // 暴击伤害千分比 乘法计算
			mCritCure = lhs.mCritCure;		//暴击的治疗加成千分比
			
			mDodgeRatio = lhs.mDodgeRatio;            // 闪避率千分比 乘法计算
			mDefensePenetrate = lhs.mDefensePenetrate;      // 防御穿透 加法计算 
			mDefensePenetrateIncRatio = lhs.mDefensePenetrateIncRatio;
			mMagicPenetrate = lhs.mMagicPenetrate;        // 魔抗穿透 加法计算 
			mMagicPenetrateIncRatio = lhs.mMagicPenetrateIncRatio;
			mHPRestoreValue = lhs.mHPRestoreValue;        // HP恢复量 	加法计算
			mMoveSpeed = lhs.mMoveSpeed;             // 移动速度 百分整数
			mMoveSpeedIncRatio = lhs.mMoveSpeedIncRatio; 
			mAttackIncRatio = lhs.mAttackIncRatio;   //物理攻击增加万分比
			mMagicIncRatio = lhs.mMagicIncRatio;		//魔法攻击增加万分比
			mDefenseIncRatio = lhs.mDefenseIncRatio;	//物理防御增加万分比
			mMagicDefIncRatio = lhs.mMagicDefIncRatio;	//魔法防御增加万分比
			mHPIncRatio = lhs.mHPIncRatio;        //HP增加万分比
			
			mAttackInc = lhs.mAttackInc;             //物防分段系数 在制造伤害的角色身上检测，这个是被攻击者的
			mCDDec = lhs.mCDDec;                 //技能CD万分比减免
			mDeCritRatio = lhs.mDeCritRatio;           //被暴击减少 万分比
			mCritDamageDecRatio = lhs.mCritDamageDecRatio;    //暴击伤害降低 万分比
			mPhyDamageIncRatio = lhs.mPhyDamageIncRatio;     //物理伤害增加
			mPhyDamageDecRatio = lhs.mPhyDamageDecRatio;     //物理伤害减少
			mMagicDamageIncRatio = lhs.mMagicDamageIncRatio;   //魔法伤害增加
			mMagicDamageDecRatio = lhs.mMagicDamageDecRatio;   //魔法伤害减少
			mCureIncRatio = lhs.mCureIncRatio;          //治疗效果增加
			mBeCureIncRatio = lhs.mBeCureIncRatio;        //被治疗效果增加
			
			mParryRatio = lhs.mParryRatio;            //比例格挡
			mParryValue = lhs.mParryValue;            //固定值格挡
			mHitRatio = lhs.mHitRatio;              //命中万分比
			mHPAbsorb = lhs.mHPAbsorb;              //吸血
			mDamageInc = lhs.mDamageInc;             //增加造成的伤害
			mBeDamageDec = lhs.mBeDamageDec;           //减少受到的伤害
			mBeDamageDecByFront = lhs.mBeDamageDecByFront;    //减少受到的伤害 正面
			mBeDamageDecByBack = lhs.mBeDamageDecByBack;     //减少受到的伤害 背面
			mSkillACDSpeed = lhs.mSkillACDSpeed;
			mSkillBCDSpeed = lhs.mSkillBCDSpeed;
			mSkillMINJIANGCDSpeed = lhs.mSkillMINJIANGCDSpeed;
			mReboundDamage = lhs.mReboundDamage;         //反伤
			mBeCureIncValue = lhs.mBeCureIncValue;
			mBehitPhyDamageModifyRatio = lhs.mBehitPhyDamageModifyRatio;
			mBehitMagicDamageMoifyRatio =lhs.mBehitMagicDamageMoifyRatio;
			foreach (KeyValuePair<EUNIT_SKILL_INDEX, float> item in lhs.mSkillDamageRatio) {
					mSkillDamageRatio.Add(item.Key, item.Value);
			}
			foreach (KeyValuePair<EUNIT_SKILL_INDEX, float> item in lhs.mSkillDamageRatioBySource) {
					mSkillDamageRatioBySource.Add(item.Key, item.Value);
			}
			foreach (KeyValuePair<EUNIT_SKILL_INDEX, float> item in lhs.mCureIncValue) {
					mCureIncValue.Add(item.Key, item.Value);
			}
			// Copied together with the by-source entries, so the copy checks those entries against
			// the same source unit.
			mSkillDamageRatioSource = lhs.mSkillDamageRatioSource;
			mModifyChangeWJUpUseEnergyValue = lhs.mModifyChangeWJUpUseEnergyValue;
			mModifyChangeWJDownUseEnergyValue = lhs.mModifyChangeWJDownUseEnergyValue;
			return;
		}

		/// <summary>
		/// Every property below is a virtual getter and setter over the field of the same name with
		/// an m prefix. Overriding one in a subclass changes only access through the property; Zero
		/// and Assign still read and write the fields directly.
		/// </summary>
		public virtual float AttackPower
		{
			get
			{
				return mAttackPower;
			}
			set
			{
				mAttackPower = value;
			}
		}

		public virtual float MagicPower
		{
			get
			{
				return mMagicPower;
			}
			set
			{
				mMagicPower = value;
			}
		}

		public virtual float Defense
		{
			get
			{
				return mDefense;
			}
			set
			{
				mDefense = value;
			}
		}

		public virtual float MagicDefense
		{
			get
			{
				return mMagicDefense;
			}
			set
			{
				mMagicDefense = value;
			}
		}

		public virtual float HP
		{
			get
			{
				return mHP;
			}
			set
			{
				mHP = value;
			}
		}

		public virtual float HPRestoreRatio
		{
			get
			{
				return mHPRestoreRatio;
			}
			set
			{
				mHPRestoreRatio = value;
			}
		}

		/// <summary>
		/// Per the field comments, CritRatio, CritDamage, CritCure, DodgeRatio and HPRestoreRatio
		/// are in thousandths (150 means 15%). AttackIncRatio, MagicIncRatio, DefenseIncRatio,
		/// MagicDefIncRatio, HPIncRatio, CDDec, DeCritRatio, CritDamageDecRatio and HitRatio are in
		/// ten-thousandths (150 means 1.5%). A value moved between the two groups must be rescaled.
		/// </summary>
		public virtual float CritRatio
		{
			get
			{
				return mCritRatio;
			}
			set
			{
				mCritRatio = value;
			}
		}

		public virtual float CritDamage
		{
			get
			{
				return mCritDamage;
			}
			set
			{
				mCritDamage = value;
			}
		}
		
		public virtual float CritCure
		{
			get
			{
				return mCritCure;
			}
			set
			{
				mCritCure = value;
			}
		}

		public virtual float DodgeRatio
		{
			get
			{
				return mDodgeRatio;
			}
			set
			{
				mDodgeRatio = value;
			}
		}

		public virtual float DefensePenetrate
		{
			get
			{
				return mDefensePenetrate;
			}
			set
			{
				mDefensePenetrate = value;
			}
		}

		/// <summary>
		/// Kept apart from the flat DefensePenetrate value; the field comment marks it as a
		/// percentage written as a decimal, so 0.1 means 10%. MagicPenetrateIncRatio pairs with
		/// MagicPenetrate in the same way.
		/// </summary>
		public virtual float DefensePenetrateIncRatio
		{
			get
			{
				return mDefensePenetrateIncRatio;
			}
			set
			{
				mDefensePenetrateIncRatio = value;
			}
		}

		public virtual float MagicPenetrate
		{
			get
			{
				return mMagicPenetrate;
			}
			set
			{
				mMagicPenetrate = value;
			}
		}

		public virtual float MagicPenetrateIncRatio
		{
			get
			{
				return mMagicPenetrateIncRatio;
			}
			set
			{
				mMagicPenetrateIncRatio = value;
			}
		}

		public virtual float HPRestoreValue
		{
			get
			{
				return mHPRestoreValue;
			}
			set
			{
				mHPRestoreValue = value;
			}
		}

		public virtual float MoveSpeed
		{
			get
			{
				return mMoveSpeed;
			}
			set
			{
				mMoveSpeed = value;
			}
		}

		public virtual float MoveSpeedIncRatio
		{
			get
			{
				return mMoveSpeedIncRatio;
			}
			set
			{
				mMoveSpeedIncRatio = value;
			}
		}

		public virtual float AttackIncRatio
		{
			get
			{
				return mAttackIncRatio;
			}
			set
			{
				mAttackIncRatio = value;
			}
		}
		
		public virtual float MagicIncRatio
		{
			get
			{
				return mMagicIncRatio;
			}
			set
			{
				mMagicIncRatio = value;
			}
		}

		public virtual float DefenseIncRatio
		{
			get
			{
				return mDefenseIncRatio;
			}
			set
			{
				mDefenseIncRatio = value;
			}
		}
		
		public virtual float MagicDefIncRatio
		{
			get
			{
				return mMagicDefIncRatio;
			}
			set
			{
				mMagicDefIncRatio = value;
			}
		}

		public virtual float HPIncRatio
		{
			get
			{
				return mHPIncRatio;
			}
			set
			{
				mHPIncRatio = value;
			}
		}

		public virtual float AttackInc
		{
			get
			{
				return mAttackInc;
			}
			set
			{
				mAttackInc = value;
			}
		}

		public virtual float CDDec
		{
			get
			{
				return mCDDec;
			}
			set
			{
				mCDDec = value;
			}
		}

		public virtual float DeCritRatio
		{
			get
			{
				return mDeCritRatio;
			}
			set
			{
				mDeCritRatio = value;
			}
		}

		public virtual float CritDamageDecRatio
		{
			get
			{
				return mCritDamageDecRatio;
			}
			set
			{
				mCritDamageDecRatio = value;
			}
		}

		public virtual float PhyDamageIncRatio
		{
			get
			{
				return mPhyDamageIncRatio;
			}
			set
			{
				mPhyDamageIncRatio = value;
			}
		}

		public virtual float PhyDamageDecRatio
		{
			get
			{
				return mPhyDamageDecRatio;
			}
			set
			{
				mPhyDamageDecRatio = value;
			}
		}

		public virtual float MagicDamageIncRatio
		{
			get
			{
				return mMagicDamageIncRatio;
			}
			set
			{
				mMagicDamageIncRatio = value;
			}
		}

		public virtual float MagicDamageDecRatio
		{
			get
			{
				return mMagicDamageDecRatio;
			}
			set
			{
				mMagicDamageDecRatio = value;
			}
		}

		public virtual float CureIncRatio
		{
			get
			{
				return mCureIncRatio;
			}
			set
			{
				mCureIncRatio = value;
			}
		}

		public virtual float BeCureIncRatio
		{
			get
			{
				return mBeCureIncRatio;
			}
			set
			{
				mBeCureIncRatio = value;
			}
		}

		public virtual float BeCureIncValue
		{
			get
			{
				return mBeCureIncValue;
			}
			set
			{
				mBeCureIncValue = value;
			}
		}

		/// <summary>
		/// The field comments give these three CD values different scales: a percentage as a
		/// decimal for A and B (0.2 means 20%), and a whole-number percentage for the MINJIANG one
		/// (20 means 20%). A value written to one cannot be copied unchanged into another.
		/// </summary>
		public virtual float SkillACDSpeed
		{
			get
			{
				return mSkillACDSpeed;
			}
			set
			{
				mSkillACDSpeed = value;
			}
		}
		
		public virtual float SkillBCDSpeed
		{
			get
			{
				return mSkillBCDSpeed;
			}
			set
			{
				mSkillBCDSpeed = value;
			}
		}

		public virtual float SkillMINJIANGCDSpeed
		{
			get
			{
				return mSkillMINJIANGCDSpeed;
			}
			set
			{
				mSkillMINJIANGCDSpeed = value;
			}
		}

		public virtual float BehitPhyDamageModifyRatio
		{
			get
			{
				return mBehitPhyDamageModifyRatio;
			}
			set
			{
				mBehitPhyDamageModifyRatio = value;
			}
		}
		
		public virtual float BehitMagicDamageMoifyRatio
		{
			get
			{
				return mBehitMagicDamageMoifyRatio;
			}
			set
			{
				mBehitMagicDamageMoifyRatio = value;
			}
		}

		/// <summary>
		/// Returns the stored adjustment for index, or 0 when that skill has no entry.
		/// </summary>
		public virtual float SkillCureValue(EUNIT_SKILL_INDEX index)
		{
			float mValue = 0f;
			if (!mCureIncValue.TryGetValue(index,out mValue)) {
				mValue = 0f;
			}
			return mValue;
		}

		/// <summary>
		/// Example: with only {A: 0.2} stored, index A gives 0.2 and any other index gives 0.
		/// </summary>
		public virtual float SkillDamageRatio(EUNIT_SKILL_INDEX index)
		{
			float mValue = 0f;
			if (!mSkillDamageRatio.TryGetValue(index, out mValue)) {
				mValue = 0f;
			}
			return mValue;
		}

		/// <summary>
		/// The &amp;&amp; short-circuits. When source differs from mSkillDamageRatioSource, the
		/// lookup never runs and mValue stays 0. When it matches, TryGetValue supplies the stored
		/// value, or 0 on a miss. Example: with source U and {k: 0.3}, (k, U) gives 0.3, (k, V)
		/// gives 0 and (j, U) gives 0.
		/// </summary>
		public virtual float SkillDamageRatioBySource(EUNIT_SKILL_INDEX index, Unit source)
		{
			float mValue = 0f;
			if (source == mSkillDamageRatioSource && !mSkillDamageRatioBySource.TryGetValue(index, out mValue)) {
				mValue = 0f;
			}
			return mValue;
		}

		public virtual float ParryRatio
		{
			get
			{
				return mParryRatio;
			}
			set
			{
				mParryRatio = value;
			}
		}

		public virtual float ParryValue
		{
			get
			{
				return mParryValue;
			}
			set
			{
				mParryValue = value;
			}
		}

		public virtual float HitRatio
		{
			get
			{
				return mHitRatio;
			}
			set
			{
				mHitRatio = value;
			}
		}

		public virtual float HPAbsorb
		{
			get
			{
				return mHPAbsorb;
			}
			set
			{
				mHPAbsorb = value;
			}
		}

		public virtual float DamageInc
		{
			get
			{
				return mDamageInc;
			}
			set
			{
				mDamageInc = value;
			}
		}

		public virtual float BeDamageDec
		{
			get
			{
				return mBeDamageDec;
			}
			set
			{
				mBeDamageDec = value;
			}
		}

		/// <summary>
		/// The front and back values are stored separately from BeDamageDec; nothing here adds them
		/// together.
		/// </summary>
		public virtual float BeDamageDecByFront
		{
			get
			{
				return mBeDamageDecByFront;
			}
			set
			{
				mBeDamageDecByFront = value;
			}
		}

		public virtual float BeDamageDecByBack
		{
			get
			{
				return mBeDamageDecByBack;
			}
			set
			{
				mBeDamageDecByBack = value;
			}
		}
	}
}
