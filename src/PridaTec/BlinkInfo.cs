/*
 * Holds one WuJiang's latest pick of units and points that fall inside an area set by the skill in
 * its EUNIT_SKILL_MINJIANG slot. Calculate first clears the previous result and draws a new random
 * mCanBlinkTime. It then fills mListBehitWJ from a chance-gated scan and/or the current target,
 * orders that list by HP, and filters listAllBlinkPoint with the same area test. The area is
 * measured in the local space of a reference unit: either a circle or an axis-aligned rectangle
 * centred AIBlinkAnchorOffset along local z. RemoveWuJiang lets callers drop a unit from the
 * result afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
	public class BlinkInfo
	{
		/// <summary>
		/// Supplies the skill config and Target; if it is null, Calculate returns with both lists
		/// left empty.
		/// </summary>
		public WuJiang mWuJiang;

		public Player.SkillCD mSkillCd;

		public float mBeginTime;

		/// <summary>
		/// Result of the last Calculate, ordered by ascending mCurHp, so index 0 has the lowest HP.
		/// </summary>
		public List<WuJiang> mListBehitWJ;

		public List<Vector3> mListBehitPoint;

		/// <summary>
		/// Drawn with the float Random.Range, which can return either bound, between
		/// AIBlinkTimeStart and AIBlinkRandomTimeEnd.
		/// </summary>
		public float mCanBlinkTime;

		public BlinkInfo(WuJiang wj)
		{
			this.mWuJiang = wj;
			this.mBeginTime = 0f;
			this.mListBehitWJ = new List<WuJiang>();
			this.mListBehitPoint = new List<Vector3>();
			// The as-cast yields null when the slot is not a Player.SkillCD, and Calculate then
			// does nothing beyond clearing.
			this.mSkillCd = (this.mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD);
		}

		/// <summary>
		/// A unit can be listed twice (scanned and added again as the target), and List.Remove
		/// drops only the first copy.
		/// </summary>
		public void RemoveWuJiang(WuJiang wujiang)
		{
			if (this.mListBehitWJ.Contains(wujiang))
			{
				this.mListBehitWJ.Remove(wujiang);
			}
		}

		public void Calculate(List<Vector3> listAllBlinkPoint, WuJiang[] blinkWuJiang, WuJiang target = null)
		{
			// Clearing comes before the null check, so a call that returns early still leaves no
			// stale result.
			this.mListBehitWJ.Clear();
			this.mListBehitPoint.Clear();
			this.mBeginTime = 0f;
			if (this.mWuJiang == null || this.mSkillCd == null)
			{
				return;
			}
			this.mCanBlinkTime = UnityEngine.Random.Range(this.mSkillCd.Skill.AIBlinkTimeStart, this.mSkillCd.Skill.AIBlinkRandomTimeEnd);
			WuJiang wuJiang = null;
			// The reference frame is the explicit target when given, otherwise the owner itself.
			if (target != null)
			{
				wuJiang = target;
			}
			else
			{
				wuJiang = this.mWuJiang;
			}
			// The unit scan runs for type 1 always and for type 2 only when a target is passed,
			// and in both cases only with AIBlinkUnit 0.
			if (this.mSkillCd.Skill.AIBlinkType == 1 || (this.mSkillCd.Skill.AIBlinkType == 2 && target != null))
			{
				if (this.mSkillCd.Skill.AIBlinkUnit == 0)
				{
					for (int i = 0; i < blinkWuJiang.Length; i++)
					{
						// Only slots 0 to 2 are examined; null or dead entries still use up one of
						// those three slots.
						if (i >= 3)
						{
							break;
						}
						if (blinkWuJiang[i] != null)
						{
							if (!blinkWuJiang[i].IsDie)
							{
								// The integer Random.Range excludes its upper bound, so the roll
								// is 1 to 100. A probability of 30 passes on rolls 1 to 30; 100 or
								// more always passes and 0 or less never does.
								if (UnityEngine.Random.Range(1, 101) <= this.mSkillCd.Skill.AIBlinkProbability)
								{
									// Local coordinates put the reference's forward axis on z, so
									// the area turns with that unit's facing.
									Vector3 vector = wuJiang.GetDynamicModel().GetTransform().InverseTransformPoint(blinkWuJiang[i].GetPosition());
									if (this.mSkillCd.Skill.AIBlinkRectType == 0)
									{
										// Squared distances are compared, and local y counts too.
										// With offset 2 and Param1 3, a point at local (0,0,4)
										// gives 2²=4 ≤ 9 and is kept.
										if ((vector - new Vector3(0f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset)).sqrMagnitude <= this.mSkillCd.Skill.AIBlinkRectParam1 * this.mSkillCd.Skill.AIBlinkRectParam1)
										{
											this.mListBehitWJ.Add(blinkWuJiang[i]);
										}
									}
									else if (this.mSkillCd.Skill.AIBlinkRectType == 1)
									{
										// With Param2 4, Param1 6 and offset 2, the box spans x
										// from -2 to 2 and z from -1 to 5; y is ignored.
										Vector3 vector2 = new Vector3(-this.mSkillCd.Skill.AIBlinkRectParam2 / 2f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset - this.mSkillCd.Skill.AIBlinkRectParam1 / 2f);
										Vector3 vector3 = new Vector3(this.mSkillCd.Skill.AIBlinkRectParam2 / 2f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset + this.mSkillCd.Skill.AIBlinkRectParam1 / 2f);
										if (vector.x <= vector3.x && vector.x >= vector2.x && vector.z <= vector3.z && vector.z >= vector2.z)
										{
											this.mListBehitWJ.Add(blinkWuJiang[i]);
										}
									}
								}
							}
						}
					}
				}
			}
			// AIBlinkUnit 1 adds a single unit instead of scanning. Type 1 adds the owner's
			// Target. Type 2 adds the passed target, though it still needs the owner's Target to
			// be non-null.
			if (this.mSkillCd.Skill.AIBlinkType == 1 && this.mSkillCd.Skill.AIBlinkUnit == 1 && UnityEngine.Random.Range(1, 101) <= this.mSkillCd.Skill.AIBlinkProbability && this.mWuJiang.Target != null)
			{
				this.mListBehitWJ.Add((WuJiang)this.mWuJiang.Target);
			}
			else if (this.mSkillCd.Skill.AIBlinkType == 2 && target != null && this.mSkillCd.Skill.AIBlinkUnit == 1 && UnityEngine.Random.Range(1, 101) <= this.mSkillCd.Skill.AIBlinkProbability && this.mWuJiang.Target != null)
			{
				this.mListBehitWJ.Add(target);
			}
			// List.Sort is not stable, so units with equal mCurHp may come out in any order.
			this.mListBehitWJ.Sort((WuJiang a, WuJiang b) => (a.Attribute.mCurHp > b.Attribute.mCurHp) ? 1 : ((a.Attribute.mCurHp != b.Attribute.mCurHp) ? -1 : 0));
			// Points get no probability roll and ignore AIBlinkUnit; for type 2 they are filtered
			// even when no target is passed.
			for (int j = 0; j < listAllBlinkPoint.Count; j++)
			{
				Vector3 vector4 = wuJiang.GetDynamicModel().GetTransform().InverseTransformPoint(listAllBlinkPoint[j]);
				if (this.mSkillCd.Skill.AIBlinkType == 1 || this.mSkillCd.Skill.AIBlinkType == 2)
				{
					if (this.mSkillCd.Skill.AIBlinkRectType == 0)
					{
						if ((vector4 - new Vector3(0f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset)).sqrMagnitude <= this.mSkillCd.Skill.AIBlinkRectParam1 * this.mSkillCd.Skill.AIBlinkRectParam1)
						{
							this.mListBehitPoint.Add(listAllBlinkPoint[j]);
						}
					}
					else if (this.mSkillCd.Skill.AIBlinkRectType == 1)
					{
						Vector3 vector5 = new Vector3(-this.mSkillCd.Skill.AIBlinkRectParam2 / 2f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset - this.mSkillCd.Skill.AIBlinkRectParam1 / 2f);
						Vector3 vector6 = new Vector3(this.mSkillCd.Skill.AIBlinkRectParam2 / 2f, 0f, this.mSkillCd.Skill.AIBlinkAnchorOffset + this.mSkillCd.Skill.AIBlinkRectParam1 / 2f);
						if (vector4.x <= vector6.x && vector4.x >= vector5.x && vector4.z <= vector6.z && vector4.z >= vector5.z)
						{
							this.mListBehitPoint.Add(listAllBlinkPoint[j]);
						}
					}
				}
			}
		}
	}
}
