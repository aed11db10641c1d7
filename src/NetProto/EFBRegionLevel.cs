/*
 * Names the FB region levels for protobuf-net: EFBRL_NONE at 0, then the two real levels at 1 and
 * 2.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EFBRegionLevel")]
	public enum EFBRegionLevel
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFBRL_NONE", Value = 0)]
		EFBRL_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFBRL_NORMAL", Value = 1)]
		EFBRL_NORMAL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFBRL_DIFFICET", Value = 2)]
		EFBRL_DIFFICET = 2,
	}
	
}
