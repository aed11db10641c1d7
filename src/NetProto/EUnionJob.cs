/*
 * Names the union jobs for protobuf-net: EUJ_NONE at 0, then EUJ_Member at 1 up to EUJ_Leader at
 * 4.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EUnionJob")]
    public enum EUnionJob
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJ_NONE", Value = 0)]
		EUJ_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJ_Member", Value = 1)]
		EUJ_Member = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUJ_Elder", Value = 2)]
		EUJ_Elder = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJ_CoLeader", Value = 3)]
		EUJ_CoLeader = 3,
		
        /// <summary>
        /// EUJ_Leader has the highest value, 4.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EUJ_Leader", Value = 4)]
		EUJ_Leader = 4
	}
	
}
