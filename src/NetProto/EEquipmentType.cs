/*
 * Lists the equipment categories for protobuf-net. Each member goes on the wire as the integer in
 * its ProtoEnum Value, not as its name.
 */
namespace NetProto
{
	//装备类别
	[global::ProtoBuf.ProtoContract(Name = @"EEquipmentType")]
	public enum EEquipmentType
	{
		
		/// <summary>
		/// Zero is also default(EEquipmentType), so a value that was never set reads as E_ET_NONE.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_ET_NONE", Value = 0)]
		E_ET_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_ET_WEAPON", Value = 1)]
		E_ET_WEAPON = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_ET_HAT", Value = 2)]
		E_ET_HAT = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_ET_TOPCOAT", Value = 3)]
		E_ET_TOPCOAT = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_ET_SHOE", Value = 4)]
		E_ET_SHOE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_ET_RING", Value = 5)]
		E_ET_RING = 5,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_ET_ORNAMENT", Value = 6)]
		E_ET_ORNAMENT = 6
	}
	
}
