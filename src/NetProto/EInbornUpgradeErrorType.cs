/*
 * Lists the outcomes of an Inborn upgrade for protobuf-net, laid out like the open result: 0 for
 * none and 1 for success.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EInbornUpgradeErrorType")]
	public enum EInbornUpgradeErrorType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_NONE", Value = 0)]
		E_IUET_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_SUCCESS", Value = 1)]
		E_IUET_SUCCESS = 1,
		
		/// <summary>
		/// Values 2 to 5 are the failure outcomes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_PIN_ZHI", Value = 2)]
		E_IUET_PIN_ZHI = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_INDEX", Value = 3)]
		E_IUET_INDEX = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_NOT_OPEN", Value = 4)]
		E_IUET_NOT_OPEN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IUET_XIN_CHEN", Value = 5)]
		E_IUET_XIN_CHEN = 5
	}
	
}
