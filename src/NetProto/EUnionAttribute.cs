/*
 * Names which union attribute a protobuf-net message carries, numbered 1 to 8 with EUA_NAME and
 * EUA_ICON last.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EUnionAttribute")]
	public enum EUnionAttribute
	{
		
		/// <summary>
		/// No member is 0, so default(EUnionAttribute) names no attribute.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"EUA_DONATETIMES", Value = 1)]
		EUA_DONATETIMES = 1,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_XIONGDIBI", Value = 2)]
		EUA_XIONGDIBI = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EUA_CONTRI", Value = 3)]
		EUA_CONTRI = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_LEVEL", Value = 4)]
		EUA_LEVEL = 4,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_JINSHI", Value = 5)]
		EUA_JINSHI = 5,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_GROWVALUE", Value = 6)]
		EUA_GROWVALUE = 6,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_NAME", Value = 7)]
		EUA_NAME = 7,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EUA_ICON", Value = 8)]
		EUA_ICON = 8
	}
	
}
