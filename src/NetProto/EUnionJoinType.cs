/*
 * Names the union join types for protobuf-net.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EUnionJoinType")]
	public enum EUnionJoinType
	{
		
		/// <summary>
		/// EUJT_INVALID at 0 is kept apart from EUJT_NONE at 1, so a zero value means invalid
		/// rather than none.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EUJT_INVALID", Value = 0)]
		EUJT_INVALID = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJT_NONE", Value = 1)]
		EUJT_NONE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJT_ALL", Value = 2)]
		EUJT_ALL = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUJT_Verify", Value = 3)]
		EUJT_Verify = 3
	}
	
}
