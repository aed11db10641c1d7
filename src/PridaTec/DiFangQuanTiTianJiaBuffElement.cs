/*
 * Adds the buff mBuffId to each unit that UnitManager.GetAroundEnemies returns for the owner. This
 * happens once on Enter when mIntervalTime is 0, and otherwise once per interval from Update. Each
 * added buff carries the parent's skill id, this element's level and the source unit. Nothing is
 * applied while the owner is a backup unit unless the parent buff forces the effect.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //地方全体添加指定buff
    class DiFangQuanTiTianJiaBuffElement : BuffElement
    {
        public uint mBuffId;
        float mIntervalTime;
        float mCurrentTime;

        public DiFangQuanTiTianJiaBuffElement(Buff parent, Buff_Enum buffType, uint buffId, float intervalTime)
            : base(parent, buffType, 0)
        {
            mBuffId = buffId;
            mIntervalTime = intervalTime;
        }

        public override BuffElement Clone()
        {
            DiFangQuanTiTianJiaBuffElement temp = new DiFangQuanTiTianJiaBuffElement(null, mBuffType, mBuffId, mIntervalTime);
            return temp;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return true;
            }

            // A zero interval means one application here only. Update and Exit act only for a
            // positive interval.
            if (mIntervalTime == 0)
            {
                List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundEnemies(mParent.mUnit, 0, true);//自己所属的敌军
                for (int i = 0; i < target.Count; i++)
                {
                    target[i].AddBuff(mBuffId, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent);
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return;
            }
            switch (mCurState)
            {
                case BuffElementState.RUNING:
                    if (mIntervalTime > 0)
                    {
                        // The check runs before deltaTime is added, so at most one application
                        // happens per Update. The time left over after subtracting the interval
                        // carries into the next period.
                        if (mCurrentTime > mIntervalTime)
                        {
                            mCurrentTime -= mIntervalTime;

                            List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundEnemies(mParent.mUnit, 0, true);//自己所属的敌军
                            for (int i = 0; i < target.Count; i++)
                            {
                                target[i].AddBuff(mBuffId, mParent.mSkillID, mLevel, mParent.mSrcUnit, mParent);
                            }
                        }

                        mCurrentTime += deltaTime;
                    }
                    break;
            }
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;

            if (mParent.mForceEffectInBaukup == 0 && mParent.mUnit.mIsBackUp)
            {
                return;
            }

            // A pending period that already exceeded the interval is applied once more here. This
            // call passes null as the parent buff argument instead of mParent.
            if (mIntervalTime > 0)
            {
                if (mCurrentTime > mIntervalTime)
                {
                    List<Unit> target = Singleton<UnitManager>.GetSingleton().GetAroundEnemies(mParent.mUnit, 0, true);//自己所属的敌军
                    for (int i = 0; i < target.Count; i++)
                    {
                        target[i].AddBuff(mBuffId, mParent.mSkillID, mLevel, mParent.mSrcUnit, null);
                    }
                }
            }
        }
    }
}
