/*
 * Raises the owner's CritDamage while the element runs. Enter adds the increase to the unit's
 * fight attributes and keeps the amount in mAddCritDamage, and Exit subtracts that same amount
 * once.
 */
using System;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    class EquipJuLiBuffElement : BuffElement
    {
        /// <summary>
        /// 攻击暴击时，增加暴击掉血量
        /// </summary>
        private float mJuLiValue;
        /// <summary>
        /// Holds the exact amount that was added, so Exit removes what Enter added even if
        /// CritDamage changes in between.
        /// </summary>
        private float mAddCritDamage;
        public EquipJuLiBuffElement(Buff parent, Buff_Enum buffType, float juLi) : base(parent, buffType, 0)
        {
            mJuLiValue = juLi;
            // Values above 1 only log an error and are kept.
            if(mJuLiValue > 1.0f)
            {
                Debug.LogError("Why EquipJuLiBuffElement Ratio higher than 1!");
            }
        }
        public override BuffElement Clone()
        {
            return new EquipJuLiBuffElement(null, mBuffType, mJuLiValue);
        }

        public override void SetLevel(int level)
        {
            mLevel = 0;
        }

        public override void SetParams(params string[] paramValues)
        {
            // Ten-thousandths: 2000 becomes 0.2. Convert.ToSingle also accepts fractional text,
            // unlike the UInt32 parse used by the other elements.
            mJuLiValue = Convert.ToSingle(paramValues[0]) / 10000.0f;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            // Multiplies the current CritDamage in place and truncates to int: 150 with 0.2
            // becomes 180. Exit takes the added 30 off again.
            mAddCritDamage = (int)(mParent.mUnit.Attribute.mFightAttr.CritDamage * (1 + mJuLiValue)) - mParent.mUnit.Attribute.mFightAttr.CritDamage;
            mParent.mUnit.Attribute.mFightAttr.CritDamage += mAddCritDamage;
            return true;
        }

        public override void Exit()
        {
            // Comparing with >= treats EXIT and every later state as already done, so the bonus is
            // removed at most once.
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }

            mCurState = BuffElementState.EXIT;
            mParent.mUnit.Attribute.mFightAttr.CritDamage -= mAddCritDamage;
        }
    }
}
