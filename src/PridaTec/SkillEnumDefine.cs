namespace PridaTec
{
    /// <summary>
    /// Separators of the list fields in the buff table rows.
    /// </summary>
    public static class Splitters
    {
        public const char Underscore = '_';
        public const char Vertical = '|';
    }

    /// <summary>
    /// Event parameter names, the same strings the receivers read with GetParam.
    /// </summary>
    public static class EEventParamName
    {
        public const string Destination = "Destination";
        public const string StopDist = "StopDist";
        public const string Target = "Target";
        public const string UnitID = "UnitID";
    }

    /// <summary>
    /// AI parameter keys, as set with SetParam.
    /// </summary>
    public static class EAiParamKey
    {
        public const string AutoCastSpell = "AutoCastSpell";
        public const string EnableMingJiang = "EnableMingJiang";
    }

    /// <summary>
    /// Monster AI skill slots: indexes into Monster.mSkillCDs, which is filled by EUNIT_SKILL_INDEX.
    /// </summary>
    public enum ETriggerPara
    {
        ETP_SkillC = (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL,     // 普通攻击
        ETP_SkillA = (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA,
        ETP_SkillB = (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB,
        ETP_SkillE = (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG,   // 远程直线攻击, may be empty
    }

    public static class SKILL_INDEX
    {
        public const EUNIT_SKILL_INDEX SKILL_INDEX_BASE = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
    }

    /// <summary>
    /// The level argument of FxSkillManager.PlaySkill for hit effects.
    /// </summary>
    public enum HIT_EFFECT_POSITION
    {
        HIT_POSITION_NODE = 1,
    }

    /// <summary>
    /// Values of the skill table's uCollisionTargetFilter (0, the default, keeps every hit).
    /// </summary>
    public enum CollisionTarget_Filter
    {
        ALL = 0,
        RANDOM_ACTIVE = 1,
        LOWEST_HP_PER_ACTIVE = 2,
    }

    /// <summary>
    /// Values of the skill table's uCollisionBuff1TargetFilter and uCollisionBuff2TargetFilter.
    /// </summary>
    public enum CollisionBuff_Filter
    {
        ALL = 0,
        RANDOM_ACTIVE = 1,
        LOWEST_HP_PER_ACTIVE = 2,
        REVERSE_TEAM = 3,
        SAME_TEAM = 4,
    }

    /// <summary>
    /// Which property of the target buff a BuffAttModify row changes; 0 in the table is none.
    /// </summary>
    public enum E_BUFFATTMODIFY_PARAMTYPE
    {
        E_BUFFATTMODIFY_DURATION = 1,
        E_BUFFATTMODIFY_STACKLIMIT = 2,
        E_BUFFATTMODIFY_VALUE = 3,
    }

    public enum E_BUFFATTMODIFY_VALUETYPE
    {
        E_BUFFATTMODIFY_ADD = 1,            // 加数值
        E_BUFFATTMODIFY_MULTIPLE_R = 2,     // 按比例
    }

    public enum E_BUFFATTMODIFY_PARAM_MIN
    {
        E_BUFFATTMODIFY_INVALIDVALUE = 1,   // 层数低于此值则移除
    }

    /// <summary>
    /// Parameter codes of the passive skill table (SkillBeiDongPropertyCfg).
    /// </summary>
    public static class UnitEnum
    {
        // mTargetTeamType: whether the owner must be on the field, in backup, or either.
        public enum BUFF_TARGET_TYPE
        {
            TYPE_ACTIVE = 0,
            TYPE_PASSIVE = 1,
            TYPE_ALL = 2,
        }

        // mBeginPlaySkillFilterType: whose skill start triggers.
        public enum BEGIN_PLAY_SKILL_BEIDONG_FILTER
        {
            SELF = 0,
            MYTEAM = 1,
            ENEMY = 2,
        }

        // mDeathTeamType of the "team_range" pairs, which start at 1.
        public enum SKILL_DEATH_TARGET_TEAM_TYPE
        {
            SKILLDEATHTARGET_TEAMMATE_SOLDIER = 1,
            SKILLDEATHTARGET_TEAMMATE_SUMMON = 2,
            SKILLDEATHTARGET_ENEMY_SOLDIER = 3,
            SKILLDEATHTARGET_ENEMY_SUMMON = 4,
            SKILLDEATHTARGET_ENEMY_MONSTER = 5,
            SKILLDEATHTARGET_SELF = 6,
        }

        // mIndex of a timed trigger entry.
        public enum SKILL_BEIDONG_TRIGGER_FROM_TIME
        {
            SKILLBEIDONGTFT_COUNT = 0,
            SKILLBEIDONGTFT_HP = 1,
        }

        // mTargetTeam of a timed trigger entry; -1 is none.
        public enum SKILL_BEIDONG_TRIGGER_FROM_TIME_TARGET
        {
            SKILLBEIDONGTFTT_TEAMMATE = 0,
            SKILLBEIDONGTFTT_ENEMY = 1,
            SKILLBEIDONGTFTT_ALL = 2,
            SKILLBEIDONGTFTT_MONSTER = 3,
        }
    }
}
