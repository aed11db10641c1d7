/*
 * Stores a target WuJiang, an optional source and skill config, and a begin/end time window; mTime
 * starts at 0 in both constructors.
 */
namespace PridaTec
{
	public class TriggerInfo
	{
		public WuJiang src;

		public WuJiang target;

		public SkillPropertyCfg mSkillCfg;

		public float mTime;

		public float mBeginTime;

		public float mEndTime;

		public TriggerInfo(WuJiang wujiang, WuJiang target, SkillPropertyCfg skillCfg, float begin, float end)
		{
			this.src = wujiang;
			this.mSkillCfg = skillCfg;
			this.mTime = 0f;
			this.mBeginTime = begin;
			this.mEndTime = end;
			this.target = target;
		}

		/// <summary>
		/// src is not assigned here, so it keeps its default of null, and mSkillCfg is set to null.
		/// </summary>
		public TriggerInfo(WuJiang target, float begin, float end)
		{
			this.target = target;
			this.mSkillCfg = null;
			this.mTime = 0f;
			this.mBeginTime = begin;
			this.mEndTime = end;
		}
	}
}
