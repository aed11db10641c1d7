/*
 * Names which WuJiang attribute a protobuf-net message refers to: EWJAT_NONE at 0, then
 * EWJAT_CURSTAR at 1 and EWJAT_CARDNUM at 2.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EWuJiangAttriType")]
	public enum EWuJiangAttriType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"EWJAT_NONE", Value = 0)]
		EWJAT_NONE = 0,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EWJAT_CURSTAR", Value = 1)]
		EWJAT_CURSTAR = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EWJAT_CARDNUM", Value = 2)]
		EWJAT_CARDNUM = 2
	}
	
}
