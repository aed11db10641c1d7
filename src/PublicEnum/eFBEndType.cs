/*
 * One protobuf-net enum of end kinds. It has eleven values from 0 to 10 with no gaps, and each
 * ProtoEnum Value equals its C# value, so the wire number and the cast int agree.
 */
namespace PublicEnum
{
  [global::ProtoBuf.ProtoContract(Name=@"eFBEndType")]
   public enum eFBEndType
   {
           
     /// <summary>
     /// 0 is the default, so a message that leaves the field unset reads as eFBET_None.
     /// </summary>
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_None", Value=0)]
     eFBET_None = 0,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_SelfShangChangWuJiangAllDead", Value=1)]
     eFBET_SelfShangChangWuJiangAllDead = 1,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_TeamDead", Value=2)]
     eFBET_TeamDead = 2,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_TimeOut", Value=3)]
     eFBET_TimeOut = 3,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_AllMonsterDead", Value=4)]
     eFBET_AllMonsterDead = 4,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_ReachDestination", Value=5)]
     eFBET_ReachDestination = 5,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_SpecifiedGKGlobalIDMonsterDead", Value=6)]
     eFBET_SpecifiedGKGlobalIDMonsterDead = 6,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_NeedNumMonsterDead", Value=7)]
     eFBET_NeedNumMonsterDead = 7,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_SpecifiedGKGlobalIDMonsterHPRatio", Value=8)]
     eFBET_SpecifiedGKGlobalIDMonsterHPRatio = 8,
           
     /// <summary>
     /// Has its own number, 9, and is not an alias of eFBET_ReachDestination at 5, so a test for
     /// one does not match the other.
     /// </summary>
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_ReachDestination2", Value=9)]
     eFBET_ReachDestination2 = 9,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eFBET_Client", Value=10)]
     eFBET_Client = 10
   }

}
