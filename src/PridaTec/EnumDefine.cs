namespace PridaTec
{
    public enum BattleType
    {
        BTTYPE_NONE = 0,

        BTTYPE_DaTing,           // 大厅
        BTTYPE_Movie,            // 影院
        BTTYPE_NEWUSER_FB,       // 新手副本-炼狱
        BTTYPE_PVE,              // PVE
        BTTYPE_REALTIMEPVPQIECUO,// 实时PVP切磋
        BTTYPE_ARENA,            // 竞技场
        BTTYPE_TEAM,             // 多人本
        BTTYPE_PARKOUR,          // 闯天关
        BTTYPE_DAZHUANG,         // 大庄
        BTTYPE_ZHAOCHA,          // 王城招财
        BTTYPE_OUTDOOR,          // 官渡之战
        /// <summary>
        /// Marks the end of the main battle modes; the values after it come later in numbering and
        /// fall outside any check against BTTYPE_NUM.
        /// </summary>
        BTTYPE_NUM,              // 这个值总指向最有一个，用于判断

        /** 斗气 **/
        BTTYPE_DUOQI,            // 战斗过一场算打斗气
        BTTYPE_ARENA_L,
        BTTYPE_ARENA_O,
        BTTYPE_XIAGU,            // 下谷
    };
    public enum BattleResult
    {
        /// <summary>
        /// Zero means the battle is still in progress, so a default-initialised result reads as not
        /// finished.
        /// </summary>
        BTRST_NONE = 0,          // 战斗没有结束
        BTRST_VICTORY,           // 胜利
        BTRST_DOGFALL,           // 平局
        BTRST_FAIL,              // 失败

        BATTLE_RESULT_DOING = BTRST_NONE,
    };


    public enum BaoXiangItemType 
    {
        None = 0,
        JinBi = 1,
        TiLi = 2,
        Wnsp = 3,
        YingPo = 4,
        ZuanShi = 5,//5
        Award = 6,
        mofachen = 7,
    }

    public enum DrawBaoXiangType
    {
        None = 0,
        LimitShenJiang,//1
        HeiShi,
        PyxSmeltOne,
        PyxSmeltTen,
    }

    public enum DrawPrizeDialogType 
    {
        PyxSmeltOne = 0,
        PyxSmeltTen,
        /// <summary>
        /// Count of dialog types, usable as an array size; new types must go above it.
        /// </summary>
        DialogTypeCount,

        MoLiJinCui = PyxSmeltOne,   // 单次熔炼, paid with 魔力金萃
    }

    public enum BeStrongEnum
    {
        None = 0,
        ShengJi,
        BianQiang,
        ZuanShi,
        YingXiong,
    }

    public enum AoYiType
    {
        Normal,
        Speed,
        Area,
        Healing,
    }

    public enum AttriType
    {
        /// <summary>
        /// Starts at 1, so a zero value matches no attribute.
        /// </summary>
        Attack = 1,
        Spell,
        Armor,
        Spellres,
        Hp
    }

    public enum BuffState
    {
        START,           //刚刚开始
        RUNING,          //运行中
        EXIT,            //退出状态
        /// <summary>
        /// Unlike BuffElementState, a buff has a final state after EXIT in which it can no longer
        /// be used.
        /// </summary>
        DESTORY,        //不可使用了

        RUNNING = RUNING,
    }
    public enum BuffElementState
    {
        START,           //刚刚开始
        RUNING,          //运行中
        EXIT,            //退出状态

        // Other names of the exited state; an element has no state after EXIT.
        DESTROY = EXIT,
        CANREMOVE = EXIT,
        EXIT_MAX = EXIT,
    }

    public enum DAMAGE_TYPE
    {
        NONE = 0,
        /// <summary>
        /// Passed to damage as a damage kind; NONE is the default there.
        /// </summary>
        FAN_JI,
    }
    /**技能触发buff创建的逻辑**/
    public enum BEIDONG_CREATE_TYPE
    {
        NONE = 0,                       //不触发
        CREATE_ONCE = 1,            //创建一次
        CREATE_AT_HIT,           //当攻击时触发
        CREATE_AT_BEHIT,         //当被攻击时触发
        CREATE_BEGIN_PLAYSKILL,    //当放技能时触发
        CREATE_AT_KILL,            //杀敌时触发，最后一击
        CREATE_FROM_TIME,          //从释放技能开始的一段时间触发
        CREATE_AT_CritDamage,      //当攻击产生暴击的时候
        CREATE_AT_CHANGETRAGET,    //当敌方更换目标触发
        CREATE_AT_Death,           //自己死亡时
        CREATE_AT_Change_WJ,       //切换武将时
        CREATE_AT_BLINK,            //闪烁伤害在创建后0秒创建一次
        /// <summary>
        /// Number of trigger kinds; new kinds must be added above it.
        /// </summary>
        COUNT,
    };

    /// <summary>
    /// Returns a bool that tells the caller whether the message was handled.
    /// </summary>
    public delegate bool ClientNetMsgHandler(object inputStream);

    public delegate void DelayAtlasCallBack(UISprite sprite);

    public delegate void DelayTextureCallBack(UITexture texture);


    /**技能buff作用目标**/
    public enum CollisionBuff_TargetType
    {
        ENEMY_ACTIVE = 0,//敌人场上武将
        ENEMY_ALL, //敌人所有武将
        MYTEAM_ACTIVE,//自己场上武将
        MYTEAM_ALL,//自己的所有武将
        ALL_ACTIVE,//所有的场上武将
        ALL,//所有武将
        SELF,//自己
        TARGET,//目标
        Collision_Units,//碰撞到的单位
        COLLBUFF_SUMMON_FROM_ME, //攻击方召唤的物体。
        COLLBUFF_SUMMON_PARENT, //攻击方召唤物体的主人
        COLLBUFF_OTHER_PLAYER_IN_SAME_TEAM, //同队玩家
    };

    public enum ECameraControlType
    {
        ECCT_NONE = 0,				//没有摄像机控制
        ECCT_SMOOTHTRACK = 1,		//摄像机平滑靠近一个目标，完全不可控制
        ECCT_SHAKE = 2,				//摄像机抖动
        ECCT_ZOOMIN = 3,			//摄像机拉近
        ECCT_HENGBAN = 4,			//摄像机横板
        ECCT_MULTISMOOTHTRACK = 5,	//摄像机跟踪多个目标
        ECCT_FIEXED = 6,			//镜头固定无法移动，但可以对非主角目标进行移动
    };

    /**AI类型**/
    public enum EAiType
    {
        /// <summary>
        /// The player-controlled character uses no AI, so it takes the zero value.
        /// </summary>
        EAI_NONE = 0,//主角不需要AI，所以没有类型
        EAI_1 = 1, //立即攻击   特点：无视敌方，关注于攻击，立即进行攻击，不需要拦截，技能可释放就立即释放，直到一定距离内有敌对对象，则进入战斗状态
        EAI_2 = 2, //拦截     特点：创立在1的基础之上，在1的特点基础之上增加可以对别人造成阻拦，一般应用于守卫类的NPC
        /// <summary>
        /// The note describes patrolling and then says 3 does not patrol; the numbered value, not
        /// the description, is what configuration data selects.
        /// </summary>
        EAI_3 = 3,//闲逛战斗  特点：创立在1的基础之上，增加一个巡逻功能，并且在需求进入战斗状态的时候去寻找目标卡位，以达到进入战斗状态后卡位的功能，但该怪物一般在范围内巡逻，前2种怪物均不存在此特点。简单来说，3跟1没有区别，除不巡逻外
        EAI_4 = 4,//诱导AI    特点：通过对桃子，骨头等道具的诱导，面向战场某地后，朝着某个目的地移动。一般应用于野生类怪物，被诱导后直接进入战斗状态，不死不休（默认）
        EAI_5 = 5,//AI群组
        EAI_6 = 6,//需保护目标
        EAI_7 = 7,//无攻击
        EAI_8 = 8,//跟随AI    特点：静止不怀好意区域的友方怪物，跟随玩家。当玩家进入战斗状态，怪物也会进入战斗状态。
        EAI_9 = 9,//静态		特点: 无移动，无警戒，无巡逻
        EAI_10 = 10,//静态巡逻	特点: 有警戒，无巡逻
        EAI_11 = 11,//静态不死	特点: 无移动，无警戒，无巡逻，永不死
        EAI_12 = 12,//静态解除不死	特点: 有警戒，有巡逻
        EAI_13 = 13,//动静结合	特点: 动静结合AI为重新改进过的AI模式：出生后静止站立，而是能够触发战斗的范围检测，当有警戒对象接近位置超过一段距离，这会迎向玩家进入攻击范围。 
        EAI_14 = 14,//物件靠近	特点：出生后静止站立，当有警戒对象接近位置超过一段距离，这会迎向玩家进入攻击范围。
        EAI_15 = 15,//静态靠近攻击特点：出生后静止站立，当有警戒对象接近位置超过一段距离，这会迎向玩家进入攻击范围。配置该类型飞伤害法宝参数
        EAI_16 = 16,//复杂AI

        // A summon the server drives: no behaviour of its own, removed when its death skill ends.
        EAI_REMOTE_SUMMON = EAI_8,
    }
};
