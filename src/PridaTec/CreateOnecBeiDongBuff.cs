/*
 * Stores a buff id, level, include-inactive flag and skill id as public fields that the
 * constructor fills.
 */
using UnityEngine;

namespace PridaTec 
{
    public class CreateOnecBeiDongBuff
    {
        public uint mBuffId;
        public int mLevel;
        public bool mIncludeInactive;
        public uint mSkillId;

        /// <summary>
        /// Copies each argument into its field unchanged, without validation.
        /// </summary>
        public CreateOnecBeiDongBuff(uint buffId, int level, bool includeInactive, uint skillID)
        {
            mBuffId = buffId;
            mLevel = level;
            mIncludeInactive = includeInactive;
            mSkillId = skillID;
        }
    }
}
