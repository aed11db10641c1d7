/*
 * Declares the protobuf-net enum contracts used by the NetProto messages: monster and skill-action
 * states, attribute kinds, result codes and two sets of message numbers. The file has only
 * enumerations, with no methods, shared state or required call order. Each member states its
 * number twice, once as the C# initializer and once as the ProtoEnum Value, and protobuf carries
 * enums on the wire as that integer rather than as the name. Keeping both numbers equal and never
 * reusing a number is what lets peers built from the same contract agree on every value.
 */
using ProtoBuf;
namespace NetProto
{
    /// <summary>
    /// Has 14 members numbered 0 through 13 with no gaps. E_MS_Come holds 0, so an unassigned field
    /// or default(E_MONSTER_STATE) reads as E_MS_Come, not as a separate empty state.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_MONSTER_STATE")]
    public enum E_MONSTER_STATE
    {
        
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Come", Value = 0)]
        E_MS_Come = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Idle", Value = 1)]
        E_MS_Idle = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Chase", Value = 2)]
        E_MS_Chase = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Attack", Value = 3)]
        E_MS_Attack = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Dead", Value = 4)]
        E_MS_Dead = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_BeHit", Value = 5)]
        E_MS_BeHit = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_KnockDown", Value = 6)]
        E_MS_KnockDown = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Abnormal", Value = 7)]
        E_MS_Abnormal = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_WuDi", Value = 8)]
        E_MS_WuDi = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_BingDong", Value = 9)]
        E_MS_BingDong = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_NavigationToPos", Value = 10)]
        E_MS_NavigationToPos = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Fear", Value = 11)]
        E_MS_Fear = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Abnormal_Vertigo", Value = 12)]
        E_MS_Abnormal_Vertigo = 12,
        /// <summary>
        /// E_MS_Move holds the highest number, so a new state must take 14 or above; reusing a
        /// lower number would make a peer read the new state as the existing member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_MS_Move", Value = 13)]
        E_MS_Move = 13
    }
    /// <summary>
    /// Shares several names with E_MONSTER_STATE but not all of its numbers. E_SAT_Dead and
    /// E_MS_Dead are both 4, while E_SAT_Come is 8 and E_MS_Come is 0. A cast between the two types
    /// therefore maps Come to E_SAT_Born, so any conversion has to go by name, not by integer.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_SKILL_ACTION_TYPE")]
    public enum E_SKILL_ACTION_TYPE
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Born", Value = 0)]
        E_SAT_Born = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Idle", Value = 1)]
        E_SAT_Idle = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Run", Value = 2)]
        E_SAT_Run = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Down", Value = 3)]
        E_SAT_Down = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Dead", Value = 4)]
        E_SAT_Dead = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_BeHit", Value = 5)]
        E_SAT_BeHit = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Fly", Value = 6)]
        E_SAT_Fly = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Vertigo", Value = 7)]
        E_SAT_Vertigo = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Come", Value = 8)]
        E_SAT_Come = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_Victory", Value = 9)]
        E_SAT_Victory = 9,
        /// <summary>
        /// E_SAT_End holds the highest number, 10, so appended members take 11 or above.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAT_End", Value = 10)]
        E_SAT_End = 10
    }
    /// <summary>
    /// Numbered 0 through 12 with no gaps. The E_WHT_ prefix differs from the type name, and code
    /// must use it as written. Zero is E_WHT_NONE, so a field that was never set reads as that
    /// member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_WAVE_UP_COLOR")]
    public enum E_WAVE_UP_COLOR
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_NONE", Value = 0)]
        E_WHT_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_LanSe", Value = 1)]
        E_WHT_LanSe = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_ZiSe", Value = 2)]
        E_WHT_ZiSe = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_ShenZiSe", Value = 3)]
        E_WHT_ShenZiSe = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_JuHuangSe", Value = 4)]
        E_WHT_JuHuangSe = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_HuangSe", Value = 5)]
        E_WHT_HuangSe = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_HongSe", Value = 6)]
        E_WHT_HongSe = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_LvSe", Value = 7)]
        E_WHT_LvSe = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_HongSeSmall", Value = 8)]
        E_WHT_HongSeSmall = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_NORMALHIT_MAIN", Value = 9)]
        E_WHT_NORMALHIT_MAIN = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_NORMALHIT_ENEMY", Value = 10)]
        E_WHT_NORMALHIT_ENEMY = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_BAOJI", Value = 11)]
        E_WHT_BAOJI = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_WHT_NORMALHEAL", Value = 12)]
        E_WHT_NORMALHEAL = 12
    }
    /// <summary>
    /// Numbered 0 through 4, so an unset field reads as GET_All. The trailing comma after the last
    /// member is legal C# and changes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"GetActivityType")]
    public enum GetActivityType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"GET_All", Value = 0)]
        GET_All = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"GET_Expire", Value = 1)]
        GET_Expire = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"GET_UnderWay", Value = 2)]
        GET_UnderWay = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"GET_DetailAll", Value = 3)]
        GET_DetailAll = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"GET_DetailOne", Value = 4)]
        GET_DetailOne = 4,
    }
    /// <summary>
    /// Zero is E_YY_OP_ET_NONE and success is 4. A response whose field was never set therefore
    /// compares unequal to E_YY_OP_ET_SUCCESS, so a success check has to test for 4 and not for 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_YYAct_OnProto_ErrorType")]
    public enum E_YYAct_OnProto_ErrorType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_YY_OP_ET_NONE", Value = 0)]
        E_YY_OP_ET_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_YY_OP_ET_ID_ERROR", Value = 1)]
        E_YY_OP_ET_ID_ERROR = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_YY_OP_ET_NOT_FINISH", Value = 2)]
        E_YY_OP_ET_NOT_FINISH = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_YY_OP_ET_ALREADY_GET", Value = 3)]
        E_YY_OP_ET_ALREADY_GET = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_YY_OP_ET_SUCCESS", Value = 4)]
        E_YY_OP_ET_SUCCESS = 4,
    }
    /// <summary>
    /// Has a single member, at 0, so every default-valued field reads as E_JBP_ET_SUCCESS. Any
    /// non-zero number received still converts to this type in C#, but it matches no name here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_JuBaoPen_ErrorType")]
    public enum E_JuBaoPen_ErrorType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_JBP_ET_SUCCESS", Value = 0)]
        E_JBP_ET_SUCCESS = 0,
    }
    /// <summary>
    /// Here zero means success. This is the reverse of E_YYAct_OnProto_ErrorType and
    /// E_PersonalMail_ErrorType, so an unset GIFT_PACK_RET reads as GIFT_PACK_RET_OK. Numbers run 0
    /// through 4 with GIFT_PACK_RET_Count last.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"GIFT_PACK_RET")]
    public enum GIFT_PACK_RET
    {
        
        [global::ProtoBuf.ProtoEnum(Name = @"GIFT_PACK_RET_OK", Value = 0)]
        GIFT_PACK_RET_OK = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"GIFT_PACK_RET_OutOfDate", Value = 1)]
        GIFT_PACK_RET_OutOfDate = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"GIFT_PACK_RET_KeyUsed", Value = 2)]
        GIFT_PACK_RET_KeyUsed = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"GIFT_PACK_RET_AlreadyGet", Value = 3)]
        GIFT_PACK_RET_AlreadyGet = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"GIFT_PACK_RET_Count", Value = 4)]
        GIFT_PACK_RET_Count = 4
    }
    /// <summary>
    /// Zero is E_PM_ET_NONE and success is 1. An unset result is therefore neither success nor
    /// failure, and a caller that treats every non-success value as an error will also count the
    /// unset case as one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_PersonalMail_ErrorType")]
    public enum E_PersonalMail_ErrorType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_PM_ET_NONE", Value = 0)]
        E_PM_ET_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PM_ET_SUCCESS", Value = 1)]
        E_PM_ET_SUCCESS = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PM_ET_FAIL", Value = 2)]
        E_PM_ET_FAIL = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PM_ET_DIRTY_WORDS", Value = 3)]
        E_PM_ET_DIRTY_WORDS = 3
    }
    /// <summary>
    /// Has 66 members numbered 0 through 65 with no gaps. Because the numbers are contiguous,
    /// (int)E_FA_SKILL_MINJIANG_CD_SPEED + 1 equals the member count, and each member's integer can
    /// serve as an index into a 66-slot array. Inserting a member mid-list would shift neither the
    /// count nor the indices, since numbers are explicit, but it must still take an unused number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_FIGHT_ATTR")]
    public enum E_FIGHT_ATTR
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_NONE", Value = 0)]
        E_FA_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_ATK_POWER", Value = 1)]
        E_FA_ATK_POWER = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_POWER", Value = 2)]
        E_FA_MAGIC_POWER = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DEFENSE", Value = 3)]
        E_FA_DEFENSE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_DEFENSE", Value = 4)]
        E_FA_MAGIC_DEFENSE = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HP", Value = 5)]
        E_FA_HP = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HP_RESTORE_RATIO", Value = 6)]
        E_FA_HP_RESTORE_RATIO = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CRIT_RATIO", Value = 7)]
        E_FA_CRIT_RATIO = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CRIT_DAMAGE", Value = 8)]
        E_FA_CRIT_DAMAGE = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CRIT_CURE", Value = 9)]
        E_FA_CRIT_CURE = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DODGE_RATIO", Value = 10)]
        E_FA_DODGE_RATIO = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DEFENSE_PENETRATE", Value = 11)]
        E_FA_DEFENSE_PENETRATE = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DEFENSE_PENETRATE_INC_RATIO", Value = 12)]
        E_FA_DEFENSE_PENETRATE_INC_RATIO = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_PENETRATE", Value = 13)]
        E_FA_MAGIC_PENETRATE = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_PENETRATE_INC_RATIO", Value = 14)]
        E_FA_MAGIC_PENETRATE_INC_RATIO = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HP_RESTORE_VALUE", Value = 15)]
        E_FA_HP_RESTORE_VALUE = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MOVE_SPEED", Value = 16)]
        E_FA_MOVE_SPEED = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MOVE_SPEED_INC_RATIO", Value = 17)]
        E_FA_MOVE_SPEED_INC_RATIO = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_ATTACK_INC_RATIO", Value = 18)]
        E_FA_ATTACK_INC_RATIO = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_INC_RATIO", Value = 19)]
        E_FA_MAGIC_INC_RATIO = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DEFENSE_INC_RATIO", Value = 20)]
        E_FA_DEFENSE_INC_RATIO = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_DEF_INC_RATIO", Value = 21)]
        E_FA_MAGIC_DEF_INC_RATIO = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HP_INC_RATIO", Value = 22)]
        E_FA_HP_INC_RATIO = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_ATTACK_INC", Value = 23)]
        E_FA_ATTACK_INC = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CD_DEC", Value = 24)]
        E_FA_CD_DEC = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DE_CRIT_RATIO", Value = 25)]
        E_FA_DE_CRIT_RATIO = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CRIT_DAMAGE_DEC_RATIO", Value = 26)]
        E_FA_CRIT_DAMAGE_DEC_RATIO = 26,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_PHY_DAMAGE_INC_RATIO", Value = 27)]
        E_FA_PHY_DAMAGE_INC_RATIO = 27,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_PHY_DAMAGE_DEC_RATIO", Value = 28)]
        E_FA_PHY_DAMAGE_DEC_RATIO = 28,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_DAMAGE_INC_RATIO", Value = 29)]
        E_FA_MAGIC_DAMAGE_INC_RATIO = 29,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MAGIC_DAMAGE_DEC_RATIO", Value = 30)]
        E_FA_MAGIC_DAMAGE_DEC_RATIO = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_INC_RATIO", Value = 31)]
        E_FA_CURE_INC_RATIO = 31,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BE_CURE_INC_RATIO", Value = 32)]
        E_FA_BE_CURE_INC_RATIO = 32,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_PARRY_RATIO", Value = 33)]
        E_FA_PARRY_RATIO = 33,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_PARRY_VALUE", Value = 34)]
        E_FA_PARRY_VALUE = 34,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HIT_RATIO", Value = 35)]
        E_FA_HIT_RATIO = 35,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_HP_ABSORB", Value = 36)]
        E_FA_HP_ABSORB = 36,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_RUN_SPEED", Value = 37)]
        E_FA_RUN_SPEED = 37,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_INC_VALUE", Value = 38)]
        E_FA_CURE_INC_VALUE = 38,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BE_CURE_INC_VALUE", Value = 39)]
        E_FA_BE_CURE_INC_VALUE = 39,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BEHIT_PHY_DAMAGE_MODIFY_RATIO", Value = 40)]
        E_FA_BEHIT_PHY_DAMAGE_MODIFY_RATIO = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BEHIT_MAGIC_DAMAGE_MODIFY_RATIO", Value = 41)]
        E_FA_BEHIT_MAGIC_DAMAGE_MODIFY_RATIO = 41,
        /// <summary>
        /// The DAMAGE_RATIO_BY_SKILL run at 42 to 48 and the CURE_RATIO_BY_SKILL run at 52 to 58
        /// list the same seven suffixes in the same order. Each cure member is therefore its damage
        /// counterpart plus 10; for example, E_FA_DAMAGE_RATIO_BY_SKILL_LIANXU is 43 and
        /// E_FA_CURE_RATIO_BY_SKILL_LIANXU is 53. Any code relying on that offset breaks if either
        /// run is renumbered.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_NORMAL", Value = 42)]
        E_FA_DAMAGE_RATIO_BY_SKILL_NORMAL = 42,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_LIANXU", Value = 43)]
        E_FA_DAMAGE_RATIO_BY_SKILL_LIANXU = 43,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_A", Value = 44)]
        E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_A = 44,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_B", Value = 45)]
        E_FA_DAMAGE_RATIO_BY_SKILL_SKILL_B = 45,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_MING_JIANG", Value = 46)]
        E_FA_DAMAGE_RATIO_BY_SKILL_MING_JIANG = 46,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_WU_SHUANG", Value = 47)]
        E_FA_DAMAGE_RATIO_BY_SKILL_WU_SHUANG = 47,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_RATIO_BY_SKILL_BEI_DONG", Value = 48)]
        E_FA_DAMAGE_RATIO_BY_SKILL_BEI_DONG = 48,
        /// <summary>
        /// E_FA_DAMAGE_INC through E_FA_REBOUND_DAMAGE fill 49 to 51, the gap between the two
        /// skill-ratio runs, so neither run can grow in place without moving these numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_DAMAGE_INC", Value = 49)]
        E_FA_DAMAGE_INC = 49,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BE_DAMAGE_DEC", Value = 50)]
        E_FA_BE_DAMAGE_DEC = 50,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_REBOUND_DAMAGE", Value = 51)]
        E_FA_REBOUND_DAMAGE = 51,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_NORMAL", Value = 52)]
        E_FA_CURE_RATIO_BY_SKILL_NORMAL = 52,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_LIANXU", Value = 53)]
        E_FA_CURE_RATIO_BY_SKILL_LIANXU = 53,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_SKILL_A", Value = 54)]
        E_FA_CURE_RATIO_BY_SKILL_SKILL_A = 54,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_SKILL_B", Value = 55)]
        E_FA_CURE_RATIO_BY_SKILL_SKILL_B = 55,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_MING_JIANG", Value = 56)]
        E_FA_CURE_RATIO_BY_SKILL_MING_JIANG = 56,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_WU_SHUANG", Value = 57)]
        E_FA_CURE_RATIO_BY_SKILL_WU_SHUANG = 57,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_CURE_RATIO_BY_SKILL_BEI_DONG", Value = 58)]
        E_FA_CURE_RATIO_BY_SKILL_BEI_DONG = 58,
        /// <summary>
        /// Numbers 59 and 60 form a pair differing only in UP and DOWN, as do 61 and 62 with FRONT
        /// and BACK. Each pair is adjacent, so the second member of a pair is the first plus 1.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MODIFY_CHANGE_WJ_UP_USE_ENERGY_VALUE", Value = 59)]
        E_FA_MODIFY_CHANGE_WJ_UP_USE_ENERGY_VALUE = 59,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_MODIFY_CHANGE_WJ_DOWN_USE_ENERGY_VALUE", Value = 60)]
        E_FA_MODIFY_CHANGE_WJ_DOWN_USE_ENERGY_VALUE = 60,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BE_DAMAGE_DEC_BY_FRONT", Value = 61)]
        E_FA_BE_DAMAGE_DEC_BY_FRONT = 61,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_BE_DAMAGE_DEC_BY_BACK", Value = 62)]
        E_FA_BE_DAMAGE_DEC_BY_BACK = 62,
        /// <summary>
        /// The three CD_SPEED members close the list at 63 to 65, so the next attribute takes 66.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_SKILL_A_CD_SPEED", Value = 63)]
        E_FA_SKILL_A_CD_SPEED = 63,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_SKILL_B_CD_SPEED", Value = 64)]
        E_FA_SKILL_B_CD_SPEED = 64,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FA_SKILL_MINJIANG_CD_SPEED", Value = 65)]
        E_FA_SKILL_MINJIANG_CD_SPEED = 65
    }
    /// <summary>
    /// Numbered 0 through 2 with E_MWAT_NONE at 0, so an update message whose type was never set
    /// reads as neither put-on nor take-off.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgMoWenAttrUpdateType")]
    public enum MsgMoWenAttrUpdateType
    {
        
        [global::ProtoBuf.ProtoEnum(Name = @"E_MWAT_NONE", Value = 0)]
        E_MWAT_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MWAT_PUT_ON", Value = 1)]
        E_MWAT_PUT_ON = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MWAT_TAKE_OFF", Value = 2)]
        E_MWAT_TAKE_OFF = 2
    }
    /// <summary>
    /// Numbered 0 through 2 with E_FMT_NONE at 0, so an unset field is distinct from both
    /// E_FMT_NORMAL and E_FMT_LIMITED.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_FU_MO_TYPE")]
    public enum E_FU_MO_TYPE
    {

        [global::ProtoBuf.ProtoEnum(Name = @"E_FMT_NONE", Value = 0)]
        E_FMT_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FMT_NORMAL", Value = 1)]
        E_FMT_NORMAL = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_FMT_LIMITED", Value = 2)]
        E_FMT_LIMITED = 2
    }
    /// <summary>
    /// Numbers step by 10, from 10 to 50, and no member holds 0. default(NET_MSG_BILL2R) is still
    /// 0, which matches no name here, so Enum.IsDefined returns false for it. The unnamed numbers
    /// between steps, such as 11 to 19, convert to this type in C# but are not defined members.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_BILL2R")]
    public enum NET_MSG_BILL2R
    {
        
        /// <summary>
        /// NET_CMsgBillPaySuccess_Ret starts the sequence at 10, not 0, so a zeroed value is never
        /// mistaken for it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgBillPaySuccess_Ret", Value = 10)]
        NET_CMsgBillPaySuccess_Ret = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgGetTuiPayInfo_Ret", Value = 20)]
        NET_CMsgGetTuiPayInfo_Ret = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgQQPayInfo_Ret", Value = 30)]
        NET_CMsgQQPayInfo_Ret = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_CMsgGooglePayInfo_Ret", Value = 40)]
        NET_CMsgGooglePayInfo_Ret = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_B2RInitRet", Value = 50)]
        NET_MSG_B2RInitRet = 50
    }
    /// <summary>
    /// Zero is LOGIN_UNSUCCESS, so a result that was never set reads as a failed login. Only 1,
    /// LOGIN_SUCCESS, means success. The trailing comma after LOGIN_BANNED is legal and has no
    /// effect.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EnterResultCode")]
    public enum EnterResultCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_UNSUCCESS", Value = 0)]
        LOGIN_UNSUCCESS = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_SUCCESS", Value = 1)]
        LOGIN_SUCCESS = 1,
        /// <summary>
        /// LOGIN_CHECKFAILED, LOGIN_NETERROR and LOGIN_BANNED, at 2 through 4, are distinct
        /// non-success outcomes. A test of result != LOGIN_SUCCESS groups them together with
        /// LOGIN_UNSUCCESS.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_CHECKFAILED", Value = 2)]
        LOGIN_CHECKFAILED = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_NETERROR", Value = 3)]
        LOGIN_NETERROR = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_BANNED", Value = 4)]
        LOGIN_BANNED = 4,
    }
    /// <summary>
    /// Numbers run 101 through 104 with no zero member, so default(NET_MSG_C2L) is 0 and matches no
    /// name. This range does not overlap the 10 to 50 used by NET_MSG_BILL2R, so a bare integer in
    /// either range fits only one of the two types.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"NET_MSG_C2L")]
    public enum NET_MSG_C2L
    {
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_LogCmd", Value = 101)]
        NET_MSG_LogCmd = 101,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_LogCmdText", Value = 102)]
        NET_MSG_LogCmdText = 102,
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_LogServerClose", Value = 103)]
        NET_MSG_LogServerClose = 103,
        /// <summary>
        /// NET_MSG_BAT_INSERT holds the highest number, 104, so a new member takes 105 or above.
        /// The trailing comma after it is legal and has no effect.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NET_MSG_BAT_INSERT", Value = 104)]
        NET_MSG_BAT_INSERT = 104,
    }
}
