/*
 * Keeps each passive skill created at runtime, ticks the timer-driven ones each frame, and reacts
 * to global events that pause or resume that ticking or announce a WuJiang change. CreateSkill
 * builds a skill from its config, fires it once and registers it, while RemoveSkill disposes it
 * and drops it from both lists. Init must run before UnInit, since UnInit uses the receiver that
 * Init creates.
 */
using UnityEngine;
using System.Collections.Generic;


namespace PridaTec
{
    public class SkillBeiDongManager : Singleton<SkillBeiDongManager>
    {
		/// <summary>
		/// Every skill made by CreateSkill; mUpdateSkills holds only the subset with the time-based
		/// create type, which Update ticks.
		/// </summary>
		private List<SkillBeiDong> mSkills = new List<SkillBeiDong>();
		private List<SkillBeiDong> mUpdateSkills = new List<SkillBeiDong>();	// 需要Update的被动技能
        /// <summary>
        /// Reused each frame as a snapshot of mUpdateSkills so ticking allocates no new list.
        /// </summary>
        private List<SkillBeiDong> mTempSkills = new List<SkillBeiDong>();
        private List<Buff> mTempCreateBuffs = new List<Buff>();

		private EventReceiver mEventReceiver = null;

        private bool mUpdateBeiDongSkillEnable = true;

        /// <summary>
        /// Returns null and logs an error when skillId has no config. srcUnit must be non-null
        /// because its level seeds the new skill.
        /// </summary>
        public SkillBeiDong CreateSkill(uint skillId, Unit srcUnit, EUNIT_SKILL_INDEX skillIndex)
        {
            SkillBeiDong skill = null;
			SkillBeiDongPropertyCfg propertyCfg = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId);
			if(propertyCfg != null)
			{
				skill = new SkillBeiDong(propertyCfg, srcUnit, (int)srcUnit.Attribute.mLevel);
				skill.mParentSkillIndex = skillIndex;
                // Fires the skill once right away, with no event, target or skill data, before it
                // is tracked.
                skill.OnTrigger(null, null, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, null);
				mSkills.Add(skill);
				
				if(propertyCfg.mCreateType == BEIDONG_CREATE_TYPE.CREATE_FROM_TIME)
					mUpdateSkills.Add(skill);	// 定时触发
			}
            else
            {
				UnityEngine.Debug.LogError("bediong id " + skillId + " can't find!");
            }
			return skill;
        }

        public void RemoveSkill(SkillBeiDong skill)
        {
            if(skill != null)
			    skill.Dispose();
			// Both removals also run when skill is null; a null matches no entry, so the lists
			// stay unchanged.
			mSkills.Remove(skill);
			mUpdateSkills.Remove(skill);
		}

		public void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			mEventReceiver.RegisterEvent(EEventName.EN_ENABLE_UPDATE_BEIDONG);
			mEventReceiver.RegisterEvent(EEventName.EN_DISABLE_UPDATE_BEIDONG);
			mEventReceiver.RegisterEvent(EEventName.EN_ChangeWJ_Finish);
		}

        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_ENABLE_UPDATE_BEIDONG);
			mEventReceiver.UnregisterEvent(EEventName.EN_DISABLE_UPDATE_BEIDONG);
			mEventReceiver.UnregisterEvent(EEventName.EN_ChangeWJ_Finish);
			mSkills.Clear();
			mUpdateSkills.Clear();
		}

		public void Update(float deltaTime)
		{
            // A zero delta stays zero, so skills see no time pass; any other value is replaced by
            // the unscaled frame time, so Unity's time scale does not slow timed passives.
            if (deltaTime != 0.0f)
            {
                deltaTime = Time.unscaledDeltaTime;
            }

            if (mUpdateBeiDongSkillEnable && mUpdateSkills.Count > 0)
            {
                // Triggers tick a copy so that a trigger which creates or removes skills does not
                // alter the list being enumerated, which would throw.
                mTempSkills.Clear();
                mTempSkills.AddRange(mUpdateSkills);

                foreach (SkillBeiDong skill in mTempSkills)
                {
                    skill.OnUpdateTrigger(deltaTime);
                }
            }
        }

        public bool UpdateBeiDongSkillEnable
        {
            get { return mUpdateBeiDongSkillEnable; }
            set { mUpdateBeiDongSkillEnable = value; }
        }

		
		private bool OnEvent(Event evt)
        {
		    EEventName name = evt.GetName();
		    switch (name)
            {
				case EEventName.EN_ENABLE_UPDATE_BEIDONG:
                    {
                        mUpdateBeiDongSkillEnable = true;
						break;
					}
				case EEventName.EN_DISABLE_UPDATE_BEIDONG:
                    {
                        mUpdateBeiDongSkillEnable = false;
						break;
					}
				case EEventName.EN_ChangeWJ_Finish:
                    {
                        // In server-side real PVP the change event is ignored and no WuJiang is
                        // notified.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {   // 在线PVP不检测（这兼容不了）
                            return true;
                        }

                        WuJiang wjUp = (WuJiang)evt.GetParam("up");	// 玩家在下一次上场（切入），一般该状态设置在玩家主动切换时，或玩家死亡
                        WuJiang wjDown = (WuJiang)evt.GetParam("down");	// 玩家当前下场（切出），一般该状态设置在玩家主动切换时，或替补玩家出场
                        if(wjUp != null)
                            wjUp.OnChangeWJTrigger(true);				// 玩家被动出现在场
                        if(wjDown != null)
							wjDown.OnChangeWJTrigger(false);			// 玩家被动退出战场
						break;
					}
				default:
					break;
			}
			// Every event, handled or not, reports true.
			return true;
		}
	}

}
