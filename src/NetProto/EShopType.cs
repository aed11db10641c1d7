/*
 * Names the shop kinds for protobuf-net, numbered 1 to 4 with nothing at 0, so default(EShopType)
 * matches no shop.
 */
namespace NetProto
{
	[global::ProtoBuf.ProtoContract(Name = @"EShopType")]
	public enum EShopType
	{
		
		[global::ProtoBuf.ProtoEnum(Name = @"EST_PLAYER", Value = 1)]
		EST_PLAYER = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EST_ARENA", Value = 2)]
		EST_ARENA = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"EST_UNION", Value = 3)]
		EST_UNION = 3,
		
        [global::ProtoBuf.ProtoEnum(Name = @"EST_BATTLE", Value = 4)]
        EST_BATTLE = 4		
	}
	
}
