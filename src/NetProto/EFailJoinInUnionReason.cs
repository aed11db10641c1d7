/*
 * Lists the reasons a union join fails, as protobuf-net enum values; each reason is sent as the
 * number in its ProtoEnum Value.
 */
namespace NetProto
{
	//加入公会失败原因
	[global::ProtoBuf.ProtoContract(Name = @"EFailJoinInUnionReason")]
	public enum EFailJoinInUnionReason
	{
		
		/// <summary>
		/// Numbering starts at 1, so no member carries 0.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EFJIUR_ALREADYHAVEUNION", Value = 1)]
		EFJIUR_ALREADYHAVEUNION = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFJIUR_NOTPERMITEJOIN", Value = 2)]
		EFJIUR_NOTPERMITEJOIN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFJIUR_LEVEL", Value = 3)]
		EFJIUR_LEVEL = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFJIUR_MAXMEMBERCOUNT", Value = 4)]
		EFJIUR_MAXMEMBERCOUNT = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFJIUR_QUITUNIONCDTIME", Value = 5)]
		EFJIUR_QUITUNIONCDTIME = 5
	}
	
}
