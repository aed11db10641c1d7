/*
 * Moves a share of incoming skill damage from the parent buff's unit to the buff's caster,
 * mSrcUnit. Per unit, a static list holds the running elements, and after each Enter or Exit
 * ChoiceAValidElement marks the one with the largest share as mValid, so overlapping buffs don't
 * each transfer damage. When a valid element sees a non-heal skill hit in OnPreEvent, it runs the
 * hit's trigger buffs, computes the damage itself, splits it between caster and unit, and returns
 * false.
 */
using NetProto;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec {
	internal class ShangHaiZhuanYiBuffElement : BuffElement
	{
		float mShangHaiZhuanYi;
		/// <summary>
		/// Written only by ChoiceAValidElement; OnPreEvent does anything only while this is true.
		/// </summary>
		public bool mValid = false;
		public ShangHaiZhuanYiBuffElement(Buff parent, Buff_Enum buffType, float shangHaiZhuanYi)
			: base(parent, buffType, 0)
		{
			mShangHaiZhuanYi = shangHaiZhuanYi;
			// The share is clamped to 0..1, so the transferred part never exceeds the hit: 1.5
			// becomes 1.0 and -0.2 becomes 0.
			mShangHaiZhuanYi = Mathf.Clamp(mShangHaiZhuanYi, 0.0f, 1.0f);
		}

		public override BuffElement Clone()
		{
			return new ShangHaiZhuanYiBuffElement(null, mBuffType, mShangHaiZhuanYi);
		}

		public override bool Enter()
		{
			mCurState = BuffElementState.RUNING;

			System.Collections.Generic.List<ShangHaiZhuanYiBuffElement> counts;
			if (mCounts.TryGetValue(mParent.mUnit, out counts))
			{
				// This list holds elements rather than parent buffs, so the chosen element can be
				// flagged directly.
				if (!counts.Contains(this))
				{
					counts.Add(this);
				}
			}
			else
			{
				mCounts.Add(mParent.mUnit, new System.Collections.Generic.List<ShangHaiZhuanYiBuffElement>());
				mCounts[mParent.mUnit].Add(this);
			}

			ChoiceAValidElement();

			return true;
		}

		public override void Exit()
		{
			if (mCurState >= BuffElementState.EXIT)
			{
				return;
			}

			mCurState = BuffElementState.EXIT;
			mCounts[mParent.mUnit].Remove(this);

			if (mCounts[mParent.mUnit].Count == 0)
			{
                mCounts.Remove(mParent.mUnit);
			}

			ChoiceAValidElement();
		}

		public void ChoiceAValidElement()
		{
			if (mParent.mUnit == null)
			{
				Debug.LogError("Here");
			}
			if (mCounts.ContainsKey(mParent.mUnit) && mCounts[mParent.mUnit].Count > 0)
			{
				// Starts from the first element and switches only on a strictly larger share, so
				// ties go to the earliest listed: shares 0.3, 0.5, 0.5 pick the second. Each
				// listed element is cleared in the loop before the winner is set, so exactly one
				// listed element ends valid.
				ShangHaiZhuanYiBuffElement thisValid = mCounts[mParent.mUnit][0];
				for (int i = 0; i < mCounts[mParent.mUnit].Count; i++)
				{
					ShangHaiZhuanYiBuffElement curElement = mCounts[mParent.mUnit][i];
					curElement.mValid = false;
                    if (thisValid.mShangHaiZhuanYi < curElement.mShangHaiZhuanYi)
					{
						thisValid = curElement;
					}
				}

				thisValid.mValid = true;
			}
		}

		public override bool OnPreEvent(Event evt)
		{
			if (mValid && evt.GetName() == EEventName.EN_SkillCollisionTarget)
			{
				Skill skillObj = (Skill)evt.GetParam("Skill");

				uint nSkillID = skillObj.effect.mSkillId;
				string beHitEffect = skillObj.effect.mSkillName;

				float fDamageProportion = skillObj.GetDamageProportion((bool)evt.GetParam("FollowUpDamage"));// 获得伤害比例

				Unit User = skillObj.User;
				Unit TargetUnit = (Unit)evt.GetParam("unit");

				SkillPropertyCfg skillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(nSkillID);
				if (skillPropertyCfg != null
					&& skillPropertyCfg.fSkillType_1 != SKILL_TYPE.HEAL_SKILL)
				{
					if (TargetUnit != null && User != null)
					{
						mCreatedBuffs.Clear();
						EUNIT_SKILL_INDEX skillType = User != null ? User.GetSkillType(skillPropertyCfg) : EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
						//被动类型
						//被击中时触发的被动效果
						mCreatedBuffs.AddRange(User.OnTrigger(User, TargetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_HIT, skillType));
						mCreatedBuffs.AddRange(TargetUnit.OnTrigger(User, TargetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT, skillType));

						int nCreatedBuffCount = mCreatedBuffs.Count;

						// Stays true only if none of the created buffs has an element of this same
						// buff type. Otherwise the created buffs are not run here.
						bool excludeSelf = true;
                        // 是否处理该buff
                        for (int i = 0; i < nCreatedBuffCount; i++)
						{
							List<BuffElement> buffElements = mCreatedBuffs[i].mBuffElements;
                            foreach(BuffElement element in buffElements)
							{
								if (element.mBuffType == mBuffType)
								{
									excludeSelf = false;
									break;
								}
							}
						}
						if (excludeSelf)
						{
							for (int i = 0; i < nCreatedBuffCount; i++)
							{
								// Each created buff gets OnAllEvent with the target, then
								// OnPreEvent with the same event.
								mCreatedBuffs[i].OnAllEvent(evt, TargetUnit);
								mCreatedBuffs[i].OnPreEvent(evt);
							}
						}
						// The damage is computed here from the skill's config and damage
						// proportion and applied through Hurt. This path ends by returning false,
						// while every other path returns true.
						int nHurt = (int)TargetUnit.GetDamage(
								User, Singleton<SkillPropertyCfgMgr>.GetSingleton().propertyCfgList[nSkillID],
								fDamageProportion, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, DAMAGE_TYPE.NONE, 0);

						// Truncated to int: a hit of 250 with share 0.3 sends 75 to the caster and
						// leaves 175 for the unit.
						int nListTransfer = (int)(nHurt * mShangHaiZhuanYi);

						int nRestHurt = nHurt;

						// If the caster is missing or dead, the unit takes the whole hit and this
						// element exits, which reruns the choice of valid element among the
						// remaining ones.
						if (mParent.mSrcUnit != null && !mParent.mSrcUnit.IsDie)
						{
							// 做转移处理
							mParent.mSrcUnit.Hurt(nListTransfer, User, mParent.mSkillIndex, WAVEHPTYPE.LanSe,
								StrTable.getStr(100017, "Code.txt"), true);

							mParent.mSrcUnit.PlayBeHitEffect(beHitEffect,  User,
									Quaternion.identity, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, false);

							nRestHurt = nHurt - nListTransfer;

							// With a share of 1.0 the rest is 0, so the unit gets no Hurt call
							// here and no hit effect below.
							if (nRestHurt != 0)
							{
								TargetUnit.Hurt(nRestHurt, User, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "");
							}
						}
						else
						{
							// 如果施法者死亡 则全部伤害由当前承受者承受
							TargetUnit.Hurt(nRestHurt, User, mParent.mSkillIndex, WAVEHPTYPE.NORMALHIT_MAIN, "");
							Exit();
						}

						// skillPropertyCfg is non-null here by the outer check. The pause applies
						// only when the user is the main commander.
						if (User != null && skillPropertyCfg.bPauseTime)
						{
							if (User == Singleton<UnitManager>.GetSingleton().GetMainCommander())
							{
								// 如果是当前长官的话 暂停长官动画
								User.GetDynamicModel().PauseAnimation(Singleton<FightCfg>.GetSingleton().commanderPauseTime);
							}

						}

						if (nRestHurt != 0)
						{
							mParent.mUnit.PlayBeHitEffect(beHitEffect,  User,
								Quaternion.identity, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, false);
						}

						return false;
					}
				}
			}
			return true;
		}
		static System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<ShangHaiZhuanYiBuffElement>> mCounts = new System.Collections.Generic.Dictionary<Unit, System.Collections.Generic.List<ShangHaiZhuanYiBuffElement>>();
	}
}
