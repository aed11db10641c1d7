/*
 * Three protobuf-net enums shared over the wire: a prize state and two separate type codes. Each
 * ProtoEnum Value equals the member's C# value, so the number on the wire and the cast int agree.
 * The two namespace blocks merge into one PublicEnum namespace.
 */
using ProtoBuf;

namespace PublicEnum
{
    /// <summary>
    /// Like the two enums below, numbering starts at 1, so an unset field of this type holds 0,
    /// which names no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ePrizeState")]
    public enum ePrizeState
    {
        [global::ProtoBuf.ProtoEnum(Name = @"CAN_NOT_PRIZE", Value = 1)]
        CAN_NOT_PRIZE = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"CAN_PRIZE", Value = 2)]
        CAN_PRIZE = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"AREADY_PRIZE", Value = 3)]
        AREADY_PRIZE = 3
    }
}
    namespace PublicEnum
{
    [global::ProtoBuf.ProtoContract(Name=@"TuiSongInterfaceType")]
    public enum TuiSongInterfaceType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"TSI_ShouChong", Value=1)]
        TSI_ShouChong = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TSI_DaoJuSell", Value=2)]
        TSI_DaoJuSell = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TSI_TeQuanCard", Value=3)]
        TSI_TeQuanCard = 3
    }
    
        [global::ProtoBuf.ProtoContract(Name=@"TuiSongType")]
    public enum TuiSongType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"TS_FB_Sussuce", Value=1)]
        TS_FB_Sussuce = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TS_FB_Failed", Value=2)]
        TS_FB_Failed = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TS_LevelUp", Value=3)]
        TS_LevelUp = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"TS_Login", Value=4)]
        TS_Login = 4
    }
    

}
