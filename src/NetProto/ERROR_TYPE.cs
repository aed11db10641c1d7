/*
 * Holds the general result codes exchanged through protobuf-net, from MERROR_Success at 0 through
 * MERROR_HeartBeat_Fast at 10. Each code travels as the number in its ProtoEnum Value, so both
 * ends must agree on those numbers.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"ERROR_TYPE")]
	public enum ERROR_TYPE
	{
		
        /// <summary>
        /// Zero is both success and default(ERROR_TYPE), so any nonzero value is one of the error
        /// codes below.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_Success", Value = 0)]
		MERROR_Success = 0,
		
        /// <summary>
        /// MERROR_UnKnown sits at 1, separate from the specific errors at 2 to 10.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_UnKnown", Value = 1)]
		MERROR_UnKnown = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"MERROR_NetworkInterrupt", Value = 2)]
		MERROR_NetworkInterrupt = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_ClientErrorRequest", Value = 3)]
		MERROR_ClientErrorRequest = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_OtherAddressLoad", Value = 4)]
		MERROR_OtherAddressLoad = 4,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_LoadPlayerError", Value = 5)]
		MERROR_LoadPlayerError = 5,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_QUERYEXISTPLAYERROLE", Value = 6)]
		MERROR_QUERYEXISTPLAYERROLE = 6,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_CreateRoleError", Value = 7)]
		MERROR_CreateRoleError = 7,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_KickOut", Value = 8)]
		MERROR_KickOut = 8,
		
        [global::ProtoBuf.ProtoEnum(Name = @"MERROR_ServerFull", Value = 9)]
		MERROR_ServerFull = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"MERROR_HeartBeat_Fast", Value = 10)]
        MERROR_HeartBeat_Fast = 10
	}
	
}
