/*
 * Builds typed AI skill records from a row of string columns. Create picks the subclass from a
 * type value the caller has already parsed, and returns null for any value it has no case for.
 * Each record's base constructor reads items[0] as the type and items[1] as the priority. Each
 * subclass then reads its own fields from index 2 onward in a fixed order, so the column order
 * must match the constructor. Non-numeric text makes Convert throw a FormatException, and a short
 * row throws IndexOutOfRangeException.
 */
using System;

namespace PridaTec
{
	public class SkillAIPropertyFactory
	{
		/// <summary>
		/// The stored mSkillAIType comes from items[0], not from skillAIType, so the two can differ
		/// if the row and the caller disagree.
		/// </summary>
		public static SkillAIProperty Create(SkillAIType skillAIType, string[] items)
		{
			switch (skillAIType)
			{
			case SkillAIType.Break:
				return new SkillAIBreak(items);
			case SkillAIType.JiHuo:
				return new SkillAIJiHuo(items);
			case SkillAIType.Shield:
				return new SkillAIShield(items);
			case SkillAIType.SingleDefense:
				return new SingleDefense(items);
			case SkillAIType.Cure:
				return new SkillAICure(items);
			case SkillAIType.DiFei:
				return new SkillAIDiFei(items);
			case SkillAIType.BuffTest:
				return new SkillAIBuffTest(items);
			case SkillAIType.FeiTest:
				return new SkillAIFeiTest(items);
			case SkillAIType.RangeDamage:
				return new SkillAIRangeDamage(items);
			case SkillAIType.SingleDamage:
				return new SkillAISingleDamage(items);
			}
			return null;
		}
	}

	public abstract class SkillAIProperty
	{
		public SkillAIType mSkillAIType;

		public int mPriority;

		public SkillAIType GetSkillAIType()
		{
			return this.mSkillAIType;
		}

		public int GetPriority()
		{
			return this.mPriority;
		}

		public SkillAIProperty(string[] items)
		{
			// The number is cast to the enum without any range check, so an unknown number is
			// stored as is.
			this.mSkillAIType = (SkillAIType)Convert.ToInt32(items[0]);
			this.mPriority = Convert.ToInt32(items[1]);
		}
	}

	public class SkillAIBreak : SkillAIProperty
	{
		public int mBreakTargetType;

		public float mRange;

		/// <summary>
		/// Reads four columns, items[0] to items[3].
		/// </summary>
		public SkillAIBreak(string[] items) : base(items)
		{
			this.mBreakTargetType = Convert.ToInt32(items[2]);
			// Convert.ToSingle parses with the current culture, so the decimal separator in float
			// columns must match it.
			this.mRange = Convert.ToSingle(items[3]);
		}
	}

	public class SkillAIJiHuo : SkillAIProperty
	{
		public int mJiHuoTargetType;

		public int mRate;

		public SkillAIJiHuo(string[] items) : base(items)
		{
			this.mJiHuoTargetType = Convert.ToInt32(items[2]);
			this.mRate = Convert.ToInt32(items[3]);
		}
	}

	public class SkillAIShield : SkillAIProperty
	{
		public float mShieldRange;

		public int mMyWJCount;

		public int mRate;

		/// <summary>
		/// Reads five columns; float mShieldRange comes before the two ints.
		/// </summary>
		public SkillAIShield(string[] items) : base(items)
		{
			this.mShieldRange = Convert.ToSingle(items[2]);
			this.mMyWJCount = Convert.ToInt32(items[3]);
			this.mRate = Convert.ToInt32(items[4]);
		}
	}

	public class SingleDefense : SkillAIProperty
	{
		public float mDefenseRange;

		public int mDefenseTarget;

		public int mRate;

		/// <summary>
		/// Same five-column layout as SkillAIShield, with range, target and rate in that order.
		/// </summary>
		public SingleDefense(string[] items) : base(items)
		{
			this.mDefenseRange = Convert.ToSingle(items[2]);
			this.mDefenseTarget = Convert.ToInt32(items[3]);
			this.mRate = Convert.ToInt32(items[4]);
		}
	}

	public class SkillAICure : SkillAIProperty
	{
		public int mTypeCure;

		public int mHpRate;

		public int mTargetType;

		public float mTargetRange;

		public int mTargetCount;

		public int mRate;

		/// <summary>
		/// Reads eight columns, items[0] to items[7], with the only float at index 5.
		/// </summary>
		public SkillAICure(string[] items) : base(items)
		{
			this.mTypeCure = Convert.ToInt32(items[2]);
			this.mHpRate = Convert.ToInt32(items[3]);
			this.mTargetType = Convert.ToInt32(items[4]);
			this.mTargetRange = Convert.ToSingle(items[5]);
			this.mTargetCount = Convert.ToInt32(items[6]);
			this.mRate = Convert.ToInt32(items[7]);
		}
	}

	public class SkillAIDiFei : SkillAIProperty
	{
		public int mMinFei;

		public int mRate;

		public SkillAIDiFei(string[] items) : base(items)
		{
			this.mMinFei = Convert.ToInt32(items[2]);
			this.mRate = Convert.ToInt32(items[3]);
		}
	}

	public class SkillAIBuffTest : SkillAIProperty
	{
		public int mTestType;

		public int mTestGuiZe;

		public int mBuffId;

		public int mTestCeng;

		public int mRate;

		/// <summary>
		/// Reads seven columns, all integers, items[0] to items[6].
		/// </summary>
		public SkillAIBuffTest(string[] items) : base(items)
		{
			this.mTestType = Convert.ToInt32(items[2]);
			this.mTestGuiZe = Convert.ToInt32(items[3]);
			this.mBuffId = Convert.ToInt32(items[4]);
			this.mTestCeng = Convert.ToInt32(items[5]);
			this.mRate = Convert.ToInt32(items[6]);
		}
	}

	public class SkillAIFeiTest : SkillAIProperty
	{
		public int mTestTarget;

		public int mTestGuiZe;

		public int mTestFei1;

		public int mRate1;

		public int mTestFei2;

		public int mRate2;

		/// <summary>
		/// Reads eight integer columns, which hold two value-and-rate pairs at indexes 4–5 and 6–7.
		/// </summary>
		public SkillAIFeiTest(string[] items) : base(items)
		{
			this.mTestTarget = Convert.ToInt32(items[2]);
			this.mTestGuiZe = Convert.ToInt32(items[3]);
			this.mTestFei1 = Convert.ToInt32(items[4]);
			this.mRate1 = Convert.ToInt32(items[5]);
			this.mTestFei2 = Convert.ToInt32(items[6]);
			this.mRate2 = Convert.ToInt32(items[7]);
		}
	}

	public class SkillAIRangeDamage : SkillAIProperty
	{
		public int mAnchor;

		public float mAnchorOffset;

		public int mRangeType;

		/// <summary>
		/// Fixed length 2, filled from items[5] and items[6] in the constructor.
		/// </summary>
		public float[] mRangeParam = new float[2];

		public int mEnemyCount;

		public int mEqualRate;

		public int mThanRate;

		public int mBlinkRate;

		/// <summary>
		/// The widest row: eleven columns, items[0] to items[10], so a row needs at least eleven
		/// entries.
		/// </summary>
		public SkillAIRangeDamage(string[] items) : base(items)
		{
			this.mAnchor = Convert.ToInt32(items[2]);
			this.mAnchorOffset = Convert.ToSingle(items[3]);
			this.mRangeType = Convert.ToInt32(items[4]);
			this.mRangeParam[0] = Convert.ToSingle(items[5]);
			this.mRangeParam[1] = Convert.ToSingle(items[6]);
			this.mEnemyCount = Convert.ToInt32(items[7]);
			this.mEqualRate = Convert.ToInt32(items[8]);
			this.mThanRate = Convert.ToInt32(items[9]);
			this.mBlinkRate = Convert.ToInt32(items[10]);
		}
	}

	public class SkillAISingleDamage : SkillAIProperty
	{
		public int mHPType;

		public int mHP;

		public int mRate;

		/// <summary>
		/// Reads five integer columns, items[0] to items[4].
		/// </summary>
		public SkillAISingleDamage(string[] items) : base(items)
		{
			this.mHPType = Convert.ToInt32(items[2]);
			this.mHP = Convert.ToInt32(items[3]);
			this.mRate = Convert.ToInt32(items[4]);
		}
	}
}
