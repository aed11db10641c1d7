/*
 * Hit-test data for the skill timeline rows (skill, phase, element and event), plus the comparer
 * that sorts events by time. Each draw-data object keeps a base position, which is the row's left
 * edge and vertical center, and a size. It reports its region type when a point falls inside that
 * rectangle and SDDT_Empty otherwise. The mParent fields chain event to element to phase to skill
 * to levels.
 */
namespace PridaTec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class FxSkillDrawData : FxDrawDataBase
    {
        public Vector2 mBasePos;
        public FxSkillLevelsDrawData mParent;
        public float mTime;
        public float mWidth = 70f;
        public float mHeight = 18f;

        /// <summary>
        /// The rectangle runs from the base x to x plus width and spans height/2 above and below
        /// the base y. Example: base (100,40) with 70x18 covers (100,31) to (170,49).
        /// </summary>
        public override SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            Vector2 topLeft = new Vector2(this.mBasePos.x, this.mBasePos.y - (this.mHeight / 2f));
            Vector2 bottomRight = new Vector2(this.mBasePos.x + this.mWidth, this.mBasePos.y + (this.mHeight / 2f));
            return (!CommonUtils.IsPointInRect(pt, topLeft, bottomRight) ? SkillDrawDataType.SDDT_Empty : SkillDrawDataType.SDDT_Skill);
        }
    }

    public class FxSkillPhaseDrawData : FxDrawDataBase
    {
        public Vector2 mBasePos;
        public FxSkillDrawData mParent;
        public float mWidth;
        public float mHeight = 18f;
        public bool mIsFold = true;
        public float mStartTime;
        public float mEndTime;

        /// <summary>
        /// The fold toggle sits just left of the phase row. After 2 units of padding it covers x-12
        /// to x+2 and y-7 to y+7, and it is tested apart from the row rectangle.
        /// </summary>
        public SkillDrawDataType GetSelectFoldRegionType(Vector2 pt)
        {
            Vector2 offset = new Vector2(2f, 2f);
            Vector2 topLeft = new Vector2(this.mBasePos.x - 10f, this.mBasePos.y - 5f) - offset;
            Vector2 bottomRight = new Vector2(this.mBasePos.x, this.mBasePos.y + 5f) + offset;
            return (!CommonUtils.IsPointInRect(pt, topLeft, bottomRight) ? SkillDrawDataType.SDDT_Empty : SkillDrawDataType.SDDT_SkillPhaseFold);
        }

        public override SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            Vector2 topLeft = new Vector2(this.mBasePos.x, this.mBasePos.y - (this.mHeight / 2f));
            Vector2 bottomRight = new Vector2(this.mBasePos.x + this.mWidth, this.mBasePos.y + (this.mHeight / 2f));
            return (!CommonUtils.IsPointInRect(pt, topLeft, bottomRight) ? SkillDrawDataType.SDDT_Empty : SkillDrawDataType.SDDT_SkillPhase);
        }
    }

    public class FxSkillElemDrawData : FxDrawDataBase
    {
        public float mHeight = 15f;
        public Vector2 mBasePos;
        public float mWidth;
        public Color mColor;
        public FxSkillPhaseDrawData mParent;

        public override SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            Vector2 topLeft = new Vector2(this.mBasePos.x, this.mBasePos.y - (this.mHeight / 2f));
            Vector2 bottomRight = new Vector2(this.mBasePos.x + this.mWidth, this.mBasePos.y + (this.mHeight / 2f));
            return (!CommonUtils.IsPointInRect(pt, topLeft, bottomRight) ? SkillDrawDataType.SDDT_Empty : SkillDrawDataType.SDDT_SkillElem);
        }
    }

    public class FxSkillEventDrawData : FxDrawDataBase
    {
        public float mWidth = 5f;
        public float mHeight = 15f;
        public Vector2 mBasePos;
        public bool mbShowTime;
        public FxSkillElemDrawData mParent;

        /// <summary>
        /// Event markers are only 5 wide, so the box is padded by 2 on every side. From base (x,y)
        /// it covers (x-2, y-9.5) to (x+7, y+9.5).
        /// </summary>
        public override SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            Vector2 offset = new Vector2(2f, 2f);
            Vector2 topLeft = new Vector2(this.mBasePos.x, this.mBasePos.y - (this.mHeight / 2f)) - offset;
            Vector2 bottomRight = new Vector2(this.mBasePos.x + this.mWidth, this.mBasePos.y + (this.mHeight / 2f)) + offset;
            return (!CommonUtils.IsPointInRect(pt, topLeft, bottomRight) ? SkillDrawDataType.SDDT_Empty : SkillDrawDataType.SDDT_SkillEvent);
        }
    }

    public class FxSkillEventCompare : IComparer<FxSkillEvent>
    {
        /// <summary>
        /// Returns only the sign of the triggerTime difference, and equal times give 0. List.Sort
        /// is not stable, so events with equal trigger times may swap places.
        /// </summary>
        public int Compare(FxSkillEvent x, FxSkillEvent y)
        {
            float diff = x.triggerTime - y.triggerTime;
            if (diff > 0f)
            {
                return 1;
            }
            if (diff < 0f)
            {
                return -1;
            }
            return 0;
        }
    }
}
