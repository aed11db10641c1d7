/*
 * Pay goods kinds carried over protobuf-net, numbered 0 to 5, with ProtoEnum values matching the
 * C# values.
 */
namespace PublicEnum
{
    [global::ProtoBuf.ProtoContract(Name=@"UserPayGoodsType")]
   public enum UserPayGoodsType
   {
            
     /// <summary>
     /// UPT_NONE is 0, so an unset field reads as no goods type rather than as UPT_ZUANSHI.
     /// </summary>
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_NONE", Value=0)]
     UPT_NONE = 0,
            
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_ZUANSHI", Value=1)]
     UPT_ZUANSHI = 1,
            
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_YUEKA", Value=2)]
     UPT_YUEKA = 2,
            
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_JIKA", Value=3)]
     UPT_JIKA = 3,
            
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_ZHIZUNKA", Value=4)]
     UPT_ZHIZUNKA = 4,
            
     [global::ProtoBuf.ProtoEnum(Name=@"UPT_GOODS", Value=5)]
     UPT_GOODS = 5
   }

}
