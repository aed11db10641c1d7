/*
 * Declares further protocol enumerations with protobuf-net contract attributes, so each member is
 * written and read as the number in its ProtoEnum Value. The types hold no state and call nothing.
 * Every enum here except CollectAreaState has a member at 0, and that member is what an unassigned
 * field holds.
 */
using NetProto;
using ProtoBuf;
namespace PublicEnum
{
    [global::ProtoBuf.ProtoContract(Name=@"ChatHyperLinkType")]
    public enum ChatHyperLinkType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
      NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PVE_TEAM", Value=1)]
      PVE_TEAM = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_Recruit", Value=2)]
      UNION_Recruit = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OUTDOOR", Value=3)]
      OUTDOOR = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PVP_Battle", Value=4)]
      PVP_Battle = 4
    }
  
    /// <summary>
    /// States run from 1 to 7 in declared order with nothing at 0. A field of this type that is
    /// never assigned therefore holds a value matching no state, and Enum.IsDefined returns false
    /// for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CollectAreaState")]
    public enum CollectAreaState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_IDLE", Value=1)]
      CAS_IDLE = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_SCRAMBLE", Value=2)]
      CAS_SCRAMBLE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_ACTIVE", Value=3)]
      CAS_ACTIVE = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_TEMPORARILY_PART", Value=4)]
      CAS_TEMPORARILY_PART = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_CHANGE", Value=5)]
      CAS_CHANGE = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_OVER", Value=6)]
      CAS_OVER = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CAS_JIANGCHI", Value=7)]
      CAS_JIANGCHI = 7
    }
  
    /// <summary>
    /// Only 0 and 1 are named. A cast of any other integer, such as (EAIType)2, gives an unnamed
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EAIType")]
    public enum EAIType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AT_NONE", Value=0)]
      E_AT_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AT_1", Value=1)]
      E_AT_1 = 1
    }
  
    /// <summary>
    /// E_AD_NONE is 0 and is the default. The four attribute kinds take 1 to 4 in declared order.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EAttrDeviation")]
    public enum EAttrDeviation
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AD_NONE", Value=0)]
      E_AD_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AD_PHY_ATK", Value=1)]
      E_AD_PHY_ATK = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AD_PHY_DEF", Value=2)]
      E_AD_PHY_DEF = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AD_MAGIC_ATK", Value=3)]
      E_AD_MAGIC_ATK = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"E_AD_MAGIC_DEF", Value=4)]
      E_AD_MAGIC_DEF = 4
    }
  
    /// <summary>
    /// Operations fill 0 to 10 without gaps, with EBTP_NONE at 0 as the default. Values received as
    /// numbers outside that range map to no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EBattleOpt")]
    public enum EBattleOpt
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_NONE", Value=0)]
      EBTP_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_CREATE", Value=1)]
      EBTP_CREATE = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_INVITE", Value=2)]
      EBTP_INVITE = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_EXIT", Value=3)]
      EBTP_EXIT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_KICKOUT", Value=4)]
      EBTP_KICKOUT = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_REFUSE", Value=5)]
      EBTP_REFUSE = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_CHANGELEADER", Value=6)]
      EBTP_CHANGELEADER = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_ENTERQUEUE", Value=7)]
      EBTP_ENTERQUEUE = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_EXITQUEUE", Value=8)]
      EBTP_EXITQUEUE = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_UPDATA", Value=9)]
      EBTP_UPDATA = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBTP_DESTOY", Value=10)]
      EBTP_DESTOY = 10
    }
  
    /// <summary>
    /// Values rise from 0 to 4 in declared order, so numeric comparison follows that order. For
    /// example, state &gt;= EBS_READY holds for EBS_READY and EBS_FIGHT only, and an unassigned
    /// field holds EBS_NONE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EBattleState")]
    public enum EBattleState
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBS_NONE", Value=0)]
      EBS_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBS_WAIT", Value=1)]
      EBS_WAIT = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBS_MATCH", Value=2)]
      EBS_MATCH = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBS_READY", Value=3)]
      EBS_READY = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EBS_FIGHT", Value=4)]
      EBS_FIGHT = 4
    }
  
}
