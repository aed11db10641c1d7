/*
 * Names the ESystemOperator kinds for protobuf-net: ESO_Unknown at 0, which is also the default,
 * then ESO_NormalFB at 1 and ESO_JYFB at 2.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"ESystemOperator")]
    public enum ESystemOperator
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"ESO_Unknown", Value = 0)]
		ESO_Unknown = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ESO_NormalFB", Value = 1)]
        ESO_NormalFB = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ESO_JYFB", Value = 2)]
		ESO_JYFB = 2
	}
	
}
