/*
 * Names which KengWei attribute a protobuf-net message refers to, numbered 1 to 4.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EKengWeiAttriType")]
	public enum EKengWeiAttriType
	{
		
		/// <summary>
		/// Zero has no name here, so default(EKengWeiAttriType) matches no member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_KWAT_LEVEL", Value = 1)]
		E_KWAT_LEVEL = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWAT_CUR_EXP", Value = 2)]
		E_KWAT_CUR_EXP = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_KWAT_LOCK_POS_RESET", Value = 3)]
		E_KWAT_LOCK_POS_RESET = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"E_KWAT_JIN_JIE_LEVEL", Value = 4)]
        E_KWAT_JIN_JIE_LEVEL = 4
	}
	
}
