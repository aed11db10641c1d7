/*
 * Names the FuWen positions for protobuf-net, with EFWP_NONE at 0.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EFuWenPos")]
	public enum EFuWenPos
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_NONE", Value = 0)]
		EFWP_NONE = 0,
		
		/// <summary>
		/// Each position's value equals the digit in its name; for example EFWP_POS3 is 3, so a
		/// slot number converts to a member with a plain int cast.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS1", Value = 1)]
		EFWP_POS1 = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS2", Value = 2)]
		EFWP_POS2 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS3", Value = 3)]
		EFWP_POS3 = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS4", Value = 4)]
		EFWP_POS4 = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS5", Value = 5)]
		EFWP_POS5 = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EFWP_POS6", Value = 6)]
		EFWP_POS6 = 6
	}
	
}
