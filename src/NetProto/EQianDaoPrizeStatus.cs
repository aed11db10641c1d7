/*
 * Gives the QianDao prize states for protobuf-net, numbered 0 to 3 from EQDPS_NOCAN to
 * EQDPS_DOUBLE.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EQianDaoPrizeStatus")]
	public enum EQianDaoPrizeStatus
	{
		
		/// <summary>
		/// EQDPS_NOCAN is 0, so it is also the default value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EQDPS_NOCAN", Value = 0)]
		EQDPS_NOCAN = 0,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EQDPS_NOPRIZED", Value = 1)]
		EQDPS_NOPRIZED = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EQDPS_NORMAL", Value = 2)]
		EQDPS_NORMAL = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EQDPS_DOUBLE", Value = 3)]
		EQDPS_DOUBLE = 3
	}
	
}
