/*
 * Speeds up the cooldown of one skill slot. The constructor maps the config skill type to a slot:
 * 1 to MINJIANG, 2 to SKILLA and 3 to SKILLB. Enter writes base value × parent stacks into that
 * slot's CD speed field of a zeroed FightAttr and registers it keyed by this element, and Exit
 * removes it.
 */
using NetProto;

namespace PridaTec
{
    internal class SkillCDSpeedModifyBuffElement : BuffElement
    {
        private EUNIT_SKILL_INDEX mSkillIndex;
        private int mSkilltype;
        public SkillCDSpeedModifyBuffElement(Buff parent, Buff_Enum buffType, int skilltype, float val)
            : base(parent, buffType, 0)
        {
            mBaseValue = val;
            mSkilltype = skilltype;
            // Any other skill type leaves mSkillIndex at the enum's zero value. Enter then fills a
            // field only if that value is one of its three cases.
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

        public override BuffElement Clone()
        {
            // Clone passes the raw skill type, so the copy redoes the mapping in its constructor.
            return new SkillCDSpeedModifyBuffElement(null, mBuffType, mSkilltype, mBaseValue);
        }

        public override object getDescribeValue(int level, int index = 0, WuJiangInfo wuJiangInfo = null)
        {
            return 0;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            FightAttr fightAttr = new FightAttr();
            fightAttr.Zero();
            switch (mSkillIndex)
            {
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                    // Example: base 0.2 with 3 stacks writes 0.6 into the SKILLA CD speed field.
                    fightAttr.mSkillACDSpeed = mBaseValue * mParent.mCurrentStack;
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                    fightAttr.mSkillBCDSpeed = mBaseValue * mParent.mCurrentStack;
                    break;
                case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                    fightAttr.mSkillMINJIANGCDSpeed = mBaseValue * mParent.mCurrentStack;
                    break;
            }
            // The bundle is registered even when no case matched, and then it is all zero.
            mParent.mUnit.Attribute.AddBuffElement_FightAttri(this, fightAttr);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.RemoveBuffElement_FightAttri(this);
        }
    }
}
