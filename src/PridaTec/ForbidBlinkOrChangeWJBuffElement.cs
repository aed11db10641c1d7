/*
 * Sets the holder unit's blink and WuJiang-switch permissions to the configured flags on Enter.
 * Exit sets both back to true. Both steps are skipped for a backup holder unless the parent forces
 * effects in backup.
 */
using NetProto;

namespace PridaTec
{
    internal class ForbidBlinkOrChangeWJBuffElement : BuffElement
    {
        bool mCanBlink = true;
        bool mCanChangeWJ = true;

        public ForbidBlinkOrChangeWJBuffElement(Buff parent, Buff_Enum buffType, bool canBlink, bool canChangeWJ)
            : base(parent, buffType, 0)
        {
            mCanBlink = canBlink;
            mCanChangeWJ = canChangeWJ;
        }

        public override BuffElement Clone()
        {
            return new ForbidBlinkOrChangeWJBuffElement(null, mBuffType, mCanBlink, mCanChangeWJ);
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return true;

            // These are plain assignments with no count of active buffs. Whichever buff enters
            // last sets the flags, and any Exit that gets past the backup check sets both back to
            // true.
            mParent.mUnit.mCanBlink = mCanBlink;
            mParent.mUnit.mCanChangeWJ = mCanChangeWJ;

            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT_MAX)
                return;

            mCurState = BuffElementState.EXIT;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
                return;

            // Both flags go back to true whatever values Enter wrote.
            mParent.mUnit.mCanBlink = true;
            mParent.mUnit.mCanChangeWJ = true;
        }
    }
}
