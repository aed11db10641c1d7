/*
 * Names the ESysAnnon region kinds for protobuf-net: ESysAnnon_RegionType_ALL at 0, which is also
 * the default, and ESysAnnon_RegionType_MainCity at 1.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"ESysAnnon_RegionType")]
	public enum ESysAnnon_RegionType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"ESysAnnon_RegionType_ALL", Value = 0)]
		ESysAnnon_RegionType_ALL = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ESysAnnon_RegionType_MainCity", Value = 1)]
		ESysAnnon_RegionType_MainCity = 1
	}
	
}
