/*
 * Lists the outcomes of an Inborn open request for protobuf-net, and keeps E_IOET_NONE at 0 apart
 * from E_IOET_SUCCESS at 1.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EInbornOpenErrorType")]
	public enum EInbornOpenErrorType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_NONE", Value = 0)]
		E_IOET_NONE = 0,
		
		/// <summary>
		/// Success is 1, not 0, so a success check must compare with E_IOET_SUCCESS rather than
		/// test for zero.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_SUCCESS", Value = 1)]
		E_IOET_SUCCESS = 1,
		
		/// <summary>
		/// Values 2 to 8 are the failure outcomes.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_ORDER", Value = 2)]
		E_IOET_ORDER = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_STAR_INFO", Value = 3)]
		E_IOET_STAR_INFO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_OPENED", Value = 4)]
		E_IOET_OPENED = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_SON_NOT_OPEN", Value = 5)]
		E_IOET_SON_NOT_OPEN = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_XIN_LING", Value = 6)]
		E_IOET_XIN_LING = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_ADD_FAIL", Value = 7)]
		E_IOET_ADD_FAIL = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_IOET_INBORN_IDX_ERROR", Value = 8)]
		E_IOET_INBORN_IDX_ERROR = 8
	}
	
}
