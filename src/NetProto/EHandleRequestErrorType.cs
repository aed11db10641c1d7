/*
 * Gives protobuf-net result codes for union request handling, with E_HRET_SUCCESS at 0 and each
 * failure at a value from 1 to 4.
 */
namespace NetProto
{
	//公会处理请求时的一些错误
    [global::ProtoBuf.ProtoContract(Name = @"EHandleRequestErrorType")]
	public enum EHandleRequestErrorType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_HRET_SUCCESS", Value = 0)]
		E_HRET_SUCCESS = 0,
		
		/// <summary>
		/// Any value other than 0 is a failure code.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_HRET_HAS_UNION", Value = 1)]
		E_HRET_HAS_UNION = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_HRET_MEM_FULL", Value = 2)]
		E_HRET_MEM_FULL = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_HRET_IN_CD", Value = 3)]
		E_HRET_IN_CD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_HRET_PARA_ERROR", Value = 4)]
		E_HRET_PARA_ERROR = 4
	}
	
}
