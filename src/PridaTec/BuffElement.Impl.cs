/*
 * Defines BuffElement subclasses that each apply one effect to the parent buff's unit
 * (mParent.mUnit) in Enter and undo it in Exit. Several classes keep a static dictionary keyed by
 * unit and shared by every instance of that class, listing the active buffs or elements on that
 * unit; Exit then undoes the effect only when the list empties, or reapplies the strongest or most
 * recent remaining value. Every Exit returns at once if the state is already EXIT or DESTROY and
 * otherwise sets EXIT, so a second call does nothing. Clone rebuilds an element from its
 * configured values with a null parent, and Enter and Exit both read mParent.mUnit, so a clone
 * needs a parent before either runs. Unit commands are created by name through the EventManager
 * singleton and sent or posted to the unit's eventReceiver.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 元素类别：冰冻效果
    /// </summary>
    class BingDongBuffElement : BuffElement
    {
        /// <summary>
        /// Maps each unit to the buffs whose element of this class succeeded on it. Because the
        /// dictionary is static, every instance shares it, so the end event goes out only when the
        /// last such buff on the unit exits.
        /// </summary>
        private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();

        /// <summary>
        /// Strength compared with the unit's IsMianYiBinDong in Enter; the element takes effect
        /// only when this value is strictly greater.
        /// </summary>
        private int mBingDong;
        public BingDongBuffElement(Buff parent, NetProto.Buff_Enum buffType, int bingDong)
            : base(parent, buffType, bingDong)
        {
            mBingDong = bingDong;
        }

        /// <summary>
        /// Only stores the level; mBingDong is not changed by it.
        /// </summary>
        public override void SetLevel(int level)
        {
            this.mLevel = level;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            // Only the buff type and mBingDong carry over. The parent is null, and Enter
            // dereferences mParent, so the copy cannot enter until it has been given a parent.
            return new BingDongBuffElement(null, mBuffType, mBingDong);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            bool bSucess = false;
            // Example: with mBingDong 2, a unit whose IsMianYiBinDong is 2 blocks the element,
            // while one whose value is 1 lets it proceed.
            if (mBingDong <= mParent.mUnit.IsMianYiBinDong)
            {
                bSucess = false;
            }
            else
            {
                bSucess = true;
                // The FSM check below runs right after this send. If the unit is not in its
                // BingDong state at that point, this call counts as failed even though the command
                // was sent.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BINGDONG_CMD);
                Singleton<EventManager>.GetSingleton().SendEvent(evt, mParent.mUnit.eventReceiver);

                #region//冰冻状态的固定判断点
                // Only monsters and WuJiang are checked. For any other unit type, bSucess stays
                // true once the command has been sent.
                UnitType mUnitType = mParent.mUnit.GetType();
                if (mUnitType == UnitType.UT_Monster)
                {
                    Monster monster = mParent.mUnit as Monster;
                    if (monster.GetFSM().CurrentState().StateType() != NetProto.Unit_StateType.Monster_BingDong)
                        bSucess = false;
                }
                else if (mUnitType == UnitType.UT_WuJiang)
                {
                    WuJiang wuJiang = mParent.mUnit as WuJiang;
                    if (wuJiang.GetFSM().CurrentState().StateType() != NetProto.Unit_StateType.WuJiang_BingDong)
                        bSucess = false;
                }
                #endregion
            }

            // mIsSucess only ever rises to true here. If an earlier Enter (for example through
            // ReStart) succeeded, a later failed attempt leaves it true. The element then stays
            // RUNING, and Exit still removes its entry.
            if (!this.mIsSucess)
            {
                this.mIsSucess = bSucess;
            }

            if (!this.mIsSucess)
            {
                // Setting EXIT here makes a later Exit return at once, so an element that never
                // succeeded never touches mCounts.
                this.mCurState = BuffElementState.EXIT;
            }

            // Only a success on this call registers the parent. The Contains check keeps a buff
            // listed once when ReStart re-enters it.
            if (bSucess)
            {
                List<Buff> list;
                if (mCounts.TryGetValue(mParent.mUnit, out list))
                {
                    if (!list.Contains(mParent))
                        list.Add(mParent);
                }
                else
                {
                    mCounts.Add(mParent.mUnit, new List<Buff>());
                    mCounts[mParent.mUnit].Add(mParent);
                }
            }

            // Returns this call's outcome, not the sticky mIsSucess, so a ReStart that fails can
            // return false while the element stays active.
            return bSucess;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            // mIsSucess being true means an earlier Enter registered mParent, so the unit's list
            // exists for the indexing below.
            if (this.mIsSucess)
            {
                mCounts[mParent.mUnit].Remove(mParent);
                if (mCounts[mParent.mUnit].Count == 0)
                {
                    // Reached only when no other buff on the unit still holds this effect.
                    // Example: with buffs A and B active, A's Exit just shrinks the list to [B],
                    // and B's Exit posts the end command.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BINGDONG_END_CMD);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt, mParent.mUnit.eventReceiver);
                    // mIsSucess is cleared only in this last-exit branch. An element that exits
                    // while others remain keeps it true.
                    this.mIsSucess = false;
                    mCounts.Remove(mParent.mUnit);
                }
            }
        }

        /// <summary>
        /// 再次作用于单位 返回 false 则该Buff实例造成 被取消的结果
        /// </summary>
        /// <param name="level"></param>
        /// <returns>再次作用于单位成功 返回 true</returns>
        public override bool ReStart(int level)
        {
            // Re-runs Enter with the new level and no Exit first. Enter's result is ignored, so
            // ReStart always reports success, and the Contains check prevents a second list entry.
            this.SetLevel(level);
            this.Enter();
            return true;
        }
    }

    /// <summary>
    /// Keeps the unit's mNoDieHpValue equal to the largest mMianSiValue among the active elements
    /// of this class on that unit, and at 0 when none remain.
    /// </summary>
    class MianSiValueBuffElement : BuffElement
    {
        public int mMianSiValue;

        /// <summary>
        /// The base class receives 0 rather than the value; the value lives only in mMianSiValue.
        /// </summary>
        public MianSiValueBuffElement(Buff parent, NetProto.Buff_Enum buffType, int mianSiValue)
             : base(parent, buffType, 0)
        {
            mMianSiValue = mianSiValue;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new MianSiValueBuffElement(null, mBuffType, mMianSiValue);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            List<MianSiValueBuffElement> list;
            // The list holds the elements themselves rather than their buffs, because Exit needs
            // each remaining element's own value to recompute the maximum.
            if (mCounts.TryGetValue(mParent.mUnit, out list))
            {
                if (!list.Contains(this))
                    list.Add(this);
            }
            else
            {
                mCounts.Add(mParent.mUnit, new List<MianSiValueBuffElement>());
                mCounts[mParent.mUnit].Add(this);
            }

            // Enter can only raise the unit's value. Example: a current 300 with an incoming 200
            // stays 300, while an incoming 500 sets it to 500.
            if (mParent.mUnit.mNoDieHpValue < mMianSiValue)
                mParent.mUnit.mNoDieHpValue = mMianSiValue;

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            // There is no success flag here. The dictionary indexer throws KeyNotFoundException
            // unless Enter registered this unit, so Exit must follow an Enter on the same unit.
            mCounts[mParent.mUnit].Remove(this);
            if (mCounts[mParent.mUnit].Count == 0)
            {
                // The last element on the unit has left, so the value drops to 0 and the unit's
                // entry is removed.
                mParent.mUnit.mNoDieHpValue = 0;
                mCounts.Remove(mParent.mUnit);
            }
            else
            {
                // Recomputes the maximum over the remaining elements. Example: remaining values
                // 200 and 500 give 500. The loop also compares the first element with itself,
                // which changes nothing.
                MianSiValueBuffElement temp = mCounts[mParent.mUnit][0];
                for (int i = 0; i < mCounts[mParent.mUnit].Count; ++i)
                {
                    MianSiValueBuffElement item = mCounts[mParent.mUnit][i];
                    if (temp.mMianSiValue < item.mMianSiValue)
                        temp = item;
                }
                mParent.mUnit.mNoDieHpValue = temp.mMianSiValue;
            }
        }

        /// <summary>
        /// Static and shared by all instances of this class, keyed by unit, with elements listed in
        /// entry order.
        /// </summary>
        private static Dictionary<Unit, List<MianSiValueBuffElement>> mCounts = new Dictionary<Unit, List<MianSiValueBuffElement>>();
    }

    /// <summary>
    /// Same scheme as the element above, but for mNoDieHpRatio. The unit also takes the
    /// mMianShangHasWaveHp flag of whichever element currently holds the maximum.
    /// </summary>
    class MianSiRatioBuffElement : BuffElement
    {
        public float mMianSiRatio;
        /// <summary>
        /// Defaults to true, and Clone does not copy it, so a clone always starts with true.
        /// </summary>
        public bool mMianShangHasWaveHp = true;

        public MianSiRatioBuffElement(Buff parent, NetProto.Buff_Enum buffType, float mianSiRatio)
             : base(parent, buffType, 0)
        {
            mMianSiRatio = mianSiRatio;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new MianSiRatioBuffElement(null, mBuffType, mMianSiRatio);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            List<MianSiRatioBuffElement> list;
            if (mCounts.TryGetValue(mParent.mUnit, out list))
            {
                if (!list.Contains(this))
                    list.Add(this);
            }
            else
            {
                mCounts.Add(mParent.mUnit, new List<MianSiRatioBuffElement>());
                mCounts[mParent.mUnit].Add(this);
            }

            // A strictly greater ratio is required. On a tie, the unit keeps the earlier element's
            // ratio and its flag.
            if (mParent.mUnit.mNoDieHpRatio < mMianSiRatio)
            {
                mParent.mUnit.mNoDieHpRatio = mMianSiRatio;
                mParent.mUnit.mMianShangHasWaveHp = mMianShangHasWaveHp;
            }

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            mCounts[mParent.mUnit].Remove(this);
            if (mCounts[mParent.mUnit].Count == 0)
            {
                // With no element left, the ratio returns to 0 and the flag to its default of
                // true.
                mParent.mUnit.mNoDieHpRatio = 0;
                mParent.mUnit.mMianShangHasWaveHp = true;
                mCounts.Remove(mParent.mUnit);
            }
            else
            {
                // Because the comparison is strict, ties go to the earliest entry. Example: with
                // ratios 0.3 (flag false) then 0.3 (flag true), the unit gets flag false.
                MianSiRatioBuffElement temp = mCounts[mParent.mUnit][0];
                for (int i = 0; i < mCounts[mParent.mUnit].Count; ++i)
                {
                    MianSiRatioBuffElement item = mCounts[mParent.mUnit][i];
                    if (temp.mMianSiRatio < item.mMianSiRatio)
                        temp = item;
                }
                mParent.mUnit.mNoDieHpRatio = temp.mMianSiRatio;
                mParent.mUnit.mMianShangHasWaveHp = temp.mMianShangHasWaveHp;
            }
        }

        private static Dictionary<Unit, List<MianSiRatioBuffElement>> mCounts = new Dictionary<Unit, List<MianSiRatioBuffElement>>();
    }

    // 落空效果
    class LuoKongBuffElement : BuffElement
    {
        /// <summary>
        /// Chance per stack of the parent buff. OnPreEvent multiplies it by mParent.mCurrentStack.
        /// </summary>
        private float mLuoKongRatio;

        public LuoKongBuffElement(Buff parent, NetProto.Buff_Enum buffType, float LuoKongRatio)
            : base(parent, buffType, LuoKongRatio)
        {
            mLuoKongRatio = LuoKongRatio;

            // Only logs the problem; the ratio above 1 is still kept and used.
            if (mLuoKongRatio > 1.0f)
            {
                Debug.LogError("Why LuoKongBuffElement Ratio higher than 1!");
            }
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new LuoKongBuffElement(null, mBuffType, mLuoKongRatio);
        }

        public override void SetLevel(int level)
        {
            this.mLevel = level;
        }

        /// <summary>
        /// 获取描述的数值
        /// </summary>
        /// <param name="level">等级</param>
        /// <param name="index">描述序号</param>
        /// <returns>描述的数值</returns>
        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        public override void SetParams(params string[] paramValues)
        {
            // Reads the first parameter as an unsigned integer in ten-thousandths, for example
            // "2500" becomes 0.25. Convert.ToUInt32 throws on text that is negative or not
            // numeric.
            mLuoKongRatio = (float)Convert.ToUInt32(paramValues[0]) / 10000.0f;
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            // A null unit is skipped, and Enter still reports success.
            if (mParent.mUnit != null)
                mParent.mUnit.mIsLuoKong = true;

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            if (mParent.mUnit != null)
                mParent.mUnit.mIsLuoKong = false;
        }

        /// <summary>
        /// Acts only on skill-collision events. It returns false when the roll below passes and
        /// true in every other case, including a missing skill config.
        /// </summary>
        public override bool OnPreEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                Skill skill = (Skill)evt.GetParam("Skill");
                Skill.SkillCollisionTargetType skillCollisionTargetType = skill.skillCollisionTargetType;

                Unit src = (Unit)skill.User;
                Unit dst = (Unit)evt.GetParam("unit");

                // The config is looked up by the skill effect's id. With no config found, the
                // event passes through unchanged.
                uint skillID = skill.effect.mSkillId;
                SkillPropertyCfg skillCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillID);
                if (skillCfg != null)
                {
                    // Only the PHY_SKILL, MAG_SKILL and POJI_SKILL types can be affected; other
                    // types fall through to return true.
                    switch (skillCfg.fSkillType_1)
                    {
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                            if (dst != null && src != null)
                            {
                                // Unity's float Random.Range includes both ends. Example: ratio
                                // 0.2 at 3 stacks passes when the roll is at most 0.6, and at 5
                                // stacks (1.0) it always passes.
                                if (UnityEngine.Random.Range(0, 1.0f) <= mLuoKongRatio * mParent.mCurrentStack)
                                {
                                    // The text popup appears over the buff's own unit, using a
                                    // string fetched from StrTable, before the event is refused.
                                    mParent.mUnit.CreateWaveHp(StrTable.getStr(100024), WAVEHPTYPE.LvSe, "", false, false, false, true, false, false, 0.5f);
                                    return false;
                                }
                            }
                            break;
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// 将武将的技能进行替换的BUFF效果类
    /// BUFF数值参数：普攻，技能1，技能2，名将技，技能年轮
    /// </summary>
    class JiNengTiHuanBuffElement : BuffElement
    {
        /// <summary>
        /// Raw underscore-separated string, kept so that Clone can rebuild the element by parsing
        /// it again.
        /// </summary>
        public string mNewSkillStrs;
        public uint mSkillNormalNew;
        public uint mSkillANew;
        public uint mSkillBNew;
        public uint mSkillMJNew;
        public JiNengTiHuanBuffElement(Buff parent, NetProto.Buff_Enum buffType, string newSkillStrs)
             : base(parent, buffType, 0)
        {
            mNewSkillStrs = newSkillStrs;
            // Reads the first four underscore-separated fields as unsigned ids, in the order
            // normal, A, B, MJ. Fewer than four fields throws, and extra fields are ignored.
            // Example: "1001_0_2003_0" replaces only the normal skill and skill B.
            string[] newSkills = newSkillStrs.Split('_');
            mSkillNormalNew = Convert.ToUInt32(newSkills[0]);
            mSkillANew = Convert.ToUInt32(newSkills[1]);
            mSkillBNew = Convert.ToUInt32(newSkills[2]);
            mSkillMJNew = Convert.ToUInt32(newSkills[3]);
        }

        public override void SetLevel(int level)
        {
            // The level is always forced to 0, whatever is passed in.
            this.mLevel = 0;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new JiNengTiHuanBuffElement(null, mBuffType, mNewSkillStrs);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;
            // For a unit that is not a WuJiang, nothing changes, but Enter still returns true.
            WuJiang wuJiang = mParent.mUnit as WuJiang;
            if (wuJiang != null)
            {
                // An id of 0 leaves that slot alone. Each non-zero id swaps the slot through
                // ChangeSkill and is also recorded on the WuJiangInfo.
                if (mSkillNormalNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) as Player.SkillCD).ChangeSkill(mSkillNormalNew);
                    wuJiang.WuJiangInfo.mSkillNormalNew = mSkillNormalNew;
                }
                if (mSkillANew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA) as Player.SkillCD).ChangeSkill(mSkillANew);
                    wuJiang.WuJiangInfo.mSkillANew = mSkillANew;
                }
                if (mSkillBNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB) as Player.SkillCD).ChangeSkill(mSkillBNew);
                    wuJiang.WuJiangInfo.mSkillBNew = mSkillBNew;
                }
                if (mSkillMJNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD).ChangeSkill(mSkillMJNew);
                    wuJiang.WuJiangInfo.mSkillMJNew = mSkillMJNew;
                }
                // Posted once after all the slots have changed, with no receiver given.
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_MingJiangEnergyModify));
            }

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            WuJiang wuJiang = mParent.mUnit as WuJiang;
            // A disposed WuJiang is skipped entirely, so no RevertSkill calls and no event happen.
            if (wuJiang != null && !wuJiang.mIsDisposed)
            {
                // Reverts only the slots this element replaced, using the same non-zero test as
                // Enter. The ids recorded on WuJiangInfo are not cleared here.
                if (mSkillNormalNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) as Player.SkillCD).RevertSkill();
                }
                if (mSkillANew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA) as Player.SkillCD).RevertSkill();
                }
                if (mSkillBNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB) as Player.SkillCD).RevertSkill();
                }
                if (mSkillMJNew != 0)
                {
                    (wuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD).RevertSkill();
                }
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_MingJiangEnergyModify));
            }
        }
    }

    /// <summary>
    /// Replaces a unit's action, idle and run ids. The most recently entered element on the unit
    /// wins, and when the last one leaves, the ids in place before the first one are restored.
    /// </summary>
    class JiNengQuanTaoTiHuanBuffElement : BuffElement
    {
        // BUFF数值：ID_idle_run

        private string mNewSkillIDStr;
        /// <summary>
        /// The first three underscore-separated fields of the constructor string, parsed in the
        /// order action, idle, run; fewer fields throws.
        /// </summary>
        private uint mNewSkillID;
        private uint mIdleID;
        private uint mRunID;

        /// <summary>
        /// These hold the ids in place before the first active replacement on the unit entered.
        /// </summary>
        private uint mOldSkillID;
        private uint mOldIdleID;
        private uint mOldRunID;

        /// <summary>
        /// Entry order per unit; the last element in a list is the one whose ids the unit currently
        /// shows.
        /// </summary>
        private static Dictionary<Unit, List<JiNengQuanTaoTiHuanBuffElement>> mCounts = new Dictionary<Unit, List<JiNengQuanTaoTiHuanBuffElement>>();

        public JiNengQuanTaoTiHuanBuffElement(Buff parent, NetProto.Buff_Enum buffType, string newSkillIDs)
             : base(parent, buffType, 0)
        {
            mNewSkillIDStr = newSkillIDs;
            string[] strInfo = newSkillIDs.Split('_');
            mNewSkillID = Convert.ToUInt32(strInfo[0]);
            mIdleID = Convert.ToUInt32(strInfo[1]);
            mRunID = Convert.ToUInt32(strInfo[2]);
        }

        public override void SetLevel(int level)
        {
            this.mLevel = 0;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new JiNengQuanTaoTiHuanBuffElement(null, mBuffType, mNewSkillIDStr);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            // The unit's ids from before any active replacement are shared by all active elements.
            List<JiNengQuanTaoTiHuanBuffElement> list;
            // The unit already holds replacement ids, so the original ids are copied from the
            // first active element instead of being read from the unit.
            if (mCounts.TryGetValue(mParent.mUnit, out list) && list.Count > 0)
            {
                mOldSkillID = list[0].mOldSkillID;
                mOldIdleID = list[0].mOldIdleID;
                mOldRunID = list[0].mOldRunID;
                // Removing and then re-adding moves a re-entering element to the end. Example:
                // with [A, B], A entering again gives [B, A], and the unit takes A's ids.
                list.Remove(this);
                list.Add(this);
            }
            else
            {
                // No element of this class is active on the unit, so its current ids are saved as
                // the ones to restore later.
                mOldSkillID = mParent.mUnit.mActionTiHuanID;
                mOldIdleID = mParent.mUnit.mActionIdleTiHuanID;
                mOldRunID = mParent.mUnit.mActionRunTiHuanID;
                // The indexer assignment also replaces any list left in the dictionary for this
                // unit.
                mCounts[mParent.mUnit] = new List<JiNengQuanTaoTiHuanBuffElement>();
                mCounts[mParent.mUnit].Add(this);
            }

            mParent.mUnit.mActionTiHuanID = mNewSkillID;
            mParent.mUnit.mActionIdleTiHuanID = mIdleID;
            mParent.mUnit.mActionRunTiHuanID = mRunID;
            
            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            List<JiNengQuanTaoTiHuanBuffElement> list;
            // If the unit has no entry, list stays null and the else branch restores this
            // element's saved ids.
            if (mCounts.TryGetValue(mParent.mUnit, out list))
                list.Remove(this);
            if (list != null && list.Count > 0)
            {
                // The newest remaining element's ids are reapplied. Example: with [A, B, C], C's
                // exit applies B's ids, while B's exit leaves [A, C] and applies C's ids.
                JiNengQuanTaoTiHuanBuffElement last = list[list.Count - 1];
                mParent.mUnit.mActionTiHuanID = last.mNewSkillID;
                mParent.mUnit.mActionIdleTiHuanID = last.mIdleID;
                mParent.mUnit.mActionRunTiHuanID = last.mRunID;
            }
            else
            {
                mParent.mUnit.mActionTiHuanID = mOldSkillID;
                mParent.mUnit.mActionIdleTiHuanID = mOldIdleID;
                mParent.mUnit.mActionRunTiHuanID = mOldRunID;
                mCounts.Remove(mParent.mUnit);
            }

            // Posted on every exit, whichever branch ran.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
            Singleton<EventManager>.GetSingleton().PostEvent(evt, mParent.mUnit.eventReceiver);
        }

    }

    class TimeControlBuffElement : BuffElement
    {
        public float mTimeControl;

        public TimeControlBuffElement(Buff parent, NetProto.Buff_Enum buffType, float timeControl)
             : base(parent, buffType, 0)
        {
            mTimeControl = timeControl;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new TimeControlBuffElement(null, mBuffType, mTimeControl);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            // Passes the unit's GameObject and mTimeControl. Exit passes false with 1.0, whatever
            // other elements of this class are active on the unit.
            Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, mParent.mUnit.GetDynamicModel().GetGameObject(), mTimeControl);

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, mParent.mUnit.GetDynamicModel().GetGameObject(), 1.0f);
        }
    }

    class EnableGrayEffectBuffElement : BuffElement
    {
        public EnableGrayEffectBuffElement(Buff parent, NetProto.Buff_Enum buffType)
             : base(parent, buffType, 0)
        {
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new EnableGrayEffectBuffElement(null, mBuffType);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;
            // Marks the parent buff with mIgnoreTimeControl for as long as this element runs; Exit
            // clears it.
            mParent.mIgnoreTimeControl = true;

            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, mParent.mUnit.GetDynamicModel().GetGameObject());

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;
            mParent.mIgnoreTimeControl = false;

            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, mParent.mUnit.GetDynamicModel().GetGameObject());
        }
    }

    class CanNotBeTargetEffectBuffElement : BuffElement
    {
        public CanNotBeTargetEffectBuffElement(Buff parent, NetProto.Buff_Enum buffType)
            : base(parent, buffType, 0)
        {
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new CanNotBeTargetEffectBuffElement(null, mBuffType);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            // If the unit has mIsMianYiCanBeTarget, mCanBeTarget is left as it is, but Enter still
            // reports success.
            if (mParent.mUnit.mIsMianYiCanBeTarget)
                return true;

            mParent.mUnit.mCanBeTarget = false;

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            // Set back to true unconditionally, whether or not Enter changed it.
            mParent.mUnit.mCanBeTarget = true;
        }
    }

    /// <summary>
    /// 角色免疫被目标
    /// </summary>
    class MianYiCanNotBeTargetBuffElement : BuffElement
    {
        /// <summary>
        /// Lists the buffs per unit that hold this flag, so the flag is cleared only after the last
        /// of them exits.
        /// </summary>
        private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();

        public MianYiCanNotBeTargetBuffElement(Buff parent, NetProto.Buff_Enum buffType)
            : base(parent, buffType, 0)
        {
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new MianYiCanNotBeTargetBuffElement(null, mBuffType);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            List<Buff> list;
            if (mCounts.TryGetValue(mParent.mUnit, out list))
            {
                if (!list.Contains(mParent))
                    list.Add(mParent);
            }
            else
            {
                mCounts.Add(mParent.mUnit, new List<Buff>());
                mCounts[mParent.mUnit].Add(mParent);
            }

            // Set on every Enter, including a repeat Enter by a buff that is already listed.
            mParent.mUnit.SetFighterFlag(NetProto.CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiCanBeTarget, true);

            return true;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            // No success flag is checked here, so Exit relies on Enter having registered this
            // unit; otherwise the indexer throws KeyNotFoundException.
            mCounts[mParent.mUnit].Remove(mParent);
            if (mCounts[mParent.mUnit].Count == 0)
            {
                mParent.mUnit.SetFighterFlag(NetProto.CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiCanBeTarget, false);
                mCounts.Remove(mParent.mUnit);
            }
        }
    }

    class TeamChangeEffectBuffElement : BuffElement
    {
        /// <summary>
        /// A value of 1 moves the unit to the source unit's team and 2 moves it to MONSTER_TEAM_2.
        /// Any other value is logged in the constructor, and Enter then moves nothing but still
        /// succeeds and registers.
        /// </summary>
        private int mTeamChange;
        private bool mBiZhong;
        private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();
        /// <summary>
        /// The unit's team before the first change. It is recorded only when absent, so stacked or
        /// restarted changes still restore the original team.
        /// </summary>
        private static Dictionary<Unit, UNIT_TEAM> mOldTeam = new Dictionary<Unit, UNIT_TEAM>();

        public TeamChangeEffectBuffElement(Buff parent, NetProto.Buff_Enum buffType, int teamChange, bool biZhong)
             : base(parent, buffType, teamChange)
        {
            mTeamChange = teamChange;
            mBiZhong = biZhong;
            if (mTeamChange != 1 && mTeamChange != 2)
            {
                Debug.LogError("TeamChangeEffectBuffElement mTeamChange = " + mTeamChange);
            }
        }

        public override void SetLevel(int level)
        {
            this.mLevel = level;
        }

        /// <summary>
        /// 克隆实例
        /// </summary>
        /// <returns>Buff实例</returns>
        public override BuffElement Clone()
        {
            return new TeamChangeEffectBuffElement(null, mBuffType, mTeamChange, mBiZhong);
        }

        /// <summary>
        /// 进入该Buff实例发挥作用时调用
        /// </summary>
        /// <returns>没有作用时返回 false</returns>
        public override bool Enter()
        {
            this.mCurState = BuffElementState.RUNING;

            if (!mOldTeam.ContainsKey(mParent.mUnit))
            {
                mOldTeam.Add(mParent.mUnit, mParent.mUnit.mTeam);
            }

            if (mTeamChange == 1)
            {
                Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mParent.mUnit);
                // Uses the source unit's team at the moment of Enter, so a ReStart can move the
                // unit again if the source has changed team.
                Singleton<TeamManager>.GetSingleton().AddToTeam(mParent.mSrcUnit.mTeam, mParent.mUnit);
            }
            else if (mTeamChange == 2)
            {
                Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mParent.mUnit);
                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MONSTER_TEAM_2, mParent.mUnit);
            }

            // Team changes cannot fail here, so Enter always registers the parent and returns
            // true.
            this.mIsSucess = true;

            List<Buff> list;
            if (mCounts.TryGetValue(mParent.mUnit, out list))
            {
                if (!list.Contains(mParent))
                    list.Add(mParent);
            }
            else
            {
                mCounts.Add(mParent.mUnit, new List<Buff>());
                mCounts[mParent.mUnit].Add(mParent);
            }

            return this.mIsSucess;
        }

        /// <summary>
        /// 退出该Buff实例发挥作用前调用
        /// </summary>
        public override void Exit()
        {
            if (this.mCurState == BuffElementState.EXIT ||
                this.mCurState == BuffElementState.DESTROY)
                return;
            this.mCurState = BuffElementState.EXIT;

            if (this.mIsSucess)
            {
                mCounts[mParent.mUnit].Remove(mParent);
                // The original team is restored only when the last team-changing buff on the unit
                // exits. Earlier exits leave the unit on its changed team.
                if (mCounts[mParent.mUnit].Count == 0)
                {
                    UNIT_TEAM mOldValue = UNIT_TEAM.NONE;
                    // If no original team was recorded, the unit is left where it is, but the
                    // count entry is still removed.
                    if (mOldTeam.TryGetValue(mParent.mUnit, out mOldValue))
                    {
                        Singleton<TeamManager>.GetSingleton().RemoveFromTeam(mParent.mUnit);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(mOldValue, mParent.mUnit);
                        mOldTeam.Remove(mParent.mUnit);
                    }

                    this.mIsSucess = false;
                    mCounts.Remove(mParent.mUnit);
                }
            }
        }

        /// <summary>
        /// 再次作用于单位 返回 false 则该Buff实例造成 被取消的结果
        /// </summary>
        /// <param name="level"></param>
        /// <returns>再次作用于单位成功 返回 true</returns>
        public override bool ReStart(int level)
        {
            // Re-enters without exiting first. The team move repeats, but mOldTeam keeps the first
            // recorded team.
            this.SetLevel(level);
            this.Enter();
            return true;
        }
    }

        /// <summary>
        /// 元素类别：战栗效果
        /// </summary>
        class FearBuffElement : BuffElement
        {
            /// <summary>
            /// Per-unit list of buffs whose element of this class succeeded, shared by every
            /// instance, so the end command goes out only after the last one exits.
            /// </summary>
            private static Dictionary<Unit, List<Buff>> mCounts = new Dictionary<Unit, List<Buff>>();

            private int mFear;
            public FearBuffElement(Buff parent, NetProto.Buff_Enum buffType, int fear)
                : base(parent, buffType, fear)
            {
                mFear = fear;
            }

            public override void SetLevel(int level)
            {
                this.mLevel = level;
            }

            /// <summary>
            /// 克隆实例
            /// </summary>
            /// <returns>Buff实例</returns>
            public override BuffElement Clone()
            {
                return new FearBuffElement(null, mBuffType, mFear);
            }

            /// <summary>
            /// 进入该Buff实例发挥作用时调用
            /// </summary>
            /// <returns>没有作用时返回 false</returns>
            public override bool Enter()
            {
                this.mCurState = BuffElementState.RUNING;

                bool bSucess = false;
                // Blocked when mFear is not strictly greater than the unit's IsMianYiFear.
                if (mFear <= mParent.mUnit.IsMianYiFear)
                {
                    bSucess = false;
                }
                else
                {
                    bSucess = true;
                    // Unlike the BingDong element, Enter does not check the FSM state afterwards;
                    // Update re-sends the command each frame instead.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FEAE_CMD);
                    Singleton<EventManager>.GetSingleton().SendEvent(evt, mParent.mUnit.eventReceiver);
                }

                // As in the BingDong element, a success from an earlier Enter keeps mIsSucess true
                // through later failed attempts.
                if (!this.mIsSucess)
                {
                    this.mIsSucess = bSucess;
                }

                if (!this.mIsSucess)
                {
                    this.mCurState = BuffElementState.EXIT;
                }

                if (bSucess)
                {
                    List<Buff> list;
                    if (mCounts.TryGetValue(mParent.mUnit, out list))
                    {
                        if (!list.Contains(mParent))
                            list.Add(mParent);
                    }
                    else
                    {
                        mCounts.Add(mParent.mUnit, new List<Buff>());
                        mCounts[mParent.mUnit].Add(mParent);
                    }
                }
                

                return bSucess;
            }

            /// <summary>
            /// Runs only after some Enter has succeeded. Whenever a monster or WuJiang is not in
            /// its ZhanLi state, the command is sent again, which pushes the unit back every frame
            /// it slips out. Other unit types are ignored.
            /// </summary>
            public override void Update(float deltaTime)
            {
                if (!mIsSucess)
                    return;

                #region//战栗状态的固定判断点
                UnitType mUnitType = mParent.mUnit.GetType();
                if (mUnitType == UnitType.UT_Monster)
                {
                    Monster monster = mParent.mUnit as Monster;
                    if (monster.GetFSM().CurrentState().StateType() != NetProto.Unit_StateType.Monster_ZhanLi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FEAE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mParent.mUnit.eventReceiver);
                    }
                }
                else if (mUnitType == UnitType.UT_WuJiang)
                {
                    WuJiang wuJiang = mParent.mUnit as WuJiang;
                    if (wuJiang.GetFSM().CurrentState().StateType() != NetProto.Unit_StateType.WuJiang_ZhanLi)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FEAE_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mParent.mUnit.eventReceiver);
                    }
                }
                #endregion
            }

            /// <summary>
            /// 退出该Buff实例发挥作用前调用
            /// </summary>
            public override void Exit()
            {
                if (this.mCurState == BuffElementState.EXIT ||
                    this.mCurState == BuffElementState.DESTROY)
                    return;
                this.mCurState = BuffElementState.EXIT;

                if (this.mIsSucess)
                {
                    mCounts[mParent.mUnit].Remove(mParent);
                    if (mCounts[mParent.mUnit].Count == 0)
                    {
                        // This end command is sent immediately, where the BingDong element posts
                        // its own.
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FEAE_END_CMD);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, mParent.mUnit.eventReceiver);
                        this.mIsSucess = false;
                        mCounts.Remove(mParent.mUnit);
                    }
                }
            }

            /// <summary>
            /// 再次作用于单位 返回 false 则该Buff实例造成 被取消的结果
            /// </summary>
            /// <param name="level"></param>
            /// <returns>再次作用于单位成功 返回 true</returns>
            public override bool ReStart(int level)
            {
                this.SetLevel(level);
                // Re-enters with the new level. Enter's result is discarded, so ReStart always
                // returns true.
                this.Enter();
                return true;
            }
        }

        class SkillCDModifyBuffElement : BuffElement
        {
            public EUNIT_SKILL_INDEX mSkillIndex;
            public float mSkillCDModify;
            /// <summary>
            /// 1, 2 and 3 select the MINJIANG, SKILLA and SKILLB slots. Any other value leaves
            /// mSkillIndex at the enum's default.
            /// </summary>
            public int mSkilltype;

            private float mIntervalTime;        //控制间隔时间
            /// <summary>
            /// Starts at 0 as a C# field default; Update adds each frame's delta to it.
            /// </summary>
            private float mCurrentTime;         //当前剩余时间

            public SkillCDModifyBuffElement(Buff parent, NetProto.Buff_Enum buffType, float skillCDModify, int skilltype, float intervalTime)
                 : base(parent, buffType, skillCDModify)
            {
                mSkillCDModify = skillCDModify;
                mSkilltype = skilltype;
                mIntervalTime = intervalTime;
                switch (mSkilltype)
                {
                    case 1:
                        mSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
                        break;
                    case 2:
                        mSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA;
                        break;
                    case 3:
                        mSkillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB;
                        break;
                }
            }

            /// <summary>
            /// 克隆实例
            /// </summary>
            /// <returns>Buff实例</returns>
            public override BuffElement Clone()
            {
                return new SkillCDModifyBuffElement(null, mBuffType, mSkillCDModify, mSkilltype, mIntervalTime);
            }

            /// <summary>
            /// 进入该Buff实例发挥作用时调用
            /// </summary>
            /// <returns>没有作用时返回 false</returns>
            public override bool Enter()
            {
                this.mCurState = BuffElementState.RUNING;

                // With no interval, the change is applied once on Enter and scaled by the current
                // stack. Example: -0.5 at 2 stacks passes -1.0 to ModifySkillCD. With an interval,
                // Enter applies nothing.
                if (mIntervalTime == 0 && mParent.mUnit != null)
                {
                    ISkillCD skill = mParent.mUnit.GetSkill(mSkillIndex);
                    if (skill != null)
                        skill.ModifySkillCD(mSkillCDModify * mParent.mCurrentStack);
                }

                return true;
            }

            /// <summary>
            /// 每一逻辑帧做什么
            /// </summary>
            /// <param name="deltaTime"></param>
            public override void Update(float deltaTime)
            {
                if (mIntervalTime > 0)
                {
                    switch (mCurState)
                    {
                        case BuffElementState.RUNING:
                            // The check comes before the frame's time is added, so the change
                            // lands one frame after the total passes the interval. Example:
                            // interval 1.0 with 0.4-second frames gives totals 0.4, 0.8 and 1.2;
                            // the fourth frame applies the change and leaves 0.2, which grows to
                            // 0.6. At most one application happens per frame.
                            if (mCurrentTime > mIntervalTime)
                            {
                                mCurrentTime -= mIntervalTime;

                                if (mParent.mUnit != null)
                                {
                                    ISkillCD skill = mParent.mUnit.GetSkill(mSkillIndex);
                                    if (skill != null)
                                        skill.ModifySkillCD(mSkillCDModify * mParent.mCurrentStack);
                                }
                            }
                            mCurrentTime += deltaTime;
                            break;
                    }
                }
            }

            /// <summary>
            /// 退出该Buff实例发挥作用前调用
            /// </summary>
            public override void Exit()
            {
                if (this.mCurState == BuffElementState.EXIT ||
                    this.mCurState == BuffElementState.DESTROY)
                    return;
                this.mCurState = BuffElementState.EXIT;

                if (mIntervalTime > 0)
                {
                    // On exit, one pending tick is applied if the accumulated time already exceeds
                    // the interval; time short of a full interval is dropped.
                    if (mCurrentTime > mIntervalTime)
                    {
                        mCurrentTime -= mIntervalTime;

                        if (mParent.mUnit != null)
                        {
                            ISkillCD skill = mParent.mUnit.GetSkill(mSkillIndex);
                            if (skill != null)
                                skill.ModifySkillCD(mSkillCDModify * mParent.mCurrentStack);
                        }
                    }
                }
            }
        }
    }
