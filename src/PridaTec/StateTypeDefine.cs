namespace PridaTec
{
    // The state machines register their states by index (PlayerStates, MonsterStates), so every
    // name below is only another spelling of an EPlayerState or EMonsterState id.

    /// <summary>
    /// State ids for players (EST_) and monsters (ESTATE_MONSTER_). Constants rather than an enum
    /// because callers compare them straight with StateType().
    /// </summary>
    public static class EStateType
    {
        public const int EST_Born = (int)EPlayerState.Born;
        public const int EST_Idle = (int)EPlayerState.Idle;
        public const int EST_Move = (int)EPlayerState.Move;
        public const int EST_Attack = (int)EPlayerState.Attack;
        public const int EST_BeHit = (int)EPlayerState.BeHit;
        public const int EST_MingJiang = (int)EPlayerState.MingJiang;
        public const int EST_Abnormal = (int)EPlayerState.Abnormal;
        public const int EST_Navigation = (int)EPlayerState.Navigation;
        public const int EST_Dead = (int)EPlayerState.Dead;
        public const int EST_Victory = (int)EPlayerState.Victory;
        public const int EST_SpeedToAttack = (int)EPlayerState.SpeedTo;
        public const int EST_Frozen = (int)EPlayerState.BingDong;
        public const int EST_Feae = (int)EPlayerState.Fear;
        public const int EST_Use = (int)EPlayerState.Use;

        // Used by the PVP sync for players and monsters alike; idle and run share their ids in
        // both machines, hit and catch are the player's.
        public const int EST_IDLE = (int)EPlayerState.Idle;
        public const int EST_RUN = (int)EPlayerState.Move;
        public const int EST_HIT = (int)EPlayerState.BeHit;
        public const int EST_THROUGH = (int)EPlayerState.SpeedTo;
        public const int EST_CATCH = (int)EPlayerState.Abnormal;
        public const int EST_DYING = (int)EMonsterState.Dead;
        public const int EST_DEATH = (int)EMonsterState.Dead;

        public const int ESTATE_MONSTER_IDLE = (int)EMonsterState.Idle;
        public const int ESTATE_MONSTER_CHASE = (int)EMonsterState.Chase;
        public const int ESTATE_MONSTER_ATTACK = (int)EMonsterState.Attack;
        public const int ESTATE_MONSTER_DEAD = (int)EMonsterState.Dead;
        public const int ESTATE_MONSTER_BEHIT = (int)EMonsterState.BeHit;
        public const int ESTATE_MONSTER_ABNORMAL = (int)EMonsterState.Abnormal;
        public const int ESTATE_MONSTER_BINGDONG = (int)EMonsterState.BingDong;
        public const int ESTATE_MONSTER_NAVIGATION_TO_POS = (int)EMonsterState.NavigationToPos;
        public const int ESTATE_MONSTER_FEAR = (int)EMonsterState.Fear;
    }

    public enum PlayerState
    {
        EPS_BORN = (int)EPlayerState.Born,
        EPS_IDLE = (int)EPlayerState.Idle,
        EPS_MOVE = (int)EPlayerState.Move,
        EPS_ATTACK = (int)EPlayerState.Attack,
        EPS_BEHIT = (int)EPlayerState.BeHit,
        EPS_MJ = (int)EPlayerState.MingJiang,
        EPS_ABNORMAL = (int)EPlayerState.Abnormal,
        EPS_NAVIGATION = (int)EPlayerState.Navigation,
        EPS_DEAD = (int)EPlayerState.Dead,
        EPS_VICTORYSTATE = (int)EPlayerState.Victory,
        EPS_SPEETTO = (int)EPlayerState.SpeedTo,
        EPS_BINGDONG = (int)EPlayerState.BingDong,
        EPS_FEAR = (int)EPlayerState.Fear,
    }

    public enum UnitStateType
    {
        Born = (int)EPlayerState.Born,
        Idle = (int)EPlayerState.Idle,
        Attack = (int)EPlayerState.Attack,
        BeHit = (int)EPlayerState.BeHit,
        Gather = (int)EPlayerState.MingJiang,   // 蓄力进入名将
        Abnormal = (int)EPlayerState.Abnormal,
        Navigation = (int)EPlayerState.Navigation,
        PlayerDead = (int)EPlayerState.Dead,
        PlayerVictory = (int)EPlayerState.Victory,
        SpeedTo = (int)EPlayerState.SpeedTo,
        Frozen = (int)EPlayerState.BingDong,
        Fear = (int)EPlayerState.Fear,
    }

    public enum MonsterState
    {
        EMS_COME = (int)EMonsterState.Come,
        EMS_IDLE = (int)EMonsterState.Idle,
        EMS_ATTACK = (int)EMonsterState.Attack,
        EMS_DEAD = (int)EMonsterState.Dead,
        EMS_BEATTACK = (int)EMonsterState.BeHit,
        EMS_ABNORMAL = (int)EMonsterState.Abnormal,
        EMS_WUDIJIANSTATE = (int)EMonsterState.WuDi,
        EMS_BINGDONG = (int)EMonsterState.BingDong,
        EMS_SPEETTO = (int)EMonsterState.NavigationToPos,
        EMS_FEAR = (int)EMonsterState.Fear,
        EMS_RUN = (int)EMonsterState.Move,
    }

    public enum UNIT_STATE_TYPE
    {
        ST_COME = (int)EMonsterState.Come,
        ST_IDLE = (int)EMonsterState.Idle,
        ST_SKILLC = (int)EMonsterState.Attack,
    }

    /// <summary>
    /// A robot hero taking over as main AI is put back here; Idle is the state that needs no event.
    /// </summary>
    public enum BehitState
    {
        S_ex_run = (int)EPlayerState.Idle,
    }

    public static class FSMStateType
    {
        public const int Dead = (int)EPlayerState.Dead;
    }

    public static class EActiveStateType
    {
        public const int EAST_FSM_IDLE = (int)EPlayerState.Idle;
    }

    /// <summary>
    /// States in which a hero cannot start its MingJiang skill.
    /// </summary>
    public static class UnitState
    {
        public const int WUJIANG_SKILL = (int)EPlayerState.MingJiang;
        public const int WUJIANG_SCORE = (int)EPlayerState.Victory;
        public const int WUJIANG_YINGKONG = (int)EPlayerState.Abnormal;
    }

    public static class MathDefine
    {
        public const float FLT_EPSINON = 0.00001f;
    }
}
