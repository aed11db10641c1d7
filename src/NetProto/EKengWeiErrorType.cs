/*
 * Gives the result codes for KengWei operations, sent through protobuf-net as the value in each
 * ProtoEnum attribute. E_KWET_SUCCESS is 0, and each failure has its own value from 1 to 12.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EKengWeiErrorType")]
	public enum EKengWeiErrorType
	{
		
		/// <summary>
		/// Zero is also default(EKengWeiErrorType), so a result that was never set reads as
		/// success.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_KWET_SUCCESS", Value = 0)]
		E_KWET_SUCCESS = 0,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_KW_LEVEL_LIMIT", Value = 1)]
		E_KWET_KW_LEVEL_LIMIT = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_GOODS_CNT_ERROR", Value = 2)]
		E_KWET_GOODS_CNT_ERROR = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_GOODS_NAME_ERROR", Value = 3)]
		E_KWET_GOODS_NAME_ERROR = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_GOODS_TYPE_ERROR", Value = 4)]
		E_KWET_GOODS_TYPE_ERROR = 4,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_JIE_DUAN_ERROR", Value = 5)]
		E_KWET_JIE_DUAN_ERROR = 5,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_PARAM_ERROR", Value = 6)]
		E_KWET_PARAM_ERROR = 6,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_INDEX_ERROR", Value = 7)]
		E_KWET_INDEX_ERROR = 7,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_POS_ERROR", Value = 8)]
		E_KWET_POS_ERROR = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_KWET_PLAYER_LEVEL_LIMIT", Value = 9)]
        E_KWET_PLAYER_LEVEL_LIMIT = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_PLAYER_JIN_BI", Value = 10)]
        E_KWET_PLAYER_JIN_BI = 10,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_FAIL", Value = 11)]
        E_KWET_FAIL = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"E_KWET_JIN_JIE_LEVEL_ERROR", Value = 12)]
        E_KWET_JIN_JIE_LEVEL_ERROR = 12,

        /// <summary>
        /// EKWET_None has no ProtoEnum attribute and shares value 0 with E_KWET_SUCCESS. The two
        /// names therefore compare equal, and Enum.ToString on 0 may return either name.
        /// </summary>
        EKWET_None = E_KWET_SUCCESS
	}
	
}
