/*
 * Declares the enumerations used by the network protocol. Each enum carries protobuf-net contract
 * attributes, so a field of one of these types is written as the integer in its member's ProtoEnum
 * Value and read back by that number. The types hold no state and call nothing; they only fix the
 * numbers that both ends must agree on. PinZhi, eFormationJob and eFormationType also have alias
 * members with no attribute that reuse an existing number, so code can use either name while the
 * wire carries one value. Several enums start at 1 or skip numbers, so the default 0, or a gap, is
 * a value with no name.
 */
using ProtoBuf;
namespace NetProto
{
    /// <summary>
    /// No member here has the value 0. A field of this type that is never assigned therefore holds
    /// 0, which matches none of the five states. A switch over the states sends that value to its
    /// default branch.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"OreFightState")]
    public enum OreFightState
    {
            
      /// <summary>
      /// The Value in each ProtoEnum attribute matches the C# value beside it, and only the number
      /// crosses the wire. Changing a number on one side alone breaks agreement with the other end.
      /// Renaming the C# member while keeping the number does not.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"OFS_NORMAL", Value=1)]
      OFS_NORMAL = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OFS_FIGHTING", Value=2)]
      OFS_FIGHTING = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OFS_DEAD", Value=3)]
      OFS_DEAD = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OFS_READY_FOR_RELIVE", Value=4)]
      OFS_READY_FOR_RELIVE = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OFS_LEAVE", Value=5)]
      OFS_LEAVE = 5
    }
  
    /// <summary>
    /// Values run from 1 to 4 with nothing at 0. A cast such as (OreLogType)0 or (OreLogType)5
    /// gives an unnamed value, and Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"OreLogType")]
    public enum OreLogType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"OLT_TUXI", Value=1)]
      OLT_TUXI = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OLT_BEEN_TUXI", Value=2)]
      OLT_BEEN_TUXI = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OLT_ATK_HURT", Value=3)]
      OLT_ATK_HURT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OLT_DEF_HURT", Value=4)]
      OLT_DEF_HURT = 4
    }
  
    /// <summary>
    /// Zero is QPRET_UNKNOWN, so a field of this type that was never set reads as that member
    /// rather than as an unnamed value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PayQQRet")]
    public enum PayQQRet
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"QPRET_UNKNOWN", Value=0)]
      QPRET_UNKNOWN = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QPRET_IDSUCCESS", Value=1)]
      QPRET_IDSUCCESS = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QPRET_MONEYFAILE", Value=2)]
      QPRET_MONEYFAILE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QPRET_IDTOEKNFAILE", Value=3)]
      QPRET_IDTOEKNFAILE = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QPRET_DIRSUCCESS", Value=4)]
      QPRET_DIRSUCCESS = 4
    }
  
    /// <summary>
    /// Only 1 and 2 are named, so the default 0 of an unassigned field matches neither step.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PayQQStep")]
    public enum PayQQStep
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"QQ_CHAXUN", Value=1)]
      QQ_CHAXUN = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QQ_KOUQIAN", Value=2)]
      QQ_KOUQIAN = 2
    }
  
    /// <summary>
    /// PAY_UNFINISH is 0, so it is the value of any new field of this type until something assigns
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PayState")]
    public enum PayState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"PAY_UNFINISH", Value=0)]
      PAY_UNFINISH = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PAY_SUCCESS", Value=1)]
      PAY_SUCCESS = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PAY_UNUSUAL", Value=2)]
      PAY_UNUSUAL = 2
    }
  
    /// <summary>
    /// Grades rise by one from None at 0 to Red at 6, so numeric comparison orders them. For
    /// example, a test like grade &gt;= PinZhi.Blue accepts Blue (3), Purple (4), Golden (5) and
    /// Red (6), and rejects None and White.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PinZhi")]
    public enum PinZhi
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"None", Value=0)]
      None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"White", Value=1)]
      White = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Green", Value=2)]
      Green = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Blue", Value=3)]
      Blue = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Purple", Value=4)]
      Purple = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Golden", Value=5)]
      Golden = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Red", Value=6)]
      Red = 6,

      // Other names of the grades, from white up.
      E_PZ_BAI = White,
      /// <summary>
      /// Aliases add no new numbers, so PinZhi.E_NORMAL == PinZhi.White is true. Two names with the
      /// same value cannot both appear as case labels in one switch, because their constants
      /// collide.
      /// </summary>
      E_NORMAL = White,
      /// <summary>
      /// Each later alias steps up one grade: E_RARE is 2, E_EPIC 3, E_ELITE 4 and E_LEGEND 5. Red
      /// and None have no alias.
      /// </summary>
      E_RARE = Green,
      E_EPIC = Blue,
      E_ELITE = Purple,
      /// <summary>
      /// These names share values with attributed members, so the wire carries only the shared
      /// number. For a value such as 5, Enum.ToString may return either Golden or E_LEGEND, so the
      /// text of a name does not tell the two apart.
      /// </summary>
      E_LEGEND = Golden
    }
  
    /// <summary>
    /// The numbers follow declaration order from ROS_NONE at 0 to ROS_Born at 6. An ordering
    /// comparison therefore puts ROS_Born after ROS_Remove, and ROS_NONE is what an unassigned
    /// field holds.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RegionObjectState")]
    public enum RegionObjectState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_NONE", Value=0)]
      ROS_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_NOMRAL", Value=1)]
      ROS_NOMRAL = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_GETING", Value=2)]
      ROS_GETING = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_AFTERGET", Value=3)]
      ROS_AFTERGET = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_MISS", Value=4)]
      ROS_MISS = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_Remove", Value=5)]
      ROS_Remove = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ROS_Born", Value=6)]
      ROS_Born = 6
    }
  
    /// <summary>
    /// From here on the attributes are spelled with the Attribute suffix. C# resolves ProtoContract
    /// and ProtoContractAttribute to the same class, so the behaviour is identical.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"SERVER_STATUS")]
    public enum SERVER_STATUS
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"NONE", Value=0)]
      NONE = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"CLOSED", Value=1)]
      CLOSED = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RUNNING", Value=2)]
      RUNNING = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EXE_NOT_FOUND", Value=3)]
      EXE_NOT_FOUND = 3
    }
  
    /// <summary>
    /// SKILL_NONE is 0 and is the default. The four kinds that follow take 1 to 4 in declared
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"SKILL_TYPE")]
    public enum SKILL_TYPE
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"SKILL_NONE", Value=0)]
      SKILL_NONE = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"PHY_SKILL", Value=1)]
      PHY_SKILL = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MAG_SKILL", Value=2)]
      MAG_SKILL = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"POJI_SKILL", Value=3)]
      POJI_SKILL = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"HEAL_SKILL", Value=4)]
      HEAL_SKILL = 4
    }
  
    /// <summary>
    /// Only 1 and 2 name languages, and nothing is at 0, so an unassigned field holds an unnamed
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"STRINGTABLE_LANGUAGE")]
    public enum STRINGTABLE_LANGUAGE
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"SimplifiedChinese", Value=1)]
      SimplifiedChinese = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TraditionalChinese", Value=2)]
      TraditionalChinese = 2, 
            
      /// <summary>
      /// LanguageNum is one more than the last language value. A loop from SimplifiedChinese while
      /// below LanguageNum therefore visits 1 and 2. If a language is added before this member,
      /// this Value has to rise with it, or such a bound leaves the new language out.
      /// </summary>
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"LanguageNum", Value = 3)]
      LanguageNum = 3
    }
  
    /// <summary>
    /// A result of 0 is TBGIRET_SUCCESS, so a field of this type left unassigned reads as that
    /// member. The other four results take 1 to 4.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"TimeLimitBuyGoodSInfoRet")]
    public enum TimeLimitBuyGoodSInfoRet
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TBGIRET_SUCCESS", Value=0)]
      TBGIRET_SUCCESS = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TBGIRET_NOTENOUGHJINBI", Value=1)]
      TBGIRET_NOTENOUGHJINBI = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TBGIRET_NOTENOUGHZUANSHI", Value=2)]
      TBGIRET_NOTENOUGHZUANSHI = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TBGIRET_NOACTIVE", Value=3)]
      TBGIRET_NOACTIVE = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TBGIRET_ACTIVETIMEOVER", Value=4)]
      TBGIRET_ACTIVETIMEOVER = 4
    }
  
    /// <summary>
    /// The two values are 1001 and 1003. The number 1002 has no name here, and a cast of it gives a
    /// value for which Enum.IsDefined is false.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"TimeVipSpecicalType")]
    public enum TimeVipSpecicalType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TIMEVIP_YUECA", Value=1001)]
      TIMEVIP_YUECA = 1001,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TIMEVIP_ZHIZHUNCA", Value=1003)]
      TIMEVIP_ZHIZHUNCA = 1003
    }
  
    /// <summary>
    /// States run from 1 to 5 in declared order with nothing at 0. A field that was never set holds
    /// a value matching none of them.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"TuXiState")]
    public enum TuXiState
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TUXI_INIT", Value=1)]
      TUXI_INIT = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TUXI_START", Value=2)]
      TUXI_START = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TUXI_END", Value=3)]
      TUXI_END = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TUXI_FAILED", Value=4)]
      TUXI_FAILED = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"TUXI_FAILED_WAIT_BUY", Value=5)]
      TUXI_FAILED_WAIT_BUY = 5
    }
  
    /// <summary>
    /// Values 1 to 4 follow declaration order, and 0 has no name.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"WarOfOreState")]
    public enum WarOfOreState
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"WOOS_PEACE", Value=1)]
      WOOS_PEACE = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"WOOS_TUXI", Value=2)]
      WOOS_TUXI = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"WOOS_READY", Value=3)]
      WOOS_READY = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"WOOS_FIGHT", Value=4)]
      WOOS_FIGHT = 4
    }
  
    /// <summary>
    /// Values come in bands: 0 to 4, then 20 and 21, then 30 to 34, with AT_MAX at 100 above all of
    /// them. For example, a test value &gt;= AT_BATTLE_BEGIN &amp;&amp; value &lt; AT_MAX takes 30
    /// through 34 and nothing below.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eActType")]
    public enum eActType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"ACT_NULL", Value=0)]
      ACT_NULL = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_QIE_CUO", Value=1)]
      AT_QIE_CUO = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_WAR_OF_ORE", Value=2)]
      AT_WAR_OF_ORE = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_ARENA_FOR_FUN", Value=3)]
      AT_ARENA_FOR_FUN = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_ARENA", Value=20)]
      AT_ARENA = 20,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_TEAM_FB", Value=21)]
      AT_TEAM_FB = 21,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_BATTLE_BEGIN", Value=30)]
      AT_BATTLE_BEGIN = 30,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_OUTDOOR", Value=31)]
      AT_OUTDOOR = 31,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"AT_BATTLE_DUOQI", Value = 32)]
      AT_BATTLE_DUOQI = 32,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_SHI_LIAN", Value=33)]
      AT_SHI_LIAN = 33,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"AT_BATTLE_XIAGU", Value = 34)]
        AT_BATTLE_XIAGU = 34,
            
      /// <summary>
      /// This member is declared after the 30s band, yet its value is 4, so numeric tests group it
      /// with the low band. Its place in the list has no effect on its number.
      /// </summary>
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"AT_OFFLINE_ARENA", Value = 4)]
      AT_OFFLINE_ARENA = 4,
            
      /// <summary>
      /// AT_MAX is the largest value in the enum, 100, and sits well above the highest other
      /// member, 34.
      /// </summary>
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"AT_MAX", Value=100)]
      AT_MAX = 100
    }
  
    /// <summary>
    /// eCZPT_None is 0 and is the default. The five prize kinds take 1 to 5 in declared order.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eChongZhiPrizeType")]
    public enum eChongZhiPrizeType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_None", Value=0)]
      eCZPT_None = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_FirstChongZhi", Value=1)]
      eCZPT_FirstChongZhi = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_SecondChongZhi", Value=2)]
      eCZPT_SecondChongZhi = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_EveryDayChongZhi", Value=3)]
      eCZPT_EveryDayChongZhi = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_LeiJiChongZhi1", Value=4)]
      eCZPT_LeiJiChongZhi1 = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eCZPT_LeiJiChongZhi2", Value=5)]
      eCZPT_LeiJiChongZhi2 = 5
    }
  
    /// <summary>
    /// EFJ_NONE is 0, so an unassigned slot field names no slot. The five slots take 1 to 5.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eFormationJob")]
    public enum eFormationJob
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_NONE", Value=0)]
      EFJ_NONE = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_MainCommander", Value=1)]
      EFJ_MainCommander = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_PioneerCommander_1", Value=2)]
      EFJ_PioneerCommander_1 = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_PioneerCommander_2", Value=3)]
      EFJ_PioneerCommander_2 = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_BackUp_1", Value=4)]
      EFJ_BackUp_1 = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"EFJ_BackUp_2", Value=5)]
      EFJ_BackUp_2 = 5,

      // Other names of the slots, in slot order.
      EFJ_FirstChainman = EFJ_MainCommander,
      /// <summary>
      /// The aliases follow a fixed offset: EFJ_SUBn equals n + 2. For example, EFJ_SUB0 is 2 like
      /// EFJ_PioneerCommander_1, and EFJ_SUB3 is 5 like EFJ_BackUp_2. EFJ_MAIN and
      /// EFJ_FirstChainman are both 1.
      /// </summary>
      EFJ_MAIN = EFJ_MainCommander,
      EFJ_SUB0 = EFJ_PioneerCommander_1,
      EFJ_SUB1 = EFJ_PioneerCommander_2,
      EFJ_SUB2 = EFJ_BackUp_1,
      EFJ_SUB3 = EFJ_BackUp_2
    }
  
    /// <summary>
    /// Values 0 to 16 follow declaration order without gaps. FORMATION_TYPE_NONE is 14, not 0, so
    /// the default of an unassigned field is FORMATION_TYPE_NORMAL.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eFormationType")]
    public enum eFormationType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_NORMAL", Value=0)]
      FORMATION_TYPE_NORMAL = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_QIECUO", Value=1)]
      FORMATION_TYPE_QIECUO = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_TEAM_FB", Value=2)]
      FORMATION_TYPE_TEAM_FB = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_BATTLE", Value=3)]
      FORMATION_TYPE_BATTLE = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_DAZHUANG", Value=4)]
      FORMATION_TYPE_DAZHUANG = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_OUTDOOR", Value=5)]
      FORMATION_TYPE_OUTDOOR = 5,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_PAOKU", Value=6)]
      FORMATION_TYPE_PAOKU = 6,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_ZHAOCHA", Value=7)]
      FORMATION_TYPE_ZHAOCHA = 7,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"FORMATION_TYPE_BATTLE_XIAGU", Value = 8)]
      FORMATION_TYPE_BATTLE_XIAGU = 8,
            
      /// <summary>
      /// The three arena types are 9, 10 and 11, so the k-th one is 8 + k. For example, k = 2 gives
      /// 10, FORMATION_TYPE_ARENA_2.
      /// </summary>
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"FORMATION_TYPE_ARENA_1", Value = 9)]
      FORMATION_TYPE_ARENA_1 = 9,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"FORMATION_TYPE_ARENA_2", Value = 10)]
      FORMATION_TYPE_ARENA_2 = 10,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"FORMATION_TYPE_ARENA_3", Value = 11)]
      FORMATION_TYPE_ARENA_3 = 11,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_SHI_LIAN", Value=12)]
      FORMATION_TYPE_SHI_LIAN = 12,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_EMPTY", Value=13)]
      FORMATION_TYPE_EMPTY = 13,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_NONE", Value=14)]
      FORMATION_TYPE_NONE = 14,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name = @"FORAMTION_TYPE_ARENA_OFFLINE_DEF", Value = 15)]
      FORAMTION_TYPE_ARENA_OFFLINE_DEF = 15,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"FORMATION_TYPE_ARENA_OFFLINE_ATK", Value=16)]
      FORMATION_TYPE_ARENA_OFFLINE_ATK = 16,

      /// <summary>
      /// This alias has no attribute and shares 0 with FORMATION_TYPE_NORMAL, so the two compare
      /// equal and serialize to the same number.
      /// </summary>
      FT_NORMAL = FORMATION_TYPE_NORMAL
    }
  
    /// <summary>
    /// Ore types run from 1 to 4 with nothing at 0. The numbers do not line up with PinZhi:
    /// GreenOre is 1 while PinZhi.Green is 2, so a direct cast of GreenOre to PinZhi gives White.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eOreType")]
    public enum eOreType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"GreenOre", Value=1)]
      GreenOre = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"BlueOre", Value=2)]
      BlueOre = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"PurpleOre", Value=3)]
      PurpleOre = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"GoldenOre", Value=4)]
      GoldenOre = 4
    }
  
    /// <summary>
    /// RT_RANK_NO is 0 and is the default. The fourteen ranking kinds fill 1 to 14 in declared
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name = @"eRankType")]
    public enum eRankType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_RANK_NO", Value=0)]
      RT_RANK_NO = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ARENA", Value=1)]
      RT_ARENA = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ARENA_LOCAL", Value=2)]
      RT_ARENA_LOCAL = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_DAILYACT", Value=3)]
      RT_DAILYACT = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_DAILYACT_LOCAL", Value=4)]
      RT_DAILYACT_LOCAL = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ORE_PLAYER", Value=5)]
      RT_ORE_PLAYER = 5,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ORE_FIGHT", Value=6)]
      RT_ORE_FIGHT = 6,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ORE_UNION", Value=7)]
      RT_ORE_UNION = 7,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_ACT_FIGHT_V", Value=8)]
      RT_ACT_FIGHT_V = 8,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_FIGHT_V", Value=9)]
      RT_FIGHT_V = 9,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_UNION_LOCAL", Value=10)]
      RT_UNION_LOCAL = 10,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_UNION_WORLD", Value=11)]
      RT_UNION_WORLD = 11,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_LEVEL", Value=12)]
      RT_LEVEL = 12,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_SHI_LIAN", Value=13)]
      RT_SHI_LIAN = 13,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"RT_OFFLINE_ARENA", Value=14)]
      RT_OFFLINE_ARENA = 14
    }
  
    /// <summary>
    /// eROT_NONE is 0 and is the default. The five object kinds take 1 to 5 in declared order.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eRegionObjectType")]
    public enum eRegionObjectType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eROT_NONE", Value=0)]
      eROT_NONE = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eROT_CAIJI", Value=1)]
      eROT_CAIJI = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eROT_BAOXIANG", Value=2)]
      eROT_BAOXIANG = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eROT_UNIONAOXIANG", Value=3)]
      eROT_UNIONAOXIANG = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eRot_PermanentBaoXiang", Value=4)]
      eRot_PermanentBaoXiang = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eROT_TASKBAOXIANG", Value=5)]
      eROT_TASKBAOXIANG = 5
    }
  
    /// <summary>
    /// eTQKT_None is 0 and is the default. The three card kinds take 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"eTeQuanKaType")]
    public enum eTeQuanKaType
    {
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eTQKT_None", Value=0)]
      eTQKT_None = 0,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eTQKT_YingXiong", Value=1)]
      eTQKT_YingXiong = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eTQKT_Nier", Value=2)]
      eTQKT_Nier = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"eTQKT_FuHao", Value=3)]
      eTQKT_FuHao = 3
    }
  
}
