/*
 * Names the union building kinds for protobuf-net: E_UBT_NONE at 0, then the four buildings at 1
 * to 4, from hall to engine.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EUnionBuildingType")]
	public enum EUnionBuildingType
	{
		
		/// <summary>
		/// E_UBT_NONE is also the default value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"E_UBT_NONE", Value = 0)]
		E_UBT_NONE = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_UBT_HALL", Value = 1)]
		E_UBT_HALL = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"E_UBT_MINE", Value = 2)]
		E_UBT_MINE = 2,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_UBT_TASK", Value = 3)]
		E_UBT_TASK = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"E_UBT_ENGINE", Value = 4)]
		E_UBT_ENGINE = 4
	}
	
}
