/*
 * Grants the owning unit a set of passive skills while the element runs. Enter creates one passive
 * per id in mAddBeiDongIds under the parent buff's skill index and keeps each returned instance.
 * Exit removes those same instances, and its state guard makes a second Exit do nothing.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //添加被动技能效果 1科技或以太  2精密重组
    class AddBeiDongBuffElement : BuffElement
    {
        public List<uint> mAddBeiDongIds;
        /// <summary>
        /// Filled only by Enter. ReStart just changes the level, so it never creates the passives a
        /// second time.
        /// </summary>
        List<SkillBeiDong> mSkillBeiDongs = new List<SkillBeiDong>();
        public AddBeiDongBuffElement(Buff parent, Buff_Enum buffType, List<uint> addBeiDongIds)
            : base(parent, buffType, 0)
        {
            mAddBeiDongIds = addBeiDongIds;
        }

        public override BuffElement Clone()
        {
            AddBeiDongBuffElement temp = new AddBeiDongBuffElement(null, mBuffType, mAddBeiDongIds);
            return temp;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            foreach (var item in mAddBeiDongIds)
            {
                mSkillBeiDongs.Add(mParent.mUnit.CreateBeiDong(item, mParent.mSkillIndex));
            }
            return true;
        }

        public override bool ReStart(int level)
        {
            SetLevel(level);
            return true;
        }

        public override void Exit()
        {
            if (mCurState >= BuffElementState.EXIT)
            {
                return;
            }
            mCurState = BuffElementState.EXIT;
            foreach (var item in mSkillBeiDongs)
            {
                mParent.mUnit.RemoveBeiDong(item);
            }
        }
    }
}
