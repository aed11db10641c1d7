/*
 * Names the E_ACT_ONLINE_STAGE values for protobuf-net; E_AOS_COUNT at 2 equals the number of
 * stages at 0 and 1.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"E_ACT_ONLINE_STAGE")]
	public enum E_ACT_ONLINE_STAGE
	{
		
		/// <summary>
		/// A negative enum value goes on the protobuf wire as a ten-byte varint.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_AOS_NONE", Value = -1)]
		E_AOS_NONE = -1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_AOS_2_HOURS", Value = 0)]
		E_AOS_2_HOURS = 0,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_AOS_NEXT_DAY", Value = 1)]
		E_AOS_NEXT_DAY = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_AOS_COUNT", Value = 2)]
		E_AOS_COUNT = 2

	}
	
}
