using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public enum EState
    {
        Idle,
        /// <summary>
        /// Count is one past the last real state, so it can size per-state arrays; new states must
        /// go above it.
        /// </summary>
        Count
    }

    public enum EHeadType
    {
        HEAD_BAR,
        HEAD_BALL,
    }

    public enum HeadInfoType
    {
        Chat,
        Battlefield,
        DaTing,
    }

    public enum EShakeType
    {
        EST_HORIZONTAL,
        EST_VERTICAL,
        EST_ROOM,
    }

    public enum SKILL_TYPE
    {
        /// <summary>
        /// 无技能
        /// </summary>
        SKILL_NONE,
        /// <summary>
        /// 物理技能
        /// </summary>
        PHY_SKILL,
        /// <summary>
        /// 遁法
        /// </summary>
        MAG_SKILL,
        /// <summary>
        /// 破击
        /// </summary>
        POJI_SKILL,
        /// <summary>
        /// 治疗
        /// </summary>
        HEAL_SKILL,
    };

    public enum EPState
    {
        EnterBegin,
        EnterOver,
    }

    public enum EPlayerState
    {
        Born,
        Idle,
        Move,
        Attack,
        BeHit,
        MingJiang,
        Abnormal,
        Navigation,
        Dead,
        Victory,
        SpeedTo,
        BingDong,
        Fear,
        Use,
        /// <summary>
        /// Count stays last so it equals the number of player states; add new states above it to
        /// keep it usable as an array length.
        /// </summary>
        Count
    }

    public enum EMonsterState
    {
        Come,     // 入场
        Idle,     // 待机
        Chase,    // 追击
        Attack,   // 攻击
        Dead,     // 死亡
        BeHit,    // 受击
        KnockDown,// 击倒
        Abnormal,  // 异常状态
        WuDi,     // 无敌状态
        BingDong,         // 被冰冻
        NavigationToPos,  // 导航至一个位置   （一般在挂点中会用到）
        Fear,  //恐惧状态
        Move,  //移动
        /// <summary>
        /// Count stays last and equals the number of monster states, so new states belong above it.
        /// </summary>
        Count
    }

    public enum NavagitionToPosWay
    {
        Nomal,
        JianShu,
        HuiXue,
    }

    public enum UNIT_TEAM // 阵营  在绝大多数情况下按这个区分  
    {
        /// <summary>
        /// NONE is 0, so a default-initialised team field reads as having no team.
        /// </summary>
        NONE = 0,
        MAINPLAYER_TEAM,   //  主角队伍
        WUJIANG_TEAM_1,    // 武将阵营1
        WUJIANG_TEAM_2,    // 武将阵营2

        MONSTER_TEAM_1,    // 怪物队伍1
        MONSTER_TEAM_2,    // 怪物队伍2
    };

    public enum EquipmentType
    {
        /// <summary>
        /// Slot numbers run from 0 to 5 with no gaps, so they can serve directly as indexes into a
        /// six-slot array.
        /// </summary>
        Weapen = 0,  // 武器
        Hat = 1,     // 帽子
        Coat = 2,    // 衣服
        Shoe = 3,    // 鞋
        Ring = 4,    // 戒指
        ACC = 5,     // 项链
    };

    public enum FriendType
    {
        Normal,
        LastPlater,
        Stranger
    };

    /// <summary>
    /// 不同等级需求的设置
    /// </summary>
    public enum GameQuality
    {
        /// <summary>
        /// Quality levels start at 1, so a default-initialised value of 0 matches none of them.
        /// </summary>
        LOW = 1,    
        Middle = 2, 
        HIGHT = 3, 
        PERFECT = 4,
    }

    public enum MINGJIANG_STAGE
    {
        NONE = 0,
        STAGE_1 = 1,
        STAGE_2 = 2,
    }

    public enum HIT_EFFECT
    {
        /// <summary>
        /// UNKNOWN is -1 so that the remaining values line up with a bool, with FALSE at 0 and TRUE
        /// at 1.
        /// </summary>
        UNKNOWN = -1,
        FALSE = 0,
        TRUE = 1,
    }

    public enum UnitType
    {
        UT_None = 0,
        UT_RemotePlayer = 1,//  其他玩家
        UT_MainPlayer = 2,  // 主角
        UT_Monster = 3,     // 怪物
        UT_Npc = 4,         // Npc
        UT_WuJiang = 5,     // 武将
    }

    public enum eChangeTargetModle
    {
        YINGXIOG,
        GUAIWU
    }

    public enum UnitClientID
    {
        /// <summary>
        /// Client-side ids start at these negative bases. Wu jiang ids begin at -5000000, monster
        /// ids at -100001 and npc ids at -1, which keeps them apart from one another as long as
        /// each range stays inside its own gap.
        /// </summary>
        WUJIANG_ID_BEGIN = -5000000,
        MONSTER_ID_BEGIN = -100001,
        NPC_ID_BEGIN = -1,
    }


    public enum RegionState
    {
        NONE = 0,
        INIT,	//等待玩家碰撞区域   ，刷怪也在这个阶段就开始 （等待阶段，等等客户端完全就绪通知）
        DelayEnter,
        HOOKENTER,
        ENTER,	// 敌退剧情或敌进剧情  ，客户端开始初始化战场
        HOOKEXIST,
        EXIST,  // 刷小怪阶段
        UNINIT,	//清理战场，释放战斗资源
    }

    public enum FinishState
    {
        None,
        FinishBegin,
        FinishEnd
    }

    public enum RoleVoiceType
    {
        None = 0,
        Come = 1,   //登场
        Click = 2,
        FightNormal = 3,    // 普通战斗触发
        MingJiang = 4,     // 明将
    }

    public enum SysOpen
    {
        /// <summary>
        /// Juqing is the only entry and has the explicit value 3; the numbers are fixed, not
        /// ordinal.
        /// </summary>
        Juqing = 3,
    }

    public enum FxComponentType
    {
        GLDraw_CMT
    }

    public enum UIWidgetState
    {
        onClick,
        none
    }

    public enum SKILL_ACTION_TYPE
    {
        Born,       // "born",
        Idle,       // "idle",
        Run,        // "run",
        Down,       // "down",
        Dead,       // "dead",
        BeHit,      // "behit",
        Fly,        // "fly",
        Vertigo,    // "vertigo",
        Come,       // "come",
        Victory,    // "victory",
        Use,        // "use"
        End
    };

    /// <summary>
    /// 技能状态枚举
    /// </summary>
    public enum SkillPhaseType
    {
        none,       // 无意义
        prepare,    // 前期准备状态
        perform,    // 持续状态
        hit,         // 击中状态
        FollowUpHit,
    };

    public enum SkillDrawDataType
    {
        SDDT_Empty,
        SDDT_SkillLevels,
        SDDT_SkillLevelsFold,
        SDDT_Skill,
        SDDT_SkillPhase,
        SDDT_SkillPhaseFold,
        SDDT_SkillElem,
        SDDT_SkillEvent,
    }

    public enum SkillElementType
    {
        SET_None,
        SET_Action,
        SET_Effect,
        SET_Sound,
    }

    public enum SkillForStar
    {
        SkillA_2,
        SkillA_3,
        SkillB_2,
        SkillB_3,
        SkillAoYi,
        SkillAoYi_2,
        SkllBeiDong,
    }

    public enum SkillAIType
    {
        /// <summary>
        /// The values are grouped by tens with gaps, so a new entry should take a free number in
        /// its group and not shift the existing ones.
        /// </summary>
        Break = 1,
        JiHuo = 2,
        Shield = 3,
        SingleDefense = 4,
        Cure = 10,
        DiFei = 20,
        BuffTest = 21,
        FeiTest = 22,
        RangeDamage = 30,
        SingleDamage = 31,
        /// <summary>
        /// None is 32 instead of 0, so a default-initialised value of 0 does not mean None here.
        /// </summary>
        None = 32,
    }

    public enum UIPromptSubName
    {
        DATING_TASK_ONCETASK,
        DATING_TASK_DAILYTASK,
        DATING_TASK_TeQuanFuLi,
        DATING_SIGNIN,
        DATING_BUYTREASURE,
        DATING_WUJIANGCONTAINER_EQUIP,
        DATING_WUJIANGCONTAINER_COMPOSED,
        DATING_WUJIANGCONTAINER_UPGRADESTAR,
        DATING_UNION,
        DATING_BAG,
        DATING_JIBAN,
        WUJIANG_CONTAINER_EQUIP_BETTER_OR_CAN_LEVEL_UP,     // 武将容器装备可装备或者强化
        WUJIANG_CONTAINER_COMPOSED,                         // 武将一星升为二星
        WUJIANG_CONTAINER_UPGRADESTAR,                      // 武将升级到满级
        WUJIANG_DETAIL_JINGJIE,
        WUJIANG_DETAIL_UPGRADESTAR,
        WUJIANG_DETAIL_EQUIPMENT,
        WUJIANG_JINENG,
        TASK_DAILYTASK,                                     // 日常任务
        TASK_ONCETASK,                                      // 成长任务
        TASK_TeQuanFuLi,                                    // 特权福利
        EQUIPMENT_COMPOSE,
        EQUIPMENT_UPSTAR,
        EQUIPMENT_REFINE,
        CHAPTER_BAOXIANG
    };

    //技能动作与招式动作联结
    public enum SkillType
    {
        action,
        skill,
    }

    //怪物换色类型
    public enum MapUnitType
    {
        none,
        nil,

        //2 门
        men_red,
        men_bule,


        //4 塔
        ta_red,
        ta_bule,


        //6 据点
        judian_yellow,

        judian_bule,
        judian_red,


        //9 旗帜
        qizhi_red,
        qizhi_bule,
        qizhi_yellow,


        //12 怪物
        Boos_red,
        Boss_blue,

        xiaoguai_red,
        xiaoguai_bule,
        zhongli_yellow,


        //17 攻防
        difang_red,

        youfang_bule,


        //19 战旗
        ziji_green,


        caijiwu, // 柴火

        kongqiqiang, //空气墙
    }

    //成就任务
    public enum YWCJType
    {
        NONE = 0,
        HUODONG = 1,
        RENWU = 2,
    }

    public enum LimitBaoXiangState
    {
        /// <summary>
        /// States go 0 to 1 to 2, so a default value of 0 means the chest cannot be claimed yet.
        /// </summary>
        can_not_get = 0,
        can_get = 1,
        getted = 2,
    };

    public enum VIPUIType
    {
        PAY = 0,   //充值
        TEQUAN = 1,  //特权
    };

    public enum RewardType
    {
        Goods,
        RMB,
        Gold,
    }

    public enum UINodeTpye            //  房间种类
    {
        None,
        DaTing,
        ArenaMain,
        ZhangJieUI,
        ZhanChang,
        BattleUI2,
        ZhanChangWaitting,
    };

    public enum TiShiType
    {
        Common,
        BackUpSlotUnlock,
    }

    public enum EquipBuffType
    {
        /// <summary>
        /// Buff ids start at 10000 and run consecutively; keep each value fixed, since an id is
        /// identified by its number.
        /// </summary>
        XI_SHOU = 10000,        // 吸收
        FAN_JI = 10001,         // 反击
        GE_DANG = 10002,        // 隔挡技能
        NENG_LIANG_ZHUAN_HUAN = 10003,      // 能量转换
        LIAN_ZHAN = 10004,      // 连斩
        JU_LI = 10005,          // 巨力
        BAO_TOU = 10006,        // 爆头
        ZHI_SHANG = 10007,      // 致伤
    };

    public enum EQUIPEFFECT_TYPE
    {
        EPEFFECT_WEAPON,
        EPEFFECT_ARMOR,
        EPEFFECT_CHIBANG,
    };

    // 上马的战斗方位标志
    public enum FlagPlayer
    {
        TeamOne,
        TeamTwo,
        Myself,
    }

    /// <summary>
    /// Type of effect according to how it is attached to an entity.
    /// </summary>
    public enum EffectAttachType
    {
        scene,		//Attached to the game scene
        model,		//Attached to the model parent node
        bone,		//Attached to bone node within the hierarchy
    }

    public enum UIModulesState
    {
        init,
        unInit,
        open,
        Queue,
        synServerFinish,
        close
    }

    public enum STAND_TYPE
    {
        NONE,
        FRONT,      //  前置阵型
        BACK,       //  后置阵型
    }

    public enum EUNIT_SKILL_INDEX
    {
        EUNIT_SKILL_NONE = 0,						    //无技能
        EUNIT_SKILL_NORMAL,							    //普通
        EUNIT_SKILL_LIANXU,						        //连续
        EUNIT_SKILL_SKILLA,							    //技技能A
        EUNIT_SKILL_SKILLB,							    //技技能B
        EUNIT_SKILL_COMESKILL,						    //出场技
        EUNIT_SKILL_DEADSKILL,						    //死亡技能
        EUNIT_SKILL_MINJIANG,                           //明将技能
        EUNIT_SKILL_WUSHUANG,						    //武双
        EUNIT_SKILL_BEIDONG,
        /// <summary>
        /// EUNIT_SKILL_COUNT is 10 and counts only the entries above it; the follow-up indexes
        /// after it take 11 to 14, so an array sized by the count cannot be indexed with them.
        /// </summary>
        EUNIT_SKILL_COUNT,							    //技能总数
        /// <summary>
        /// Follow-up skill indexes sit past the count on purpose; inserting a value above the count
        /// shifts all of these numbers.
        /// </summary>
        EUNIT_SKILL_NORMAL_FOLLOW,					    //普通
        EUNIT_SKILL_SKILLA_FOLLOW,	                    //技能A
        EUNIT_SKILL_SKILLB_FOLLOW,	                    //技能B
        EUNIT_SKILL_MINJIANG_FOLLOW					    //技能M
    };

    //【武将】AI行为类型
    public enum WJ_AI_STATE
    {
        NONE = 0,
        AttackPickedTarget,         //  指定的敌人
        NaviToPickedPos,        //  目标点
        AttackToPickedPos,	    // 瞬移到某个位置
    };

    enum OpenTypeBtn
    {
        RankRewardList,
        RankPlayerList,
        HeroDes,
        RoleInfo,
    };

    //【武将】AI行为类型
    public enum WJ_AI10_STATE
    {
        NONE = 0,
        GoToPos,            //武将移动到目的地点
        GoToOver,           //武将到达目的地点后的表现
    };

    public enum ShanXianPos       // 索敌选择差异点
    {
        RoadFront,          // 敌军的靠近我路的位置
        TargetBack,         // 指定目标的我方位置
        TargetFront,        // 指定目标的敌方位置
    };

    public enum ShanXianFilter
    {
        All,
        Random,
        HpLowst,
    }

    public enum ShanXianTarget
    {
        Target,
        Enemy,
        MyTeam,
        All,
    }

    public enum NO_CollisionBuff_TargetType
    {
        /// <summary>
        /// Value 8 is not used, so NOCOLL_SUMMON_FROM_ME is 9; any new entry should get an explicit
        /// number.
        /// </summary>
        ENEMY_ACTIVE = 0,
        ENEMY_ALL = 1,
        MYTEAM_ACTIVE = 2,
        MYTEAM_ALL = 3,
        ALL_ACTIVE = 4,
        ALL = 5,
        SELF = 6,
        TARGET = 7,
        NOCOLL_SUMMON_FROM_ME = 9,
        NOCOLL_SUMMON_PARENT = 10,
    }

    /// <summary>
    /// 特殊刷血类型
    /// </summary>
    public enum WAVEHPTYPE
    {
        NONE,
        LanSe,              // 蓝色
        ZiSe,               // 紫色
        ShenZiSe,           // 深紫色
        JuHuangSe,          // 橘黄色
        HuangSe,            // 黄色
        HongSe,             // 红色
        LvSe,               // 绿色
        HongSeSmall,   // 小红
        NORMALHIT_MAIN,     // 主角受击
        NORMALHIT_ENEMY,    // 怪物受击
        BAOJI,              // 暴击
        NORMALHEAL,         // 加血
    };

    public enum TriggerType
    {
        None = 0,
        UIValid = 1,
        NewFunOpen = 2,
        ZhaoChaWanFaTiShi = 3,
        PVPFailTiShi = 4,
        ChouQuWanFa = 5,
    };

    public enum TriggerStateType
    {
        WuJiangBlood,
        BossCome,
        WuJiangBlood_QieHuan,
        WuJiangAoYiValid,
        BossCome_AoYi,
        SelectWuJiangJiHuo,
        SpecialMonsterUseSpecialSkill,
        SelectMonsterJiHuo,
        WuJiangBuffed,
        MonsterBuffed,
        SpecialWuJiangUseSpecialSkill,
        SelectSpecialWuJiangJiHuo,
        TargetJiHuo,
        CanFight,
        AllBeginFightFinish,
        UnitDistance,
        WuJiangSkillValid,
        BattleFinish,
        MapLoadFinish,
        CanChangWuJiang,
        UnitDistanceAndSkillValid,
        MonsterBeHit,
        SelectMonsterBlood,
        FenShengBOSSBlood,
        AreaFinish,
    }

    public enum TaskType
    {
        Task = 0,
        DailyActivity = 1,
        TeQuanFuLi = 2,
    }

    public enum StaticActivityType
    {
        None = 0,
        VIPDailyGift = 1,
        PerDayTiLi = 2,
    }

    public delegate void GuideFinish(bool state);  // 引导 结束回调

    public delegate bool LogicEventHandler(Event evt);

    /// <summary>
    /// 大厅子界面联盟的当前模块
    /// </summary>
    public enum UnionDatingEnum
    {
        none,
        jibenxinxi,
        gonghuijianshe
    };

    public enum GongHuiModel
    {
        dating,
        renwu,
        kuangdong,
        shangdian,
        gonggaoban,
        yinqing,
        gangkou,
    }

    public enum eCaiJiZhuangTai
    {
        EAI_NONE = 0,
        START = 1,
        END = 2,
    };

    public enum GameStateType
    {
        /// <summary>
        /// Update returns GS_Continue to stay in the current state; any other value asks for a
        /// switch to that state.
        /// </summary>
        GS_Continue,        // 不改变当前状态，继续轮询
        GS_Login,           // 登陆界面
        GS_RoleCreate,      // 角色创建界面
        GS_Play,            // 战斗界面
    };

    /// <summary>
    /// A game state is entered, updated each frame, and exited. Update returns the next state type,
    /// or GS_Continue to stay put.
    /// </summary>
    public interface IGameState
    {
        GameStateType GetStateType();
        void SetStateTo(GameStateType gsType);
        void Enter();
        GameStateType Update(float fDeltaTime);
        void FixedUpdate(float fixedDeltaTime);
        void Exit();
    }

    public interface IDisposeClass
    {
        void Dispose();
    }

    public interface IInterpolator
    {
        void Interpolate(float deltaTime);
    }

    public interface ISkill
    {
        Unit User { get; }
        Transform UserTrans { get; }
        Transform SelfTrans { get; }
        Rigidbody SelfRigid { get; }
        List<Unit> Contacts { get; }
        List<Unit> Hits { get; }
        CollisionScript CollScript { get; }
        int PeriodCount { get; set; }
        bool HasCollide { get; }
        int SkillGuid { get; }
    }

    /// <summary>
    /// Cooldown view of one skill slot. Skill may be a replacement for SkillOrignal, and
    /// IsChangedSkill reports that case.
    /// </summary>
    public interface ISkillCD
    {
        SkillPropertyCfg Skill { get; }
        SkillPropertyCfg SkillOrignal { get; }
        EUNIT_SKILL_INDEX SkillIndex { get; }
        bool IsReady { get; }
        bool IsCanCastByMaxRange { get; }
        float GetLeftTimeCD { get; }
        bool Learned { get; set; }
        bool IsChangedSkill { get; }
        void ModifySkillCD(float modify);
        /// <summary>
        /// With set true the value is taken as the new energy; otherwise it is added to the current
        /// energy.
        /// </summary>
        void ModifySkillEnergy(float modify, bool set = false);
        float SkillEnergyValue { get; }
        bool IsNeedBuffIDReady();
    }

    // 网络连接的不同调用者分类
    public enum ENetSession
    {
        /// <summary>
        /// ENS_Total stays last and equals the number of session kinds, so it can size per-session
        /// arrays.
        /// </summary>
        ENS_C2S = 0,// Client to Server
        ENS_C2Center,// Client to center
        ENS_Total,
    };

    public enum eUIElemet
    {
        Stars,      //星星
        TouXiang,   //头像
        Name,       //名字
        DiKuang,    //地框
        Level,      //等级
        FightValue, //战斗力
        UnionName   // 联盟名字
    };

    public enum RiChang
    {
        NIER = 0,//逆儿
        ZUDUI = 1,//组队
        PVPZHANCHANG = 2,//pvp战场
        OUTDOOR = 3,//户外
        RONGYAO = 4,//荣耀战场
    };

    // 霓裳商品种类
    public enum NELYShangPing
    {
        none = 0,
        old = 1,    //  老商品
        xin = 2,    //  新商品
    };

    public enum XingZuoType
    {
        NONE = 0,
        XZ_BenYuan,
        XZ_ShuangYu,
        XZ_ShiZi,
        XZ_TianPing,
        XZ_SheShou,
        XZ_MuYang,
        XZ_MoJie,
        XZ_JuXie,
        XZ_ShuiPing,
        XZ_ShuangZi,
        XZ_TianXie,
        XZ_JinNiu,
        XZ_ChuNv,
    }

    public enum eArenaClientAction
    {
        OpenBattleReport = 0,
        OpenBattleReport_L = 1,
        /// <summary>
        /// Action_COUNT stays last and equals the number of actions.
        /// </summary>
        Action_COUNT
    }
}
